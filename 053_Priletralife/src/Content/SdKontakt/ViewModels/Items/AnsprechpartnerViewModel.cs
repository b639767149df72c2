/*
 * Wraps one KontakteAnsprechpartner entity for display. ReadValues copies its fields into
 * change-tracked properties, derives the display texts, a communication view model and a
 * placeholder photo sign, and then resets change tracking. WriteValues goes the other way but
 * copies only TechDaten back to the entity. Every property is stored through the base class
 * GetValue/SetValue pair, so reading the entity is the main path through this class.
 */
using Priletra.emaw.Core;
using Priletra.life.Components;
using Priletra.life.Content.SdKontakt.ViewModels.Components;
using Priletra.life.Content.ViewModels;
using Priletra.life.Controls;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Navigation;
using Raldero.Components.Imaging;
using System.Linq;
using System.Windows;


namespace Priletra.life.Content.SdKontakt.ViewModels.Items {
    public class AnsprechpartnerViewModel : SingleDbDataItemViewModel<KontakteAnsprechpartner>
    {
        public AnsprechpartnerViewModel(KontakteAnsprechpartner ansprechpartner) : base(ansprechpartner) { }

        /// <summary>
        /// Marks this item as carrying TechDaten, which both ReadValues and WriteValues handle.
        /// </summary>
        public override bool SupportsTechDaten=>true;

        #region ID
        public int ID {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }
        #endregion ID

        #region TechDaten
        public TechDatenType TechDaten {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }
        #endregion TechDaten

        #region Name
        public NameTypeViewModel Name {
            get { return GetValue<NameTypeViewModel>(); }
            set { SetValue(value); }
        }
        #endregion Name

        #region Position
        public Positionen Position {
            get { return GetValue<Positionen>(); }
            set { SetValue(value); }
        }
        #endregion Position

        #region Abteilung
        public string Abteilung {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion Abteilung

        #region PhotoData
        public byte[] PhotoData {
            get { return GetValue<byte[]>(); }
            set { SetValue(value); }
        }
        #endregion PhotoData

        #region EmptyPhotoSign
        public EmptyImageSign EmptyPhotoSign {
            get { return GetValue<EmptyImageSign>(); }
            set { SetValue(value); }
        }
        #endregion EmptyPhotoSign

        #region Kommunikation
        public KommunikationTypeViewModel Kommunikation
        {
            get
            {
                return GetValue<KommunikationTypeViewModel>();
            }
            set
            {
                SetValue(value);
            }
        }
        #endregion Kommunikation

        #region NameDisplayText
        public string NameDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion NameDisplayText

        #region StandorteDisplayText
        public string StandorteDisplayText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        #endregion StandorteDisplayText

        #region ReadValues
        /// <summary>
        /// Requires item.Name and item.PersonenFirmenadressenReg to be set, since both are
        /// dereferenced without a null check; Adressen and Foto may be null.
        /// </summary>
        public override void ReadValues(KontakteAnsprechpartner item)
        {
            ID         = item.ID;
            TechDaten  = item.TechDaten;
            Name       = new NameTypeViewModel(item.Name, null);
            Position   = item.Position;
            Abteilung  = item.Abteilung;
            // With no correspondence address (KA), Kommunikation still gets a view model, built from null.
            Kommunikation = new KommunikationTypeViewModel(item.Adressen?.FirstOrDefault(a => a.IstKorrespondenzanschrift)?.Kommunikation);
            NameDisplayText = item.Name.ToString();
            // Lists the display names of linked company addresses and skips links without a
            // Firmenadresse; for example, two links named "Nord" and "Süd" give "Nord, Süd", and
            // no usable links give an empty string.
            StandorteDisplayText = string.Join(", ", item.PersonenFirmenadressenReg.Where(x=>x.Firmenadresse!=null).Select(x => x.Firmenadresse.Anzeigename));
            PhotoData  = item.Foto?.PictureData;
            // Picks the placeholder image shown when PhotoData is null; any Geschlecht value
            // outside the three known ones falls back to Neutral, the same sign as divers.
            EmptyPhotoSign = item.Geschlecht switch
            {
                (int)Raldero.Types.Enums.Geschlecht.männlich => EmptyImageSign.Man,
                (int)Raldero.Types.Enums.Geschlecht.divers   => EmptyImageSign.Neutral,
                (int)Raldero.Types.Enums.Geschlecht.weiblich => EmptyImageSign.Woman,
                _ => EmptyImageSign.Neutral
            };

            // Runs last, after every setter above has fired, so the tracker is reset with the
            // loaded values already in place.
            ResetChangeTracker();
        }
        #endregion ReadValues

        #region WriteValues
        /// <summary>
        /// Only TechDaten flows back to the entity, and only when object.Equals finds it different,
        /// so an equal value leaves the entity property untouched; tracking is then reset.
        /// </summary>
        public override void WriteValues(KontakteAnsprechpartner item)
        {
            if (!object.Equals(item.TechDaten, TechDaten))  item.TechDaten       = TechDaten;
            ResetChangeTracker();
        }
        #endregion WriteValues
    }
}
