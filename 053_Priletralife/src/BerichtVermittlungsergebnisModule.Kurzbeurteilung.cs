/*
 * Turns one typed query result into one DataClass report row, with a separate builder for each set
 * of columns the result record carries. Every builder copies the values through unchanged. Each
 * Show_ flag is derived by pairing one of the module's per-kind visibility switches with the row's
 * Vermittlungsart. The switches are only read here, so they must hold their final values before
 * rows are built. A flag is computed once, and changing a switch afterwards leaves rows already
 * made untouched. Each builder also stores the kind as an int, with null becoming 0, together with
 * its enum description.
 */
using System.Windows;
using evrilix.Reporting.DataProviders;


using Raldero.Types.Interfaces;

using Priletra.life.Enumerations;

using System;
using evrilix.Reporting;


using Raldero.Types.Enums;
namespace Priletra.life;



public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
{

    // the switches (IsVermittlungsfähigkeitNVSichtbar, ...) stand once, in BerichtVermittlungsergebnisModule.Properties.cs


    #region Datenquelle erzeugen

    /// <summary>
    /// Builds a row carrying date, short assessment and start only. Each Show_ flag is true only
    /// when the row's Vermittlungsart matches a kind whose switch is on, so a row of kind AV with
    /// IsKurzbeurteilungAVSichtbar false hides the assessment even though the value is filled in.
    /// </summary>
    DataClass ErzeugeDatenMitKurzbeurteilungUndBeginn(KurzbeurteilungBeginnErgebnis<int?, DateTime?, DateTime?, string> erg)
    {
        // A null Vermittlungsart compares false against every kind, so all of its Show_ flags stay
        // false. Only VermittlungsartInt and the description below treat null as 0.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,

            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 ||
                IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,


            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)

        };
        // The row is returned as a new object. Every flag term has the form 'switch && kind
        // match', and && binds tighter than ||, so a term counts only for the row's own kind.
        // Worked example: a BV row with IsKurzbeurteilungBVSichtbar and IsBeginnSichtbarBV both
        // true gets Show_Kurzbeurteilung and Show_Beginn true. Turn IsBeginnSichtbarBV off and
        // only the assessment shows.
        return d;
    }
    /// <summary>
    /// Same as the row builder with start, but without Beginn. Beginn and Show_Beginn keep their
    /// DataClass defaults here.
    /// </summary>
    DataClass ErzeugeDatenMitKurzbeurteilung(KurzbeurteilungErgebnis<int?, DateTime?, string> erg)
    {
        // Show_Kurzbeurteilung uses the same four terms as the builder with start. A row whose
        // kind is 0 is governed only by IsKurzbeurteilungNVSichtbar. Beginn has no NV switch in
        // any builder, so a kind-0 row never shows a start.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Kurzbeurteilung = erg.Kurzbeurteilung,
            Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 ||
                IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)

        };
        // Neither Kurzbeurteilung builder sets Vermittlungsfähigkeit, Einrichtung, Begründung,
        // Verbleib or Tätigkeit. Those columns and their Show_ flags stay at their DataClass
        // defaults in rows from here.
        return d;
    }
    /// <summary>
    /// The fullest row: ability statement, facility, reason, whereabouts, activity and start.
    /// Show_Begründung is set to true for every kind, so the reason is never hidden by a switch.
    /// </summary>
    DataClass ErzeugeDatenMitTätigkeitUndBeginn(TätigkeitBeginnErgebnis<int?, DateTime?, string, string, string, string, string, DateTime?> erg)
    {
        // NV is tested as the literal 0, while the other kinds use the enum cast. Any row whose
        // kind is 0, including one whose kind was null and defaulted to 0, is therefore handled by
        // the NV switches.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 ||
                IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,


            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // Example with every switch on: a kind-MV row gets every flag true. A kind-AV row gets
        // Show_Verbleib false, because Verbleib has only NV and MV terms. A kind-0 row gets
        // Show_Einrichtung, Show_Tätigkeit and Show_Beginn false, because those flags have no NV
        // term. Show_Begründung is true in all three cases.
        return d;
    }
    /// <summary>
    /// Same as the fullest row but without Beginn, so no start date or Show_Beginn is set.
    /// </summary>
    DataClass ErzeugeDatenMitTätigkeit(TätigkeitErgebnis<int?, DateTime?, string, string, string, string, string> erg)
    {
        // A row whose Vermittlungsart is null matches none of the terms, so every switch-driven
        // flag is false. VermittlungsartInt still becomes 0, and Vermittlungsart holds the
        // description looked up for 0. The ability-statement flag is the only one here with a term
        // for each of NV, AV, BV and MV.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 ||
                IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Tätigkeit = erg.Taetigkeit,
            Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsTätigkeitSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsTätigkeitSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // With no Beginn term, this row never shows a start, whatever IsBeginnSichtbarAV, BV or MV
        // hold. Use the builder with start when the result record carries VermittlungWirksamAb.
        return d;
    }
    /// <summary>
    /// Same as the fullest row but without Tätigkeit, so no activity or Show_Tätigkeit is set.
    /// </summary>
    DataClass ErzeugeDatenMitBeginn(BeginnErgebnis<int?, DateTime?, string, string, string, string, DateTime?> erg)
    {
        // The Show_ expressions here repeat those of the fullest row term for term. A change to
        // the visibility rule for one column has to be made in every builder that sets that
        // column.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 ||
                IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Beginn = erg.VermittlungWirksamAb,
            Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsBeginnSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsBeginnSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,


            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)

        };
        // Tätigkeit and Show_Tätigkeit keep their DataClass defaults in rows from this builder,
        // whatever the activity switches hold.
        return d;
    }
    /// <summary>
    /// Base row with ability statement, facility, reason and whereabouts, with neither activity nor
    /// start.
    /// </summary>
    DataClass ErzeugeDaten(VermittlungErgebnis<int?, DateTime?, string, string, string, string> erg)
    {
        // Base set: Show_Vermittlungsfähigkeit has terms for all four kinds, Show_Einrichtung for
        // AV, BV and MV, and Show_Verbleib for NV and MV only. Example: a BV row with every switch
        // on shows the ability statement, facility and reason, but not the whereabouts.
        var d = new DataClass()
        {
            Vermittlungsdatum = erg.VermittlungDatum,
            Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 ||
                IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
            Einrichtung = erg.Anzeigename,
            Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.AV ||
                IsEinrichtungSichtbarBV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.BV ||
                IsEinrichtungSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            Begründung = erg.VermittlungBegruendung,
            Show_Begründung = true,
            Verbleib = erg.AussagenVerbleib,
            Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                IsVerbleibSichtbarMV && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.MV,

            VermittlungsartInt = (int?)erg.Vermittlungsart ?? 0,
            Vermittlungsart = EnumFunctions.GetEnumDescription((int?)erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
        };
        // All builders end the same way. VermittlungsartInt and the description both come from the
        // kind with null read as 0, so a row without a kind carries 0 and the description for 0
        // even though none of its switch-driven flags is set.
        return d;
    }

    #endregion
}
