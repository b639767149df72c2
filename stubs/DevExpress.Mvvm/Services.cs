// Stand-in for DevExpress.Mvvm (services), not served here: the service contracts that view models
// ask their ServiceContainer for, with the extension methods the parts call. Plain contracts; the
// UI services that implement them are not part of the stand-in.
using System.Windows;

namespace DevExpress.Mvvm
{
    public enum MessageButton { OK, OKCancel, YesNoCancel, YesNo }
    public enum MessageResult { None, OK, Cancel, Yes, No, Continue }
    public enum DialogButtonAlignment { Left, Center, Right }
    public enum MessageIcon { None, Error, Question, Warning, Information }

    public partial interface IMessageBoxService
    {
        MessageResult Show(string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult);
    }

    public static partial class MessageBoxServiceExtensions
    {
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText) =>
            service.Show(messageBoxText, string.Empty);
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption) =>
            service.Show(messageBoxText, caption, MessageBoxButton.OK);
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button) =>
            service.Show(messageBoxText, caption, button, MessageBoxImage.None);
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon) =>
            service.Show(messageBoxText, caption, button, icon, MessageBoxResult.None);
        public static MessageBoxResult Show(this IMessageBoxService service, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult) =>
            (MessageBoxResult)(int)ToResult(service.Show(messageBoxText, caption, (MessageButton)(int)button, ToIcon(icon), FromResult(defaultResult)));
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon, MessageResult defaultResult) =>
            service.Show(messageBoxText, caption, button, icon, defaultResult);
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button, MessageIcon icon) =>
            service.Show(messageBoxText, caption, button, icon, MessageResult.None);
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption, MessageButton button) =>
            service.Show(messageBoxText, caption, button, MessageIcon.None, MessageResult.None);
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText, string caption) =>
            service.Show(messageBoxText, caption, MessageButton.OK, MessageIcon.None, MessageResult.None);
        public static MessageResult ShowMessage(this IMessageBoxService service, string messageBoxText) =>
            service.Show(messageBoxText, string.Empty, MessageButton.OK, MessageIcon.None, MessageResult.None);

        static MessageBoxResult ToResult(MessageResult r) => r switch
        {
            MessageResult.OK => MessageBoxResult.OK,
            MessageResult.Cancel => MessageBoxResult.Cancel,
            MessageResult.Yes => MessageBoxResult.Yes,
            MessageResult.No => MessageBoxResult.No,
            _ => MessageBoxResult.None
        };
        static MessageResult FromResult(MessageBoxResult r) => r switch
        {
            MessageBoxResult.OK => MessageResult.OK,
            MessageBoxResult.Cancel => MessageResult.Cancel,
            MessageBoxResult.Yes => MessageResult.Yes,
            MessageBoxResult.No => MessageResult.No,
            _ => MessageResult.None
        };
        static MessageIcon ToIcon(MessageBoxImage i) => i switch
        {
            MessageBoxImage.Error => MessageIcon.Error,
            MessageBoxImage.Question => MessageIcon.Question,
            MessageBoxImage.Warning => MessageIcon.Warning,
            MessageBoxImage.Information => MessageIcon.Information,
            _ => MessageIcon.None
        };
    }

    public partial class UICommand : BindableBase
    {
        // a command closes its dialog unless it says otherwise (the dialogs that validate set AllowCloseWindow = false)
        public UICommand() { AllowCloseWindow = true; }
        public UICommand(object id, object caption, System.Windows.Input.ICommand command, bool isDefault, bool isCancel, object tag = null,
            bool allowCloseWindow = true, System.Windows.Controls.Dock placement = System.Windows.Controls.Dock.Right,
            DialogButtonAlignment alignment = DialogButtonAlignment.Right)
        {
            Id = id; Caption = caption; Command = command; IsDefault = isDefault; IsCancel = isCancel; Tag = tag;
            AllowCloseWindow = allowCloseWindow; Placement = placement; Alignment = alignment;
        }
        public bool AllowCloseWindow { get => GetValue<bool>(); set => SetValue(value); }
        public System.Windows.Controls.Dock Placement { get => GetValue<System.Windows.Controls.Dock>(); set => SetValue(value); }
        public DialogButtonAlignment Alignment { get => GetValue<DialogButtonAlignment>(); set => SetValue(value); }
        public object Id { get => GetValue<object>(); set => SetValue(value); }
        public object Caption { get => GetValue<object>(); set => SetValue(value); }
        public System.Windows.Input.ICommand Command { get => GetValue<System.Windows.Input.ICommand>(); set => SetValue(value); }
        public bool IsDefault { get => GetValue<bool>(); set => SetValue(value); }
        public bool IsCancel { get => GetValue<bool>(); set => SetValue(value); }
        public object Tag { get => GetValue<object>(); set => SetValue(value); }

        public static List<UICommand> GenerateFromMessageButton(MessageButton dialogButtons, IMessageButtonLocalizer buttonLocalizer, MessageResult? defaultButton = null, MessageResult? cancelButton = null)
        {
            MessageResult[] results = dialogButtons switch
            {
                MessageButton.OKCancel => new[] { MessageResult.OK, MessageResult.Cancel },
                MessageButton.YesNo => new[] { MessageResult.Yes, MessageResult.No },
                MessageButton.YesNoCancel => new[] { MessageResult.Yes, MessageResult.No, MessageResult.Cancel },
                _ => new[] { MessageResult.OK }
            };
            return results.Select(r => new UICommand(r, buttonLocalizer?.Localize(r) ?? r.ToString(), null,
                r == (defaultButton ?? results[0]), r == (cancelButton ?? results[^1]))).ToList();
        }
    }

    public partial interface IMessageButtonLocalizer
    {
        string Localize(MessageResult button);
    }

    public partial interface IDialogService
    {
        UICommand ShowDialog(IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel, object parameter, object parentViewModel);
    }

    public static partial class DialogServiceExtensions
    {
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, object viewModel) =>
            ShowDialog(service, dialogButtons, title, null, viewModel, null, null);
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object viewModel) =>
            ShowDialog(service, dialogButtons, title, documentType, viewModel, null, null);
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object parameter, object parentViewModel) =>
            ShowDialog(service, dialogButtons, title, documentType, null, parameter, parentViewModel);
        public static MessageResult ShowDialog(this IDialogService service, MessageButton dialogButtons, string title, string documentType, object viewModel, object parameter, object parentViewModel)
        {
            // This stub passes no localizer, so the buttons' captions are the MessageResult names,
            // such as OK or Yes. DevExpress takes those captions from a button localizer instead.
            UICommand result = service.ShowDialog(UICommand.GenerateFromMessageButton(dialogButtons, null), title, documentType, viewModel, parameter, parentViewModel);
            return result?.Id is MessageResult r ? r : MessageResult.None;
        }
        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, object viewModel) =>
            service.ShowDialog(dialogCommands, title, null, viewModel, null, null);
        public static UICommand ShowDialog(this IDialogService service, IEnumerable<UICommand> dialogCommands, string title, string documentType, object viewModel) =>
            service.ShowDialog(dialogCommands, title, documentType, viewModel, null, null);
        // The WPF button set and result, matched to MessageButton/MessageResult by name.
        public static MessageBoxResult ShowDialog(this IDialogService service, MessageBoxButton dialogButtons, string title, object viewModel)
        {
            MessageResult r = ShowDialog(service, Enum.Parse<MessageButton>(dialogButtons.ToString()), title, null, viewModel, null, null);
            return r == MessageResult.Continue ? MessageBoxResult.None : Enum.Parse<MessageBoxResult>(r.ToString());
        }
    }

    public partial interface INavigationService
    {
        void Navigate(string viewType, object viewModel, object param, object parentViewModel, bool saveToJournal);
        void GoBack(object param);
        void GoForward(object param);
        void GoBack();
        void GoForward();
        void ClearCache();
        void ClearNavigationHistory();
        bool CanGoBack { get; }
        bool CanGoForward { get; }
        bool CanNavigate { get; }
        object Current { get; }
    }

    public static partial class NavigationServiceExtensions
    {
        public static void Navigate(this INavigationService service, string viewType, object viewModel, object param, object parentViewModel) =>
            service.Navigate(viewType, viewModel, param, parentViewModel, true);
        public static void Navigate(this INavigationService service, string viewType, object param, object parentViewModel) =>
            service.Navigate(viewType, null, param, parentViewModel, true);
        public static void Navigate(this INavigationService service, string viewType, object param = null) =>
            service.Navigate(viewType, null, param, null, true);
    }
}
