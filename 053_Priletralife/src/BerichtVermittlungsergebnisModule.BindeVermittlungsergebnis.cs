/*
 * Maps a placement result record of one of five input types onto a flat DataClass for the report.
 * Each overload copies the record's fields and sets a Show_ flag for each one. A flag is true only
 * when the module's visibility property for that field is set and the record's Vermittlungsart
 * equals the value (0 to 3) paired with that property. The overloads differ only in which fields
 * their input type carries, and DataClass members an overload does not assign are left untouched
 * by it. All of them end the same way, storing Vermittlungsart both as an int and as description
 * text from the Vermittlungsarten enum.
 */
namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Binds a verm record: the two common fields Kurzbeurteilung and Vermittlungsfähigkeit
        /// plus Einrichtung and Tätigkeit, with no Beginn, Begründung or Verbleib.
        /// </summary>
        private DataClass BindeVermittlungsergebnis(verm erg)
        {
            // Each Show_ test ORs up to four property-and-value pairs, so only one visibility
            // property decides for a given Vermittlungsart. For example, with Vermittlungsart 2,
            // Show_Kurzbeurteilung equals IsKurzbeurteilungBVSichtbar and the other three
            // properties are ignored. Einrichtung and Tätigkeit have no pair for 0, so they are
            // hidden for value 0 whatever the properties say. Values outside 0 to 3 hide every
            // field here, and a null Vermittlungsart makes every lifted comparison false, so all
            // flags are false.
            var retData = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung =
                    (((IsKurzbeurteilungNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsKurzbeurteilungAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsKurzbeurteilungBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsKurzbeurteilungMVSichtbar) && (erg.Vermittlungsart == 3))),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit =
                    (((IsVermittlungsfähigkeitNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsVermittlungsfähigkeitAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsVermittlungsfähigkeitBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsVermittlungsfähigkeitMVSichtbar) && (erg.Vermittlungsart == 3))),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung =
                    (((IsEinrichtungSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsEinrichtungSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsEinrichtungSichtbarMV) && (erg.Vermittlungsart == 3))),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit =
                    (((IsTätigkeitSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsTätigkeitSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsTätigkeitSichtbarMV) && (erg.Vermittlungsart == 3)))
            };


            // The null fallback to 0 applies only here and in the description below. The Show_
            // flags above were computed from the raw nullable value, so a record with null reports
            // type 0 while its fields stay hidden, even where the properties paired with 0 are
            // set.
            retData.VermittlungsartInt = (erg.Vermittlungsart ?? 0);

            // Turns the same fallback int into the display text of the matching Vermittlungsarten
            // member through the shared EnumFunctions helper, so the number and the text always
            // describe the same value.
            retData.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0,
                typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return retData;
        }

        /// <summary>
        /// Binds a vermNV record with the same rules as verm for Kurzbeurteilung,
        /// Vermittlungsfähigkeit and Einrichtung. Instead of Tätigkeit it carries Beginn, which is
        /// taken from VermittlungWirksamAb.
        /// </summary>
        private DataClass BindeVermittlungsergebnis(vermNV erg)
        {
            // Show_Beginn, like Show_Einrichtung, has pairs only for values 1 to 3, so a start
            // date is never flagged visible for value 0. With value 1, for instance, it simply
            // mirrors IsBeginnSichtbarAV.
            var retData = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung =
                    (((IsKurzbeurteilungNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsKurzbeurteilungAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsKurzbeurteilungBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsKurzbeurteilungMVSichtbar) && (erg.Vermittlungsart == 3))),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit =
                    (((IsVermittlungsfähigkeitNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsVermittlungsfähigkeitAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsVermittlungsfähigkeitBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsVermittlungsfähigkeitMVSichtbar) && (erg.Vermittlungsart == 3))),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung =
                    (((IsEinrichtungSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsEinrichtungSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsEinrichtungSichtbarMV) && (erg.Vermittlungsart == 3))),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = (((IsBeginnSichtbarAV) && (erg.Vermittlungsart == 1))
                               || ((IsBeginnSichtbarBV) && (erg.Vermittlungsart == 2))
                               || ((IsBeginnSichtbarMV) && (erg.Vermittlungsart == 3)))
            };


            retData.VermittlungsartInt = (erg.Vermittlungsart ?? 0);

            retData.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0,
                typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return retData;
        }

        /// <summary>
        /// Binds a vermEinrichtung record, the narrowest input. It fills only the two common fields
        /// and Einrichtung, so Tätigkeit, Beginn, Begründung, Verbleib and their flags are not
        /// assigned here.
        /// </summary>
        private DataClass BindeVermittlungsergebnis(vermEinrichtung erg)
        {
            // The visibility rules for the three bound fields are identical to the verm overload,
            // so a change to one overload's conditions must be repeated in the others to keep the
            // report consistent.
            var retData = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung =
                    (((IsKurzbeurteilungNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsKurzbeurteilungAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsKurzbeurteilungBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsKurzbeurteilungMVSichtbar) && (erg.Vermittlungsart == 3))),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit =
                    (((IsVermittlungsfähigkeitNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsVermittlungsfähigkeitAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsVermittlungsfähigkeitBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsVermittlungsfähigkeitMVSichtbar) && (erg.Vermittlungsart == 3))),
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung =
                    (((IsEinrichtungSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsEinrichtungSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsEinrichtungSichtbarMV) && (erg.Vermittlungsart == 3)))
            };


            retData.VermittlungsartInt = (erg.Vermittlungsart ?? 0);

            retData.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0,
                typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return retData;
        }

        /// <summary>
        /// Binds a vermNVBegrundAVVVM record, the widest input. It adds Begründung, Verbleib,
        /// Tätigkeit and Beginn to the common fields but has no Einrichtung.
        /// </summary>
        private DataClass BindeVermittlungsergebnis(vermNVBegrundAVVVM erg)
        {
            // Show_Begründung is set to true unconditionally, unlike every other flag, so the
            // reason text is flagged visible for any Vermittlungsart, including null or values
            // outside 0 to 3. Show_Verbleib has pairs only for 0 and 3, so it is false for 1 or 2
            // even though Tätigkeit and Beginn may show for those.
            var retData = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung =
                    (((IsKurzbeurteilungNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsKurzbeurteilungAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsKurzbeurteilungBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsKurzbeurteilungMVSichtbar) && (erg.Vermittlungsart == 3))),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit =
                    (((IsVermittlungsfähigkeitNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsVermittlungsfähigkeitAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsVermittlungsfähigkeitBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsVermittlungsfähigkeitMVSichtbar) && (erg.Vermittlungsart == 3))),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (((IsVerbleibSichtbarNV) && (erg.Vermittlungsart == 0))
                                 || ((IsVerbleibSichtbarMV) && (erg.Vermittlungsart == 3))),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit =
                    (((IsTätigkeitSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsTätigkeitSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsTätigkeitSichtbarMV) && (erg.Vermittlungsart == 3))),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = (((IsBeginnSichtbarAV) && (erg.Vermittlungsart == 1))
                               || ((IsBeginnSichtbarBV) && (erg.Vermittlungsart == 2))
                               || ((IsBeginnSichtbarMV) && (erg.Vermittlungsart == 3)))
            };


            retData.VermittlungsartInt = (erg.Vermittlungsart ?? 0);

            retData.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0,
                typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return retData;
        }

        /// <summary>
        /// Binds a vermNVBegrundAVV record with the same bindings as vermNVBegrundAVVVM except
        /// Beginn, which this input lacks, so neither Beginn nor Show_Beginn is assigned.
        /// </summary>
        private DataClass BindeVermittlungsergebnis(vermNVBegrundAVV erg)
        {
            // With Vermittlungsart 3, Verbleib and Tätigkeit are decided separately, by
            // IsVerbleibSichtbarMV and IsTätigkeitSichtbarMV. With 0, only Verbleib can show,
            // through IsVerbleibSichtbarNV, because Tätigkeit has no pair for 0.
            var retData = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,

                Show_Kurzbeurteilung =
                    (((IsKurzbeurteilungNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsKurzbeurteilungAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsKurzbeurteilungBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsKurzbeurteilungMVSichtbar) && (erg.Vermittlungsart == 3))),
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,
                Show_Vermittlungsfähigkeit =
                    (((IsVermittlungsfähigkeitNVSichtbar) && (erg.Vermittlungsart == 0))
                     || ((IsVermittlungsfähigkeitAVSichtbar) && (erg.Vermittlungsart == 1))
                     || ((IsVermittlungsfähigkeitBVSichtbar) && (erg.Vermittlungsart == 2))
                     || ((IsVermittlungsfähigkeitMVSichtbar) && (erg.Vermittlungsart == 3))),
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (((IsVerbleibSichtbarNV) && (erg.Vermittlungsart == 0))
                                 || ((IsVerbleibSichtbarMV) && (erg.Vermittlungsart == 3))),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit =
                    (((IsTätigkeitSichtbarAV) && (erg.Vermittlungsart == 1))
                     || ((IsTätigkeitSichtbarBV) && (erg.Vermittlungsart == 2))
                     || ((IsTätigkeitSichtbarMV) && (erg.Vermittlungsart == 3)))
            };


            retData.VermittlungsartInt = (erg.Vermittlungsart ?? 0);

            retData.Vermittlungsart = Enumerations.EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0,
                typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return retData;
        }
    }
}
