/*
 * Hosts the application's themed main window: it creates relay commands for hiding and restoring,
 * edge docking, dragging and a string-keyed context menu, and places itself at the bottom right of
 * the work area. Every context menu entry goes through one CanExecute/Execute pair, and the toggle
 * command reuses it. The topmost and docked settings are read when EdgeController is assigned and
 * written on Closing. Closed shuts the application down unless a client change or logoff set
 * SuppressShutdown first. On Loaded the view model starts initializing and the window icon gets
 * the context menu, which opens on left click or Left Alt.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Raldero.Components.Windows;
using Raldero.connect.QlIdClient.Desktop.Managers;
using Priletra.text.ExternalApi;
using Priletra.text.Managers;
using Priletra.text.Properties;
using Priletra.text.ViewModels;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using KeyEventArgs = System.Windows.Input.KeyEventArgs;
using ThemedWindow = Raldero.Components.Windows.ThemedWindow;
using Raldero.Components.Commands;
using Raldero.Components.Layout;
using Raldero.connect.QlIdClient.Desktop.Browser;

namespace Priletra.text
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : ThemedWindow
    {
        #region Internals
        /// <summary>
        /// If DataContext holds another type, this cast throws; if it is null, MainWindow_Loaded
        /// fails when it calls StartInitialization.
        /// </summary>
        private MainWindowViewModel ViewModel
        {
            get
            {
                return (MainWindowViewModel)this.DataContext;
            }
        }
        /// <summary>
        /// CHANGECLIENT and LOGOFF set this, so a window close during those operations does not
        /// shut down the application in MainWindow_Closed.
        /// </summary>
        private bool SuppressShutdown = false;
        /// <summary>
        /// Assigned in MainWindow_Loaded only when a ThemedWindowIcon and the resource are both
        /// found; otherwise it stays null and Left Alt does nothing.
        /// </summary>
        private IPopupControl WindowContextMenu;
        private ThemedWindowIcon WindowIcon;
        #endregion


        public MainWindow()
        {
            // The commands are created before InitializeComponent because these properties raise
            // no change notification, so XAML bindings must find them already set.
            this.ToggleMinimizedCommand = new RelayCommand(ToggleMinimizedCommandExecuted, ToggleMinimizedCommandCanExecute);

            this.DockEdgeCommand = new RelayCommand(DockEdgeCommandExecuted, DockEdgeCommandCanExecute);
            this.DragCommand = new RelayCommand(DragCommandExecuted, DragCommandCanExecute);
            this.ContextMenuActionCommand = new RelayCommand<string>(ContextMenuActionCommandExecuted, ContextMenuActionCommandCanExecute);

            this.InitializeComponent();
            // LoadedHandler removes itself from StateChanged after its first run in Normal state.
            this.StateChanged += LoadedHandler;
            this.Closing += MainWindow_Closing;
            this.Closed += MainWindow_Closed;

            //Show after initialization to have the window size ready for the positioning
            if (!((Application)Application.Current).StartedAsAutostart)
            {
                // Skipped on autostart. Otherwise RESTORE either shows the window or starts a
                // login, and the direct call below positions the window right away.
                this.ContextMenuActionCommand.Execute("RESTORE");
                LoadedHandler(null, null);
            }
        }

        /// <summary>
        /// Assigning the controller applies the stored settings at once. The MAXIMIZE and dock
        /// CanExecute checks read EdgeController.IsEdge, so the controller must be set before those
        /// commands are queried.
        /// </summary>
        public WinApiEdgeController EdgeController
        {
            get
            {
                return _EdgeController;
            }
            set
            {
                _EdgeController = value;
                LoadDefaultSettings();
            }
        }
        private WinApiEdgeController _EdgeController;

        private void LoadDefaultSettings()
        {
            Topmost = Convert.ToBoolean(Settings.Default.QTisTopmost);

            if (Settings.Default.QTisDocked)
            {
                EdgeController.DockWindowNearest();
            }

            // PreventSaveSettings is cleared only after the stored topmost and dock values have
            // been applied.
            Settings.Default.PreventSaveSettings = false;
        }
        private void SaveDefaultSettings()
        {
            // Only copies the values into Settings.Default; nothing here persists them.
            Settings.Default.QTisDocked = EdgeController.IsEdge;
            Settings.Default.QTisTopmost = Topmost;
        }
        protected override void OnStateChanged(EventArgs e)
        {
            base.OnStateChanged(e);
            // Several CanExecute results depend on WindowState (RESTORE, MAXIMIZE, drag), so bound
            // controls are told to query their command state again.
            CommandManager.InvalidateRequerySuggested();
        }

        #region ContextMenu Command
        public RelayCommand<string> ContextMenuActionCommand { get; }
        /// <summary>
        /// A null or unrecognized parameter disables the entry.
        /// </summary>
        private bool ContextMenuActionCommandCanExecute(string Parameter)
        {
            if (Parameter != null)
            {
                switch (Parameter)
                {
                    case "OPENINQUALLILIFE":
                        return IdentityManager.User != null;

                    case "CHANGECLIENT":
                        return OperationManager.Instance.IdClient != null && !OperationManager.Instance.IdClient.IsExternalLogin;

                    case "CHANGEDATABASE":
                        return true;

                    case "LOGOFF":
                        return IdentityManager.User != null;

                    case "ISNOTEDGE":
                        return DockEdgeCommand.CanExecute("IsNotEdge");

                    case "ISEDGE":
                        return DockEdgeCommand.CanExecute("IsEdge");

                    case "RESTORE":
                        // && binds tighter than ||. The entry is enabled when the window is
                        // hidden, or when it is maximized and resizable. A visible window in
                        // Normal state gives false.
                        return !IsVisible || GetIsMaximized(this) && (ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip);

                    case "MINIMIZE":
                        return this.IsVisible;

                    case "MAXIMIZE":
                        // Maximizing is offered only to a visible, resizable window that is not
                        // yet maximized and not docked to an edge.
                        return (IsVisible && !GetIsMaximized(this) && !EdgeController.IsEdge && (ResizeMode == ResizeMode.CanResize || ResizeMode == ResizeMode.CanResizeWithGrip));

                    case "HELP":
                        return true;

                    case "CLOSE":
                        return true;

                    default:
                        break;
                }
            }
            return false;
        }
        /// <summary>
        /// A parameter without a case here does nothing.
        /// </summary>
        private void ContextMenuActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "OPENINQUALLILIFE":
                    OperationManager.Instance.OpenTextbausteinverwaltung();
                    break;

                case "CHANGECLIENT":
                    // Set before ChangeClient so that a close of this window during the switch
                    // does not end the application.
                    SuppressShutdown = true;
                    OperationManager.Instance.ChangeClient();
                    break;

                case "ISNOTEDGE":
                    this.DockEdgeCommand.Execute("IsNotEdge");
                    break;

                case "ISEDGE":
                    this.DockEdgeCommand.Execute("IsEdge");
                    break;

                case "RESTORE":

                    // If a user is logged in, the window is shown. If there is no user and no
                    // login window, a new login starts instead. If a login window already exists,
                    // the window is shown anyway.
                    if (IdentityManager.User != null)
                    {
                        RestoreWindow();
                    }
                    else
                    {
                        if (IdentityManager.Instance.LoginWindow == null)
                        {
                            ((Application)Application.Current).StartNewLogin(true);
                        }
                        else
                        {
                            RestoreWindow();
                        }
                    }
                    break;

                case "MINIMIZE":
                    // "Minimize" hides the window rather than setting Minimized, which is why
                    // RestoreWindow sets Visibility again.
                    this.Hide();
                    break;

                case "MAXIMIZE":
                    this.WindowState = WindowState.Maximized;
                    break;

                case "HELP":
                    ProcessStartInfo startInfo = new ProcessStartInfo("https://hilfe.vendor.example/Content/Organisation/Text.htm")
                    {
                        UseShellExecute = true
                    };
                    Process.Start(startInfo);
                    break;

                // Closing the main window raises Closing, which writes the settings, and then
                // Closed, which shuts down unless suppressed.
                case "CLOSE":
                    ((Window)Application.Current.MainWindow).Close();
                    break;

                case "LOGOFF":
                    // Both flags are set before Logout runs, so a window close it triggers finds
                    // them already in place.
                    IdentityBrowserInvoker.IsFirstInitialization = true;
                    SuppressShutdown = true;
                    OperationManager.Instance.Logout(true);
                    break;


            }
        }

        private void RestoreWindow()
        {
            // The window is made visible first, so the state change and Activate act on a shown
            // window.
            if (!this.IsVisible) this.Visibility = Visibility.Visible;
            this.WindowState = WindowState.Normal;
            this.Activate();
        }

        public RelayCommand ToggleMinimizedCommand { get; set; }
        public RelayCommand DockEdgeCommand { get; set; }
        public RelayCommand DragCommand { get; set; }

        /// <summary>
        /// A visible window is hidden. A hidden one takes the RESTORE path, which may start a
        /// login.
        /// </summary>
        private void ToggleMinimizedCommandExecuted(object param)
        {
            if (ContextMenuActionCommand.CanExecute("MINIMIZE"))
            {
                ContextMenuActionCommand.Execute("MINIMIZE");
            }
            else
            {
                ContextMenuActionCommand.Execute("RESTORE");
            }
        }
        private bool ToggleMinimizedCommandCanExecute(object param)
        {
            return true;
        }

        private void DockEdgeCommandExecuted(object param)
        {
            // Any parameter other than the string "TopMost" docks to the nearest edge, including
            // null, "IsEdge" and "IsNotEdge".
            if (!(param is string s && s.Equals("TopMost")))
                EdgeController.DockWindowNearest();
        }
        private bool DockEdgeCommandCanExecute(object param)
        {
            // Other strings and non-string parameters fall through to the general rule: visible
            // and not maximized.
            if (param is string)
            {
                if (((string)param).Equals("IsEdge")) return EdgeController.IsEdge && IsVisible;
                if (((string)param).Equals("IsNotEdge")) return !EdgeController.IsEdge && IsVisible && !GetIsMaximized(this);
                if (((string)param).Equals("TopMost")) return !EdgeController.IsEdge && IsVisible;
            }
            return IsVisible && !GetIsMaximized(this);
        }

        private bool GetIsMaximized(Window Window)
        {
            return Window.WindowState == WindowState.Maximized;
        }

        /// <summary>
        /// Dragging is allowed only in Normal state, so a maximized window cannot be moved with
        /// DragMove.
        /// </summary>
        private bool DragCommandCanExecute(object obj)
        {
            return this.WindowState == WindowState.Normal;
        }
        private void DragCommandExecuted(object obj)
        {
            this.DragMove();
        }
        #endregion

        /// <summary>
        /// Runs only in Normal state. It fixes the width at 300 and aligns the window to the bottom
        /// right of the work area. For example, with a work area right edge of 1920, a bottom of
        /// 1040 and a Height of 400, it gives Left 1620 and Top 640. In any other state it returns
        /// while still subscribed, so a later StateChanged tries again.
        /// </summary>
        void LoadedHandler(object sender, EventArgs e)
        {
            if (this.WindowState != WindowState.Normal) return;

            Rect ScreenSize = SystemParameters.WorkArea;
            this.Width = 300;
            this.Left = ScreenSize.Right - this.Width;
            this.Top = ScreenSize.Bottom - this.Height;

            this.StateChanged -= LoadedHandler;
        }

        #region Logic
        public void OnWindowKeyDown(object sender, KeyEventArgs e)
        {
            // Auto-repeat events are ignored, so holding Alt does not flip the menu open and
            // closed.
            if (e.IsRepeat)
            {
                return;
            }
            // WPF reports Alt presses with Key set to System and the actual key in SystemKey.
            if (e.SystemKey == Key.LeftAlt)
            {
                if (WindowContextMenu is PopupMenu)
                {
                    PopupMenu menu = ((PopupMenu)WindowContextMenu);
                    if (menu.IsOpen)
                    {
                        menu.IsOpen = false;
                        e.Handled = true;
                    }
                    else
                    {
                        // Keyboard opening places the menu relative to the window content and
                        // moves focus into it so it can be navigated by keys.
                        menu.Placement = System.Windows.Controls.Primitives.PlacementMode.Relative;
                        menu.PlacementTarget = (UIElement)this.Content;
                        menu.IsOpen = true;
                        Keyboard.Focus(menu);
                    }
                }
            }
        }

        public void MainWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialization is started before the icon lookup, so it runs even when no icon or
            // menu is found.
            ViewModel.StartInitialization();

            WindowIcon = VisualHelper.FindFirstVisualChild<ThemedWindowIcon>(this);

            if (WindowIcon != null)
            {
                WindowContextMenu = (IPopupControl)this.FindResource("WindowContextMenu");

                // The menu's DataContext is this window, so its items bind to the commands
                // declared here and not to the view model.
                if (WindowContextMenu != null)
                {
                    ((PopupMenu)WindowContextMenu).DataContext = this;
                    BarManager.SetDXContextMenu(WindowIcon, WindowContextMenu);

                    // The handled press keeps the icon from acting on it, and the release opens
                    // the menu.
                    WindowIcon.PreviewMouseLeftButtonDown += Window_PreviewMouseLeftButtonDown;
                    WindowIcon.PreviewMouseLeftButtonUp += Window_PreviewMouseLeftButtonUp;
                }
            }
        }
        public void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Settings are captured on Closing, while EdgeController and Topmost still reflect the
            // open window.
            SaveDefaultSettings();
        }
        public void MainWindow_Closed(object sender, EventArgs e)
        {
            // Without suppression, closing this window ends the whole application.
            if (SuppressShutdown == false) Application.Current.Shutdown();
        }

        private void Window_PreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            WindowContextMenu.ShowPopup(WindowIcon);
            e.Handled = true;
        }
        private void Window_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
        }
        #endregion
    }
}
