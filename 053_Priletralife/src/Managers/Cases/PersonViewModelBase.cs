/*
 * Generic display view model for a person entity. ReadValues copies the person's scalar fields,
 * name, tech data, photo and addresses into properties stored through GetValue and SetValue, and
 * wraps each address in a PersonenAdresseViewModel. Ha and Ka then pick the main address and the
 * correspondence address from that array. ToString and EmptyPhotoSign are derived texts and signs
 * for display.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EnhancedProperties;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.connect.core.Versioning;

namespace Priletra.life.Managers.Cases
{
    public class PersonViewModelBase<TPersonType> : SingleDbDataItemViewModel<TPersonType>, IPersonData, IAddressableData
        where TPersonType : PersonenBase
    {
        public PersonViewModelBase()
        {
        }

        public PersonViewModelBase(TPersonType item) : base(item)
        {
        }

        /// <summary>
        /// Uses OriginalItem rather than the Name property, so an edited Name does not change this
        /// text.
        /// </summary>
        public override string ToString()
        {
            return this.OriginalItem.ToName(NameType.NameFormat.NachnameVorname);
        }

        public int Id
        {
            get { return GetValue<int>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Virtual so that derived types can supply another text; ReadValues sets it from Name in
        /// NachnameVorname format.
        /// </summary>
        public virtual string DisplayName
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public IAdressenBaseViewModel[] Addresses
        {
            get { return GetValue<IAdressenBaseViewModel[]>(); }
            // Ha and Ka are computed from Addresses, so the setter announces a change to both.
            set { SetValue(value, () => RaisePropertiesChanged(nameof(Ha), nameof(Ka))); }
        }

        /// <summary>
        /// Null when Addresses is null or no entry has the flag; if several entries are flagged,
        /// the first in array order wins.
        /// </summary>
        public IAdressenBaseViewModel Ha => Addresses?.FirstOrDefault(x => x.IstHauptanschrift);
        public IAdressenBaseViewModel Ka => Addresses?.FirstOrDefault(x => x.IstKorrespondenzanschrift);

        public ViewModelBase Parent
        {
            get { return GetValue<ViewModelBase>(); }
            set { SetValue(value); }
        }

        public string Abteilung
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Ausweisnummer
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Bemerkungen
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Eigenschaften
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public DateTime? Geburtsdatum
        {
            get { return GetValue<DateTime?>(); }
            set { SetValue(value); }
        }

        public string Geburtsname
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public string Geburtsort
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IstStaatenlos
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public NameTypeViewModel Name
        {
            get { return GetValue<NameTypeViewModel>(); }
            set { SetValue(value); }
        }

        public int? PositionId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public TechDatenType TechDaten
        {
            get { return GetValue<TechDatenType>(); }
            set { SetValue(value); }
        }

        public int? VorgesetzteAbteilungId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public int? VorgesetztePersonId
        {
            get { return GetValue<int?>(); }
            set { SetValue(value); }
        }

        public Geschlecht? Gender
        {
            get { return GetValue<Geschlecht?>(); }
            set { SetValue(value); }
        }

        public byte[] PhotoData
        {
            get { return GetValue<byte[]>(); }
            set { SetValue(value); }
        }
    /// <summary>
    /// A null Gender counts as Unknown. Example: Man gives Male, Woman gives Female, and Unknown or
    /// any other value gives Neutral.
    /// </summary>
    public Raldero.Components.Imaging.EmptyImageSign EmptyPhotoSign => Gender.GetValueOrDefault(Raldero.Types.Enums.Geschlecht.Unknown) switch
{
    Raldero.Types.Enums.Geschlecht.Man => Raldero.Components.Imaging.EmptyImageSign.Male,
    Raldero.Types.Enums.Geschlecht.Woman => Raldero.Components.Imaging.EmptyImageSign.Female,
    _ => Raldero.Components.Imaging.EmptyImageSign.Neutral,
};

        /// <summary>
        /// item must not be null, because its fields are read without a check.
        /// </summary>
        public override void ReadValues(TPersonType item)
        {
            Id = item.ID;
            Name = new NameTypeViewModel(item.Name, null);
            // Computed from the Name built on the line above, so it matches the name just read.
            DisplayName = Name.ToString(NameType.NameFormat.NachnameVorname);
            Abteilung = item.Abteilung;
            Ausweisnummer = item.Ausweisnummer;
            Bemerkungen = item.Bemerkungen;
            Geburtsname = item.Geburtsname;
            Geburtsort = item.Geburtsort;
            // Cast to the nullable Geschlecht enum that EmptyPhotoSign reads.
            Gender = (Geschlecht?)item.Geschlecht;
            Geburtsdatum = item.Geburtsdatum;
            IstStaatenlos = item.IstStaatenlos;
            Eigenschaften = item.Eigenschaften;
            PositionId = item.PositionID;
            VorgesetzteAbteilungId = item.VorgesetzteAbteilungID;
            // This assigns VorgesetztePersonID, the superior person of the entity.
            VorgesetztePersonId = item.VorgesetztePersonID;

            // A new TechDatenType is built on every read and passed together with item.TechDaten
            // to WriteTechDaten.
            TechDaten = new TechDatenType();
            WriteTechDaten(TechDaten, item.TechDaten);

            // A null photo leaves PhotoData as it was.
            ReadPhotoData(item.Foto);
            // Adressen must not be null here, since ToArray on null throws ArgumentNullException.
            ReadAddressData(item.Adressen.ToArray<PersonenAdressen>());

        }

        /// <summary>
        /// A null array leaves Addresses untouched. Otherwise the whole array is replaced, which
        /// also raises Ha and Ka; an empty array makes both of them null.
        /// </summary>
        internal void ReadAddressData(PersonenAdressen[] addresses)
        {
            if (addresses != null)
            {
                // The typed range variable casts each element, and the PersonenAdresseViewModel
                // array is stored as IAdressenBaseViewModel[] through array covariance.
                var result = (from PersonenAdressen x in addresses select new PersonenAdresseViewModel(x)).ToArray();
                Addresses = result;
            }
        }

        internal void ReadPhotoData(TeilnehmerFotos? photo)
        {
            if (photo != null)
            {
                PhotoData = photo.PictureData;
            }
        }

        public override bool SupportsTechDaten => true;

        /// <summary>Display view of a person: nothing is written back.</summary>
        public override void WriteValues(TPersonType item) { }
    }
}
