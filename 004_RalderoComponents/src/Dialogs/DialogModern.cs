/*
 * Shows modal dialogs for messages, errors, login, client selection, edit forms and arbitrary
 * content, and turns the clicked button into a DialogResult, a UICommand or a selected client.
 * Each public entry point builds a dialog view model and a command array, where GetDlgCommands
 * maps a DlgButtons value onto a freshly built set of default commands, and passes both to Show.
 * Show hands the dialog to the static DialogService when one is set; otherwise it builds a
 * ThemedDialogWindow through CreateStandaloneDialog, whose view is chosen from the view model's
 * type. All state lives in static fields that each call overwrites, so they only ever hold the
 * objects of the most recent dialog.
 */
using CommonServiceLocator;
using DevExpress.Mvvm;
using DevExpress.Mvvm.ModuleInjection;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs.Views;
using Raldero.Components.Dialogs.ViewModels;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Raldero.Components.Dialogs
{
    public static class DialogModern
    {
        #region --- Properties ---

        /// <summary>
        /// Holds the view model of the most recent message dialog; each Message call replaces it.
        /// </summary>
        private static MessageDialogViewModel MessageDialogVm;
        /// <summary>
        /// Holds the view model of the most recent error dialog; each Error call replaces it.
        /// </summary>
        private static ErrorDialogViewModel ErrorDialogVm;
        /// <summary>
        /// Holds the most recent login view model; LoginCustomer reads SelectedClient back from it
        /// after Show returns.
        /// </summary>
        private static LoginDialogViewModel LoginDialogVm;

        /// <summary>
        /// Shared buffer refilled on every GetDlgCommands call with new UICommand instances, so an
        /// array returned earlier keeps referring to the older instances.
        /// </summary>
        private static List<UICommand> DefaultCommands = new List<UICommand>();

        /// <summary>
        /// While null, every dialog opens as a standalone window; in this class it is assigned only
        /// by ShowDialogLocal, and only for the length of one call.
        /// </summary>
        private static IDialogService DialogService;

        /// <summary>
        /// Every log call reaches this through the null-conditional operator, so nothing is logged
        /// while it is null.
        /// </summary>
        private static ILoggerFacade Logger;

        private static IModuleManager Manager { get { return ModuleManager.DefaultManager; } }

        #endregion

        #region --- Methods ---

        /// <summary>
        /// Returns at once when a dialog service is set; otherwise it only reads whether a
        /// service-locator provider is set and discards that value, so no field changes here.
        /// </summary>
        private static void InitializeContainer()
        {
            if (DialogService != null) return;

            _ = ServiceLocator.IsLocationProviderSet;
        }

        /// <summary>
        /// Rebuilds the six default commands and returns the subset for Buttons, with the cancel or
        /// negative choice first and the affirmative one last; for example YesNoCancel yields
        /// Cancel, No, Yes. A DlgButtons value without a case yields an empty array. The IsDefault
        /// flags come from the shared definitions, so in YesNo the No button is the default and in
        /// RetryCancel the Retry button is.
        /// </summary>
        private static UICommand[] GetDlgCommands(DlgButtons Buttons)
        {
            // Clearing first keeps exactly one command per Id, which the Single lookups below
            // depend on; without it a second call would find two matches and throw.
            DefaultCommands.Clear();
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.No,
                Id = DialogResult.No,
                IsDefault = true,
                IsCancel = false
            });
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.Cancel,
                Id = DialogResult.Cancel,
                IsDefault = false,
                IsCancel = true
            });
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.Ok,
                Id = DialogResult.Ok,
                IsDefault = true,
                IsCancel = false
            });
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.Yes,
                Id = DialogResult.Yes,
                IsDefault = false,
                IsCancel = false
            });
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.Ignore,
                Id = DialogResult.Ignore,
                IsDefault = false,
                IsCancel = false
            });
            DefaultCommands.Add(new UICommand()
            {
                Caption = Raldero.Components.Properties.Resources.Retry,
                Id = DialogResult.Retry,
                IsDefault = true,
                IsCancel = false
            });

            List<UICommand> DialogCommands = new List<UICommand>();
            switch (Buttons)
            {
                case DlgButtons.Ok:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Ok));
                    break;
                case DlgButtons.OkCancel:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Cancel));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Ok));
                    break;
                case DlgButtons.YesNo:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.No));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Yes));
                    break;
                case DlgButtons.YesNoCancel:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Cancel));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.No));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Yes));
                    break;
                case DlgButtons.IgnoreCancel:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Cancel));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Ignore));
                    break;
                case DlgButtons.RetryCancel:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Cancel));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Retry));
                    break;
                case DlgButtons.IgnoreRetryCancel:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Cancel));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Retry));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Ignore));
                    break;
                case DlgButtons.IgnoreRetry:
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Ignore));
                    DialogCommands.Add(DefaultCommands.Single(x => (DialogResult)x.Id == DialogResult.Retry));
                    break;
            }

            return DialogCommands.ToArray();
        }

        #region - Message -

        /// <summary>
        /// Returns Cancel when Show yields no command; otherwise the clicked command's Id is
        /// unboxed to DialogResult, which requires every command passed in to carry a DialogResult
        /// as its Id.
        /// </summary>
        public static DialogResult Message(string WindowTitle, string Title, string Details, UICommand[] Commands, DialogIcons Icon, DialogResult DefaultResult = DialogResult.Ok)
        {
            InitializeContainer();

            MessageDialogVm = new MessageDialogViewModel()
            {
                Description = Details,
                WindowTitle = WindowTitle,
                Title = Title,
                Icon = Icon,
                DefaultResult = DefaultResult
            };
            UICommand buttonId = Show(Commands, WindowTitle, MessageDialogVm);

            if (buttonId == null)
                return DialogResult.Cancel;

            return (DialogResult)buttonId.Id;
        }

        /// <summary>
        /// Dialog anzeigen mit Vordefinierten Vorlagen
        /// </summary>
        /// <param name="WindowTitle">Titel des Dialogs</param>
        /// <param name="Title">Nachricht im Dialog</param>
        /// <param name="Details">Zusätzliche Nachricht im Erweiterten Bereich</param>
        /// <param name="Buttons">Benötigte Buttons</param>
        /// <param name="Icon">Icon: Error,Fragezeichen usw.</param>
        /// <returns></returns>
        public static DialogResult Message(string WindowTitle, string Title, string Details, DlgButtons Buttons, DialogIcons Icon, DialogResult DefaultResult = DialogResult.Ok)
        {
            InitializeContainer();

            // GetDlgCommands already returns an array, so ToArray only copies it;
            // InitializeContainer runs again inside the called overload.
            return Message(WindowTitle, Title, Details, GetDlgCommands(Buttons).ToArray(), Icon, DefaultResult);
        }

        public static DialogResult Message(Message Data)
        {
            InitializeContainer();

            MessageDialogVm = new MessageDialogViewModel(Data);

            // Unlike the overload with explicit commands, a missing command, a null Id or an Id
            // that is not a DialogResult all map to Cancel here instead of throwing.
            return Show(GetDlgCommands(Data.Buttons), Data.WindowTitle, MessageDialogVm)?.Id as DialogResult? ?? DialogResult.Cancel;
        }

        /// <summary>
        /// Returns the clicked command itself, or whatever Show yields when no button was chosen,
        /// so custom commands can be told apart by more than their Id.
        /// </summary>
        public static UICommand Message(Message Data, UICommand[] Commands)
        {
            InitializeContainer();

            MessageDialogVm = new MessageDialogViewModel(Data);

            return Show(Commands, Data.WindowTitle, MessageDialogVm);
        }

        #endregion

        #region - Login -

        /// <summary>
        /// Zeigt einen Anmeldedialog
        /// </summary>
        /// <param name="WindowTitle">Titel des Fensters</param>
        /// <param name="Title">Titel im Fenster</param>
        /// <param name="Details">Beschreibung im Fenster</param>
        /// <param name="DefaultResult"></param>
        /// <returns></returns>
        public static UICommand Login(string WindowTitle = null, string Title = null, string Details = null, DialogResult DefaultResult = DialogResult.Ok)
        {
            // Kein Titeltext mitgegeben?
            if (WindowTitle == null) WindowTitle = "Anmelden";

            // Username and password fields are shown and client selection is off; unlike Message
            // and Error, this path does not call InitializeContainer.
            LoginDialogVm = new LoginDialogViewModel()
            {
                Description = Details,
                WindowTitle = WindowTitle,
                Title = Title,
                Icon = DialogIcons.SecurityUnknown,
                DefaultResult = DefaultResult,
                SupportsClientSelection = false,
                SupportsUsernameField = true,
                SupportsPasswordField = true
            };

            // Cancel is listed before the login button, which is the default and reports
            // DialogResult.Ok.
            UICommand[] Commands = new UICommand[] {
                new UICommand()
                {
                    Caption = Raldero.Components.Properties.Resources.Cancel,
                    Id = DialogResult.Cancel,
                    IsDefault = false,
                    IsCancel = true
                },
                new UICommand()
                {
                    Caption = Raldero.Components.Properties.Resources.Login,
                    Id = DialogResult.Ok,
                    IsDefault = true,
                    IsCancel = false
                }
            };

            var buttonId = Show(Commands, WindowTitle, LoginDialogVm);

            // The log line tolerates a null command through the null-conditional operators, and
            // the raw command is returned unchanged.
            Logger?.Log($"Dialog '{WindowTitle}' mit '{buttonId?.Caption}' ({buttonId?.Id}) bestätigt.", Categories.UiMessages, Priorities.Normal);

            return buttonId;
        }

        /// <summary>
        /// Mandantenwahl unter den angebotenen Mandanten <paramref name="Clients"/>
        /// </summary>
        /// <param name="Clients">Angebotene Mandanten</param>
        /// <param name="DefaultSelectedClient">Standardmäßig ausgewählter Mandant</param>
        /// <param name="WindowTitle">Titel des Fensters</param>
        /// <param name="Title">Titel im Fenster</param>
        /// <param name="Details">Beschreibung im Fenster</param>
        /// <param name="DefaultResult"></param>
        /// <returns></returns>
        public static LoginDataModel LoginCustomer(IEnumerable<LoginDataModel> Clients, LoginDataModel DefaultSelectedClient, string WindowTitle = null, string Title = null, string Details = null, DialogResult DefaultResult = DialogResult.Ok)
        {
            // Kein Titeltext mitgegeben?
            if (WindowTitle == null) WindowTitle = "Anmelden";

            // Reverse of Login: only the client list is shown, preselected with
            // DefaultSelectedClient, and the username and password fields are hidden.
            LoginDialogVm = new LoginDialogViewModel()
            {
                Description = Details,
                WindowTitle = WindowTitle,
                Title = Title,
                Icon = DialogIcons.SecurityUnknown,
                DefaultResult = DefaultResult,
                Clients = Clients,
                SelectedClient = DefaultSelectedClient,
                SupportsClientSelection = true,
                SupportsUsernameField = false,
                SupportsPasswordField = false
            };

            UICommand[] Commands = new UICommand[] {
                new UICommand()
                {
                    Caption = Raldero.Components.Properties.Resources.Cancel,
                    Id = DialogResult.Cancel,
                    IsDefault = false,
                    IsCancel = true
                },
                new UICommand()
                {
                    Caption = Raldero.Components.Properties.Resources.Login,
                    Id = DialogResult.Ok,
                    IsDefault = true,
                    IsCancel = false
                }
            };

            var buttonId = Show(Commands, WindowTitle, LoginDialogVm);

            Logger?.Log($"Dialog '{WindowTitle}' mit '{buttonId.Caption}' ({buttonId.Id}) bestätigt. Mandant '{LoginDialogVm.SelectedClient?.DisplayName}' wurde ausgewählt.", Categories.UiMessages, Priorities.Normal);

            // OK ausgewählt?
            if (buttonId?.Id?.Equals(DialogResult.Ok) ?? false)
                return LoginDialogVm.SelectedClient;

            return null;
        }

        #endregion

        public static UICommand Error(Exception Exception, UICommand[] Commands, string WindowTitle = null, string Title = null, string Details = null, DialogIcons Icon = DialogIcons.ErrorMsg, DialogResult DefaultResult = DialogResult.Ok)
        {
            InitializeContainer();

            // Kein Titeltext mitgegeben?
            if (WindowTitle == null) WindowTitle = "Unbehandelte Ausnahme";

            // The exception travels in this view model, which CreateStandaloneDialog pairs with
            // ErrorDialogView when no dialog service is set.
            ErrorDialogVm = new ErrorDialogViewModel()
            {
                Description = Details,
                WindowTitle = WindowTitle,
                Title = Title,
                Icon = Icon,
                DefaultResult = DefaultResult,
                Exception = Exception,
            };
            UICommand buttonId = Show(Commands, WindowTitle, ErrorDialogVm);
            Logger?.Log($"Dialog '{WindowTitle}' mit '{buttonId?.Caption}' ({buttonId?.Id}) bestätigt.", Categories.UiMessages, Priorities.Normal);
            return buttonId;
        }

        public static DialogResult Error(Exception Exception, DlgButtons Buttons, string WindowTitle = null, string Title = null, string Details = null, DialogIcons Icon = DialogIcons.ErrorMsg, DialogResult DefaultResult = DialogResult.Ok)
        {
            UICommand buttonId = Error(Exception, GetDlgCommands(Buttons).ToArray(), WindowTitle, Title, Details, Icon, DefaultResult);

            // No chosen command maps to Close here, while the Message and ShowDialog overloads map
            // the same case to Cancel.
            if (buttonId == null)
                return DialogResult.Close;

            return (DialogResult)buttonId.Id;
        }

        /// <summary>
        /// Passing no template lets CreateStandaloneDialog build one from the view model's type.
        /// </summary>
        private static UICommand Show(UICommand[] DialogCommands, string WindowTitle, DialogViewModelBase ViewModel)
        {
            return Show(DialogCommands, WindowTitle, ViewModel, null);
        }

        /// <summary>
        /// Ein DXDialogWindow anzeigen, welches das übergebene ViewModel entsprechend einsetzt.
        /// Geeignet für benutzerdefinierte Dialoge, welche nicht die vorhandenen Vorlagen verwenden
        /// werden.
        /// </summary>
        /// <param name="WindowTitle"></param>
        /// <param name="Content"></param>
        private static UICommand Show(UICommand[] DialogCommands, string WindowTitle, object Content, DataTemplate ContentTemplate)
        {
            // A Content that is not itself a dialog view model, such as a plain object passed to
            // ShowDialog, gets a fresh MessageDialogViewModel carrying only the title as its
            // DataContext. CreateStandaloneDialog then chooses MessageDialogView unless a template
            // is given, and Content itself stays the window content.
            if (DialogService == null)
            {
                DialogViewModelBase ViewModel = Content is DialogViewModelBase d ? d : new MessageDialogViewModel() { WindowTitle = WindowTitle };
                var DlgWindow = CreateStandaloneDialog(DialogCommands, WindowTitle, ViewModel, Content, ContentTemplate);
                return DlgWindow?.ShowDialogWindow();
            }
            else
            {
                // With a service, Content is passed as it is and ContentTemplate is not used; the
                // service decides how the view is resolved.
                UICommand buttonId = DialogService.ShowDialog(DialogCommands, WindowTitle, Content);
                Logger?.Log($"Dialog '{WindowTitle}' mit '{buttonId?.Caption}' ({buttonId?.Id}) bestätigt.", Categories.UiMessages, Priorities.Normal);
                return buttonId;
            }
        }

        /// <summary>
        /// Swaps the given service into the static field so that the nested ShowDialog call uses
        /// it, then restores the previous value. The class-qualified names are needed because the
        /// parameter has the same name as the field.
        /// </summary>
        public static DialogResult ShowDialogLocal(IDialogService DialogService, DlgButtons Buttons, string Title, object ViewModel)
        {
            IDialogService pDialogService = DialogModern.DialogService;
            DialogModern.DialogService = DialogService;
            DialogResult result = ShowDialog(GetDlgCommands(Buttons).ToArray(), Title, ViewModel);
            DialogModern.DialogService = pDialogService;
            return result;
        }

        public static DialogResult ShowDialog(UICommand[] DialogCommands, string WindowTitle, object Content, DataTemplate ContentTemplate = null)
        {
            var buttonId = Show(DialogCommands, WindowTitle, Content, ContentTemplate);

            // A null command or a null Id maps to Cancel; any other Id must be a boxed
            // DialogResult or the cast throws.
            if (buttonId == null || buttonId.Id == null)
                return DialogResult.Cancel;

            return (DialogResult)buttonId.Id;
        }

        /// <summary>
        /// Always opens a standalone window, even when a dialog service is set, because it calls
        /// CreateStandaloneDialog directly; there EditDialogViewModel falls through to
        /// EditDialogView, and Settings can change the window size.
        /// </summary>
        public static DialogResult ShowEditDialog(string WindowTitle, string Description, object Content, DataTemplate ContentTemplate = null, DialogSettings Settings = null)
        {
            // The confirm button comes first here, the reverse of the other fixed command pairs,
            // and both captions are literal strings, not resources.
            UICommand[] Commands = new UICommand[] {
                new UICommand()
                {
                    Caption = "Bestätigen",
                    Id = DialogResult.Ok,
                    IsDefault = true,
                    IsCancel = false
                },
                new UICommand()
                {
                    Caption = "Abbrechen",
                    Id = DialogResult.Cancel,
                    IsDefault = false,
                    IsCancel = true
                }
            };

            var DlgWindow = CreateStandaloneDialog(Commands, WindowTitle, new EditDialogViewModel { WindowTitle = WindowTitle, Description = Description }, Content, ContentTemplate, Settings);
            var buttonId = DlgWindow.ShowDialogWindow();

            if (buttonId == null || buttonId.Id == null)
                return DialogResult.Cancel;

            return (DialogResult)buttonId.Id;
        }

        /// <summary>
        /// The view type comes from the first matching test in the order Error, Login, Message,
        /// with EditDialogView for any other view model; it is used only when no template is
        /// supplied.
        /// </summary>
        private static ThemedDialogWindow CreateStandaloneDialog(UICommand[] DialogCommands, string WindowTitle, DialogViewModelBase ViewModel, object Content, DataTemplate ContentTemplate, DialogSettings Settings = null)
        {
            Type WindowViewType =
                ViewModel is ErrorDialogViewModel ? typeof(ErrorDialogView) :
                ViewModel is LoginDialogViewModel ? typeof(LoginDialogView) :
                ViewModel is MessageDialogViewModel ? typeof(MessageDialogView) :
                typeof(EditDialogView);

            if (ContentTemplate == null)
            {
                ContentTemplate = new DataTemplate();
                // The factory makes the generated template instantiate the chosen view for
                // whatever the window shows as content.
                ContentTemplate.VisualTree = new FrameworkElementFactory(WindowViewType);
            }

            // DataContext is always the dialog view model, and Content falls back to that same
            // view model when no separate content is given, so the template is then applied to the
            // view model itself.
            var DlgWindow = new ThemedDialogWindow(WindowTitle, DialogCommands)
            {
                DataContext = ViewModel,
                WindowStartupLocation = WindowStartupLocation.CenterScreen,
                ContentTemplate = ContentTemplate,
                Content = Content ?? ViewModel
            };

            // Without Settings the window keeps ThemedDialogWindow's own sizing; with Settings all
            // five values are applied together, so a caller cannot override just one of them.
            if (Settings != null)
            {
                DlgWindow.Width = Settings.Width;
                DlgWindow.Height = Settings.Height;
                DlgWindow.ResizeMode = Settings.ResizeMode;
                DlgWindow.SizeToContent = Settings.SizeToContent;
                DlgWindow.Padding = Settings.Padding;
            }

            return DlgWindow;
        }
        #endregion
    }
}
