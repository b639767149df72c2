/*
 * Shows the journal entries of the currently open person in a docking pane, driven by the view
 * model found in the control's resources. On the first Loaded event it subscribes to the global
 * person operations (opened, closed, active registration changed) and to the navigator's frame
 * changes. It also subscribes to the pane's dock manager events once that manager exists. Opening
 * a person, changing its registration or changing frame hands the person to the view model.
 * Closing clears it again. IsActive follows loading, unloading, dock activation and hiding.
 */
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Panels
{
    public partial class DokuPaneContent : UserControl
    {
        /// <summary>
        /// Comes from the XAML resource "ViewModel". Its Parent is set back to this control, so
        /// InitializeEvents reaches the pane through ViewModel.Parent.Pane.
        /// </summary>
        private readonly DokuPaneViewModel ViewModel;
        /// <summary>
        /// Kept apart from EventsInitialized because the dock manager may not exist yet on the
        /// first Loaded. The dock hook is then retried on each later Loaded until it succeeds.
        /// </summary>
        private bool DockEventsInitialized = false;
        /// <summary>
        /// Loaded can fire more than once, so without this flag every reload would add another
        /// subscription and run each handler repeatedly.
        /// </summary>
        private bool EventsInitialized = false;

        public LayoutPanel Pane { get; set; }

        public DokuPaneContent()
        {
            InitializeComponent();
            IsVisibleChanged += DokuPaneContent_IsVisibleChanged;
            Loaded += DokuPaneContent_Loaded;
            Unloaded += DokuPaneContent_Unloaded;

            ViewModel = (DokuPaneViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;

            // Must be set before Loaded, because the dock subscription in InitializeEvents depends
            // on this pane.
            Pane = MainModule.GetMainWindow().DokuPane;
        }

        private void InitializeEvents()
        {
            if (!EventsInitialized)
            {
                MainModule.TeilnehmerOperations.Opened += TnOpened;
                MainModule.TeilnehmerOperations.Closed += TnClosed;
                MainModule.TeilnehmerOperations.ActiveRegistrationChanged += TNActiveRegistrationChanged;

                Priletra.Navigator.PageManager.CurrentFrameChanged += FrameChanged;

                EventsInitialized = true;
            }
            // Hooks only when the pane already belongs to a dock layout manager; otherwise the
            // flag stays false and the next Loaded tries again.
            if (!DockEventsInitialized && ViewModel?.Parent?.Pane != null && ViewModel.Parent.Pane.GetDockLayoutManager() != null)
            {
                ((DevExpress.Xpf.Docking.DockLayoutManager)ViewModel.Parent.Pane.GetDockLayoutManager()).DockItemActivated += PaneActivated;
                ((DevExpress.Xpf.Docking.DockLayoutManager)ViewModel.Parent.Pane.GetDockLayoutManager()).DockItemHidden += PaneHidden;
                DockEventsInitialized = true;
            }
        }

        private void PaneHidden(object sender, ItemEventArgs e)
        {
            ViewModel.IsActive = false;
        }

        private void PaneActivated(object sender, DockItemActivatedEventArgs ea)
        {
            ViewModel.IsActive = true;
        }

        public void Refresh()
        {
            ViewModel.RefreshData();
        }

        private void TNActiveRegistrationChanged(object sender, PersonOperations.ActiveRegistrationChangedEventArgs e)
        {
            ActivateTn(e.Tn);
        }

        private void FrameChanged(object sender, EventArgs e)
        {
            // Without an active person, a frame change leaves the pane as it is.
            if (MainModule.TeilnehmerOperations.HasActive)
            {
                ActivateTn(MainModule.TeilnehmerOperations.GetActive());
            }
        }

        private void TnOpened(object sender, PersonOperations.OpenedEventArgs e)
        {
            ActivateTn(e.Tn);
        }

        /// <summary>
        /// Visibility switches even when the person has no active registration. In that case the
        /// view model keeps its previous Tn, so the old entries stay shown.
        /// </summary>
        private void ActivateTn(AutoLoadPerson Tn)
        {
            ViewModel.NoTnVisibility = Visibility.Collapsed;
            ViewModel.EntriesVisibility = Visibility.Visible;
            if (Tn.ActiveRegistration is not null)
            {
                ViewModel.Tn = Tn;
            }
        }

        /// <summary>
        /// Undoes ActivateTn: drops the person, empties the entry list and shows the placeholder
        /// again.
        /// </summary>
        private void TnClosed(object sender, PersonOperations.ClosedEventArgs e)
        {
            ViewModel.Tn = null;
            ViewModel.Entries.Clear();
            ViewModel.NoTnVisibility = Visibility.Visible;
            ViewModel.EntriesVisibility = Visibility.Collapsed;
        }

        private void DokuPaneContent_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        private void DokuPaneContent_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeEvents();
            // Also set by PaneActivated; PaneHidden and Unloaded set it back to false.
            ViewModel.IsActive = true;
        }

        private void DokuPaneContent_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.IsActive = false;
        }
    }
}
