/*
 * Turns one placement result row, passed as a named tuple, into a DataClass for the report. The
 * row's values are copied across, and a Show_ flag is set beside each field. Each flag is true
 * only when the row's Vermittlungsart code matches a case whose visibility property on this class
 * is set. The four builders differ only in which of Verbleib, Tätigkeit and Beginn they fill. The
 * visibility properties are read when a builder is called, so the flags reflect their values at
 * that moment. Nothing is cached between calls.
 */
using Priletra.life.data;
using System;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.CodeBehinds.Suchfenster;
using Priletra.life.Enumerations;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Builds a row that carries both Verbleib and Tätigkeit but no Beginn. The tuple fields
        /// are matched by position, so a caller's tuple must list its elements in exactly this
        /// order and with these types. Visibility follows the shared rules: Kurzbeurteilung and
        /// Vermittlungsfähigkeit can show for codes 0 to 3, Einrichtung and Tätigkeit for 1 to 3,
        /// and Verbleib only for 0 and 3.
        /// </summary>
        private DataClass ErzeugeMitEinrichtungVerbleibTätigkeit(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            String Anzeigename,
            String? AussagenVermittlungsfaehigkeit,
            String? Kurzbeurteilung,
            String? AussagenVerbleib,
            String? Taetigkeit) erg)
        {
            // Each Show_ flag ORs one clause per code, and each clause pairs a property with one
            // code: names with NV go with 0, AV with 1, BV with 2 and MV with 3. For example, with
            // code 1, IsKurzbeurteilungAVSichtbar true and IsVerbleibSichtbarNV true,
            // Show_Kurzbeurteilung becomes true. Show_Verbleib stays false, because the Verbleib
            // clauses test only codes 0 and 3. When the code is null, every clause fails, so every
            // flag is false. A code outside 0 to 3, such as 5, also leaves all flags false.
            DataClass content = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                            || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                            || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                            || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                || (IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                || (IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                              || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = ((IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                               || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                               || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription((erg.Vermittlungsart is not null) ? erg.Vermittlungsart.Value : 0, typeof(Vermittlungsarten), true),
            };
            // Both the raw values and their flags travel on the same object, so the report can
            // hide a field whose value is still filled.
            return content;
        }
        /// <summary>
        /// Same as the Tätigkeit variant, but the row carries Verbleib and Beginn instead. Beginn
        /// is taken from the tuple's VermittlungWirksamAb, not from VermittlungDatum. The tuple
        /// shape again differs, so it must be passed in exactly this element order.
        /// </summary>
        private DataClass ErzeugeMitEinrichtungVerbleibBeginn(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            String Anzeigename,
            String? AussagenVermittlungsfaehigkeit,
            String? Kurzbeurteilung,
            DateTime? VermittlungWirksamAb,
            String? AussagenVerbleib) erg)
        {
            // Show_Beginn uses the same code set as Einrichtung (1 to 3), so a code 0 row never
            // shows Beginn, even when a value is present. Verbleib keeps its 0-and-3 rule here.
            DataClass content = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                            || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                            || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                            || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                || (IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                || (IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                              || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = ((IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                            || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription((erg.Vermittlungsart is not null) ? erg.Vermittlungsart.Value : 0, typeof(Vermittlungsarten), true),
            };
            // Fields that this variant does not take, such as Tätigkeit and its flag, are not
            // assigned in the initializer.
            return content;
        }
        /// <summary>
        /// The narrowest builder: it covers only the fields common to all four variants plus
        /// Verbleib. Use it when the result row has neither an activity nor an effective start
        /// date.
        /// </summary>
        private DataClass ErzeugeMitEinrichtungVerbleib(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            String Anzeigename,
            String? AussagenVermittlungsfaehigkeit,
            String? Kurzbeurteilung,
            String? AussagenVerbleib) erg)
        {
            // The flag expressions are copied verbatim into each builder. Changing a visibility
            // rule therefore means editing every builder that sets that flag, or the report will
            // disagree between row shapes.
            DataClass content = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                            || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                            || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                            || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                || (IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                || (IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                              || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription((erg.Vermittlungsart is not null) ? erg.Vermittlungsart.Value : 0, typeof(Vermittlungsarten), true),
            };
            // Null Vermittlungsart still produces a row: VermittlungsartInt falls back to 0, and
            // the description is looked up for 0, while all flags stay false.
            return content;
        }
        /// <summary>
        /// Builds a row that has Tätigkeit and Beginn but no Verbleib. Its tuple shares its first
        /// six elements with the Verbleib-Beginn variant, but the seventh is Taetigkeit instead of
        /// AussagenVerbleib.
        /// </summary>
        private DataClass ErzeugeMitEinrichtungTätigkeitBeginn(
            (int? Vermittlungsart,
            DateTime? VermittlungDatum,
            String Anzeigename,
            String? AussagenVermittlungsfaehigkeit,
            String? Kurzbeurteilung,
            DateTime? VermittlungWirksamAb,
            String? Taetigkeit) erg)
        {
            // Because this variant has no Verbleib, neither field that could show for a code 0
            // row's extras (Tätigkeit, Beginn) can appear for code 0. Only Kurzbeurteilung and
            // Vermittlungsfähigkeit can still show there.
            DataClass content = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                                            || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                            || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                            || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                                || (IsEinrichtungSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                                || (IsEinrichtungSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = ((IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                               || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                               || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = ((IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                            || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3)),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription((erg.Vermittlungsart is not null) ? erg.Vermittlungsart.Value : 0, typeof(Vermittlungsarten), true),
            };
            // The description text and the numeric code are stored side by side. The text is for
            // display, while VermittlungsartInt keeps the code, or 0 for null, for anything that
            // compares or groups rows.
            return content;
        }
    }
}
