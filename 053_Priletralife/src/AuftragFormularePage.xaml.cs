/*
 * Shows the forms and documents stored for the active order and lets the user create, upload,
 * edit, open, print, send and delete them. Loading runs on a background worker: for an AGH order
 * the open report requests without a form come first, then the stored Formulare rows, each added
 * to ViewModel.Formulare as it is reported. Creating from a template goes from
 * AddFormularCommandExecuted through the template selection, ProcessForm or the variables dialog,
 * to the GetFormular overloads, which store the file and write the Formulare row. IsCreating,
 * PageIsInEditMode, FormularPage and the page's data context are shared along that path, and
 * EndEditMode resets the creation state. Opening a spreadsheet internally passes
 * UpdateAwListeFormular as a callback, which refreshes the workbook's data from its stored
 * template configuration.
 */
using DevExpress.Xpf.Core;
using Microsoft.EntityFrameworkCore;
using seltania.controlsWPF;
using Raldero.Components.Dialogs;
using Raldero.Tokens;
using Raldero.Types.Enums;
using Priletra.life.Aw;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Formulare;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Managers;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using Priletra.life.Spreadsheet;
using Priletra.Navigator;
using static Priletra.Navigator.BasePageCore;
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für AuftragFormularePage.xaml
    /// </summary>
    public partial class AuftragFormularePage : BasePage
    {

        #region Kommandos

        /// <summary>
        /// Opens the template administration page; the menu offers it only when the current user's
        /// support flag is set.
        /// </summary>
        public static RoutedCommand GotoVorlagenCommand = new RoutedCommand();

        /// <summary>
        /// Runs the EMAW wizard for the selected entry; SendFormularCommandCanExecute decides which
        /// entries qualify.
        /// </summary>
        public static RoutedCommand SendFormularCommand = new RoutedCommand("Emaw_SEND|Über EMAW übermitteln|Sendet dafür vorgesehene Formulare über EMAW an die BA.", typeof(AuftragFormularePage));

        /// <summary>
        /// Shared by the "Add" and "Upload" menu items; the handlers tell them apart by the string
        /// parameter.
        /// </summary>
        public static RoutedCommand AddFormularCommand = new RoutedCommand("Formular_ADD|Formularbasiertes Dokument erstellen|Erstellt ein neues Dokument aus einem Formular", typeof(AuftragFormularePage));

        public static RoutedCommand EditCommand = new RoutedCommand("Formular_EDIT|Bemerkung bearbeiten|Ermöglicht es, die Bemerkungen zu einem Eintrag zu bearbeiten.", typeof(AuftragFormularePage));

        public static RoutedCommand DelFormularCommand = new RoutedCommand("Formular_DEL|Dokument löschen|löscht das gewählte Dokument", typeof(AuftragFormularePage));

        /// <summary>
        /// A double click either edits an unsent AGH report or opens the document;
        /// DblClickCommandExecuted picks the branch.
        /// </summary>
        public static RoutedCommand DblClickCommand = new RoutedCommand();

        /// <summary>
        /// Shared by plain opening and the "EDIT" menu item; the parameter "EDIT" switches to
        /// editing the file externally.
        /// </summary>
        public static RoutedCommand OpenFormularCommand = new RoutedCommand("Formular_OPEN|Dokument öffnen|Öffnet das Dokument mit dem in Windows eingestellten Programm für Dateien", typeof(AuftragFormularePage));

        public static RoutedCommand PrintFormularCommand = new RoutedCommand("Formular_PRINT|Dokument drucken|Öffnet das Dokument mit dem in Windows eingestellten Programm zum drucken von PDF-Dateien", typeof(AuftragFormularePage));

        #endregion Kommandos

        /// <summary>
        /// Set once in the constructor from the page resources; most CanExecute handlers still
        /// reach it through ?. guards.
        /// </summary>
        private readonly AuftragFormulareViewModel ViewModel;

        /// <summary>
        /// True while a document is being created from a template; a second Add is refused until
        /// EndEditMode sets it back to false.
        /// </summary>
        private bool IsCreating = false;

        /// <summary>
        /// Passed to CreateFormular in AddFormular; this class only ever assigns null to it, when a
        /// creation starts.
        /// </summary>
        private data.EntityClasses.Formularvorlagen TargetFormVorlage = null;

        /// <summary>
        /// Template selection page fetched on each Add; ProcessForm and AddFormular read variables
        /// from it and call CreateFormular on it, so they rely on an Add having run first.
        /// </summary>
        FormularVorlagenPage FormularPage = null;

        /// <summary>
        /// Kept as a delegate field so the spreadsheet page opened by OpenIntern can call back into
        /// UpdateAwListeFormular; the cast expects an AuftragFormulareDataUpdateParameter.
        /// </summary>
        private Action<IDataUpdateParameter, Action<bool>> StartUpdateAwListeFormular = null;

        public AuftragFormularePage()
        {
            // Assigned before InitializeComponent, so the delegate exists as soon as the page has
            // been constructed.
            StartUpdateAwListeFormular = (Params, SuccessCallback) =>
                UpdateAwListeFormular((AuftragFormulareDataUpdateParameter)Params, SuccessCallback);

            this.InitializeComponent();

            // The variables dialog's OK and Close buttons finish or cancel a creation that
            // ProcessForm started by showing that dialog.
            VariablesWindow.OkButtonClicked += AddFormular;
            VariablesWindow.CloseButtonClicked += NoFormular;

            // The view model is the resource named "ViewModel"; both dialogs are registered so the
            // view model can hand them out later, for example SheetSelectionDialog by name in
            // ProcessForm.
            ViewModel = (AuftragFormulareViewModel)FindResource("ViewModel");
            ViewModel.Parent = this;
            ViewModel.RegisterDialogService(FormularEditDialog);
            ViewModel.RegisterDialogService(SheetSelectionDialog);
        }

        /// <summary>
        /// The title depends only on the type of the active order: AGH orders get the report title,
        /// all others the forms title; Params is not read.
        /// </summary>
        public static string getTitle(params object[] Params)
        {
            if (AuftragContainer.AktivAuftragTypKürzel == "AGH")
            {
                return "Maßnahmeberichte";
            }
            return "Formulare";
        }

        /// <summary>
        /// The strings "Add", "Upload" and "EDIT" are the same values that the Execute and
        /// CanExecute handlers compare the command parameter against.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.IconClose, false);
            AddMenuItem(AddFormularCommand, "Add", "Formular erstellen", Icons.IconAdd);
            AddMenuItem(AddFormularCommand, "Upload", "Maßnahmerelevantes Dokument ablegen", Icons.IconAdd, false);
            AddMenuItem(EditCommand, "Formularangaben bearbeiten", Icons.IconNew, false, Background: IconColors.StandAlone);
            AddMenuItem(OpenFormularCommand, "Dokument öffnen", Icons.IconOpen);
            AddMenuItem(OpenFormularCommand, "EDIT", "Dokument bearbeiten", Icons.IconOpen, false);
            AddMenuItem(PrintFormularCommand, "Dokument drucken", Icons.IconPrint, false, IconColors.Blue);
            AddMenuItem(SendFormularCommand, "Dokument versenden...", Icons.IconFormular);
            AddMenuItem(DelFormularCommand, "Formular löschen", Icons.IconDelete, Background: IconColors.Red);

            // The template editing entry is added only for users whose support flag is set.
            if (IdentityManager.User.IsSeltaniaSupport)
            {
                AddMenuItem(GotoVorlagenCommand, "Formulare bearbeiten", Icons.IconGrid, Background: IconColors.BlackSecondAction);
            }
        }

        /// <summary>
        /// Hides the static base member; both variants return Auftragsseite whatever arguments are
        /// passed.
        /// </summary>
        new public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Auftragsseite;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Auftragsseite;
        }

        #region Command Code

        /// <summary>
        /// Opens the template page in the order-template mode under the title "Formularvorlagen".
        /// </summary>
        private void GotoVorlagenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(FormularVorlagenPage), new object[] { FormularVorlagenPage.AuftragVorlagenModi }, "Formularvorlagen");
        }

        private void GotoVorlagenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// AGH requests first confirm a resend if needed, create the report through the view model,
        /// then run the wizard once for the report and once for each additional file. Any other
        /// entry runs a single wizard with its stored Formulare row.
        /// </summary>
        private async void SendFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var selectedEntry = ViewModel.SelectedItem;
            if (selectedEntry.IsAghBerichtAnforderung)
            {
                // The confirmation appears only for an already sent report; answering No ends the
                // command before anything is created or sent.
                if (selectedEntry.IsAghBerichtGesendet && Msg.Show("Formularmanager", "Bericht bereits versendet", "Der Bericht wurde bereits versendet. Ein erneuter Versand ist in der Regel nicht zulässig.<br/><br/>Möchten Sie den Bericht trotzdem erneut versenden?", MsgButtons.YesNo, MsgIcons.Exclamation, MsgResult.None, null) == MsgResult.No)
                {
                    return;
                }

                // AdditionalAghBerichtFiles is only read after this call has returned.
                await ViewModel.StartCreateAghBerichtAsync();

                // Wenn dort zusätzliche Bericht-Anlagen vorhanden sind, diese ebenfalls via EMaw-Wizard übertragen (Parameterisiert durch AdditionalAghBerichtFile).
                int numberOfAdditionalFiles = ViewModel.AdditionalAghBerichtFiles.Length;
                // The count picks the wording: one file gives the singular title and message,
                // three files give the plural ones.
                bool hasAdditionalFiles = numberOfAdditionalFiles > 0;
                if (hasAdditionalFiles)
                {
                    string title = numberOfAdditionalFiles == 1 ? "Zusätzliches Dokument" : "Zusätzliche Dokumente";
                    string message = numberOfAdditionalFiles == 1 ?
                        "Es gibt ein zusätzliches Dokument, das übermittelt wird. Der EMAW-Assistent wird im folgenden mehrfach gestartet." :
                        "Es gibt zusätzliche Dokumente, die übermittelt werden. Der EMAW-Assistent wird im folgenden mehrfach gestartet.";
                    Msg.Show("Formularmanager", title, message, MsgButtons.OK, MsgIcons.None, MsgResult.None, null);
                }


                // The report wizard runs first and is modal, so the additional-file wizards below
                // start only after it closes.
                EmawWizardWindow wizard = new EmawWizardWindow(ViewModel.AuftragID, selectedEntry.AnforderungAGH);
                wizard.ShowDialog(false);
                // Each additional file gets its own modal wizard of type AGHMassnahmebericht, tied
                // to the ID of the request's Anforderung.
                if (selectedEntry.IsAghBerichtAnforderung && hasAdditionalFiles)
                {
                    foreach (var additionalFileInfo in ViewModel.AdditionalAghBerichtFiles)
                    {
                        wizard = new EmawWizardWindow(ViewModel.AuftragID, EmawSendTypes.AGHMassnahmebericht, BezugsId: selectedEntry.AnforderungAGH.Anforderung.ID)
                        {
                            AdditionalAghBerichtFile = additionalFileInfo,
                        };
                        wizard.ShowDialog(false);
                    }
                }
            }
            else
            {
                // Other entries are sent as order documents, with the entry's stored Formulare row
                // handed to the wizard.
                var wizard = new EmawWizardWindow(ViewModel.AuftragID, EmawSendTypes.UebermittlungMassnahmeDokumente)
                {
                    Formular = selectedEntry.OriginalItem
                };
                wizard.ShowDialog(false);
            }
            // Init is cleared before the list is reloaded after any wizard run; a declined resend
            // returns earlier and skips the reload.
            if (Init)
            {
                Init = false;
            }
            RefreshData();
        }

        private void SendFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled for an AGH request that has no stored report ID, or for any entry whose
            // IsEmaw is true. Example: a request whose Bericht.ID is 12 and whose IsEmaw is false
            // stays disabled.
            e.CanExecute = (ViewModel?.SelectedItem?.AnforderungAGH != null && !ViewModel.SelectedItem.AnforderungAGH.Bericht.ID.HasValue) || ViewModel?.SelectedItem?.IsEmaw == true;
        }

        private async void AddFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Guards against starting a second creation while IsCreating is still true from an
            // earlier one.
            if (IsCreating)
            {
                Msg.Show("Dokument erstellen", "Aktion nicht möglich", "Es wird gerade ein Dokument erstellt. Warten Sie bis dieser Vorgang abgeschlossen ist.", MsgButtons.OK, MsgIcons.Exclamation, MsgResult.None, null);
                return;
            }

            //
            // Fall: Formularunabhängiges Dokument von der Festplatte importieren per Upload
            //
            if (e.Parameter is string isUpload && isUpload == "Upload")
            {
                // An upload entry lets the user pick the reference date and is marked IsUpload, so
                // it is not tied to a template.
                var UploadEntry = new AuftragFormularEntryViewModel
                {
                    Referenzdatum = DateTime.Today,
                    IsReferenzdatumReadOnly = false,
                    IsUpload = true
                };

                // The file is stored only when the dialog is confirmed and SaveFile succeeds;
                // GetFormular's file overload then writes the Formulare row with no template,
                // inserts the entry at the top and selects it.
                if (ViewModel.AddFormularByDialog(UploadEntry))
                {
                    if (UploadEntry.SaveFile())
                    {
                        GetFormular(null, null, null, UploadEntry.File, UploadEntry);
                        // Commits the pending changes before the creation state is reset.
                        SaveData(false);
                        ProcessingCompleted();
                    }
                }
                return;
            }

            //
            // Fall: Formular aus einem Context der Maßnahme erstellen
            //

            FormularPage = (FormularVorlagenPage)EditWindowsForPages.GetPage(typeof(FormularVorlagenPage), new object[] { FormularVorlagenPage.AuftragVorlagenModi }, "Formular auswählen", false);

            // Creation is flagged only when a selected entry exists and is not an AGH request.
            // With nothing selected, null == false is false, so IsCreating and edit mode stay
            // unchanged.
            if (ViewModel.SelectedItem?.IsAghBerichtAnforderung == false)
            {
                IsCreating = true;
                PageIsInEditMode = true;
                TargetFormVorlage = null;
            }

            // A selected entry that has no stored Formulare row ends the command here. Edit mode
            // is ended before returning.
            if (ViewModel.SelectedItem is { OriginalItem: null })
            {
                EndEditMode();
                return;
            }

            // Dialog zur Erfassung von global relevanten Werten öffnen.
            var NewEntry = new AuftragFormularEntryViewModel()
            {
                Referenzdatum = DateTime.Today,
                IsReferenzdatumReadOnly = false,
            };

            // A confirmed dialog saves pending changes first, then opens the template selection;
            // the chosen template and the new entry go to ProcessForm.
            if (ViewModel.AddFormularByDialog(NewEntry))
            {
                SaveData(false);

                Dialog.ShowSelectDialog<FormularVorlageViewModel>(FormularPage, "Formular auswählen", (Result) =>
                {
                    // If ProcessForm throws synchronously, edit mode is ended before the exception
                    // is rethrown; ProcessingCompleted is passed as the dialog's further callback.
                    try
                    {
                        ProcessForm(Result, NewEntry);
                    }
                    catch (Exception)
                    {
                        EndEditMode();

                        throw;
                    }
                }, ProcessingCompleted);
            }
            else
            {
                // A cancelled dialog resets the creation state right away.
                ProcessingCompleted();
            }
        }

        /// <summary>
        /// Wrapper around EndEditMode that is handed to the selection dialog as a callback.
        /// </summary>
        private void ProcessingCompleted()
        {
            EndEditMode();
        }

        /// <summary>
        /// Resets edit mode, the IsCreating flag and the wait cursor together; the success, cancel
        /// and error paths of creation all call it so that a later Add is not refused.
        /// </summary>
        private void EndEditMode()
        {
            PageIsInEditMode = false;
            IsCreating = false;
            Mouse.OverrideCursor = null;
        }

        // Formularvorlage verarbeiten. Generalisierbar durch Abkopplung der Datenabfrage und Verarbeitung per Callback.
        private async void ProcessForm(FormularVorlageViewModel Vorlage, AuftragFormularEntryViewModel Entry)
        {
            // Templates flagged IsVorlage are filled with order data: participant IDs for the
            // reference date are loaded, then the template stream is built and stored. All other
            // templates go through the variables path.
            if (Vorlage.IsVorlage)
            {
                MainModule.ActivateSplashScreen("Tn werden ermittelt...", true, true, SplashScreenPosition.CenterPage);

                // Tn-Ids aus dem Stichtag ermitteln
                var referenceDate = Entry.Referenzdatum ?? DateTime.Today;

                // The lookup runs on the thread pool and its result is read synchronously; an
                // exception is returned as the value rather than thrown, so it can be rethrown
                // here after edit mode and the splash screen are reset.
                object result = Task.Run<object>(async () =>
                {
                    try
                    {

                        return await AufträgeManager.GetTnIds(ViewModel.AuftragID, referenceDate);
                    }
                    catch (Exception ex)
                    {
                        return ex;
                    }
                }).Result;

                if (result is Exception)
                {
                    Dispatcher.Invoke(EndEditMode);
                    MainModule.DeactivateSplashScreen();
                    throw (Exception)result;
                }
                // A non-exception result is the array of participant IDs.
                var Tns = (int[])result;

                MainModule.ActivateSplashScreen("Formular wird vorbereitet...", true, true, SplashScreenPosition.CenterPage);


                string fileExt = null;
                try
                {
                    // GetTemplateStream yields a pair: Item1 is the filled stream and Item2 the
                    // file extension.
                    var formular = await Vorlage.GetTemplateStream(ViewModel.GetDialogService("SheetSelectionDialog"), AuftragContainer.AktivAuftrag, Tns, referenceDate);
                    fileExt = formular.Item2.ToLower();
                    // The name is the template title, the current date as yyMMdd and the
                    // lowercased extension; ".XLSX" becomes ".xlsx".
                    var title = $"{Vorlage.Bezeichnung} {DateTime.Now:yyMMdd}{fileExt}";
                    // Passing the name keeps the Stream overload from building its default ".pdf"
                    // name.
                    GetFormular(Vorlage.OriginalItem, null, null, formular.Item1, Entry, FileEntryName: title);
                    
                }
                catch (ArgumentNullException ex)
                {

                    MainModule.DeactivateSplashScreen();
                    string message = "Dieses Formular kann so nicht erstellt werden.<br/>" +
                        "Einige Formulare müssen aus dem entsprechenden Kontext heraus erstellt werden, wie z.B ein Vordruck für eine Anwesenheitsliste nur aus der Anwesenheitsliste heraus. " +
                        "Prüfen Sie, ob es sich beim gewählten Formular um ein solches handelt, wechseln Sie in den entsprechenden Programmbereich und erstellen Sie von dort aus das Formular.<br/><br/>" +
                        "Wenden Sie sich ggfs. an den Support.";

                    Msg.Show("Formularmanager", "Formular nicht verfügbar", message, MsgButtons.OK, MsgIcons.Exclamation, MsgResult.None, ex);
                    EndEditMode();
                }
                catch (Exception)
                {
                    EndEditMode();
                    throw;
                }
            }
            else
            {
                // If the template has variables, the variables dialog is shown and creation
                // continues in AddFormular once OK is clicked. With none, CreateFormular runs at
                // once with GetFormular as its callback.
                Variable[] vars = FormularPage.GetVariables(Vorlage);
                if (vars.Any())
                {
                    VariablesWindow.DataContext = vars;
                    VariablesWindow.Show(EditDialogWindow.EditModes.DisplayEntries);
                }
                else
                {
                    Mouse.OverrideCursor = Cursors.Wait;
                    FormularPage.CreateFormular(GetFormular, vars);
                }
            }
        }

        /// <summary>
        /// Creates the document from the variables that the user edited in the dialog, whose
        /// DataContext ProcessForm set; the wait cursor stays until EndEditMode clears it.
        /// </summary>
        public void AddFormular()
        {
            FormularPage.CreateFormular(GetFormular, (Priletra.life.Formulare.Variable[])VariablesWindow.DataContext, TargetFormVorlage);
            VariablesWindow.Close();
            Mouse.OverrideCursor = Cursors.Wait;
        }

        /// <summary>
        /// Drops the variables and ends the creation when the dialog is closed without OK.
        /// </summary>
        public void NoFormular()
        {
            VariablesWindow.DataContext = null;
            EndEditMode();
        }

        // Statische Methode, die ein extern erzeugtes Formular als neuen Eintrag in den AuftragFormulare-Manager schreibt.
        internal static void CreateExternFormular(int AuftragId, Stream Stream, AuftragFormularEntryViewModel PreferredEntry = null, string FileEntryName = null)
        {
            // A null stream, a failed file creation or a file without an ID all end without a
            // Formulare row and without any message.
            if (Stream == null)
            {
                return;
            }

            // Being static, the method works with a new library instance instead of the page's
            // view model.
            var lib = AuftragFormulareViewModel.CreateNewFormLibrary();
            var OnlDirEntry = (OnlineDirectoryEntryFile)lib.DirectoryRootTreeNode.CreateFile(Stream, FileEntryName);
            if (OnlDirEntry == null)
            {
                return;
            }

            if (OnlDirEntry.ID == null)
            {
                return;
            }

            // No template ID is set here, unlike in GetFormular. The reference period starts at
            // the preferred entry's date with an open end; without an entry both the date and the
            // title are null.
            var Formular = new data.EntityClasses.Formulare
            {
                DokumentID = OnlDirEntry.ID.Value,
                AuftragID = AuftragId,
                Status = 0,
                Referenzzeitraum = new ZeitraumType(PreferredEntry?.Referenzdatum, null),
                Bezeichnung = PreferredEntry?.Bezeichnung
            };

            // Uses its own short-lived data context, named after this method, and saves the new
            // row at once.
            using (QlDataContext db = ConnectionManager.NewDataContext(nameof(AuftragFormularePage) + "::" + nameof(CreateExternFormular)))
            {
                db.Formulare.Add(Formular);
                _ = db.SaveChanges();
            }

            var logEntry = $"Neues Formular (Aufträge, extern) aus Vorlage \"{PreferredEntry?.Bezeichnung}\" (Id {PreferredEntry?.OriginalItem?.ID}) erstellt.";
            Log.Info(logEntry);

            MainModule.DeactivateSplashScreen();

            // The custom buttons give the OK result the open caption; choosing OK opens the stored
            // file for editing.
            var res = Msg.Show("Formular erstellen", "Formularerstellung abgeschlossen", $"Das angeforderte Formular wurde erfolgreich erstellt.<br/><br/>Sie finden es zukünftig im Programmbereich AUFTRAG{'→'}Formulare und können es von dort aus verarbeiten oder fortschreiben.<br/><br/>Sie können die Datei nun zur Bearbeitung öffnen lassen oder diesen Dialog bestätigen.", new MsgCustomButtons(MsgButtons.OKCancel, "Ö_ffnen", "_Ok"), MsgIcons.Information, MsgResult.OK, null);
            if (res == MsgResult.OK)
            {
                OnlDirEntry.Edit();
            }
        }

        /// <summary>
        /// Forwards to the Stream overload with no preferred entry and no file name, so the default
        /// ".pdf" name is used.
        /// </summary>
        private void GetFormular(Priletra.life.data.EntityClasses.Formularvorlagen Vorlage, int? PersonId, int? TnvId, Stream Stream)
        {
           GetFormular(Vorlage, PersonId, TnvId, Stream, null, null);
        }

        // Wird von den Formulargenerierungs-Methoden aufgerufen. Mehrere Überladungen des Methodennamens, mit unterschiedlichen Stream-/File-Formaten per Parameterisiert.
        private void GetFormular(Priletra.life.data.EntityClasses.Formularvorlagen Vorlage, int? PersonId, int? TnvId, OnlineDirectoryEntryFile file, AuftragFormularEntryViewModel PreferredEntry = null, string FileEntryName = null)
        {
            // Without a stored file, or with a file that has no ID, no row is written and no
            // message is shown.
            if (file == null)
            {
                return;
            }

            if (file.ID == null)
            {
                return;
            }
            // FormularvorlageID stays null for uploads, which pass no template; Status starts at
            // 0.
            var formular = new data.EntityClasses.Formulare
            {
                DokumentID = file.ID.Value,
                FormularvorlageID = Vorlage?.ID,
                AuftragID = ViewModel.AuftragID,
                Status = 0,
                Referenzzeitraum = new ZeitraumType(PreferredEntry?.Referenzdatum, null),
                Bezeichnung = PreferredEntry?.Bezeichnung,
            };

            // When an AGH request is selected, the new row is linked to that request before the
            // save.
            if (ViewModel.SelectedItem?.AnforderungAGH != null)
            {
                ViewModel.SelectedItem.AnforderungAGH.Formular = formular;
            }
            db.Formulare.Add(formular);
            // Saves through the page's data context before the list entries are updated.
            _ = db?.SaveChanges();

            // An AGH request entry is filled in place and stays where it is in the list, because
            // the request now owns this form.
            if (ViewModel.SelectedItem?.AnforderungAGH != null)
            {
                ViewModel.SelectedItem.OriginalItem = formular;
                ViewModel.SelectedItem.DokumentId = formular.DokumentID;
                ViewModel.SelectedItem.Vorlage = Vorlage;
                ViewModel.SelectedItem.BezeichnungVorlage = Vorlage?.Bezeichnung;
                ViewModel.SelectedItem.VersionVorlage = Vorlage?.Versionsnummer;
            }
            else if (PreferredEntry != null)
            {
                PreferredEntry.OriginalItem = formular;
                PreferredEntry.DokumentId = formular.DokumentID;
                PreferredEntry.Vorlage = Vorlage;
                PreferredEntry.BezeichnungVorlage = Vorlage?.Bezeichnung;
                PreferredEntry.VersionVorlage = Vorlage?.Versionsnummer;
                // Inserted at index 0 and then selected, matching the load order, which puts the
                // newest entries first.
                ViewModel.Formulare.Insert(0, PreferredEntry);
                ViewModel.SelectedItem = ViewModel.Formulare.First();
            }
            else
            {
                // Without a preferred entry a new list entry is built from the row, with today's
                // date as its reference date.
                ViewModel.Formulare.Insert(0, new AuftragFormularEntryViewModel(formular)
                {
                    Vorlage = Vorlage,
                    Referenzdatum = DateTime.Today,
                    BezeichnungVorlage = Vorlage?.Bezeichnung,
                    VersionVorlage = Vorlage?.Versionsnummer
                });

                ViewModel.SelectedItem = ViewModel.Formulare.First();
            }

            var logEntry = $"Neues Formular (Aufträge) aus Vorlage \"{Vorlage?.Bezeichnung}\" erstellt.";
            Log.Info(logEntry, null, null);

            MainModule.DeactivateSplashScreen();
            // OK opens the new document through OpenFormularCommand with no parameter, so the
            // selected new entry is opened internally or externally by the usual rules.
            var res = Msg.Show("Formular erstellen", "Formularerstellung abgeschlossen", $"Das angeforderte Formular wurde erfolgreich erstellt.<br/><br/>Sie finden es zukünftig im Programmbereich AUFTRAG{'→'}Formulare und können es von dort aus verarbeiten oder fortschreiben.<br/><br/>Sie können das Formular nun öffnen lassen oder diesen Dialog bestätigen.", new MsgCustomButtons(MsgButtons.OKCancel, "Ö_ffnen", "_Ok"), MsgIcons.Information, MsgResult.OK, null);
            if (res == MsgResult.OK)
            {
                OpenFormularCommand.Execute(null, this);
            }
        }

        private void GetFormular(Priletra.life.data.EntityClasses.Formularvorlagen Vorlage, int? PersonId, int? TnvId, Stream Stream, AuftragFormularEntryViewModel PreferredEntry = null, string FileEntryName = null)
        {
            // A null stream still resets the creation state, so a failed generation does not block
            // the next Add.
            if (Stream == null)
            {
                EndEditMode();
                return;
            }

            if (FileEntryName == null)
            {
                // The default name needs a template: a template titled "Bericht" gives "Bericht "
                // plus the date as yyyyMMdd plus ".pdf".
                FileEntryName = $"{Vorlage.Bezeichnung} {DateTime.Now:yyyyMMdd}.pdf";
            }

            // The file is stored in the page's own library, and the file overload then writes the
            // Formulare row.
            var file = (OnlineDirectoryEntryFile)ViewModel.Library.DirectoryRootTreeNode.CreateFile(Stream, FileEntryName);
            GetFormular(Vorlage, PersonId, TnvId, file, PreferredEntry, FileEntryName);
            // Runs after the row and the list entry are written and after the completion message.
            EndEditMode();
        }

        // Ende der Formulargenerierung


        private void AddFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Neu generiertes Dokument (AddCommand)
            if (e.Parameter is string text && text == "Add")
            {
                // Creating from a template is disabled while an AGH request is selected.
                e.CanExecute = ViewModel?.SelectedItem?.AnforderungAGH == null;
                return;
            }

            // Neu importiertes Dokument (Upload muss nicht so strikt sein, da darf alles passieren)
            if (e.Parameter is string text2 && text2 == "Upload")
            {
                // Uploading depends only on the active order's EMAW setting, not on the selection.
                e.CanExecute = AuftragContainer.AktivAuftrag?.Konfig?.IsEmawActive == true;
                return;
            }

            // Without a parameter the command is always enabled.
            if (e.Parameter == null)
            {
                e.CanExecute = true;
                return;
            }

            // Wird von den anderen Dingen gerufen
            e.CanExecute = ViewModel?.SelectedItem != null && (ViewModel.SelectedItem.AnforderungAGH == null || !ViewModel.SelectedItem.AnforderungAGH.Bericht.ID.HasValue);
        }

        private async void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            // AGH requests open the view model's report editing instead of the metadata dialog.
            if (ViewModel.SelectedItem.IsAghBerichtAnforderung)
            {
                await ViewModel.StartEditBerichtDataAsync();
                return;
            }

            // The reference date is locked for a plain metadata edit; SaveData runs whatever the
            // dialog returns.
            ViewModel.SelectedItem.IsReferenzdatumReadOnly = true;
            _ = ViewModel.EditFormularByDialog(ViewModel.SelectedItem, null);
            SaveData(false);
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void DelFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A snapshot of the selection, so removing entries from the list later does not change
            // what is iterated.
            var Selected = ViewModel.SelectedItems.ToArray();
            var caption = Selected.Length > 1 ? "Dokumente löschen" : "Dokument löschen";
            // The text depends on the count: three selected entries give "Die 3 ausgewählten
            // Dokumente…", while a single one names its template title and creation date.
            var text = Selected.Length > 1 ? $"Die {Selected.Length} ausgewählten Dokumente werden gelöscht.<br/><br/>Sollten die Formulare angefordert worden sein, wird nur das generierte Dokument, jedoch nicht der Formulareintrag gelöscht.</br><br/>" +
                $"Wollen Sie fortfahren?" :
                $"Das Dokument {Selected.First().BezeichnungVorlage} vom {Selected.First().ErstelltDatum:d} wird gelöscht.<br/><br/>Sollte das Formular angefordert worden sein, wird nur das generierte Dokument, jedoch nicht der Formulareintrag gelöscht.</br><br/>" +
                $"Wollen Sie fortfahren?";

            var question = Msg.Show(caption, caption, text, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null);
            if (question == MsgResult.Yes)
            {
                foreach (var item in Selected)
                {
                    // For AGH entries the request stays: its FormularID is cleared, the Formulare
                    // row is marked deleted, and the entry drops OriginalItem but keeps its
                    // request.
                    if (item.AnforderungAGH is not null)
                    {
                        var offeneAnforderung = item.AnforderungAGH;
                        item.AnforderungAGH.FormularID = null;
                        item.Changed(nameof(item.AnforderungAGH));
                        Log.Info($"AGH-Formular (Aufträge) gelöscht.");
                        if (item.OriginalItem is not null)
                        {
                            item.OriginalItem.TechDaten.Geloescht = true;
                            item.OriginalItem.TechDaten.GeloeschtDatum = DateTime.Now;
                            item.OriginalItem.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                        }
                        item.OriginalItem = null;
                        // The request captured before OriginalItem was cleared is assigned back
                        // here.
                        item.AnforderungAGH = offeneAnforderung;
                    }
                    else
                    {
                        // Deletion only sets the TechDaten flags, stamped with the current time
                        // and the user's acronym; loading filters these rows out.
                        item.TechDaten.Geloescht = true;
                        item.TechDaten.GeloeschtDatum = DateTime.Now;
                        item.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    }
                }

                // Only after a successful save are plain entries removed from the list; AGH
                // entries stay visible as open requests.
                if (SavePage(false, false, null, 0, false, false))
                {
                    foreach (var item in Selected)
                    {
                        if (item.AnforderungAGH == null)
                        {
                            _ = ViewModel.Formulare.Remove(item);
                            Log.Info("Formular (Aufträge) gelöscht.");
                        }
                    }
                }
            }
        }

        // Command für das Löschen von Formularen.
        private void DelFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            var ctrl = ViewModel?.SelectedItem;
            // Deleting needs a stored Formulare row, and an AGH entry must not have a report ID
            // yet.
            e.CanExecute = ctrl != null && ctrl.OriginalItem != null && (ctrl.AnforderungAGH == null || !ctrl.AnforderungAGH.Bericht.ID.HasValue);
        }

        private void DblClickCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A sent AGH report opens for reading unless the new-tab shortcut is held. An unsent
            // report, or a sent one with the shortcut held, opens the report editor.
            if (ViewModel.SelectedItem.IsAghBerichtAnforderung)
            {
                if (ViewModel.SelectedItem.IsAghBerichtGesendet && !KeyboardManager.HoldsShortcutForNewTab())
                {
                    OpenFormularCommandExecuted(sender, e);
                    return;
                }

                EditCommandExecuted(sender, e);
                return;
            }

            OpenFormularCommandExecuted(sender, e);
        }

        private void DblClickCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // An unsent AGH report follows the edit rules; every other entry follows the open
            // rules.
            if (ViewModel?.SelectedItem?.IsAghBerichtAnforderung == true && !ViewModel.SelectedItem.IsAghBerichtGesendet)
            {
                EditCommandCanExecute(sender, e);
                return;
            }

            OpenFormularCommandCanExecute(sender, e);
        }

        private void OpenFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            Mouse.OverrideCursor = Cursors.Wait;

            // Wenn im Properties-String "EDIT" enthalten ist, bearbeiten wir die Datei
            var param = e.Parameter as string;
            // The "EDIT" parameter always opens the file externally for editing.
            if (param != null && param == "EDIT")
            {
                OpenExtern(true);
            }
            // Ohne gedrückte Strg+Alt-Tasten werden Dokumente (außer AGH-Berichten) im Modus Extern oder ohne Vorlage intern geöffnet, alle anderen extern.
            else if (!(Keyboard.IsKeyDown(Key.LeftCtrl) && Keyboard.IsKeyDown(Key.LeftAlt)) && !ViewModel.SelectedItem.IsAghBerichtAnforderung && (ViewModel.SelectedItem.Modus == VorlagenModus.Extern || !ViewModel.SelectedItem.HasVorlage))
            {
                OpenIntern();
            }
            else
            {
                OpenExtern();
            }

            // The wait cursor is reset through the dispatcher at Input priority, so queued work
            // with a higher priority runs before it is cleared.
            _ = Dispatcher.BeginInvoke(new Action(() =>
            {
                Mouse.OverrideCursor = null;
            }), System.Windows.Threading.DispatcherPriority.Input);
        }

        private void OpenIntern()
        {

            // The parameter carries the selected entry, which UpdateAwListeFormular later reads
            // back as SelectedFormular.
            var param = new AuftragFormulareDataUpdateParameter(DataUpdateSource.AuftragFormulare) { SelectedFormular = ViewModel.SelectedItem };
            // Opens the document in a spreadsheet tab by its DokumentId and passes the update
            // delegate along.
            NavigationProvider.NavigateToPage<SpreadsheetPage>(ViewModel.SelectedItem.Bezeichnung, PageManager.NewTabOption.FirstViewAlwaysNewTab, ViewModel.SelectedItem.DokumentId, StartUpdateAwListeFormular, param);
            
        }

        private void UpdateAwListeFormular(AuftragFormulareDataUpdateParameter Parameter, Action<bool> SuccessCallback)
        {
            // The workbook must carry a stored configuration; without one an
            // InvalidOperationException is thrown before any splash screen is shown.
            var config = ExcelTemplateDocument.GetConfig(Parameter.Workbook, false);
            if (config == null)
            {
                throw new InvalidOperationException("Missing QL-Config in Workbook.");
            }

            try
            {
                MainModule.ActivateSplashScreen("Dokument wird analysiert...", true, true, SplashScreenPosition.CenterPage);

                // The configuration's DescriptionId must still point to a template file in this
                // data set, otherwise the splash screen is closed and an exception is thrown.
                var templateFile = OnlineDokumentenBibliothek.GetStandaloneFileByID(config.DescriptionId);
                if (templateFile == null)
                {
                    MainModule.DeactivateSplashScreen();
                    throw new InvalidOperationException($"Die Vorlagen-Id {config.DescriptionId} existiert nicht mehr in diesem Datenbestand.");
                }

                // Each non-null tag is mapped to a usage type, values of 0 or below are skipped,
                // and the rest are combined with OR. Example: tags for AwListe and
                // AuftragFormulare give AwListe | AuftragFormulare.
                var usageType = templateFile.Tags
                    .Where(t => t != null)
                    .Select(Priletra.life.Content.Library.Templates.TemplateViewModel.TagToUsageType)
                    .OfType<TemplateUsageType>().Where(x => x > 0)
                    .Aggregate(TemplateUsageType.Ungenutzt, (Current, Item) => Current | Item);

                // The reference date is unlocked so the user can either move it to continue the
                // form or keep it to only refresh the data.
                Parameter.SelectedFormular.EditNote = "Wenn Sie das Formular fortführen möchten, passen Sie den Stichtag so an, dass er den Beginn des gewünschten Zeitraums darstellt. " +
                    "Wenn Sie das Formular nur aktualisieren möchten, lassen Sie den Stichtag unverändert.";
                Parameter.SelectedFormular.IsReferenzdatumReadOnly = false;

                MainModule.DeactivateSplashScreen();

                // A cancelled dialog ends the update without calling SuccessCallback.
                if (!ViewModel.EditFormularByDialog(Parameter.SelectedFormular, Parameter.EditDialog))
                {
                    return;
                }

                MainModule.ActivateSplashScreen("Vorlagenmanager wird initialisiert...", true, true, SplashScreenPosition.CenterPage);


                // The template wraps the template file together with the open workbook entry and
                // the template ID from the configuration; its settings are loaded before it is
                // selected in the manager.
                TemplateViewModel TemplateItem = new(templateFile, Parameter.WorkbookDocumentEntry)
                {
                    TemplateID = config.TemplateId
                };

                TemplateManagerPageViewModel TemplateManager = new(true, usageType);

                TemplateItem.LoadSettings();

                TemplateManager.SelectedItem = TemplateItem;

                // Attendance-list templates are refreshed from a temporary attendance page; any of
                // the two order usages ends the method with no further step, and any other usage
                // is refused.
                if (usageType.HasFlag(TemplateUsageType.AwListe) || usageType.HasFlag(TemplateUsageType.AwListeGefiltert))
                {
                    MainModule.ActivateSplashScreen("Anwesenheitsliste wird geladen...", true, true, SplashScreenPosition.CenterPage);

                    // Both IDs come from the stored context IDs and may be null; a null list ID
                    // falls back to this order's ID.
                    int? awListeAuftragId = (int?)config.ContextIds[ReferenceType.AwListe];
                    int? abschnittId = (int?)config.ContextIds[ReferenceType.Abschnitt];

                    var AwPage = NavigationProvider.NavigateToPage<AnwesenheitListPage>("Temporäre Anwesenheitsliste", PageManager.NewTabOption.FirstViewAlwaysNewTab, awListeAuftragId.GetValueOrDefault(ViewModel.AuftragID));
                    AwPage.NeededTnStatus = NeededTnTeilnahmestatus.None;
                    AwPage.ViewModel.SelectedAbschnittID = abschnittId;
                    // The list starts at the entry's reference date, or today if that is null.
                    AwPage.ViewModel.Datum = Parameter.SelectedFormular.Referenzdatum.GetValueOrDefault(DateTime.Today);
                    // AwListe shows all days; the filtered variant shows course days only.
                    AwPage.ViewModel.FilterDaysBy = usageType.HasFlag(TemplateUsageType.AwListe) ? AnwesenheitPageViewModel.DayFilter.AlleTage : AnwesenheitPageViewModel.DayFilter.Kurstage;
                    // Runs once the attendance data has loaded: the temporary page is closed
                    // first, then the export is built from its data.
                    AwPage.LoadCompleted = async () =>
                    {
                        AwPage.ClosePage(true);

                        DataTable Data = AwPage.ViewModel.Data;

                        var ExportModel = Data.CreateExportModel(await AufträgeManager.LoadAuftragDataAsync(ViewModel.AuftragID, null), AwPage.ViewModel.SelectedAbschnittID, ViewModel: AwPage.ViewModel);
                        ExportModel.PreselectedSheetName = Parameter.Workbook.Sheets.ActiveSheet.Name;
                        // The export targets the workbook's active sheet and runs incrementally.
                        ExportModel.IsIncremental = true;

                        try
                        {
                            await TemplateManager.UpdateDataPreview(new TemplateDataSettings
                            {
                                AwListeSettings = ExportModel,
                            });
                            using (MemoryStream stream = new MemoryStream())
                            {
                                TemplateManager.SaveDocument(stream);

                                // The stream is rewound after saving so FillWithStream reads it
                                // from the start.
                                stream.Position = 0;

                                TemplateItem.TemplateEntryFile.FillWithStream(stream);
                            }

                            // Reports success only after the refreshed workbook has been written
                            // back into the file.
                            SuccessCallback(true);
                        }
                        catch (AggregateException ae)
                        {
                            MainModule.DeactivateSplashScreen();

                            // A cancellation wrapped in an AggregateException counts as a cancel
                            // and reports false; any other inner exception is rethrown.
                            if (ae.InnerException is OperationCanceledException)
                            {
                                SuccessCallback(false);
                            }
                            else
                            {
                                throw;
                            }
                        }
                        catch (OperationCanceledException)
                        {
                            MainModule.DeactivateSplashScreen();
                            SuccessCallback(false);
                        }
                        catch (Exception)
                        {
                            MainModule.DeactivateSplashScreen();

                            throw;
                        }
                    };
                }
                else if (!usageType.HasFlag(TemplateUsageType.AuftragFormulare) && !usageType.HasFlag(TemplateUsageType.AuftragTnListe))
                {
                    throw new InvalidOperationException($"Die Vorlagenverwendung '{usageType}' lässt eine Aktualisierung der Daten vom Formularmanager nicht aus nicht zu.");
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        //Formular wird auf der Festplatte geöffnet
        private void OpenExtern(bool isEdit = false)
        {
            // DokumentId.Value requires a document ID; the open command's CanExecute checks it
            // before this runs.
            OnlineDirectoryEntryFile OnlDirFile = ViewModel.Library.GetFileByID(ViewModel.SelectedItem.DokumentId.Value);
            if (isEdit)
            {
                OnlDirFile.Edit();
            }
            else
            {
                OnlDirFile.Open();
            }
        }

        private void OpenFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Wird von OpenCommand gerufen, soll jedoch editieren statt anzeigen.
            if (e.Parameter?.ToString() == "EDIT")
            {
                // Editing is disabled for AGH requests even when they have a document.
                e.CanExecute = ViewModel?.SelectedItem?.DokumentId != null && !ViewModel.SelectedItem.IsAghBerichtAnforderung;
                return;
            }

            // Wird von OpenCommand gerufen
            e.CanExecute = ViewModel?.SelectedItem?.DokumentId != null;
        }

        #endregion

        // Kommando für Drucken des ausgewählten Formulars
        private void PrintFormularCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Prints through the library file found by the selected entry's DokumentId.
            OnlineDirectoryEntryFile OnlDirFile = ViewModel.Library.GetFileByID(ViewModel.SelectedItem.DokumentId.Value);
            OnlDirFile.Print();
        }

        private void PrintFormularCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem?.OriginalItem != null;
        }

        #region AsyncOverrides


        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The list is emptied before loading, so entries that are reported later are never
            // appended twice.
            ViewModel.SetBusy("Formulare werden abgerufen...");

            ViewModel.Formulare.Clear();

            ViewModel.AuftragID = AuftragContainer.AktivAuftragID;

            // IsAgh and IsEmaw are set only for an active order; the method returns whether the
            // order ID is greater than 0.
            if (ViewModel.AuftragID > 0)
            {
                ViewModel.IsAgh = AuftragContainer.AktivAuftragTypKürzel == "AGH";
                ViewModel.IsEmaw = ViewModel.IsAgh;
            }

            return ViewModel.AuftragID > 0;
        }

        /// <summary>
        /// The order's forms, newest first, with their template and AGH request; for an AGH order
        /// first its requested reports that have no form yet. Each entry is reported on its own.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The data context is renewed for this background load.
            RenewContext(worker);
            int AuftragID = ViewModel.AuftragID;
            AghBerichte[] Anforderungen = [];
            data.EntityClasses.Formulare[] Formulare;
            // Both queries run inside the lock; reporting to the UI happens after it has been
            // released.
            using (dbLock.EnterScope())
            {
                if (ViewModel.IsAgh)
                {
                    // Only open requests are loaded: those without a form and not marked deleted,
                    // latest TerminBis first.
                    Anforderungen = db.AghBerichte.Where(x => x.AuftragID == AuftragID && x.FormularID == null && x.TechDaten.Geloescht == false)
                                                  .OrderByDescending(x => x.TerminBis).ToArray();
                }
                Formulare = db.Formulare.Include(x => x.Formularvorlage).Include(x => x.AghBerichte)
                                        .Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false)
                                        .OrderByDescending(x => x.TechDaten.ErstelltDatum).ToArray();
            }
            foreach (var Anforderung in Anforderungen)
            {
                // A cancelled load stops right away and returns null.
                if (worker.CancellationPending) return null;
                // Requests are reported before forms, so they appear at the top of the list.
                worker.ReportProgress(0, new AuftragFormularEntryViewModel { AnforderungAGH = Anforderung });
            }
            foreach (var Formular in Formulare)
            {
                if (worker.CancellationPending) return null;
                worker.ReportProgress(0, new AuftragFormularEntryViewModel(Formular)
                {
                    Vorlage = Formular.Formularvorlage,
                    BezeichnungVorlage = Formular.Formularvorlage?.Bezeichnung,
                    VersionVorlage = Formular.Formularvorlage?.Versionsnummer
                });
            }
            // The entries have all been delivered through ReportProgress, so there is no result to
            // return.
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Runs once for each reported entry, on the side that owns the list; appending keeps
            // the reported order.
            var p = (AuftragFormularEntryViewModel)PartialLoadedData;
            p.RestoreOriginalValues();

            ViewModel.Formulare.Add(p);
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // On a load error the user chooses: Ignore clears the busy state and returns true,
                // Quit returns false.
                switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.IgnoreQuit, MsgIcons.Error, MsgResult.Ignore, Exception))
                {
                    case MsgResult.Ignore:
                        ViewModel.ClearBusy();
                        break;

                    case MsgResult.Quit:
                        return false;
                }
            }
            else
            {
                // A load without an error clears the busy state and returns true.
                ViewModel.ClearBusy();
            }

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool Res;

            // Retries until a save succeeds or the user picks Cancel or Ignore. Example: the first
            // save fails, Retry runs it again, and a successful second try returns true.
            while (true)
            {
                try
                {
                    // With Cancel set, nothing is saved and the method returns true.
                    if (!Cancel)
                    {
                        _ = db.SaveChanges();
                    }
                    Res = true;
                    break;
                }
                catch (Exception ex)
                {
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Ignore, ex))
                    {
                        case MsgResult.Cancel:
                            Res = true; // We also need to exit in this case, otherwise the app can't be closed.
                            break;

                        // Ignore returns false, so the caller sees that the save did not happen.
                        case MsgResult.Ignore:
                            Res = false;
                            break;

                        // Retry, or any other result, loops back to the save.
                        default:
                            continue;
                    }
                    break;
                }
            }
            return Res;
        }

        #endregion AsyncOverrides

        //Sinnloser Override: sollte Drucken im Ctx-Menü möglich machen: jedoch unnötig, da Formularmanager auf dem Client läuft und Offline-Nutzung gegeben sein sollte.
        public override void Print(bool Preview, bool Design)
        {
        }

        /// <summary>
        /// Adapter that lets the variables dialog's OK event call AddFormular.
        /// </summary>
        private void AddFormular(object sender, EditDialogWindow e)
        {
            AddFormular();
        }

        /// <summary>
        /// Adapter that lets the variables dialog's Close event call NoFormular.
        /// </summary>
        private void NoFormular(object sender, EditDialogWindow e)
        {
            NoFormular();
        }
    }
}
