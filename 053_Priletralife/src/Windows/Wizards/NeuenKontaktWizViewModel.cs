/*
 * Two wizard view models for creating a contact and a contact person. Each wraps its database
 * entity in an item view model in Initialize, which must run before the Person or Kontakt property
 * holds a value.
 */
using Raldero.Components.UI;
using Priletra.life.data.EntityClasses;

using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.SdKontakt.ViewModels.Items;

namespace Priletra.life.Windows.Wizards
{
    using AnsprechpartnerViewModel = Priletra.life.Content.Stammdaten.ViewModels.Items.AnsprechpartnerViewModel;
    public class NeuerKontaktApWizViewModel : ViewModelBase
    {

        public void Initialize(KontakteAnsprechpartner dbItem)
        {
            Person = new AnsprechpartnerViewModel(dbItem, null);
        }

        public AnsprechpartnerViewModel Person
        {
            get { return GetValue<AnsprechpartnerViewModel>(); }
            set { SetValue(value); }
        }

        protected override bool ChangeTrackingEnabled => false;
    }

    public class NeuerKontaktWizViewModel : ViewModelBase
    {
        public void Initialize(Kontakte dbItem)
        {
            // The contact's Referenznummern are passed along with the entity.
            Kontakt = new KontaktViewModel(dbItem, dbItem.Referenznummern);
        }

        public KontaktViewModel Kontakt
        {
            get { return GetValue<KontaktViewModel>(); }
            set { SetValue(value); }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
