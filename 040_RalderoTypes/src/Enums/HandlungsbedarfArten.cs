/*
 * Kinds and statuses of action items. Kinds 1 to 20 and 101 to 107 carry a Display2 short name,
 * name and description. Kinds 108 to 159 are bare names, and no kind uses 0 or 21 to 100. The
 * status enum gives its first three values matching Display2 and Description texts and leaves 3 to
 * 8 bare.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

/// <summary>
/// No member is 0, so an unset field of this type matches no kind and its ToString is "0". Numbers
/// are explicit, so adding a member between existing lines changes no existing member's number.
/// </summary>
public enum HandlungsbedarfArten
{
    [Display2(ShortName = "AUF", Name = "Aufgaben", Description = "Enthält manuell erstellte Aufgaben.")]
    Aufgaben = 1,

    [Display2(ShortName = "KGE", Name = "Kontakte Gesprächsnotizen", Description = "Enthält Handlungsbedarfe und Markierungen zu Gesprächsnotizen in Kontakten (Adressbuch).")]
    KontakteGesprächsnotizen = 2,

    [Display2(ShortName = "AUB", Name = "AU-Bescheinigungen", Description = "Enthält Handlungsbedarfe und Markierungen zu Einträgen aus den AU-Bescheinigungen.")]
    AnwesenheitAUB = 3,

    [Display2(ShortName = "PR", Name = "Stärken-/Schwächenanlyse", Description = "Enthält Handlungsbedarfe und Markierungen zu Stärken-/Schwächenanlysen (Profiling).")]
    ProfilingTn = 4,

    [Display2(ShortName = "PRF", Name = "Stärken-/Schwächenanlyse (Formular)", Description = "Enthält Handlungsbedarfe und Markierungen zu Formulare in Stärken-/Schwächenanlysen (Profiling-Formulare).")]
    ProfilingTnFormulare = 5,

    [Display2(ShortName = "PRZ", Name = "Stärken-/Schwächenanlyse (Zwischenergebnis)", Description = "Enthält Handlungsbedarfe und Markierungen zu Zwischenergebnissen in Stärken-/Schwächenanlysen (Profiling-Zwischenergebnis).")]
    ProfilingTnErgebnisse1 = 6,

    [Display2(ShortName = "PRG", Name = "Stärken-/Schwächenanlyse (Gesamtergebnis)", Description = "Enthält Handlungsbedarfe und Markierungen zu Gesamtergebnissen in Stärken-/Schwächenanlysen (Profiling-Gesamtergebnis).")]
    ProfilingTnErgebnisse2 = 7,

    [Display2(ShortName = "PRB", Name = "Stärken-/Schwächenanlyse (Bewertung)", Description = "Enthält Handlungsbedarfe und Markierungen zu Bewertungen in Stärken-/Schwächenanlysen (Profiling-Bewertung).")]
    ProfilingTnWerte = 8,

    /// <summary>
    /// ShortName AN is also used by EintraegeNotizen (103), so the abbreviation alone cannot tell
    /// Sozialanalyse (9) from Allgemeine Notizen; map by member or number.
    /// </summary>
    [Display2(ShortName = "AN", Name = "Sozialanalyse", Description = "Enthält Handlungsbedarfe und Markierungen zu Sozialanalysen.")]
    SozialanalyseTnProfile = 9,

    [Display2(ShortName = "ANA", Name = "Sozialanalyse (Antwort)", Description = "Enthält Handlungsbedarfe und Markierungen zu Antworten in Sozialanalysen.")]
    SozialanalyseTnProfileAntworten = 10,

    [Display2(ShortName = "TE", Name = "Testergebnisse", Description = "Enthält Handlungsbedarfe und Markierungen zu Testergebnissen.")]
    Testergebnisse = 11,

    [Display2(ShortName = "PL", Name = "Ablaufplanung/Ziele", Description = "Enthält Handlungsbedarfe und Markierungen zu methodisch-didaktischen Planungsschritten (Ablaufplanung/Ziele).")]
    MassnahmeplanungTn = 12,

    /// <summary>
    /// Its Description is the same text as that of MassnahmeplanungTn (12); only ShortName PLS and
    /// the Name tell the two apart.
    /// </summary>
    [Display2(ShortName = "PLS", Name = "Ablaufplanung/Ziele (Schritt)", Description = "Enthält Handlungsbedarfe und Markierungen zu methodisch-didaktischen Planungsschritten (Ablaufplanung/Ziele).")]
    MassnahmeplanungTnSchritte = 13,

    [Display2(ShortName = "FZ", Name = "Feinziele", Description = "Enthält Handlungsbedarfe und Markierungen zu Feinzielen.")]
    Feinziele = 14,

    [Display2(ShortName = "ZE", Name = "Zeugnisse", Description = "Enthält Handlungsbedarfe und Markierungen zu Zeugnissen.")]
    Zeugnisse = 15,

    [Display2(ShortName = "ZEE", Name = "Zeugnisse (Einträge)", Description = "Enthält Handlungsbedarfe und Markierungen zu Einträgen in Zeugnissen.")]
    ZeugnisseEintraege = 16,

    [Display2(ShortName = "PT", Name = "Praktische Tätigkeiten", Description = "Enthält Handlungsbedarfe und Markierungen zu praktischen Tätigkeiten.")]
    Praktika = 17,

    [Display2(ShortName = "PE", Name = "Prüfungsergebnisse", Description = "Enthält Handlungsbedarfe und Markierungen zu Prüfungsergebnissen.")]
    Pruefungsergebnisse = 18,

    [Display2(ShortName = "UD", Name = "durchgeführte Unterrichte", Description = "Enthält Handlungsbedarfe und Markierungen zu durchgeführten Unterrichten.")]
    Unterrichtsdurchfuehrung = 19,

    [Display2(ShortName = "UP", Name = "geplante Unterrichte", Description = "Enthält Handlungsbedarfe und Markierungen zu geplanten Unterrichten.")]
    Unterrichtsplanung = 20,



    /// <summary>
    /// No member takes 21 to 100, so the first block can gain up to 80 more numbers before it
    /// reaches this one.
    /// </summary>
    [Display2(ShortName = "AU", Name = "Ausbildungsdokumentation", Description = "Enthält Handlungsbedarfe und Markierungen aus der Ausbildungsdokumentation.")]
    EintraegeAusbildungsdoku = 101,

    [Display2(ShortName = "GE", Name = "Gesprächsnotizen", Description = "Enthält Handlungsbedarfe und Markierungen aus den Gesprächsnotizen.")]
    EintraegeGespraechsnotizen = 102,

    [Display2(ShortName = "AN", Name = "Allgemeine Notizen", Description = "Enthält Handlungsbedarfe und Markierungen aus den allgemeinen Notizen.")]
    EintraegeNotizen = 103,

    [Display2(ShortName = "SB", Name = "Sozialpädagogische Betreuung", Description = "Enthält Handlungsbedarfe und Markierungen aus der sozialpädagogischen Betreuung.")]
    EintraegeSozpaedBetreuung = 104,

    [Display2(ShortName = "VE", Name = "Verlaufs- und Erfolgskontrolle", Description = "Enthält Handlungsbedarfe und Markierungen aus der Verlaufs- und Erfolgskontrolle.")]
    EintraegeVerlaufsErfolgskontrolle = 105,

    [Display2(ShortName = "PB", Name = "Psychologische Betreuung", Description = "Enthält Handlungsbedarfe und Markierungen aus der psychologische Betreuung.")]
    MedDatPBetreuung = 106,

    [Display2(ShortName = "TB", Name = "Therapeutische Betreuung", Description = "Enthält Handlungsbedarfe und Markierungen aus der therapeutische Betreuung.")]
    MedDatTBetreuung = 107,
    /// <summary>
    /// From here on, members have no Display2 texts, so an attribute lookup on them returns
    /// nothing. Several look like attributed kinds but are distinct values: Feinziel is 119 while
    /// Feinziele is 14, Zeugnis is 156 while Zeugnisse is 15, and Testergebnis is 149 while
    /// Testergebnisse is 11.
    /// </summary>
    AU_Bescheinigung = 108,
    Aufgabe = 109,
    Ausbildungsdoku = 110,
    Bericht = 111,
    Bewertungsskala = 112,
    Biografie = 113,
    Disposition = 114,
    Eigenschaft = 115,
    Ereignis = 116,
    Ereigniseintrag = 117,
    Ergebnisse = 118,
    Feinziel = 119,
    Foto = 120,
    Gespräch = 121,
    Gesprächsnotiz = 122,
    Haltung = 123,
    Handlungsmaßnahme = 124,
    Handlungsmaßnahmeschritt = 125,
    Historie = 126,
    Interessen = 127,
    Kompetenzen = 128,
    Kontakt = 129,
    Lebenssituation = 130,
    MedDat_P = 131,
    MedDat_T = 132,
    Nachricht = 133,
    Notiz = 134,
    Praktikum = 135,
    Problem = 136,
    Profiling_Formular = 137,
    Profiling_Grenzwertraum = 138,
    Profiling_Profil = 139,
    Profiling_Proposition = 140,
    Profiling_Wert = 141,
    Prüfergebnis = 142,
    Rolle = 143,
    SkalenWert = 144,
    Sozialanalyse_Profil = 145,
    Sozialanalyse_Wert = 146,
    SozpädBetreuung = 147,
    Stichwort = 148,
    Testergebnis = 149,
    TestItemLog = 150,
    Unterrichtsdurchführung = 151,
    Verhalten = 152,
    Verlaufs_Erfolgskontrolle = 153,
    Weiterbildung = 154,
    Zertifikate = 155,
    Zeugnis = 156,
    Zeugniseintrag = 157,
    Zielkorrektur = 158,
    Zielvereinbarung = 159
}

/// <summary>
/// KeinBedarf is 0, so an unset status reads as no further need. Each of the first three members
/// carries the same text in Display2 and Description, so either lookup gives the same label.
/// </summary>
public enum HandlungsbedarfStatus
{
    [Display2("kein weiterer Bedarf")]
    [Description("kein weiterer Bedarf")]
    KeinBedarf = 0,

    [Display2("ausstehend")]
    [Description("ausstehend")]
    BedarfBesteht = 1,
    
    [Display2("erledigt")]
    [Description("erledigt")]
    Erledigt = 2,
    /// <summary>
    /// These bare members have their own numbers: Done (4) is not Erledigt (2), and Nicht_vorhanden
    /// (5) and NichtVorhanden (6) are distinct, so comparisons must use the exact member.
    /// </summary>
    Active = 3,
    Done = 4,
    Nicht_vorhanden = 5,
    NichtVorhanden = 6,
    None = 7,
    Vorhanden = 8
}
