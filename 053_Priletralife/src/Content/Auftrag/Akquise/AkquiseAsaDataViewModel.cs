/*
 * Provides the AsA-flex variant of the acquisition list. The base class calls these overrides to
 * wrap new and loaded Akquise entities in AkquisitionAsaflexViewModel items, and to build the edit
 * view model for one of them.
 */
using Priletra.life.data.EntityClasses;
using System.Linq;
using Ql.Mvvm.Services;
using Priletra.life.Managers;

namespace Priletra.life.Content.Auftrag.Akquise
{
    using Akquise = Priletra.life.data.EntityClasses.Akquise;
    internal class AkquiseAsaDataViewModel : AkquiseBaseDataViewModel<AkquisitionAsaflexViewModel>
    {
        public AkquiseAsaDataViewModel()
            : base()
        {
        }

        protected override AkquisitionAsaflexViewModel CreateNewViewModel(Akquise newDbItem)
        {
            // Only newly created entries get Ausbildungsbegleitung set here; entries loaded in
            // InitializeItems are wrapped without it.
            return new AkquisitionAsaflexViewModel(newDbItem)
            {
                Ausbildungsbegleitung = true
            };
        }
        protected override AkquisitionEditViewModel<AkquisitionAsaflexViewModel> CreateEditViewModel(AkquisitionAsaflexViewModel dataItem)
        {
            return new AkquisitionEditViewModel<AkquisitionAsaflexViewModel>(dataItem);
        }

        protected override void InitializeItems(Akquise[] dbItems)
        {
            // Outside AsA-flex content mode the method returns without touching Items, so any
            // existing list stays as it was.
            if (this.IsAsaflexContentMode)
            {
                // The collection is filled first and then assigned, so Items is replaced in a
                // single step rather than changed entry by entry.
                var items = new System.Collections.ObjectModel.ObservableCollection<AkquisitionAsaflexViewModel>();

                foreach (var entry in dbItems.Select(i => new AkquisitionAsaflexViewModel(i)))
                {
                    items.Add(entry);
                }

                this.Items = items;
            }
        }
    }
}
