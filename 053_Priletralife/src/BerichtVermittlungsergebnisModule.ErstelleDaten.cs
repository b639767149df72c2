/*
 * Builds the report's DataClass from a dynamically typed record erg, in five variants that differ
 * only in which of the fields Tätigkeit, Beginn and Verbleib they copy. Every variant copies
 * Vermittlungsdatum, Kurzbeurteilung and Vermittlungsfähigkeit. Each copied field gets a Show_
 * flag that is true only when the class's visibility property for the record's Vermittlungsart is
 * set. Art values 0 to 3 pair with the NV, AV, BV and MV properties; Verbleib has properties only
 * for 0 and 3, and Tätigkeit and Beginn only for 1 to 3. Each variant ends by storing the art as a
 * number and as its description from Raldero.Types.Enums.Vermittlungsarten.
 */
using Priletra.life.Enumerations;

namespace Priletra.life
{
    /// <summary>
    /// Module für Bericht Vermittlungsergebnis
    /// </summary>
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {

        /// <summary>
        /// Datenklasse des Berichts.
        /// </summary>
        /// <param name="erg">Enthält die auszugebenden Daten inkl. Vermittlungsart.</param>
        /// <returns>Datenklasse des Berichts.</returns>
        DataClass ErstelleDatenVollständig(dynamic erg)
        {
            // Because erg is dynamic, each member access is bound at run time. A record lacking
            // VermittlungDatum, Kurzbeurteilung or any other member read below throws a binder
            // exception when that line runs, not a compile error.
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };
            // A flag is true only if one clause matches. For example, art 1 with
            // IsKurzbeurteilungAVSichtbar true gives true even when the NV, BV and MV properties
            // are false, while art 1 with the AV property false gives false. An art outside 0 to 3
            // matches no clause, so the flag is false.
            data.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0) ||
                                        (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1) ||
                                        (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2) ||
                                        (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3);
            data.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
            // Same per-art pattern as Show_Kurzbeurteilung, using the Vermittlungsfähigkeit
            // visibility properties; the value itself is read from AussagenVermittlungsfaehigkeit.
            data.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0) ||
                                              (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1) ||
                                              (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2) ||
                                              (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3);
            data.Verbleib = erg.AussagenVerbleib;
            // Only arts 0 and 3 have a clause, so for arts 1 and 2 Verbleib stays hidden whatever
            // the properties say.
            data.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) ||
                                 (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3);
            data.Tätigkeit = erg.Taetigkeit;
            // Art 0 has no clause here, so Tätigkeit is never shown for it even though its value
            // is still copied.
            data.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1) ||
                                  (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2) ||
                                  (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3);
            // Beginn is taken from VermittlungWirksamAb. Like Tätigkeit, it can only be shown for
            // arts 1 to 3.
            data.Beginn = erg.VermittlungWirksamAb;
            data.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1) ||
                               (IsBeginnSichtbarBV && erg.Vermittlungsart == 2) ||
                               (IsBeginnSichtbarMV && erg.Vermittlungsart == 3);
            // The ?? 0 default applies only to these two stored values. A null art is reported
            // here as 0, while the Show_ flags above compared the undefaulted value.
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // The description lookup gets the same defaulted art, so a null art receives the
            // description of value 0 and VermittlungsartInt and Vermittlungsart stay consistent.
            data.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return data;
        }

        /// <summary>
        /// Datenklasse des Berichts.
        /// </summary>
        /// <param name="erg">Enthält die auszugebenden Daten.</param>
        /// <returns>Datenklasse des Berichts.</returns>
        DataClass ErstelleDatenMitTätigkeit(dynamic erg)
        {
            // Same steps as ErstelleDatenVollständig, except that Beginn and Show_Beginn are not
            // set and keep whatever the new DataClass holds.
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };
            data.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0) ||
                                        (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1) ||
                                        (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2) ||
                                        (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3);
            data.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
            data.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0) ||
                                              (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1) ||
                                              (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2) ||
                                              (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3);
            data.Verbleib = erg.AussagenVerbleib;
            data.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) ||
                                 (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3);
            data.Tätigkeit = erg.Taetigkeit;
            // Flags are computed exactly as in the full variant, so a change to the visibility
            // rules has to be repeated in every variant that copies the field.
            data.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1) ||
                                  (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2) ||
                                  (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3);
            // Stored exactly as in the full variant: a null art becomes 0 for both the number and
            // the description.
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return data;
        }

        /// <summary>
        /// Datenklasse des Berichts.
        /// </summary>
        /// <param name="erg">Enthält die auszugebenden Daten inkl. Vermittlungsart.</param>
        /// <returns>Datenklasse des Berichts.</returns>
        DataClass ErstelleDatenMitBeginn(dynamic erg)
        {
            // Differs from the full variant only in leaving Tätigkeit and Show_Tätigkeit unset.
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };
            data.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0) ||
                                        (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1) ||
                                        (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2) ||
                                        (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3);
            data.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
            data.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0) ||
                                              (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1) ||
                                              (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2) ||
                                              (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3);
            data.Verbleib = erg.AussagenVerbleib;
            data.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) ||
                                 (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3);
            data.Beginn = erg.VermittlungWirksamAb;
            // Without Tätigkeit, Beginn is the only field here that can be shown for art 1 or 2
            // beyond Kurzbeurteilung and Vermittlungsfähigkeit.
            data.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1) ||
                               (IsBeginnSichtbarBV && erg.Vermittlungsart == 2) ||
                               (IsBeginnSichtbarMV && erg.Vermittlungsart == 3);
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return data;
        }

        /// <summary>
        /// Datenklasse des Berichts.
        /// </summary>
        /// <param name="erg">Enthält die auszugebenden Daten.</param>
        /// <returns>Datenklasse des Berichts.</returns>
        DataClass ErstelleDatenOhneTätigkeitUndBeginn(dynamic erg)
        {
            // Copies neither Tätigkeit nor Beginn; their values and Show_ flags stay as the new
            // DataClass initializes them.
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };
            data.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0) ||
                                        (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1) ||
                                        (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2) ||
                                        (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3);
            data.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
            data.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0) ||
                                              (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1) ||
                                              (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2) ||
                                              (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3);
            data.Verbleib = erg.AussagenVerbleib;
            // Here Verbleib is the only optional field, so for arts 1 and 2 only Kurzbeurteilung
            // and Vermittlungsfähigkeit can end up visible.
            data.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) ||
                                 (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3);
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return data;
        }

        /// <summary>
        /// Datenklasse des Berichts.
        /// </summary>
        /// <param name="erg">Enthält die auszugebenden Daten inkl. Vermittlungsart.</param>
        /// <returns>Datenklasse des Berichts.</returns>
        DataClass ErstelleDatenOhneVerbleib(dynamic erg)
        {
            // Leaves Verbleib and Show_Verbleib unset and copies everything else as
            // ErstelleDatenVollständig does.
            var data = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung
            };
            data.Show_Kurzbeurteilung = (IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0) ||
                                        (IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1) ||
                                        (IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2) ||
                                        (IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3);
            data.Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit;
            data.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0) ||
                                              (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1) ||
                                              (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2) ||
                                              (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3);
            data.Tätigkeit = erg.Taetigkeit;
            // Art 0 has no clause for either Tätigkeit or Beginn, and Verbleib is not copied here,
            // so for art 0 only Kurzbeurteilung and Vermittlungsfähigkeit can be shown.
            data.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1) ||
                                  (IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2) ||
                                  (IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3);
            data.Beginn = erg.VermittlungWirksamAb;
            data.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart == 1) ||
                               (IsBeginnSichtbarBV && erg.Vermittlungsart == 2) ||
                               (IsBeginnSichtbarMV && erg.Vermittlungsart == 3);
            // The stored art uses the ?? 0 default like every other variant, keeping the numeric
            // and described art aligned with the other builders.
            data.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            data.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true);
            return data;
        }
    }
}
