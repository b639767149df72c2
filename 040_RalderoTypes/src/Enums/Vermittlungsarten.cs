/*
 * Placement outcomes whose labels can change with the Auftragstyp. Each of the values 0 to 3 and
 * 100 carries a Description and a Display2 with a default label, an order number and a GroupName.
 * DisplayAuftragstyp entries replace that label for one named Auftragstyp, or mark the value for
 * that type with IsVisible = false. For example, NichtVermittelt reads "Eingliederung in
 * Ausbildung / Arbeit wird weiter angestrebt" for BvBPro but "Eingliederung bisher nicht erfolgt"
 * for BerEb, both with order 1 in group "Nicht vermittelt". VerbleibAusbildung is grouped under
 * "Nicht vermittelt" with order 5.
 */
using Raldero.Types.Attributes;
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;

namespace Raldero.Types.Enums
{
    /// <summary>
    /// Enum für die Vermittlungsart einer Teilnehmerzuweisung an einem Auftrag-Datensatz.
    /// </summary>
    public enum Vermittlungsarten
    {
        /// <summary>
        /// Nicht vermittelt.
        /// </summary>
        [Description("bisher nicht vermittelt")]
        [Display2("bisher nicht vermittelt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.abH, "kein Verbleib in Ausbildung oder Eingliederung in Beschäftigung", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsA, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE1, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE2, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE3, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_A, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_V, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.InRAM, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.UB, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.WmA, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]





        [DisplayAuftragstyp(Auftragstyp.BvB, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvBReha, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB1, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB2, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB3, "Eingliederung in Ausbildung wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvBPro, "Eingliederung in Ausbildung / Arbeit wird weiter angestrebt", 1, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BerEb, "Eingliederung bisher nicht erfolgt", 1, GroupName = "Nicht vermittelt")]
        NichtVermittelt = 0,

        /// <summary>
        /// Vermittlung in Ausbildung.
        /// </summary>
        [Description("Vermittlung in Ausbildung")]
        [Display2("Vermittlung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.abH, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflexV, "Vermittlung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsA, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
       [DisplayAuftragstyp(Auftragstyp.BaE, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE1, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE2, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE3, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_A, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_V, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.InRAM, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.UB, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.WmA, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Eingliederung in andere Ausbildung", 2, GroupName = "Vermittelt")]

        [DisplayAuftragstyp(Auftragstyp.BvB, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvBReha, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB1, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB2, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB3, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvBPro, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BerEb, "Eingliederung in Ausbildung", 2, GroupName = "Vermittelt")]
        Ausbildung = 1,

        /// <summary>
        /// Vermittlung in Arbeit.
        /// </summary>
        [Description("Vermittlung in Arbeit")]
        [Display2("Vermittlung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.abH, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflex24, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AsAflexV, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.AsA, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE1, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE2, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BaE3, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_A, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.bbA_V, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.InRAM, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.RehaAuW, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.UB, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.WmA, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AusbBBW, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]

        [DisplayAuftragstyp(Auftragstyp.BvB, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB_BBW, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvBReha, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB1, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB2, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.BvB3, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
       [DisplayAuftragstyp(Auftragstyp.BvBPro, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
       [DisplayAuftragstyp(Auftragstyp.BerEb, "Eingliederung in Arbeit", 3, GroupName = "Vermittelt")]
       Arbeit = 2,

        /// <summary>
        /// Vermittlung in andere Maßnahme.
        /// </summary>
        [Description("Vermittlung in andere Maßnahme")]
        [Display2("Vermittlung in andere Maßnahme", 4, GroupName = "Vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.RVL, "Übergang in eine Anschlussmaßnahme", 4, GroupName = "Vermittelt")]
        Maßnahme = 3,

        /// <summary>
        /// Verbleib in Ausbildung.
        /// </summary>
        [Description("Verbleib in Ausbildung")]
        [Display2("Verbleib in Ausbildung", 5, GroupName = "Nicht vermittelt")]
        [DisplayAuftragstyp(Auftragstyp.AhJ, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.Startklar, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BaE, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BaE1, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BaE2, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BaE3, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.RehaAuW, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.PerjuF_H, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.RVL, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.UB, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.WmA, IsVisible = false)]

        [DisplayAuftragstyp(Auftragstyp.BvB, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BvB_BBW, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BvBReha, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BvB1, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BvB2, IsVisible = false)]
        [DisplayAuftragstyp(Auftragstyp.BvB3, IsVisible = false)]
       [DisplayAuftragstyp(Auftragstyp.BvBPro, IsVisible = false)]
       [DisplayAuftragstyp(Auftragstyp.BerEb, IsVisible = false)]
       [DisplayAuftragstyp(Auftragstyp.AsAflexV, IsVisible = false)]
        VerbleibAusbildung = 100,
        /// <summary>
        /// Anschluss and every member after it carry no Description, Display2 or DisplayAuftragstyp
        /// attribute. A reflection lookup of those attributes on them returns nothing, so they have
        /// no label, order or group the way values 0 to 3 and 100 do.
        /// </summary>
        Anschluss = 101,
        /// <summary>
        /// Value 102 continues the explicit run that starts at 101. Because every number is written
        /// out, adding a member does not shift later values, but giving it a number already in use
        /// would make two names the same value.
        /// </summary>
        Arbeitsverhältnis = 102,
        /// <summary>
        /// AV is a value of its own (103), apart from Arbeitsverhältnis (102) and Arbeit (2). The
        /// enum links none of these names, so each compares equal only to itself.
        /// </summary>
        AV = 103,
        /// <summary>
        /// Value 104. Like the other members without attributes, it has no IsVisible = false entry
        /// for any Auftragstyp, unlike VerbleibAusbildung, which is marked for twenty types.
        /// </summary>
        Beratung = 104,
        /// <summary>
        /// The name contains a non-ASCII letter, as do Arbeitsverhältnis and
        /// Beschäftigungsverhältnis. ToString returns it and Enum.Parse expects it exactly as
        /// spelled here.
        /// </summary>
        Beschäftigung = 105,
        /// <summary>
        /// Value 106, distinct from Beschäftigung (105) and from BV (107); each of these names maps
        /// to its own number.
        /// </summary>
        Beschäftigungsverhältnis = 106,
        /// <summary>
        /// BV is value 107 and has no attribute to give it a display text, so its name alone is all
        /// the enum supplies.
        /// </summary>
        BV = 107,
        /// <summary>
        /// Value 108, with no display attributes; it sits between BV (107) and Massnahme (109) in
        /// the unbroken run up to 115.
        /// </summary>
        Einarbeitung = 108,
        /// <summary>
        /// Written with ss, unlike Maßnahme (3). The two are different values: Enum.Parse of the ß
        /// spelling yields 3 and of the ss spelling yields 109, and the enum treats 109 and 3 as
        /// unequal.
        /// </summary>
        Massnahme = 109,
        /// <summary>
        /// Value 110, a separate member from both Maßnahme (3) and Massnahme (109), with no display
        /// attributes.
        /// </summary>
        MassnahmeOderVertrag = 110,
        /// <summary>
        /// Zusatzfunktionen in the same namespace also has a member named MV. They belong to
        /// different enum types, so comparing them takes an explicit cast and compares only their
        /// numbers, 111 here against 1 there.
        /// </summary>
        MV = 111,
        /// <summary>
        /// Value 112, with no display attributes and no per-Auftragstyp entries.
        /// </summary>
        NachVerteilung = 112,
        /// <summary>
        /// Differs from NichtVermittelt only in the case of one letter, yet it is value 113 rather
        /// than 0. Names must be compared case-sensitively to keep the two apart.
        /// </summary>
        Nichtvermittelt = 113,
        /// <summary>
        /// Value 114, the second-highest number, with no display attributes.
        /// </summary>
        NochVerrechtlicht = 114,
        /// <summary>
        /// Highest value. Values 100 to 115 are all named, but 4 to 99 have no member. Casting such
        /// an int yields an unnamed value whose ToString is just the number.
        /// </summary>
        NV = 115
    }
}
