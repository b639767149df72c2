using Raldero.Types.Enums;

namespace Priletra.life.Enumerations;

/// <summary>
/// Written from TeilnehmerListen's list columns (no part holds it): the data types of a person
/// attribute (Filterfelder.Datentyp) under the names the lists use. The values are those of the
/// same types in FilterfeldDatentyp, and for linked attributes (DatentypIsLink) those of
/// FilterfeldDatentypLink, since both read the same column.
/// </summary>
public enum EnumFiCSDatentyp
{
    KeyboardControl = (int)FilterfeldDatentyp.Checkbox2,
    YesNo = (int)FilterfeldDatentyp.Bool,
    Integer = (int)FilterfeldDatentyp.Ganzzahl,
    Decimal = (int)FilterfeldDatentyp.Zahl,
    Datum = (int)FilterfeldDatentyp.Datum,
    Uhrzeit = (int)FilterfeldDatentyp.Zeit,
    DatumUhrzeit = (int)FilterfeldDatentyp.DatumZeit,
    ZeitraumDatumVonBis = (int)FilterfeldDatentyp.DatumRange,
    ZeitraumDatumUhrzeitADatumUhrzeitBis = (int)FilterfeldDatentyp.DatumZeitRange,
    ZeitraumDatumUhrzeitBDatumUhrzeitBis = (int)FilterfeldDatentyp.ZeitDatumRange,
    ZeitraumDatumVonBisMW = (int)FilterfeldDatentyp.DatePickerZeitraum,
    Mitarbeiter = (int)FilterfeldDatentypLink.LinkPersonen,
    Ansprechpartner = (int)FilterfeldDatentypLink.Ansprechpartner,
    AdresseExtern = (int)FilterfeldDatentypLink.Adresse
}

/// <summary>
/// Which part of a range attribute's stored entry a column shows (the converter's parameter).
/// </summary>
public enum EnumFiCSDefaultWert
{
    Von = 0,
    Bis = 1,
    BisZeit = 2
}
