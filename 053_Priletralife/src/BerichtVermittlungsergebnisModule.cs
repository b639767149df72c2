/*
 * Converts query results of several shapes into DataClass rows for a report, with one builder per
 * shape that copies the values the shape carries. Each builder derives a Show_ flag per value from
 * the record's Vermittlungsart code (0 to 3) and from instance visibility properties defined in
 * another part of this partial class. Those properties must therefore be set before any builder
 * runs, because they are read at build time and not stored in the row. Every builder also records
 * the raw code and a description of it, so rows of different shapes can be handled the same way
 * afterwards.
 */
using DevExpress.Mvvm; using DevExpress.Mvvm.POCO; using DevExpress.Xpf.Core; using Raldero.Types.Enums; using Priletra.bamf.inge; using Priletra.connect.core; using Priletra.emaw.Core; using Priletra.life.Enumerations; using Priletra.life.Model; using Priletra.life.Resources; using System; using System.Collections.Generic; using System.Collections.ObjectModel; using System.IO; using System.Linq; using System.Runtime.InteropServices; using System.Threading.Tasks; using System.Windows; using System.Windows.Input; namespace Priletra.life
{
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {

        #region private Functions
        /// <summary>
        /// Handles the only shape without Einrichtung or Begründung, so it sets neither those
        /// values nor their flags and fills just the date, the Vermittlungsfähigkeit statement and
        /// the type fields.
        /// </summary>
        private DataClass ErstelleDatenMitVermittlungsfähigkeit(ErgebnisMitVermittlungsfähigkeit<int?, DateTime?, string> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Vermittlungsfähigkeit = erg.AussagenVermittlungsfaehigkeit
            };


            // Because && binds tighter than ||, each line is one code-and-property pair. Comparing
            // a null int? to a number yields false, so a record with no Vermittlungsart never
            // shows this value. For example, code 2 shows it only when
            // IsVermittlungsfähigkeitBVSichtbar is true, and a code of 4 shows it never.
            returnObj.Show_Vermittlungsfähigkeit = IsVermittlungsfähigkeitNVSichtbar && erg.Vermittlungsart == 0 ||
                                                   IsVermittlungsfähigkeitAVSichtbar && erg.Vermittlungsart == 1 ||
                                                   IsVermittlungsfähigkeitBVSichtbar && erg.Vermittlungsart == 2 ||
                                                   IsVermittlungsfähigkeitMVSichtbar && erg.Vermittlungsart == 3;

            // A null code is stored as 0 here, while the Show_ tests above treat null as matching
            // no code. So a null record is labelled as type 0 yet gets no type-0 visibility.
            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            // Uses the same null-to-0 fallback as the integer so the description and
            // VermittlungsartInt always agree; the final true argument is passed through to
            // EnumFunctions unchanged.
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Handles the widest shape, carrying Einrichtung, Begründung, Verbleib, Tätigkeit and
        /// Beginn. Each narrower builder below repeats the matching blocks of this one, so a rule
        /// change for one value has to be made in every builder that sets it.
        /// </summary>
        private DataClass ErstelleDatenMitVerbleibTätigkeitBeginn(ErgebnisMitVerbleibTätigkeitBeginn<int?, DateTime?, string, string, string, string, DateTime?> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            // Code 0 is not tested here, so an Einrichtung is never shown for type 0 whatever the
            // properties say. For example, code 1 with IsEinrichtungSichtbarAV true gives true,
            // but code 0 always gives false.
            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            // Begründung is shown unconditionally, even when the copied text is null or empty and
            // even when Vermittlungsart is null. Any hiding of empty text has to happen where the
            // row is displayed.
            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;


            returnObj.Verbleib = erg.AussagenVerbleib;
            // Verbleib is tied to codes 0 and 3 only, unlike Einrichtung, Tätigkeit and Beginn,
            // which use 1 to 3. For example, code 1 gives false even when every Verbleib property
            // is true, and code 3 depends only on IsVerbleibSichtbarMV.
            returnObj.Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                                      IsVerbleibSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Tätigkeit = erg.Taetigkeit;

            // Follows the same 1-to-3 pattern as Einrichtung but reads its own properties, so
            // Tätigkeit can be hidden for a type whose Einrichtung is still shown.
            returnObj.Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 ||
                                       IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 ||
                                       IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Beginn = erg.VermittlungWirksamAb;

            // Beginn comes from VermittlungWirksamAb rather than VermittlungDatum, so the row can
            // carry two different dates. Only the Beginn date is gated by these flags;
            // Vermittlungsdatum has no Show_ flag of its own.
            returnObj.Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 ||
                                    IsBeginnSichtbarBV && erg.Vermittlungsart == 2 ||
                                    IsBeginnSichtbarMV && erg.Vermittlungsart == 3;

            // Set last in every builder and always from the same null-to-0 rule, so a caller can
            // group or sort rows by VermittlungsartInt regardless of which builder produced them.
            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Same as the widest builder but without a Beginn, so Beginn and Show_Beginn are left as
        /// DataClass initializes them.
        /// </summary>
        private DataClass ErstelleDatenMitVerbleibTätigkeit(ErgebnisMitVerbleibTätigkeit<int?, DateTime?, string, string, string, string> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;

            returnObj.Verbleib = erg.AussagenVerbleib;
            returnObj.Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                                      IsVerbleibSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Tätigkeit = erg.Taetigkeit;

            returnObj.Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 ||
                                       IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 ||
                                       IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Same as the widest builder but without a Tätigkeit, so Tätigkeit and Show_Tätigkeit keep
        /// their DataClass initial values.
        /// </summary>
        private DataClass ErstelleDatenMitVerbleibBeginn(ErgebnisMitVerbleibBeginn<int?, DateTime?, string, string, string, DateTime?> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;

            returnObj.Verbleib = erg.AussagenVerbleib;
            returnObj.Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                                      IsVerbleibSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Beginn = erg.VermittlungWirksamAb;

            returnObj.Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 ||
                                    IsBeginnSichtbarBV && erg.Vermittlungsart == 2 ||
                                    IsBeginnSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Carries Verbleib as its only extra value. Show_Tätigkeit and Show_Beginn are left unset
        /// here rather than set to false, so their state depends on DataClass.
        /// </summary>
        private DataClass ErstelleDatenMitVerbleib(ErgebnisMitVerbleib<int?, DateTime?, string, string, string> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;

            returnObj.Verbleib = erg.AussagenVerbleib;
            returnObj.Show_Verbleib = IsVerbleibSichtbarNV && erg.Vermittlungsart == 0 ||
                                      IsVerbleibSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Drops Verbleib from the widest shape. Because Verbleib is the only value tested against
        /// code 0 in these builders, a type-0 record built here gets only the unconditional
        /// Begründung flag set true.
        /// </summary>
        private DataClass ErstelleDatenMitTätigkeitBeginn(ErgebnisMitTätigkeitBeginn<int?, DateTime?, string, string, string, DateTime?> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;


            returnObj.Tätigkeit = erg.Taetigkeit;

            returnObj.Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 ||
                                       IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 ||
                                       IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Beginn = erg.VermittlungWirksamAb;

            returnObj.Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 ||
                                    IsBeginnSichtbarBV && erg.Vermittlungsart == 2 ||
                                    IsBeginnSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Carries Tätigkeit as its only extra value, with Verbleib and Beginn left at DataClass
        /// defaults.
        /// </summary>
        private DataClass ErstelleDatenMitTätigkeit(ErgebnisMitTätigkeit<int?, DateTime?, string, string, string> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;


            returnObj.Tätigkeit = erg.Taetigkeit;

            returnObj.Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 ||
                                       IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 ||
                                       IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }
        /// <summary>
        /// Carries Beginn as its only extra value. The generic argument list ends in DateTime? for
        /// VermittlungWirksamAb, matching the other Beginn-carrying shapes.
        /// </summary>
        private DataClass ErstelleDatenMitBeginn(ErgebnisMitBeginn<int?, DateTime?, string, string, DateTime?> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;


            returnObj.Beginn = erg.VermittlungWirksamAb;

            returnObj.Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 ||
                                    IsBeginnSichtbarBV && erg.Vermittlungsart == 2 ||
                                    IsBeginnSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }

        /// <summary>
        /// Handles the narrowest shape with an Einrichtung, carrying only the date, display name
        /// and Begründung besides the type. It sets no Verbleib, Tätigkeit or Beginn values or
        /// flags.
        /// </summary>
        private DataClass ErstelleDatenMitEinrichtung(ErgebnisMitEinrichtung<int?, DateTime?, string, string> erg)
        {
            DataClass returnObj = new DataClass
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Einrichtung = erg.Anzeigename
            };


            // As in the other builders, an out-of-range or null code such as 5 or null makes this
            // false, so such a row shows only its Begründung and its date.
            returnObj.Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 ||
                                                                     IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 ||
                                                                     IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3;

            returnObj.Begründung = erg.VermittlungBegruendung;
            returnObj.Show_Begründung = true;

            // Even for this minimal shape the type fields are filled, so every row has a type
            // label whatever its shape.
            returnObj.VermittlungsartInt = erg.Vermittlungsart ?? 0;
            returnObj.Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Vermittlungsarten), true);

            return returnObj;
        }
        #endregion
    }
}
