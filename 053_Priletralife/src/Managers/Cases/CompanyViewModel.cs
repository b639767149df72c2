/*
 * Presents a company entity derived from FirmenBase as an editable view model, with
 * CompanyViewModel as the concrete form for Kontakte. ReadValues copies names, notes and the
 * organisation form into properties and nested view models, wraps each stored address in a
 * FirmenAdresseViewModel, and fills a fresh TechDatenType from the entity. WriteValues copies the
 * values back, assigning scalars only when they differ. Ha and Ka derive the main and
 * correspondence address from the Addresses array.
 */
using Priletra.life.Content.ViewModels;
using Priletra.life.Content.ViewModels.Filtering;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using System.Linq;
using Priletra.life.Content.Stammdaten;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Managers.Cases
{
    public class CompanyViewModel : CompanyViewModelBase<Kontakte>
    {
        public CompanyViewModel(Kontakte dbItem) : base(dbItem)
        {
        }
    }
    
    public class CompanyViewModelBase<TCompanyType> : SingleDbDataItemViewModel<TCompanyType>, ICompanyData, IAddressableData
          where TCompanyType : FirmenBase
    {
        public CompanyViewModelBase(TCompanyType dbItem) : base(dbItem)
        {
        }

        public int Id
        {
            get => GetValue<int>();
            set => SetValue(value);
        }

        public string DisplayName
        {
            get => GetValue<string>();
            set => SetValue(value);
        }

        public IAdressenBaseViewModel[] Addresses
        {
            get => GetValue<IAdressenBaseViewModel[]>();
            // Ha and Ka are computed from this array, so replacing it raises change notifications
            // for both.
            set => SetValue(value, () => RaisePropertiesChanged(nameof(Ha), nameof(Ka)));
        }

        /// <summary>
        /// SingleOrDefault yields null when no address is flagged or Addresses is null, and throws
        /// if more than one address is flagged.
        /// </summary>
        public IAdressenBaseViewModel Ha => Addresses?.SingleOrDefault(x => x.IstHauptanschrift);

        public IAdressenBaseViewModel Ka => Addresses?.SingleOrDefault(x => x.IstKorrespondenzanschrift);

        public ViewModelBase Parent
        {
            get => GetValue<ViewModelBase>();
            set => SetValue(value);
        }

        public FirmennameTypeViewModel Firmenname
        {
            get => GetValue<FirmennameTypeViewModel>();
            set => SetValue(value);
        }

        public NameTypeViewModel Name
        {
            get => GetValue<NameTypeViewModel>();
            set => SetValue(value);
        }

        public string Notes
        {
            get => GetValue<string>();
            set => SetValue(value);
        }
        public Raldero.Enums.BildungOrganisationsform? BildungOrganisationsform
        {
            get => GetValue<Raldero.Enums.BildungOrganisationsform?>();
            set => SetValue(value);
        }

        public TechDatenType TechDaten
        {
            get => GetValue<TechDatenType>();
            set => SetValue(value);
        }

        public override bool SupportsTechDaten => true;

        public override void ReadValues(TCompanyType item)
        {
            Id = item.ID;
            DisplayName = item.Anzeigename;
            Firmenname = new(item.Firmenname, null);
            Name = new(item.Name, null);
            Notes = item.Bemerkungen;
            BildungOrganisationsform = item.BildungOrganisationsform;
            ReadAddressData(item.Adressen.ToArray());
            // WriteTechDaten takes the target first, so here the new TechDatenType is filled from
            // the entity; WriteValues passes the arguments in the opposite order.
            TechDaten = new();
            WriteTechDaten(TechDaten, item.TechDaten);
        }

        internal void ReadAddressData(FirmenAdressen[] addresses)
        {
            // A null array leaves the current Addresses unchanged.
            if (addresses != null)
            {
                // Each entity address is wrapped in its own view model, and the array is typed to
                // the interface that Ha and Ka query.
                IAdressenBaseViewModel[] data = addresses.Select(x => new FirmenAdresseViewModel(x)).ToArray();
                Addresses = data;
            }
        }

        public override void WriteValues(TCompanyType item)
        {
            // The Id is copied back as well, so a changed Id is written into the entity's ID.
            if (!Equals(Id, item.ID))
            {
                item.ID = Id;
            }
            if (!Equals(DisplayName, item.Anzeigename))
            {
                item.Anzeigename = DisplayName;
            }
            // The nested name view models write straight into the entity's name sub-objects.
            Name.WriteValues(item.Name);
            Firmenname.WriteValues(item.Firmenname);
            if (!Equals(Notes, item.Bemerkungen))
            {
                item.Bemerkungen = Notes;
            }

            if (!Equals(BildungOrganisationsform, item.BildungOrganisationsform))
            {
                item.BildungOrganisationsform = BildungOrganisationsform;
            }
            WriteTechDaten(item.TechDaten, TechDaten);
        }


        /// <summary>
        /// The display name serves as the text form of the company.
        /// </summary>
        public override string ToString()
        {
            return DisplayName;
        }
    }
}
