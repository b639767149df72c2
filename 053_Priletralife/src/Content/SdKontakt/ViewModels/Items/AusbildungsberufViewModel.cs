/*
 * Edits one BetriebeAusbildungsberufe record. ReadValues loads its fields into tracked properties,
 * WriteValues copies changed ones back, and two setters derive display texts for the minimum age
 * and the minimum school-leaving qualification. The qualification text is looked up by ID in the
 * shared Schulabschlüsse listing. TechDaten is not supported here.
 */
using Priletra.life.Content.ViewModels;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.data.EntityClasses;
using System.Linq;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    /// <summary>
    /// Bildet einen Ausbildungsberuf ab
    /// </summary>
    public class AusbildungsberufViewModel : SingleDbDataItemViewModel<BetriebeAusbildungsberufe>
    {
        public AusbildungsberufViewModel() {}
        public AusbildungsberufViewModel(BetriebeAusbildungsberufe item) : base(item){}

        public override bool SupportsTechDaten=>false;

        #region Id
        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        #endregion Id

        #region Berufsbezeichnung
        public string Berufsbezeichnung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Berufsbezeichnung

        #region DKZ
        public string DKZ
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion DKZ

        #region MinAlter
        public int? MinAlter
        {
            get { return GetValue<int?>(); }
            // The setter hands UpdateMinAlterDisplayText to SetValue; that method is the only code
            // here that sets MinAlterDisplayText, so this setter is how the text follows the
            // number.
            set { SetValue(value, UpdateMinAlterDisplayText); }
        }
        #endregion MinAlter

        #region MinSchulabschluss
        public int? MinSchulabschluss
        {
            get { return GetValue<int?>(); }
            // Same pattern as MinAlter: the display text is produced only through this setter's
            // callback.
            set { SetValue(value, UpdateMinSchulabschlussDisplayText); }
        }
        #endregion MinSchulabschluss
            
        #region Führerscheinklassen
        public string Führerscheinklassen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Führerscheinklassen

        #region Bemerkung
        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Bemerkung

        #region MinSchulabschlussDisplayText
        public string MinSchulabschlussDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion MinSchulabschlussDisplayText

        #region MinAlterDisplayText
        public string MinAlterDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion MinAlterDisplayText

        #region ReadValues
        /// <summary>
        /// Id is read here but never written back by WriteValues, and the display texts are not
        /// assigned directly; they come from the MinAlter and MinSchulabschluss setters.
        /// </summary>
        public override void ReadValues(BetriebeAusbildungsberufe item)
        {
            Id           = item.ID;
            Berufsbezeichnung       = item.Berufsbezeichnung;
            DKZ                     = item.DKZ;
            MinAlter                = item.MinAlter;
            MinSchulabschluss       = item.MinSchulabschluss;
            Führerscheinklassen     = item.Fuehrerscheinklassen;
            Bemerkungen             = item.Bemerkungen;
            
            ResetChangeTracker();
        }
        #endregion ReadValues

        #region WriteValues
        /// <summary>
        /// Each field is compared with object.Equals and assigned only when it differs, so
        /// unchanged entity properties are never set; two nulls count as equal.
        /// </summary>
        public override void WriteValues(BetriebeAusbildungsberufe item)
        {
            if (!object.Equals(item.Berufsbezeichnung, Berufsbezeichnung))     item.Berufsbezeichnung = Berufsbezeichnung;
            if (!object.Equals(item.DKZ, DKZ))                                 item.DKZ = DKZ;
            if (!object.Equals(item.MinAlter, MinAlter))                       item.MinAlter = MinAlter;
            if (!object.Equals(item.MinSchulabschluss, MinSchulabschluss))     item.MinSchulabschluss = MinSchulabschluss;
            if (!object.Equals(item.Fuehrerscheinklassen, Führerscheinklassen))item.Fuehrerscheinklassen = Führerscheinklassen;
            if (!object.Equals(item.Bemerkungen, Bemerkungen))                 item.Bemerkungen = Bemerkungen;
            
            ResetChangeTracker();
        }
        #endregion WriteValues

        /// <summary>
        /// Looks up the listing entry whose ID equals MinSchulabschluss; for example, a value of 3
        /// yields the Bezeichnung of the entry with ID 3, and when no entry matches, FirstOrDefault
        /// gives null.
        /// </summary>
        void UpdateMinSchulabschlussDisplayText()
        {
            MinSchulabschlussDisplayText = Schulabschlüsse
                                          .Where(x => x.ID == MinSchulabschluss)
                                          .Select(x => x.Bezeichnung)
                                          .FirstOrDefault();
        }

        void UpdateMinAlterDisplayText()
        {
            // Interpolation renders a null MinAlter as nothing, so 16 becomes "16 Jahre" and null
            // becomes " Jahre".
            MinAlterDisplayText = $"{MinAlter} Jahre";
        }
    }
}
