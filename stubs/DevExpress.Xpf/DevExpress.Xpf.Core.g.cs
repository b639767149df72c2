// Stand-in for DevExpress.Xpf (DevExpress.Xpf.Core), not served here. Plain and compile-only: the types and members
// that the parts use; properties keep the value set and read it back, methods do nothing unless their comment says what they do.
#pragma warning disable CS0067, CS0414
namespace DevExpress.Xpf.Core
{
    public partial class Badge : System.Windows.Controls.ContentControl
    {
        public Badge() { }
        public int AnimationDuration { get; set; }
        public global::DevExpress.Xpf.Core.BadgeKind BadgeKind { get; set; }
        public global::DevExpress.Xpf.Core.BadgeShape? BadgeShape { get; set; }
        public new System.Windows.Thickness? BorderThickness { get; set; }
        public new System.Windows.Thickness? Padding { get; set; }
        public object CornerRadius { get; set; }
        public object HorizontalAnchor { get; set; }
        public static void SetBadge(object p0, global::DevExpress.Xpf.Core.Badge p1) { }
        public object VerticalAnchor { get; set; }
    }
    public enum BadgeShape {  }
    public partial class CompleteRecordDragDropEventArgs : System.Windows.RoutedEventArgs
    {
    }
    // A dialog with a title and a button per command: ShowDialogWindow shows the window's content above the buttons and answers
    // the command whose button closed it (null when it was closed otherwise). A button runs its command (one that takes
    // CancelEventArgs gets them and may cancel, to keep the dialog open); a command that allows closing then closes through
    // CloseCore, which a subclass may veto.
    public partial class DXDialogWindow : System.Windows.Window
    {
        private readonly System.Collections.Generic.List<global::DevExpress.Mvvm.UICommand> commands = new();
        private global::DevExpress.Mvvm.UICommand result;
        public DXDialogWindow(string p0) { Title = p0; }
        public DXDialogWindow(string p0, object p1) : this(p0)
        {
            if (p1 is System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> list)
                commands.AddRange(list);
        }
        public DXDialogWindow(string p0, object p1, object p2, object p3) : this(p0)
        {
            if (p1 is System.Windows.MessageBoxButton buttons)
            {
                var answers = buttons switch
                {
                    System.Windows.MessageBoxButton.OKCancel => new[] { System.Windows.MessageBoxResult.OK, System.Windows.MessageBoxResult.Cancel },
                    System.Windows.MessageBoxButton.YesNo => new[] { System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxResult.No },
                    System.Windows.MessageBoxButton.YesNoCancel => new[] { System.Windows.MessageBoxResult.Yes, System.Windows.MessageBoxResult.No, System.Windows.MessageBoxResult.Cancel },
                    _ => new[] { System.Windows.MessageBoxResult.OK }
                };
                foreach (var answer in answers)
                    commands.Add(new global::DevExpress.Mvvm.UICommand(answer, answer.ToString(), null, Equals(p2 ?? answers[0], answer), Equals(p3 ?? answers[^1], answer)));
            }
        }
        public DXDialogWindow() { }
        public dynamic DarkEffectHelper { get; set; }
        public global::DevExpress.Mvvm.UICommand ShowDialogWindow()
        {
            var buttons = new System.Windows.Controls.StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal, HorizontalAlignment = System.Windows.HorizontalAlignment.Right };
            foreach (var command in commands)
            {
                var button = new System.Windows.Controls.Button { Content = command.Caption, IsDefault = command.IsDefault, IsCancel = command.IsCancel, MinWidth = 75 };
                button.Command = new global::DevExpress.Mvvm.DelegateCommand(() =>
                {
                    var args = Arguments(command);
                    command.Command?.Execute(args);
                    if (args?.Cancel != true && command.AllowCloseWindow && IsVisible)
                        CloseCore(command);
                }, () => command.Command?.CanExecute(Arguments(command)) ?? true);
                buttons.Children.Add(button);
            }
            object content = Content;
            var template = ContentTemplate;
            Content = null;
            ContentTemplate = null;
            var panel = new System.Windows.Controls.DockPanel();
            System.Windows.Controls.DockPanel.SetDock(buttons, System.Windows.Controls.Dock.Bottom);
            panel.Children.Add(buttons);
            panel.Children.Add(new System.Windows.Controls.ContentPresenter { Content = content, ContentTemplate = template });
            Content = panel;
            result = null;
            ShowDialog();
            return result;
        }
        protected virtual void CloseCore(global::DevExpress.Mvvm.UICommand Command)
        {
            result = Command;
            Close();
        }
        static System.ComponentModel.CancelEventArgs Arguments(global::DevExpress.Mvvm.UICommand command) =>
            command.Command is global::DevExpress.Mvvm.CommandBase<System.ComponentModel.CancelEventArgs> ? new() : null;
    }
    public partial class DXGridDataController
    {
        public static bool DisableThreadingProblemsDetection { get; set; }
    }
    public partial class DXMessageBox
    {
    }
    public partial class DXTabControl : System.Windows.Controls.Primitives.Selector
    {
        public void InsertTabItem(global::DevExpress.Xpf.Core.DXTabItem p0, int p1) { }
        public void RemoveTabItem(global::DevExpress.Xpf.Core.DXTabItem p0) { }
    }
    public partial class DXTabItem : System.Windows.Controls.HeaderedContentControl
    {
        public DXTabItem() { }
    }
    // Shows a view model's dialog: the view the caller names (documentType), else ViewTemplate's, else the view named after the
    // view model (PrintDefinitionsViewModel: PrintDefinitionsView), found as FrameNavigationService finds views, with the view
    // model as its DataContext (parameter and parent view model handed on where it takes them), in a DXDialogWindow with a
    // button per command, DialogStyle and DialogWindowStartupLocation applied, owned by the window of the element holding the
    // service. While it shows, the view model reaches it as its ICurrentDialogService. Answers the command whose button (or
    // Close) closed it, the cancel command when it was closed otherwise.
    public partial class DialogService : global::DevExpress.Mvvm.UI.ServiceBase, global::DevExpress.Mvvm.IDialogService
    {
        public global::DevExpress.Mvvm.UICommand ShowDialog(global::System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel)
        {
            string name = viewModel?.GetType().Name;
            string viewName = documentType ?? (ViewTemplate == null && name?.EndsWith("ViewModel") == true ? name[..^5] : null);
            var viewType = viewName == null ? null : global::DevExpress.Xpf.WindowsUI.FrameNavigationService.FindView(viewName, viewModel ?? parentViewModel ?? AssociatedObject?.DataContext);
            object view = viewType != null ? global::System.Activator.CreateInstance(viewType) : ViewTemplate?.LoadContent();
            if (viewModel != null && view is System.Windows.FrameworkElement element)
                element.DataContext = viewModel;
            object model = viewModel ?? (view as System.Windows.FrameworkElement)?.DataContext;
            if (parentViewModel != null && model is global::DevExpress.Mvvm.ISupportParentViewModel child)
                child.ParentViewModel = parentViewModel;
            if (parameter != null && model is global::DevExpress.Mvvm.ISupportParameter target)
                target.Parameter = parameter;
            var window = new CurrentDialog(title, dialogCommands) { Content = view ?? viewModel, WindowStartupLocation = DialogWindowStartupLocation };
            if (DialogStyle != null)
                window.Style = DialogStyle;
            if (AssociatedObject != null)
                window.Owner = System.Windows.Window.GetWindow(AssociatedObject);
            var services = (model as global::DevExpress.Mvvm.ISupportServices)?.ServiceContainer;
            services?.RegisterService(window);
            try { return window.Show(); }
            finally { services?.UnregisterService(window); }
        }
        public System.Windows.DataTemplate ViewTemplate { get; set; }

        // the dialog window as its view model's ICurrentDialogService: Close answers the given command, the command of the given
        // result (or one carrying it) or none
        sealed class CurrentDialog : DXDialogWindow, global::DevExpress.Mvvm.ICurrentDialogService
        {
            bool answered;
            public CurrentDialog(string title, global::System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> commands) : this(title, commands?.ToArray() ?? []) { }
            CurrentDialog(string title, global::DevExpress.Mvvm.UICommand[] commands) : base(title, commands) { UICommands = commands; }
            public global::System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> UICommands { get; }
            protected override void CloseCore(global::DevExpress.Mvvm.UICommand Command)
            {
                answered = true;
                base.CloseCore(Command);
            }
            void global::DevExpress.Mvvm.ICurrentDialogService.Close() => CloseCore(null);
            public void Close(global::DevExpress.Mvvm.UICommand command) => CloseCore(command);
            public void Close(global::DevExpress.Mvvm.MessageResult result) =>
                CloseCore(UICommands.FirstOrDefault(c => Equals(c.Id, result)) ?? new global::DevExpress.Mvvm.UICommand { Id = result });
            public global::DevExpress.Mvvm.UICommand Show()
            {
                var command = ShowDialogWindow();
                return answered ? command : UICommands.FirstOrDefault(c => c.IsCancel);
            }
        }
    }
    public partial class DragRecordOverEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic Data { get; set; }
        public object DropPosition { get; set; }
        public object Effects { get; set; }
        public dynamic GetRecordType() {  return default; }
        public bool IsFromOutside { get; set; }
        public dynamic TargetRecord { get; set; }
    }
    public partial class DropDownButton : SimpleButton
    {
        public dynamic ActualPopup { get; set; }
        protected virtual void OnIsPopupOpenChanged(bool oldValue, bool newValue) { }
        protected virtual void OnActualPopupChanged(global::DevExpress.Xpf.Bars.BarPopupBase oldValue) { }
    }
    public partial class DropPosition
    {
        public static object Append { get; set; }
        public static object Before { get; set; }
        public static object Inside { get; set; }
    }
    public partial class DropRecordEventArgs : System.Windows.RoutedEventArgs
    {
        public dynamic Data { get; set; }
        public bool IsFromOutside { get; set; }
        public dynamic TargetRecord { get; set; }
        public dynamic TargetRowHandle { get; set; }
    }
    public partial class HeaderItemControl : System.Windows.Controls.Control
    {
    }
    public partial class HierarchyEntry
    {
    }
    public partial interface IExpandableChild
    {
    }
    public partial interface ISelectable
    {
    }
    public static partial class LightweightThemeManager
    {
        public static dynamic ActualApplicationThemeName { get; set; }
        public static dynamic GetTheme(string p0) {  return default; }
    }
    public partial class Locker
    {
        public Locker() { }
        public void Lock() { }
        public void Unlock() { }
    }
    public partial class RecordDragDropData
    {
        public object[] Records { get; set; }
    }
    public static partial class ScrollBarExtensions
    {
        public static void SetScrollBarMode(object p0, global::DevExpress.Xpf.Core.ScrollBarMode p1) { }
    }
    public enum ScrollBarMode { Standard, TouchOverlap }
    public partial class SimpleButton : System.Windows.Controls.Button
    {
    }
    public partial class SplashScreenManager
    {
        public static dynamic ActiveSplashScreens { get; set; }
        public static void CloseAll() { }
        public void Show(object p0, object p1, bool p2, object p3, int p4) { }
        public dynamic ViewModel { get; set; }
    }
    public partial class StartRecordDragEventArgs : System.EventArgs
    {
        public bool AllowDrag { get; set; }
        public object AllowedEffects { get; set; }
        public bool Handled { get; set; }
        public dynamic Records { get; set; }
    }
    public partial class SuperTip
    {
        public SuperTip() { }
        public dynamic Items { get; set; }
    }
    public partial class SuperTipHeaderItem : SuperTipItem
    {
        public SuperTipHeaderItem() { }
    }
    public partial class SuperTipItem
    {
        public SuperTipItem() { }
        public string Content { get; set; }
    }
    public partial class SuperTipItemSeparator : SuperTipItem
    {
        public SuperTipItemSeparator() { }
    }
    public partial class ThemedWindow : System.Windows.Window
    {
        public ThemedWindow() { }
        public System.Collections.IEnumerable ActualDialogButtons { get; set; }
        public ControlBoxButtons ControlBoxButtonSet { get; set; } = ControlBoxButtons.Default;
        public global::DevExpress.Mvvm.UICommand DialogButtonCommandResult { get; set; }
        public System.Windows.MessageBoxResult DialogButtonResult { get; set; }
        public System.Windows.Controls.StyleSelector HeaderItemContainerStyleSelector { get; set; }
        public object HeaderItemsSource { get; set; }
        public bool IsDialog { get; set; }
        public WindowKind WindowKind { get; set; }
        public bool ShowStatusPanel { get; set; }
        public void CloseDialog(global::DevExpress.Mvvm.UICommand command) { DialogButtonCommandResult = command; Close(); }
        /// <summary>Shows the window modally with the given dialog buttons; returns the command chosen.</summary>
        public global::DevExpress.Mvvm.UICommand ShowDialog(System.Collections.Generic.IEnumerable<global::DevExpress.Mvvm.UICommand> commands)
        {
            IsDialog = true;
            ActualDialogButtons = commands;
            ShowDialog();
            return DialogButtonCommandResult;
        }
    }
    public enum WindowKind { Normal, ToolWindow }
    [System.Flags]
    public enum ControlBoxButtons { None = 0, Close = 1, Minimize = 2, Maximize = 4, Default = Close | Minimize | Maximize }
    public partial class ThemedWindowDialogButton : System.Windows.Controls.Button
    {
        public ThemedWindowDialogButton() { }
    }
    public partial class ThemedWindowDialogButtonsControl : System.Windows.Controls.ItemsControl
    {
    }
    public partial class ValueChangedEventArgs<T> : System.EventArgs
    {
    }
    public delegate void ValueChangedEventHandler<T>(object sender, ValueChangedEventArgs<T> e);
    public partial class WorkspaceManager
    {
        public static dynamic GetWorkspaceManager(global::DevExpress.Xpf.Docking.DockLayoutManager p0) {  return default; }
        public static object GetWorkspaceManager(object p0) {  return default; }
    }
}
