/*
 * Shared base for category registration rows, holding their ID and KategorieID. The constructor
 * that takes an entity resets the change tracker right after the base constructor receives the
 * item, so the row starts unchanged. The parameterless constructor serves new, unsaved
 * registrations.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.SdKontakt.ViewModels.Items.Filter
{
    public abstract class FilterRegBaseViewModel<T> : SingleDbDataItemViewModel<T>, IFilterRegViewModel
        where T : CommonEntityBase
    {
        public FilterRegBaseViewModel()
        {
        }



        public FilterRegBaseViewModel(T item) : base(item)
        {
            ResetChangeTracker();
        }

        public override bool SupportsTechDaten => false;

        public int ID
        {
            get => GetValue<int>(nameof(ID));
            set => SetValue(value, nameof(ID));
        }

        public int KategorieID
        {
            get => GetValue<int>(nameof(KategorieID));
            set => SetValue(value, nameof(KategorieID));
        }

    }
}
