/*
 * Two report-type enums with matching numbers. Every member of BerichtsartenOhneEmaw has the same
 * value and label as its namesake in Berichtsarten, so an integer cast between them keeps the
 * meaning. Values 1, 6 and 7 exist only in Berichtsarten.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum BerichtsartenOhneEmaw
{
    [Display2("Qualifizierungs-/Förderplan")]
    Qualifizierungsplan = 0,

    [Display2("Beurteilung")]
    Beurteilung = 2,

    [Display2("Ausbildungsrelevantes Dokument")]
    Ausbildungsvertrag = 4,

    [Display2("Teilnahmerelevantes Dokument")]
    TnDokument = 5,

    [Display2("Nachweis zum Förderzielbereich")]
    NachweisFörderzielbereich = 8,

    /// <summary>
    /// Sonstige is declared last but has value 3, so value-ordered listings place it between
    /// Beurteilung and Ausbildungsvertrag.
    /// </summary>
    [Display2("Sonstiger Bericht")]
    Sonstige = 3
}

public enum Berichtsarten
{
    [Display2("Qualifizierungs-/Förderplan")]
    Qualifizierungsplan = 0,

    [Display2("Beurteilung (EMAW)")]
    BeurteilungEmaw = 1,

    [Display2("Beurteilung")]
    Beurteilung = 2,

    [Display2("Sonstiger Bericht")]
    Sonstige = 3,

    [Display2("Ausbildungsrelevantes Dokument")]
    Ausbildungsvertrag = 4,

    [Display2("Teilnahmerelevantes Dokument")]
    TnDokument = 5,

    [Display2("Kooperationsvertrag mit Betrieb")]
    KoopBetrieb = 6,

    [Display2("Bescheinigung der Ausbildungseignung")]
    Ausbildungseignung = 7,

    [Display2("Nachweis zum Förderzielbereich")]
    NachweisFörderzielbereich = 8,
    /// <summary>
    /// Values from 9 onward carry no Display2 label. AusbildungsVertrag = 12 differs from
    /// Ausbildungsvertrag = 4 only in letter case.
    /// </summary>
    Arbeitsvertrag = 9,
    AusbildungKooperationsvereinbarung = 10,
    Ausbildungsplan = 11,
    AusbildungsVertrag = 12,
    AuslandserfolgskontrolleTraineeAbschlussbericht = 13,
    AuslandserfolgskontrolleTraineeAusbildungsabschnitt = 14,
    Bericht = 15,
    Bescheinigung_Ausbildungseignung = 16,
    ClientFile = 17,
    Förderzielbereich = 18,
    HilfeBerichtNameInKurswesenAlsDocs = 19,
    IndividuellerFörderplan = 20,
    KooperationsbetriebVereinbarung = 21,
    KooperationsvertragEmployability = 22,
    KooptionsBetrieb = 23,
    NachweisFoerderzielbereich = 24,
    TeilnahmerelevantesDokument = 25,
    Vertrag_Ausbildung = 26,
    Vertrag_Kooperation = 27,
    Vertrag_Tn = 28,
    ZeugnisAzubi = 29,
    ZeugnisTN = 30,
    ZuschussKosten = 31,
    Zwischenbeurteilung = 32
}
