namespace Raldero.Types.Enums;

/// <summary>
/// Data type of a filter field (FilterFeld.Datentyp), which decides the editor and the value type
/// the group filter uses for it.
/// </summary>
public enum FilterFeldTypen
{
    Ganzzahl = 1,
    Dezimalzahl = 2,
    Boolean = 3,
    DatumAbsolut = 4,
    DatumRelativ = 5,
    DatumZeit = 6,
    FestzeitTag = 7,
    FestzeitWoche = 8,
    FestzeitMonat = 9,
    FestzeitJahr = 10
}
