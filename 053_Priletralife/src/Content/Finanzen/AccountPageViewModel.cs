/*
 * Backs an account page whose navigation menu holds a single overview entry and an empty bottom
 * bar, both built once in the constructor. The overview entry passes this view model to its target
 * view as the navigation parameter. Setting the selected menu item shows a wait cursor, stores the
 * value, and remembers every non-null selection in a private field. StartEvaluateSelectedMenuItem
 * queues a later re-selection that restores the remembered entry, matched by navigation target, or
 * falls back to the first entry. ShowSupportOptions also exposes a derived Visibility for
 * bindings.
 */
using ViewModelBase = Raldero.Infrastructure.UI.ViewModelBase;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using Raldero.Components.CollectionViewState;
using Raldero.Infrastructure;
using DevExpress.Mvvm.UI;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Finanzen
{
    public class AccountPageViewModel : ViewModelBase, ISupportsHamburgerMenu
    {
        /// <summary>
        /// Keeps the last non-null selection, so a selection that was cleared can be restored later
        /// by EvaluateSelectedMenuItem.
        /// </summary>
        private object LastSelectedMenuitem;

        public AccountTypes AccountType { get; set; }

        /// <summary>
        /// Both collections are filled once here; the bottom bar becomes a read-only wrapper around
        /// an empty list.
        /// </summary>
        public AccountPageViewModel()
        {
            HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            HamburgerMenuBottomBarItems = new ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
        }

        public ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems { get; private set; }

        public ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems { get; private set; }

        public IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> items = new List<IHamburgerMenuItem>
            {
                //Übersicht
                new NavigationItem("Übersicht")
                {
                    // Because the parameter is this instance, the overview view receives the page
                    // view model itself.
                    NavigationTarget = typeof(AccountOverviewView),
                    NavigationTargetParameter = this,
                    Glyph = "star-filled",
                    ToolTipText = "Zur Übersicht",
                }
            };
            return items;
        }

        public IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            List<IHamburgerMenuBottomBarItem> items = new List<IHamburgerMenuBottomBarItem>();
            return items;
        }

        public object HamburgerMenuSelectedItem
        {
            get { return GetValue<object>(); }
            set
            {
                // The wait cursor is set before SetValue so it stays visible while the change
                // callback and any view switch bound to the selection run. The reset is queued at
                // Background priority, which runs only after higher-priority dispatcher work has
                // been processed.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                SetValue(value, ViewChanged);
                System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(() => System.Windows.Input.Mouse.OverrideCursor = null, System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        /// <summary>
        /// Null selections are ignored, so clearing the menu selection keeps the previously chosen
        /// item remembered.
        /// </summary>
        private void ViewChanged()
        {
            if (HamburgerMenuSelectedItem != null)
                LastSelectedMenuitem = HamburgerMenuSelectedItem;
        }

        internal void StartEvaluateSelectedMenuItem()
        {
            // Queued at Input priority, so the re-selection runs after the current call returns
            // and pending higher-priority work is done.
            System.Windows.Threading.Dispatcher.CurrentDispatcher.BeginInvoke(() => EvaluateSelectedMenuItem(), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void EvaluateSelectedMenuItem()
        {
            // Matches by NavigationTarget rather than by reference, so an equivalent entry is
            // found even if it is a different instance; with no match FirstOrDefault sets the
            // selection to null. First relies on the list holding the overview entry.
            if (LastSelectedMenuitem != null)
                HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().Where(d => d.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget).FirstOrDefault();
            else
                HamburgerMenuSelectedItem = HamburgerMenuItems.First();
        }

        public bool ShowSupportOptions
        {
            get { return GetValue<bool>(); }
            set
            {
                SetValue(value, () =>
                {
                    // The Visibility property has no storage of its own, so its change must be
                    // raised whenever the flag changes.
                    RaisePropertyChanged(nameof(ShowSupportOptionsVisibility));
                });
            }
        }
        public Visibility ShowSupportOptionsVisibility
        {
            get => ShowSupportOptions.ToVisibility();
        }

        protected override bool ChangeTrackingEnabled => false;

    }
}
