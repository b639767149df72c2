/*
 * Turns one placement result, passed as a tuple, into a DataClass row for a report, filling each
 * text or date field and a matching Show_ flag. Four builders share the same logic and differ only
 * in whether they also fill Tätigkeit, Beginn, both or neither. Each Show_ flag is true only when
 * the integer Vermittlungsart is one of the codes listed for that field and the class's visibility
 * flag for that code is set. The flags are instance members read at call time, so they must be set
 * before any builder runs.
 */
using System;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Fills every field the other builders fill, plus Tätigkeit and Beginn. The visibility
        /// rule is the same for each field: code 0 pairs with the flag ending in NV, 1 with AV, 2
        /// with BV and 3 with MV. For example, with Vermittlungsart 2 and only
        /// IsKurzbeurteilungBVSichtbar set, Show_Kurzbeurteilung is true, while Show_Verbleib stays
        /// false because it checks only codes 0 and 3.
        /// </summary>
        private DataClass ErstelleDataClassMitTaetigkeitUndBeginn((int? Vermittlungsart, DateTime? VermittlungDatum, String Kurzbeurteilung, String AussagenVermittlungsfaehigkeit, String Anzeigename, String VermittlungBegruendung, String AussagenVerbleib, DateTime? VermittlungWirksamAb, String Taetigkeit) erg)
        {
            // A null Vermittlungsart matches no code, so every computed Show_ flag is false. Only
            // Show_Begründung, which is always true, can be true. Einrichtung, Tätigkeit and
            // Beginn have no NV term, so code 0 never shows them. Any code other than 0 to 3 also
            // leaves every computed flag false.
            var d = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                 
                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart!=null && erg.Vermittlungsart == 0)
                                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = ((IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = ((IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3))
            };

            // A null code is stored as 0 here, even though the Show_ flags above treated null as
            // matching nothing. A null code can therefore produce a row labelled with code 0 whose
            // code-0 fields are all hidden.
            d.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The label comes from the description of the Vermittlungsarten enum member for the
            // same code, with null again mapped to 0. The third argument is passed as true in all
            // four builders, so keep it the same if you change it in one of them.
            d.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            // Each call returns a new object that the caller owns. Nothing is cached on the
            // module.
            return d;
        }

        /// <summary>
        /// Like the builder above, but the tuple has no VermittlungWirksamAb, so Beginn and
        /// Show_Beginn are not assigned. They keep whatever DataClass starts them at. Taetigkeit is
        /// the last element.
        /// </summary>
        private DataClass ErstelleDataClassMitTaetigkeit((int? Vermittlungsart, DateTime? VermittlungDatum, String Kurzbeurteilung, String AussagenVermittlungsfaehigkeit, String Anzeigename, String VermittlungBegruendung, String AussagenVerbleib, String Taetigkeit) erg)
        {

            // These expressions repeat those in the other builders. A change to the visibility
            // rule for one field has to be made in all four builders, or the rows they produce
            // will disagree.
            var d = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = ((IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3))
            };

            // Null is mapped to 0 here, as in the other builders.
            d.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The label is looked up the same way as in the other builders, using the code already
            // stored in VermittlungsartInt.
            d.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            // The returned row carries Tätigkeit but no start date.
            return d;
        }

        /// <summary>
        /// In this tuple VermittlungWirksamAb comes before AussagenVerbleib, the reverse of the
        /// order in the first builder. Tuple arguments convert by position, so callers must use
        /// this order. Tätigkeit and Show_Tätigkeit are not assigned.
        /// </summary>
        private DataClass ErstelleDataClassMitBeginn((int? Vermittlungsart, DateTime? VermittlungDatum, String Kurzbeurteilung, String AussagenVermittlungsfaehigkeit, String Anzeigename, String VermittlungBegruendung, DateTime? VermittlungWirksamAb, String AussagenVerbleib) erg)
        {
            // Beginn is shown only for codes 1, 2 and 3 when the matching flag ending in AV, BV or
            // MV is set, the same rule Tätigkeit uses in the other builders.
            var d = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = ((IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3))
            };

            // Null is mapped to 0 here, as in the other builders.
            d.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The label is looked up the same way as in the other builders.
            d.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            // The returned row carries a start date but no Tätigkeit.
            return d;
        }

        /// <summary>
        /// This is the smallest builder: seven tuple elements, with no Tätigkeit and no start date.
        /// Tätigkeit, Beginn and their Show_ flags keep the DataClass defaults.
        /// </summary>
        private DataClass ErstelleDataClass((int? Vermittlungsart, DateTime? VermittlungDatum, String Kurzbeurteilung, String AussagenVermittlungsfaehigkeit, String Anzeigename, String VermittlungBegruendung, String AussagenVerbleib) erg)
        {
            // The field set is the same as in the other builders, minus the last two pairs.
            // Show_Verbleib still checks only codes 0 and 3.
            var d = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung = ((IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit = ((IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                        || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                        || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = ((IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1)
                                     || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2)
                                     || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3)),

                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = ((IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0)
                                        || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3))
            };

            // Null is mapped to 0 here, as in the other builders.
            d.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The label is looked up the same way as in the other builders.
            d.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            // Callers that need Tätigkeit or a start date must use one of the other three builders
            // instead.
            return d;
        }
    }
}
