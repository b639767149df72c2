/*
 * Turns one mediation result, passed in as a named tuple, into a DataClass row for the report.
 * Each of the six private builders copies the tuple's values into the row and sets a Show_ flag
 * next to each value. Every flag is an OR of terms, one per mediation kind. A term is true only
 * when this instance's visibility switch for that kind is on and Vermittlungsart equals that
 * kind's Vermittlungsarten value. The builders differ only in which tuple fields they carry, and
 * they read the switches at call time without keeping state of their own.
 */
using System;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;

namespace Priletra.life;
public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
{
    // the switches (IsVermittlungsfähigkeitNVSichtbar, ...) stand once, in BerichtVermittlungsergebnisModule.Properties.cs

    #region Private Methods

    private DataClass ErzeugeDatenMitTätigkeit(
        (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string AussagenVermittlungsfaehigkeit, string Taetigkeit) erg)
    {
        // Because && binds tighter than ||, each line of a Show_ expression is one term. Example:
        // if Vermittlungsart holds (int)Vermittlungsarten.Arbeitsverhältnis, the NV, BV and MV
        // terms fail on the comparison, so Show_Kurzbeurteilung equals IsKurzbeurteilungAVSichtbar
        // alone. With a null Vermittlungsart both the null test and the lifted comparison give
        // false, so every term and the flag are false. Tätigkeit has no NochVerrechtlicht term, so
        // for that kind it is never shown, whatever the switches say.
        DataClass data = new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Each call returns a new DataClass. Members not set above, such as Einrichtung, Beginn,
        // Verbleib and Begründung with their flags, keep whatever DataClass gives them when
        // constructed.
        return data;
    }

    /// <summary>
    /// Builds the same row as ErzeugeDatenMitTätigkeit, but carries VermittlungWirksamAb into
    /// Beginn instead of a Tätigkeit. In this tuple VermittlungWirksamAb sits before
    /// AussagenVermittlungsfaehigkeit. Tuples convert by position, not by name, so a caller that
    /// builds the tuple in another order sends values into the wrong fields or fails to compile.
    /// </summary>
    private DataClass ErzeugeDatenMitBeginn(
    (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, DateTime? VermittlungWirksamAb, string AussagenVermittlungsfaehigkeit) erg)
    {
        // Show_Beginn, like Show_Tätigkeit, has terms only for Arbeitsverhältnis,
        // Beschäftigungsverhältnis and MassnahmeOderVertrag. For NochVerrechtlicht the start date
        // is hidden, even when a VermittlungWirksamAb value is present.
        DataClass data = new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,
            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Tätigkeit and its flag are not set here, so they keep the DataClass defaults.
        return data;
    }

    /// <summary>
    /// The narrowest builder: it carries only the date, Kurzbeurteilung and the statement on
    /// Vermittlungsfähigkeit, with the same four-kind visibility rule for both texts.
    /// </summary>
    private DataClass ErzeugeDaten(
    (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string AussagenVermittlungsfaehigkeit) erg)
    {
        // VermittlungsartInt maps a null kind to 0, so a row always has a number. The display text
        // is whatever EnumFunctions.GetEnumDescription returns for that number within
        // Vermittlungsarten, which for a null kind means the lookup of 0. A value that matches
        // none of the four compared kinds still gets a number and a text, but every kind-bound
        // flag is false.
        DataClass data = new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // The row holds no Tätigkeit, Beginn, Einrichtung, Verbleib or Begründung values.
        return data;
    }
     
    /// <summary>
    /// The widest of the Einrichtung builders. It carries the display name of the Einrichtung, the
    /// Tätigkeit, the Begründung, the effective date and the statement on Verbleib, but not the
    /// statement on Vermittlungsfähigkeit. The eight tuple elements are matched by position, so
    /// callers must keep this order.
    /// </summary>
    private DataClass ErzeugeDatenMitEinrichtungTätigkeitUndBeginn(
    (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string Anzeigename, string Taetigkeit, string VermittlungBegruendung, DateTime? VermittlungWirksamAb, string AussagenVerbleib) erg)
    {
        // Show_Begründung is set to true without reference to kind or switches, so the Begründung
        // always counts as visible, even when empty or null. Show_Verbleib has terms only for
        // NochVerrechtlicht and MassnahmeOderVertrag. Example: with kind Beschäftigungsverhältnis
        // and every switch on, Einrichtung, Tätigkeit and Beginn are shown but Verbleib is not.
        // With kind NochVerrechtlicht, only Kurzbeurteilung, Verbleib and Begründung can be shown.
        DataClass data = new() 
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,

            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,
            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Vermittlungsfähigkeit and Show_Vermittlungsfähigkeit are not set by any of the three
        // Einrichtung builders.
        return data;
    }
    /// <summary>
    /// Same as ErzeugeDatenMitEinrichtungTätigkeitUndBeginn without the effective date. The tuple
    /// has seven elements, with AussagenVerbleib last.
    /// </summary>
    private DataClass ErzeugeDatenMitEinrichtungUndTätigkeit(
    (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string Anzeigename, string Taetigkeit, string VermittlungBegruendung, string AussagenVerbleib) erg)
    {
        // The flags depend only on the kind and the switches, never on the value itself.
        // Show_Tätigkeit can therefore be true while Taetigkeit is null or empty, and any handling
        // of such values is left to whatever renders the row.
        DataClass data = new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,

            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,


            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Beginn and Show_Beginn are not set, so they keep the DataClass defaults.
        return data;
    }
    /// <summary>
    /// Same as the widest Einrichtung builder without the Tätigkeit. In its tuple,
    /// VermittlungBegruendung comes before VermittlungWirksamAb, and AussagenVerbleib is last.
    /// </summary>
    private DataClass ErzeugeDatenMitEinrichtungUndBeginn(
    (int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string Anzeigename, string VermittlungBegruendung, DateTime? VermittlungWirksamAb, string AussagenVerbleib) erg)
    {
        // Example: for kind (int)Vermittlungsarten.MassnahmeOderVertrag with IsVerbleibSichtbarMV
        // on and IsBeginnSichtbarMV off, Show_Verbleib is true, Show_Beginn is false and
        // Show_Begründung is true. Show_Einrichtung then follows IsEinrichtungSichtbarMV alone.
        DataClass data = new()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,

            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NochVerrechtlicht
                                || IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Arbeitsverhältnis
                                || IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beschäftigungsverhältnis
                                || IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MassnahmeOderVertrag,
            VermittlungsartInt = erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value,
            Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : erg.Vermittlungsart.Value, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Tätigkeit and Show_Tätigkeit are not set here, so they keep the DataClass defaults.
        return data;
    }
    #endregion
}
