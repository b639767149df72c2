namespace Raldero.Types.Enums;

/// <summary>
/// Which orders an order's attendance list shows (AuftraegeKonfig.ArtAWListe); new orders show all.
/// </summary>
public enum Auftragsart
{
    Alle = 0
}
