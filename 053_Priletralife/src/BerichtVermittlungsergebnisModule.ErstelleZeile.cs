/*
 * Turns one placement result, passed in as a named tuple, into a DataClass report row. There are
 * seven variants, and they differ only in which optional columns (Verbleib, Tätigkeit, Beginn) the
 * tuple carries. Every variant copies the tuple values into the row and sets a Show_ flag per
 * column by combining the placement kind in Vermittlungsart (0 to 3) with the class's per-kind
 * visibility flags. Each variant also marks Begründung visible and fills VermittlungsartInt and a
 * text Vermittlungsart from Raldero.Types.Enums.Vermittlungsarten. The methods only read the
 * class's flags and share no other state, so their call order does not matter.
 */
using System;
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Fullest variant, carrying Verbleib, Tätigkeit and Beginn. The tuple is matched by
        /// position, not by element name. Here VermittlungWirksamAb is second and VermittlungDatum
        /// is last, the reverse of the variants without Beginn. Swapping them in a tuple literal
        /// still compiles, because both are DateTime?, but it puts the dates in the wrong columns.
        /// </summary>
        private DataClass ErstelleZeileMitVerbleibTaetigkeitBeginn(
            (int? Vermittlungsart,
               DateTime? VermittlungWirksamAb,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string AussagenVerbleib,
               string Taetigkeit,
               DateTime? VermittlungDatum) erg)

        {
            // Each Show_ flag is true only when the kind equals one of its listed values and that
            // kind's flag is set. Example: Vermittlungsart 3 with IsVerbleibSichtbarMV true and
            // IsTätigkeitSichtbarMV false gives Show_Verbleib true and Show_Tätigkeit false. A
            // null Vermittlungsart makes every conditional flag false. It also yields
            // VermittlungsartInt 0 and the description of value 0, so a null kind and kind 0 get
            // the same text.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,

                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                                (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Tätigkeit = erg.Taetigkeit,

                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Beginn = erg.VermittlungWirksamAb,

                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                              (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                              (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Variant carrying Verbleib and Tätigkeit but no Beginn. VermittlungWirksamAb is absent,
        /// so Beginn and Show_Beginn are not assigned here and keep whatever DataClass starts them
        /// with. VermittlungDatum sits second in the tuple.
        /// </summary>
        private DataClass ErstelleZeileMitVerbleibTaetigkeit(
            (int? Vermittlungsart,
               DateTime? VermittlungDatum,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string AussagenVerbleib,
               string Taetigkeit) erg)
        {
            // Verbleib can only be shown for kinds 0 and 3, and Tätigkeit only for kinds 1, 2 and
            // 3. Example: kind 0 hides Tätigkeit whatever the Tätigkeit flags say, because no
            // clause tests for 0. A kind outside 0 to 3, such as 5, hides every conditional column
            // but still passes 5 to VermittlungsartInt and to the description lookup.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,

                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                                (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Tätigkeit = erg.Taetigkeit,

                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),
                
                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Variant carrying Verbleib and Beginn but no Tätigkeit, so Tätigkeit and Show_Tätigkeit
        /// are left unassigned. As in the other Beginn variants, VermittlungWirksamAb comes second
        /// and VermittlungDatum last in the tuple.
        /// </summary>
        private DataClass ErstelleZeileMitVerbleibBeginn(
            (int? Vermittlungsart,
               DateTime? VermittlungWirksamAb,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string AussagenVerbleib,
               DateTime? VermittlungDatum) erg)
        {
            // Beginn takes VermittlungWirksamAb, not VermittlungDatum, which goes to
            // Vermittlungsdatum. Beginn is shown only for kinds 1, 2 and 3 with the matching flag.
            // Example: kind 2 with IsBeginnSichtbarBV true shows Beginn, while kind 0 never does.
            // Verbleib follows the kind 0 and 3 rule.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,

                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                                (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Beginn = erg.VermittlungWirksamAb,

                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                              (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                              (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Smallest variant with Verbleib, taking only kind, date, reason, the
        /// Vermittlungsfähigkeit text and Verbleib. Tätigkeit, Beginn and their Show_ flags stay
        /// unassigned.
        /// </summary>
        private DataClass ErstelleZeileMitVerbleib(
            (int? Vermittlungsart,
               DateTime? VermittlungDatum,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string AussagenVerbleib) erg)
        {
            // Show_Verbleib needs kind 0 with IsVerbleibSichtbarNV or kind 3 with
            // IsVerbleibSichtbarMV. Kinds 1 and 2 never show Verbleib here even if the text is
            // filled. Show_Vermittlungsfähigkeit uses one flag per kind from 0 to 3, the same as
            // in every variant.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,

                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                                (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Variant carrying Tätigkeit and Beginn but no Verbleib, so Verbleib and Show_Verbleib are
        /// not set. The tuple puts VermittlungWirksamAb second and VermittlungDatum last.
        /// </summary>
        private DataClass ErstelleZeileMitTaetigkeitBeginn(
            (int? Vermittlungsart,
               DateTime? VermittlungWirksamAb,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string Taetigkeit,
               DateTime? VermittlungDatum) erg)
        {
            // Tätigkeit and Beginn share the same kinds (1, 2 and 3) but have separate flags.
            // Example: kind 1 with IsTätigkeitSichtbarAV true and IsBeginnSichtbarAV false shows
            // the activity without its start date.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Tätigkeit = erg.Taetigkeit,

                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Beginn = erg.VermittlungWirksamAb,

                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                              (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                              (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Variant carrying only Tätigkeit among the optional columns, with VermittlungDatum second
        /// in the tuple. Verbleib, Beginn and their Show_ flags stay unassigned.
        /// </summary>
        private DataClass ErstelleZeileMitTaetigkeit(
            (int? Vermittlungsart,
               DateTime? VermittlungDatum,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               string Taetigkeit) erg)
        {
            // Show_Tätigkeit is false for kind 0, for a null kind and for any kind above 3. Only
            // kinds 1 to 3 whose flag is set reveal the Taetigkeit text.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Tätigkeit = erg.Taetigkeit,

                Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                                 (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                                 (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }

        /// <summary>
        /// Variant carrying only Beginn among the optional columns, so Verbleib, Tätigkeit and
        /// their Show_ flags are not set. VermittlungWirksamAb comes second and VermittlungDatum
        /// last.
        /// </summary>
        private DataClass ErstelleZeileMitBeginn(
            (int? Vermittlungsart,
               DateTime? VermittlungWirksamAb,
               string VermittlungBegruendung,
               string AussagenVermittlungsfaehigkeit,
               DateTime? VermittlungDatum) erg)
        {
            // The null check in VermittlungsartInt and in the description argument maps a missing
            // kind to default(int), which is 0, so the cast and .Value never run on null.
            // Show_Beginn uses the kind 1 to 3 rule, and Show_Begründung is set to true without
            // any condition.
            return new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,

                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit,

                Show_Vermittlungsfähigkeit =
                (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 0) ||
                (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                Begründung = erg.VermittlungBegruendung,

                Show_Begründung = true,

                Beginn = erg.VermittlungWirksamAb,

                Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && erg.Vermittlungsart == 1) ||
                              (IsBeginnSichtbarBV && erg.Vermittlungsart != null && erg.Vermittlungsart == 2) ||
                              (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == 3),

                VermittlungsartInt = erg.Vermittlungsart != null ? (int)erg.Vermittlungsart : default(int),

                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart != null ? erg.Vermittlungsart.Value : default(int), typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
        }
    }
}
