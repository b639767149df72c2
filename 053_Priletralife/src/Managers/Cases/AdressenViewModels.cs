/*
 * View models for company and person addresses built on AdressenBaseViewModel. Each one adds name
 * sub-view-models. ReadValues builds fresh ones from the entity before the base reads the shared
 * fields, and CopyValues writes them into the entity's name objects before the base copies the
 * rest. The parameterless constructors create empty sub-view-models, so CopyValues has objects to
 * write from.
 */
using Raldero.Components.UI;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Cases
{
    public class FirmenAdresseViewModel : AdressenBaseViewModel<FirmenAdressen>
    {
        public FirmenAdresseViewModel(FirmenAdressen item) : base(item)
        {
            ResetChangeTracker();
        }

        /// <summary>
        /// Without these, CopyValues would dereference a null Name or Firmenname.
        /// </summary>
        public FirmenAdresseViewModel() : base()
        {
            Name = new NameTypeViewModel();
            Firmenname = new FirmennameTypeViewModel();
            ResetChangeTracker();
        }

        public FirmennameTypeViewModel Firmenname
        {
            get { return GetValue<FirmennameTypeViewModel>(); }
            set { SetValue(value); }
        }

        public NameTypeViewModel Name
        {
            get { return GetValue<NameTypeViewModel>(); }
            set { SetValue(value); }
        }

        public override void ReadValues(FirmenAdressen item)
        {
            Name = new NameTypeViewModel(item.Name, null);
            Firmenname = new FirmennameTypeViewModel(item.Firmenname, null);

            base.ReadValues(item);
        }

        public override void CopyValues(FirmenAdressen item)
        {
            // Writes into the entity's existing Name and Firmenname objects rather than replacing
            // them.
            Name.WriteValues(item.Name);
            Firmenname.WriteValues(item.Firmenname);

            base.CopyValues(item);
        }
    }
    public class PersonenAdresseViewModel : AdressenBaseViewModel<PersonenAdressen>
    {
        public PersonenAdresseViewModel(PersonenAdressen item) : base(item)
        {
            ResetChangeTracker();
        }

        /// <summary>
        /// There is no explicit base() here, but the language still runs the parameterless base
        /// constructor first.
        /// </summary>
        public PersonenAdresseViewModel()
        {
            Name = new NameTypeViewModel();
            ResetChangeTracker();
        }

        public NameTypeViewModel Name
        {
            get { return GetValue<NameTypeViewModel>(); }
            set { SetValue(value); }
        }

        public override void ReadValues(PersonenAdressen item)
        {
            // A new NameTypeViewModel replaces the previous one on each read, so references to the
            // old instance go stale.
            Name = new NameTypeViewModel(item.Name, null);

            base.ReadValues(item);
        }

        public override void CopyValues(PersonenAdressen item)
        {
            Name.WriteValues(item.Name);

            base.CopyValues(item);
        }
    }
}
