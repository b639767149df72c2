/*
 * Wraps an address record in a view model by building its Anschrift child either from an existing
 * AdressenType or empty, with itself passed as the owner.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Managers.Cases;
using Priletra.life.Content.ViewModels;
using Raldero.Infrastructure.Clonable;
using Raldero.Infrastructure.Clonable.Reflection;

namespace Priletra.life.Content.Auftrag.Akquise
{
    public class AdressenDummyViewModel : AdressenBaseViewModel<AdressenBase>
    {
        /// <summary>
        /// The given dbItem is handed to the child view model, so the dummy has no entity of its
        /// own.
        /// </summary>
        public AdressenDummyViewModel(AdressenType dbItem) 
            : base()
        {
            Anschrift = new AdressenTypeViewModel(this, dbItem);
        }

        public AdressenDummyViewModel()
            : base()
        {
            Anschrift = new AdressenTypeViewModel(this);
        }
    }
}
