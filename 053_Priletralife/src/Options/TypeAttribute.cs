namespace Priletra.life.Options;

/// <summary>Names the concrete type that a property declared by its interface holds (e.g. the command class).</summary>
[AttributeUsage(AttributeTargets.Property)]
public class TypeAttribute(System.Type type) : Attribute
{
    public System.Type Type { get; } = type;
}
