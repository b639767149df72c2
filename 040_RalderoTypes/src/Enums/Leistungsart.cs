/*
 * Lists kinds of service entry. The annotated members pair two-argument Display2 text with an
 * EnumIcon: single entries sit at 1 and 2, and grouping entries start at 101. Values 103 to 154
 * follow as bare members with no text or icon.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Art einer Leistung (Gruppe/einfacher Eintrag)
    /// </summary>
    public enum Leistungsart
    {
        /// <summary>
        /// None is the default value 0, is marked EnumExclude, and uses the help icon.
        /// </summary>
        [EnumExclude]
        [Display2("nicht festgelegt", "Der Typ des Eintrags ist unbekannt.")]
        [EnumIcon("help-small")]
        None = 0,

        [Display2("allgemeine Leistung", "Eine Leistung, die keine Reha-Leistung und keine Leistungsgruppe ist.")]
        [EnumIcon("task-filled-small")]
        Leistung = 1,

        [Display2("Reha-Leistung (nach LBR)", "Eine Leistung, wie sie von der Deutschen Rentenversicherung vorgegeben ist.")]
        [EnumIcon("task-filled-small")]
        RehaLeistung = 2,

        /// <summary>
        /// Values jump here from 2 to 101. Gruppe and EmawKontingent use tasks-filled-small, while
        /// Leistung and RehaLeistung use task-filled-small.
        /// </summary>
        [Display2("Leistungsgruppe", "Ein Eintrag, der der Gruppierung von Leistungen dient (Kontingent).")]
        [EnumIcon("tasks-filled-small")]
        Gruppe = 101,

        [Display2("EMAW-Kontingent", "Ein Eintrag, der ein EMAW-Kontingent darstellt.")]
        [EnumIcon("tasks-filled-small")]
        EmawKontingent = 102,
        /// <summary>
        /// Antrag continues at 103, right after EmawKontingent at 102. The run goes on through
        /// DurchgehendeLernzeit at 154 without gaps.
        /// </summary>
        Antrag = 103,
        Auftrag = 104,
        Beratung = 105,
        CoFremdleistung = 106,
        EgG = 107,
        Einzelnachweis = 108,
        EL = 109,
        Fachleistung = 110,
        Fall = 111,
        Fremdzeit = 112,
        GL = 113,
        Gruppeneinzelnachweis = 114,
        GruppenPlanung = 115,
        Gruppenstunde = 116,
        GsGruppe = 117,
        IndirektKontakt = 118,
        IndividuellePlanung = 119,
        Kindbezogen101 = 120,
        Kontingent = 121,
        LbrLeistung = 122,
        Leistungsgruppe = 123,
        LeistungsrunConfig = 124,
        Lststammgruppe = 125,
        MonatskontigentFlexible = 126,
        Normal = 127,
        Pauschale = 128,
        PersonenbezogenAusschussUebergreifendeMassnahmen = 129,
        PersonenbezogenMediatorenstundenAsaFlex = 130,
        PersonenbezogenTeilnehmerAusserhalbVonAngeboten = 131,
        PersonenLeistungMitNachweis = 132,
        Plangruppenteilnahme = 133,
        Qualifizierung = 134,
        Reaktivierungsgruppenteilnahme = 135,
        Reha = 136,
        Sach = 137,
        Sammel = 138,
        Standard = 139,
        Teilnahme = 140,
        TeilnahmebezogenesKontingent = 141,
        Teilnehmer = 142,
        TNAnwesenheit = 143,
        TNStatus = 144,
        Trainingsrun = 145,
        UeAbrechnungsrelevant = 146,
        UeZeitraumbezogen = 147,
        Veranstaltung = 148,
        Virtual = 149,
        Virtuell = 150,
        Zeit_Persönlich = 151,
        Zeit_Wechselseitig = 152,
        Zusammenfassung = 153,
        DurchgehendeLernzeit = 154
    }
}
