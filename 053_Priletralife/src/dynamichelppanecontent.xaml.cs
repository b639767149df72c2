/*
 * Hosts the dynamic help pane and keeps its view model in step with navigation and with the
 * docking state of the pane. The view model comes from the XAML resources and receives this
 * control as Parent and a start URL. On load the control subscribes once to page and frame changes
 * and to the dock manager's activate, hide and expand events. It then marks the view model active
 * and queues navigation to the current page. Unloading only marks it inactive; the subscriptions
 * stay.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Docking.Base;
using Priletra.life.Controls.Browser;
using Priletra.Navigator;
using static Priletra.Navigator.PageFrame;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für DynamicHelpPaneContent.xaml
    /// </summary>
    public partial class DynamicHelpPaneContent : System.Windows.Controls.UserControl
    {
        internal readonly DynamicHelpPaneContentViewModel ViewModel;
        internal LayoutPanel Pane;

        public DynamicHelpPaneContent()
        {
            InitializeComponent();
            Loaded += DokuPaneContent_Loaded;
            Unloaded += DokuPaneContent_Unloaded;
            ViewModel = (DynamicHelpPaneContentViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;
            ViewModel.CurrentUrl = "https://help.example/dh17";
            // InitializeEvents uses this pane, through ViewModel.Parent, to find the dock layout
            // manager.
            Pane = ((MainWindow)Application.Current.MainWindow).HelpPane;
        }

        /// <summary>
        /// Keeps the subscriptions from being added a second time when the control is loaded again
        /// after an unload.
        /// </summary>
        private bool EventsInitialized;
        private void InitializeEvents()
        {
            if (!EventsInitialized)
            {
                PageManager.CurrentFrameChanged += FrameChanged;
                PageManager.CurrentPageChanged += PageChanged;
                LayoutItemsHelper.GetDockLayoutManager(ViewModel.Parent.Pane).DockItemActivated += PaneActivated;
                LayoutItemsHelper.GetDockLayoutManager(ViewModel.Parent.Pane).DockItemHidden += PaneHidden;
                LayoutItemsHelper.GetDockLayoutManager(ViewModel.Parent.Pane).DockItemExpanded += PaneExpanded;
                EventsInitialized = true;
            }
        }

        private void PaneExpanded(object sender, DockItemExpandedEventArgs e)
        {
            ViewModel.PaneExpanded();
        }

        private void PaneActivated(object sender, DockItemActivatedEventArgs ea)
        {
            ViewModel.IsActive = true;
        }

        private void PaneHidden(object sender, ItemEventArgs e)
        {
            ViewModel.IsActive = false;
        }

        private void PageChanged(object Sender, PageManager.PageChangedEventArgs E)
        {
            ViewModel.Navigate(E.Page);
        }

        private void FrameChanged(object sender, EventArgs e)
        {
            ViewModel.Navigate(PageFrame.Manager.CurrentFrame.CurrentPage);
        }

        private void DokuPaneContent_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeEvents();
            ViewModel.IsActive = true;

            if (PageFrame.Manager.CurrentFrame?.CurrentPage != null)
            {
                // Deferred through the dispatcher so that it runs after the Loaded handler
                // returns. It passes true, which the handlers for page and frame changes do not.
                Dispatcher.BeginInvoke(() =>
                {
                    ViewModel.Navigate(PageFrame.Manager.CurrentFrame.CurrentPage, true);
                });
            }
        }

        private void DokuPaneContent_Unloaded(object sender, RoutedEventArgs e)
        {
            ViewModel.IsActive = false;
        }
    }


}
