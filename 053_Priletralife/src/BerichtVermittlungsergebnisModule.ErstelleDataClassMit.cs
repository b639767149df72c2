/*
 * Builds the DataClass rows for the Vermittlungsergebnis report, with one factory method for each
 * combination of optional columns: Einrichtung, or Begründung together with some subset of
 * Verbleib, Tätigkeit and Beginn. Each method takes a named tuple, copies its values onto a new
 * DataClass and sets a Show_ flag for each copied field. It does so by pairing the class's
 * visibility properties with the numeric Vermittlungsart code 0 to 3. The methods only read those
 * properties and change no shared state, so the order of calls does not matter. The flags reflect
 * the property values at the moment of the call.
 */
using seltania.controlsWPF;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Reporting;
using Priletra.life.Types;
using System;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Berichtsmodul für Vermittlungsergebnisse
    /// </summary>    
    public partial class BerichtVermittlungsergebnisModule : Berichtsmodul
    {
        #region DataClass-Erzeugung
        /// <summary>
        /// Used for results that carry an Einrichtung rather than Begründung, Verbleib, Tätigkeit
        /// or Beginn; those fields are left as DataClass sets them. Einrichtung can only show for
        /// codes 1, 2 and 3, so a code-0 row never shows it, whatever the properties say.
        /// </summary>
        private DataClass ErstelleDataClassMitEinrichtung((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string Anzeigename) erg)
        {
            // Because && binds tighter than ||, each Show_ expression is an OR of (property, code)
            // pairs. For example, with only IsKurzbeurteilungAVSichtbar true, code 1 gives
            // Show_Kurzbeurteilung true and code 2 gives false. A null code equals none of 0 to 3,
            // so every Show_ flag is false. VermittlungsartInt and the text from
            // EnumFunctions.GetEnumDescription still fall back to code 0.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Einrichtung = erg.Anzeigename,
                Show_Einrichtung = IsEinrichtungSichtbarAV && erg.Vermittlungsart == 1 || IsEinrichtungSichtbarBV && erg.Vermittlungsart == 2 || IsEinrichtungSichtbarMV && erg.Vermittlungsart == 3,
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Fullest variant, copying Begründung, Verbleib, Tätigkeit and Beginn. Show_Begründung is
        /// set to true with no condition, unlike the other flags, so Begründung is marked visible
        /// for any code, including null or values outside 0 to 3.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleibTätigkeitBeginn((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, string AussagenVerbleib, DateTime? VermittlungWirksamAb, string Taetigkeit) erg)
        {
            // Verbleib pairs only with codes 0 and 3, while Tätigkeit and Beginn pair with 1, 2
            // and 3. So code 3 can show all four columns, and code 0 at most Kurzbeurteilung,
            // Begründung and Verbleib.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 || IsBeginnSichtbarBV && erg.Vermittlungsart == 2 || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,

                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Same as the Verbleib/Tätigkeit/Beginn variant minus Beginn; the tuple has no
        /// VermittlungWirksamAb, so Beginn and Show_Beginn are left as DataClass sets them.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleibTätigkeit((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, string AussagenVerbleib, string Taetigkeit) erg)
        {
            // A code such as 4 matches no pair, so only Show_Begründung ends up true.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,
                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Verbleib plus Beginn without Tätigkeit. This tuple puts VermittlungWirksamAb before
        /// AussagenVerbleib, so a caller building it by position must follow this order. The fields
        /// are read here by name.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleibBeginn((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, DateTime? VermittlungWirksamAb, string AussagenVerbleib) erg)
        {
            // Under code 0, Show_Beginn is false because Beginn pairs only with 1 to 3, but
            // Show_Verbleib can be true through IsVerbleibSichtbarNV.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 || IsBeginnSichtbarBV && erg.Vermittlungsart == 2 || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,

                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Verbleib alone. For codes 1 and 2, Show_Verbleib is false regardless of the properties,
        /// leaving Kurzbeurteilung and Begründung as the only columns that can show.
        /// </summary>
        private DataClass ErstelleDataClassMitVerbleib((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, string AussagenVerbleib) erg)
        {
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,

                Verbleib = erg.AussagenVerbleib,
                Show_Verbleib = (IsVerbleibSichtbarNV && erg.Vermittlungsart == 0) || (IsVerbleibSichtbarMV && erg.Vermittlungsart == 3),
                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Tätigkeit and Beginn without Verbleib; the tuple again places VermittlungWirksamAb
        /// before Taetigkeit.
        /// </summary>
        private DataClass ErstelleDataClassMitTätigkeitBeginn((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, DateTime? VermittlungWirksamAb, string Taetigkeit) erg)
        {
            // Both flags here depend on codes 1 to 3 only, so a code-0 row shows at most
            // Kurzbeurteilung and Begründung.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,

                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,
                Beginn = erg.VermittlungWirksamAb,
                Show_Beginn = IsBeginnSichtbarAV && erg.Vermittlungsart == 1 || IsBeginnSichtbarBV && erg.Vermittlungsart == 2 || IsBeginnSichtbarMV && erg.Vermittlungsart == 3,

                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }
        /// <summary>
        /// Tätigkeit alone, with Verbleib and Beginn left as DataClass sets them.
        /// </summary>
        private DataClass ErstelleDataClassMitTätigkeit((int? Vermittlungsart, DateTime? VermittlungDatum, string Kurzbeurteilung, string VermittlungBegruendung, string Taetigkeit) erg)
        {
            // Each visibility property is tied to one code. Code 2 with IsTätigkeitSichtbarBV true
            // gives Show_Tätigkeit true, but the same code with only IsTätigkeitSichtbarAV true
            // gives false.
            var dataClass = new DataClass()
            {
                Vermittlungsdatum = erg.VermittlungDatum,
                Kurzbeurteilung = erg.Kurzbeurteilung,
                Show_Kurzbeurteilung = IsKurzbeurteilungNVSichtbar && erg.Vermittlungsart == 0 || IsKurzbeurteilungAVSichtbar && erg.Vermittlungsart == 1 || IsKurzbeurteilungBVSichtbar && erg.Vermittlungsart == 2 || IsKurzbeurteilungMVSichtbar && erg.Vermittlungsart == 3,
                Begründung = erg.VermittlungBegruendung,
                Show_Begründung = true,

                Tätigkeit = erg.Taetigkeit,
                Show_Tätigkeit = IsTätigkeitSichtbarAV && erg.Vermittlungsart == 1 || IsTätigkeitSichtbarBV && erg.Vermittlungsart == 2 || IsTätigkeitSichtbarMV && erg.Vermittlungsart == 3,

                VermittlungsartInt = erg.Vermittlungsart ?? 0,
                Vermittlungsart = EnumFunctions.GetEnumDescription(erg.Vermittlungsart ?? 0, typeof(Raldero.Types.Enums.Vermittlungsarten), true)
            };
            return dataClass;
        }        
        #endregion

    }
}
