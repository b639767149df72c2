/*
 * Runs one data import. A background worker builds a preview table from SourceData. The Zugeordnet
 * check decides whether the current field mapping may be saved, and SaveDataAsync writes the
 * chosen rows. WorkerStart creates the data context kept in db and fills FullTableViewModel, and
 * SaveDataAsync reuses that context, so a table build must have finished before saving. Saving
 * turns each imported row into entities through the fields' GetObject and SetField calls, merges
 * duplicate new entities found by CalcBasicHash, and saves through Entity Framework. It then
 * writes custom page values with plain SQL commands and finally clears the static
 * KontaktFeldObject collections, whatever the outcome.
 */
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Layout.Native.Selectors;
using Microsoft.Data.SqlClient;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Import.Excel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;
using System.Threading.Tasks;
using System.Windows;

namespace Priletra.life.Import
{
    /// <summary>
    /// Holds the state shared between the import UI, the table-building worker and the save. Felder
    /// and Settings describe the mapping, SourceData supplies the rows, and db is the context that
    /// the build creates and the save reuses.
    /// </summary>
    public class ImportObjectBase : ViewModelBase
    {
        protected override bool ChangeTrackingEnabled => false;
        /// <summary>
        /// Any value other than the default lets the 'Neuer Abschnitt' check in Zugeordnet pass
        /// without a matching field.
        /// </summary>
        public ImportArten ImportArt;
        /// <summary>
        /// The grid whose columns the FullTableViewModel getter rebuilds; while it is null the
        /// getter leaves all columns alone.
        /// </summary>
        public DevExpress.Xpf.Grid.GridControl Datagrid;

        /// <summary>
        /// Remembers which table the grid columns were last built from. A reference mismatch with
        /// _fullTableViewModel triggers a column rebuild on the next get.
        /// </summary>
        private ImportTableViewModel _lastFullTableViewModel;
        private ImportTableViewModel _fullTableViewModel;

        /// <summary>
        /// Defaults to Excel settings. Zuordnung and minlikeQuota read and write straight through
        /// to this object, so replacing Settings also changes what they return.
        /// </summary>
        public ImportSettings Settings { get; set; } = new ExcelImportSettings();

        /// <summary>
        /// Must be set before WorkerBegin, because WorkerStart calls GetTable on it. Zugeordnet
        /// also checks whether it is an ExcelObject with several worksheets.
        /// </summary>
        public ImportDataObject SourceData { get; set; }
        /// <summary>
        /// Created on the first WorkerBegin and reused afterwards, staying subscribed to
        /// WorkerStart and WorkerCompleted.
        /// </summary>
        private BackgroundWorker BW;

        /// <summary>
        /// The mapped import fields. Zugeordnet, QuotaVisibility and GetTable all read this array,
        /// and Zugeordnet treats null as nothing mapped.
        /// </summary>
        public FeldObject[] Felder
        {
            get { return GetValue<FeldObject[]>(); }
            set { SetValue(value); Changed(nameof(Felder)); }
        }

        /// <summary>
        /// The getter syncs the grid lazily. After a new table has been set, the first read clears
        /// Datagrid and adds one unbound object column per table column, 120 wide, with the column
        /// Name as field name and header. Later reads of the same table skip this, and a null table
        /// leaves the grid with no columns.
        /// </summary>
        public ImportTableViewModel FullTableViewModel
        {
            get
            {
                if (_lastFullTableViewModel != _fullTableViewModel && Datagrid != null)
                {
                    Datagrid.Columns.Clear();
                    if (_fullTableViewModel != null)
                    {
                        foreach (var item in _fullTableViewModel.Columns)
                        {
                            Datagrid.Columns.Add(new()
                            {
                                UnboundType = UnboundColumnType.Object,
                                FieldName = item.Name,
                                Header = item.Name,
                                Width = 120,
                            });
                        }
                    }
                    _lastFullTableViewModel = _fullTableViewModel;
                }
                return _fullTableViewModel;
            }
            set
            {
                // Only stores and notifies; the columns are rebuilt on the next get, not here.
                _fullTableViewModel = value;
                Changed(nameof(FullTableViewModel));
            }
        }

        /// <summary>
        /// True from WorkerBegin until WorkerCompleted handles a true, false or exception result.
        /// </summary>
        public bool BuildTableInProcess
        {
            get { return GetValue<bool>(); }
            set { SetValue(value); }
        }

        public string BuildTableText
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }
        /// <summary>
        /// Holds the message of the exception that a build ended with; it is only ever assigned in
        /// WorkerCompleted.
        /// </summary>
        public string BuildTableError
        {
            get { return GetValue<string>(); }
            set { SetValue(value); }
        }

        /// <summary>
        /// Starts a table build. While a build is already running, it only requests that build's
        /// cancellation and does not start another. In both cases the progress flag and text are
        /// set. The lock makes the check of IsBusy and the start one step, so two calls at once
        /// cannot create two workers or start the same worker twice.
        /// </summary>
        public void WorkerBegin()
        {
            lock (this)
            {
                if (BW == null)
                {
                    BW = new BackgroundWorker()
                    {
                        WorkerSupportsCancellation = true,
                        WorkerReportsProgress = true,
                    };
                    BW.RunWorkerCompleted += WorkerCompleted;
                    BW.DoWork += WorkerStart;
                }

                if (BW.IsBusy)
                {
                    BW.CancelAsync();
                }
                else
                {
                    BW.RunWorkerAsync();
                }
                BuildTableInProcess = true;
                BuildTableText = "Datenanzeige wird vorbereitet...";
            }
        }

        /// <summary>
        /// Replaced by every WorkerStart. SaveDataAsync loads, adds, detaches and saves entities
        /// through it, so it carries the tracked state of the last build into the save.
        /// </summary>
        private QlDataContext db;
        /// <summary>
        /// Runs on the worker thread and puts every outcome into e.Result. That is false if
        /// cancelled before any work, true once GetTable has returned, or the caught exception.
        /// WorkerCompleted tells these apart by type.
        /// </summary>
        private void WorkerStart(object sender, DoWorkEventArgs e)
        {
            try
            {
                // Checked only once, before any work. Cancelling later depends on GetTable, which
                // receives the worker.
                if (BW.CancellationPending)
                {
                    e.Result = false;
                    return;
                }

                // A new context for each build, so the entities of one build do not mix with those
                // of a previous one.
                db = ConnectionManager.NewDataContext(nameof(WorkerStart));

                FullTableViewModel = SourceData.GetTable(BW, db, Felder, Settings);
                e.Result = true;
            }
            catch (Exception ex)
            {
                e.Result = ex;
            }
        }

        /// <summary>
        /// Maps the worker result back to UI state. True and false end the build with a success or
        /// a cancel text. An exception also stores its message in BuildTableError. A null result
        /// starts the worker again with e.UserState as its argument. Any other result leaves all
        /// flags unchanged.
        /// </summary>
        private void WorkerCompleted(object? sender, RunWorkerCompletedEventArgs e)
        {
            switch (e.Result)
            {
                case bool ok when ok == true:
                    BuildTableInProcess = false;
                    BuildTableText = "Datenanzeige erfolgreich vorbereitet.";
                break;
                case bool ok when ok == false:
                    BuildTableInProcess = false;
                    BuildTableText = "Datenanzeige abgebrochen.";
                break;
                case Exception ex:
                    BuildTableInProcess = false;
                    BuildTableText = "Fehler beim Vorbereiten der Datenanzeige.";
                    BuildTableError = ex.Message;
                    break;
                case null:
                    BW.RunWorkerAsync(e.UserState);
                    break;
            }
            
        }

        /// <summary>
        /// Also notifies Zugeordnet and QuotaVisibility, because both read Settings.MappingType.
        /// </summary>
        public FieldMappingType Zuordnung
        {
            get { return Settings.MappingType; }
            set { Settings.MappingType = value; Changed(nameof(Zuordnung)); Changed(nameof(Zugeordnet)); Changed(nameof(QuotaVisibility)); }
        }

        /// <summary>
        /// Reads and writes Settings.MinLikeQuota directly; no range check is made here.
        /// </summary>
        public decimal minlikeQuota
        {
            get { return Settings.MinLikeQuota; }
            set { Settings.MinLikeQuota = value; Changed(nameof(minlikeQuota)); }
        }

        /// <summary>
        /// Runs the mapping checks in a fixed order and returns true only if all of them pass.
        /// Before each check, _NichtZugeordnetGrund is set to that check's message. When a check
        /// fails, by goto or by its if not being entered, control falls to NotMapped with the
        /// message of the first failing check still set. Reading this property therefore also
        /// updates NichtZugeordnetGrund and ErrorVisibility.
        /// </summary>
        public bool Zugeordnet
        {
            get
            {
                // Ignored fields take no part in any check. A null Felder leaves this null, which
                // the first check treats like an empty array.
                FeldObject[] NotIgnoredFelder = Felder?.Where(x => !x.IsIgnored).ToArray();

                _NichtZugeordnetGrund = "Ordnen Sie mindestens ein Import-Feld einem Datenfeld zu.";

                // First check: at least one field is not ignored.
                if (NotIgnoredFelder is not null && NotIgnoredFelder.Any())
                {
                    _NichtZugeordnetGrund = "Es wird mindestens ein zuordnungsfähiges Feld (Schlüsselfeld) benötigt, um einen Datensatz zuordnen zu können.";
                    // Second check: ImportAsNew needs no key. Every other mode needs a connectable
                    // field that has a target and a key mapping other than None.
                    if (Settings.MappingType == FieldMappingType.ImportAsNew || NotIgnoredFelder.Any(f => f.CanConnect && f.Ziel is not null && f.Art != KeyMappingType.None))
                    {
                        _NichtZugeordnetGrund = "Es wird für jede Tabelle mindestens ein zuordnungsfähiges Feld (Schlüsselfeld) benötigt, um die Tabellen miteinander verknüpfen zu können,";
                        // Third check, only for Excel sources with more than one used worksheet.
                        // Every used sheet needs a not-ignored field whose column, looked up by
                        // Bezeichnung in ColumnSheetMapping, lies on that sheet. Outside
                        // ImportAsNew that field must also be connectable. For example, with
                        // sheets A and B in use and all connectable columns on A, sheet B fails.
                        if (SourceData is ExcelObject ExcelData && ExcelData.Worksheets.Where(w => w.UseSheet).Count() > 1)
                        {
                            if (Settings.MappingType != FieldMappingType.ImportAsNew)
                            {
                                if (ExcelData.Worksheets.Where(w => w.UseSheet).Any(w => !NotIgnoredFelder.Where(f => f.CanConnect).Any(f => ExcelData.ColumnSheetMapping[f.Bezeichnung].Where(t => t.WS == w.Worksheet).Any())))
                                    goto NotMapped;
                            }
                            else
                            {
                                if (ExcelData.Worksheets.Where(w => w.UseSheet).Any(w => !NotIgnoredFelder.Any(f => ExcelData.ColumnSheetMapping[f.Bezeichnung].Where(t => t.WS == w.Worksheet).Any())))
                                    goto NotMapped;
                            }
                        }

                        // Fourth check passes if ImportArt is not the default, the mode is
                        // ImportOnlyMatching, no CurrentStdId is set, or some participation field
                        // of either kind targets Abschnitt.
                        _NichtZugeordnetGrund = "Da die Auftragszuordnung aktiviert ist, muss mindestens ein Feld für 'Neuer Abschnitt' zugeordnet werden.";
                        if (ImportArt != default || Settings.MappingType == FieldMappingType.ImportOnlyMatching || !Settings.CurrentStdId.HasValue || NotIgnoredFelder.Any(f => (f is TeilnehmerverlaufFeldObject tv && tv.Zielart == TeilnehmerverlaufFeldObject.FeldZielArtWithAuftrag.Abschnitt) || (f is TeilnehmerverlaufMaFeldObject tvma && tvma.Zielart == TeilnehmerverlaufMaFeldObject.FeldZielArtWithAuftrag.Abschnitt)))
                        {
                            // Fifth check, only when some field supports custom page import. Every
                            // field that targets a custom page needs a page id and a tool. Among
                            // table-layout page fields, at least one must be a key field and none
                            // may use a Like key.
                            if (NotIgnoredFelder.Where(f => f is ISupportsCustomPageImport).ToArray().Any())
                            {
                                _NichtZugeordnetGrund = "Bei mindestens einem Feld mit dem Typ \"Eigene Seite\" wurde die Seite nicht ausgewählt.";

                                var CustomPageFelder = NotIgnoredFelder.Where(f => (f is ISupportsCustomPageImport cp && cp.TargetIsCustomPage)).ToArray();
                                var CustomTableFelder = CustomPageFelder.Where(f => (f is ISupportsCustomPageImport cp && cp.CustomPageIsTable)).ToArray();

                                var HasCustomTables = CustomTableFelder.Any();

                                if (CustomPageFelder.Any(f => (f is ISupportsCustomPageImport cp && string.IsNullOrEmpty(cp.CustomPageId))))
                                    goto NotMapped;

                                _NichtZugeordnetGrund = "Bei mindestens einem Feld mit dem Typ \"Eigene Seite\" wurde nicht das Seitenelement ausgewählt.";
                                if (CustomPageFelder.Any(f => (f is ISupportsCustomPageImport cp && cp.CustomTool == null)))
                                    goto NotMapped;

                                _NichtZugeordnetGrund = "Wenn eine \"Eigene Seite\" im Tabellenlayout genutzt wird, muss mindestens ein Feld als Schlüsselfeld konfiguriert sein.";
                                if (HasCustomTables && CustomTableFelder.All(f => f.Art == KeyMappingType.None))
                                    goto NotMapped;

                                _NichtZugeordnetGrund = "Bei \"Eigenen Seiten\" im Tabellenlayout, wird die Schlüsselfeldzuordnung nach Ähnlichkeit nicht unterstützt.";
                                if (HasCustomTables && CustomTableFelder.Any(f => f.Art == KeyMappingType.Like))
                                    goto NotMapped;
                            }

                            // Sixth check fails if two different fields write the same target.
                            // Normal targets clash when ZielArtInt, Ziel (both null or Equals) and
                            // ZielNr all match. Custom page targets clash when page id and tool
                            // both match. A normal target is compared only with a field of the
                            // same kind: both implement ISupportsCustomPageImport without a custom
                            // page target, or neither implements it.
                            _NichtZugeordnetGrund = "Es existieren mehrere Felder, die dasselbe Ziel haben. Dies ist nicht möglich.";
                            if (!NotIgnoredFelder.Any(f1 => NotIgnoredFelder.Any(f2 =>
                            {
                                return f2 != f1 &&
                                       ((((f1 is ISupportsCustomPageImport cp1 && f2 is ISupportsCustomPageImport cp2 && !cp1.TargetIsCustomPage && !cp2.TargetIsCustomPage) || (!(f1 is ISupportsCustomPageImport) && !(f2 is ISupportsCustomPageImport))) &&
                                         (f2.ZielArtInt == f1.ZielArtInt && (f2.Ziel == null && f1.Ziel == null || f2.Ziel != null && f2.Ziel.Equals(f1.Ziel)) && f2.ZielNr == f1.ZielNr)
                                        )
                                        ||
                                        (f1 is ISupportsCustomPageImport cp3 && f2 is ISupportsCustomPageImport cp4 && 
                                         cp3.TargetIsCustomPage && cp4.TargetIsCustomPage  && cp3.CustomPageId == cp4.CustomPageId &&
                                         cp3.CustomTool == cp4.CustomTool));
                            }))
                            )
                            {
                                // Last check: every field with NeedsZiel has a target. Passing it
                                // clears the reason and notifies before returning true.
                                _NichtZugeordnetGrund = "Es existiert mindestens ein Feld, das nicht auf \"Ignorieren\" steht und dessen Ziel noch nicht ausgewählt wurde.";
                                if (!NotIgnoredFelder.Any(f => f.NeedsZiel && f.Ziel == null))
                                {
                                    _NichtZugeordnetGrund = null;
                                    Changed(nameof(NichtZugeordnetGrund));
                                    Changed(nameof(ErrorVisibility));
                                    return true;
                                }
                            }
                        }
                    }
                }
            // Reached by every failing check; the message set just before that check stays as the
            // reason.
            NotMapped:
                Changed(nameof(NichtZugeordnetGrund));
                Changed(nameof(ErrorVisibility));
                return false;
            }
        }

        /// <summary>
        /// Computed from the reason text, so it changes whenever Zugeordnet is read and raises
        /// Changed for it.
        /// </summary>
        public Visibility ErrorVisibility => string.IsNullOrEmpty(NichtZugeordnetGrund).ToVisibilityReverse();

        /// <summary>
        /// Written only by the Zugeordnet getter. It is null before the first read and after all
        /// checks have passed.
        /// </summary>
        private string? _NichtZugeordnetGrund;
        public string? NichtZugeordnetGrund => _NichtZugeordnetGrund;

        /// <summary>
        /// Depends on the mapping mode and Felder. Here a Like key counts even on an ignored field.
        /// </summary>
        public Visibility QuotaVisibility => (Settings.MappingType != FieldMappingType.ImportAsNew && Felder is not null && Felder.Where(x => x.Art == KeyMappingType.Like).Any()).ToVisibility();

        /// <summary>
        /// Returns true when everything was written and the caught exception otherwise, so it never
        /// throws, and callers must test the type of the result. It needs FullTableViewModel and db
        /// from a finished build. Order of work: build entities per row, drop children without
        /// data, merge duplicates, save twice so Berufsfeld keys can be set, then write custom page
        /// rows by SQL.
        /// </summary>
        public async Task<object> SaveDataAsync()
        {
            try
            {
                // One entry per row key and field group. Each SaveDataModel holds the entity and,
                // for children, the row key of its parent. The SQL step at the end uses that
                // parent key to find a row's person and participation.
                Dictionary<string, SaveDataModel> Rows = new Dictionary<string, SaveDataModel>();

                // Groups the columns that are not ignored by target kind, number and CanConnect.
                // OrderByDescending puts connectable groups first, so a row's root entity exists
                // before its other groups are handled. Key is "ZielArtString:ZielNr", and data is
                // the group's CanConnect.
                var columns = FullTableViewModel.Columns.Where(c => !c.Feld.IsIgnored).GroupBy(c => new { c.Feld.ZielArtString, c.Feld.ZielNr, c.Feld.CanConnect }).OrderByDescending(cg => cg.Key.CanConnect).Select(cg => new
                {
                    Key = $"{cg.Key.ZielArtString}:{cg.Key.ZielNr}",
                    data = cg.Key.CanConnect,
                    columns = cg
                }).ToArray();

                // Custom page fields grouped by page id, with a null id under the key "". These
                // groups drive the SQL writes at the end.
                var grouping = FullTableViewModel.Columns.Where(c => !c.Feld.IsIgnored && (c.Feld is ISupportsCustomPageImport cp && cp.TargetIsCustomPage)).Select(x => (ISupportsCustomPageImport)x.Feld).GroupBy(cp => cp.CustomPageId);

                var Groups = grouping.Select(cg => new { Key = cg.Key ?? "", columns = cg }).ToArray();

                // Counts only imported rows, and gives each row's non-connectable groups their own
                // keys.
                int rowCount = 0;
                foreach (var row in FullTableViewModel.Rows.Where(x => x.Import))
                {
                    rowCount++;
                    // A row without a DataID is keyed by its number, one with a DataID by that ID:
                    // ":5_" for row 5, "::42_" for ID 42. The different colon counts keep a number
                    // and an ID of the same value apart. Rows that share a DataID share one key,
                    // and so one root entity.
                    row.Key = $"{(!row.DataID.HasValue ? $":{row.DataNr}" : $"::{row.DataID}")}_";

                    foreach (var c in columns)
                    {
                        // Connectable groups use the row key and so share the row's root entity.
                        // The others get keys such as "3A:1" for the third imported row and a
                        // group keyed "A:1".
                        var Key = (c.data ? row.Key : rowCount.ToString() + c.Key);

                        if (!Rows.ContainsKey(Key))
                        {
                            // A root entity already exists, so this group's entity is created by
                            // GetObject with that root as parent. The entry's parent key is the
                            // row key.
                            if (Rows.ContainsKey(row.Key))
                            {
                                var x = Rows[row.Key].Entity;
                                if (x is not null)
                                    Rows.Add(Key, new SaveDataModel(row.Key, c.columns.First().Feld, c.columns.First().Feld.GetObject(db, x), false));
                            }
                            else if (Key == row.Key)
                            {
                                // First connectable group of the row: the root is obtained with no
                                // parent and DataID as Id, and it has no parent key.
                                Rows.Add(row.Key, new SaveDataModel(null, c.columns.First().Feld, c.columns.First().Feld.GetObject(db, null, Id: row.DataID), true));
                            }
                            else
                            {
                                var parent = Rows.ContainsKey(row.Key) ? Rows[row.Key].Entity : null;
                                Rows.Add(row.Key, new SaveDataModel(null, columns.First().columns.First().Feld, columns.First().columns.First().Feld.GetObject(db, null, Id: row.DataID), true));
                                if (parent != null)
                                    Rows.Add(Key, new SaveDataModel(row.Key, c.columns.First().Feld, c.columns.First().Feld.GetObject(db, parent), false));
                            }
                        }

                        if (Rows.ContainsKey(Key))
                        {
                            var kvp = Rows[Key];
                            if (kvp.Entity != null)
                            {
                                // Every column of the group writes its cell into the entity. One
                                // SetField reporting an update is enough to mark the entry
                                // CanConnect, which later decides whether a new child is kept.
                                foreach (var col in c.columns)
                                {
                                    var cdata = row[col.Name];
                                    var updated = col.Feld.SetField(db, kvp.Entity, cdata);
                                    if (updated)
                                    {
                                        kvp.CanConnect = true;
                                    }
                                }
                            }
                            else
                            {
                                // A group whose GetObject returned no entity is dropped, so the
                                // later steps see only real entities.
                                Log.Debug("Error Key has no object: " + Key);
                                Rows.Remove(Key);
                            }
                        }
                        else
                        {
                            Log.Debug("Error Key not found: " + Key);
                        }
                    }
                }

                // New entities that received no data, collected here to be detached before the
                // duplicate check.
                List<CommonEntityBase> list = new List<CommonEntityBase>();
                foreach (var kvp in Rows)
                {
                    if (kvp.Value.Entity != null)
                    {
                        // Entries marked CanConnect are added to the context if GetObject left
                        // them outside it.
                        if (kvp.Value.CanConnect)
                        {
                            if (!db.IsInContext(kvp.Value.Entity))
                            {
                                db.Add(kvp.Value.Entity);
                            }
                        }
                        else
                        {
                            // Unmarked entities are detached only if they are tracked and new,
                            // judged by a missing ID property or an ID of 0. Unmarked existing
                            // records stay tracked.
                            if (db.IsInContext(kvp.Value.Entity))
                            {
                                if (kvp.Value.Entity.GetType().GetProperty("ID") == null
                                 || Convert.ToInt64(kvp.Value.Entity.GetType().GetProperty("ID").GetValue(kvp.Value.Entity, null)) == 0)
                                {
                                    list.Add(kvp.Value.Entity);
                                }
                            }
                        }
                    }
                }

                foreach (var x in list)
                {
                    db.Detach(x);
                }

                // Snapshot of all added entries. Each one is either kept as the first of its type
                // and hash, or merged into that first one and then removed.
                EntityEntry[] newEntityEntries = db.GetEntityEntries(x => x.State == EntityState.Added);
                // For each entity type, maps a basic hash to the first added entity seen with it.
                Dictionary<Type, Dictionary<int, object>> distinctDataSets = new();
                foreach (var item in newEntityEntries)
                {
                    if (item.State == EntityState.Added)
                    {
                        if (!distinctDataSets.ContainsKey(item.Entity.GetType()))
                            distinctDataSets.Add(item.Entity.GetType(), new());
                        List<object>? argdonelist1 = null;
                        // A fresh visited list for each entity, so objects visited while hashing
                        // earlier entries do not cut this hash short.
                        int basicHash = CalcBasicHash(item.Entity, ref argdonelist1);
                        if (!distinctDataSets[item.Entity.GetType()].ContainsKey(basicHash))
                            distinctDataSets[item.Entity.GetType()].Add(basicHash, item.Entity);
                        else
                        {
                            // A duplicate hands over to the base whatever the base lacks. It is
                            // then removed from the context after the switch.
                            switch (item.Entity)
                            {
                                // Each child is compared by hash against the base's children as
                                // they were before this merge. New children move to the base;
                                // equal ones are removed from the context if tracked.
                                case Kontakte x: 
                                    {
                                        Kontakte baseObj = (Kontakte)distinctDataSets[x.GetType()][basicHash];
                                        // Each child of the base is hashed with a visited list of
                                        // its own, as the duplicate's children are below, so
                                        // equal children give equal hashes in any order.
                                        List<object>? argdonelist2 = null;
                                        int[] HashesForKontakte = baseObj.Adressen.Select(x => { argdonelist2 = null; return CalcBasicHash(x, ref argdonelist2); }).ToArray();
                                        List<object>? argdonelist3 = null;
                                        int[] HashesForKontakteAnsprechpartner = baseObj.Ansprechpartner.Select(x => { argdonelist3 = null; return CalcBasicHash(x, ref argdonelist3); }).ToArray();
                                        List<object>? argdonelist4 = null;
                                        int[] HashesForBankverbindungen = baseObj.Bankverbindungen.Select(x => { argdonelist4 = null; return CalcBasicHash(x, ref argdonelist4); }).ToArray();
                                        foreach (var toremove in x.Adressen.ToArray())
                                        {
                                            x.Adressen.Remove(toremove);
                                            List<object>? argdonelist5 = null;
                                            if (!HashesForKontakte.Contains(CalcBasicHash(toremove, ref argdonelist5)))
                                                baseObj.Adressen.Add(toremove);
                                            else if (db.IsInContext(toremove))
                                                db.AdressenBase.Remove(toremove);
                                        }
                                        // A contact person equal to one already registered as a
                                        // distinct added entity gives its addresses to that one
                                        // and is removed from the context. Otherwise it moves to
                                        // the base, unless the base already has an equal contact
                                        // person.
                                        foreach (var toremove in x.Ansprechpartner.ToArray())
                                        {
                                            List<object>? argdonelist6 = null;
                                            int hash = CalcBasicHash(toremove, ref argdonelist6);
                                            x.Ansprechpartner.Remove(toremove);
                                            if (distinctDataSets[toremove.GetType()].ContainsKey(hash))
                                            {
                                                KontakteAnsprechpartner KontaktAnsprechpartner = (KontakteAnsprechpartner)distinctDataSets[toremove.GetType()][hash];
                                                List<object>? argdonelist7 = null;
                                                int[] HashesForAnsprechpartner = KontaktAnsprechpartner.Adressen.Select(x => { argdonelist7 = null; return CalcBasicHash(x, ref argdonelist7); }).ToArray();
                                                foreach (var subtoremove in toremove.Adressen.ToArray())
                                                {
                                                    toremove.Adressen.Remove(subtoremove);
                                                    List<object>? argdonelist8 = null;
                                                    int subHash = CalcBasicHash(subtoremove, ref argdonelist8);
                                                    if (!HashesForAnsprechpartner.Contains(subHash))
                                                        KontaktAnsprechpartner.Adressen.Add(subtoremove);
                                                    else if (db.IsInContext(subtoremove))
                                                        db.AdressenBase.Remove(subtoremove);
                                                }
                                                db.PersonenBase.Remove(toremove);
                                            }
                                            else
                                            if (!HashesForKontakteAnsprechpartner.Contains(hash))
                                                baseObj.Ansprechpartner.Add(toremove);
                                            else if (db.IsInContext(toremove))
                                                db.PersonenBase.Remove(toremove);
                                        }
                                        foreach (var toremove in x.Bankverbindungen.ToArray())
                                        {
                                            x.Bankverbindungen.Remove(toremove);
                                            List<object>? argdonelist9 = null;
                                            if (!HashesForBankverbindungen.Contains(CalcBasicHash(toremove, ref argdonelist9)))
                                                baseObj.Bankverbindungen.Add(toremove);
                                            else if (db.IsInContext(toremove))
                                                db.Bankverbindungen.Remove(toremove);
                                        }
                                        // Filterfelder
                                        foreach (var toremove in x.Filterfelder.ToArray())
                                        {
                                            x.Filterfelder.Remove(toremove);
                                            // Filter fields are compared by FilterfeldID only, not
                                            // by hash.
                                            if (!baseObj.Filterfelder.Any(x => x.FilterfeldID == toremove.FilterfeldID))
                                                baseObj.Filterfelder.Add(toremove);
                                            else if (db.IsInContext(toremove))
                                                db.FilterfelderKontakte.Remove(toremove);
                                        }

                                        // The duplicate's filter category registrations are all
                                        // removed from the context; none move to the base.
                                        foreach (var toremove in x.FilterkategorienReg.ToArray())
                                        {
                                            db.KontaktefilterReg.Remove(toremove);
                                        }

                                        // If the base has no company it takes the duplicate's.
                                        // Otherwise activities and training occupations are merged
                                        // by hash and the duplicate company is removed.
                                        if (baseObj.Betrieb is null)
                                        {
                                            baseObj.Betrieb = x.Betrieb;
                                        }
                                        else if (x.Betrieb != null)
                                        {
                                            List<object>? argdonelist10 = null;
                                            int[] HashesForBetriebeTaetigkeiten = baseObj.Betrieb.Tätigkeiten.Select(x => { argdonelist10 = null; return CalcBasicHash(x, ref argdonelist10); }).ToArray();
                                            List<object>? argdonelist11 = null;
                                            int[] HashesForBetriebeAusbildungsberufe = baseObj.Betrieb.Ausbildungsberufe.Select(x => { argdonelist11 = null; return CalcBasicHash(x, ref argdonelist11); }).ToArray();

                                            foreach (var toremove in x.Betrieb.Tätigkeiten.ToArray())
                                            {
                                                x.Betrieb.Tätigkeiten.Remove(toremove);

                                                List<object>? argdonelist12 = null;
                                                if (!HashesForBetriebeTaetigkeiten.Contains(CalcBasicHash(toremove, ref argdonelist12)))
                                                    baseObj.Betrieb.Tätigkeiten.Add(toremove);
                                                else if (db.IsInContext(toremove))
                                                    db.BetriebeTätigkeiten.Remove(toremove);
                                            }

                                            foreach (var toremove in x.Betrieb.Ausbildungsberufe.ToArray())
                                            {
                                                x.Betrieb.Ausbildungsberufe.Remove(toremove);

                                                List<object>? argdonelist13 = null;
                                                if (!HashesForBetriebeAusbildungsberufe.Contains(CalcBasicHash(toremove, ref argdonelist13)))
                                                    baseObj.Betrieb.Ausbildungsberufe.Add(toremove);
                                                else if (db.IsInContext(toremove))
                                                    db.BetriebeAusbildungsberufe.Remove(toremove);
                                            }

                                            // The dropped company is taken out of both
                                            // New_Berufsfelder lists. This way it gets no
                                            // Berufsfeld ID after the first save, and no new
                                            // Berufsfeld is added for it alone.
                                            foreach (var item2 in KontaktFeldObject.New_Berufsfelder)
                                            {
                                                if (item2.Value.Item2.Contains(x.Betrieb))
                                                    item2.Value.Item2.Remove(x.Betrieb);

                                                if (item2.Value.Item3.Contains(x.Betrieb))
                                                    item2.Value.Item3.Remove(x.Betrieb);
                                            }

                                            if (db.IsInContext(x.Betrieb))
                                                db.Betriebe.Remove(x.Betrieb);
                                        }
                                    }
                                    break;
                                case Teilnehmer: throw new NotSupportedException("Muss noch gemacht werden!");
                                case Mitglieder: throw new NotSupportedException("Muss noch gemacht werden!");
                                // Filter entries and qualification stages that the base lacks by
                                // hash move to it. The others are only taken out of the
                                // duplicate's collections.
                                case Teilnahmeverlauf x: 
                                    {
                                        Teilnahmeverlauf baseObj = (Teilnahmeverlauf)distinctDataSets[x.GetType()][basicHash];
                                        List<object>? argdonelist14 = null;
                                        int[] HashesForTeilnahmeverlauf = baseObj.FilterfelderTnEintraege.Select(x => { argdonelist14 = null; return CalcBasicHash(x, ref argdonelist14); }).ToArray();
                                        List<object>? argdonelist15 = null;
                                        int[] HashesForTeilnahmeverlaufsStufen = baseObj.Qualifizierungsstufen.Select(x => { argdonelist15 = null; return CalcBasicHash(x, ref argdonelist15); }).ToArray();

                                        foreach (var toremove in x.FilterfelderTnEintraege.ToArray())
                                        {
                                            x.FilterfelderTnEintraege.Remove(toremove);

                                            List<object>? argdonelist16 = null;
                                            if (!HashesForTeilnahmeverlauf.Contains(CalcBasicHash(toremove, ref argdonelist16)))
                                                baseObj.FilterfelderTnEintraege.Add(toremove);
                                        }

                                        foreach (var toremove in x.Qualifizierungsstufen.ToArray())
                                        {
                                            x.Qualifizierungsstufen.Remove(toremove);

                                            List<object>? argdonelist17 = null;
                                            if (!HashesForTeilnahmeverlaufsStufen.Contains(CalcBasicHash(toremove, ref argdonelist17)))
                                                baseObj.Qualifizierungsstufen.Add(toremove);
                                        }
                                    }
                                    break;
                                // Same merge as for a contact's company, and the duplicate leaves
                                // the New_Berufsfelder lists as well.
                                case Betriebe x:

                                    {
                                        Betriebe baseObj = (Betriebe)distinctDataSets[x.GetType()][basicHash];
                                        List<object>? argdonelist18 = null;
                                        int[] HashesForBetriebeTaetigkeiten = baseObj.Tätigkeiten.Select(x => { argdonelist18 = null; return CalcBasicHash(x, ref argdonelist18); }).ToArray();
                                        List<object>? argdonelist19 = null;
                                        int[] HashesForBetriebeAusbildungsberufe = baseObj.Ausbildungsberufe.Select(x => { argdonelist19 = null; return CalcBasicHash(x, ref argdonelist19); }).ToArray();

                                        foreach (var toremove in x.Tätigkeiten.ToArray())
                                        {
                                            x.Tätigkeiten.Remove(toremove);

                                            List<object>? argdonelist20 = null;
                                            if (!HashesForBetriebeTaetigkeiten.Contains(CalcBasicHash(toremove, ref argdonelist20)))
                                                baseObj.Tätigkeiten.Add(toremove);
                                        }

                                        foreach (var toremove in x.Ausbildungsberufe.ToArray())
                                        {
                                            x.Ausbildungsberufe.Remove(toremove);

                                            List<object>? argdonelist21 = null;
                                            if (!HashesForBetriebeAusbildungsberufe.Contains(CalcBasicHash(toremove, ref argdonelist21)))
                                                baseObj.Ausbildungsberufe.Add(toremove);
                                        }

                                        foreach (var item2 in KontaktFeldObject.New_Berufsfelder)
                                        {
                                            if (item2.Value.Item2.Contains(x))
                                                item2.Value.Item2.Remove(x);

                                            if (item2.Value.Item3.Contains(x))
                                                item2.Value.Item3.Remove(x);
                                        }
                                    }
                                    break;

                                // Addresses that the base lacks by hash move to it.
                                case KontakteAnsprechpartner x: 
                                    {
                                        KontakteAnsprechpartner baseObj = (KontakteAnsprechpartner)distinctDataSets[x.GetType()][basicHash];
                                        List<object>? argdonelist22 = null;
                                        int[] HashesForKontakteAnsprechpartnerAdressen = baseObj.Adressen.Select(x => { argdonelist22 = null; return CalcBasicHash(x, ref argdonelist22); }).ToArray();

                                        foreach (var toremove in x.Adressen.ToArray())
                                        {
                                            x.Adressen.Remove(toremove);

                                            List<object>? argdonelist23 = null;
                                            if (!HashesForKontakteAnsprechpartnerAdressen.Contains(CalcBasicHash(toremove, ref argdonelist23)))
                                                baseObj.Adressen.Add(toremove);
                                        }
                                    }
                                    break;
                                default: Log.Debug($"Bitte???"); break;
                            }
                            // The children were taken out of the duplicate's collections first, so
                            // removing the duplicate leaves them with the base.
                            db.Remove(item.Entity);
                        }
                    }
                }

                // A new Berufsfeld is added only if some company still refers to it. Those
                // companies' Berufsfeld keys are set to null for the first save, because Item1.ID
                // is read only after that save.
                foreach (var item in KontaktFeldObject.New_Berufsfelder)
                {
                    if (item.Value.Item2.Any() || item.Value.Item3.Any())
                    {
                        db.Berufsfelder.Add(item.Value.Item1);
                        foreach (var t in item.Value.Item2)
                            t.BerufsfeldPrimaer = null;
                        foreach (var t in item.Value.Item3)
                            t.BerufsfeldSekundaer = null;
                    }
                }

                // Lets the context see the collection moves made by the merge before the added
                // entries are queried again.
                db.DetectChanges();

                // Among added contact filter fields with the same contact and FilterfeldID, all
                // but the first are removed. Three entries for one contact and field leave one.
                var filterfelder = db.GetEntityEntries(x => x.State == EntityState.Added).Select(x => x.Entity).OfType<FilterfelderKontakte>().GroupBy(feld => new { feld.Kontakt, feld.FilterfeldID }).Where(felder => felder.Count() > 1).SelectMany(felder => felder.Skip(1)).ToArray();
                foreach (var item in filterfelder)
                    db.FilterfelderKontakte.Remove(item);

                db.DetectChanges();
                var namechangedPersons = db.GetEntityEntries(x => x.State == EntityState.Added).ToArray();
                
                await db.SaveChangesAsync();

                // After the first save the new Berufsfelder carry their IDs. The companies take
                // them as primary or secondary key, and a second save stores them.
                foreach (var x in KontaktFeldObject.New_Berufsfelder)
                {
                    foreach (var item in x.Value.Item2)
                        item.BerufsfeldPrimaer = x.Value.Item1.ID;

                    foreach (var item in x.Value.Item3)
                        item.BerufsfeldSekundaer = x.Value.Item1.ID;
                }
                await db.SaveChangesAsync();

                // Custom page values go through a separate SqlConnection opened only after both
                // context saves finished without throwing.
                using var Connection = new SqlConnection(MainModule.DbConnectionString.ToUnsecure());
                using var comm = Connection.CreateCommand();

                Connection.Open();

                foreach (var row in FullTableViewModel.Rows.Where(x=>x.Import))
                {
                    // Only this row's child entries, those whose parent key is the row key, are
                    // searched for the participation and the person.
                    var Teilnahmeverlaeufe = Rows.Where(x => x.Value.ParentKey == row.Key && x.Value.Entity is Teilnahmeverlauf).Select(x => (Teilnahmeverlauf)x.Value.Entity!).ToArray();
                    var Personen = Rows.Where(x => x.Value.ParentKey == row.Key && x.Value.Entity is Priletra.life.data.EntityClasses.PersonenBase).Select(x => (PersonenBase)x.Value.Entity!).ToArray();

                    var Teilnahme = Teilnahmeverlaeufe.FirstOrDefault();
                    var Person = Personen.FirstOrDefault();

                    foreach (var c in Groups)
                    {
                        // Page model from the shared cache. It supplies the foreign key column,
                        // the layout, SQL types and nullability.
                        var VM = FeldObject.CustomPagesCache[c.Key];
                        var ForeignKeyFieldName = VM.GetForeignKeyFieldName();
                        // Doubling ']' keeps the page id usable inside the [..] brackets of the
                        // table name: "a]b" becomes "a]]b".
                        var TableName = c.Key.Replace("]", "]]");

                        var Tools = c.columns.Select(x => x.CustomTool).Cast<ToolBase>();
                        // All column names that the group's tools map to. They serve as both the
                        // column list and the parameter names, so Feld1 and Feld2 give
                        // "@Feld1,@Feld2".
                        var SqlFieldNames = Tools.SelectMany(x => x.SqlMapping).Select(x => x.SqlFieldName).ToArray();
                        var SqlFieldNamesStr = String.Join(",", SqlFieldNames);

                        // The page's foreign key column chooses the parent. PersonID uses the
                        // row's person, any other name the row's participation. More than one
                        // candidate throws, and none leaves ForeignValue null.
                        bool UsePersonId = ForeignKeyFieldName == "PersonID";
                        int? ForeignValue = UsePersonId ? Person?.ID : Teilnahme?.ID;
                        if (UsePersonId && Personen.Length > 1)
                            throw new EntityNotUniqueException($"Zeile: {row.DataNr}. Die Person konnte nicht eindeutig identifiziert werden. Es existieren {Personen.Length} Einträge mit folgenden Id's: {String.Join(", ", Personen.Select(x => $"{x.ID} [{x.Name.ToString(NameType.NameFormat.NachnameVorname)}]"))}");
                        else if (!UsePersonId && Teilnahmeverlaeufe.Length > 1)
                            throw new EntityNotUniqueException($"Zeile: {row.DataNr}. Die Teilnahme konnte nicht eindeutig identifiziert werden. Es existieren {Teilnahmeverlaeufe.Length} Einträge mit folgenden Id's: {String.Join(", ", Teilnahmeverlaeufe.Select(x => $"{x.ID}"))}");

                        // An ID of 0 throws; a null ID does not stop the write here.
                        if (ForeignValue == 0)
                            throw new EntityNotFoundException($"Zeile: {row.DataNr}. Die Personen-Id ({Person?.ID}) oder Teilnahme-Id ({Teilnahme?.ID}) wurden nicht gefunden. ForeignField: {ForeignKeyFieldName}");


                        // Optional parts drop out. With no foreign key column the foreign value is
                        // left out, and with no mapped column the field list is left out, so the
                        // shortest form only sets TechDatenErstelltUser.
                        var InsertSql =
                           $"INSERT INTO CUSTOM.[{TableName}] ({(ForeignKeyFieldName == null ? "" : ForeignKeyFieldName + ", ")}{(String.IsNullOrEmpty(SqlFieldNames.FirstOrDefault()) ? "" : SqlFieldNamesStr + ", ")}TechDatenErstelltUser) VALUES ({(ForeignKeyFieldName == null ? "" : "@ForeignValue,")}{(String.IsNullOrEmpty(SqlFieldNames.FirstOrDefault()) ? "" : "@" + String.Join(",@", SqlFieldNames) + ",")} @UserAcronym)";
                        // Sets the mapped columns plus the change date and user of the row found
                        // by ID.
                        var UpdateSql =
                           $"UPDATE CUSTOM.[{TableName}] SET {(String.IsNullOrEmpty(SqlFieldNames.FirstOrDefault()) ? "" : String.Join(",", SqlFieldNames.Select(x => $"{x}=@{x}")) + ", ")}TechDatenGeaendertDatum=GetDate(), TechDatenGeaendertUser=@UserAcronym WHERE ID = @ID";

                        // Table layout allows several rows per parent, so an existing row is found
                        // by the key columns' values as well. Other layouts reuse the first
                        // non-deleted row of the parent.
                        if (VM.PageLayout == PageLayouts.Tabelle)
                        {
                            string[] UpdateColumns = c.columns.Where(x => ((FeldObject)x).Art != KeyMappingType.None).Select(x => x.CustomTool).Cast<ToolBase>().SelectMany(x => x.SqlMapping).Select(x => x.SqlFieldName).ToArray();
                            string UpdateWhereClause = String.Join(" AND ", UpdateColumns.Select(x => $"{x}=@{x}"));
                            var SelectStmt = $"SELECT TOP(1) ID FROM CUSTOM.[{TableName}] WHERE [{ForeignKeyFieldName}] = @ForeignValue AND TechDatenGeloescht=0 AND {UpdateWhereClause}";

                            comm.CommandText = SelectStmt;
                            comm.Parameters.Clear();
                            comm.Parameters.AddWithValue("@ForeignValue", ForeignValue);
                            comm.Parameters.AddRange(UpdateColumns.Select(s => CreateValueSqlParameter(s, VM, c.columns.Where(x => ((FeldObject)x).Art != KeyMappingType.None).Single(z => ((ToolBase)z.CustomTool).SqlMapping.Any(y => y.SqlFieldName == s)), row)).ToArray());
                        }
                        else
                        {
                            var SelectStmt = $"SELECT TOP(1) ID FROM CUSTOM.[{TableName}] WHERE [{ForeignKeyFieldName}] = @ForeignValue AND TechDatenGeloescht=0";

                            comm.CommandText = SelectStmt;
                            comm.Parameters.Clear();
                            comm.Parameters.AddWithValue("@ForeignValue", ForeignValue);
                        }

                        // An int ID means update and a null result means insert; any other result
                        // throws.
                        var dbResult = await comm.ExecuteScalarAsync();
                        int Id;
                        switch (dbResult)
                        {
                            case int id: Id = id; break;
                            case null: Id = 0; break;
                            default: throw new InvalidOperationException($"Die Antwort des Servers war unerwartet: {dbResult}");
                        }
                        bool IsUpdate = Id != 0;

                        Log.Debug("Generate SqlCommand for: " + (IsUpdate ? "UPDATE" : "INSERT"));
                        // The select and the write share one command, so its parameters are
                        // rebuilt for the write.
                        comm.Parameters.Clear();
                        comm.Parameters.AddWithValue("@UserAcronym", IdentityManager.User.Acronym);


                        if (IsUpdate)
                        {
                            comm.Parameters.AddWithValue("@ID", Id);
                            comm.CommandText = UpdateSql;
                        }
                        else
                        {
                            comm.Parameters.AddWithValue("@ForeignValue", ForeignValue);
                            comm.CommandText = InsertSql;
                        }

                        // One parameter per mapped column name. Single requires exactly one column
                        // of the group to map that name.
                        comm.Parameters.AddRange(SqlFieldNames.Select(x => CreateValueSqlParameter(x, VM, c.columns.Single(z => ((ToolBase)z.CustomTool).SqlMapping.Any(y => y.SqlFieldName == x)), row)).ToArray());

                        int rowsAffected = await comm.ExecuteNonQueryAsync();

                        Log.Debug($"SqlCommand Result is: {rowsAffected}");
                    }
                }
                if (Connection.State == System.Data.ConnectionState.Open)
                    Connection.Close();

                return true;
            }
            catch (Exception ex)
            {
                // The exception is returned instead of thrown, so the caller receives it as the
                // result.
                return ex;
            }
            finally
            {
                // Runs on success and on failure alike, so the next import starts with empty
                // Berufsfeld and Positionen collections. Old_Positionen is set to null rather than
                // cleared.
                KontaktFeldObject.New_Berufsfelder.Clear();  
                KontaktFeldObject.Old_Berufsfelder.Clear();  
                KontaktFeldObject.New_Positionen.Clear();  
                KontaktFeldObject.Old_Positionen = null;
            }
        }

        /// <summary>
        /// Finds the row's cell for Column among the cells of custom page fields and converts its
        /// text with the page's SQL type. Single throws unless exactly one such cell exists.
        /// Parameter name, type and nullability come from the page model.
        /// </summary>
        private SqlParameter CreateValueSqlParameter(string SqlFieldName, CustomPageModel VM, ISupportsCustomPageImport Column, ImportRow Row)
        {
            var Cells = Row._Cells.Where(x => x.Column.Feld is ISupportsCustomPageImport).Select(x => new { Feld = (ISupportsCustomPageImport)x.Column.Feld, Row = x }).ToArray();
            SqlDbType SqlType = VM.GetSqlType(SqlFieldName);
            var result = new SqlParameter("@" + SqlFieldName, SqlType) { Value = CreateSqlValue(SqlType, Cells.Single(r => r.Feld == Column).Row.Textvalue), IsNullable = VM.GetIsNullable(SqlFieldName) };
            Log.Debug($"Created SqlValue for \"{SqlFieldName}\": {result.Value}");
            return result;
        }

        /// <summary>
        /// Turns cell text into a value of the given SQL type. Empty text becomes DBNull for date,
        /// decimal, float, int and uniqueidentifier, while text types pass it through unchanged,
        /// empty string included. Dates and numbers parse with the current culture, so under a
        /// German culture "1,5" becomes the decimal 1.5. Other types throw NotSupportedException.
        /// </summary>
        private object CreateSqlValue(SqlDbType SqlType, string TextValue)
        {
            switch (SqlType)
            {
                case SqlDbType.BigInt: return Convert.ToInt64(TextValue);
                case SqlDbType.Binary:
                // Binary types are converted to a single byte.
                case SqlDbType.VarBinary: return Convert.ToByte(TextValue);
                case SqlDbType.Bit: return FeldObject.GetBoolValue(TextValue);
                case SqlDbType.Char:
                case SqlDbType.NText:
                case SqlDbType.NChar:
                case SqlDbType.NVarChar:
                case SqlDbType.Text:
                case SqlDbType.VarChar: return TextValue;
                case SqlDbType.DateTime:
                case SqlDbType.DateTime2: return String.IsNullOrEmpty(TextValue) ? DBNull.Value : Convert.ToDateTime(TextValue, System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat);
                case SqlDbType.Decimal: return String.IsNullOrEmpty(TextValue) ? DBNull.Value : Convert.ToDecimal(TextValue, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                case SqlDbType.Float: return String.IsNullOrEmpty(TextValue) ? DBNull.Value : Convert.ToSingle(TextValue, System.Globalization.CultureInfo.CurrentCulture.NumberFormat);
                case SqlDbType.Int: return String.IsNullOrEmpty(TextValue) ? DBNull.Value : Convert.ToInt32(TextValue);
                case SqlDbType.UniqueIdentifier: return String.IsNullOrEmpty(TextValue) ? DBNull.Value : Guid.Parse(TextValue);
                default: throw new NotSupportedException($"The Sql-Typ {SqlType} is not supported.");
            }
        }
        
        /// <summary>
        /// Builds a structural hash from an entity's scalar properties and, recursively, its
        /// related entities and value objects, so that two new entities with the same data get the
        /// same hash. DoneList holds every object already visited and stops cycles. It is created
        /// when null and handed back through ref. A null object hashes to 0.
        /// </summary>
        private int CalcBasicHash(object obj, ref List<object>? DoneList)
        {
            if (DoneList == null)
                DoneList = new();

            int hash = 0;
            if (obj == null)
                return hash;

            DoneList.Add(obj);
            
            // Contacts and participations also fold in their filter entries. The property loop
            // below would not reach them, because collections are neither scalar nor entity
            // properties.
            switch (obj)
            {
                case Kontakte x:
                    foreach (var item in x.Filterfelder)
                        if (item is not null && !DoneList.Contains(item))
                            hash = AddHashcode(hash, CalcBasicHash(item, ref DoneList));
                    break;
                case Teilnahmeverlauf t:
                    foreach (var item in t.FilterfelderTnEintraege)
                        if (item is not null && !DoneList.Contains(item))
                            hash = AddHashcode(hash, CalcBasicHash(item, ref DoneList));
                    break;
                // A filter entry takes its owner's hash as its start. The owner is hashed with a
                // new list that already holds all its entries, so it does not recurse back into
                // them. The owner is also added to the outer list, so the property loop below
                // skips it. When both owner references are set, only the participation is used.
                case FilterfelderTn filterfeldTn:
                    if (filterfeldTn.Teilnahmeverlauf is not null && !DoneList.Contains(filterfeldTn.Teilnahmeverlauf))
                    {
                        List<object>? donelist = filterfeldTn.Teilnahmeverlauf.FilterfelderTnEintraege.OfType<object>().ToList();
                        DoneList.Add(filterfeldTn.Teilnahmeverlauf);
                        hash = CalcBasicHash(filterfeldTn.Teilnahmeverlauf, ref donelist);
                    }
                    else if (filterfeldTn.Person is not null && !DoneList.Contains(filterfeldTn.Person))
                    {
                        List<object>? donelist = filterfeldTn.Person.FilterfelderTn.OfType<object>().ToList();
                        DoneList.Add(filterfeldTn.Person);
                        hash = CalcBasicHash(filterfeldTn.Person, ref donelist);
                    }
                    break;
                // Same for a contact filter field, whose owner is its contact.
                case FilterfelderKontakte filterfelder:
                    if (!DoneList.Contains(filterfelder.Kontakt))
                    {
                        List<object>? donelist = filterfelder.Kontakt.Filterfelder.OfType<object>().ToList();
                        DoneList.Add(filterfelder.Kontakt);
                        hash = CalcBasicHash(filterfelder.Kontakt, ref donelist);
                    }
                    break;
            }

            // Included are primitive, string and nullable properties plus entity and value-type
            // properties, with TechDatenType left out. Enums, decimal, DateTime and collection
            // properties are not primitive, so they add nothing.
            foreach (var item in obj.GetType().GetProperties().Where(x => x.PropertyType.IsPrimitive || x.PropertyType == typeof(string)
                                                        || (x.PropertyType.IsGenericType && x.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>))
                                                        || x.PropertyType.IsSubclassOf(typeof(CommonEntityBase))
                                                        || (x.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)) && x.PropertyType != typeof(TechDatenType))).ToArray())
            {
                if (item.PropertyType.IsSubclassOf(typeof(CommonValueTypeBase)) || item.PropertyType.IsSubclassOf(typeof(CommonEntityBase)))
                {
                    var x = item.GetValue(obj);
                    if (x != null && !DoneList.Contains(x))
                        hash = AddHashcode(hash, CalcBasicHash(x, ref DoneList));
                }
                else
                {
                    // Scalars add their own hash code, with null counting as 0. In .NET, string
                    // hash codes differ from one process run to the next, so these hashes are only
                    // compared within one save.
                    hash = AddHashcode(hash, item.GetValue(obj)?.GetHashCode() ?? 0);
                }
            }
            return hash;

            // Adds in long arithmetic and takes the remainder modulo int.MaxValue, so it cannot
            // overflow: 2147483000 + 1000 gives 2147484000, which becomes 353. Negative codes keep
            // the sum's sign, so results lie between -2147483646 and 2147483646.
            static int AddHashcode(int hash, int add) { return (int)(((long)hash + add) % int.MaxValue); }
        }
    }
}
