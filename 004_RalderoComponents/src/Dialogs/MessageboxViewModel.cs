/*
 * Backs a message box that can show an exception, derive a short error code from it, look up a
 * known solution for that code, and let the user copy the details or send a report. Setting
 * Exception runs GenerateErrorCode. That method hashes stable parts of the exception into a
 * six-digit number, prefixes an assembly shortcut and starts CheckErrorSolutionAsync in the
 * background. The lookup loads an XML alias file, fills ErrorSolutionModel and sets HasSolution on
 * the UI thread, or closes the dialog at once for entries marked ignorable. Each button and action
 * string arrives through ButtonActionCommand or ActionCommand, and each button closes the dialog
 * through CloseDialogDelegate. Reports go out as HTML together with Number, while clipboard text
 * is built as plain text from Errors.
 */
using Raldero.Infrastructure.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Net;
using System.Net.Mail;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Xml.Linq;
using DevExpress.Mvvm;
using Microsoft.Data.SqlClient;
using Raldero.Components.Commands;
using Raldero.Types.Enums;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using Raldero.Components.Dialogs.Messagebox;
using Raldero.Infrastructure.Exceptions;
using Raldero.Infrastructure.Messages;
using Priletra.common;

namespace Raldero.Components.Dialogs
{
    public class MessageboxViewModel : ViewModelBase
    {
        /// <summary>
        /// Token that replaces the current database name inside stack traces, so the same fault
        /// hashes to the same code whichever database the client uses.
        /// </summary>
        private const string DbNamePlaceHolder = "[DBNAME]";

        /// <summary>
        /// Closes the dialog with the chosen MsgResult and true; called for button clicks and, on
        /// the UI dispatcher, when a found solution is marked ignorable.
        /// </summary>
        internal Action<MsgResult, bool> CloseDialogDelegate;
        /// <summary>
        /// Holds the outcome of the latest CheckErrorCode call; it is written on a worker thread
        /// inside CheckErrorSolutionAsync.
        /// </summary>
        private bool ErrorSolutionFound;
        protected override bool ChangeTrackingEnabled => false;
        /// <summary>
        /// Exception entries listed in the dialog; STARTSENDREPORT is enabled only while this has
        /// entries, and SerializeException numbers them as position/count.
        /// </summary>
        public ObservableCollection<ExceptionModel> Errors { get; set; } = new ObservableCollection<ExceptionModel >();

        /// <summary>
        /// OkDialogCommand and SendDialogCommand share the OK id, so StartSendErrorReport
        /// recognises a send only by comparing the result id with MessageResult.OK.
        /// </summary>
        protected readonly UICommand OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "Ok", IsCancel = false, IsDefault = true };
        protected readonly UICommand SendDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "Senden", IsCancel = false, IsDefault = true };
        protected readonly UICommand CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen", IsCancel = true, IsDefault = false };
        /// <summary>
        /// Captured once when the view model is created and written into the clipboard text as the
        /// message time.
        /// </summary>
        public DateTime MessageTime { get; } = DateTime.Now;

        /// <summary>
        /// The commands are built here and exposed through get-only properties, so bindings see the
        /// same instances for the whole life of the view model.
        /// </summary>
        public MessageboxViewModel(Action<MsgResult, bool> closeDialogDelegate)
        {
            CloseDialogDelegate = closeDialogDelegate;

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            ButtonActionCommand = new RelayCommand<MsgResult>(ButtonActionCommandExecuted, ButtonActionCommandCanExecute);
        }

        /// <summary>
        /// Runs each time Exception changes; with a null exception Number is cleared and no lookup
        /// starts, and in both cases the three dependent properties are re-notified at the end.
        /// </summary>
        private void GenerateErrorCode()
        {
            if (Exception != null)
            {
                int ret;
                try
                {
                    // The hashed inputs are the source, both stack traces with the database name
                    // replaced, and the target method and declaring type names; string.Concat
                    // treats null entries as empty, so missing parts add nothing.
                    ReadOnlySpan<string> message =
                    [
                        Exception.Source,
                        NormalizedStrackTrace(Exception.StackTrace),
                        NormalizedStrackTrace(Exception.GetBaseException()?.StackTrace),
                        Exception.TargetSite?.Name,
                        Exception.TargetSite?.DeclaringType?.Name
                    ];

                    ret = GenerateErrorCodeCore(string.Concat(message));
                }
                catch (Exception)
                {
                    // Fallback number when anything in the hashing throws, including the
                    // OverflowException Math.Abs raises when the four hash bytes read as
                    // int.MinValue.
                    ret = 999999;
                }

                string Shortcut = null;
                try
                {
                    // Reads the AssemblyMetadataAttribute with key "Shortcut" from the assembly
                    // that declares the throwing method of the innermost exception; any failure
                    // leaves Shortcut null.
                    Shortcut = (Exception.GetBaseException() ?? Exception)?.TargetSite
                        ?.Module?.Assembly?.GetCustomAttributes()?.OfType<AssemblyMetadataAttribute>()
                        ?.FirstOrDefault(x => x.Key == "Shortcut")?.Value;
                } catch (Exception) { }

                // A missing or empty shortcut falls back to "XZ", so every code still has a
                // two-letter prefix.
                if (string.IsNullOrEmpty(Shortcut))
                    Shortcut = "XZ";

                // The format pads to six digits: shortcut "AB" with ret 4711 gives "AB004711".
                var FinalizedErrorCode = Shortcut + ret.ToString("000000");
                // Not awaited, so Number is set and notified right away, and HasSolution and
                // ErrorSolutionModel change later when the lookup finishes.
                CheckErrorSolutionAsync(FinalizedErrorCode);
                Number = FinalizedErrorCode;
            }
            else
            {
                Number = null;
            }

            RaisePropertiesChanged(nameof(Number), nameof(HasNumber), nameof(NumberVisibility));
        }


        /// <summary>
        /// Takes the first four SHA-256 bytes as an Int32, drops the sign and keeps the last six
        /// decimal digits: -1234567890 becomes 1234567890 and then 567890, so the result lies in
        /// 0..999999.
        /// </summary>
        private int GenerateErrorCodeCore(string input)
        {
            using var sha256 = SHA256.Create();
            var hashBytes = sha256.ComputeHash(Encoding.UTF8.GetBytes(input));

            var number = BitConverter.ToInt32(hashBytes, 0);
            number = Math.Abs(number);

            var finalized =
                number % 1000000;

            return finalized;
        }


        /// <summary>
        /// Empty stack traces or an empty DbName are returned unchanged; string.Replace is ordinal
        /// and case-sensitive, so only exact occurrences of the name are replaced.
        /// </summary>
        private string NormalizedStrackTrace(string Stacktrace)
        {
            if (!string.IsNullOrEmpty(Stacktrace) && !string.IsNullOrEmpty(Msg.DbName))
                return Stacktrace.Replace(Msg.DbName, DbNamePlaceHolder);
            return Stacktrace;
        }

        [Obsolete("Nicht mehr verwenden!")]
        public override void Refresh()
        {
            RaisePropertiesChanged(nameof(ErrorSolutionModel), nameof(SolveButtonVisibility));
        }

        public Visibility SolveButtonVisibility => HasSolution.ToVisibility();
        /// <summary>
        /// The send button appears only when no solution is known and there is an exception to
        /// report.
        /// </summary>
        public Visibility SendErrorButtonVisibility => (!HasSolution && Exception != null).ToVisibility();

        public bool HasSolution
        {
            get => GetValue<bool>();
            // Whenever the flag changes, both button visibilities and ErrorSolutionModel are
            // re-notified, because they are computed from it or shown alongside it.
            set => SetValue(value, () =>
            {
                RaisePropertiesChanged(nameof(SendErrorButtonVisibility), nameof(ErrorSolutionModel), nameof(SolveButtonVisibility));
            });
        }


        /// <summary>
        /// The shortcut plus six digits, or null when there is no exception; only GenerateErrorCode
        /// assigns it.
        /// </summary>
        public string? Number { get; private set;  }
        public bool HasNumber => !string.IsNullOrEmpty(Number);
        public Visibility NumberVisibility => HasNumber.ToVisibility();

        public string Comment
        {
            get => GetValue<string>();
            set => SetProperty(() => Comment, value);
        }

        /// <summary>
        /// True only while Msg.EMail is blank, so the address field is editable only when no stored
        /// address exists.
        /// </summary>
        public bool EMailIsEnable
        {
            get => string.IsNullOrWhiteSpace(Msg.EMail);
        }

        private string _EMail;
        public string EMail
        {
            // A stored address in Msg.EMail takes precedence; the typed value kept in _EMail is
            // returned only while Msg.EMail is blank.
            get => string.IsNullOrWhiteSpace(Msg.EMail) ? _EMail : Msg.EMail;
            set
            {
                // The value is saved both in base storage and in _EMail, and EMail is raised
                // explicitly, because the getter reads _EMail rather than the base storage.
                SetProperty(() => EMail, value);
                _EMail = value;
                RaisePropertyChanged(nameof(EMail));
            }
        }

        public string Phone
        {
            get => GetValue<string>();
            set => SetProperty(() => Phone, value);
        }

        public string Icon
        {
            get => GetValue<string>();
            set => SetProperty(() => Icon, value);
        }

        public DataTemplate IconTemplate
        {
            get => GetValue<DataTemplate>();
            set => SetProperty(() => IconTemplate, value);
        }

        public string Caption
        {
            get => GetValue<string>();
            set => SetProperty(() => Caption, value);
        }

        public string DetailText
        {
            get => GetValue<string>();
            set => SetProperty(() => DetailText, value);
        }

        public Exception Exception
        {
            get => GetValue<Exception>();
            // The change callback recomputes the send button visibility and then regenerates
            // Number, which also restarts the solution lookup.
            set => SetProperty(() => Exception, value, () =>
            {
                RaisePropertyChanged(nameof(SendErrorButtonVisibility));

                GenerateErrorCode();
            });
        }

        /// <summary>
        /// The selected entry supplies the user-friendly name for the details dialog; with no
        /// selection that name is null.
        /// </summary>
        public ExceptionModel SelectedErrorModel
        {
            get => GetValue <ExceptionModel>();
            set => SetProperty(() => SelectedErrorModel, value);
        }

        /// <summary>
        /// The three button slots are plain bindable values; each button's CommandParameter is what
        /// ButtonActionCommand passes on to CloseDialogDelegate.
        /// </summary>
        public Visibility Button1Visibility
        {
            get => GetValue<Visibility>();
            set => SetProperty(() => Button1Visibility, value);
        }

        public Visibility Button2Visibility
        {
            get => GetValue<Visibility>();
            set => SetProperty(() => Button2Visibility, value);
        }

        public Visibility Button3Visibility
        {
            get => GetValue<Visibility>();
            set => SetProperty(() => Button3Visibility, value);
        }

        public object? Button1Content
        {
            get => GetValue<object?>();
            set => SetProperty(() => Button1Content, value);
        }

        public object Button2Content
        {
            get => GetValue<object>();
            set => SetProperty(() => Button2Content, value);
        }

        public object Button3Content
        {
            get => GetValue<object>();
            set => SetProperty(() => Button3Content, value);
        }

        public MsgResult Button1CommandParameter
        {
            get => GetValue<MsgResult>();
            set => SetProperty(() => Button1CommandParameter, value);
        }

        public MsgResult Button2CommandParameter
        {
            get => GetValue<MsgResult>();
            set => SetProperty(() => Button2CommandParameter, value);
        }

        public MsgResult Button3CommandParameter
        {
            get => GetValue<MsgResult>();
            set =>SetProperty(() => Button3CommandParameter, value);
        }

        public bool Button1IsDefault
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button1IsDefault, value);
        }

        public bool Button2IsDefault
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button2IsDefault, value);
        }

        public bool Button3IsDefault
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button3IsDefault, value);
        }

        public bool Button1IsCancel
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button1IsCancel, value);
        }

        public bool Button2IsCancel
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button2IsCancel, value);
        }

        public bool Button3IsCancel
        {
            get => GetValue<bool>();
            set => SetProperty(() => Button3IsCancel, value);
        }

        #region Commands

        #region ActionCommand

        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Parameters not listed in the switch are ignored silently.
        /// </summary>
        private void ActionCommandExecuted(string parameter)
        {
            switch (parameter)
            {
                case "COPY":
                    CopyToClipboard();
                    break;
                case "DETAIL":
                    ShowExceptionDetails();
                    break;
                case "SOLVE":
                    ShowErrorSolutionWindow();
                    break;
                case "STARTSENDREPORT":
                    StartSendErrorReport();
                    break;

            }
        }

        /// <summary>
        /// COPY and any unknown parameter can always run; the other actions depend on errors, an
        /// exception or a known solution being present.
        /// </summary>
        private bool ActionCommandCanExecute(string parameter)
        {
            switch (parameter)
            {
                case "STARTSENDREPORT":
                    return Errors != null && Errors.Count > 0;
                case "DETAIL":
                    return Exception != null;
                case "SOLVE":
                    return HasSolution;
                default:
                    return true;
            }
        }

        #endregion

        #region ButtonActionCommand

        public RelayCommand<MsgResult> ButtonActionCommand { get; }

        /// <summary>
        /// Every button closes the dialog and reports its own CommandParameter as the result.
        /// </summary>
        private void ButtonActionCommandExecuted(MsgResult parameter)
        {
            CloseDialogDelegate.Invoke(parameter, true);
        }

        private bool ButtonActionCommandCanExecute()
        {
            return true;
        }

        #endregion

        #region StartSendErrorReport()

        /// <summary>
        /// This view model is passed as the dialog's data, so the report dialog edits Comment,
        /// EMail and Phone on this same instance before SendErrorReport reads them.
        /// </summary>
        private void StartSendErrorReport()
        {
            var service = GetDialogService("SendErrorReportDialog");
            var result = service.ShowDialog(new UICommand[] { CancelDialogCommand, SendDialogCommand },
             "Fehlerbericht senden", this);
            // A null result means the dialog closed without any command, and nothing is sent.
            if (result == null)
                return;
            if ((MessageResult)result.Id == MessageResult.OK)
                SendErrorReport();
        }

        #endregion

        #region ShowExceptionDetails()

        /// <summary>
        /// Zeigt den Dialog mit den Ausnahmen an.
        /// </summary>
        private void ShowExceptionDetails()
        {
            var Service = GetDialogService("ErrorDetailsDialog");
            // Without a selected entry no user-friendly name is passed.
            var vm = new ExceptionDetailsWindowViewModel(SelectedErrorModel?.UserFriendlyExceptionName, Exception);
            Service.ShowDialog(new UICommand[] { OkDialogCommand },
                "Fehlerdetails", vm);
        }

        #endregion

        #region SendErrorReport()
        /// <summary>
        /// The checks run in order: a blank address stops with a warning, then an address
        /// MailAddress cannot parse stops with a second warning; only after both is the report
        /// sent, and any failure is shown in a message box instead of propagating.
        /// </summary>
        private async void SendErrorReport()
        {
            if (string.IsNullOrWhiteSpace(EMail))
            {
                MessageBox.Show(
                    "Sie müssen Ihre E-Mail-Adresse angeben oder in Ihrer Korrespondenzanschrift hinterlegen, um diese Funktion nutzen zu können. " +
                    "Sollten Sie als Administrator angemeldet sein, kann die E-Mail-Adresse in den Mandantenstammdaten hinterlegt werden.",
                    "Fehlende Angabe", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }

            try
            {
                 // Built only to validate the address; the instance is discarded, and any
                 // exception its constructor throws lands in the catch below.
                 var x = new MailAddress(EMail);
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    $"Adresse {EMail} ist nicht valide.\r\n\r\nGeben sie eine gültige E-Mail Adresse an.",
                    "Fehlerhafte Angabe", MessageBoxButton.OK, MessageBoxImage.Warning);
                return;
            }


            try
            {
                // Caption is passed as the report title and DetailText as its message.
                await SendErrorReport(Comment, Caption, DetailText, Exception);
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    "Der Problembericht konnte nicht gesendet werden.\r\n\r\n" + e.Message,
                    "Fehler", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private async Task SendErrorReport(string Comment, string Title, string Message, Exception Exception)
        {
            // The busy indicator is cleared once the delegate finishes, whether or not it throws.
            SetBusy("Problembericht wird erstellt...");
            try
            {
                // EMail is resolved again through its getter, and Number is attached so the report
                // carries the same code the user sees.
                await Msg.SendErrorReportDelegate(EMail, Comment, Title, Message, GenerateHtmlEncodedExceptionText(Exception), Number);
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Generiert die HTML encodierten Teile des zugehörigen OriginalExceptions.
        /// </summary>
        private string GenerateHtmlEncodedExceptionText(Exception Exception)
        {
            var allExceptions = "<li><u>Ausnahme(n):</u><ul>";
            while (Exception != null)
            {
                allExceptions += $"<li>{Exception.GetType()}<ul>" +
                                 $"{(Exception.Source == null ? "" : "<li>Source: " + Exception.Source + "<br />")}" +
                                 $"{(Exception.TargetSite?.Name == null ? "" : "<li>Methode: " + Exception.TargetSite?.Name + "</li>")}" +
                                 $"{(Exception is not SqlException e ? "" : $"<li>Errorcode: {e.ErrorCode}</li>")}" +
                                 $"{(Exception is not SqlException e2 ? "" : "<li>SQL-Errors: " + e2.Errors.OfType<SqlError>().Aggregate("", (x, y) => x + "<br />" + y.Message) + "</li>")}" +
                                 $"{(Exception is not PrintException e3 ? "" : "<li>PrintDocument: " + e3.PrintDocumentDisplayText + "</li>")}" +
                                 $"{(Exception is not PrintException e4 ? "" : "<li>PrintSubId: " + (e4.PrintDocumentId.HasValue ? e4.PrintDocumentId.Value.ToString() : "-") + "</li>")}" +
                                 $"{(string.IsNullOrEmpty(Exception.Message) ? "" : "<li>Message: <br />" + Exception.Message.Replace(Environment.NewLine, "<br />") + "</li>")}" +
                                 $"{(Exception.StackTrace == null ? "" : "<li>Stacktrace: <br />" + Exception.StackTrace.Replace(Environment.NewLine, "<br />") + "</li>")}" +
                                 $"{(Exception.TargetSite == null || Exception.TargetSite.DeclaringType == null ? "" : "<li>DeclaringType: " + Exception.TargetSite.DeclaringType.ToString().Replace(Environment.NewLine, "<br />") + "</li>")}" +
                                 $"{(Exception.TargetSite == null ? "" : "<li>TargetSite: " + Exception.TargetSite?.ToString() + "</li>")}" +
                                 "</ul></li>";
                // The loop stops at the innermost exception; a null argument yields only the
                // opening and closing markup.
                Exception = Exception.InnerException;
            }

            allExceptions += "</ul>";
            
            return WebUtility.HtmlEncode(allExceptions);
        }

        #endregion

        #region CopyToClipboard()

        /// <summary>
        /// Serializing happens outside the try, so the message box only covers clipboard failures.
        /// </summary>
        private void CopyToClipboard()
        {
            var clipboardText = SerializeException();
            try
            {
                Clipboard.SetText(clipboardText);
            }
            catch (Exception e)
            {
                MessageBox.Show(
                    "Der Inhalt der Nachricht konnte nicht in die Zwischenablage kopiert werden. " +
                    "Es handelt sich um einen Fehler, der u.U. auf Windows-PCs insbesondere bei der Verwendung von Terminaldiensten oder " +
                    "Remotedesktopsitzungen auftreten kann. " +
                    "\n\n" + e.Message, "Fehler");
            }
        }

        /// <summary>
        /// Builds markdown-like text: a headline, the detail text and time, then a block per Errors
        /// entry with " -" for missing values; the result goes through NormalizeText.
        /// </summary>
        private string SerializeException()
        {
            var r = $"# Meldung: \"{Caption}\"\r\n" + "\r\n" + $"{DetailText}" + $"\r\n\r\nZeit: {MessageTime}";

            if (Errors.Count > 0)
            {
                r += $"\r\n\r\n## Detaillierte Fehlermeldung(en):\r\n";
            }

            foreach (var modelException in Errors)
            {
                r += $"\r\n" +
                     $"### Ausnahme {Errors.IndexOf(modelException) + 1}/{Errors.Count}\r\n" +
                     $"- Exception: {modelException.UserFriendlyExceptionName} - {modelException.Exception.GetType()}\r\n" +
                     $"- Message: {(string.IsNullOrEmpty(modelException.Exception.Message) ? " -" : modelException.Exception.Message)}\r\n" +
                     $"- Source: {modelException.Exception.Source ?? " -"}\r\n" +
                     $"- Methode: {(modelException.Exception.TargetSite == null ? " -" : modelException.Exception.TargetSite.Name)}\r\n" +
                     $"- DeclaringType: {(modelException.Exception.TargetSite == null || modelException.Exception.TargetSite.DeclaringType == null ? " -" : modelException.Exception.TargetSite.DeclaringType.ToString())}\r\n" +
                     $"- TargetSite: {(modelException.Exception.TargetSite == null ? " -" : modelException.Exception.TargetSite.ToString())}\r\n" +
                     $"- Stacktrace: `{(modelException.Exception.StackTrace ?? " -")}`\r\n";

            }

            return NormalizeText(r);
        }

        /// <summary>
        /// A null message becomes empty. The order matters: line breaks are converted before tags
        /// are stripped so &lt;br&gt; survives as a newline, and entities are decoded last so
        /// decoded angle brackets are not removed as tags.
        /// </summary>
        private string NormalizeText(string message)
        {
            var input = message ?? string.Empty;

            // <br> → Zeilenumbruch
            input = Regex.Replace(input, @"<br\s*/?>", Environment.NewLine, RegexOptions.IgnoreCase);

            // Alle anderen HTML-Tags entfernen
            input = Regex.Replace(input, @"<.*?>", string.Empty);

            // HTML-Entities normalisieren (&amp; → &, &lt; → < usw.)
            input = WebUtility.HtmlDecode(input);

            return input;
        }
        #endregion

        #endregion 

        #region CheckErrorSolutionAsync

        /// <summary>
        /// Filled by CheckErrorCode and sent as the message payload by ShowErrorSolutionWindow.
        /// </summary>
        public ErrorSolutionModel ErrorSolutionModel
        {
            get => GetValue<ErrorSolutionModel>();
            set => SetProperty(() => ErrorSolutionModel, value);
        }

        /// <summary>
        /// Überprüft, ob es eine Lösung zu dem Fehlercode gibt -> gibt es eine Lösung, dann wird der Button zur Anzeige des Lösungsdialogs aktiviert.
        /// </summary>
        /// <param name="FinalizedErrorCode"></param>
        private async void CheckErrorSolutionAsync(string FinalizedErrorCode)
        {
            await Task.Run(() =>
            {
                // A fresh model is assigned before the lookup, so data from an earlier code is not
                // visible during a new check; the same instance is filled and then reassigned.
                ErrorSolutionModel = new ErrorSolutionModel();
                var localErrorSolutionModel = ErrorSolutionModel;
                ErrorSolutionFound = CheckErrorCode(FinalizedErrorCode, localErrorSolutionModel);
                ErrorSolutionModel = localErrorSolutionModel;

                if (ErrorSolutionFound)
                {
                    // For an ignorable entry the dialog is closed with Ok right away, and
                    // HasSolution is still set to true afterwards.
                    if (ErrorSolutionModel.IsIgnorableInUI)
                    {
                        var RequestedMsgResult = MsgResult.Ok;
                        Application.Current.Dispatcher.Invoke(() =>
                        {
                            CloseDialogDelegate(RequestedMsgResult, true);
                        });
                    }

                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        HasSolution = true;
                    });

                    return;
                }

                // Reached when nothing matched or the lookup failed.
                Application.Current.Dispatcher.Invoke(() =>
                {
                    HasSolution = false;
                });
            });
        }

        /// <summary>
        /// Reached through the SOLVE action, which is enabled only while HasSolution is true.
        /// </summary>
        public void ShowErrorSolutionWindow()
        {
            ShowErrorSolutionWindow(ErrorSolutionModel);
        }

        private void ShowErrorSolutionWindow(ErrorSolutionModel errorSolutionModel)
        {
            // Delivered through Messenger.Default to recipients registered for
            // GenericMessage<ErrorSolutionModel> with the PriletraInfo type; the callback passed
            // along does nothing.
            Messenger.Default.Send(new GenericMessage<ErrorSolutionModel>(errorSolutionModel, GenericMessageTypes.PriletraInfo, MsgResultCallback));
        }

        private void MsgResultCallback(object? Parameter)
        {
        }

        /// <summary>
        /// Prüft, ob es eine Lösung zum Fehlercode gibt
        /// </summary>
        /// <param name="errorSolutionModel">Das Modell, in das die Eigenschaften des XML-Mappings übertragen werden.</param>
        private bool CheckErrorCode(string FinalizedErrorCode, ErrorSolutionModel errorSolutionModel)
        {
            try
            {
                // When no data URL is configured, defaults are written into Msg, so later calls
                // reuse them instead of assigning again.
                if (string.IsNullOrEmpty(Msg.PriletraInfoDataUrl))
                {
                    Msg.PriletraInfoDataUrl = @"https://errorhelp.example/Data/Alias.xml";
                    Msg.PriletraInfoLinkSchema = @"https://errorhelp.example/#{0}";
                    Msg.PriletraInfoUrl = @"https://errorhelp.example/";
                }

                // XDocument.Load fetches and parses the file on every call; nothing is cached
                // here.
                var xmlDoc = XDocument.Load(Msg.PriletraInfoDataUrl);
                // Takes the first Map under the CatapultAliasFile root whose Name starts with the
                // code; for example, code "AB004711" matches Name "AB004711-IGN", which also marks
                // the entry as ignorable.
                var element = xmlDoc.Elements("CatapultAliasFile")
                    .Elements("Map")
                    .Where(x => x.Attribute("Name").Value.StartsWith(FinalizedErrorCode))
                    .FirstOrDefault();

                if (element != null)
                {
                    // The Link attribute is inserted into the {0} placeholder of
                    // PriletraInfoLinkSchema.
                    errorSolutionModel.SolutionLink = string.Format(Msg.PriletraInfoLinkSchema, element.Attribute("Link").Value);
                    errorSolutionModel.DocumentNo = element.Attribute("ResolvedId").Value;
                    errorSolutionModel.ErrorCode = FinalizedErrorCode;
                    errorSolutionModel.IsIgnorableInUI = element.Attribute("Name").Value.EndsWith("-IGN");
                    return true;
                }
            }
            catch (Exception e)
            {
                //ignore
            }

            return false;
        }
        #endregion

    }
}
