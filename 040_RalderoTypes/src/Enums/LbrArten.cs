/*
 * Holds two enums with Display2 metadata. In LbrArten, members pair a Name with a GroupName and a
 * ShortName equal to the member name. In LbrDauerEnum, each labelled value up to 480 equals the
 * minute count in its label. Both enums end with bare members at values far above the labelled
 * ones.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// neuer enum entsprechend LBR 2.7
    /// </summary>
    public enum LbrArten
    {
        /// <summary>
        /// A is pinned to 0, and B, C and D follow implicitly as 1, 2 and 3, so E = 4 restates the
        /// value it would get anyway. Inserting a member among B to D would shift their numbers.
        /// </summary>
        [Display2("Einzeln", GroupName = "Präsenzunterricht", ShortName = "A",
            Description = $"Leistungserbringung für einen einzelnen Teilnehmer, z. B. bei einer Einzelberatung oder Einzelunterricht.")]
        A = 0,

        [Display2("Kleingruppe (2 bis 8 Tn)", GroupName = "Präsenzunterricht", ShortName = "B",
            Description = "Leistungserbringung für einen einzelnen Teilnehmer, z. B. bei einer Einzelberatung oder Einzelunterricht.")]
        B,

        [Display2("Erweiterte Kleingruppe (9 bis 15 Tn)", GroupName = "Präsenzunterricht", ShortName = "C",
            Description = "Leistungserbringung für einen einzelnen Teilnehmer, z. B. bei einer Einzelberatung oder Einzelunterricht.")]
        C,

        [Display2("Gruppe (16 bis 25 Tn)", GroupName = "Präsenzunterricht", ShortName = "D",
            Description = "Leistungserbringung für einen einzelnen Teilnehmer, z. B. bei einer Einzelberatung oder Einzelunterricht.")]
        D,

        [Display2("Großgruppe (mehr als 25 Tn)", GroupName = "Präsenzunterricht", ShortName = "E",
            Description = "Leistungserbringung für einen einzelnen Teilnehmer, z. B. bei einer Einzelberatung oder Einzelunterricht.")]
        E = 4,

        /// <summary>
        /// F = 5 belongs to GroupName Sonstiges rather than Präsenzunterricht, and the next member
        /// jumps to 10.
        /// </summary>
        [Display2("Begleitetes Selbstlernen", GroupName = "Sonstiges", ShortName = "F",
            Description = "umfasst z. B. E-Learning mit Tele-Tutoring oder Fernunterricht")]
        F = 5,

        [Display2("Einzeln", GroupName = "Projektlernen", ShortName = "G",
            Description = "Leistungserbringung überwiegend mit den ausgewiesenen Methoden, z. B. Projektarbeit, Simulation, Planspiel.")]
        G = 10,

        [Display2("Kleingruppe (2 bis 8 Tn)", GroupName = "Projektlernen", ShortName = "H",
            Description = "Leistungserbringung überwiegend mit den ausgewiesenen Methoden, z. B. Projektarbeit, Simulation, Planspiel.")]
        H,

        [Display2("Erweiterte Kleingruppe (9 bis 15 Tn)", GroupName = "Projektlernen", ShortName = "K",
            Description = "Leistungserbringung überwiegend mit den ausgewiesenen Methoden, z. B. Projektarbeit, Simulation, Planspiel.")]
        K,

        [Display2("Gruppe (16 bis 25 Tn)", GroupName = "Projektlernen", ShortName = "L",
            Description = "Leistungserbringung überwiegend mit den ausgewiesenen Methoden, z. B. Projektarbeit, Simulation, Planspiel.")]
        L,

        /// <summary>
        /// M sits in the Sonstiges group, and its Description limits it to certain service classes.
        /// Its value 14 comes only from following L.
        /// </summary>
        [Display2("Keine Angabe", GroupName = "Sonstiges", ShortName = "M",
            Description = "Nur für die Leistungsklassen A260, A270, A290 sowie P061 bis P063 zulässig.")]
        M,

        /// <summary>
        /// springt der User mit ESC aus einer Combobox heraus, würde sonst noch eine Wert aus der Datenbank ausgewählt
        /// </summary>
        [Display2("keine Angabe")]
        [EnumExclude]
        No = 1000,

        [Display2("i.d.R.")]
        [EnumExclude]
        Idr = 1001,
        /// <summary>
        /// From Andere, the values run 1002 to 1014 with no Display2, so these members have no
        /// name, group or short name.
        /// </summary>
        Andere = 1002,
        Andere_Leistung_MN = 1003,
        BGL_Berufsschulzeit = 1004,
        BGL_Selbstlernen = 1005,
        BGL_theor_periodischer_Unterricht = 1006,
        Dokumentation = 1007,
        keine_angabe_destatis_code_g145 = 1008,
        LbrPflAtwSgbXi = 1009,
        LbrTrkKonstellation3 = 1010,
        MBN_Ausfallzeit = 1011,
        SelbsterlernenBGL = 1012,
        Systemfehler_KA_EB = 1013,
        Unspezifisch = 1014
    }

    /// <summary>
    /// neuer enum entsprechend LBR 2.5
    /// </summary>
    public enum LbrDauerEnum
    {
        /// <summary>
        /// Z is the only negative value, -1, and is used for the continuous case. Its Description
        /// limits it to three service classes.
        /// </summary>
        [Display2("kontinuierlich", Description = "nur bei Leistungsklassen N200, N210 oder N220 zulässig")]
        Z = -1,

        /// <summary>
        /// From A to V, each value is the minute count written in its label; for example, H = 90
        /// for "90 Minuten". The letters J and O are skipped.
        /// </summary>
        [Display2("10 Minuten")]
        A = 10,

        [Display2("15 Minuten")]
        B = 15,

        [Display2("20 Minuten")]
        C = 20,

        [Display2("30 Minuten")]
        D = 30,

        [Display2("45 Minuten")]
        E = 45,

        [Display2("60 Minuten")]
        F = 60,

        [Display2("75 Minuten")]
        G = 75,

        [Display2("90 Minuten")]
        H = 90,

        [Display2("120 Minuten")]
        I = 120,

        [Display2("135 Minuten")]
        K = 135,

        [Display2("150 Minuten")]
        L = 150,

        [Display2("180 Minuten")]
        M = 180,

        [Display2("210 Minuten")]
        N = 210,

        [Display2("225 Minuten")]
        P = 225,

        [Display2("270 Minuten")]
        Q = 270,

        [Display2("300 Minuten")]
        R = 300,

        [Display2("315 Minuten")]
        S = 315,

        [Display2("360 Minuten")]
        T = 360,

        [Display2("420 Minuten")]
        U = 420,

        [Display2("480 Minuten")]
        V = 480,
        /// <summary>
        /// From k, the values count up by one from 481 to 487 and carry no label, so they no longer
        /// equal a minute count.
        /// </summary>
        k = 481,
        NotSet = 482,
        Null = 483,
        Tage = 484,
        variable = 485,
        Vierhundertachtzig = 486,
        Zehn = 487
    }
}
