/*
 * Read-only view model for one BerufsdatenAusbildungen record. ReadValues copies the period,
 * occupation, registration data, status and TechDaten into tracked properties and builds the
 * participant name text, while WriteValues refuses to write back. Callers can display the item but
 * must not call WriteValues.
 */
using Priletra.life.data.EntityClasses;
using System;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items
{
    /// <summary>
    /// Bildet eine abgeschlossene oder geplante Ausbildung ab
    /// </summary>
    public class AusbildungViewModel : SingleDbDataItemViewModel<BerufsdatenAusbildungen>
    {
        public AusbildungViewModel(BerufsdatenAusbildungen item) : base(item){}

        public override bool SupportsTechDaten=>true;

        #region Von 
        public DateTime? Von
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        #endregion Von

        #region Bis 
        public DateTime? Bis
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }
        #endregion Bis

        #region Beruf 
        public string Beruf
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Beruf

        #region Dkz 
        public string Dkz
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Dkz

        #region Kammer 
        public string Kammer
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Kammer

        #region Identnummer 
        public string Identnummer
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Identnummer

        #region Status
        public Raldero.Types.Enums.AusbildungenStatus Status
        {
            get { return GetValue<Raldero.Types.Enums.AusbildungenStatus>(); }
            set { SetValue(value); }
        }
        #endregion Status

        #region TechDaten
        public data.ValueTypeClasses.TechDatenType TechDaten
        {
            get { return GetValue<data.ValueTypeClasses.TechDatenType>(); }
            set { SetValue(value); }
        }
        #endregion TechDaten

        #region TeilnehmerDisplayText
        public string TeilnehmerDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion TeilnehmerDisplayText

        #region ReadValues
        /// <summary>
        /// Requires item.Zeitraum and item.Berufsdaten.Person to be set, because both are
        /// dereferenced directly.
        /// </summary>
        public override void ReadValues(BerufsdatenAusbildungen item)
        {
            Von                 = item.Zeitraum.Von;
            Bis                 = item.Zeitraum.Bis;
            Beruf               = item.Ausbildungsberuf;
            Dkz                 = item.DKZ;
            Identnummer         = item.EintragungNr;
            Kammer              = item.EintragungInstitut;
            // The stored status is cast straight to the enum, so a number with no matching member
            // is kept as an unnamed enum value rather than rejected.
            Status              = (Raldero.Types.Enums.AusbildungenStatus)item.Status;
            TechDaten           = item.TechDaten;

            // When the person has no name, TeilnehmerDisplayText is not assigned at all and any
            // earlier value stays; otherwise the name is formatted with NachnameVorname.
            var name = item.Berufsdaten.Person.Name;
            if (name is not null)
                TeilnehmerDisplayText = name.ToString(data.ValueTypeClasses.NameType.NameFormat.NachnameVorname);
 
            // Called only after all fields, including the optional name text, are assigned.
            ResetChangeTracker();
        }
        #endregion ReadValues
    
        #region WriteValues
        public override void WriteValues(BerufsdatenAusbildungen item)
        {
            // Always throws, so any save path that calls WriteValues on this item fails with
            // NotSupportedException.
            throw new NotSupportedException();
        }
        #endregion WriteValues
    }
}
