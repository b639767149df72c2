/*
 * Competence areas whose labels vary by Auftragstyp. Each member may carry a general Description
 * plus several DisplayAuftragstyp attributes, and each of those pairs one Auftragstyp with the
 * text to show for it; repeating that attribute compiles only because it allows multiple use.
 * Values 1 to 10 are the core areas, 101 to 103 are labelled free slots, and members from 104
 * upward carry no attributes. No member has value 0, so a default value of this type names no
 * competence.
 */
using System.ComponentModel;
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums;

public enum Basiskompetenz
{
    /// <summary>
    /// For irMoV_04, eight members carry labels: Personal, Sozial, Methodisch, Beruflich,
    /// Arbeitsverhalten, Digital, Gesundheit and Alternative1.
    /// </summary>
    [Description("Personale Kompetenz")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Personale Kompetenzen")]
    Personal = 1,

    [Description("Sozial-kommunikative Kompetenz")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Soziale und kommunikative Kompetenzen")]
    Sozial = 2,

    [Description("Personale Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Methodische Kompetenzen")]
    Methodisch = 3,

    /// <summary>
    /// Schulisch has no DisplayAuftragstyp entry, so no Auftragstyp gets its own text for it;
    /// DescriptionAttribute is the same attribute as Description.
    /// </summary>
    [DescriptionAttribute("Schulische Basiskompetenz")]
    Schulisch = 4,

    /// <summary>
    /// One member can read differently per type: under BerEb it shows as "Praktika", and under AsA
    /// as "Berufliche Kenntnisse", which is also the general Description of Beruflich.
    /// </summary>
    [Description("Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.BvBPro, "Fachliche/fachpraktische Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.BvB, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.InRAM, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.WmA, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.RVL, "Fachliche Basiskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.BvB1, "Fachliche Basiskompetenz / Ergebnis der Erprobung in den Berufsfeldern")]
    [DisplayAuftragstyp(Auftragstyp.BvB2, "Fachliche Basiskompetenz / Ergebnis der Erprobung in den Berufsfeldern")]
    [DisplayAuftragstyp(Auftragstyp.BvB3, "Fachliche Basiskompetenz / Ergebnis der Erprobung in den Berufsfeldern")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Praktika")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Berufliche Kenntnisse")]
    Fachlich = 5,

    /// <summary>
    /// Under AsA and its variants, BerEb, bbA_V, bbA_A and the THB types, this member reads
    /// "Berufliche Rahmenbedingungen" rather than its own Description. BvBReha shows it as
    /// "Betriebliche Praktika".
    /// </summary>
    [Description("Berufliche Kenntnisse")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.THB, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.THB_M1, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.THB_M2, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.THB_M3, "Berufliche Rahmenbedingungen")]
    [DisplayAuftragstyp(Auftragstyp.BvBReha, "Betriebliche Praktika")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Individuelle Berufliche Kompetenzen")]
    Beruflich = 6,

    [Description("Arbeitsverhalten")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Ausbildungsplatzsuche")]
    [DisplayAuftragstyp(Auftragstyp.bbA_V, "Ausbildungs- bzw. Arbeitsstellensuche")]
    [DisplayAuftragstyp(Auftragstyp.bbA_A, "Ausbildungs- bzw. Arbeitsstellensuche")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Aktivitäts- und Umsetzungskompetenzen")]
    Arbeitsverhalten = 7,

    /// <summary>
    /// The label differs within the AsA family: AsA shows "Berufsorientierung", while AsAflex,
    /// AsAflex24 and AsAflexV show "Berufswahl".
    /// </summary>
    [Description("Berufswahlreife")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Berufsorientierung")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Berufswahl")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Berufswahl")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Berufswahl")]
    [DisplayAuftragstyp(Auftragstyp.BerEb, "Berufsorientierung/Berufswahl")]
    Berufswahlreife = 8,

    [Description("Digitale Kompetenzen")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Digitale Kompetenzen")]
    Digital = 9,

    [Description("Gesundheitskompetenz")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Gesundheitskompetenz")]
    Gesundheit = 10,

    /// <summary>
    /// Although described as a free slot, this member is given fixed labels for irMoV_04 and the
    /// AsA family, for example "Ausbildungsstellensuche" under AsAflex.
    /// </summary>
    [Description("zur freien Verwendung 1")]
    [DisplayAuftragstyp(Auftragstyp.irMoV_04, "Allgemeine Grundfähigkeiten / übergreifende Kompetenzen")]
    [DisplayAuftragstyp(Auftragstyp.AsA, "Ausbildungsstellensuche")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex, "Ausbildungsstellensuche")]
    [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Ausbildungsstellensuche")]
    [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Ausbildungsstellensuche")]
    Alternative1 = 101,

    /// <summary>
    /// Alternative2 and Alternative3 carry only their general Description and no per-type label.
    /// </summary>
    [Description("zur freien Verwendung 2")]
    Alternative2 = 102,

    [Description("zur freien Verwendung 3")]
    Alternative3 = 103,
    /// <summary>
    /// From 104 on, members carry no attributes. Several names differ from others only in letter
    /// case, such as methodisch and Methodisch or personal and Personal, so a case-insensitive name
    /// lookup cannot keep them apart.
    /// </summary>
    Arbeitshaltung = 104,
    ArbVerhalten = 105,
    Ausbildungsstellensuche = 106,
    BerufKenntnisse = 107,
    Berufliche = 108,
    BeruflicheKenntnisse = 109,
    BeruflicheTaetigkeit = 110,
    BerufsspezificeBaskom = 111,
    Berufswahl = 112,
    BerufswahlOrientierung = 113,
    BK065 = 114,
    Fachkompetenz = 115,
    HatIchTeilnahme = 116,
    IR = 117,
    IR_Bescheinigung = 118,
    K1 = 119,
    K10 = 120,
    K2 = 121,
    K3 = 122,
    K6 = 123,
    K7 = 124,
    K9 = 125,
    methodisch = 126,
    Methodische = 127,
    MethodischeBask = 128,
    MethodischeBaskomp = 129,
    personal = 130,
    Personale = 131,
    PersonaleKomp = 132,
    Praktikum = 133,
    Rahmenbedingungen = 134,
    Schul = 135,
    schulisch = 136,
    Schulische = 137,
    SchulischeBasiskompetenzen = 138,
    SchulischeBaskom = 139,
    SchulischeBaskomp = 140,
    SchulischeBsk = 141,
    sozial = 142,
    Sozial_Komm = 143,
    SozialeKommunikation = 144,
    Sozialkomm = 145,
    Sozialkommunikative = 146,
    SozialKommunikative = 147,
    SozialKommunikativeKomp = 148,
    Sozialkompetenz = 149,
    sozKom = 150,
    Suche = 151,
    UmfeldAngebot = 152,
    // the competences of the AsA and job-search goal agreements (053's Zielvereinbarung)
    Aufgabenverteilung = 153,
    /// <summary>
    /// Values 153 to 158 continue without gaps after UmfeldAngebot = 152.
    /// </summary>
    Eingliederung = 154,
    Suchverhalten = 155,
    Stellensuche = 156,
    Umweltfaktoren = 157,
    // the perseverance competence of the Perjuf/Thb goal agreements (053's Zielvereinbarung)
    DurchhaltevermögenPerjuf = 158
}
