/*
 * Option sets for money-transfer lists: whether a list is independent or participant-related, its
 * processing status, how each field gets its value, the field's data type and how a column is
 * summarised. Every enum here starts at 1, so 0, the default of an unset field, names no member.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum GeldTransferListenArten
{
    [Description("Unabhängig")]
    None = 1,
    [Description("Teilnehmerbezogen")]
    TnList =2
}

public enum GeldTransferListenStatus
{
    [Description("Angelegt")]
    Created = 1,
    [Description("In Bearbeitung")]
    Editing = 2,
    [Description("Bereit zur Prüfung")]
    Checking = 3,
    [Description("Abgeschlossen")]
    Finished = 4
}

public enum GeldTransferListenFeldtyp
{
    [Description("FesterWert")]
    FesterWert = 1,
    [Description("Eingabe")]
    Eingabe = 2,
    [Description("Eigenschaft")]
    Eigenschaft = 3,
    [Description("Formel")]
    Formel = 4
}

public enum GeldTransferListenDatentyp
{
    [Description("Text")]
    Text = 1,
    [Description("Datum")]
    Datum = 2,
    [Description("Zahl")]
    Zahl = 3,
    [Description("Wahrheitswert")]
    Wahrheitswert = 4,
    [Description("Zeit")]
    Zeit = 5,
    [Description("DatumZeit")]
    DatumZeit = 6
}

/// <summary>
/// None is 1, not 0, so a zero value is not None and has no Description.
/// </summary>
public enum GeldTransferListenAgregatTyp
{
    [Description("keine Zusammenfassung")]
    None = 1,
    [Description("Gesammtsumme")]
    Sum =2,
    [Description("Anzahl")]
    Count = 3,
    [Description("Durchschnitt")]
    Avr =  4,
    [Description("Maximum")]
    Max = 5,
    [Description("Minimum")]
    Min = 6
}
