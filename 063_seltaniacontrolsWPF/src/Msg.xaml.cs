/*
 * Shows a modal message dialog and returns the result of the button the user chose. The dialog can
 * also analyse an exception, copy a report, print, and send an error report. Every static Show,
 * ShowThread and ShowThreadWait overload ends in the core Show that takes a MsgButtonsCustom and
 * an icon template key. Calls from another thread are marshalled to the application dispatcher
 * first. The core Show fills the view model with buttons, icon, texts and the exception chain,
 * then blocks in ShowDialog. Button commands and the Closing handler both end in SetResults, which
 * records Result and closes the dialog once. After the dialog closes, the pressed button's label
 * is logged through LogMsg.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using HtmlToXamlConvert;
using seltania.controlsWPF.Printing;

namespace seltania.controlsWPF
{
    /// <summary>
    /// MessageBox control to display a message with buttons.
    /// Predefined sets of buttons and icons to choose from.
    /// Icons can be created in resource dictionars.
    /// By default the Closing event ends the dialog with MsgButton3 as
    /// result value when it has IsCancel = true, or MsgButton2 with
    /// IsCancel = true, or MsgButton1 with IsCancel = true.
    /// The attached property HtmlText is an extension which enables the usage of html-markup within the message's Message.
    /// </summary>
    public partial class Msg : DevExpress.Xpf.Core.ThemedWindow
    {
        /// <summary>
        /// Awaited by SendErrorReport with these arguments in order: the view model's e-mail
        /// address, the user comment, the caption, the detail text, the HTML-encoded exception text
        /// and the view model's Number. A true result closes the error-report panel. When no
        /// delegate is assigned, the invocation throws inside the try of SendErrorReport, and the
        /// user sees the failure message box.
        /// </summary>
        public static Func<string, string, string, string, string, string, Task<bool>> SendErrorReportDelegate;

        /// <summary>
        /// Written only by SetResults, from a button's command parameter or from Msg_Closing. The
        /// core Show reads it after ShowDialog returns. It stays MsgDefault until one of those
        /// paths runs.
        /// </summary>
        public MsgResult Result;

        /// <summary>
        /// The handlers are wired before the view model is fetched. Closing must be hooked so that
        /// closing through the title bar still yields a result in Msg_Closing. Loaded is needed
        /// because the view model is refreshed only after the visual tree exists.
        /// </summary>
        public Msg()
        {
            InitializeComponent();
            Closing += Msg_Closing;
            StateChanged += Msg_StateChanged;
            Loaded += Msg_Loaded;
            // The view model is the instance declared under the "ViewModel" key in the window's
            // resources. FindResource throws if that key is missing. Parent lets the view model
            // reach back to this window.
            ViewModel = (MessageboxViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;
        }

        /// <summary>
        /// defines custom button contents; predefined lists contain Button1Content only -
        /// specific buttons will be set invisible according to MsgButtons value
        /// </summary>
        public class MsgButtonsCustom
        {
            public MsgButtonsCustom()
            {
            }
            /// <summary>
            /// Each longer constructor chains to the shorter one, so any content that is not passed
            /// stays null. The core Show reads only the contents of the buttons that MsgButtons
            /// makes visible. For example, a YesNo set built with two labels never touches
            /// Button3Content.
            /// </summary>
            public MsgButtonsCustom(MsgButtons Buttons, string Button1Content) : this()
            {
                this.MsgButtons = Buttons;
                this.Button1Content = Button1Content;
            }
            public MsgButtonsCustom(MsgButtons Buttons, string Button1Content, string Button2Content) : this(Buttons, Button1Content)
            {
                this.Button2Content = Button2Content;
            }
            public MsgButtonsCustom(MsgButtons Buttons, string Button1Content, string Button2Content, string Button3Content) : this(Buttons, Button1Content, Button2Content)
            {
                this.Button3Content = Button3Content;
            }
            /// <summary>
            /// Decides which buttons are shown and which MsgResult each one returns. The
            /// Button*Content strings are only labels, and they are used to log the pressed button.
            /// </summary>
            public MsgButtons MsgButtons;
            public string Button1Content;
            public string Button2Content;
            public string Button3Content;
        }

        /// <summary>
        /// buttons on the Msg
        /// </summary>
        public enum MsgButtons
        {
            /// <summary>
            /// Ok Button
            /// </summary>
            Ok,

            /// <summary>
            /// Button for ok and cancel
            /// Dialog will be closed with the cancel button
            /// </summary>
            OkCancel,

            /// <summary>
            /// Buttons for ignoring or cancelling
            /// </summary>
            IgnoreCancel,

            /// <summary>
            /// Buttons for yes and no
            /// </summary>
            YesNo,

            /// <summary>
            /// Buttons for YesNoCancel
            /// Dialog will be closed with the cancel button
            /// </summary>
            YesNoCancel,

            /// <summary>
            /// Buttons for accepting and declining
            /// </summary>
            AcceptDecline,

            /// <summary>
            /// Buttons for retry and ignore
            /// </summary>
            RetryIgnore,

            /// <summary>
            /// Buttons for retry and cancel
            /// Dialog will be closed with the cancel button
            /// </summary>
            RetryCancel,

            /// <summary>
            /// Buttons for retry, ignore and cancel
            /// Dialog will be closed with the cancel button
            /// </summary>
            RetryIgnoreCancel,

            /// <summary>
            /// Buttons for accepting, declining and ignoring
            /// </summary>
            AcceptDeclineIgnore,
        }

        /// <summary>
        /// MsgResult the window will return
        /// </summary>
        public enum MsgResult
        {
            /// <summary>
            /// Passed as DefaultButton, it means that no default was requested, and then Button1
            /// becomes the default. It is also returned when no Application exists and the dialog
            /// is never shown.
            /// </summary>
            MsgDefault,
            Ok,
            Cancel,
            Ignore,
            Yes,
            No,
            Accept,
            Decline,
            Retry
        }

        /// <summary>
        /// Icons to choose from.
        /// </summary>
        public enum MsgIcons
        {
            Information,
            Question,
            Warning,
            Ok,
            Delete,
            ErrorMsg,
            SecurityOk,
            SecurityWarning,
            SecurityError
        }

        /// <summary>
        /// dictionary to assign MsgIcons-enum to DataTemplate keys.
        /// </summary>
        private static readonly Dictionary<MsgIcons, string> IconDictionary = new Dictionary<MsgIcons, string>
        {
            {MsgIcons.Delete, "DeleteIcon"},
            {MsgIcons.ErrorMsg, "ErrorMsgSmileyIcon"},
            {MsgIcons.Information, "InfoIcon"},
            {MsgIcons.Ok, "OkIcon"},
            {MsgIcons.Question, "QuestionIcon"},
            {MsgIcons.SecurityError, "ShieldRedIcon"},
            {MsgIcons.SecurityOk, "ShieldGreenIcon"},
            {MsgIcons.SecurityWarning, "ShieldOrangeIcon"},
            {MsgIcons.Warning, "WarningIcon"}
        };

        /// <summary>
        /// routed commands
        /// </summary>
        #region commands
        public static RoutedCommand CopyCommand = new RoutedCommand();
        public static RoutedCommand DetailCommand = new RoutedCommand();
        public static RoutedCommand PrintCommand = new RoutedCommand();
        public static RoutedCommand SolveCommand = new RoutedCommand();
        /// <summary>
        /// ButtonYes, ButtonNo and ButtonMaybe all pass their command parameter to SetResults. The
        /// result therefore comes from the parameter that the core Show assigned to the button, not
        /// from which of the three commands fired.
        /// </summary>
        public static RoutedCommand ButtonYesCommand = new RoutedCommand();
        public static RoutedCommand ButtonNoCommand = new RoutedCommand();
        public static RoutedCommand ButtonMaybeCommand = new RoutedCommand();
        public static RoutedCommand ErrorReportCommand = new RoutedCommand();
        #endregion

        #region PrintEvent
        /// <summary>
        /// Static event raised by PrintCommandExecute for every Msg instance. It carries the view
        /// model so subscribers can render the message. With no subscriber, the print command does
        /// nothing.
        /// </summary>
        public static event EventHandler<PrintEventArgs> Printing;

        public class PrintEventArgs: EventArgs
        {
            public MessageboxViewModel Message { get; set; }
            /// <summary>
            /// True only when a Ctrl key was held down while the print command executed.
            /// </summary>
            public bool Design { get; set; }
        }
        #endregion

        #region Threading

        /// <summary>
        /// Resolved once in the constructor. It is the shared state between the XAML bindings, the
        /// command handlers and the static Show methods, which reach it through the new instance.
        /// </summary>
        private readonly MessageboxViewModel ViewModel;

        #endregion

        #region Owner

        /// <summary>
        /// When set, the core Show makes this window the dialog's owner, centres the dialog on it,
        /// and activates it again after the dialog closes. If setting Owner throws, for example
        /// because that window has already been closed, the dialog falls back to the screen centre.
        /// </summary>
        public static Window OwnerWindow { get; set; }

        #endregion

        #region HtmlText

        /// <summary>
        /// Attached string property meant for TextBlock elements. Its metadata default is the
        /// literal "htmltext". WPF does not run the change callback for a default value, so only
        /// values that are explicitly set are converted.
        /// </summary>
        public static readonly DependencyProperty HtmlTextProperty =
            DependencyProperty.RegisterAttached("HtmlText", typeof(String), typeof(Msg), 
                                                new FrameworkPropertyMetadata("htmltext", HtmlTextChanged));

        public static void SetHtmlText(UIElement element, string value)
        {
            element.SetValue(HtmlTextProperty, value);
        }
        public static string GetHtmlText(UIElement element)
        {
            return (string)element.GetValue(HtmlTextProperty);
        }
        /// <summary>
        /// Converts the HTML to a XAML string and parses it into a Section. The inlines of that
        /// Section's first block replace the TextBlock's current inlines. The target must be a
        /// TextBlock, the parsed root a Section and its first block a Paragraph, otherwise a cast
        /// throws. Content after the first block is not shown. ToList takes a snapshot of the
        /// inlines before they are added to the TextBlock.
        /// </summary>
        private static void HtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting the property to null leaves the TextBlock's current inlines untouched.
            if (e.NewValue != null)
            {
                var xaml = HtmlToXamlConverter.ConvertHtmlToXaml(e.NewValue?.ToString(), false);
                ((TextBlock)d).Inlines.Clear();
                ((TextBlock)d).Inlines.AddRange(((Paragraph)((Section)System.Windows.Markup.XamlReader.Parse(xaml)).Blocks.FirstBlock).Inlines.ToList());
            }
        }

        #endregion

        #region CopyCommand

        public void CopyCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Places the plain-text report from SerializeException on the clipboard. Clipboard.SetText
        /// throws when the clipboard cannot be opened, for example while another process holds it.
        /// That failure is shown in a standard message box instead of reaching the dispatcher.
        /// </summary>
        public void CopyCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The report is built outside the try, so only clipboard failures get the message box.
            string errorReport = SerializeException();
            try
            {
                Clipboard.SetText(errorReport);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Der Inhalt der Nachricht konnte nicht in die Zwischenablage kopiert werden. Es handelt sich um einen Fehler, der u.U. auf Windows-PCs insbesondere bei der Verwendung von Terminaldiensten oder Remotedesktopsitzungen auftreten kann. \n\n" + ex.Message, "Fehler");
            }
        }

        #endregion

        #region ErrorReportCommand

        /// <summary>
        /// Enabled only when the dialog was shown with an exception, because StartErrorAnalysis
        /// fills Errors only from LastException.
        /// </summary>
        public void ErrorReportCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null && ViewModel.Errors != null && ViewModel.Errors.Count > 0;
        }

        public void ErrorReportCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter selects the step. "LINK" opens the report panel, "SEND"
            // validates the address and sends, and "CANCEL" closes the panel again. Any other
            // string does nothing. A null parameter throws on ToString.
            switch (e.Parameter.ToString())
            {
                case "LINK":
                    ViewModel.IsErrorReport = true;
                    break;
                case "SEND":
                    // The empty-address check runs first, so a blank field gets the "missing
                    // details" text rather than the "invalid address" text.
                    if (string.IsNullOrWhiteSpace(ViewModel.EMail))
                    {
                        // Wenn der aktuelle Nutzer keine E-Mail-Adresse in den Korrespondenzanschrift hat
                        // und alle anderen potentiellen E-Mail-Empfänger ebenfalls nicht einsehbar sind,
                        // findet der Supportanfragende hier eine Fehlermeldung.
                        MessageBox.Show("Sie müssen zumindest Ihre E-Mail-Adresse angeben oder in Ihrer Korrespondenzanschrift hinterlegen, um diese Funktion nutzen zu können. Sollten Sie als Administrator angemeldet sein, kann die E-Mail-Adresse in den Mandantenstammdaten hinterlegt werden.", "Fehlende Angaben", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                    try
                    {
                        // The MailAddress constructor is used only as a validator and the object
                        // is discarded. For example, "abc" has no @ sign, so the constructor
                        // throws and the method returns before sending.
                        MailAddress m = new MailAddress(ViewModel.EMail);
                    }
                    catch (Exception)
                    {
                        MessageBox.Show("Bitte geben sie eine gültige E-Mail Adresse an.", "Fehlende Angaben", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        return;
                    }
                   
                    // SendErrorReport is async void, so this returns as soon as the first await
                    // starts. The busy indicator set inside it covers the wait. The caption is
                    // passed as the title and the detail text as the message.
                    SendErrorReport(ViewModel.Comment, ViewModel.Caption, ViewModel.DetailText, ViewModel.Exception);
                    break;
                case "CANCEL":
                    ViewModel.IsErrorReport = false;
                    break;
            }
        }
        #endregion

        #region DetailCommand

        public void DetailCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void DetailCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // Each call flips the analysis view, so the same command both opens and closes it.
            ViewModel.IsExceptionAnalyzer = !ViewModel.IsExceptionAnalyzer;
        }

        #endregion

        #region PrintCommand

        public void PrintCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void PrintCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The Ctrl state is read when the command executes, not when the button was pressed
            // down. Either Ctrl key switches the print request to design mode.
            if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
            {
                Printing?.Invoke(this, new PrintEventArgs { Message = ViewModel, Design = true });
            }
            else
            {
                Printing?.Invoke(this, new PrintEventArgs { Message = ViewModel });
            }
        }

        #endregion

        #region SolveCommand

        public void SolveCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void SolveCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            // The work is left to the view model. The window only routes the command.
            ViewModel.SolveError();
        }
        #endregion

        #region ButtonYesCommand
        public void ButtonYesCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// The parameter must be a boxed MsgResult, otherwise the cast throws. The core Show
        /// assigns a MsgResult as each button's CommandParameter.
        /// </summary>
        public void ButtonYesCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SetResults((MsgResult)e.Parameter);
        }
        #endregion

        #region ButtonNoCommand
        public void ButtonNoCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        public void ButtonNoCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SetResults((MsgResult)e.Parameter);
        }
        #endregion

        #region ButtonMaybeCommand
        public void ButtonMaybeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        
        public void ButtonMaybeCommandExecute(object sender, ExecutedRoutedEventArgs e)
        {
            SetResults((MsgResult)e.Parameter);
        }
        #endregion

        #region Show variations

        /// <summary>
        /// Shows the MsgBox in a thread. Returns immediately.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="CustomButtons">set of buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static void ShowThread(String WindowTitle, String Caption, String DetailText, 
                                      MsgButtonsCustom CustomButtons, MsgIcons MsgIcon, 
                                      MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // BeginInvoke queues the core Show on the UI dispatcher and returns at once, so the
            // caller never sees the result. Because the queued call runs on the dispatcher thread,
            // its CheckAccess succeeds and the dialog opens directly. Exceptions from the queued
            // Show surface on the dispatcher, not on the calling thread.
            Application.Current.Dispatcher.BeginInvoke(new Action<string, string, string, MsgButtonsCustom, MsgIcons, MsgResult, Exception>((wt, Cap, DText, MButton, MIcon, DefButton, LException) => 
            {
                Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
            }), WindowTitle, Caption, DetailText, CustomButtons, MsgIcon, DefaultButton, LastException);
        }

        /// <summary>
        /// Shows the MsgBox in a thread. Returns immediately.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">predefined set of buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static void ShowThread(String WindowTitle, String Caption, String DetailText,
                                      MsgButtons MsgButton, MsgIcons MsgIcon, 
                                      MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // Same queuing as the overload above, but enters the Show overload that first fills in
            // the default German labels for the predefined button set.
            Application.Current.Dispatcher.BeginInvoke(new Action<string, string, string, MsgButtons, MsgIcons, MsgResult, Exception>((wt, Cap, DText, MButton, MIcon, DefButton, LException) => 
            {
                Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
            }), WindowTitle, Caption, DetailText, MsgButton, MsgIcon, DefaultButton, LastException);
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed, but can only be used in secondary threads.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">set of buttons and button captions to choose from</param>
        /// <param name="MsgIconDataTemplateKey">key in the Msg ResourceDictionary for the icon in a datatemplate</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static MsgResult ShowThreadWait(String WindowTitle, String Caption, String DetailText,
                                               MsgButtonsCustom MsgButton, string MsgIconDataTemplateKey, 
                                               MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // These locals are captured by the lambda. Dispatcher.Invoke blocks the calling thread
            // until the lambda has finished, including the whole modal dialog loop. So both values
            // are final when they are read below.
            MsgResult Result = MsgResult.MsgDefault;
            Exception lasterror = null;
            Application.Current.Dispatcher.Invoke(new Action<string, string, string, MsgButtonsCustom, string, MsgResult, Exception>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                try
                {
                    Result = Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
                }
                catch (Exception e)
                {
                    // The exception is caught on the UI thread and stored here. It is then
                    // rethrown on the calling thread below, wrapped with the original as
                    // InnerException.
                    lasterror = e;
                }
            }), WindowTitle, Caption, DetailText, MsgButton, MsgIconDataTemplateKey, DefaultButton, LastException);
            if (lasterror != null)
                throw new Exception("Fehler bei der Anzeige einer Meldung.", lasterror);
            return Result;
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed, but can only be used in secondary threads.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">set of buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static MsgResult ShowThreadWait(String WindowTitle, String Caption, String DetailText, 
                                               MsgButtonsCustom MsgButton, MsgIcons MsgIcon, 
                                               MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // The IconDictionary indexer throws KeyNotFoundException for a value it does not
            // contain. Each of the nine MsgIcons values has an entry.
            return ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed, but can only be used in secondary threads.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">predefined set of buttons and button captions to choose from</param>
        /// <param name="MsgIconDataTemplateKey">key in the Msg ResourceDictionary for the icon in a datatemplate</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, 
                                               MsgButtons MsgButton, String MsgIconDataTemplateKey, 
                                               MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            MsgResult Result = MsgResult.MsgDefault;
            Exception lasterror = null;
            Application.Current.Dispatcher.Invoke(new Action<string, string, string, MsgButtons, string, MsgResult, Exception>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                try
                {
                    // Here Show runs on the dispatcher thread, so it passes its CheckAccess test
                    // and does not come back to ShowThreadWait.
                    Result = Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
                }
                catch (Exception e)
                {
                    lasterror = e;
                }
            }), WindowTitle, Caption, DetailText, MsgButton, MsgIconDataTemplateKey, DefaultButton, LastException);
            if(lasterror != null)
                throw new Exception("Fehler bei der Anzeige einer Meldung.", lasterror);
            return Result;
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed, but can only be used in secondary threads.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">set of predefined buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText,
                                               MsgButtons MsgButton, MsgIcons MsgIcon, 
                                               MsgResult DefaultButton = MsgResult.MsgDefault, 
                                               Exception LastException = null)
        {
            // Maps the icon to its template key and continues in the key-based overload above.
            return ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }
        #endregion

        #region LogMsg

        /// <summary>
        /// The getter never returns null. When nothing has been assigned it returns a no-op, so the
        /// core Show can call LogMsg without a check. The arguments are, in order: title, caption,
        /// detail text, button labels joined by "|", icon key, pressed button label, start time,
        /// end time and exception.
        /// </summary>
        public static Action<string, string, string, string, string, string, DateTime, DateTime, Exception> LogMsg
        {
            get
            {
                var res = _LogMsg;
                if (res == null)
                    res = new Action<string, string, string, string, string, string, DateTime, DateTime, Exception>((WindowTitle, Caption, DetailText, Buttons, Icon, Result, starttime, endtime, exeption) => { });
                return res;
            }
            set
            {
                _LogMsg = value;
            }
        }
        private static Action<string, string, string, string, string, string, DateTime, DateTime, Exception> _LogMsg;

        #endregion

        #region DialogVisible

        /// <summary>
        /// True only from just before ShowDialog until the core Show's finally block. SetResults
        /// assigns DialogResult only while this is true, because WPF throws when DialogResult is
        /// set on a window that is not shown modally.
        /// </summary>
        private bool _DialogVisible;

        #endregion

        #region ResultSet

        /// <summary>
        /// Records that a result has already closed the dialog. After that, Msg_Closing does not
        /// override Result, and DialogResult is not assigned a second time.
        /// </summary>
        private bool _ResultSet;

        #endregion

        #region Show (Core)

        /// <summary>
        /// Main entry point for message boxes.
        /// Shows the MsgBox. Returns not until the MessageBox was closed.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="CustomButtons">set of predefined buttons and button captions to choose from</param>
        /// <param name="MsgIconDataTemplateKey">key in the Msg ResourceDictionary for the icon in a datatemplate</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        [DebuggerStepThrough]
        public static MsgResult Show(String WindowTitle, String Caption, String DetailText, MsgButtonsCustom CustomButtons, string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // Without an Application there is no dispatcher and no application resources, so
            // nothing is shown and MsgDefault comes back.
            if (Application.Current == null)
                return MsgResult.MsgDefault;
            else if (!Application.Current.Dispatcher.CheckAccess())
                return ShowThreadWait(WindowTitle, Caption, DetailText, CustomButtons, MsgIconDataTemplateKey, DefaultButton, LastException);
            else
            {
                // The start time and the "#_Error" sentinel feed the log in the finally block. The
                // sentinel survives only when something throws before the pressed button is
                // mapped, and then logging is skipped.
                DateTime msgstart = DateTime.Now;
                string pressedButton = "#_Error";
                Msg msg = null;
                try
                {
                    msg = new Msg();
                    // Clears any application-wide override cursor, such as a wait cursor, so that
                    // the dialog shows the normal pointer. The previous cursor is not restored
                    // afterwards.
                    Mouse.OverrideCursor = null;
                    // Resets the solution, analysis and report flags of the view model before any
                    // content is assigned.
                    msg.SetInitialValues();
                    MessageboxViewModel viewmodel = msg.ViewModel;

                    // set buttons visibilities
                    viewmodel.Button1Visibility = viewmodel.Button2Visibility = viewmodel.Button3Visibility = System.Windows.Visibility.Collapsed;
                    // For each button in the set, this switch assigns the returned result, the
                    // label, the visibility, the default role and the cancel role. Button1 is
                    // default when DefaultButton is MsgDefault or equals Button1's result. Other
                    // buttons are default only when requested explicitly. For example, YesNoCancel
                    // with DefaultButton No makes only Button2 the default. A DefaultButton
                    // outside the set, such as Retry for OkCancel, leaves no default button except
                    // in the Ok case.
                    switch (CustomButtons.MsgButtons)
                    {
                        case MsgButtons.Ok:
                            viewmodel.Button1CommandParameter = MsgResult.Ok;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            // With a single button, it is both default and cancel. Enter, Escape
                            // and closing the window all give Ok.
                            viewmodel.Button1IsDefault = viewmodel.Button1IsCancel = true;
                            break;
                        case MsgButtons.OkCancel:
                            viewmodel.Button1CommandParameter = MsgResult.Ok;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Ok;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Cancel;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                            // Button2 takes the cancel role, so Msg_Closing returns this button's
                            // result when the window is closed without a click.
                            viewmodel.Button2IsCancel = true;
                            // Cleared explicitly because Msg_Closing checks Button3 first. A stale
                            // cancel flag on the hidden Button3 would otherwise decide the close
                            // result.
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.AcceptDecline:
                            viewmodel.Button1CommandParameter = MsgResult.Accept;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Accept;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Decline;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Decline;
                            // Decline takes the cancel role, so closing the window returns
                            // Decline.
                            viewmodel.Button2IsCancel = true;
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.IgnoreCancel:
                            viewmodel.Button1CommandParameter = MsgResult.Ignore;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Ignore;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Cancel;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                            viewmodel.Button2IsCancel = true;
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.RetryIgnore:
                            viewmodel.Button1CommandParameter = MsgResult.Retry;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Ignore;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                            // Ignore takes the cancel role, so closing the window returns Ignore.
                            viewmodel.Button2IsCancel = true;
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.RetryCancel:
                            viewmodel.Button1CommandParameter = MsgResult.Retry;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Cancel;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                            viewmodel.Button2IsCancel = true;
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.RetryIgnoreCancel:
                            viewmodel.Button1CommandParameter = MsgResult.Retry;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Ignore;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                            // In the three-button sets the cancel role moves from Button2 to
                            // Button3, which returns Cancel.
                            viewmodel.Button2IsCancel = false;
                            viewmodel.Button3CommandParameter = MsgResult.Cancel;
                            viewmodel.Button3Content = CustomButtons.Button3Content;
                            viewmodel.Button3Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                            viewmodel.Button3IsCancel = true;
                            break;
                        case MsgButtons.AcceptDeclineIgnore:
                            viewmodel.Button1CommandParameter = MsgResult.Accept;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Accept;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.Decline;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Decline;
                            viewmodel.Button2IsCancel = false;
                            viewmodel.Button3CommandParameter = MsgResult.Ignore;
                            viewmodel.Button3Content = CustomButtons.Button3Content;
                            viewmodel.Button3Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                            // No button in this set has the cancel role. Closing the window
                            // therefore falls through to MsgResult.Cancel in Msg_Closing, which
                            // none of the three buttons returns.
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.YesNo:
                            viewmodel.Button1CommandParameter = MsgResult.Yes;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Yes;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.No;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.No;
                            viewmodel.Button2IsCancel = true;
                            viewmodel.Button3IsCancel = false;
                            break;
                        case MsgButtons.YesNoCancel:
                            viewmodel.Button1CommandParameter = MsgResult.Yes;
                            viewmodel.Button1Content = CustomButtons.Button1Content;
                            viewmodel.Button1Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Yes;
                            viewmodel.Button1IsCancel = false;
                            viewmodel.Button2CommandParameter = MsgResult.No;
                            viewmodel.Button2Content = CustomButtons.Button2Content;
                            viewmodel.Button2Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.No;
                            viewmodel.Button2IsCancel = false;
                            viewmodel.Button3CommandParameter = MsgResult.Cancel;
                            viewmodel.Button3Content = CustomButtons.Button3Content;
                            viewmodel.Button3Visibility = System.Windows.Visibility.Visible;
                            viewmodel.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                            viewmodel.Button3IsCancel = true;
                            break;
                    }

                    // set the icon
                    msg.ViewModel.Icon = MsgIconDataTemplateKey;
                    // Keys listed in IconDictionary are looked up in the window's own resources,
                    // and any other key in the application resources. FindResource throws when the
                    // key is not found. That exception leaves the core Show with the sentinel
                    // still set, so nothing is logged.
                    if (IconDictionary.ContainsValue(MsgIconDataTemplateKey)) // the icon reference seems to be local, because it is contained in the local dictionary
                    {
                        msg.ViewModel.IconTemplate = (DataTemplate)msg.FindResource(MsgIconDataTemplateKey);
                    }
                    else //not local, try to find in application resources
                    {
                        msg.ViewModel.IconTemplate = (DataTemplate)Application.Current.FindResource(MsgIconDataTemplateKey);
                    }

                    // set additional contents
                    msg.Title = WindowTitle;
                    msg.ViewModel.Caption = Caption;
                    msg.ViewModel.DetailText = DetailText;

                    // set position relative to the owner window, if any
                    if (OwnerWindow != null)
                    {
                        try
                        {
                            // Assigning Owner throws, for example when that window has already
                            // been closed. The catch keeps the dialog usable by centring it on the
                            // screen instead.
                            msg.Owner = OwnerWindow;
                            msg.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                        }
                        catch (Exception)
                        {
                            msg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                        }
                    }
                    else
                    {
                        msg.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }

                    // analyse any exceptions to be shown
                    msg.StartErrorAnalysis(LastException);
                    if (LastException != null)
                    {
                        // Frame 1 is the method that called this core Show. When the call came in
                        // through one of the wrapper overloads or the ShowThreadWait lambda, that
                        // frame is the wrapper itself.
                        StackTrace st = new StackTrace();
                        System.Reflection.MethodBase method = st.GetFrame(1).GetMethod();
                        msg.ViewModel.FehlerErzeuger = method.ReflectedType.Namespace + "." + method.ReflectedType.Name + "." + method.Name;
                    }                    

                    // activate the window and show the messagebox
                    msg._DialogVisible = true;
                    // Blocks until SetResults assigns DialogResult or the window is closed.
                    msg.ShowDialog(false);
                    if(OwnerWindow != null)
                        OwnerWindow.Activate();

                    // Maps Result back to a label for the log by comparing it with each button's
                    // parameter. For example, YesNo closed by the title bar gives No, which
                    // matches Button2, so "Nein" is logged. Any result that matches neither
                    // Button1 nor Button2 is credited to Button3's label, even when Button3 was
                    // hidden.
                    if (viewmodel.Button1CommandParameter == msg.Result)
                        pressedButton = viewmodel.Button1Content?.ToString();
                    else if (viewmodel.Button2CommandParameter == msg.Result)
                        pressedButton = viewmodel.Button2Content?.ToString();
                    else
                        pressedButton = viewmodel.Button3Content?.ToString();
                     

                    // Returning from inside the try still runs the finally block, so the log entry
                    // is written before the caller gets the result.
                    return msg.Result;
                }
                finally
                {
                    // Reset even on failure, so a late SetResults call no longer tries to assign
                    // DialogResult.
                    if(msg != null)
                        msg._DialogVisible = false;
                    // Only Button1 is always included in the label list. Button2 and Button3 are
                    // appended with "|" when they are not blank. The default YesNoCancel labels
                    // give "Ja|Nein|Abbrechen", and Ok gives "Ok".
                    if (pressedButton != "#_Error")
                        LogMsg(WindowTitle, Caption, DetailText, CustomButtons.Button1Content + (!string.IsNullOrWhiteSpace(CustomButtons.Button2Content) ? "|" + CustomButtons.Button2Content : "") +
                            (!string.IsNullOrWhiteSpace(CustomButtons.Button3Content) ? "|" + CustomButtons.Button3Content : ""), MsgIconDataTemplateKey, pressedButton, msgstart, DateTime.Now, LastException);
                }
            }
        }
        /// <summary>
        /// initial visibility of advanced option buttons
        /// also resets ViewModel to prevent the InitialAnalysisTab to jump forward
        /// (InitialAnalysisTab changes to AnalysisTab, when solution is already set)
        /// </summary>
        private void SetInitialValues()
        {
            // A new Msg starts with all three panels closed, so the initial analysis tab is not
            // advanced by a leftover solution flag.
            ViewModel.HasSolution = false;
            ViewModel.IsExceptionAnalyzer = false;
            ViewModel.IsErrorReport = false;
        }
        #endregion

        #region Show

        /// <summary>
        /// Main entry point for message boxes.
        /// Shows the MsgBox. Returns not until the MessageBox was closed.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">predefined set of buttons and button captions to choose from</param>
        /// <param name="MsgIconDataTemplateKey">key in the Msg ResourceDictionary for the icon in a datatemplate</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        [DebuggerStepThrough]
        public static MsgResult Show(String WindowTitle, String Caption, String DetailText, MsgButtons MsgButton, string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // Off the UI thread, ShowThreadWait sends the call back through the dispatcher, and it
            // returns to this overload on the UI thread.
            if (!Application.Current.Dispatcher.CheckAccess())
            {
                return ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, MsgIconDataTemplateKey, DefaultButton, LastException);
            }
            else
            {
                // Builds the default German labels for the predefined set, then goes on to the
                // core Show. Each of the ten MsgButtons values has a case. A value without one
                // would leave every label null.
                MsgButtonsCustom mBC = new MsgButtonsCustom();
                mBC.MsgButtons = MsgButton;
                switch (MsgButton)
                {
                    case MsgButtons.Ok:
                        mBC.Button1Content = "Ok";
                        break;
                    case MsgButtons.AcceptDecline:
                        mBC.Button1Content = "Akzeptieren";
                        mBC.Button2Content = "Ablehnen";
                        break;
                    case MsgButtons.AcceptDeclineIgnore:
                        mBC.Button1Content = "Akzeptieren";
                        mBC.Button2Content = "Ablehnen";
                        mBC.Button3Content = "Ignorieren";
                        break;
                    case MsgButtons.IgnoreCancel:
                        mBC.Button1Content = "Ignorieren";
                        mBC.Button2Content = "Abbrechen";
                        break;
                    case MsgButtons.OkCancel:
                        mBC.Button1Content = "Ok";
                        mBC.Button2Content = "Abbrechen";
                        break;
                    case MsgButtons.RetryIgnore:
                        mBC.Button1Content = "Wiederholen";
                        mBC.Button2Content = "Ignorieren";
                        break;
                    case MsgButtons.RetryCancel:
                        mBC.Button1Content = "Wiederholen";
                        mBC.Button2Content = "Abbrechen";
                        break;
                    case MsgButtons.RetryIgnoreCancel:
                        mBC.Button1Content = "Wiederholen";
                        mBC.Button2Content = "Ignorieren";
                        mBC.Button3Content = "Abbrechen";
                        break;
                    case MsgButtons.YesNo:
                        mBC.Button1Content = "Ja";
                        mBC.Button2Content = "Nein";
                        break;
                    case MsgButtons.YesNoCancel:
                        mBC.Button1Content = "Ja";
                        mBC.Button2Content = "Nein";
                        mBC.Button3Content = "Abbrechen";
                        break;
                }
                return Show(WindowTitle, Caption, DetailText, mBC, MsgIconDataTemplateKey, DefaultButton, LastException);
            }
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="MsgButton">predefined set of buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        [DebuggerStepThrough]
        public static MsgResult Show(String WindowTitle, String Caption, String DetailText, MsgButtons MsgButton, MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // Maps the icon to its template key, then goes on to the predefined-button overload.
            return Show(WindowTitle, Caption, DetailText, MsgButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        /// <summary>
        /// Shows the MsgBox. Returns not until the MessageBox was closed.
        /// </summary>
        /// <param name="WindowTitle">title for the MessageBox</param>
        /// <param name="Caption">caption text</param>
        /// <param name="DetailText">detail message under the caption</param>
        /// <param name="CustomButtons">set of buttons and button captions to choose from</param>
        /// <param name="MsgIcon">icon to choose from</param>
        /// <param name="DefaultButton">sets the default button (activated by pressing enter)</param>
        /// <param name="LastException">exception to be shown in the error analysis tab (if not null)</param>
        [DebuggerStepThrough]
        public static MsgResult Show(String WindowTitle, String Caption, String DetailText, MsgButtonsCustom CustomButtons, MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception LastException = null)
        {
            // Maps the icon to its template key, then goes on to the core Show with the caller's
            // own labels.
            return Show(WindowTitle, Caption, DetailText, CustomButtons, IconDictionary[MsgIcon], DefaultButton, LastException);
        }
        #endregion

        #region Helper Methods

        /// <summary>
        /// Result is overwritten on every call, but the dialog is closed only once, and only while
        /// it is shown modally. _ResultSet is set before DialogResult because assigning
        /// DialogResult closes the window and raises Closing. At that point Msg_Closing must
        /// already see the flag, or it would replace the button's result.
        /// </summary>
        private void SetResults(MsgResult CommandParameter)
        {
            Result = CommandParameter;
            if (_DialogVisible && !_ResultSet)
            {
                _ResultSet = true;
                DialogResult = true;
            }
        }

        /// <summary>
        /// Builds a plain-text report of the caption, the detail text, the message time and every
        /// entry in Errors. Then one lazy regex pass removes each text from "&lt;" to the nearest
        /// "&gt;". For example, "Fehler in &lt;b&gt;Datei&lt;/b&gt;" becomes "Fehler in Datei".
        /// Text between two unrelated angle brackets on one line is removed too, so "a &lt; b und c
        /// &gt; d" becomes "a  d". The dot does not match line breaks, so brackets on different
        /// lines survive.
        /// </summary>
        private string SerializeException()
        {
            // Schreibe eine Zeile mit dem Titel der Meldung und der DetailText-Meldung; entferne alle XML-Tags, so lange, bis es keinen < und kein > mehr gibt.
            String errorReport = "Meldung: \"" + ViewModel.Caption + "\"" + "\r\n\r\n" + ViewModel.DetailText + "\r\n\r\nZeit: " + ViewModel.MessageTime.ToString();
            // Errors is filled only by StartErrorAnalysis, so this section and the loop below add
            // text only when the dialog was shown with an exception.
            if (ViewModel.Errors.Count > 0)
                errorReport += "\r\n\r\nDetaillierte Fehlermeldung(en): \r\nFehlerquelle: " + ViewModel.FehlerErzeuger + "\r\n\r\n";

            // Schreibe für jede Fehlermeldung den Datentyp, dann je eine Zeile mit der Message, der Methode, dem StackTrace und anschließend die zugeordnete window class ( declaring type )
            foreach (ExceptionItem item in ViewModel.Errors)
            {
                // Each member that may be null is replaced by " -", so one missing part does not
                // break the report. Entries follow the order of Errors, from the outermost
                // exception to the innermost.
                errorReport += "Exceptionname: " + item.UserFriendlyExceptionName + " - " + item.Exception.GetType().ToString() +
                                       "\r\nSource: " + ((item.Exception.Source == null) ? " -" : item.Exception.Source.ToString()) +
                                       "\r\nMethode: " + ((item.Exception.TargetSite == null || item.Exception.TargetSite.Name == null) ? " -" : item.Exception.TargetSite.Name.ToString()) +
                                       "\r\nMessage: " + ((string.IsNullOrEmpty(item.Exception.Message)) ? " -" :item.Exception.Message) +
                                       "\r\nStacktrace: " + ((item.Exception.StackTrace == null) ? " -" : item.Exception.StackTrace.ToString()) +
                                       "\r\n\r\nDeclaringType: " + ((item.Exception.TargetSite == null || item.Exception.TargetSite.DeclaringType == null) ? " -" : item.Exception.TargetSite.DeclaringType.ToString()) +
                                       "\r\n\r\nTargetSite: " + ((item.Exception.TargetSite == null) ? " -" : item.Exception.TargetSite.ToString()) + "\r\n\r\n";
            }

            // Suche nach Pärchen von "<" und ">" und lösche alles dazwischen, einschließlich dieser Begrenzungszeichen.
            return Regex.Replace(errorReport, @"<.*?>", string.Empty);
        }

        /// <summary>
        /// ignore 'close window' - result is given by buttons
        /// </summary>
        private void Msg_Closing(object sender, EventArgs e)
        {
            // Runs on every close, including the close caused by a button click. The _ResultSet
            // check keeps the button's result in that case. Otherwise the cancel-role button wins,
            // checked in the order Button3, Button2, Button1, with Cancel as a last resort. For
            // example, closing YesNoCancel returns Cancel, YesNo returns No, and Ok returns Ok.
            if (!_ResultSet)
            {
                SetResults(ViewModel.Button3IsCancel ? ViewModel.Button3CommandParameter : ViewModel.Button2IsCancel ? ViewModel.Button2CommandParameter : ViewModel.Button1IsCancel ? ViewModel.Button1CommandParameter : MsgResult.Cancel);
            }
        }

        /// <summary>
        /// no minimized windows (have to be restored)
        /// </summary>
        private void Msg_StateChanged(object sender, EventArgs e)
        {
            // A minimized modal dialog would hide the prompt while its owner stays blocked, so the
            // window is put straight back to normal.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }
        }

        /// <summary>
        /// prepares the error analysis by adding the given exception and all inner exceptions to ViewModel.Errors as ExceptionItems
        /// </summary>
        /// <param name="Exception">Exception to be analysed</param>
        private void StartErrorAnalysis(Exception Exception)
        {
            // Clearing first makes Errors hold only this exception's chain, so the error-report
            // command reflects the exception of this showing.
            ViewModel.Errors.Clear();
            ViewModel.Exception = Exception;

            if (Exception != null)
            {
                // Follows InnerException only, from the outermost exception to the innermost. An
                // AggregateException therefore contributes only its first inner exception. For
                // example, a TargetInvocationException wrapping an IOException gives two entries,
                // and the IOException is selected.
                Exception j = Exception;
                while (j != null)
                {
                    ViewModel.Errors.Add(new ExceptionItem(j));
                    j = j.InnerException;
                }
                ViewModel.SelectedErrorItem = ViewModel.Errors.LastOrDefault();
            }
        }
        #endregion

        #region Erweiterung 1.6: Übermittlung von exception reports per EMail
        /// <summary>
        /// diese e-mail adresse wird standardmäßig für Fehlerberichte genutzt.
        /// </summary>
        static string _EMail;
        /// <summary>
        /// Only a value the MailAddress constructor accepts is stored. Null, an empty string or an
        /// unparsable value such as "abc" store null instead.
        /// </summary>
        public static string EMail { get { return _EMail; } set { if (!String.IsNullOrEmpty(value)) { try { MailAddress m = new MailAddress(value); _EMail = value; } catch (Exception) { _EMail = null; } } else _EMail = null; } }
        #endregion

        #region Transmitting exceptions as "Error Report" via email to support
        public static String ActivationNo = null;
        public static String WebServiceAddress = null;
        public static String DbName = null;
        public static String Username = null;
        public static String LoginName = null;
        public static String PriletraInfoDataUrl = null;
        public static String PriletraInfoLinkSchema = null;
        public static String PriletraInfoUrl = null;

        /// <summary>
        /// TripleDES encryption
        /// </summary>
        static TripleDESCryptoServiceProvider _TripleDES;
        /// <summary>
        /// SHA-1 of the key's UTF-16 bytes is 20 bytes long. Array.Resize cuts it down or pads it
        /// with zero bytes to the requested length. For a 24-byte key, all 20 hash bytes are used
        /// plus four zero bytes. For an 8-byte IV, the first 8 hash bytes are used.
        /// </summary>
        private static byte[] TruncateHash(string key, int length)
        {
            var sha1 = new SHA1CryptoServiceProvider();

            // Hash the key.
            var keyBytes = System.Text.Encoding.Unicode.GetBytes(key);
            var hash = sha1.ComputeHash(keyBytes);

            // Truncate or pad the hash.
            Array.Resize(ref hash, length);
            return hash;
        }
        /// <summary>
        /// Created on first access and then reused by every instance. The provider's default sizes
        /// are a 192-bit key and a 64-bit block, so KeySize / 8 gives 24 and BlockSize / 8 gives 8
        /// bytes for TruncateHash.
        /// </summary>
        static public TripleDESCryptoServiceProvider TripleDES
        {
            get
            {
                if (_TripleDES == null)
                {
                    _TripleDES = new TripleDESCryptoServiceProvider();
                    _TripleDES.Key = TruncateHash("<encryption-key>", _TripleDES.KeySize / 8);
                    _TripleDES.IV = TruncateHash("", _TripleDES.BlockSize / 8);
                }
                return _TripleDES;
            }
        }
        /// <summary>
        /// Encrypts the UTF-16 bytes of the text and returns them as Base64. With the default PKCS7
        /// padding, five characters give 10 bytes, which are padded to one 16-byte output and then
        /// 24 Base64 characters.
        /// </summary>
        public string EncryptData(string plaintext)
        {
            // Convert the plaintext string to a byte array.
            byte[] plaintextBytes = System.Text.Encoding.Unicode.GetBytes(plaintext);

            // Create the stream.
            System.IO.MemoryStream ms = new System.IO.MemoryStream();

            // Create the encoder to write to the stream.
            CryptoStream encStream = new CryptoStream(ms, TripleDES.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write);

            // Use the crypto stream to write the byte array to the stream.
            encStream.Write(plaintextBytes, 0, plaintextBytes.Length);
            // FlushFinalBlock writes the padded last block. Without it, ms would lack the final
            // block and the output could not be decrypted.
            encStream.FlushFinalBlock();

            // Convert the encrypted stream to a printable string.
            return Convert.ToBase64String(ms.ToArray());
        }
        /// <summary>
        /// Sends a report to Priletra-Support via Email
        /// </summary>
        /// <param name="Comment">Comment of the user</param>
        /// <param name="Title">Summary of the MessageBox (title, caption, result, why/how</param>
        /// <param name="Exception">The exception</param>
        private async void SendErrorReport(string Comment, string Title, string Message, Exception Exception)
        {
            // The busy indicator is set before the try and cleared in finally, so it is removed
            // whether the send succeeds, fails or throws. A false result keeps the report panel
            // open, so the user can try again.
            ViewModel.SetBusy("Problembericht wird erstellt...");
            try
            {
                // Exceptions from building the HTML text or from the delegate are both caught
                // below. Because the method is async void, they would otherwise reach the
                // dispatcher as unhandled exceptions.
                if (await SendErrorReportDelegate(ViewModel.EMail, Comment, Title, Message, GenerateHtmlEncodedExceptionText(Exception), ViewModel.Number))
                    ViewModel.IsErrorReport = false;
            }
            catch (Exception e)
            {
                MessageBox.Show("Der Problembericht konnte nicht gesendet werden.\r\n\r\n" + e.Message, "Fehler", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
            finally
            {
                ViewModel.ClearBusy();
            }
        }

        /// <summary>
        /// Walks the InnerException chain and writes one list item per exception, adding error code
        /// and SQL error messages for SqlException and document details for PrintException. Line
        /// breaks in message, stack trace and declaring type become "&lt;br /&gt;". The whole
        /// markup is then HTML-encoded, so "&lt;li&gt;" arrives as "&amp;lt;li&amp;gt;". With a
        /// null exception, only the heading and the closing tags are produced.
        /// </summary>
        private string GenerateHtmlEncodedExceptionText(Exception Exception)
        {
            String text = "<li><u>Ausnahme(n):</u><ul>";
            while (Exception != null)
            {
                text += "<li>" + Exception.GetType().ToString() + "<ul>"
                                + (Exception.Source == null ? "" : "<li>Source: " + Exception.Source.ToString() + "<br />")
                                + (Exception.TargetSite == null || Exception.TargetSite.Name == null ? "" : "<li>Methode: " + Exception.TargetSite.Name.ToString() + "</li>")
                                + ((Exception is SqlException) ? "<li>Errorcode: " + ((SqlException)Exception).ErrorCode.ToString() + "</li>" : "")
                                + ((Exception is SqlException) ? "<li>SQL-Errors: " + ((SqlException)Exception).Errors.OfType<SqlError>().Aggregate("", (x, y) => x + "<br />" + y.Message) + "</li>" : "")
                                + ((Exception is PrintException) ? "<li>PrintDocument: " + ((PrintException)Exception).PrintDocumentDisplayText + "</li>" : "")
                                + ((Exception is PrintException) ? "<li>PrintSubId: " + (((PrintException)Exception).PrintDocumentId == null ? "-" : ((PrintException)Exception).PrintDocumentId.Value.ToString()) + "</li>" : "")
                                + (string.IsNullOrEmpty(Exception.Message) ? "" : "<li>Message: <br />" + Exception.Message.Replace(Environment.NewLine, "<br />") + "</li>")
                                + (Exception.StackTrace == null ? "" : "<li>Stacktrace: <br />" + Exception.StackTrace.ToString().Replace(Environment.NewLine, "<br />") + "</li>")
                                + (Exception.TargetSite == null || Exception.TargetSite.DeclaringType == null ? "" : "<li>DeclaringType: " + Exception.TargetSite.DeclaringType.ToString().Replace(Environment.NewLine, "<br />") + "</li>")
                                + (Exception.TargetSite == null ? "" : "<li>TargetSite: " + Exception.TargetSite.ToString() + "</li>")
                                + "</ul></li>";
                // Advances to the inner exception. The loop ends after the innermost one, whose
                // InnerException is null.
                Exception = Exception.InnerException;
            }
            text += "</ul>";
            return WebUtility.HtmlEncode(text);
        }

        /// <summary>
        /// error analysis needs both the loading of the MessageBox finished (model not valid) and prepared viewmodel
        /// </summary>
        private void Msg_Loaded(object sender, RoutedEventArgs e)
        {
            // Refreshes only after loading, because the error analysis needs both the finished
            // window and the view model that Show filled in beforehand. Activate then brings the
            // dialog to the front.
            ViewModel.Refresh();
            Activate();
        }
        #endregion
    }
}
