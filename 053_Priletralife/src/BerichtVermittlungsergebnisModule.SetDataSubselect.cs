/*
 * Turns one dynamic result row into a DataClass record, with one method per combination of
 * columns. Every method copies VermittlungDatum, Kurzbeurteilung, Vermittlungsfähigkeit and
 * Begründung, and depending on the method also Verbleib, Beginn or Tätigkeit. Columns a method
 * does not assign keep whatever DataClass gives them by default. Each copied value gets a matching
 * Show_ flag, computed from the row's Vermittlungsart code (0 to 3) and the class's per-kind
 * visibility properties, so a column shows only when the property for that row's kind is set. The
 * methods share no state apart from reading those properties, so they can be called in any order.
 */
using Priletra.life.Enumerations;
using Raldero.Reporting;
using System.Linq.Expressions;
using DevExpress.DataAccess;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul   
    {
        /// <summary>
        /// Fills all five value columns, including both Verbleib and Beginn. Because erg is
        /// dynamic, each member access is bound at run time, so a row lacking one of the read
        /// members fails when the initializer reaches it, not at compile time.
        /// </summary>
        private DataClass SetDataMVSubselect(dynamic erg)
        {
            // Each Show_ expression is an OR with one term per kind, and a term holds only when
            // the row's code equals that kind and that kind's property is set. For example, code 2
            // with IsKurzbeurteilungBVSichtbar true gives Show_Kurzbeurteilung true, and the NV,
            // AV and MV properties cannot change that. Show_Verbleib has terms only for codes 0
            // and 3, and Show_Beginn has none for code 0. VermittlungsartInt and the description
            // text map a null code to 0, but the Show_ tests compare the unconverted value.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0)
                                || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1)
                              || (IsBeginnSichtbarBV && erg.Vermittlungsart == 2)
                              || (IsBeginnSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // A new DataClass is built on every call; nothing is cached between rows.
            return ds;
        }

        /// <summary>
        /// Same as SetDataMVSubselect except that Beginn and Show_Beginn are never assigned. They
        /// keep DataClass defaults even for code 1 to 3 rows whose Beginn property would allow
        /// them.
        /// </summary>
        private DataClass SetDataMVSubselectOrt(dynamic erg)
        {
            // Verbleib is visible only for code 0 with IsVerbleibSichtbarNV or code 3 with
            // IsVerbleibSichtbarMV. Codes 1 and 2 always give false here.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0)
                                || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // The caller receives the record with Beginn left unset.
            return ds;
        }

        /// <summary>
        /// The smallest variant, holding only the three columns common to every method plus the
        /// kind number and its description. It assigns no Verbleib, Beginn or Tätigkeit.
        /// </summary>
        private DataClass SetDataNVSubselect(dynamic erg)
        {
            // The Kurzbeurteilung and Vermittlungsfähigkeit flags have a term for each code from 0
            // to 3, so for such a code exactly one property decides. A code outside that range
            // leaves both false.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // Show_Begründung is the only flag here that is set regardless of kind.
            return ds;
        }

        /// <summary>
        /// Adds Tätigkeit and Beginn instead of Verbleib. Both flags have terms only for codes 1, 2
        /// and 3, so a code 0 row gets Show_Tätigkeit and Show_Beginn false whatever
        /// IsTätigkeitSichtbarAV and the other properties say.
        /// </summary>
        private DataClass SetDataAVSubselect(dynamic erg)
        {
            // Each column reads its own differently spelled member of erg, such as Taetigkeit,
            // AussagenVermittlungsfaehigkeit or VermittlungWirksamAb. Renaming a result member
            // therefore means editing every method that reads it.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1)
                                 || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2)
                                 || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1)
                              || (IsBeginnSichtbarBV && erg.Vermittlungsart == 2)
                              || (IsBeginnSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // Both Tätigkeit and Beginn are set here, which no other method in this class does.
            return ds;
        }

        /// <summary>
        /// Same columns as SetDataNVSubselect plus Beginn. Show_Beginn has no code 0 term, so
        /// Beginn is shown only for rows with code 1, 2 or 3.
        /// </summary>
        private DataClass SetDataNVSubselectOrtUndDauer(dynamic erg)
        {
            // Trace: code 3 with IsBeginnSichtbarMV true gives Show_Beginn true. Code 1 with
            // IsBeginnSichtbarAV false gives false even when IsBeginnSichtbarMV is true, because
            // only the term matching the row's code can hold.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1)
                              || (IsBeginnSichtbarBV && erg.Vermittlungsart == 2)
                              || (IsBeginnSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // Verbleib and Tätigkeit stay at DataClass defaults in this record.
            return ds;
        }

        /// <summary>
        /// Like SetDataAVSubselect but without Beginn, so only Tätigkeit is added to the common
        /// columns. Beginn and Show_Beginn keep their DataClass defaults.
        /// </summary>
        private DataClass SetDataAVSubselectOrt(dynamic erg)
        {
            // Show_Tätigkeit uses the same three terms as in SetDataAVSubselect. A code 0 row
            // never shows Tätigkeit, and a code 2 row shows it only when IsTätigkeitSichtbarBV is
            // set.
            var ds = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0)
                                       || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1)
                                       || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2)
                                       || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0)
                                             || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1)
                                             || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2)
                                             || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1)
                                 || (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2)
                                 || (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };

            // The caller receives the record with Tätigkeit as the only added column.
            return ds;
        }
    }
}
