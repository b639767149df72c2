/*
 * Backs the dialog that lists one document's print definitions and lets the user preview, run,
 * edit, copy, delete, import, export, save and upload them. The list and its first selection come
 * from the constructor. Every command acts on SelectedItem and is gated by ActionCommandCanExecute
 * or a per-command CanExecute method, which use IsDesign and the identity checks. Built-in
 * definitions (PrintDefinitionViewModel) are never changed here; they are turned into editable
 * PrintOdDefinitionViewModel copies through Duplicate. Editable definitions are kept by writing
 * into their online file and saving it. Uploads keep server report records split by application
 * version through ReportManager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using Microsoft.WindowsAPICodePack.Dialogs;
using Raldero.Components.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.Identity;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Managers.Reports;

namespace Priletra.life.Printing
{
    public class PrintDefinitionsViewModel : ListDataItemsViewModel<PrintDefinitionViewModelBase>
    {
        #region Constructors      

        /// <summary>
        /// Source of the document, document ID, definition settings and design flag that the
        /// commands below read; set once in the constructor.
        /// </summary>
        private PrintManager PrintManager;

        public PrintDefinitionsViewModel(PrintManager PrintManager, string HeaderText, IEnumerable<PrintDefinitionViewModelBase> Reports)
        {
            // Commands are created before SelectedItem is assigned, so every CanExecute method
            // already exists when selection changes start being reported.
            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            PrintPreviewCommand = new RelayCommand<CancelEventArgs>(PrintPreviewCommandExecuted, PrintPreviewCommandCanExecute);
            EditPrintCommand = new RelayCommand<CancelEventArgs>(EditPrintCommandExecuted, EditPrintCommandCanExecute);
            SavePrintCommand = new RelayCommand<CancelEventArgs>(SavePrintCommandExecuted, SavePrintCommandCanExecute);

            this.PrintManager = PrintManager;
            // Copied once, so IsDesign does not follow later changes to PrintManager._Design; it
            // gates every editing action in ActionCommandCanExecute.
            IsDesign = PrintManager._Design;

            this.HeaderText = HeaderText;
            Items = new ObservableCollection<PrintDefinitionViewModelBase>(Reports);
            // The first definition flagged IsDefault wins; with none flagged the first entry is
            // taken, and with an empty list SelectedItem stays null, which disables every
            // selection-bound command.
            SelectedItem = Items.FirstOrDefault(x => x.IsDefault);
            if (SelectedItem == null)
            {
                SelectedItem = Items.FirstOrDefault();
            }
        }

        #endregion

        #region NavigationAware Members

        /// <summary>The definitions come with the constructor; the dialog loads nothing more.</summary>
        public override void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
        }

        public override bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        public override bool SaveDataRequested(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }

        /// <summary>A definition is stored by its own command (SavePrintCommand), not by the dialog.</summary>
        public override bool SaveData(Raldero.Infrastructure.Messages.SaveEventMessage data)
        {
            return true;
        }

        #endregion NavigationAware Members

        #region Local properties and commands

        public string HeaderText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        public bool IsDesign { get; set; }

        protected ICurrentDialogService CurrentDialogService
        {
            get { return this.GetService<ICurrentDialogService>(); }
        }

        internal readonly RelayCommand<CancelEventArgs> PrintPreviewCommand;

        bool PrintPreviewCommandCanExecute(CancelEventArgs e)
        {
            // Preview, edit and save share this rule: a selection is required and nothing else is
            // checked.
            return SelectedItem != null;
        }

        void PrintPreviewCommandExecuted(CancelEventArgs e)
        {
            // The argument is dereferenced, so this command must be invoked with a non-null
            // CancelEventArgs; Cancel is set on it before the preview starts.
            e.Cancel = true;
            PrintManager.PrintPreview(SelectedItem);
        }

        internal readonly RelayCommand<CancelEventArgs> EditPrintCommand;

        bool EditPrintCommandCanExecute(CancelEventArgs e)
        {
            return SelectedItem != null;
        }

        void EditPrintCommandExecuted(CancelEventArgs e)
        {
            // Goes through Edit, so a built-in definition is first offered for duplication instead
            // of being opened directly.
            e.Cancel = true;
            Edit(SelectedItem);
        }

        internal readonly RelayCommand<CancelEventArgs> SavePrintCommand;

        bool SavePrintCommandCanExecute(CancelEventArgs e)
        {
            return SelectedItem != null;
        }

        void SavePrintCommandExecuted(CancelEventArgs e)
        {
            e.Cancel = true;
            // Opens the save-settings loop in SaveByDialog for the selected definition.
            SaveByDialog(SelectedItem);
        }

        /// <summary>
        /// Shared with ShowEditDialog and ShowSaveDialog: the clicked command's Id is cast back to
        /// MessageResult, so this Id is what the callers compare against MessageResult.OK.
        /// </summary>
        internal readonly UICommand OkDialogCommand = new UICommand()
        {
            Id = MessageResult.OK,
            Caption = "_Bestätigen",
            IsCancel = false,
            IsDefault = true
        };

        private readonly UICommand CancelDialogCommand = new UICommand()
        {
            Id = MessageResult.Cancel,
            Caption = "Abbre_chen",
            IsCancel = true,
            IsDefault = false
        };

        #endregion
        #region ListSelectionViewModel Commands

        public RelayCommand<string> ActionCommand { get; private set; }

        /// <summary>
        /// Any parameter not listed below returns false, so unknown action strings are always
        /// disabled.
        /// </summary>
        private bool ActionCommandCanExecute(string Parameter)
        {
            switch (Parameter)
            {
                case "EXECUTE":
                    return SelectedItem != null;
                case "EDIT":
                case "EDITPROPERTIES":
                case "DUPLICATE":
                case "DELETE":
                    {
                        // Editing, copying and deleting need both a selection and design mode.
                        return SelectedItem != null && IsDesign;
                    }
                case "SETDEFAULT":
                    return SelectedItem != null && IsDesign &&
                           Priletra.life.Identity.IdentityManager.IsSeltaniaDevDB;
                case "UPLOADNEW":
                case "UPLOADREPLACE":
                    {
                        // Uploading applies only to PrintOdDefinitionViewModel entries, which lets
                        // ActionCommandExecuted cast SelectedItem to that type for the two upload
                        // actions.
                        return SelectedItem != null && SelectedItem is PrintOdDefinitionViewModel &&
                                Priletra.life.Identity.IdentityManager.IsSeltaniaDevDB;
                    }
                case "IMPORT":
                    // Import needs no selection because it creates a new definition from a file.
                    return Priletra.life.Identity.IdentityManager.User.IsClientAdminOrSeltaniaSupport;
                case "EXPORT":
                    return SelectedItem != null && Priletra.life.Identity.IdentityManager.User.IsClientAdminOrSeltaniaSupport;
            }
            return false;
        }

        /// <summary>
        /// Relies on ActionCommandCanExecute having allowed the parameter; unknown strings fall
        /// through the switch and do nothing.
        /// </summary>
        private void ActionCommandExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "EXECUTE":
                    {
                        ExecutePrint();
                        break;
                    }
                case "EDIT":
                    {
                        Edit(SelectedItem);
                        break;
                    }
                case "EDITPROPERTIES":
                    {
                        EditByDialog(SelectedItem);
                        break;
                    }
                case "SETDEFAULT":
                    {
                        SetDefault(SelectedItem);
                        break;
                    }
                case "DUPLICATE":
                    {
                        Duplicate(SelectedItem);
                        break;
                    }
                case "DELETE":
                    {
                        Delete(SelectedItem);
                        break;
                    }
                case "UPLOADNEW":
                    {
                        StartUploadAsync((PrintOdDefinitionViewModel)SelectedItem, false);
                        break;
                    }
                case "UPLOADREPLACE":
                    {
                        StartUploadAsync((PrintOdDefinitionViewModel)SelectedItem, true);
                        break;
                    }
                case "IMPORT":
                    {
                        StartImportAsync();
                        break;
                    }
                case "EXPORT":
                    {
                        StartExportAsync(SelectedItem);
                        break;
                    }
            }
        }

        /// <summary>
        /// Lets the user pick a .qpd file and adds it as a new definition through StartAdd. The
        /// file is read only after the edit dialog is confirmed, and the success message appears
        /// only when StartAdd returns true.
        /// </summary>
        private async void StartImportAsync()
        {
            using CommonOpenFileDialog dlg = new CommonOpenFileDialog
            {
                Title = "Auswertungsdefinition importieren",
                Multiselect = false,
                EnsureFileExists = true,
                EnsurePathExists = true,
                InitialDirectory = FileSystemManager.EnsurePath(App.Settings.LastOpenFilePath, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments))
            };

            dlg.Filters.Add(new CommonFileDialogFilter("Priletra.life-Auswertungsdefinitionen", "*.qpd"));
            dlg.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));

            if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                var file = new FileInfo(dlg.FileName);
                App.Settings.LastOpenFolderPath = file.DirectoryName;

                var fileName = Path.GetFileNameWithoutExtension(file.Name);

                // The lambda runs inside StartAdd after the user confirms the edit dialog and
                // before the online file is created and saved, so the stream is in place when
                // WriteToOnlineFile runs. If the dialog is cancelled, the file is never opened.
                if (await StartAdd(fileName, async x =>
                {                    
                    await using (var SourceStream = File.Open(dlg.FileName, FileMode.Open))
                    {
                        // The content is buffered in memory so the file handle can be released
                        // when the using block ends while the definition keeps a readable stream.
                        var fileMemoryStream = new MemoryStream();

                        await SourceStream.CopyToAsync(fileMemoryStream);
                        // Rewinds after the copy; otherwise a later reader would start at the end
                        // and see no data.
                        fileMemoryStream.Seek(0, SeekOrigin.Begin);

                        x.Stream = fileMemoryStream;
                    }
                }))
                {
                    Msg.Show("Auswertungssystem", "Vorgang ausgeführt", "Die Auswertungsdefinition wurde erfolgreich importiert.");
                }
            }
        }

        /// <summary>
        /// Writes the definition's stream to "&lt;chosen folder&gt;\&lt;Name&gt;.qpd". For example,
        /// a definition named Rechnung in folder D:\Export produces D:\Export\Rechnung.qpd, and
        /// File.Create overwrites a file that already exists there.
        /// </summary>
        private async void StartExportAsync(PrintDefinitionViewModelBase item)
        {
            using CommonOpenFileDialog dlg = new CommonOpenFileDialog
            {
                Title = "Wählen Sie das Verzeichnis aus",
                Multiselect = false,
                IsFolderPicker = true,
                EnsurePathExists = true
            };

            if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
            {
                SetBusy("Auswertungsdefinition wird exportiert...");

                // Makes sure Stream is filled before it is read.
                item.EnsureStream();
                var source = item.Stream;

                await using var targetStream = File.Create(System.IO.Path.Combine(dlg.FileName, $"{item.Name}.qpd"));

                // The stream may already have been read, so it is rewound before copying so that
                // the whole content is written.
                source.Seek(0, SeekOrigin.Begin);
                await source.CopyToAsync(targetStream);

                ClearBusy();

                Msg.Show("Auswertungssystem", "Vorgang ausgeführt", "Die Auswertungsdefinition wurde erfolgreich exportiert.");
            }
        }

        /// <summary>
        /// Runs UploadAsync, then reloads the document's report definitions from the server and
        /// attaches the matching record to Item, so later uploads compare against current version
        /// data.
        /// </summary>
        private async void StartUploadAsync(PrintOdDefinitionViewModel Item, bool ReplaceCurrentVersion)
        {
            SetBusy("Auswertungsdefinition wird hochgeladen...");

            if (await UploadAsync(Item, ReplaceCurrentVersion))
            {
                var newReportDefinition = await ReportManager.Instance.GetReportDefinitionAsync(PrintManager._Document, PrintManager._DocumentID);

                // The record is matched by the SourceDocumentId stored in its additional
                // properties against the online file ID. Single throws if no record or more than
                // one record carries that ID.
                Item.ReportDefinition = newReportDefinition.reports.Single(x => x.GetAdditionalProperties().SourceDocumentId == Item.OnlineFile.ID.Value);

                Msg.Show("Auswertungssystem", "Hochladen erfolgreich", "Die ausgewählte Auswertungsdefinition wurde hochgeladen.");
            }
            else
            {
                Msg.Show("Auswertungssystem", "Hochladen fehlgeschlagen", "Die ausgewählte Auswertungsdefinition konnte nicht hochgeladen werden.", MsgButtons.OK, MsgIcons.Error);
            }

            // Reached after both the success and the failure message, so the busy state is cleared
            // either way.
            ClearBusy();
        }
        /// <summary>
        /// Decides between replacing the server record and creating a new one per application
        /// version. Returns the result of the ReportManager calls, and throws if creating a new
        /// version fails during a version split.
        /// </summary>
        async private Task<bool> UploadAsync(PrintOdDefinitionViewModel Item, bool ReplaceCurrentVersion)
        {
            // The document enum's Description must contain at least one '|', otherwise
            // documentInfo[1] throws IndexOutOfRangeException.
            string[] documentInfo = EnumHelper.GetAttribute<DescriptionAttribute>(PrintManager._Document).Description.Split('|');
            string documentName = documentInfo[0];
            string documentGssnName = documentInfo[1];
            Version AppVersion = App.Info.Version;
            string AppVersionString = AppVersion.ToString();

            // Loads the definition content into Item.Stream before any path below sends it.
            Item.EnsureStream();

            if(Item.ReportDefinition != null)
            {                
                var CurrentAppVersion = new Version(Item.ReportDefinition.appCompatibility.start);
                // An in-place update happens when the caller asks for replacement or when the
                // record's start version equals the running version exactly; any other start
                // version leads to a version split.
                bool VersionMatches = ReplaceCurrentVersion || CurrentAppVersion == AppVersion;
                var OldReportDefinition = Item.ReportDefinition;
                var ReportId = OldReportDefinition.id;

                if (VersionMatches)
                {
                    // In-place update: same record ID, name and description taken from Item,
                    // version range unchanged, and the new content stream included.
                    return await UpdatePrintFileAsync(ReportId, Item,
                        Item.Name, Item.Description, OldReportDefinition.isDefault,
                        OldReportDefinition.appCompatibility.start, OldReportDefinition.appCompatibility.end, false);
                }
                else
                {
                    // Version split: a new record starting at the running version is uploaded
                    // first, and the old record is closed only if that upload succeeded.
                    if (await UploadNewPrintFileAsync(Item, AppVersionString))
                    {
                        var EndVersion = new Version(AppVersion.Major, AppVersion.Minor, AppVersion.Build, AppVersion.Revision - 1);

                        // The old record keeps its own name and description, and UpdatePropsOnly
                        // is true so its content is not replaced.
                        return await UpdatePrintFileAsync(ReportId, Item,
                            OldReportDefinition.name, OldReportDefinition.description, OldReportDefinition.isDefault,
                            OldReportDefinition.appCompatibility.start, EndVersion.ToString(), true);
                    }

                    throw new Exception("Upload der Definition ist fehlgeschlagen! Dieser Fehler darf nicht auftreten und muss per Debugger überprüft werden.");
                }
            }
            else
            {
                // No server record is attached yet, so the definition is uploaded as a new record
                // for the running version.
                return await UploadNewPrintFileAsync(Item, AppVersionString);
            }
        }
        private static Task<bool> UpdatePrintFileAsync(int ReportId, PrintOdDefinitionViewModel Item, string Name, string Description, bool IsDefault, string StartVersion, string EndVersion = null, bool UpdatePropsOnly = false)
        {             
            // With UpdatePropsOnly set, null is passed instead of the stream, so only the metadata
            // and version range change. Item.ReportDefinition must be non-null here because its
            // properties are read.
            return ReportManager.Instance.UpdateReportAsync(ReportId, StartVersion, EndVersion, PrintManager._Document, Name, Description, IsDefault, true, Item.ReportDefinition.properties, UpdatePropsOnly ? null : Item.Stream);
        }
        private Task<bool> UploadNewPrintFileAsync(PrintOdDefinitionViewModel Item, string AppVersionString)
        {
            // Falls aus irgendeinem Grund keine Report-(Online)Definition vorhanden ist, müssen wir die ReportEnhProps auf der Ebene selbst neu erstellen
            string propsString = Item.ReportDefinition?.properties;

            if (String.IsNullOrEmpty(propsString))
            {
                // Linking SourceDocumentId to the online file ID is what lets StartUploadAsync
                // find this record again after the upload.
                var props = new ReportEnhancedProperties() { SourceDocumentId = Item.OnlineFile.ID.Value };
                propsString = PropertyManager.Instance.Serialize(props);
            }

            return ReportManager.Instance.AddPrintFileAsync(AppVersionString, PrintManager._Document, PrintManager._DocumentID, Item.Name, Item.Description, Item.IsDefault, propsString, Item.Stream);
        }

        private void ExecutePrint()
        {
            // Closes the dialog with the main window's OK command, so choosing to run reports OK
            // to whoever opened the dialog.
            CurrentDialogService.Close(MainModule.GetMainWindow().ViewModel.OkDialogCommand);
        }

        /// <summary>
        /// Creates a new PrintOdDefinitionViewModel through the edit dialog, lets successAction add
        /// content, creates and saves its online file, then adds and selects it. Returns false
        /// without side effects when the dialog is cancelled.
        /// </summary>
        private async Task<bool> StartAdd(string predefinedName = null, Func<PrintOdDefinitionViewModel, Task> successAction = null)
        {
            var newPrintDefinition = new PrintOdDefinitionViewModel()
            {
                Name = predefinedName,
                ReportSubId = PrintManager._DocumentID != null ? PrintManager._DocumentID.Value : (long?)null
            };

            // The edit dialog shows the sub-ID option only when DefinitionSettings allows it;
            // without settings the option is hidden and no alias is passed.
            PrintDefinitionEditViewModel editItem = new PrintDefinitionEditViewModel(newPrintDefinition, PrintManager.DefinitionSettings?.ShowReportSubIdOption ?? false, PrintManager.DefinitionSettings?.ReportSubIdAlias);

            if (ShowEditDialog(editItem) == MessageResult.OK)
            {
                SetBusy("Auswertungsdefinition wird hinzugefügt...");
                // The dialog's choice decides ReportSubId. For example, with _DocumentID 42 a
                // checked option stores 42 and an unchecked one stores null.
                if (editItem.UseReportSubId)
                {
                    newPrintDefinition.ReportSubId = PrintManager._DocumentID != null ? PrintManager._DocumentID.Value : (long?)null;
                }
                else
                {
                    newPrintDefinition.ReportSubId = null;
                }

                if (successAction != null)
                {
                    await successAction(newPrintDefinition);
                }

                // Als erstes den Onlinefile erstellen, anschließend unsere Definition-Properties schreiben und zum Schluss erst speichern.
                var newOnlineFile = PrintManager.CreateNewPrintDefiniton(newPrintDefinition);

                // On the development database, a type name containing "QS" chooses the second
                // document type and marks the definition as IsQlDefault; elsewhere the non-QS type
                // is always used.
                if (IdentityManager.IsSeltaniaDevDB)
                {
                    newOnlineFile.TypId = newOnlineFile.Bibliothek.GetDokumententypId(false, newOnlineFile.TypBezeichnung.Contains("QS"));
                    newPrintDefinition.IsQlDefault = newOnlineFile.TypBezeichnung.Contains("QS");
                }
                else
                {
                    newOnlineFile.TypId = newOnlineFile.Bibliothek.GetDokumententypId(false, false);
                }

                // Dialog values are written to the definition only after the online file exists,
                // so WriteToOnlineFile carries them into the file that is then saved.
                editItem.WriteValues(newPrintDefinition);

                newPrintDefinition.OnlineFile = newOnlineFile;
                newPrintDefinition.WriteToOnlineFile();

                newPrintDefinition.OnlineFile.Save(true);

                // Added and selected only after the save, so the list never shows a definition
                // whose online file was not saved.
                Items.Add(newPrintDefinition);

                SelectedItem = newPrintDefinition;
                ClearBusy();
                return true;
            }

            return false;
        }        

        /// <summary>
        /// Opens the designer for the selected definition. For a built-in definition, the duplicate
        /// the user agrees to is opened instead, and nothing happens if the user declines.
        /// </summary>
        private void Edit(PrintDefinitionViewModelBase Item)
        {
            var file = this.EnsureLocalPrintDefintion(Item, true);

            if (file != null)
            {
                this.PrintManager.EditPrintDefiniton(file);
            }
        }

        /// <summary>
        /// Repeats the save-settings dialog until the user cancels it or a run ends. Missing
        /// options or validation errors reopen the dialog with the same settings object, so the
        /// entries are kept.
        /// </summary>
        private async void SaveByDialog(PrintDefinitionViewModelBase item)
        {
            // The active registration ID is passed when one exists; otherwise null is passed.
            var saveSettings = new PrintSaveSettingsViewModel(item, MainModule.TeilnehmerOperations.Active?.ActiveRegistration?.ID);

            while (ShowSaveDialog(saveSettings) == MessageResult.OK)
            {
                MainModule.ActivateSplashScreen("Auswertung wird erstellt und gespeichert...", position: SplashScreenPosition.CenterPage);

                // The splash screen is hidden before every message box so the message is not
                // covered.
                if (!saveSettings.HasSelectedOptions)
                {
                    MainModule.DeactivateSplashScreen();
                    Msg.Show("Auswertungssystem", "Fortfahren nicht möglich", "Es wurde keine Option ausgewählt, daher kann keine Aktion ausgeführt werden.<br/><br/>Wählen Sie mindestens eine Option aus oder brechen Sie den Vorgang ab.", MsgButtons.OK, MsgIcons.None);
                    continue;
                }

                var validationErrors = saveSettings.GetValidationErrors();

                if (validationErrors.Any())
                {
                    MainModule.DeactivateSplashScreen();
                    Msg.Show("Auswertungssystem", "Validierungsfehler", String.Concat("Der Vorgang kann nicht ausgeführt werden. Grund:<br/><br/>", String.Join("<br/><br/>", validationErrors.Select(x => x.ErrorContent)), "<br/><br/>Sie können Korrekturen vornehmen oder den Vorgang abbrechen."), MsgButtons.OK, MsgIcons.Warning);
                    continue;
                }

                // The definition is rendered to a stream only after options and validation pass,
                // so no document is produced for an invalid request.
                var stream = PrintManager.ExportSync(item, true);
                var success = await saveSettings.ProcessAsync(stream);

                if (success)
                {
                    Msg.Show("Auswertungssystem", "Dokument erfolgreich erstellt", "Das Dokument wurde erfolgreich erstellt und alle ausgewählten Aktionen wurden ausgeführt.");
                    // After a successful save the print dialog is closed with the Cancel command,
                    // so the caller does not treat it as a request to print.
                    CurrentDialogService.Close(MainModule.GetMainWindow().ViewModel.CancelDialogCommand);
                }
                else
                {
                    // If the user presses Cancel in the failure message, the save dialog reopens;
                    // any other answer hides the splash screen and ends the loop.
                    if(Msg.Show("Auswertungssystem", "Vorgang fehlgeschlagen", "Das Dokument konnte nicht erstellt werden. Grund: ...", MsgButtons.RetryCancel, MsgIcons.Error) == MsgResult.Cancel)
                    {
                        MainModule.DeactivateSplashScreen();
                        continue;
                    }
                }

                MainModule.DeactivateSplashScreen();
                break;
            }
        }

        private MessageResult ShowSaveDialog(PrintSaveSettingsViewModel editItem)
        {
            // Looks up the dialog service registered under the key "SavePrintDialog" and returns
            // the Id of the clicked command.
            return (MessageResult)this.GetService<IDialogService>("SavePrintDialog")
                                .ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Auswertung ablegen", (object)editItem).Id;
        }

        /// <summary>
        /// Edits the properties of an editable definition in place. For a built-in one, Duplicate
        /// is passed false, because the copy has already been through the edit dialog there.
        /// </summary>
        private void EditByDialog(PrintDefinitionViewModelBase Item)
        {
            var file = this.EnsureLocalPrintDefintion(Item, false);

            if (file != null)
            {
                var editViewModel = new PrintDefinitionEditViewModel(file, PrintManager.DefinitionSettings?.ShowReportSubIdOption ?? false, PrintManager.DefinitionSettings?.ReportSubIdAlias);

                if (ShowEditDialog(editViewModel) == MessageResult.OK)
                {
                    if (editViewModel.UseReportSubId)
                    {
                        file.ReportSubId = PrintManager._DocumentID != null ? PrintManager._DocumentID.Value : (long?)null;
                    }
                    else
                    {
                        file.ReportSubId = null;
                    }

                    // SetDefault runs before the dialog values are written, so the default flags
                    // on all editable entries are updated first.
                    if (editViewModel.IsDefault)
                    {
                        this.SetDefault(Item);
                    }

                    // Dialog values go into the view model, then into its online file, which is
                    // saved; skipping WriteToOnlineFile would save the file without the changes.
                    editViewModel.WriteValues(file);
                    file.WriteToOnlineFile();
                    file.OnlineFile.Save(true);
                }
            }
        }

        /// <summary>
        /// Walks every editable (PrintOdDefinitionViewModel) entry and marks exactly the one equal
        /// to SelectedItem as standard, clearing the rest. Built-in definitions are skipped by
        /// OfType.
        /// </summary>
        private void SetDefault(PrintDefinitionViewModelBase DefaultItem)
        {
            var selectedOnlineFile = (DefaultItem as PrintOdDefinitionViewModel)?.OnlineFile;

            foreach (var item in Items.OfType<PrintOdDefinitionViewModel>())
            {
                var odFile = item.OnlineFile;
                var siblingsBibliothek = odFile.Bibliothek;

                var value = item == SelectedItem;
                // The third argument tells the library whether it is PrintManager's standard
                // library.
                siblingsBibliothek.SetStandard(odFile, value, siblingsBibliothek == PrintManager.StandardBibliothek);
                item.IsDefault = value;
            }
        }

        /// <summary>
        /// Creates an editable copy through the edit dialog. The name gets the prefix "Kopie von ",
        /// so Rechnung becomes "Kopie von Rechnung". Returns the saved copy, or null when the
        /// dialog is cancelled.
        /// </summary>
        private PrintOdDefinitionViewModel Duplicate(PrintDefinitionViewModelBase Item)
        {
            var newPrintDefinition = new PrintOdDefinitionViewModel()
            {
                Name = "Kopie von " + Item.Name,
                Description = Item.Description,
                ReportSubId = Item.ReportSubId,
            };

            var editItem = new PrintDefinitionEditViewModel(newPrintDefinition, PrintManager.DefinitionSettings?.ShowReportSubIdOption ?? false, PrintManager.DefinitionSettings?.ReportSubIdAlias);

            if (this.ShowEditDialog(editItem) == MessageResult.OK)
            {
                if (editItem.UseReportSubId)
                {
                    newPrintDefinition.ReportSubId = PrintManager._DocumentID != null ? PrintManager._DocumentID.Value : (long?)null;
                }
                else
                {
                    newPrintDefinition.ReportSubId = null;
                }

                OnlineDirectoryEntryFile newOnlineFile;

                // A built-in definition has no online file to copy, so a new one is created from
                // it; an editable definition's online file is copied into the same parent node.
                if (Item is PrintDefinitionViewModel)
                {
                    newOnlineFile = PrintManager.CreateNewPrintDefiniton((PrintDefinitionViewModel)Item);
                }
                else
                {
                    var originalOnlineFile = ((PrintOdDefinitionViewModel)Item).OnlineFile;
                    newOnlineFile = (OnlineDirectoryEntryFile)originalOnlineFile.Copy(originalOnlineFile.ParentTreeNode);

                    // Uses the same document type choice as StartAdd: on the development database
                    // a "QS" type name selects the QS type and sets IsQlDefault.
                    if (IdentityManager.IsSeltaniaDevDB)
                    {
                        newOnlineFile.TypId = newOnlineFile.Bibliothek.GetDokumententypId(false, newOnlineFile.TypBezeichnung.Contains("QS"));
                        newPrintDefinition.IsQlDefault = newOnlineFile.TypBezeichnung.Contains("QS");
                    }
                    else
                    {
                        newOnlineFile.TypId = newOnlineFile.Bibliothek.GetDokumententypId(false, false);
                    }
                }

                editItem.WriteValues(newPrintDefinition);
                // Als erstes den Onlinefile erstellen, anschließend unsere Definition-Properties schreiben und zum Schluss erst speichern.
                newPrintDefinition.OnlineFile = newOnlineFile;

                newPrintDefinition.WriteToOnlineFile();

                newPrintDefinition.OnlineFile.Save(true);

                // As in StartAdd, the copy is added and selected only after its online file has
                // been saved.
                Items.Add(newPrintDefinition);

                SelectedItem = newPrintDefinition;

                return newPrintDefinition;
            }

            return null;
        }

        /// <summary>
        /// Built-in definitions cannot be deleted. Any other definition is deleted after a Yes
        /// confirmation and leaves the list only when the online delete returns true.
        /// </summary>
        private void Delete(PrintDefinitionViewModelBase Item)
        {
            if (Item is PrintDefinitionViewModel)
            {
                Msg.Show("Auswertungssystem", "Auswertungsdefinition löschen", "Das Löschen dieser Auswertungsdefinition ist nicht möglich, da es sich um eine Priletra.life-Vorgabe handelt.", MsgButtons.OK, MsgIcons.None);
            }
            else
            {
                if (Msg.Show("Auswertungssystem", "Auswertungsdefinition löschen", "Wollen Sie die Auswertungsdefinition wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
                {
                    // Any non-built-in item is treated as a PrintOdDefinitionViewModel here.
                    if (((PrintOdDefinitionViewModel)Item).OnlineFile.Delete())
                    {
                        Items.Remove(Item);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the item itself when it is editable. For a built-in item it offers a duplicate
        /// and returns that duplicate only when ReturnDuplicatedFile is true; a declined offer, a
        /// cancelled duplicate or ReturnDuplicatedFile false yields null.
        /// </summary>
        private PrintOdDefinitionViewModel EnsureLocalPrintDefintion(PrintDefinitionViewModelBase Item, bool ReturnDuplicatedFile)
        {
            if (Item is PrintDefinitionViewModel)
            {
                if (Msg.Show("Auswertungssystem", "Bearbeitung nicht möglich", "Die ausgewählte Auswertungsdefinition kann nicht bearbeitet werden, da es sich um eine Priletra.life-Vorgabe handelt." +
                                    "<br/><br/>Wollen Sie stattdessen eine Kopie der Vorgabe machen und diese bearbeiten?", MsgButtons.YesNo, MsgIcons.None, MsgResult.Yes) == MsgResult.Yes)
                {
                    var duplicatedFile = Duplicate(Item);

                    if (ReturnDuplicatedFile)
                    {
                        return duplicatedFile;
                    }
                }

                return null;
            }
            else
            {
                return (PrintOdDefinitionViewModel)Item;
            }
        }

        private MessageResult ShowEditDialog(PrintDefinitionEditViewModel EditItem)
        {
            // Uses the dialog service registered under "PrintDefinitionEditDialog" with the shared
            // OK and Cancel commands; the clicked command's Id decides the result.
            return (MessageResult)this.GetService<IDialogService>("PrintDefinitionEditDialog")
                        .ShowDialog(new[] { OkDialogCommand, CancelDialogCommand }, "Auswertung bearbeiten", EditItem).Id;
        }

        #endregion
    }
}
