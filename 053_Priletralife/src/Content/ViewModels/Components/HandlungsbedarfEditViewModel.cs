// Gap: the view model of the action-needed button (HandlungsbedarfTypeView), written from its
// callers: the view initialises it with its DataContext, and items that support it ask it to
// refresh through their HandlungsbedarfUpdateHandlers.
using Raldero.Components.UI;

namespace Priletra.life.Content.ViewModels.Components
{
    public class HandlungsbedarfEditViewModel : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;

        public ISupportsDataHandlungsbedarf Item { get => GetValue<ISupportsDataHandlungsbedarf>(); private set => SetValue(value); }

        public void Initialize(object dataContext)
        {
            Item = dataContext as ISupportsDataHandlungsbedarf;
            Item?.HandlungsbedarfUpdateHandlers.Add(new WeakReference<HandlungsbedarfEditViewModel>(this));
        }

        public void UpdateView() => RaisePropertyChanged(nameof(Item));
    }
}
