/*
 * Turns each of six VermittlungsergebnisExpand variants into a DataClass row. Each method copies
 * the variant's values and sets a Show_ flag per field. A flag is true only when the matching
 * visibility property of this partial class is true and Vermittlungsart equals that property's
 * code: 0 for the NV flags, 1 for AV, 2 for BV and 3 for MV. The visibility properties are shared
 * instance state that these methods only read. The variants differ only in which optional fields
 * they carry (Verbleib, Tätigkeit, Beginn), so each method copies just those and keeps the same
 * common core.
 */
using seltania.controlsWPF;
using Priletra.life.Reporting;
using Priletra.life.Resources;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Maps the variant that carries AussagenVerbleib: it fills the common fields plus
        /// Verbleib, and leaves Tätigkeit and Beginn unset.
        /// </summary>
        private DataClass ErzeugeDatenMitVerbleib(VermittlungsergebnisExpand0 erg)
        {
            // Vermittlungsdatum and Kurzbeurteilung are copied whatever the Vermittlungsart is;
            // only their display is gated below.
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            // Each of the four codes is tied to its own flag. For example, Vermittlungsart 2 with
            // IsKurzbeurteilungBVSichtbar true gives true, even if the NV, AV and MV flags are
            // false. A null Vermittlungsart or any value outside 0–3 always gives false.
            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            // No flag exists for code 0, so Einrichtung is never shown when Vermittlungsart is 0,
            // even though the value is still copied.
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Begründung = erg.VermittlungBegruendung;
            // Begründung is shown for every Vermittlungsart, including null, with no visibility
            // property involved.
            dataClass.Show_Begründung = true;

            dataClass.Verbleib = erg.AussagenVerbleib;
            // Verbleib can be shown only for codes 0 and 3; for 1 and 2 this is false whatever the
            // flags say.
            dataClass.Show_Verbleib = (
                (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Null is turned into 0 here, but every Show_ check above tests for non-null first. So
            // a null Vermittlungsart reports as code 0 while getting none of the code-0 visibility
            // that an explicit 0 would get.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            // Looks up the description for the same normalized integer in the Raldero
            // Vermittlungsarten enum type. The trailing true is passed through to
            // GetEnumDescription unchanged.
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }

        /// <summary>
        /// Maps the variant with both Taetigkeit and VermittlungWirksamAb; it fills the common
        /// fields plus Tätigkeit and Beginn, but not Verbleib.
        /// </summary>
        private DataClass ErzeugeDatenMitTaetigkeitUndBeginn(VermittlungsergebnisExpand1 erg)
        {
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Begründung = erg.VermittlungBegruendung;
            dataClass.Show_Begründung = true;

            // Tätigkeit has flags only for codes 1–3, so it stays hidden for code 0 and for null.
            dataClass.Tätigkeit = erg.Taetigkeit;
            dataClass.Show_Tätigkeit = (
                (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Beginn is taken from VermittlungWirksamAb, not from VermittlungDatum, which feeds
            // Vermittlungsdatum.
            dataClass.Beginn = erg.VermittlungWirksamAb;

            // Same rule as for Tätigkeit: codes 1–3 only, each checked against its own
            // IsBeginnSichtbar flag.
            dataClass.Show_Beginn = (
                (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Same null-to-0 step as in the other methods, so VermittlungsartInt and the
            // description text always agree.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }

        /// <summary>
        /// Maps the variant with Taetigkeit but no start date. Beginn and Verbleib are left as
        /// DataClass provides them.
        /// </summary>
        private DataClass ErzeugeDatenMitTaetigkeit(VermittlungsergebnisExpand2 erg)
        {
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Begründung = erg.VermittlungBegruendung;
            dataClass.Show_Begründung = true;

            // Tätigkeit uses the same code 1–3 gating as in ErzeugeDatenMitTaetigkeitUndBeginn.
            dataClass.Tätigkeit = erg.Taetigkeit;
            dataClass.Show_Tätigkeit = (
                (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Null becomes 0 for the stored code and the description alike.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }

        /// <summary>
        /// Maps the variant with VermittlungWirksamAb but no Taetigkeit. Only Beginn is added to
        /// the common fields.
        /// </summary>
        private DataClass ErzeugeDatenMitBeginn(VermittlungsergebnisExpand3 erg)
        {
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Begründung = erg.VermittlungBegruendung;
            dataClass.Show_Begründung = true;

            // Beginn is visible only for codes 1–3 when the matching IsBeginnSichtbar flag is set.
            dataClass.Beginn = erg.VermittlungWirksamAb;
            dataClass.Show_Beginn = (
                (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Normalizes a null Vermittlungsart to 0 before storing it and before the description
            // lookup.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }

        /// <summary>
        /// Smallest mapping: just the common fields Vermittlungsdatum, Kurzbeurteilung, Einrichtung
        /// and Begründung, each with its visibility.
        /// </summary>
        private DataClass ErzeugeDatenMitBegruendung(VermittlungsergebnisExpand4 erg)
        {
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // As in the other methods, Begründung is copied and always marked visible.
            dataClass.Begründung = erg.VermittlungBegruendung;
            dataClass.Show_Begründung = true;

            // Stores the code as an int, with null treated as 0, next to its looked-up
            // description.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }

        /// <summary>
        /// Maps the variant carrying Verbleib, Taetigkeit and a start date. Unlike the other five
        /// methods it never assigns Begründung or Show_Begründung, so both keep whatever DataClass
        /// gives them on construction.
        /// </summary>
        private DataClass ErzeugeDatenMitVerbleibTaetigkeitUndBeginn(VermittlungsergebnisExpand5 erg)
        {
            DataClass dataClass = new DataClass() { Vermittlungsdatum = erg.VermittlungDatum, Kurzbeurteilung = erg.Kurzbeurteilung };

            dataClass.Show_Kurzbeurteilung =
                (
                    (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                    || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            dataClass.Einrichtung = erg.Anzeigename;
            dataClass.Show_Einrichtung =
                (
                    (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Verbleib uses the same code 0 and 3 gating as in ErzeugeDatenMitVerbleib. A row with
            // code 3 can therefore show Verbleib, Tätigkeit and Beginn together, while code 0 can
            // show only Verbleib.
            dataClass.Verbleib = erg.AussagenVerbleib;
            dataClass.Show_Verbleib = (
                (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Tätigkeit is gated by codes 1–3, the same as in the Tätigkeit-only mapping.
            dataClass.Tätigkeit = erg.Taetigkeit;
            dataClass.Show_Tätigkeit = (
                (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Beginn again comes from VermittlungWirksamAb.
            dataClass.Beginn = erg.VermittlungWirksamAb;

            // Codes 1–3 only; code 0 and null leave Beginn hidden.
            dataClass.Show_Beginn = (
                (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)
                ) ? true : false;

            // Same normalization as above: null becomes 0 for both the stored integer and the enum
            // description.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription((int)(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart), typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return dataClass;
        }
    }
}
