namespace Priletra.life.Pages.Finanzen.Reisekosten;

/// <summary>
/// Describes a page for the rights administration: its title, what it allows, whether it takes part in
/// the rights check and whether RightsGuard is asked when it opens. Written from its caller
/// (ReisekostenTnPage); nothing reads it yet.
/// </summary>
[System.AttributeUsage(System.AttributeTargets.Class)]
public sealed class BasePageAttribute(string Title, string Description, bool RightsRelevant) : System.Attribute
{
    public string Title { get; } = Title;
    public string Description { get; } = Description;
    public bool RightsRelevant { get; } = RightsRelevant;
    public bool RightsGuardCall { get; set; }
}
