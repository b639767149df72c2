using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using DevExpress.Spreadsheet;
using Raldero.Infrastructure;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Import.Csv;
using Priletra.life.Import.Excel;
using Priletra.life.Types.DirectoryEntries;

namespace Priletra.life.Import
{
    /// <summary>
    /// View model for the source-selection page. ImportObject and ImportArt must be assigned before
    /// File or StdID is set, because the worker and StdIdChanged dereference ImportObject.
    /// </summary>
    public class LoadObjectClass : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Ordered steps shown to the user. WorkerBegin relies on this order: entries before the
        /// started one are marked Complete and entries after it are marked Waiting. The Analyse
        /// step also looks up the Eigenschaften entry with Single, so exactly one such entry must
        /// exist.
        /// </summary>
        public System.Collections.Generic.IEnumerable<exToDoList> ToDoList { get; set; } = new[]
        {
            new exToDoList
            {
                Todo = (int)TodoEnum.Analyse,
                IsIndeterminate = true,
                StartText = "Warte auf Auswahl der Datenquelle...",
                WorkText = "Analysieren der Datenquelle...",
                CompleteText = "Analyse der Datenquelle abgeschlossen."
            },
            new exToDoList
            {
                Todo = (int)TodoEnum.Eigenschaften,
                IsIndeterminate = true,
                StartText = "Warte auf quellenspezifische Einstellungen...",
                WorkText = "Verarbeite Einstellungen...",
                CompleteText = @"Klicken Sie auf ""Weiter""."
            }
        };

        /// <summary>
        /// Status row for one step. It stores the texts and progress range for the step, and the
        /// worker carries it as both its argument and its result.
        /// </summary>
        public class exToDoList : Raldero.Components.UI.ViewModelBase
        {
            public int Todo;
            private object _Data;

            /// <summary>
            /// For the Eigenschaften entry, this holds the ImportDataObject produced by Analyse
            /// until that step starts and clears it.
            /// </summary>
            public object Data
            {
                get { return this._Data; }
                set
                {
                    this._Data = value;
                    Changed();
                }
            }

            private ProcessEnum _Status;

            /// <summary>
            /// Setting the status also calls Changed for InProcess and Text, because both are
            /// computed from Status and have no setter of their own.
            /// </summary>
            public ProcessEnum Status
            {
                get { return this._Status; }
                set
                {
                    this._Status = value;
                    Changed();
                    this.Changed("InProcess");
                    this.Changed("Text");
                }
            }

            public bool InProcess => this._Status == ProcessEnum.InProcess;

            private bool _IsIndeterminate;

            public bool IsIndeterminate
            {
                get { return this._IsIndeterminate; }
                set
                {
                    this._IsIndeterminate = value;
                    Changed();
                }
            }

            public int MinProgressValue;
            public int MaxProgressValue = 100;

            private int _ProgressValue;

            public int ProgressValue
            {
                get { return this._ProgressValue; }
                set
                {
                    this._ProgressValue = value;
                    Changed();
                }
            }

            public string StartText;
            public string WorkText;
            public string CompleteText;

            /// <summary>
            /// Picks the text for the current status and falls back to the other texts when that
            /// one is null. For example, a Waiting entry with a null StartText shows its WorkText.
            /// </summary>
            public string Text
            {
                get
                {
                    switch (Status)
                    {
                        case ProcessEnum.Waiting:
                            return StartText ?? WorkText ?? CompleteText;
                        case ProcessEnum.InProcess:
                            return WorkText ?? CompleteText ?? StartText;
                        case ProcessEnum.Complete:
                            return CompleteText ?? WorkText ?? StartText;
                    }

                    return null;
                }
            }

            public enum ProcessEnum
            {
                Waiting,
                InProcess,
                Complete
            }

            protected override bool ChangeTrackingEnabled => false;
        }

        public ImportObjectBase ImportObject;
        public ImportSettings Settings => ImportObject?.Settings;
        /// <summary>
        /// Set to false whenever a step begins and set to true only after Analyse has produced
        /// data.
        /// </summary>
        public bool IsImportable { get => GetValue<bool>(); set => SetValue(value); }
        public string ErrorDescription { get => _ErrorDescription; set { _ErrorDescription = value; Changed(); } }
        /// <summary>
        /// The prepared source data. Eigenschaften calls Parse on it, so Analyse must have filled
        /// it first.
        /// </summary>
        public ImportDataObject ImportData { get => GetValue<ImportDataObject>(); set => SetValue(value); }
        /// <summary>
        /// Import kind. It decides which labels, StdID choices and field object types are used.
        /// </summary>
        public ImportArten ImportArt;
        private string _ErrorDescription;
        private IEnumerable<WritableTuple<string, int>> _StdIDs;
        /// <summary>
        /// True only while the worker is running a step.
        /// </summary>
        public bool IsWorking => BW?.IsBusy == true;

        /// <summary>
        /// Only contact imports show a label for the StdID picker. For every other kind this is
        /// null.
        /// </summary>
        public string StdBezeichnung => ImportArt == ImportArten.Kontakt ? "Adressbuch auswählen" : null;
        /// <summary>
        /// Only participant imports get a content mode for the StdID chooser.
        /// </summary>
        public TextboxWithChoosing.ContentModes? StdContentMode => ImportArt == ImportArten.Teilnehmer ? TextboxWithChoosing.ContentModes.Massnahme : null;

        /// <summary>
        /// Optional id picked by the user. For participants it becomes AuftragID, and for contacts
        /// it becomes StdKategorie, with 0 when empty.
        /// </summary>
        public int? StdID
        {
            get => GetValue<int?>();
            set => SetValue(value, StdIdChanged);
        }

        /// <summary>
        /// Reads false when no settings exist yet. The setter writes straight into Settings, so it
        /// needs Settings to be non-null.
        /// </summary>
        public bool AlwaysCreateBooking
        {
            get => Settings?.AlwaysCreateBooking == true;
            set
            {
                Settings.AlwaysCreateBooking = value;
                Changed();
            }
        }

        /// <summary>
        /// Copies the chosen id into the current settings. Setting StdID before ImportObject is
        /// assigned throws NullReferenceException.
        /// </summary>
        private void StdIdChanged()
        {
            ImportObject.Settings.CurrentStdId = StdID;
        }

        /// <summary>
        /// Built on first read and cached afterwards, so a later change of ImportArt does not
        /// reload it. For contact imports it lists the current client's contact filters that are
        /// not deleted, ordered by Reihenfolge. Entries whose KategorieArt equals k (1) get "
        /// (Betriebe)" appended, and each entry pairs its display text with the filter ID. Every
        /// other import kind gets an empty array.
        /// </summary>
        public IEnumerable<WritableTuple<string, int>> StdIDs
        {
            get
            {
                if (_StdIDs == null)
                {
                    if (this.ImportArt == ImportArten.Kontakt)
                    {
                        int k = 1;

                        using (var dc = ConnectionManager.NewDataContext("StdIDs"))
                        {
                            _StdIDs = dc.Kontaktefilter
                                        .Where(DataItem => DataItem.MandantID == Identity.IdentityManager.ClientId && DataItem.TechDaten.Geloescht == false)
                                        .OrderBy(DataItem => DataItem.Reihenfolge)
                                        .Select(DataItem => new WritableTuple<string, int>
                                        {
                                            Item1 = DataItem.Bezeichnung + (DataItem.KategorieArt == k ? " (Betriebe)" : ""),
                                            Item2 = DataItem.ID
                                        })
                                        .ToArray();
                        }
                    }
                    else
                        _StdIDs = Array.Empty<WritableTuple<string, int>>();
                }

                return _StdIDs;
            }
        }

        #region "BW-Worker"

        public enum TodoEnum
        {
            Analyse,
            Eigenschaften
        }

        /// <summary>
        /// Wires up the worker events once per instance. The field initializer has already created
        /// BW before this body runs.
        /// </summary>
        public LoadObjectClass()
        {
            BW.RunWorkerCompleted += WorkerCompleted;
            BW.DoWork += WorkerStart;
            BW.ProgressChanged += WorkerProgress;
        }

        /// <summary>
        /// Every assignment, including null, restarts the Analyse step. A null File clears
        /// ImportData.
        /// </summary>
        public object File { get => GetValue<object>(); set => SetValue(value, FileChanged); }

        private void FileChanged()
        {
            WorkerBegin(LoadObjectClass.TodoEnum.Analyse);
        }

        public void WorkerBegin(TodoEnum todo)
        {
            var t = ToDoList.Where(t => t.Todo == (int)todo)
                             .FirstOrDefault();

            if (t != null)
                WorkerBegin(t);
        }

        /// <summary>
        /// Updates every entry's status and progress before starting the work. For example,
        /// starting Eigenschaften marks Analyse Complete (progress set to max if determinate) and
        /// Eigenschaften InProcess. Starting Analyse marks it InProcess and Eigenschaften Waiting.
        /// </summary>
        public void WorkerBegin(exToDoList todo)
        {
            bool wait = true;

            foreach (var t in ToDoList)
            {
                if (t == todo)
                {
                    wait = false;

                    if (!t.IsIndeterminate)
                        t.ProgressValue = t.MinProgressValue;

                    t.Status = exToDoList.ProcessEnum.InProcess;
                }
                else if (wait)
                {
                    if (!t.IsIndeterminate)
                        t.ProgressValue = t.MaxProgressValue;

                    t.Status = exToDoList.ProcessEnum.Complete;
                }
                else
                {
                    if (!t.IsIndeterminate)
                        t.ProgressValue = t.MinProgressValue;

                    t.Status = exToDoList.ProcessEnum.Waiting;
                }
            }

            // The lock pairs with the one in WorkerCompleted, so that reading BW.IsBusy and
            // writing newtodo cannot interleave with the restart there. RunWorkerAsync throws
            // while the worker is busy, so a busy worker is cancelled and the request is parked in
            // newtodo. A second request before completion replaces the first, which means only the
            // latest one runs.
            lock (BW)
            {
                ErrorDescription = null;
                IsImportable = false;
                Changed("IsImportable");

                if (BW.IsBusy)
                {
                    newtodo = todo;
                    BW.CancelAsync();
                }
                else
                    BW.RunWorkerAsync(todo);
            }
        }

        private readonly BackgroundWorker BW = new BackgroundWorker()
        {
            WorkerSupportsCancellation = true,
            WorkerReportsProgress = true
        };

        /// <summary>
        /// Request waiting for the running step to finish. WorkerCompleted starts it and then
        /// clears it.
        /// </summary>
        private exToDoList newtodo = null;

        /// <summary>
        /// Runs on a thread-pool thread. Any exception is caught and returned as a Tuple of the
        /// step and the exception, so DoWork never faults and WorkerCompleted can tell failure from
        /// success by the type of the result.
        /// </summary>
        private void WorkerStart(object sender, DoWorkEventArgs e)
        {
            var param = (exToDoList)e.Argument;

            try
            {
                // An early return leaves e.Result null, so WorkerCompleted changes no status and
                // only starts any queued request.
                if (BW.CancellationPending)
                    return;

                switch ((TodoEnum)param.Todo)
                {
                    case TodoEnum.Analyse:
                        ImportDataObject targetData = null;
                        Workbook wb = new Workbook();

                        // Accepts an online directory entry, a FileInfo or a path string. For any
                        // other type, and for a FileInfo that is neither Excel nor CSV, targetData
                        // stays null and the step ends without a result.
                        switch (File)
                        {
                            case OnlineDirectoryEntryFile oorfile:
                                // The online file and both local Excel paths always load as
                                // OpenXml, whatever the extension.
                                wb.LoadDocument(oorfile.ToStream(true, false, true), DevExpress.Spreadsheet.DocumentFormat.OpenXml);

                                // Existing settings are kept when they already match the source
                                // type, so earlier Excel options survive a re-analysis. They are
                                // replaced only when their kind differs.
                                if (!(ImportObject.Settings is ExcelImportSettings))
                                    ImportObject.Settings = new ExcelImportSettings();

                                targetData = new ExcelObject
                                {
                                    Worksheets = wb.Worksheets
                                        .Select(w => new SheetViewModel { Name = w.Name, Worksheet = w })
                                        .ToArray(),
                                    ImportArt = ImportArt
                                };

                                break;
                            case FileInfo file:
                            {
                                // Contains, not an exact match, so .xls, .xlsx and .xlsm all take
                                // the Excel path. CSV is only checked when the extension does not
                                // contain "xls".
                                if (file.Extension.ToLower().Contains("xls"))
                                {
                                    using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read,
                                               FileShare.ReadWrite))
                                    {
                                        wb.LoadDocument(fs, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
                                    }

                                    if (!(ImportObject.Settings is ExcelImportSettings))
                                        ImportObject.Settings = new ExcelImportSettings();

                                    targetData = new ExcelObject
                                    {
                                        Worksheets = wb.Worksheets
                                            .Select(w => new SheetViewModel { Name = w.Name, Worksheet = w })
                                            .ToArray(),
                                        ImportArt = ImportArt
                                    };
                                }
                                else if (file.Extension.ToLower().Contains("csv"))
                                {
                                    using (var fs = new FileStream(file.FullName, FileMode.Open, FileAccess.Read,
                                               FileShare.ReadWrite))
                                    {
                                        var ms = new MemoryStream(); //Stream vor der Konvertierung schließen

                                        // Copies the whole file into memory so that the CsvObject
                                        // keeps usable data after the using block disposes the
                                        // FileStream.
                                        fs.CopyTo(ms);

                                        ms.Flush();

                                        // Rewinds the buffer, because CopyTo left its position at
                                        // the end.
                                        ms.Seek(0, SeekOrigin.Begin);

                                        targetData = new CsvObject
                                        {
                                            Filestream = ms,
                                            ImportArt = ImportArt
                                        };
                                    }

                                    if (!(ImportObject.Settings is CsvImportSettings))
                                        ImportObject.Settings = new CsvImportSettings();
                                }

                                break;
                            }
                            case string filepath:
                            {
                                using (var fs = new FileStream(filepath, FileMode.Open, FileAccess.Read,
                                           FileShare.ReadWrite))
                                {
                                    wb.LoadDocument(fs, DevExpress.Spreadsheet.DocumentFormat.OpenXml);
                                }

                                if (!(ImportObject.Settings is ExcelImportSettings))
                                    ImportObject.Settings = new ExcelImportSettings();

                                targetData = new ExcelObject
                                {
                                    Worksheets = wb.Worksheets
                                        .Select(w => new SheetViewModel { Name = w.Name, Worksheet = w })
                                        .ToArray(),
                                    ImportArt = ImportArt
                                };

                                break;
                            }
                            case null:
                                ImportData = null;
                                return;
                        }

                        if (targetData == null)
                            return;

                        // Prepare runs before the data is published, so the Eigenschaften entry
                        // and ImportData only ever see prepared data.
                        targetData.Prepare();

                        (ToDoList.Where(t => t.Todo == (int)TodoEnum.Eigenschaften).Single()).Data = targetData;

                        ImportData = targetData;

                        // Enables continuing to the next step. The property is only read after
                        // this Analyse run has completed.
                        IsImportable = true;

                        break;
                    case TodoEnum.Eigenschaften:
                        // Releases the reference handed over by Analyse. The data stays reachable
                        // through ImportData.
                        param.Data = null;

                        ImportData.Parse();

                        // The parsed data becomes the ImportObject source, and each field object
                        // built below gets one column's HeaderText and Reference.
                        ImportObject.SourceData = ImportData;

                        switch (ImportArt)
                        {
                            case ImportArten.Teilnehmer:
                                // Without a chosen StdID, participant columns map to plain
                                // participant fields. With one, they map to history fields bound
                                // to that AuftragID.
                                if (!StdID.HasValue)
                                {
                                    ImportObject.Felder = ImportData.Columns.Select(f => new TeilnehmerFeldObject
                                        {
                                            Bezeichnung = f.HeaderText,
                                            Reference = f.Reference,
                                            ImportObject = ImportObject
                                        })
                                        .Cast<FeldObject>()
                                        .ToArray();
                                }
                                else
                                {
                                    ImportObject.Felder = ImportData.Columns.Select(f => new TeilnehmerverlaufFeldObject
                                        {
                                            Bezeichnung = f.HeaderText,
                                            Reference = f.Reference,
                                            AuftragID = StdID.Value,
                                            ImportObject = ImportObject
                                        })
                                        .Cast<FeldObject>()
                                        .ToArray();
                                }

                                break;
                            case ImportArten.Kontakt:
                                ImportObject.Felder = ImportData.Columns.Select(f => new KontaktFeldObject
                                    {
                                        Bezeichnung = f.HeaderText,
                                        Reference = f.Reference,
                                        StdKategorie = StdID ?? 0,
                                        ImportObject = ImportObject
                                    })
                                    .Cast<FeldObject>()
                                    .ToArray();

                                break;
                            case ImportArten.Mitglieder:
                                // These dictionaries and the counter are static, so they are
                                // shared by all member field objects. They are reset here so that
                                // numbering and new groups from an earlier run do not leak into
                                // this one.
                                MitgliederFeldObject.MitgliedNrDic.Clear();
                                MitgliederFeldObject.NewGroupsDic.Clear();
                                MitgliederFeldObject.nextID = 0;

                                ImportObject.Felder = ImportData.Columns.Select(f => new MitgliederFeldObject
                                    {
                                        Bezeichnung = f.HeaderText,
                                        Reference = f.Reference,
                                        ImportObject = ImportObject
                                    })
                                    .Cast<FeldObject>()
                                    .ToArray();

                                break;
                            case ImportArten.Mitarbeiter:
                                ImportObject.Felder = ImportData.Columns.Select(f => new TeilnehmerverlaufMaFeldObject
                                    {
                                        Bezeichnung = f.HeaderText,
                                        Reference = f.Reference,
                                        AuftragID = null,
                                        ImportObject = ImportObject
                                    })
                                    .Cast<FeldObject>()
                                    .ToArray();

                                break;
                        }

                        // When no column has a target yet, the saved field settings are reapplied
                        // by matching Reference. SingleOrDefault throws if two columns share a
                        // Reference, and the exception ends up as the step error.
                        if (ImportObject.Felder.All(x => x.IsIgnored))
                        {
                            foreach (FieldSettings item in ImportObject.Settings.Fields)
                            {
                                var feldobj = ImportObject.Felder.SingleOrDefault(x => x.Reference == item.Reference);

                                if (feldobj != null)
                                {
                                    feldobj.Bezeichnung = item.Name;
                                    feldobj.Reference = item.Reference;
                                    feldobj.Zielart = item.TargetType;
                                    feldobj.ZielArtInt = item.TargetTypeId;
                                    feldobj.ZielInt = item.TargetId;
                                    feldobj.ZielNr = item.TargetListNo;
                                    feldobj.Art = item.KeyMappingType;

                                    if (item.IsCustomPage)
                                    {
                                        // A field saved as a custom page must implement
                                        // ISupportsCustomPageImport. Otherwise the cast throws and
                                        // the step reports that exception's message.
                                        ISupportsCustomPageImport tt = (ISupportsCustomPageImport)feldobj;

                                        tt.CustomPageId = item.CustomPageId;
                                        // The tool is matched by its ToolBase ID against the
                                        // stored CustomTool string.
                                        tt.CustomTool = tt.CustomTools
                                            .SingleOrDefault(x => ((ToolBase)x.Key).ID == item.CustomTool)
                                            .Key;
                                    }

                                    if (item.IsAdditionalProperty)
                                    {
                                        ISupportsMerkmalImport ff = (ISupportsMerkmalImport)feldobj;

                                        ff.FilterFeldID = item.AdditionalPropertyId;
                                        // For additional properties, ZielInt is overwritten with
                                        // the property id, replacing the TargetId assigned above.
                                        feldobj.ZielInt = ff.FilterFeldID;
                                    }
                                }
                            }
                        }

                        this.Changed("ImportData");
                        this.Changed("IsImportable");

                        break;
                    default:
                        throw new ArgumentOutOfRangeException();
                }

                // A cancelled step returns without a result, so it is not marked Complete while
                // the queued request takes over.
                if (BW.CancellationPending)
                    return;

                // Determinate steps jump to their maximum at the end. The default entries are both
                // indeterminate, so with them no progress is reported.
                if (!param.IsIndeterminate)
                    BW.ReportProgress(param.MaxProgressValue, param);

                e.Result = param;
            }
            catch (Exception ex)
            {
                e.Result = new Tuple<exToDoList, Exception>(param, ex);
            }
        }

        /// <summary>
        /// Runs on the thread that started the worker. It copies the reported percentage into the
        /// entry passed as UserState.
        /// </summary>
        private void WorkerProgress(object sender, ProgressChangedEventArgs e)
        {
            var par = e.UserState as exToDoList;

            if (par != null)
            {
                par.ProgressValue = e.ProgressPercentage;
            }
        }

        /// <summary>
        /// Reading e.Result does not throw here because WorkerStart catches every exception and
        /// never sets Cancel. A successful step is marked Complete. A failed step keeps its
        /// InProcess status and only sets ErrorDescription.
        /// </summary>
        private void WorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            if (e.Result != null)
            {
                var par = e.Result as exToDoList;

                if (par != null)
                {
                    par.Status = exToDoList.ProcessEnum.Complete;
                }
                else
                {
                    var exres = e.Result as Tuple<exToDoList, Exception>;

                    if (exres != null)
                    {
                        // An IOException gets a fixed message saying the file may still be open in
                        // another program. Every other exception shows its own Message.
                        if (exres.Item2 is IOException)
                        {
                            ErrorDescription = "Datei konnte nicht geöffnet werden, möglicherweise ist sie noch in einem anderen Programm geöffnet.";
                        }
                        else
                        {
                            ErrorDescription = exres.Item2.Message;
                        }
                    }
                }
            }

            // Starts the request that WorkerBegin parked while the worker was busy, then clears it
            // so it runs only once.
            lock (BW)
            {
                if (newtodo != null)
                {
                    BW.RunWorkerAsync(newtodo);
                    newtodo = null;
                }
            }
        }

        protected override bool ChangeTrackingEnabled => false;

        #endregion
    }

    /// <summary>
    /// Column header and reference with the column index.
    /// </summary>
    [Serializable]
    public class ColumnSettings
    {
        public string HeaderText { get; set; }
        public string Reference { get; set; }
        public int Index { get; set; }
    }

    public class CsvImportSettings : ImportSettings
    {
        public string FieldSeparator { get; set; } = ";";

        public string Encoding { get; set; } = System.Text.Encoding.UTF8.EncodingName;

        public bool UseQuotedText { get; set; } = true;

        public int HeaderLineNo { get; set; } = 1;

        public int FirstDataLineNo { get; set; } = 2;
        
        public string LineSeparator { get; set; } = System.Environment.NewLine;
    }

    /// <summary>
    /// Excel options, with one TableSettings entry per table and an empty list by default.
    /// </summary>
    public class ExcelImportSettings : ImportSettings
    {
        public System.Collections.Generic.List<Excel.TableSettings> Tables { get; set; } = new System.Collections.Generic.List<Excel.TableSettings>();
    }

    /// <summary>
    /// Saved mapping for one column. The Eigenschaften step copies it back onto the field object
    /// whose Reference matches.
    /// </summary>
    [Serializable]
    public class FieldSettings
    {
        public string Name { get; set; }
        public System.Enum TargetType { get; set; }
        public int TargetTypeId { get; set; }
        public int TargetListNo { get; set; }
        public KeyMappingType KeyMappingType { get; set; }
        /// <summary>
        /// When true, the matching field object must implement ISupportsCustomPageImport, and
        /// CustomPageId and CustomTool are applied through it.
        /// </summary>
        public bool IsCustomPage { get; set; }
        public string CustomPageId { get; set; }
        /// <summary>
        /// When true, AdditionalPropertyId is applied through ISupportsMerkmalImport and also
        /// replaces the field's ZielInt.
        /// </summary>
        public bool IsAdditionalProperty { get; set; }
        public int? AdditionalPropertyId { get; set; }
        public int? TargetId { get; set; }
        public string Reference { get; set; }
        public string CustomTool { get; set; }
    }
}
