namespace Priletra.life.Zeiterfassung;

/// <summary>
/// A command parameter that names what the command does (e.g. the view to show); the handlers
/// read the name through ToString.
/// </summary>
public class NamedParameter(string Name)
{
    public string Name { get; } = Name;

    public override string ToString() => Name;
}
