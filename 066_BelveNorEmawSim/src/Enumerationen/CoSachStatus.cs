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
}
