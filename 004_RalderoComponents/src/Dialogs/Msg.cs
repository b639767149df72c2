/*
 * Shows a themed message box and returns the button the user chose as a MsgResult. Every Show
 * overload ends in the custom-button Show: icon enums are turned into template keys through
 * IconDictionary, and button sets get default labels on the way. That core Show fills the view
 * model, calls ShowDialog and then reads Result. Callers off the UI thread are sent through
 * ShowThreadWait, which runs Show on the application dispatcher and rethrows failures; ShowThread
 * and ShowAsync queue it without waiting. The answer reaches Result through CloseDialog, and
 * OwnerWindow, LogMsg and the error-report settings are static and shared by every dialog.
 */
using Raldero.Components.ActionMenu;
using Raldero.Components.Helpers;
using Raldero.Components.Windows;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Management;
using System.Net.Mail;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Markup;

namespace Raldero.Components.Dialogs
{
    public partial class Msg : ThemedWindow
    {
        /// <summary>
        /// Maps each MsgIcons value to a resource key of a DataTemplate. The MsgIcons overloads
        /// index this map directly, so a member missing here throws KeyNotFoundException before any
        /// window is built. The core Show also checks these values to decide where the template is
        /// looked up.
        /// </summary>
        static Dictionary<MsgIcons, string> IconDictionary = new Dictionary<MsgIcons, string>()
        {
            { MsgIcons.Delete, "danger-fire"},
            { MsgIcons.ErrorMsg, "button-error"},
            { MsgIcons.Information, "button-info"},
            { MsgIcons.Ok, "button-ok"},
            { MsgIcons.Question, "button-help"},
            { MsgIcons.SecurityError, "secure-danger"},
            { MsgIcons.SecurityOk, "secure-ok"},
            { MsgIcons.SecurityWarning, "security-warning"},
            { MsgIcons.Warning, "warning"},
            { MsgIcons.None, "no-icon"},
        };

        public static Func<string, string, string, string, string, string, Task<bool>> SendErrorReportDelegate;
        /// <summary>
        /// CloseDialog writes this on every call, even after the dialog result is fixed, so the
        /// last value written is what Show returns.
        /// </summary>
        public MsgResult Result;

        /// <summary>
        /// Built in the constructor with CloseDialog as its callback, and also used as the
        /// DataContext.
        /// </summary>
        MessageboxViewModel ViewModel;
        #region LogMsg
        static Action<string, string, string, string, string, string, DateTime, DateTime, Exception> _LogMsg = null;
        /// <summary>
        /// The getter never returns null: while nothing is assigned, and again after null is
        /// assigned, it yields an empty delegate. This lets Show's finally block call it
        /// unconditionally. The arguments are, in order: window title, caption, detail text, button
        /// labels joined by '|', icon key, chosen label, start time, end time and exception.
        /// </summary>
        public static Action<string, string, string, string, string, string, DateTime, DateTime, Exception> LogMsg
        {
            get
            {
                // A fresh empty delegate is built on each read while none is stored.
                return _LogMsg ?? new Action<string, string, string, string, string, string, DateTime, DateTime, Exception>((WindowTitle, Caption, DetailText, Buttons, Icon, Result, starttime, endtime, exeption) => { });
            }
            set
            {
                _LogMsg = value;
            }
        }
        #endregion LogMsg

        /// <summary>
        /// _DialogVisible is true only from just before ShowDialog until Show's finally block.
        /// _ResultSet makes sure DialogResult is assigned at most once per window.
        /// </summary>
        bool _DialogVisible = false;
        bool _ResultSet = false;

        /// <summary>
        /// Shared by all dialogs. When it is set, each dialog tries to center on it and the window
        /// is activated again after the dialog closes.
        /// </summary>
        public static Window OwnerWindow { get; set; }

        public Msg()
        {
            // The view model must exist before InitializeHeaderItems, which binds its
            // ActionCommand. CloseDialog is handed in as the way it reports a chosen result.
            this.ViewModel = new MessageboxViewModel(CloseDialog);
            this.DataContext = ViewModel;

            InitializeHeaderItems();
            InitializeComponent();

            // Closing supplies a result when the window closes without one, and StateChanged
            // undoes minimizing.
            this.Closing += Msg_Closing;
            this.StateChanged += Msg_StateChanged;
        }

        private void InitializeHeaderItems()
        {
            // All three menu entries go to the same ActionCommand and are told apart only by the
            // parameter strings COPY, DETAIL and STARTSENDREPORT. Any handler change must keep
            // these strings in step.
            HeaderItemsSource = new ActionMenuHeaderItemModel[] { new ActionMenuHeaderItemModel( new ActionItemBase[]
            {
                new ActionItem("In die Zwischenablage kopieren", "clipboard-copy-small", ViewModel.ActionCommand, "COPY"),
                new ActionItem("Fehleranalyse...", "button-info-small", ViewModel.ActionCommand, "DETAIL"),
                new ActionItem("Fehlerbericht senden...", "send-small", ViewModel.ActionCommand, "STARTSENDREPORT"),
            })};
        }

        /// <summary>
        /// Result is always stored, but DialogResult is set only while the dialog is shown and only
        /// the first time. For example, a button click calls CloseDialog(Ok, true), which sets
        /// _ResultSet. The following Closing event then sees _ResultSet and does not pick a cancel
        /// result.
        /// </summary>
        private void CloseDialog(MsgResult msgResult, bool dialogResult)
        {
            Result = msgResult;
            if (_DialogVisible && _ResultSet == false)
            {
                _ResultSet = true;
                this.DialogResult = dialogResult;
            }
        }

        /// <summary>
        /// Attached-property setter; setting the value triggers HtmlTextChanged.
        /// </summary>
        public static void SetHtmlText(UIElement element, string value)
        {
            element.SetValue(HtmlTextProperty, value);
        }

        public static string GetHtmlText(UIElement element)
        {
            return (String)element.GetValue(HtmlTextProperty);
        }

        /// <summary>
        /// Converts the HTML to XAML, parses it as a Section and copies the inlines of its first
        /// block into the TextBlock. The target must be a TextBlock, or the cast throws. A null
        /// value leaves the existing inlines untouched. If the first block is not a Paragraph, or
        /// the parsed root is not a Section, the inlines stay cleared and the text ends up empty.
        /// </summary>
        private static void HtmlTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.NewValue != null)
            {
                String xaml = HtmlToXamlConverter.ConvertHtmlToXaml(e.NewValue?.ToString(), false);
                ((TextBlock)d).Inlines.Clear();
                if ((XamlReader.Parse(xaml) as Section)?.Blocks.FirstBlock is Paragraph paragraph)
                    ((TextBlock)d).Inlines.AddRange(paragraph.Inlines.ToList());
            }
        }

        /// <summary>
        /// Queues Show on the dispatcher with BeginInvoke and returns at once. The answer is
        /// dropped, and any exception from Show surfaces on the dispatcher rather than in the
        /// caller.
        /// </summary>
        public static void ShowThread(string WindowTitle, string Caption, string DetailText, MsgCustomButtons customButtons, MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<string, string, string, MsgCustomButtons, MsgIcons, MsgResult, Exception?>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                Msg.Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
            }), new object[]
            {
                WindowTitle,
                Caption,
                DetailText,
                customButtons,
                MsgIcon,
                DefaultButton,
                LastException
            });
        }

        /// <summary>
        /// Same as the custom-button ShowThread, but with a predefined button set whose labels are
        /// filled in by Show.
        /// </summary>
        public static void ShowThread(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton,
            MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action<string, string, string, MsgButtons, MsgIcons, MsgResult, Exception?>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                Msg.Show(wt, Cap, DText, MButton, MIcon, DefButton, LException);
            }), new object[]
            {
                WindowTitle,
                Caption,
                DetailText,
                MsgButton,
                MsgIcon,
                DefaultButton,
                LastException
            });
        }

        /// <summary>
        /// Dispatcher.Invoke blocks until Show has returned. An exception thrown inside is caught
        /// on the UI thread and rethrown here, wrapped with the original as InnerException. Show
        /// reroutes here only from other threads, and it runs on the dispatcher thread when called
        /// back, so the two do not loop.
        /// </summary>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, MsgCustomButtons msgCustomButton, string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            // Stays MsgDefault if Show throws before producing an answer.
            MsgResult Result = MsgResult.MsgDefault;
            Exception lasterror = null;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action<string, string, string, MsgCustomButtons, string, MsgResult, Exception?>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                try { Result = Msg.Show(wt, Cap, DText, MButton, MIcon, DefButton, LException); }
                catch (Exception mex) { lasterror = mex; }
            }), new object[]
            {
                WindowTitle,
                Caption,
                DetailText,
                msgCustomButton,
                MsgIconDataTemplateKey,
                DefaultButton,
                LastException
            });

            if (lasterror != null)
            {
                throw new Exception("Fehler bei der Anzeige einer Meldung.", lasterror);
            }

            return Result;
        }

        /// <summary>
        /// The icon enum is resolved on the calling thread, so an unmapped member throws here
        /// before anything is dispatched.
        /// </summary>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, MsgCustomButtons msgCustomButton,
            MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            return ShowThreadWait(WindowTitle, Caption, DetailText, msgCustomButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        /// <summary>
        /// The blocking counterpart for predefined button sets; capture and rethrow work as in the
        /// custom-button overload.
        /// </summary>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton,
            string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {

            MsgResult Result = MsgResult.MsgDefault;
            Exception lasterror = null;

            System.Windows.Application.Current.Dispatcher.Invoke(new Action<string, string, string, MsgButtons, string, MsgResult, Exception?>((wt, Cap, DText, MButton, MIcon, DefButton, LException) =>
            {
                try { Result = Msg.Show(wt, Cap, DText, MButton, MIcon, DefButton, LException); }
                catch (Exception mex) { lasterror = mex; }
            }), new object[]
			{
                WindowTitle,
                Caption,
                DetailText,
                MsgButton,
                MsgIconDataTemplateKey,
                DefaultButton,
                LastException
            });

            if (lasterror != null)
            {
                throw new Exception("Fehler bei der Anzeige einer Meldung.", lasterror);
            }

            return Result;
        }

        /// <summary>
        /// Resolves the icon key on the calling thread, then waits like the string-key overload.
        /// </summary>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton,
            MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            return ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        /// <summary>
        /// All other Show and ShowThreadWait paths end here, and this is the only place a window is
        /// built, shown and logged.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgCustomButtons customButtons, string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            // Without a WPF application nothing is shown or logged, and MsgDefault is returned.
            if (System.Windows.Application.Current == null)
            {
                return MsgResult.MsgDefault;
            }

            // The window must be built on the dispatcher thread, so other threads hand the call to
            // ShowThreadWait, which comes back here on the UI thread.
            if (System.Windows.Application.Current.Dispatcher.CheckAccess() == false)
            {
                return ShowThreadWait(WindowTitle, Caption, DetailText, customButtons, MsgIconDataTemplateKey, DefaultButton, LastException);
            }

            // Taken before the window is built; the log receives it together with the closing
            // time.
            DateTime starttime = DateTime.Now;

            // A sentinel that stays in place if anything throws before the chosen label is
            // computed. The finally block then skips logging, so failed calls are never logged.
            String result = "#_Error";
            Msg? mw = null;
            try
            {
                mw = new Msg();
                // Clears any cursor forced on the whole application so the dialog shows the normal
                // pointer.
                Mouse.OverrideCursor = null;
                mw.SetInitialValues();

                var vm = mw.ViewModel;
                // All buttons start collapsed, and each case reveals only the buttons it uses. A
                // MsgButtons value without a case therefore shows no buttons.
                vm.Button1Visibility = vm.Button2Visibility = vm.Button3Visibility = Visibility.Collapsed;

                // In most cases, Button1 is default when DefaultButton is MsgDefault or its own
                // result, and the other buttons only when DefaultButton names their result. For
                // example, YesNoCancel with DefaultButton No makes Button2 the default. The
                // IsCancel flags pick the result that Msg_Closing reports when the window closes
                // without a click.
                switch (customButtons.MsgButtons)
                {
                    // The single button is both the default and the cancel button.
                    case MsgButtons.Ok:
                        vm.Button1CommandParameter = MsgResult.Ok;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = true;
                        vm.Button1IsCancel = true;
                        break;
                    case MsgButtons.AcceptDecline:
                        vm.Button1CommandParameter = MsgResult.Accept;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Accept;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Decline;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Decline;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.IgnoreCancel: //same as YesNo
                        vm.Button1CommandParameter = MsgResult.Ignore;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Ignore;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Cancel;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.OkCancel:
                        vm.Button1CommandParameter = MsgResult.Ok;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Ok;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Cancel;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.RetryIgnore:
                        vm.Button1CommandParameter = MsgResult.Retry;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Ignore;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.RetryCancel:
                        vm.Button1CommandParameter = MsgResult.Retry;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Cancel;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.RetryIgnoreCancel:
                        vm.Button1CommandParameter = MsgResult.Retry;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Retry;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Ignore;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                        // With three buttons, the cancel role moves from Button2 to Button3.
                        vm.Button2IsCancel = false;
                        vm.Button3CommandParameter = MsgResult.Cancel;
                        vm.Button3Content = customButtons.Button3Content;
                        vm.Button3Visibility = Visibility.Visible;
                        vm.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                        vm.Button3IsCancel = true;
                        break;
                    case MsgButtons.AcceptDeclineIgnore:
                        vm.Button1CommandParameter = MsgResult.Accept;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Accept;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Decline;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Decline;
                        vm.Button2IsCancel = false;
                        vm.Button3CommandParameter = MsgResult.Ignore;
                        vm.Button3Content = customButtons.Button3Content;
                        vm.Button3Visibility = Visibility.Visible;
                        vm.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Ignore;
                        // No button in this set is marked cancel, so closing the window without a
                        // click falls through to MsgResult.Cancel in Msg_Closing.
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.YesNo:
                        vm.Button1CommandParameter = MsgResult.Yes;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = (DefaultButton == MsgResult.MsgDefault) || (DefaultButton == MsgResult.Yes);
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.No;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = (DefaultButton != MsgResult.MsgDefault) && (DefaultButton == MsgResult.No);
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        break;
                    case MsgButtons.YesNoCancel:
                        vm.Button1CommandParameter = MsgResult.Yes;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Yes;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.No;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.No;
                        vm.Button2IsCancel = false;
                        vm.Button3CommandParameter = MsgResult.Cancel;
                        vm.Button3Content = customButtons.Button3Content;
                        vm.Button3Visibility = Visibility.Visible;
                        vm.Button3IsDefault = DefaultButton != MsgResult.MsgDefault && DefaultButton == MsgResult.Cancel;
                        vm.Button3IsCancel = true;
                        break;
                    // Results are Button1, Button2 and Button3 rather than fixed meanings. Button2
                    // is the cancel button.
                    case MsgButtons.Custom:
                        vm.Button1CommandParameter = MsgResult.Button1;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.Button1;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Button2;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton == MsgResult.Button2;
                        vm.Button2IsCancel = true;
                        vm.Button3IsCancel = false;
                        // Button3 appears only when its content is not null; an empty string still
                        // shows it.
                        if (customButtons.Button3Content != null)
                        {
                            vm.Button3CommandParameter = MsgResult.Button3;
                            vm.Button3Content = customButtons.Button3Content;
                            vm.Button3Visibility = Visibility.Visible;
                            vm.Button3IsDefault = DefaultButton == MsgResult.Button3;
                        }
                        break;
                    // Unlike the other sets, MsgDefault makes the last button (No) the default,
                    // and that button is also the cancel button.
                    case MsgButtons.Custom1YesNo:
                        vm.Button1CommandParameter = MsgResult.Custom1;
                        vm.Button1Content = customButtons.Button1Content;
                        vm.Button1Visibility = Visibility.Visible;
                        vm.Button1IsDefault = DefaultButton == MsgResult.Custom1;
                        vm.Button1IsCancel = false;
                        vm.Button2CommandParameter = MsgResult.Yes;
                        vm.Button2Content = customButtons.Button2Content;
                        vm.Button2Visibility = Visibility.Visible;
                        vm.Button2IsDefault = DefaultButton == MsgResult.Yes;
                        vm.Button2IsCancel = false;
                        vm.Button3CommandParameter = MsgResult.No;
                        vm.Button3Content = customButtons.Button3Content;
                        vm.Button3Visibility = Visibility.Visible;
                        vm.Button3IsDefault = DefaultButton == MsgResult.MsgDefault || DefaultButton == MsgResult.No;
                        vm.Button3IsCancel = true;
                        break;
                }

                // Built-in keys from IconDictionary are looked up from the window itself, and
                // other keys from application resources. FindResource throws if the key is
                // missing, and the cast throws if the resource is not a DataTemplate.
                mw.ViewModel.Icon = MsgIconDataTemplateKey;
                if (IconDictionary.ContainsValue(MsgIconDataTemplateKey))
                {
                    mw.ViewModel.IconTemplate = (DataTemplate)mw.FindResource(MsgIconDataTemplateKey);
                }
                else
                {
                    mw.ViewModel.IconTemplate = (DataTemplate)System.Windows.Application.Current.FindResource(MsgIconDataTemplateKey);
                }
                
                mw.Title = WindowTitle;
                mw.ViewModel.Caption = Caption;
                mw.ViewModel.DetailText = DetailText;

                // If assigning Owner throws, the dialog still opens, centered on the screen
                // instead.
                if (OwnerWindow != null)
                {
                    try
                    {
                        mw.Owner = OwnerWindow;
                        mw.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    }
                    catch (Exception)
                    {
                        mw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    }
                }
                else
                    mw.WindowStartupLocation = WindowStartupLocation.CenterScreen;

                // Fills the error list from the exception chain before the window opens.
                mw.StartErrorAnalysis(LastException);

                // Set only now, so CloseDialog cannot assign DialogResult before ShowDialog has
                // started.
                mw._DialogVisible = true;
                mw.ShowDialog(false);

                // Hands focus back to the shared owner once the dialog is gone.
                if (OwnerWindow != null)
                {
                    OwnerWindow.Activate();
                }

                // The chosen label for the log. Result is compared with Button1, then Button2, and
                // any other result takes Button3's content, whether that button was shown or not.
                // A null label gives null, which is not the sentinel, so the call is still logged.
                result = (vm.Button1CommandParameter == mw.Result ? vm.Button1Content : vm.Button2CommandParameter == mw.Result ? vm.Button2Content : vm.Button3Content)?.ToString();

                // The finally block still runs after this return value is taken.
                return mw.Result;
            }
            finally
            {
                // Cleared so that any later CloseDialog call no longer touches DialogResult.
                if (mw != null)
                {
                    mw._DialogVisible = false;
                }

                // Runs only when the chosen label was computed, so exceptions propagate unlogged.
                if (result != "#_Error")
                {
                    // Labels are joined with '|', and blank second or third labels are left out.
                    // YesNoCancel, for example, logs "Ja|Nein|Abbrechen". A null first label adds
                    // nothing to the string.
                    LogMsg(WindowTitle, Caption, DetailText, customButtons.Button1Content +
                        (String.IsNullOrWhiteSpace(customButtons.Button2Content) ? "" : "|" + customButtons.Button2Content) +
                        (String.IsNullOrWhiteSpace(customButtons.Button3Content) ? "" : "|" + customButtons.Button3Content),
                        MsgIconDataTemplateKey, result, starttime, DateTime.Now, LastException);
                }
            }
        }

        void SetInitialValues()
        {
            ViewModel.HasSolution = false;
        }

        /// <summary>
        /// Gives each predefined button set its default labels, then calls the custom-button Show.
        /// Sets without a case here, such as Custom and Custom1YesNo, pass on null labels.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton,
            string MsgIconDataTemplateKey, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            // Like the custom-button overload, nothing is shown and MsgDefault is returned when
            // there is no WPF application.
            if (System.Windows.Application.Current == null)
            {
                return MsgResult.MsgDefault;
            }

            if (System.Windows.Application.Current.Dispatcher.CheckAccess() == false)
            {
                // Reroutes like the core overload. Without this check, the labels would be built
                // here and the thread switch would happen one level down.
                return ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, MsgIconDataTemplateKey, DefaultButton, LastException);
            }

            var msgCustomButtons = new MsgCustomButtons { MsgButtons = MsgButton };

            switch (MsgButton)
            {
                case MsgButtons.Ok:
                    msgCustomButtons.Button1Content = "Ok";
                    break;
                case MsgButtons.AcceptDecline:
                    msgCustomButtons.Button1Content = "Akzeptieren";
                    msgCustomButtons.Button2Content = "Ablehnen";
                    break;
                case MsgButtons.AcceptDeclineIgnore:
                    msgCustomButtons.Button1Content = "Akzeptieren";
                    msgCustomButtons.Button2Content = "Ablehnen";
                    msgCustomButtons.Button3Content = "Ignorieren";
                    break;
                case MsgButtons.IgnoreCancel:
                    msgCustomButtons.Button1Content = "Ignorieren";
                    msgCustomButtons.Button2Content = "Abbrechen";
                    break;
                case MsgButtons.OkCancel:
                    msgCustomButtons.Button1Content = "Ok";
                    msgCustomButtons.Button2Content = "Abbrechen";
                    break;
                case MsgButtons.RetryIgnore:
                    msgCustomButtons.Button1Content = "Wiederholen";
                    msgCustomButtons.Button2Content = "Ignorieren";
                    break;
                case MsgButtons.RetryCancel:
                    msgCustomButtons.Button1Content = "Wiederholen";
                    msgCustomButtons.Button2Content = "Abbrechen";
                    break;
                case MsgButtons.RetryIgnoreCancel:
                    msgCustomButtons.Button1Content = "Wiederholen";
                    msgCustomButtons.Button2Content = "Ignorieren";
                    msgCustomButtons.Button3Content = "Abbrechen";
                    break;
                case MsgButtons.YesNo:
                    msgCustomButtons.Button1Content = "Ja";
                    msgCustomButtons.Button2Content = "Nein";
                    break;
                case MsgButtons.YesNoCancel:
                    msgCustomButtons.Button1Content = "Ja";
                    msgCustomButtons.Button2Content = "Nein";
                    msgCustomButtons.Button3Content = "Abbrechen";
                    break;
            }

            return Show(WindowTitle, Caption, DetailText, msgCustomButtons, MsgIconDataTemplateKey, DefaultButton, LastException);
        }

        /// <summary>
        /// Turns the icon enum into its template key; an unmapped member throws
        /// KeyNotFoundException.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton,
            MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            return Show(WindowTitle, Caption, DetailText, MsgButton, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        /// <summary>
        /// Same icon lookup for the custom-button path.
        /// </summary>
        [System.Diagnostics.DebuggerStepThrough]
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgCustomButtons customButtons,
            MsgIcons MsgIcon, MsgResult DefaultButton = MsgResult.MsgDefault, Exception? LastException = null)
        {
            return Show(WindowTitle, Caption, DetailText, customButtons, IconDictionary[MsgIcon], DefaultButton, LastException);
        }

        // The shorter forms and parameter names 053's callers use; buttons and icon default to
        // the first members (Ok, Information), the rest to the defaults of the overloads above.
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgIcons icon = MsgIcons.Information,
            MsgButtons buttons = MsgButtons.Ok, MsgResult defaultButton = MsgResult.MsgDefault, Exception? exception = null)
            => Show(WindowTitle, Caption, DetailText, buttons, icon, defaultButton, exception);

        /// <summary>
        /// Icon defaults to Information.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton)
            => Show(WindowTitle, Caption, DetailText, MsgButton, MsgIcons.Information);

        /// <summary>
        /// Custom buttons with the Information icon.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgCustomButtons customButtons)
            => Show(WindowTitle, Caption, DetailText, customButtons, MsgIcons.Information);

        /// <summary>
        /// Takes the exception before the default button, unlike the core overloads, and forwards
        /// them in core order.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgButtons buttons, MsgIcons icon, Exception? exception,
            MsgResult defaultButton = MsgResult.MsgDefault)
            => Show(WindowTitle, Caption, DetailText, buttons, icon, defaultButton, exception);

        /// <summary>
        /// The exception comes right after the texts; icon and buttons default to Information and
        /// Ok.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, Exception? detail, MsgIcons icon = MsgIcons.Information,
            MsgButtons buttons = MsgButtons.Ok, MsgResult defaultButton = MsgResult.MsgDefault)
            => Show(WindowTitle, Caption, DetailText, buttons, icon, defaultButton, detail);

        /// <summary>
        /// Custom buttons with the exception placed before the default button.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgCustomButtons customButtons, MsgIcons icon, Exception? detail,
            MsgResult defaultButton = MsgResult.MsgDefault)
            => Show(WindowTitle, Caption, DetailText, customButtons, icon, defaultButton, detail);

        /// <summary>
        /// A single Ok button with the given icon.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgIcons Type)
            => Show(WindowTitle, Caption, DetailText, MsgButtons.Ok, Type);

        /// <summary>
        /// A single Ok button with an exception for the error analysis.
        /// </summary>
        public static MsgResult Show(string WindowTitle, string Caption, string DetailText, MsgIcons Type, Exception? Details)
            => Show(WindowTitle, Caption, DetailText, MsgButtons.Ok, Type, MsgResult.MsgDefault, Details);

        /// <summary>
        /// Icon comes before buttons here, the reverse of the full ShowThread overload it calls.
        /// </summary>
        public static void ShowThread(string WindowTitle, string Caption, string DetailText, MsgIcons icon = MsgIcons.Information, MsgButtons buttons = MsgButtons.Ok)
            => ShowThread(WindowTitle, Caption, DetailText, buttons, icon);

        /// <summary>
        /// Blocks for the answer, using the Information icon.
        /// </summary>
        public static MsgResult ShowThreadWait(string WindowTitle, string Caption, string DetailText, MsgButtons MsgButton)
            => ShowThreadWait(WindowTitle, Caption, DetailText, MsgButton, MsgIcons.Information);

        /// <summary>
        /// Queues Show on the UI dispatcher; the task ends with the answer.
        /// </summary>
        public static System.Threading.Tasks.Task<MsgResult> ShowAsync(string WindowTitle, string Caption, string DetailText, MsgButtons buttons = MsgButtons.Ok, MsgIcons icon = MsgIcons.Information)
            => System.Windows.Application.Current == null
                ? System.Threading.Tasks.Task.FromResult(MsgResult.MsgDefault)
                : System.Windows.Application.Current.Dispatcher.InvokeAsync(() => Show(WindowTitle, Caption, DetailText, buttons, icon)).Task;

        /// <summary>
        /// An Ok-only dialog with the Ok icon. The answer is not returned.
        /// </summary>
        public static void ShowSuccess(string WindowTitle, string Caption, string DetailText)
        {
            Msg.Show(WindowTitle, Caption, DetailText, Components.Dialogs.MsgButtons.Ok, MsgIcons.Ok, MsgResult.Ok);
        }
  
        /// <summary>
        /// Attached through SetHtmlText and GetHtmlText. The change callback rebuilds a TextBlock's
        /// inlines. The default string "htmltext" never reaches the callback, because no change
        /// occurs.
        /// </summary>
        public static readonly DependencyProperty HtmlTextProperty = DependencyProperty.RegisterAttached("HtmlText", typeof(string), typeof(Msg), new FrameworkPropertyMetadata("htmltext", HtmlTextChanged));


        #region Errorlog

        public static string ActivationNo;
        public static string WebServiceAddress;
        public static string DbName;
        public static string Username;
        public static string LoginName;
        static string _EMail;
        /// <summary>
        /// Only strings that MailAddress can parse are kept; null, empty or rejected strings store
        /// null. For example, "abc" makes the constructor throw, so the getter returns null. The
        /// getter thus yields a parseable address or null.
        /// </summary>
        public static string EMail
        {
            get { return _EMail; }
            set 
            {
                if (!String.IsNullOrEmpty(value))
				{
                    try
                    {
                        MailAddress mailaddress = new MailAddress(value);
                        _EMail = value;
                    }
                    catch (Exception)
                    {
                        _EMail = null;
                    }
                }
                else
                {
                    _EMail = null;
                }
            }
        }

		public static string PriletraInfoDataUrl;
        public static string PriletraInfoLinkSchema;
        public static string PriletraInfoUrl;

        /// <summary>
        /// Supplies a result when the window closes without one. The cancel-flagged button is
        /// checked in the order Button3, Button2, Button1, with MsgResult.Cancel if none is
        /// flagged. For example, YesNo sets Button3IsCancel false and Button2IsCancel true, so
        /// closing yields No.
        /// </summary>
        void Msg_Closing(object sender, EventArgs e)
        {
            if (_ResultSet == false)
            {
                CloseDialog(
                    ViewModel.Button3IsCancel ? ViewModel.Button3CommandParameter :
                    ViewModel.Button2IsCancel ? ViewModel.Button2CommandParameter :
                    ViewModel.Button1IsCancel ? ViewModel.Button1CommandParameter : MsgResult.Cancel, true);
            }
        }

        /// <summary>
        /// Any minimize is undone at once, so the dialog stays visible.
        /// </summary>
        void Msg_StateChanged(object sender, EventArgs e)
        {
            if (this.WindowState == System.Windows.WindowState.Minimized)
            {
                this.WindowState = System.Windows.WindowState.Normal;
            }
        }

        /// <summary>
        /// Clears the list, then walks the InnerException chain from the outermost exception in.
        /// Exception A wrapping B wrapping C gives Errors A, B, C, and the innermost, C, is
        /// selected. With null, the list stays empty and the selection is left unchanged.
        /// </summary>
        void StartErrorAnalysis(Exception? Exception)
        {
            ViewModel.Errors.Clear();
            ViewModel.Exception = Exception;
            if (Exception != null)
            {
                Exception ex = Exception;
                while (ex != null)
                {
                    ViewModel.Errors.Add(new ExceptionModel(ex));
                    ex = ex.InnerException;
                }
                ViewModel.SelectedErrorModel = ViewModel.Errors.LastOrDefault();
            }
        }

        #endregion Errorlog
    }

    /// <summary>
    /// Size and layout options for a dialog, with 600 by 400 and a 10/5 padding as defaults.
    /// </summary>
    public class DialogSettings
    {
        public double Width { get; set; } = 600;
        public double Height { get; set; } = 400;

        public ResizeMode ResizeMode { get; set; }
        public bool LoadActionMenu { get; set; }

        public double? FixedWidth { get; set; }
        public double? FixedHeight { get; set; }

        public Thickness Padding { get; set; } = new Thickness(10, 5, 10, 5);

        public string? Description { get; set; }
        public System.Windows.SizeToContent SizeToContent { get; set; }
        public bool WaitForDialog { get; set; }
        /// <summary>
        /// Resets only Width, Height and Padding; ResizeMode, the fixed sizes, Description,
        /// SizeToContent and the flags keep their values.
        /// </summary>
        public void Clear()
        {
            Width = 600;
            Height = 400;
            Padding = new Thickness(10, 5, 10, 5);
        }
    }
}
