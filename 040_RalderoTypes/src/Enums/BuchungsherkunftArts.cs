namespace Raldero.Types.Enums;

/// <summary>
/// Where a booking came from (Buchungen.Herkunft): entered by hand (the default a booking without
/// origin gets) or taken over from a DATEV export file.
/// </summary>
public enum BuchungsherkunftArts
{
    Manuell = 1,
    Exportdatei = 2
}
