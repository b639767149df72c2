namespace Priletra.life.Content.Doku.Leistungserfassung;

/// <summary>
/// Service sources beyond LeistungserfassungQuellen, numbered after its last member: BaStunden
/// marks services taken from the funding agency's hour reports.
/// </summary>
public enum LeistungQuelle
{
    BaStunden = 47
}
