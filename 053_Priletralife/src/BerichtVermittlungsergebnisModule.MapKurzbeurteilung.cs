/*
 * Converts several kinds of Kurzbeurteilung result records into DataClass rows, with one private
 * mapper for each combination of optional fields (Begründung, Verbleib, Tätigkeit, Beginn). Every
 * mapper copies Vermittlungsdatum and Kurzbeurteilung, then copies the fields its input type
 * carries. Each copied field gets a Show_ flag, worked out from the integer Vermittlungsart and
 * the class's Is...Sichtbar flags. The mappers keep no state of their own and only read those
 * flags, so the flags must hold their intended values before any mapper runs. Fields a mapper does
 * not copy, and their Show_ flags, are left as the new DataClass leaves them.
 */
using System;
using System.Windows;

using Priletra.life.Enumerations;
using Priletra.life.functions;
using Priletra.life.DataPreparation;
using Raldero.Types.CoreObjects;
using Raldero.Types.Enums;
using Raldero.Types.FileContent;

namespace Priletra.life
{
    partial class BerichtVermittlungsergebnisModule
    {
        /// <summary>
        /// Maps a record that carries Begründung and Beginn. Example: Vermittlungsart 2 with
        /// IsKurzbeurteilungBVSichtbar and IsBeginnSichtbarBV both true makes Show_Kurzbeurteilung
        /// and Show_Beginn true. With value 0, Show_Beginn is false whatever the flags say, because
        /// no Beginn clause tests 0.
        /// </summary>
        private DataClass MapBegründungBeginn(KurzbeurteilungMitBegründungBeginn<int?, DateTime?, string, DateTime?, string> erg)
        {
            // The two shared fields are copied as given, null included, before any visibility
            // decision is made.
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            // Each clause pairs one visibility flag with one Vermittlungsart value from 0 to 3. A
            // null or out-of-range value fails every clause, so the Kurzbeurteilung is hidden even
            // though its text was copied above.
            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0) 
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1) 
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2) 
                        || ( IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Begründung = erg.VermittlungBegruendung;
            // Begründung is flagged for display without checking Vermittlungsart or any visibility
            // flag, so a null VermittlungBegruendung is still marked as shown.
            returnValue.Show_Begründung = true;
            returnValue.Beginn = erg.VermittlungWirksamAb;
            // Beginn has no clause for value 0, so it can only be shown for 1, 2 or 3.
            returnValue.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            // Null collapses to 0 here, while the Show_ flags above treated null as matching
            // nothing. Example: null with IsKurzbeurteilungNVSichtbar true gives
            // VermittlungsartInt 0 but Show_Kurzbeurteilung false.
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The same coerced value and the Vermittlungsarten enum type go to
            // EnumFunctions.GetEnumDescription, so the stored text follows VermittlungsartInt
            // rather than the raw nullable value.
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Same as MapBegründungBeginn but without Beginn. Beginn, Show_Beginn, Verbleib and
        /// Tätigkeit are not assigned here.
        /// </summary>
        private DataClass MapBegründung(KurzbeurteilungMitBegründung<int?, DateTime?, string, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            // Uses the same four flag-and-value pairs as the other mappers, so changing one
            // visibility rule means editing it in every method.
            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Begründung = erg.VermittlungBegruendung;
            // As in MapBegründungBeginn, shown whatever Vermittlungsart is.
            returnValue.Show_Begründung = true;
            // Null Vermittlungsart is reported as 0 even though no Show_ clause above matched it.
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Maps the widest Verbleib record: Verbleib, Tätigkeit and Beginn. Begründung is not
        /// copied, and its flag stays unassigned.
        /// </summary>
        private DataClass MapVerbleibTätigkeitBeginn(KurzbeurteilungMitVerbleibTätigkeitBeginn<int?, DateTime?, string, string, DateTime?, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Verbleib = erg.AussagenVerbleib;
            // Verbleib is only tested for values 0 and 3, so for 1 or 2 it stays hidden. Value 3,
            // with the three MV flags for Verbleib, Tätigkeit and Beginn true, is the only case
            // where all three fields show.
            returnValue.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Tätigkeit = erg.Taetigkeit;
            // Tätigkeit, like Beginn, has clauses for 1, 2 and 3 but none for 0. With value 0,
            // only Verbleib and the Kurzbeurteilung can be shown.
            returnValue.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Beginn = erg.VermittlungWirksamAb;
            returnValue.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            // The fallback to 0 matches the other mappers, keeping the text and the integer
            // consistent across record kinds.
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Maps Verbleib and Tätigkeit without Beginn. The visibility rules for both fields are the
        /// same as in MapVerbleibTätigkeitBeginn.
        /// </summary>
        private DataClass MapVerbleibTätigkeit(KurzbeurteilungMitVerbleibTätigkeit<int?, DateTime?, string, string, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Verbleib = erg.AussagenVerbleib;
            // For value 0 only Verbleib can become visible, for 1 or 2 only Tätigkeit, and for 3
            // either one, depending on the MV flags.
            returnValue.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Tätigkeit = erg.Taetigkeit;
            returnValue.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                           || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                           || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            // Null becomes 0 here, but Show_Verbleib above was false for null even when
            // IsVerbleibSichtbarNV is true.
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Maps Verbleib and Beginn, leaving Tätigkeit and its flag untouched. With Vermittlungsart
        /// 0 only Verbleib can show, with 1 or 2 only Beginn, and with 3 both.
        /// </summary>
        private DataClass MapVerbleibBeginn(KurzbeurteilungMitVerbleibBeginn<int?, DateTime?, string, DateTime?, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Verbleib = erg.AussagenVerbleib;
            returnValue.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Beginn = erg.VermittlungWirksamAb;
            // Beginn checks its own AV, BV and MV flags, independent of the Verbleib flags used
            // just above.
            returnValue.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// The smallest Verbleib mapper: only Verbleib is copied besides the shared fields. For
        /// values 1 and 2 the result can therefore show at most the Kurzbeurteilung.
        /// </summary>
        private DataClass MapVerbleib(KurzbeurteilungMitVerbleib<int?, DateTime?, string, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Verbleib = erg.AussagenVerbleib;
            // Only the NV and MV Verbleib flags take part; no AV or BV Verbleib flag is read
            // anywhere in these mappers.
            returnValue.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Maps Tätigkeit and Beginn. Both fields use the value set 1 to 3, so a record with value
        /// 0 or null shows neither, and value 0 can show at most the Kurzbeurteilung.
        /// </summary>
        private DataClass MapTätigkeitBeginn(KurzbeurteilungMitTätigkeitBeginn<int?, DateTime?, string, DateTime?, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Tätigkeit = erg.Taetigkeit;
            returnValue.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                           || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                           || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.Beginn = erg.VermittlungWirksamAb;
            // For value 2, Tätigkeit and Beginn are decided by separate BV flags, so one can be
            // shown while the other is hidden.
            returnValue.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsBeginnSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                        || (IsBeginnSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
        /// <summary>
        /// Maps Tätigkeit only. For value 0 or null, Show_Tätigkeit is false whatever the flags
        /// say.
        /// </summary>
        private DataClass MapTätigkeit(KurzbeurteilungMitTätigkeit<int?, DateTime?, string, string> erg)
        {
            var returnValue = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };

            returnValue.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 0)
                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                            || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);

            returnValue.Tätigkeit = erg.Taetigkeit;
            // Same three clauses as the other Tätigkeit mappers, so any change here must be
            // repeated in MapVerbleibTätigkeitBeginn, MapVerbleibTätigkeit and MapTätigkeitBeginn.
            returnValue.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 1)
                           || (IsTätigkeitSichtbarBV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 2)
                           || (IsTätigkeitSichtbarMV && erg.Vermittlungsart is not null && erg.Vermittlungsart == 3);
            // Every mapper ends with this same null-to-0 fallback. A change to how null
            // Vermittlungsart is reported has to be made in all eight.
            returnValue.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnValue.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return returnValue;
        }
    }
}
