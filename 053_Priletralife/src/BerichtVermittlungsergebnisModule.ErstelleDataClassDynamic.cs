/*
 * Builds one report row (DataClass) from a dynamically typed mediation result record, in six
 * variants. The variants differ only in which optional columns they fill: Verbleib and Beginn,
 * Verbleib only, Tätigkeit and Beginn, Tätigkeit only, Beginn only, or none. Each variant copies
 * the date, the Vermittlungsfähigkeit statement, the Einrichtung display name and the
 * Vermittlungsart. It sets a Show_ flag per column from the record's Vermittlungsart and the
 * module's per-kind visibility switches (the Is…Sichtbar members). Those switches are read here
 * but never set, so they must hold their final values before any of these methods runs. Members of
 * erg are bound at runtime, so a missing or differently typed property fails only when the method
 * executes, not at compile time.
 */
using Priletra.life.Enumerations;

namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        /// <summary>
        /// Fills the widest set of columns in this file: Vermittlungsfähigkeit, Einrichtung,
        /// Verbleib and Beginn. Each value is stored whether or not its Show_ flag comes out true,
        /// so consumers must check the flag themselves.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleibUndBeginn(dynamic erg)
        {
            // Vermittlungsdatum has no Show_ flag in any variant, unlike every other column copied
            // here.
            var dataClass = new DataClass { Vermittlungsdatum = erg.VermittlungDatum, 
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit };

            // Each branch pairs one switch with one Vermittlungsart, so only the switch for the
            // record's own kind counts. For example, with Vermittlungsart equal to Anschluss, only
            // IsVermittlungsfähigkeitAVSichtbar decides the result and the NV, BV and MV switches
            // are ignored. The null test comes first and && short-circuits, so a record without a
            // Vermittlungsart gets false without ever comparing. A value matching none of the four
            // listed kinds also gives false.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Anzeigename is copied as the Einrichtung text unchanged; no fallback is applied when
            // it is null.
            dataClass.Einrichtung = erg.Anzeigename;
            // Einrichtung has no NachVerteilung branch. A NachVerteilung record therefore always
            // gets false here, whatever switches are on.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Verbleib is copied for every kind, even where the flag below can never become true.
            dataClass.Verbleib = erg.AussagenVerbleib;
            // Only NachVerteilung and Massnahme are considered for Verbleib. Anschluss and
            // Beratung records always get false, even though their value was stored above.
            dataClass.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // VermittlungWirksamAb supplies the Beginn value; Vermittlungsdatum above is a
            // separate field and is not reused here.
            dataClass.Beginn = erg.VermittlungWirksamAb;
            // Beginn covers Anschluss, Beratung and Massnahme but never NachVerteilung, the same
            // three kinds as Einrichtung, each with its own switch.
            dataClass.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // A missing Vermittlungsart becomes 0 rather than null, so the integer column is
            // always set. A record holding Massnahme stores that enum member's underlying integer.
            dataClass.VermittlungsartInt = erg.Vermittlungsart== null ? 0 : (int)erg.Vermittlungsart;
            // The same 0 fallback feeds the description lookup. A null Vermittlungsart therefore
            // yields whatever GetEnumDescription returns for 0 in Vermittlungsarten, not an empty
            // or null text.
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return dataClass;
        }

        /// <summary>
        /// Same steps as ErstelleDataClassMitVerbleibUndBeginn minus the Beginn column. Beginn and
        /// Show_Beginn keep whatever a new DataClass instance starts with.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleib(dynamic erg)
        {
            var dataClass = new DataClass            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };

            // The visibility conditions repeat verbatim in all six methods. A change to one must
            // be copied to the others, or rows for the same record will differ by variant.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Einrichtung = erg.Anzeigename;
            // As in the other variants, NachVerteilung can never switch Einrichtung on.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Verbleib = erg.AussagenVerbleib;
            // Verbleib is considered only for NachVerteilung and Massnahme; an Anschluss or
            // Beratung record gets false even when its value is present.
            dataClass.Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVerbleibSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Null Vermittlungsart maps to 0 here as well, keeping the integer column filled.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            // The lookup receives the same integer as VermittlungsartInt, so the text and the
            // number always describe the same kind.
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return dataClass;
        }

        /// <summary>
        /// Swaps Verbleib for Tätigkeit and keeps Beginn. Verbleib and Show_Verbleib are not
        /// touched and keep a new instance's values.
        /// </summary>
        private DataClass ErstelleDataClassMitTätigkeitUndBeginn(dynamic erg)
        {
            var dataClass = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };

            // Vermittlungsfähigkeit is the only column whose flag covers all four kinds,
            // NachVerteilung included.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Einrichtung = erg.Anzeigename;
            // Einrichtung visibility is limited to Anschluss, Beratung and Massnahme, as
            // everywhere in this file.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Taetigkeit from the record feeds the Tätigkeit column; the record spells the name
            // without an umlaut while DataClass uses one.
            dataClass.Tätigkeit = erg.Taetigkeit;
            // Tätigkeit follows the same three kinds as Einrichtung and Beginn, each with its own
            // switch. A NachVerteilung record never shows it, and a record with null
            // Vermittlungsart gets false from the short-circuited null test.
            dataClass.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Beginn = erg.VermittlungWirksamAb;
            // For example, with IsBeginnSichtbarBV on and the other two Beginn switches off, only
            // a Beratung record gets true. Anschluss and Massnahme records get false even though
            // their Beginn value is stored.
            dataClass.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Null becomes 0 so the integer column never stays unset for a null kind.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return dataClass;
        }

        /// <summary>
        /// Tätigkeit without Beginn. Verbleib and Beginn, and their flags, are left as a new
        /// DataClass has them.
        /// </summary>
        private DataClass ErstelleDataClassMitTätigkeit(dynamic erg)
        {
            var dataClass = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };

            // Same four-way check as in the other variants; the switch for the record's kind alone
            // decides the result.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Einrichtung = erg.Anzeigename;
            // No NachVerteilung branch, so that kind always gets false for Einrichtung.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Tätigkeit = erg.Taetigkeit;
            // Tätigkeit is shown only for Anschluss, Beratung and Massnahme, provided the matching
            // switch is on.
            dataClass.Show_Tätigkeit = (IsTätigkeitSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsTätigkeitSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsTätigkeitSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // The 0 fallback keeps VermittlungsartInt defined when the record has no kind.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            // The description is looked up from the same integer, so a null kind is described as
            // the value 0.
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return dataClass;
        }

        /// <summary>
        /// Adds only Beginn to the common columns; Verbleib and Tätigkeit are not set.
        /// </summary>
        private DataClass ErstelleDataClassMitBeginn(dynamic erg)
        {
            var dataClass = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };

            // A null or unrecognised Vermittlungsart leaves this flag false, since every branch
            // requires a match.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Einrichtung = erg.Anzeigename;
            // Einrichtung again excludes NachVerteilung.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);
            // The Beginn value comes from VermittlungWirksamAb, as in the other variants that fill
            // it.
            dataClass.Beginn = erg.VermittlungWirksamAb;
            // Beginn visibility depends on the AV, BV and MV switches only; a NachVerteilung
            // record always gets false.
            dataClass.Show_Beginn = (IsBeginnSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsBeginnSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsBeginnSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // Null maps to 0, as in all variants.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            // Description and integer share one source value, so they stay consistent.
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            return dataClass;
        }

        /// <summary>
        /// Minimal variant that fills only the columns all six methods share. Verbleib, Tätigkeit
        /// and Beginn, with their flags, keep a new instance's values.
        /// </summary>
        private DataClass ErstelleDataClass(dynamic erg)
        {
            var dataClass = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };

            // The four branches are mutually exclusive by kind, so at most one can be true for a
            // given record.
            dataClass.Show_Vermittlungsfähigkeit = (IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.NachVerteilung)
                                                    || (IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            dataClass.Einrichtung = erg.Anzeigename;
            // For a NachVerteilung record this is always false, since no branch handles that kind.
            dataClass.Show_Einrichtung = (IsEinrichtungSichtbarAV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Anschluss)
                                                    || (IsEinrichtungSichtbarBV && erg.Vermittlungsart != null && (int)erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Beratung)
                                                    || (IsEinrichtungSichtbarMV && erg.Vermittlungsart != null && erg.Vermittlungsart == (int)Raldero.Types.Enums.Vermittlungsarten.Massnahme);

            // A missing Vermittlungsart is stored as 0 rather than left unset.
            dataClass.VermittlungsartInt = erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart;
            // The lookup uses the same fallback, so a null kind gets the description for 0.
            dataClass.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart == null ? 0 : (int)erg.Vermittlungsart, typeof(Raldero.Types.Enums.Vermittlungsarten), true);

            // The row is returned to the caller, which holds the only reference to this new
            // instance.
            return dataClass;
        }

    }
}
