/*
 * Drives an error dialog. Assigning Exception flattens it and its InnerException chain into
 * Errors, selects the first entry and fills in a default title and description where none were
 * set. Two header buttons toggle ViewMode between the main view and a detail or report view. The
 * report view sends Title, Description, EMail, Comment and the exception through
 * ErrorReportController. GetErrorText builds a plain-text dump for the clipboard, and Number
 * derives a short reference code from the exception.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Media;

using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs.Controls;
using Raldero.Components.UI;
using Raldero.Infrastructure.Contollers;

namespace Raldero.Components.Dialogs.ViewModels
{
    public class ErrorDialogViewModel : DialogViewModelBase, IDialogSupportsClipboard
    {
        private Exception _Exception;

        /// <summary>
        /// Holds the message between CreateMessage and SendAsync in SendReportCommandExecuted.
        /// </summary>
        private ErrorReportController ReportController = new Infrastructure.Contollers.ErrorReportController();

        /// <summary>
        /// PrepareErrorView clears and refills this same list instead of replacing it.
        /// </summary>
        private List<ErrorEntryViewModel> _Errors = new List<ErrorEntryViewModel>();
        public ErrorDialogViewModel() : base()
        {
            SwitchDetailViewCommand = new RelayCommand<object>("SwitchDetailViewCommand", SwitchDetailViewCommandExecuted);
            SwitchReportViewCommand = new RelayCommand<object>("SwitchReportViewCommand", SwitchReportViewCommandExecuted);
            SendReportCommand = new RelayCommand<object>("SendReportCommand", SendReportCommandExecuted);

            // Inserted at index 1, so the details button follows the first existing header item,
            // while the report button is appended at the end.
            HeaderItems.Insert(1, new DialogHeaderButton(SwitchDetailViewCommand, "Fehlerdetails zur Analyse anzeigen", "Analysis", Brushes.Gray));
            HeaderItems.Add(new DialogHeaderButton(SwitchReportViewCommand, "Fehlerbericht an den Support senden", "SendError", Brushes.Red));
        }

        public ErrorDialogViewModes ViewMode
        {
            get => GetProperty(() => ViewMode);
            set => SetProperty(() => ViewMode, value);
        }



        /// <summary>
        /// Gibt die Liste der Fehler wieder (bzw. die Inner-Exceptions)
        /// </summary>
        public List<ErrorEntryViewModel> Errors
        {
            get => _Errors;
        }

        /// <summary>
        /// Gibt die Excepion an, die im Dialogviewmodel dargestellt werden soll.
        /// </summary>
        public Exception Exception
        {
            get => _Exception;
            // Every assignment, even of the same exception, rebuilds Errors. Set Title and
            // Description before this, since the defaults below only apply while they are null.
            set
            {
                _Exception = value;
                PrepareErrorView();
            }
        }

        /// <summary>
        /// Generiert die Liste der dargestellten Exceptions (inkl. innerExceptoins)
        /// </summary>
        private void PrepareErrorView()
        {
            // Erstelle die zu darstellenden Fehler
            Errors.Clear();

            // Only the InnerException chain is followed. For example, an exception wrapping one
            // inner exception gives two entries, outer first.
            var ex = Exception;

            while (ex != null)
            {
                Errors.Add(new ErrorEntryViewModel(ex));
                ex = ex.InnerException;
            }

            // Fehler auswählen
            SelectedException = Errors.FirstOrDefault();


            // Überschrift und Anzeige einstellen
            if (Title is null)
            {
                // Only a null title is replaced; an empty string is kept.
                Title = "Eine Ausnahme ist aufgetreten";
            }

            if (Description is null)
            {
                // The text contains HTML line breaks, which GetErrorText later strips.
                Description = $"{SelectedException?.Exception?.Message}<br /><br />Etwaige weitere Angaben finden Sie  in den Fehlerdetails.";
            }
        }

        /// <summary>
        /// Gibt den oder legt den Eintrag der Fehlerliste fest, 
        /// der derzeit ausgewählt ist.
        /// </summary>
        public ErrorEntryViewModel SelectedException
        {
            get => GetProperty(() => SelectedException);
            set => SetProperty(() => SelectedException, value);
        }

        public string GetErrorText()
        {
            // Title and Description come first, then one block per entry in Errors with type,
            // source, method, message and stack trace.
            string Text = $"Meldung: {Title}\r\n\r\n{Description}";

            if (Errors.Any())
                Text += "\r\nDetaillierte Fehlermeldung(en):\r\n\r\n";

            foreach (var item in Errors)
                Text += $"Exception: {item.UserFriendlyExceptionName} - {item.Exception.GetType().ToString()}\r\nSource: {item.Exception.Source}\r\nMethode: {item.Exception.TargetSite?.Name}\r\nDeclaringType: {item.Exception.TargetSite?.DeclaringType}\r\nTargetSite: {item.Exception.TargetSite}\r\n\r\nMessage:\r\n{item.Exception.Message}\r\n\r\nStacktrace:\r\n{item.Exception.StackTrace}";

            // Removes everything from a "<" to the next ">" on the same line, so "<br />"
            // vanishes. A generic name such as "List<int>" in a message also loses "<int>".
            return Regex.Replace(Text, @"<.*?>", string.Empty);
        }

        #region Commands


        public RelayCommand<object> SwitchDetailViewCommand { get; private set; }
        /// <summary>
        /// Pressing the same button twice returns to the main view; pressing the other button
        /// switches directly to its view.
        /// </summary>
        private void SwitchDetailViewCommandExecuted() => ViewMode = (ViewMode == ErrorDialogViewModes.DetailView ? ErrorDialogViewModes.MainView : ErrorDialogViewModes.DetailView);

        public RelayCommand<object> SwitchReportViewCommand { get; private set; }
        private void SwitchReportViewCommandExecuted() => ViewMode = (ViewMode == ErrorDialogViewModes.ReportView ? ErrorDialogViewModes.MainView : ErrorDialogViewModes.ReportView);


        #endregion

        #region SendReport

        /// <summary>
        /// Starts with a preset address that the user can overwrite in the report view.
        /// </summary>
        private string _EMail = "hilfe@support.example";
        public string EMail
        {
            get => _EMail;
            set => SetProperty(ref _EMail, value, () => EMail);
        }

        public string Comment
        {
            get => GetProperty(() => Comment);
            set => SetProperty(() => Comment, value);
        }

        public string Number
        {
            get
            {
                // Hashes source, message and target method, then scales the absolute value to six
                // digits. For example, 1234567890 has log10 of about 9.09, which rounds up to 10;
                // dividing by 10^4 gives 123456. A shorter value such as 4321 is scaled up to
                // 432100.
                var value = Math.Abs((Exception.Source + Exception.Message + Exception.TargetSite?.Name + Exception.TargetSite?.DeclaringType?.Name).GetHashCode());
                value = (int)(value / Math.Pow(10, Math.Ceiling(Math.Log10(value)) - 6));

                // The prefix comes from an AssemblyMetadata entry keyed "Shortcut" on the assembly
                // of the throwing method. With no TargetSite or no such entry, it falls back to
                // "FX", e.g. "FX123456".
                string prefix = (Exception.TargetSite?.Module.Assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyMetadataAttribute), false)
                    .FirstOrDefault(x => ((System.Reflection.AssemblyMetadataAttribute)x).Key == "Shortcut") as System.Reflection.AssemblyMetadataAttribute)
                        ?.Value;

                if (prefix == null) prefix = "FX";

                // The format pads the number to at least six digits.
                return prefix + value.ToString("000000");
            }
        }



        public RelayCommand<object> SendReportCommand { get; private set; }

        public RelayCommand<object> CopyToClipboardCommand { get; set; }

        public RelayCommand<object> PrintCommand { get; set; }
        private async void SendReportCommandExecuted()
        {
            #region report
            ReportController.CreateMessage(Title, Description, EMail, Comment, Exception);

            // The busy state is set after the message is built and cleared once SendAsync returns,
            // before either result message is shown.
            SetBusy("Wird gesendet...");

            var response = await ReportController.SendAsync();

            ClearBusy();

            if (response.Success)
            {

                // The ticket number from the response is shown in bold; the message text uses HTML
                // markup.
                Msg.ShowSuccess("Problembehandlung", "Problembericht übermittelt", "Ihre Nachricht und der Inhalt der Fehlermeldung wurden an den Support übermittelt. Dieser wird sich mit Ihnen in Verbindung setzen.<br />" +
                    "Für Nachfragen beim Support geben Sie bitte folgende Ticket-Nr. an: <b>" + response.Response + "</b><br /><br />Bei E-Mail-Anfragen sollte diese Nummer im Betreff stehen.");
            }
            else
            {
                // On failure the dialog shows the response's exception message and passes the
                // exception itself along.
                Msg.Show("Problembehandlung", "Fehler bei der Übermittlung", response.Exception.Message,
                    MsgButtons.Ok, MsgIcons.ErrorMsg, MsgResult.MsgDefault, response.Exception);
            }
            #endregion report
        }


        public void CopyToClipboard()
        {
            // Clipboard errors, for example when another process holds the clipboard open, are
            // swallowed, so copying just has no effect.
            try
            {
                Clipboard.SetText(GetErrorText());
            }
            catch(Exception ex)
            {
            }
        }

        public void Print()
        {
            throw new NotImplementedException("Diese Funktion ist bisher nicht implementiert.");
        }


        #endregion
    }
}
