/*
 * Line functions of a BWA layout as sparse explicit codes. Values up to 89 are labelled through
 * Description, while 90 to 101 have no text. Declaration order is not numeric: 38 and 39 are
 * declared before 31 and 41.
 */
using System.ComponentModel;

namespace Raldero.Types.Enums;

public enum BwaKontofunktionen
{
    [Description("Gesamtsaldo MVZ/JVZ+EB")]
    Gesamtsaldo = 0,

    [Description("Bereichsaddition")]
    Bereichsaddition = 1,

    [Description("Subtraktion")]
    Subtraktion = 2,

    [Description("Multiplikation")]
    Multiplikation = 3,

    [Description("Division")]
    Division = 4,

    [Description("Prozentsatzrechnung")]
    Prozentsatzrechnung = 5,

    [Description("Prozentwertrechnung")]
    Prozentwertrechnung = 6,

    [Description("Gesamtsaldo nur JVZ")]
    GesamtsaldoNurJvz = 7,

    [Description("Bestimmter Saldo (nur positiv) nur JVZ+EB")]
    BestimmterSaldoJvzEb8 = 8,

    [Description("Text bzw. Leerzeile")]
    Textzeile = 9,

    [Description("Bestimmter Saldo (nur positiv) MVZ/JVZ+EB")]
    BestimmterSaldoMvzJvzEb = 18,

    [Description("Bestimmte Kontenseite MVZ/JVZ")]
    BestimmteKontenseite = 19,

    /// <summary>
    /// BestimmtesGruppensaldoJvzEb20 and BestimmtesGruppensaldoJvzEb21 carry the identical
    /// Description, so only the name or value tells them apart. The suffix repeats the value, as it
    /// also does in BestimmterSaldoJvzEb8 and BestimmterSaldoJvzEb84.
    /// </summary>
    [Description("Bestimmtes Gruppensaldo (nur positiv), nur JVZ+EB")]
    BestimmtesGruppensaldoJvzEb20 = 20,

    [Description("Bestimmtes Gruppensaldo (nur positiv), nur JVZ+EB")]
    BestimmtesGruppensaldoJvzEb21 = 21,

    [Description("Bestimmtes Gruppensaldo (nur positiv), nur MVZ/JVZ+EB")]
    BestimmtesGruppensaldoMvzJvzEb = 22,

    [Description("Gesamtsaldo JVZ+EB, kein Monatswert")]
    GesamtsaldoJvzEbKeinMonatswert = 23,

    [Description("Bestimmter Saldo (nur positiv) JVZ+EB, kein Monatswert")]
    BestimmterSaldoJvzEbKeinMonatswert = 24,

    [Description("Gesamtsaldo MVZ/JVZ")]
    GesamtsaldoMvzJvz = 25,

    [Description("Bestimmtes Gruppensaldo (nur positiv), nur MVZ/JVZ")]
    BestimmtesGruppensaldoMvzJvz = 28,

    [Description("Gesamtsaldo nur MVZ")]
    GesamtsaldoMvz = 38,

    [Description("Gesamtsaldo nur MVZ, kein Monatswert")]
    GesamtsaldoMvzKeinMonatswert = 39,

    /// <summary>
    /// In value order, 31 falls between 28 and 38, and 41 falls between 39 and 80.
    /// </summary>
    [Description("Addition von Zeilen mit positiven Werten")]
    AdditionNurPositiv = 31,

    [Description("Addition von Zeilen mit negativen Werten")]
    AdditionNurNegativ = 41,

    [Description("nur EB-Saldo")]
    NurEbSaldo = 80,

    [Description("Bestimmter Saldo (nur positiv) JVZ+EB")]
    BestimmterSaldoJvzEb84 = 84,

    [Description("Blattwechsel")]
    Blattwechsel = 89,
    /// <summary>
    /// From 90 the values run consecutively to 101 with no Description. Text = 94 is a separate
    /// member from Textzeile = 9.
    /// </summary>
    Ausgabe__Summen_Konten = 90,
    Ausgabe_der_Summen_Salden_Konten = 91,
    Maximum = 92,
    Minimum = 93,
    Text = 94,
    Überschrift = 95,
    von_Konto_bis_Konto_einschließlich_MwSt = 96,
    von_Konto_bis_Konto_ohne_MwSt = 97,
    von_Nummer_bis_Nummer_einschließlich_MwSt = 98,
    von_Nummer_bis_Nummer_ohne_MwSt = 99,
    Wenn_Saldo = 100,
    Zeileneigenschaften = 101
}
