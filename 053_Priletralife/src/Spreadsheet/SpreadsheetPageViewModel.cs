/*
 * Backs the spreadsheet page: it holds the opened directory entry, the document source bound to
 * the control, and one ribbon command that saves, refreshes data, opens the file in Excel or
 * exports it encrypted. OpenFile stores the entry that every save path later reads, and the
 * entry's name also selects the file format. Saving serialises the control into a stream, which is
 * either a memory stream copied back into the entry or a file the user picks. Changes are tracked
 * through the control's Modified flag instead of the base change tracking.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Spreadsheet;
using DevExpress.XtraSpreadsheet.Commands;
using DevExpress.Spreadsheet;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Priletra.life.Spreadsheet
{
    public class SpreadsheetPageViewModel : Raldero.Components.UI.ViewModelBase
    {
        #region CommandsWon

        /// <summary>
        /// Button definitions for the encrypt dialog; their result ids OK and Cancel drive the loop
        /// in StartSaveExtern.
        /// </summary>
        internal UICommand OkDialogCommand;
        internal UICommand CancelDialogCommand;

        #endregion

        #region Felder

        /// <summary>
        /// Entry currently shown; set by OpenFile and written back or exported by the save paths.
        /// </summary>
        DirectoryEntryFile FileEntry;

        #endregion

        #region Öffentliche Schnittstelle

        public SpreadsheetPageViewModel()
            : base()
        {
            // One command serves every ribbon button; the string parameter selects the action, and
            // unknown values throw in both handlers.
            RibbonCommand = new RelayCommand<string>("RibbonCommand", RibbonCommandExecuted, RibbonCommandCanExecute);

            OkDialogCommand = new UICommand()
            {
                Id = MessageResult.OK,
                Caption = "_Ok",
                IsCancel = false,
                IsDefault = true,
            };

            CancelDialogCommand = new UICommand()
            {
                Id = MessageResult.Cancel,
                Caption = "Abbre_chen",
                IsCancel = true,
                IsDefault = false,
            };
        }

        public RelayCommand<string> RibbonCommand { get; private set; }

        /// <summary>
        /// The page sets these for library workbooks and clears them for local files; while the
        /// callback is null the DataUpdate command stays disabled.
        /// </summary>
        internal Action<IDataUpdateParameter, Action<bool>> DataUpdateFunction;
        internal IDataUpdateParameter DataUpdateParameter;

        private bool RibbonCommandCanExecute(string Arg)
        {
            switch (Arg)
            {
                case "Save":
                    return ExcelDocumentSource != null;
                case "DataUpdate":
                    // DataUpdate also needs the callback and the control, since StartDataUpdate
                    // reads the active sheet and invokes the callback.
                    if (ExcelDocumentSource != null && DataUpdateFunction != null && SpreadSheetControl != null)
                    {
                        return true;
                    }
                    return false;
                case "OpenExcel":
                    return ExcelDocumentSource != null;
                case "SaveExtern":
                    return ExcelDocumentSource != null;
                default:
                    throw new NotImplementedException();
            }
        }

        private void RibbonCommandExecuted(string Arg)
        {
            switch (Arg)
            {
                case "Save":
                    Save();
                    break;
                case "DataUpdate":
                    StartDataUpdate();
                    break;
                case "OpenExcel":
                    OpenInExcel();
                    break;
                case "SaveExtern":
                    SaveExtern();
                    break;
                default:
                    throw new NotImplementedException();
            }
        }

        private void SaveExtern()
        {
            // Cancelling the save prompt aborts the export; choosing No exports the current,
            // unsaved control contents anyway.
            bool success = AskForSave();
            if (!success) 
            {
                return; 
            }

            StartSaveExtern();
        }

        private void StartSaveExtern()
        {
            // One dialog view model is reused across repeats, so the entered password and strength
            // choice stay filled in.
            var viewModel = new EncryptDialogViewModel();
            var dialogService = this.GetService<IDialogService>("EncryptDialog");

            do
            {
                // A closed dialog gives a null Id, which falls to default and ends the export just
                // like Cancel.
                var result = dialogService.ShowDialog(
                    new[] { OkDialogCommand, CancelDialogCommand },
                    "Dokument schützen",
                    viewModel
                )?.Id;

                switch (result)
                {
                    case MessageResult.OK:
                        // An invalid password breaks out of the switch, and the loop shows the
                        // dialog again.
                        if (!ValidatePassword(viewModel.Password))
                        {
                            break;
                        }

                        var settings = new EncryptionSettings(viewModel.Password, viewModel.IsStrongEncryption ? EncryptionType.Strong : EncryptionType.Compatible);

                        // Takes the text after the last dot of the converted name as the
                        // extension, e.g. "Bericht.xlsm" gives "xlsm"; a name without a dot yields
                        // the whole name.
                        var ext = FileEntry.Bezeichnung.AsFilenameName().Split('.').DefaultIfEmpty("xlsx").Last();
                        // FilterIndex is 1-based: an xlsm extension preselects the macro filter
                        // (2), anything else the plain workbook filter (1).
                        var saveFileDialog = new Microsoft.Win32.SaveFileDialog()
                        {
                            AddExtension = true,
                            CheckPathExists = true,
                            CreatePrompt = false,
                            DefaultExt = ext,
                            FileName = FileEntry.Bezeichnung.AsFilenameName(),
                            Filter = "Excel-Arbeitsmappen|*.xlsx|Excel-Arbeitsmappen mit Makros|*.xlsm|Alle Dateien|*.*",
                            FilterIndex = string.Compare(ext, "xlsm", StringComparison.OrdinalIgnoreCase) == 0 ? 2 : 1,
                            InitialDirectory = App.Settings.LastOpenFilePath,
                            OverwritePrompt = true,
                            Title = "Speicherort wählen",
                            ValidateNames = true,
                        };

                        // ShowDialog returns a nullable bool; false or null reopens the password
                        // dialog through the loop.
                        if (saveFileDialog.ShowDialog() != true)
                        {
                            break;
                        }

                        try
                        {
                            MainModule.ActivateSplashScreen("Die Arbeitsmappe wird gespeichert...");
                            // FileMode.Create overwrites an existing file, which the save dialog
                            // has already confirmed through OverwritePrompt.
                            using var outputStream = new FileStream(saveFileDialog.FileName, FileMode.Create, FileAccess.ReadWrite, FileShare.Read);
                            // The extension of the chosen path does not affect the format; Save
                            // picks it from the entry's name.
                            Save(outputStream, settings);
                            outputStream.Flush();
                            outputStream.Close();
                            MainModule.DeactivateSplashScreen();
                            Msg.Show("Tabellenkalkulation",
                                "Speichern erfolgreich",
                                $"Das Dokument wurde erfolgreich an folgendem Ort abgelegt:<br/><br/>{saveFileDialog.FileName}",
                                MsgButtons.OK,
                                MsgIcons.Info,
                                MsgResult.MsgDefault,
                                default);
                            // The using declaration disposes the stream on this return as well as
                            // when the catch is entered.
                            return;
                        }
                        catch (Exception ex)
                        {
                            MainModule.DeactivateSplashScreen();
                            var eResult = Msg.Show("Tabellenkalkulation",
                                "Speichern fehlgeschlagen",
                                $"Es trat ein Fehler beim Speichern der Excel-Arbeitsmappe auf.<br/>Prüfen Sie den Fehler und entscheiden Sie über das weitere Vorgehen.<br/><br/>{ex.Message}",
                                MsgButtons.IgnoreCancelRetry,
                                MsgIcons.Stop,
                                MsgResult.Retry,
                                ex);

                            // Retry reaches the break below and reopens the password dialog;
                            // Ignore and Cancel end the export.
                            if (eResult != MsgResult.Retry)
                            {
                                return;
                            }
                        }

                        break;

                    default:
                        return;
                }
            }
            while (true);
        }
        
        private bool ValidatePassword(string Password)
        {
            // Rejects null, empty or whitespace-only passwords first, then any shorter than the
            // database minimum; e.g. with a minimum of 8, "abc123" is rejected.
            if (string.IsNullOrWhiteSpace(Password)) 
            {
                Msg.Show("Sicherheitsmanager",
                    "Richtlinienverstoß",
                    "Das Verschlüsselungskennwort darf nicht leer sein.<br/> Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.",
                    MsgButtons.OK,
                    MsgIcons.Warning,
                    MsgResult.MsgDefault,
                    default);

                return false;
            }

            if (Password.Length < App.DbSettings.MinimalPasswordLenght)
            {
                Msg.Show("Sicherheitsmanager",
                    "Richtlinienverstoß",
                    $"Das Verschlüsselungskennwort muss mindestens <b>{App.DbSettings.MinimalPasswordLenght} Zeichen</b> lang sein.<br/> Korrigieren Sie die Eingabe oder brechen Sie den Vorgang ab.",
                    MsgButtons.OK,
                    MsgIcons.Warning,
                    MsgResult.MsgDefault,
                    default);

                return false;
            }

            return true;
        }

        private void StartDataUpdate()
        {
            // Nachfrage, ob auf die richtige Tabelle geschaltet ist

            var eMessage = $"Diese Funktion füllt die Tabelle mit den aktuellen Daten aus ihrer Datenquelle. Dabei wird die momentan angezeigte Tabelle als Bezug für relative Tabellenbezüge verwendet. Wenn Sie die Tabelle fortführen möchten, muss es die Tabelle sein, die nun vervollständigt werden soll.<br/><br/>Handelt es sich bei der Tabelle \"{SpreadSheetControl.Document.Worksheets.ActiveWorksheet.Name}\" um die korrekte Tabelle?";

            var res = Msg.Show("Tabellenkalkulation", "Daten aktualisieren", eMessage, MsgButtons.NoYes, MsgIcons.Question, MsgResult.No);
            if (res == MsgResult.No)
            {
                return;
            }

            // The callback receives the workbook the control is showing and its entry, so its
            // writes land in the displayed document.
            DataUpdateParameter.Workbook = SpreadSheetControl.Document;
            DataUpdateParameter.WorkbookDocumentEntry = FileEntry;

            if (DataUpdateParameter is AuftragFormulareDataUpdateParameter auftragDataUpdateParameter)
            {
                auftragDataUpdateParameter.EditDialog = this.GetService<IDialogService>("FormularEditDialog");
            }

            // Captured before the callback runs, because reloading the entry afterwards replaces
            // the document source.
            string SelectedSheetName = SpreadSheetControl.Document.Sheets.ActiveSheet.Name;

            // On success the entry is reloaded from its stored content and the previously active
            // sheet is selected again; on failure nothing is reloaded.
            DataUpdateFunction(DataUpdateParameter, (Success) => {
                if (Success)
                {
                    OpenFile(FileEntry);

                    SelectSheet(SelectedSheetName);
                }
            });
        }

        private void SelectSheet(string SheetName)
        {
            SpreadSheetControl.Document.Worksheets.ActiveWorksheet = SpreadSheetControl.Document.Worksheets[SheetName];
        }

        private void OpenInExcel()
        {
            var success = AskForSave();
            if (!success)
            {
                return;
            }

            // Online entries are opened with an explicit .xlsx extension; other entries use their
            // parameterless Edit.
            if (FileEntry is OnlineDirectoryEntryFile onlineDirectoryEntryFile)
            {
                onlineDirectoryEntryFile.Edit(".xlsx");
            }
            else
            {
                FileEntry.Edit();
            }
        }

        private bool AskForSave()
        {
            // Uses the control's Modified flag: Yes saves into the entry, No continues without
            // saving, and Cancel or any other answer returns false.
            if (SpreadSheetControl.Modified)
            {
                var result = Msg.Show("Tabellenkalkulation", "Änderungen vorhanden",
                    "Es sind nicht gespeicherte Änderungen in Ihrer Tabelle vorhanden.<br/>Bevor Sie fortfahren sollten Sie diese speichern.<br/><br/>Möchten Sie speichern?",
                    MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.Yes, default);
                switch (result)
                {
                    case MsgResult.No:
                        break;

                    case MsgResult.Yes:
                        Save();
                        break;

                    default:
                        return false;
                }
            }

            return true;
        }

        /// <summary>
        /// The stream overload rewinds the memory stream before it is copied into the entry;
        /// clearing the control's Modified flag afterwards stops AskForSave from prompting again.
        /// </summary>
        public void Save(EncryptionSettings EncryptionSettings = null)
        {
            using (MemoryStream ExportedStream = new MemoryStream())
            {
                Save(ExportedStream, EncryptionSettings);
                FileEntry.FillWithStream(ExportedStream);
                SpreadSheetControl.Modified = false;
            }
        }

        public void Save(Stream Stream, EncryptionSettings EncryptionSettings = null)
        {
            // The lowercased extension of the entry name selects the format; e.g. "Plan.XLSB" maps
            // to Xlsb, while unknown or missing extensions fall back to Xlsx.
            var ext = FileEntry.Bezeichnung.AsFilenameName().Split('.').DefaultIfEmpty("xlsx").Last()?.ToLower();
            DevExpress.Spreadsheet.DocumentFormat documentFormat = ext switch
            {
                "xlsm" => DevExpress.Spreadsheet.DocumentFormat.Xlsm,
                "xls" => DevExpress.Spreadsheet.DocumentFormat.Xls,
                "xlt" => DevExpress.Spreadsheet.DocumentFormat.Xlt,
                "xltm" => DevExpress.Spreadsheet.DocumentFormat.Xltm,
                "xlsb" => DevExpress.Spreadsheet.DocumentFormat.Xlsb,
                _ => DevExpress.Spreadsheet.DocumentFormat.Xlsx,
            };

            MainModule.ActivateSplashScreen("Die Arbeitsmappe wird gespeichert...");
            try
            {
                SpreadSheetControl.SaveDocument(Stream, documentFormat, EncryptionSettings);
            }
            finally
            {
                MainModule.DeactivateSplashScreen();
            }
            // Rewinds so that callers reading the stream start at the beginning.
            Stream.Seek(0, SeekOrigin.Begin);
        }

        #endregion

        #region Überschriebene Methoden

        /// <summary>
        /// Base change tracking is off; HasChanges is derived from the document's Modified flag
        /// instead.
        /// </summary>
        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        public override bool HasChanges
        {
            get
            {
                // A missing control or document counts as unchanged.
                return SpreadSheetControl?.Document?.Modified == true ? true : false;
            }
        }

        #endregion

        #region Eigenschaften

        public SpreadsheetDocumentSource ExcelDocumentSource
        {
            get { return GetValue<SpreadsheetDocumentSource>("ExcelDocumentSource"); }
            set { SetValue(value, "ExcelDocumentSource"); }
        }

        public CellRange Selection
        {
            get { return GetValue<CellRange>("Selection"); }
            set { SetValue(value, "Selection"); }
        }

        #endregion

        #region Interne Schnittstelle

        internal void OpenFile(DirectoryEntryFile FileEntry)
        {
            // Shortcut, engine and calculation settings are applied again on every open.
            LoadSpreadsheetSettings();
            LoadDocumentSettings();

            this.FileEntry = FileEntry;

            // Format Undefined lets the control detect the format from the stream content.
            ExcelDocumentSource = new SpreadsheetDocumentSource(FileEntry.ToStream(true, false, true), DevExpress.Spreadsheet.DocumentFormat.Undefined);

            // With manual calculation mode, formulas do not recalculate on their own, so one full
            // recalculation runs right after loading.
            SpreadSheetControl.Document.CalculateFull();

            // Cleared after the recalculation so a freshly opened file does not count as changed.
            SpreadSheetControl.Modified = false;
        }

        private void LoadSpreadsheetSettings()
        {
            // Plain F9 is unbound, and Ctrl+F9 recalculates the active sheet instead.
            SpreadSheetControl.RemoveShortcutKey(Keys.F9, Keys.None);
            SpreadSheetControl.AssignShortcutKeyToCommand(Keys.F9, Keys.ControlKey, SpreadsheetCommandId.FormulasCalculateSheet);
            SpreadSheetControl.Options.CalculationEngineType = CalculationEngineType.Recursive;
        }

        private void LoadDocumentSettings()
        {
            // Manual mode pairs with the Ctrl+F9 shortcut and the explicit CalculateFull in
            // OpenFile.
            SpreadSheetControl.Document.DocumentSettings.Calculation.Mode = CalculationMode.Manual;
            SpreadSheetControl.Document.DocumentSettings.Calculation.FullCalculationOnLoad = true;
            SpreadSheetControl.Document.DocumentSettings.Calculation.EnableMultiThreading = true;
        }

        #endregion

        #region Start Parameter

        /// <summary>
        /// Set by the page constructor; a value makes LoadDataAsync fetch from the document
        /// library, and it takes precedence over InitialDocument.
        /// </summary>
        public int? InitialDocumentId { get; set; }

        public FileInfo InitialDocument { get; set; }

        /// <summary>
        /// Assigned by the page right after InitializeComponent; most methods here use it without a
        /// null check.
        /// </summary>
        public SpreadsheetControl SpreadSheetControl { get; set; }

        #endregion
    }
}
