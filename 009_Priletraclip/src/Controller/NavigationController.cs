/*
 * Holds the open pages and tracks the active one, through a lazily created singleton over a
 * concurrent observable collection. Adding and activating from a non-UI thread re-post the call to
 * the application dispatcher at background priority, so the work runs later on the UI thread.
 * Changing ActivePage closes the backstage, focuses the page and raises ActivePageChanged on a
 * thread-pool thread.
 */
using Priletra.clip.Common;
using Priletra.clip.Interfaces;
using Priletra.clip.ViewModels;
using System.Collections.ObjectModel;
using System.Threading;

namespace Priletra.clip.Controller
{
    public class NavigationController : ConcurrentObservableCollectionHolder<IPage>
    {
        static NavigationController? instance;
        public static NavigationController Instance => instance ??= new NavigationController() { };

        public NavigationController()
        {
            // Exposes the holder's collection as a read-only view, so changes go through Add and
            // Remove.
            Pages = Collection;
        }

        IPage? _ActivePage = null;

        public event EventHandler<IPage?>? ActivePageChanged;

        public ReadOnlyObservableCollection<IPage> Pages { get; }

        public IPage? ActivePage
        {
            get => _ActivePage;
            private set
            {
                // The backstage is closed even when the same page is set again.
                var mainWindow = MainWindowViewModel.Instance;
                if (mainWindow != null)
                    mainWindow.IsBackStageOpen = false;

                if (_ActivePage == value)
                    return;

                _ActivePage = value;

                if (value != null)
                    _ActivePage.IsFocused = true;

                // Raised on a thread-pool thread, so handlers cannot assume they run on the UI
                // thread.
                Task.Run(() => ActivePageChanged?.Invoke(this, value));
            }
        }

        /// <summary>
        /// Picks the neighbour to activate when a page closes. Closing index 2 activates index 1,
        /// closing index 0 activates index 1, and closing the only page gives null.
        /// </summary>
        void ActivateClosePage(IPage page)
        {
            var p = Pages.IndexOf(page);
            if (Pages.Count == 1)
                page = null;
            else if (p == 0)
                page = Pages.ElementAt(1);
            else
                page = Pages.ElementAt(p - 1);

            ActivePage = page;
        }

        public void AddOrActivatePage(IPage page, bool AndActivate = true)
        {
            // A page already in the list is never added twice.
            if (Pages.Contains(page))
            {
                if (AndActivate)
                    ActivatePage(page);
                return;
            }

            var med = new Action<IPage, bool>(AddOrActivatePage);

            if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                App.Current.Dispatcher.BeginInvoke(med, System.Windows.Threading.DispatcherPriority.Background, page, AndActivate);
                return;
            }

            Add(page);
            // The first page added becomes active even when AndActivate is false.
            if (AndActivate || Pages.Count == 1)
                ActivePage = page;
        }

        public void ClosePage(IPage? page)
        {
            if (page?.CanClose() != true || !Pages.Contains(page))
                return;

            // The neighbour is chosen before removal, while the closing page's index is still
            // valid.
            if (ActivePage == page)
                ActivateClosePage(page);

            Remove(page);
            page.Close();
        }

        public void ActivatePage(IPage page)
        {
            if (page == null)
                return;

            var med = new Action<IPage>(ActivatePage);
            if (App.Current.Dispatcher.Thread != Thread.CurrentThread)
            {
                App.Current.Dispatcher.BeginInvoke(med, System.Windows.Threading.DispatcherPriority.Background, page);
                return;
            }

            // Pages that are not in the list are ignored.
            if (Pages.Contains(page))
                ActivePage = page;
        }
    }
}
