namespace BelveNor.EmawSim.Enumerationen;

/// <summary>
/// Contactperson Sachbearbeiterstatus
/// </summary>
public enum CoSachStatus
{
    /// <summary>
    /// Numbers are explicit so stored contact states keep their meaning if members are reordered.
    /// </summary>
    Erstellt = 0,

    KontaktAngemeldet = 1,

    Angemeldet = 2,

    Eingetreten = 3,

    Ausgetreten = 4,

    NichtAngetreten = 5,

    /// <summary>
    /// Last state in the sequence; new states should take 7 upward rather than renumbering.
    /// </summary>
    Gelöscht = 6,

    /// <summary>
    /// Bounds the view models compare against: sending runs from Erzeugt up to Beendet, a participant
    /// is on the way until AufDemWeg and still counted up to KurzZeitigAusgefallen.
    /// </summary>
    Erzeugt = Erstellt,
    AufDemWeg = Angemeldet,
    KurzZeitigAusgefallen = Ausgetreten,
    Beendet = Gelöscht,
}
