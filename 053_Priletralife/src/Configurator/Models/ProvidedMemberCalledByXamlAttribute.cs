namespace Priletra.life.Configurator.Models;

/// <summary>Marks a member that only XAML bindings call, so it stays although no code refers to it.</summary>
[AttributeUsage(AttributeTargets.Property | AttributeTargets.Method)]
public class ProvidedMemberCalledByXamlAttribute : Attribute
{
}
