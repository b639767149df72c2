/*
 * Hosts the KursNet area as a hamburger menu with three navigation entries: course offers,
 * transfer log and accounts. It remembers the last entry the user selected. On each load,
 * EvaluateSelectedMenuItem queues work on the dispatcher. That work selects the remembered entry
 * again, matched by its target view type, or the first entry if none is remembered. If the
 * selection already shows the same view, it also reloads that view's data. Setting
 * HamburgerMenuSelectedItem shows a wait cursor and records the selection. Add and Delete are
 * enabled only when the permission service allows them. A confirmed delete is broadcast on the
 * default messenger instead of being acted on here.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.UI;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Priletra.life
{
    public class KursnetPageViewModel : ViewModelBase, ISupportLoadingDecorator, ILoadDataAware
    {
        /// <summary>
        /// Holds the last non-null menu selection. The code casts it to NavigationItem when
        /// comparing targets.
        /// </summary>
        private object LastSelectedMenuitem;

        //orientiert an Example 2 von
        //http://www.devexpress.com/Support/Center/question/Details/Q535234

        #region Properties

        internal INavigationService NavigationService
        {
            get { return GetService<INavigationService>(); }
        }
        public readonly IMessenger Messenger = DevExpress.Mvvm.Messenger.Default;

        #endregion

        #region Constructor

        public KursnetPageViewModel()
        {

            AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
            DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);

            HamburgerMenuItems = new System.Collections.ObjectModel.ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
            HamburgerMenuBottomBarItems = new System.Collections.ObjectModel.ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());
        }

        #endregion

        #region Commands

        internal IRightsguardResolverService PermissionService
        {
            get { return GetService<IRightsguardResolverService>(); }
        }

        public bool ShowSupportOptions
        {
            get => GetValue<bool>();
            // Raises change notifications for both the flag and its derived visibility, so that
            // bindings to ShowSupportOptionsVisibility update as well.
            set
            {
                SetValue(value, nameof(ShowSupportOptions));
                RaisePropertiesChanged(nameof(ShowSupportOptions), nameof(ShowSupportOptionsVisibility));
            }
        }

        public Visibility ShowSupportOptionsVisibility
        {
            get => ShowSupportOptions.ToVisibility();
        }

        /// <summary>
        /// The value is visible when the current user is a client admin or a support user.
        /// </summary>
        public Visibility IsAdminVisibility => (MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsSeltaniaSupport).ToVisibility();

        /// <summary>
        /// The selection is cleared before the items, so no selected item is left behind.
        /// ViewChanged ignores the null value, so LastSelectedMenuitem survives the clear.
        /// </summary>
        public void Clear()
        {
            HamburgerMenuSelectedItem = null;
            HamburgerMenuItems.Clear();
        }

        public bool LoadDataRequested(LoadEventMessage data)
        {
            return true; //true = it's OK to fire the OnLoad method
        }

        public bool IsLoaded { get; set; }

        /// <summary>
        /// LoadDataRequested always returns true, so EvaluateSelectedMenuItem runs on every load.
        /// LoadDataAsync then completes at once.
        /// </summary>
        public async void LoadData(LoadEventMessage LoadEventData)
        {
            if (LoadDataRequested(LoadEventData))
            {
                EvaluateSelectedMenuItem(true);
                await LoadDataAsync(LoadEventData);
            }
        }

        private async Task LoadDataAsync(LoadEventMessage LoadEventData)
        {
            await Task.CompletedTask;
        }

        #endregion//Methods

        #region MethodsSave

        /// <summary>
        /// Holt das aktuell in der Tab-Page angezeigte Objekt und speichert es
        /// </summary>
        internal void SaveCurrentItem()
        {
            _ = NavigationService.Current;
        }

        #endregion//MethodsSave

        #region CommandProperties & cCommanddMethods

        public RelayCommand AddCommand { get; private set; }
        public RelayCommand DeleteCommand { get; private set; }

        /// <summary>
        /// The "== true" comparison turns a missing permission service, which gives a null result,
        /// into false.
        /// </summary>
        private bool AddCommandCanExecute(object Arg)
        {
            return PermissionService?.AllowCommand(ErgebnissePage.AddEntwicklungCommand) == true;
        }

        private void AddCommandExecuted(object Arg)
        {
        }

        private bool DeleteCommandCanExecute(object Arg)
        {
            return PermissionService?.AllowCommand(ErgebnissePage.DeleteEntwicklungCommand) == true;
        }

        private void DeleteCommandExecuted(object Arg)
        {
            DeleteByDialog();
        }

        #endregion//CommandProperties

        /// <summary>
        /// Deletion is not carried out here. After a Yes answer, a "DeleteSelectedEntwicklung"
        /// message is sent, and whichever view model listens for it performs the delete.
        /// </summary>
        private void DeleteByDialog()
        {
            if (Msg.Show("Löschen bestätigen", "Löschen bestätigen", "Soll der aktuell gewählte Entwicklungsstand wirklich gelöscht werden?", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
            {
                Messenger.Send<ViewOperationMessage>(new ViewOperationMessage("DeleteSelectedEntwicklung"));
            }
        }

        /// <summary>
        /// Anhand der Eigenschaften NavigationTarget und NavigationTargetParameter wird eine View geladen
        ///  und im ContentControl der Seite angezeigt.
        /// /// </summary>
        internal void EvaluateSelectedMenuItem(bool IsLoadingData)
        {
            // The selection logic is queued at Input priority on the current dispatcher. It
            // therefore runs after the work that is already pending, not inside LoadData.
            Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() =>
            {
                if (LastSelectedMenuitem != null)
                {
                    // The reload check runs before the reselect, because
                    // SelectLastSelectedMenuItem overwrites HamburgerMenuSelectedItem, which is
                    // the value the comparison reads.
                    bool HasToReload = HasToReloadData();

                    SelectLastSelectedMenuItem();

                    if (HasToReload)
                    {
                        ReloadCurrentView();
                    }
                }
                else
                {
                    SelectFirstMenuItem();
                }
            }), DispatcherPriority.Input);
        }

        private void SelectFirstMenuItem()
        {
            // First() throws if the menu has no items, for example after Clear.
            HamburgerMenuSelectedItem = HamburgerMenuItems.First();
        }

        private void SelectLastSelectedMenuItem()
        {
            // Matches by NavigationTarget type rather than by reference, so the remembered entry
            // is still found in a rebuilt item list. If no entry matches, FirstOrDefault leaves
            // the selection null.
            HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().Where(d => d.NavigationTarget == ((NavigationItem)LastSelectedMenuitem).NavigationTarget).FirstOrDefault();
        }

        private bool HasToReloadData()
        {
            //Es muss dasselbe Menüitem sein. Ansonsten muss nicht Daten gelanden werden
            //und ein Reload der Daten und somit ein Springen in der DataGrid
            return HamburgerMenuSelectedItem != null && ((NavigationItem)LastSelectedMenuitem).NavigationTarget == ((NavigationItem)HamburgerMenuSelectedItem).NavigationTarget;
        }

        private void ReloadCurrentView()
        {
            // Only view models that derive from NavigationAwareDataViewModelBase can be reloaded.
            // They receive a null load message.
            if (NavigationService.Current != null && NavigationService.Current is Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase navigationAwareViewModel)
            {
                navigationAwareViewModel.LoadData(null);
            }
        }

        #region SetMenuItems

        public System.Collections.ObjectModel.ObservableCollection<IHamburgerMenuItem> HamburgerMenuItems { get; private set; }
        public System.Collections.ObjectModel.ReadOnlyCollection<IHamburgerMenuBottomBarItem> HamburgerMenuBottomBarItems { get; private set; }

        public object HamburgerMenuSelectedItem
        {
            get => GetValue<object>();
            set
            {
                // The wait cursor is set before the selection changes. Its reset is queued at
                // Background priority, which runs after the pending higher-priority work caused by
                // the switch.
                System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
                SetValue(value, ViewChanged);
                Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { System.Windows.Input.Mouse.OverrideCursor = null; }), DispatcherPriority.Background);
            }
        }

        private void ViewChanged()
        {
            if (HamburgerMenuSelectedItem != null)
            {
                LastSelectedMenuitem = HamburgerMenuSelectedItem;
            }
        }

        /// <summary>
        /// Each entry passes this view model as its navigation parameter, so that the opened view
        /// can reach the page. The list order makes "Bildungsangebot" the default that
        /// SelectFirstMenuItem picks.
        /// </summary>
        public IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            return new List<IHamburgerMenuItem>
            {
                new NavigationItem("Bildungsangebot")
                {
                    NavigationTarget=typeof(KursnetBildungsangebotView),
                    NavigationTargetParameter=this,
                    Glyph="contract",
                    ToolTipText="Zum Bildungsangebot"
                },
                new SeparatorItem(),

                new NavigationItem("Übertragungsprotokoll")
                {
                    NavigationTarget=typeof(KursnetProtocolView),
                    NavigationTargetParameter=this,
                    Glyph="task-list",
                    ToolTipText="Zum Übertragungsprotokoll"
                },
                new NavigationItem("Konten")
                {
                    NavigationTarget=typeof(KursnetAccountsView),
                    NavigationTargetParameter=this,
                    Glyph="mail-account-secure-filled",
                    ToolTipText="Zu den Konten"
                },
        };
        }

        /// <summary>
        /// The bottom bar is deliberately empty and is wrapped read-only by the constructor.
        /// </summary>
        public IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {
            return new List<IHamburgerMenuBottomBarItem>()
            {
            };
        }


        #endregion//SetMenuItems

        protected override bool ChangeTrackingEnabled => false;
    }
}
