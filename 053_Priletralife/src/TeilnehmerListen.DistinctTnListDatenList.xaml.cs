/*
 * Holds the participant-list rows shown in the grid and builds the SQL that loads them.
 * DistinctTnListDatenList keeps loaded TnListDaten rows under a lock and exposes the checked
 * property checks as Columns. When some column is loaded but no longer checked, it merges rows
 * that agree on TnID, TvID and every checked value. A tab header that parses as a date sets the
 * reference date (Stichtag), and ListSQLQuery falls back to that date when it has none of its own.
 * ListSQLQuery must run InitiateQuery over the property checks first. GetQueryForIDs then
 * assembles the statement for given IDs, GetDataFromQuery runs it with its parameters, and
 * ConvertDataToList maps each row back onto TnListDaten in the same property order.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System.Data;
using System.Reflection;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using DevExpress.Xpf.Scheduling;
using Microsoft.Win32;
using Priletra.life.data;
using Priletra.life.Types;
using Raldero.Types;
using Ql.Events;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Extensions;
using Ql.Inge.Components.IO;
using Raldero.Infrastructure.ObjectFiles;
using Raldero.Components;
using Raldero.Components.IO;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Components.Widgets;
using Windows.Win32;
using Windows.Win32.Foundation;
using Windows.Win32.UI.WindowsAndMessaging;
using Windows.Win32.UI.Shell;
using DevExpress.Xpf.RichEdit;
using System.Drawing.Printing;
using seltania.controlsWPF;
using System.Windows.Threading;
using System.ComponentModel;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für TeilnehmerListen
    /// </summary>

    public partial class TeilnehmerListen : BasePage
    {
        /// <summary>
        /// Static routed commands, shared by every instance of the page, so bindings can refer to
        /// them through the type rather than an instance.
        /// </summary>
        public static RoutedCommand SaveProfilCommand = new RoutedCommand("Profil_SAVE", typeof(TeilnehmerListen));
        public static RoutedCommand LoadProfilCommand = new RoutedCommand("Profil_LOAD", typeof(TeilnehmerListen));
        public static RoutedCommand DelCommand = new RoutedCommand();

        public static RoutedCommand ExportCommand = new RoutedCommand("TnList_Export|Excel-Export|Gestattet das Exportieren in eine Excel-Tabelle", typeof(TeilnehmerListen));


        /// <summary>
        /// View model behind the grid: raw rows, the checked columns and the reference date from
        /// the selected tab. Column changes are raised at once, while item changes go through a
        /// delayed process.
        /// </summary>
        public class DistinctTnListDatenList : ViewModelBase, IDisposable
        {
            /// <summary>
            /// All property checks of the page. CurrentTabItem, BuildFields and Items enumerate it
            /// without a null check, so it has to be set before any of them is used.
            /// </summary>
            public IEnumerable<TeilnehmerListenPropertyCheck> plist;
            /// <summary>
            /// Owning page, used for reloading, grid update suspension and layout restore. It has
            /// to be set before BuildFields runs or a tab is selected.
            /// </summary>
            internal TeilnehmerListen Page;
            private DateTime? _Stichtag;
            /// <summary>
            /// Raw rows in load order. Every access in this class locks on this list object itself,
            /// and Items hands out copies rather than the list.
            /// </summary>
            private List<TnListDaten> List = new List<TnListDaten>();
            /// <summary>
            /// Snapshot of the checked property checks taken by BuildFields. It stays null until
            /// BuildFields or ResetColumns runs.
            /// </summary>
            private IList<TeilnehmerListenPropertyCheck>? _Columns;
            public DistinctTnListDatenList()
            {
                AddNewTabCommand = new ConditionCommand(NewTab);
                // Raising Changed(Items) and closing the splash screen are handed to a
                // DelayedSubProcess on the dispatcher at Normal priority. ItemsChanged only calls
                // Start on it, so both happen when that process runs and never inside Add or
                // Clear.
                ItemsChangedDelayed = new DelayedSubProcess(Raldero.Infrastructure.Threading.ProcessExecutionMode.FireAndForget, () =>
                {
                    base.Changed(nameof(Items));
                    // Closes the splash screen that BuildFields opened, once the grid has been
                    // told to re-read Items.
                    MainModule.DeactivateSplashScreen();
                }, 40, int.MaxValue, false, DispatcherPriority.Normal);
            }

            /// <summary>
            /// Reference date taken from the selected tab's header. It is null when the header is
            /// not a date.
            /// </summary>
            public DateTime? Stichtag => _Stichtag;

            public DXTabItem CurrentTabItem
            {
                set
                {
                    // The work is posted at Background priority, so the setter returns at once and
                    // the date is applied after pending higher-priority UI work.
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
                    {
                        // A header that DateTime.TryParse accepts under the current culture
                        // becomes the reference date. Any other header, or a null tab, clears it.
                        if (value != null && DateTime.TryParse(((DXTabItem)value).Header.ToString(), out DateTime result))
                        {
                            _Stichtag = result;
                        }
                        else
                        {
                            _Stichtag = null;
                        }
                        // Data is reloaded only when at least one checked column depends on the
                        // reference date; otherwise switching tabs leaves the rows unchanged. The
                        // arguments 900 and true are passed to RefreshData as they stand.
                        if (plist.Any((TeilnehmerListenPropertyCheck x) => x.UseStichtag && x.IsChecked))
                        {
                            Page.RefreshData(900, true);
                        }
                    });
                }
            }

            public ConditionCommand AddNewTabCommand { get; set; }

            /// <summary>
            /// Parameter must be the tab control itself. The new tab is inserted at an index equal
            /// to the current item count, which places it last.
            /// </summary>
            public void NewTab(object Parameter)
            {
                DXTabControl dXTabControl = (DXTabControl)Parameter;
                dXTabControl.InsertTabItem(new DXTabItem(), ((CollectionView)dXTabControl.Items).Count);
            }

            /// <summary>
            /// Every row is disposed before the list is emptied, and both steps happen under the
            /// lock. The delayed Items notification is started outside the lock.
            /// </summary>
            public void Clear()
            {
                lock (List)
                {
                    foreach (TnListDaten item in List)
                    {
                        item.Dispose();
                    }
                    List.Clear();
                }
                ItemsChanged();
            }

            /// <summary>
            /// Appends under the lock and starts the delayed notification. Duplicates are not
            /// checked here; merging happens when Items is read.
            /// </summary>
            public void Add(TnListDaten item)
            {
                lock (List)
                {
                    List.Add(item);
                }
                ItemsChanged();
            }

            public IList<TeilnehmerListenPropertyCheck> Columns => _Columns;

            /// <summary>
            /// Opens the splash screen and suspends grid updates, then takes the checked columns
            /// synchronously. The notifications and EndDataUpdate are posted at Background
            /// priority, which keeps BeginDataUpdate and EndDataUpdate paired and restores the
            /// layout only after the grid has the new columns.
            /// </summary>
            internal void BuildFields()
            {
                MainModule.ActivateSplashScreen("Liste wird aktualisiert...", true, true, SplashScreenPosition.CenterPage);
                Page.TeilnehmerGrid.BeginDataUpdate();

                this._Columns = CheckedPropertyFields();

                Application.Current.Dispatcher.BeginInvoke(() =>
                {
                    ColumnsChanged();
                    ItemsChanged();
                    Page.TeilnehmerGrid.EndDataUpdate();
                    Page.RestoreGridLayout?.Invoke();
                }, DispatcherPriority.Background);
            }

            /// <summary>
            /// Returns a new list of the checked property checks in plist order. The list is empty
            /// when nothing is checked.
            /// </summary>
            private IList<TeilnehmerListenPropertyCheck> CheckedPropertyFields()
            {
                return (from p in plist
                        where p.IsChecked
                        select p).ToList();
            }

            /// <summary>
            /// Always returns a copy, taken under the lock, so callers can enumerate it while Add
            /// or Clear run.
            /// </summary>
            public IList<TnListDaten> Items
            {
                get
                {
                    lock (List)
                    {
                        // A column that is loaded but unchecked means rows may differ only in
                        // hidden values. Rows are therefore merged on a key of TnID, TvID and the
                        // checked values. Example: two rows with TnID 5 and TvID 7 that differ
                        // only in an unchecked loaded column give one row.
                        if (plist.Where(p => !p.IsChecked && p.IsLoaded).Any())
                        {
                            Dictionary<string, TnListDaten> lresult = new Dictionary<string, TnListDaten>();
                            var checkedProperties = CheckedPropertyFields();
                            // Each part of the key ends in a line break, so a null value becomes
                            // an empty line and the values after it keep their positions in the
                            // key.
                            var sb = new System.Text.StringBuilder();
                            foreach (var item in List.ToArray())
                            {
                                sb.Clear();
                                sb.AppendLine(item.TnID.ToString());
                                sb.AppendLine(item.TvID.ToString());
                                foreach (var itemProperty in checkedProperties)
                                {
                                    if (itemProperty.GetValue(item) == null)
                                    {
                                        sb.AppendLine();
                                    }
                                    else
                                    {
                                        sb.AppendLine(itemProperty.GetValue(item).ToString());
                                    }
                                }
                                string key = sb.ToString();

                                // The first row with a given key wins, and later rows with the
                                // same key are dropped.
                                if (!lresult.ContainsKey(key))
                                {
                                    lresult.Add(key, item);
                                }
                            }
                            return lresult.Values.ToList();
                        }
                        else
                        {
                            // When no loaded column is hidden, every row is returned as a snapshot
                            // array without merging.
                            return List.ToArray();
                        }
                    }
                }
            }

            private DelayedSubProcess ItemsChangedDelayed;
            /// <summary>
            /// Only starts the delayed process. Changed(Items) and the splash screen closing run
            /// later on the dispatcher.
            /// </summary>
            public void ItemsChanged()
            {
                ItemsChangedDelayed.Start();
            }

            /// <summary>
            /// Raised directly rather than delayed, so within BuildFields' posted callback the grid
            /// gets the new Columns before the delayed Items notification.
            /// </summary>
            public void ColumnsChanged()
            {
                Changed(nameof(Columns));
            }

            #region IDisposable Support
            private bool disposedValue;

            /// <summary>
            /// When disposing, rows are disposed through Clear, and then the references to the row
            /// list and property checks are dropped. The disposedValue flag makes later calls do
            /// nothing.
            /// </summary>
            protected void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    if (disposing)
                    {
                        Clear();
                    }
                    plist = null;
                    List = null;
                }
                disposedValue = true;
            }


            // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
            public void Dispose()
            {
                Dispose(true);
            }

            #endregion

            /// <summary>
            /// Switches off the base view model's change tracking for this list.
            /// </summary>
            protected override bool ChangeTrackingEnabled => false;

            /// <summary>
            /// Replaces the columns with an empty list. Unlike BuildFields, it does not touch the
            /// rows, the splash screen or grid update suspension.
            /// </summary>
            public void ResetColumns()
            {
                _Columns = new List<TeilnehmerListenPropertyCheck>();
                ColumnsChanged();
            }
        }

        /// <summary>
        /// Builds the SQL text for one column selection. InitiateQuery appends to the instance's
        /// fragment fields, and GetQueryForIDs combines those fragments with ID filters, so one
        /// instance stands for one selection of columns.
        /// </summary>
        internal class ListSQLQuery : IDisposable
        {
            private DistinctTnListDatenList? _TnList;
            private DateTime? _Stichtag;
            private string PageSelectString;
            private string SelectString;

            /// <summary>
            /// Uses its own date if set and otherwise the list's tab date. When neither exists it
            /// is null, and the queries then fall back to the current time.
            /// </summary>
            public DateTime? Stichtag => _Stichtag ?? _TnList?.Stichtag;
            /// <summary>
            /// Used in participation mode: persons left-joined to their live participations. The ID
            /// and date conditions appended directly after this text become part of the join's ON
            /// clause.
            /// </summary>
            private string PrevFromString = " FROM QBASE.PersonenBase as ps LEFT OUTER JOIN QBASE.Teilnahmeverlauf as tv on tv.TeilnehmerID = ps.ID AND tv.TechdatenGeloescht = 0 AND tv.TechdatenArchiviert = 0 ";

            /// <summary>
            /// Keeps participations that start before the day after the reference date, so one
            /// starting on the reference date itself still counts.
            /// </summary>
            private string StichtagFromString = " AND (tv.ZeitraumVon IS NULL OR tv.ZeitraumVon < @StichtagNext) ";

            /// <summary>
            /// Default FROM clause. InitiateQuery empties it in participation mode, because
            /// PrevFromString then names the table, and appends every collected join text to it.
            /// </summary>
            private string FromString = " FROM QBASE.PersonenBase as ps ";
            /// <summary>
            /// Ends in ps.ID so that GetQueryForIDs can append the comparison: an equality, an IN
            /// list, or a condition that is always false.
            /// </summary>
            private string WhereString = "WHERE ps.TechDatenGeloescht = 0 AND ps.ID ";

            /// <summary>
            /// WHERE fragments collected from the joins. They are appended after the ID filter, so
            /// each fragment needs its own leading operator.
            /// </summary>
            private string WhereString2 = "";
            /// <summary>
            /// With a reference date, drops persons whose joined participation was filtered out
            /// while they still have a live participation. A person with no matching participation
            /// is listed only if they have none at all.
            /// </summary>
            private string StichtagWhereString2 = " AND NOT (tv.ID IS NULL AND EXISTS (SELECT ID FROM QBASE.Teilnahmeverlauf WHERE TeilnehmerID = ps.ID AND TechdatenGeloescht = 0 AND TechdatenArchiviert = 0)) ";

            /// <summary>
            /// Maps each join text to the distinct WHERE fragments that belong to it. A join
            /// requested by several columns is kept once.
            /// </summary>
            private Dictionary<string, HashSet<string>> Join = new();
            private bool _FilteronTvIDs;
            public ListSQLQuery(DistinctTnListDatenList TnList)
            {
                this._TnList = TnList;
            }

            public ListSQLQuery() { }

            public bool FilteronTvIDs
            {
                get => _FilteronTvIDs;
                private set => _FilteronTvIDs = value;
            }
            public string[] SelectedProperties { get; private set; }

            /// <summary>
            /// Returns a SELECT giving, for each entry ID (the column depends on Art), the
            /// responsibility ID, its InternArt, Art as zID, and the responsible names joined by a
            /// record separator. Art must be 1 to 4; any other value throws. For Art 4,
            /// FilteronTvIDs switches the entry key from the filter's person to the participation.
            /// </summary>
            private static string FillZuständigkeitenTabelle(int Art, bool FilteronTvIDs)
            {
                string IstZust;
                string ZustTable;
                string JOINString = "";
                string ZustID;
                switch (Art)
                {
                    case 1:
                        ZustTable = "QBASE.TeilnehmerZustaendigkeiten";
                        IstZust = "IstMaßnahmeZust";
                        ZustID = "Zuständigkeit.TeilnahmeverlaufID";
                        break;
                    case 2:
                        ZustTable = "ZALLELIO.MedDatZuständigkeiten";
                        IstZust = "IstRehaZust";
                        ZustID = "Zuständigkeit.TeilnehmerID";
                        break;
                    case 3:
                        ZustTable = "QBASE.AuftraegeZustaendigkeiten";
                        IstZust = "IstAuftragZust";
                        ZustID = "Zuständigkeit.AuftragID";
                        break;
                    case 4:
                        ZustTable = "FILTER.TeilnehmerfilterZuständigkeiten";
                        IstZust = "IstGruppenZust";
                        if (FilteronTvIDs)
                        {
                            JOINString = "JOIN FILTER.FilterCategoriesBase ON TeilnehmerfilterID = FilterCategoriesBase.ID AND FilterCategoriesBase.TechDatenGeloescht = 0 JOIN FILTER.TeilnehmerfilterReg ON FilterCategoriesBase.ID = TeilnehmerfilterReg.KategorieID JOIN QBASE.Teilnahmeverlauf ON TeilnahmeverlaufID = Teilnahmeverlauf.ID ";
                            ZustID = "Teilnahmeverlauf.ID";
                        }
                        else
                        {
                            JOINString = "JOIN FILTER.FilterCategoriesBase ON TeilnehmerfilterID = FilterCategoriesBase.ID AND FilterCategoriesBase.TechDatenGeloescht = 0 JOIN FILTER.TeilnehmerfilterReg ON FilterCategoriesBase.ID = TeilnehmerfilterReg.KategorieID ";
                            ZustID = "TeilnehmerfilterReg.PersonID";
                        }
                        break;
                    default:
                        throw new NotImplementedException();
                }

                // FOR XML PATH concatenates the names but escapes the separator character as an
                // entity, so REPLACE turns it back and STUFF drops the leading one. Only internal
                // responsibilities of @MandantID that are valid on the reference date are
                // included.
                return $"SELECT EntryID, ArtID, {Art} as zID, " +
                     $"STUFF(REPLACE((SELECT DISTINCT '\u001E' + (SELECT TOP(1) Name FROM (SELECT Anzeigename FROM QBASE.FirmenBase \r\n                                                                                                          WHERE KontaktID = FirmenBase.ID AND FirmenBase.TechDatenGeloescht = 0 \r\n                                                                                                          UNION ALL\r\n                                                                                                          SELECT STUFF(ISNULL(', ' + NULLIF(RTRIM(NameNachname),''), '')+ISNULL(', ' + NULLIF(RTRIM(NameVorname), ''), ''), 1, 2, '') \r\n                                                                                                          FROM QBASE.PersonenBase \r\n                                                                                                          WHERE MitarbeiterID = PersonenBase.ID AND PersonenBase.TechDatenGeloescht = 0) as _(Name)) " +
                        $"FROM {ZustTable} as Zuständigkeit {JOINString}" +
                        "JOIN QBASE.ZustaendigkeitenBase ON Zuständigkeit.ID = ZustaendigkeitenBase.ID AND \r\n                                                ZustaendigkeitenBase.TechDatenGeloescht = 0 AND \r\n                                                ZustaendigkeitID = ZuständigkeitID AND \r\n                                                (ZustaendigkeitenBase.ZeitraumVon IS NULL OR ZustaendigkeitenBase.ZeitraumVon <= @StichtagNext) AND \r\n                                                (ZustaendigkeitenBase.ZeitraumBis is NULL OR ZustaendigkeitenBase.ZeitraumBis >= @Stichtag) " +
                        $"WHERE EntryID = {ZustID} FOR XML PATH ('')), '&#x1E;', '\u001E'),1,1,'') as Names " +
                         "FROM (SELECT DISTINCT " +
                        ZustID +
                        ", Zustaendigkeiten.ID, Zustaendigkeiten.InternArt " +
                        $"FROM {ZustTable} as Zuständigkeit {JOINString} " +
                        "JOIN QBASE.ZustaendigkeitenBase ON Zuständigkeit.ID = ZustaendigkeitenBase.ID AND \r\n                          ZustaendigkeitenBase.TechDatenGeloescht = 0 AND \r\n                          (ZustaendigkeitenBase.ZeitraumVon IS NULL OR ZustaendigkeitenBase.ZeitraumVon <= @StichtagNext) AND \r\n                          (ZustaendigkeitenBase.ZeitraumBis is NULL OR ZustaendigkeitenBase.ZeitraumBis >= @Stichtag) JOIN QBASE.Zustaendigkeiten ON ZustaendigkeitID = Zustaendigkeiten.ID AND \r\n                          IstIntern = 1 AND \r\n                          " + IstZust + " = 1 AND \r\n                          Zustaendigkeiten.TechDatenGeloescht = 0 AND \r\n                          Zustaendigkeiten.MandantID = @MandantID WHERE KontaktID IN (SELECT ID FROM QBASE.FirmenBase \r\n                                         WHERE FirmenBase.TechDatenGeloescht = 0) OR \r\n                           MitarbeiterID IN (SELECT ID FROM QBASE.PersonenBase WHERE PersonenBase.TechDatenGeloescht = 0)) as _(EntryID, ZuständigkeitID, ArtID) ";
            }

            /// <summary>
            /// Walks the property checks once, in order, and marks each one as loaded or not. Each
            /// loaded check adds its select expression, joins and WHERE fragments. TnID is always
            /// included, and TvID is included in participation mode. Returns false when the worker
            /// asks to cancel; on the early exit, SelectedProperties is left unset.
            /// </summary>
            public bool InitiateQuery(IEnumerable<ITnListeProperty> plist, BackgroundWorker worker = null)
            {
                HashSet<string> ColumnNames = new HashSet<string>();
                // Any checked column whose JOIN list contains "TV" switches the whole query to one
                // row per participation instead of one row per person.
                FilteronTvIDs = plist.Any(x => x.IsChecked && x.Attribute != null && x.Attribute.JOIN != null && x.Attribute.JOIN.Any(j=> j == "TV"));
                Dictionary<int, string> ZustandigkeitenTable = new Dictionary<int, string>();
                foreach (ITnListeProperty item in plist)
                {
                    if(worker != null && worker.CancellationPending)
                    {
                        return false;
                    }
                    if (item.IsChecked || item.PropertyName == "TnID" || (FilteronTvIDs && item.PropertyName == "TvID"))
                    {
                        CustomDataAttribute Attribute = item.Attribute;
                        // In participation mode, a TV-specific field is preferred when the
                        // attribute provides one.
                        string Field = FilteronTvIDs ? (Attribute.SQLFieldTV ?? Attribute.SQLField) : Attribute.SQLField;
                        // Each responsibility kind is built once, however many columns use it.
                        if (Attribute.ZuständigkeitsArt > 0 && !ZustandigkeitenTable.ContainsKey(Attribute.ZuständigkeitsArt))
                        {
                            ZustandigkeitenTable.Add(Attribute.ZuständigkeitsArt, FillZuständigkeitenTabelle(Attribute.ZuständigkeitsArt, FilteronTvIDs));
                        }


                        // The Datum column is computed rather than read: it is the reference date
                        // formatted as yyyy-MM-dd, which SQL Server casts to a date without
                        // ambiguity, or CURRENT_TIMESTAMP when there is no reference date.
                        if (item.PropertyName == "Datum")
                        {
                            if (!Stichtag.HasValue)
                            {
                                Field = "CURRENT_TIMESTAMP";
                            }
                            else
                            {
                                Field = "CAST('" + Stichtag.Value.ToString("yyyy-MM-dd") + "' AS date)";
                            }
                        }
                        else if (item.IsReadOnly)
                        {
                            // A read-only column that combines only Datum gets the same computed
                            // value, aliased as Datum.
                            if (Attribute?.Combine?.Length == 1 && Attribute.Combine.Single() == "Datum")
                            {
                                if (!Stichtag.HasValue)
                                {
                                    Field = "CURRENT_TIMESTAMP as Datum";
                                }
                                else
                                {
                                    Field = "CAST('" + Stichtag.Value.ToString("yyyy-MM-dd") + "' AS date) as Datum";
                                }
                            }
                        }
                        if (Attribute != null && Field != null)
                        {
                            if (Attribute.JOIN != null)
                            {
                                // WHERE entries pair with JOIN entries by index, so a WHERE array
                                // must be at least as long as the JOIN array.
                                for (int j = 0, n = Attribute.JOIN.Length - 1; j <= n; j++)
                                {
                                    string join = Attribute.JOIN[j];
                                    // Without a reference date, two known OUTER APPLY texts are
                                    // replaced by variants tied to the current time. The match is
                                    // on the exact text, so any change to the attribute string
                                    // stops the replacement.
                                    if (!Stichtag.HasValue)
                                    {
                                        if (join == "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon < @StichtagNext) AND (prp.ZeitraumBis IS NULL OR prp.ZeitraumBis >= @Stichtag) AND prp.Status >= 1 AND prp.Status <> 4 ORDER BY prp.Status, prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ")
                                        {
                                            join = "OUTER APPLY (SELECT TOP(1) prp.* FROM ZALLELIO.Praktika as prp JOIN ZALLELIO.EntryBase as prb ON prp.ID = prb.ID WHERE prb.TechDatenGeloescht = 0 AND prp.TeilnahmeverlaufID = tv.ID AND (prp.ZeitraumVon IS NULL OR prp.ZeitraumVon <= CURRENT_TIMESTAMP) AND (prp.ZeitraumBis is NULL OR prp.ZeitraumBis >= CURRENT_TIMESTAMP) AND prp.Status = 1 ORDER BY prp.ZeitraumVon DESC, prp.ZeitraumBis) as prt ";
                                        }
                                        else if (join == "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID AND mwe.GültigAb <= @Stichtag ORDER BY mwe.GültigAb DESC) as we ")
                                        {
                                            join = "OUTER APPLY (SELECT TOP(1) * FROM ZALLELIO.MaßnahmeergebnisseWeitereEntwicklung as mwe WHERE mwe.TechDatenGeloescht = 0 AND mwe.MassnahmeergebnisTeilnahmeverlaufID = tv.ID ORDER BY mwe.GültigAb DESC) as we ";
                                        }
                                    }

                                    // The same join text from several columns is added once, and
                                    // its WHERE fragments are merged into one set.
                                    if (!Join.ContainsKey(join))
                                    {
                                        Join.Add(join, new HashSet<string>());
                                    }
                                    if (Attribute.WHERE != null && Attribute.WHERE[j] != null && !Join[join].Contains(Attribute.WHERE[j]))
                                    {
                                        Join[join].Add(Attribute.WHERE[j]);
                                    }
                                }
                            }

                            // The column alias is the attribute's UniqueSelectName, or the
                            // property name when that is blank.
                            string UniqueSelectName = String.IsNullOrWhiteSpace(Attribute.UniqueSelectName) ? item.PropertyName : Attribute.UniqueSelectName;
                            // The first included column starts the SELECT DISTINCT. Later columns
                            // are appended with a leading comma and skipped when their alias is
                            // already present.
                            if (SelectString == null)
                            {
                                // A read-only column's Field already carries its own aliases; with
                                // Combine, those names become the output columns.
                                if (item.IsReadOnly)
                                {
                                    SelectString = "SELECT DISTINCT " + Field;
                                    PageSelectString = "SELECT TOP(@count) ";
                                    if (Attribute.Combine != null)
                                    {
                                        foreach (string s in Attribute.Combine)
                                        {
                                            PageSelectString += s + ",";
                                            ColumnNames.Add(s);
                                        }
                                        PageSelectString = PageSelectString.Substring(0, PageSelectString.Length - 2);
                                    }
                                    else
                                    {
                                        // Without Combine, the last space-separated word of each
                                        // comma-separated part is taken as its alias.
                                        foreach (var line in Field.Split(','))
                                        {
                                            PageSelectString += line.Split(' ').Last() + ",";
                                        }
                                        PageSelectString = PageSelectString.Substring(0, PageSelectString.Length - 2);
                                    }
                                }
                                else
                                {
                                    SelectString = "SELECT DISTINCT " + Field + " as " + UniqueSelectName;
                                    PageSelectString = "SELECT TOP(@count) " + UniqueSelectName;
                                    ColumnNames.Add(UniqueSelectName);
                                }
                            }
                            else
                            {
                                if (item.IsReadOnly)
                                {
                                    if (Attribute.Combine?.Any() == true)
                                    {
                                        int li = 0;
                                        // Cuts Field at each "as <name>", searched
                                        // case-insensitively after the previous name, so Combine
                                        // must list the aliases in the order they appear in Field.
                                        // Example: Field "a as X, b as Y" with Combine X,Y gives
                                        // the pieces "a as X" (x=2, length 6) and " b as Y" (li=7,
                                        // x=10, length 7).
                                        string sq = Field.ToLower();
                                        foreach (string s in Attribute.Combine)
                                        {
                                            int x = sq.IndexOf("as " + s.ToLower(), li);
                                            if (!ColumnNames.Contains(s))
                                            {
                                                SelectString += "," + Field.Substring(li, x - li + s.Length + 3);
                                                PageSelectString += "," + s;
                                                ColumnNames.Add(s);
                                            }
                                            li = x + s.Length + 4;
                                        }
                                    }
                                    else
                                    {
                                        foreach (var line in Field.Split(','))
                                        {
                                            string s = line.Split(' ').Last();
                                            if (!ColumnNames.Contains(s))
                                            {
                                                SelectString += "," + line;
                                                PageSelectString += "," + s;
                                                ColumnNames.Add(s);
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    if (!ColumnNames.Contains(UniqueSelectName))
                                    {
                                        SelectString += "," + Field + " as " + UniqueSelectName;
                                        PageSelectString += "," + UniqueSelectName;
                                        ColumnNames.Add(UniqueSelectName);
                                    }
                                }
                            }
                        }
                        // IsLoaded tells whether the column is part of the SELECT.
                        // ConvertDataToList and the merging in Items both depend on it.
                        item.IsLoaded = true;
                    }
                    else
                    {
                        item.IsLoaded = false;
                    }
                }
                if (worker != null && worker.CancellationPending)
                {
                    return false;
                }
                // Nothing is prepended or joined when no column was included.
                if (SelectString != null)
                {
                    if (ZustandigkeitenTable.Any())
                    {
                        // The responsibility selects are unioned into a table variable, which is
                        // filled in the same batch before the main SELECT runs.
                        string ZustandigkeitQueryString = string.Join("UNION ALL ", ZustandigkeitenTable.Values);
                        SelectString = $@"
                            DECLARE @Zuständigkeiten Table (ID int, Art int, zArt int, Names nvarchar(max)) 
                            INSERT INTO @Zuständigkeiten " + ZustandigkeitQueryString + " " + SelectString;
                    }
                    if (FilteronTvIDs)
                    {
                        // In participation mode, PrevFromString names the table, so only the join
                        // texts remain here.
                        FromString = "";
                    }
                    foreach (KeyValuePair<string, HashSet<string>> left in Join)
                    {
                        // The "TV" marker only switches on participation mode and adds no join
                        // text, but its WHERE fragments are still appended.
                        if (left.Key != "TV")
                        {
                            FromString += left.Key;
                        }

                        foreach (string right3 in left.Value)
                        {
                            WhereString2 += right3;
                        }
                    }
                }
                // The collected aliases. ConvertDataToList uses them to decide which properties
                // take a result column.
                SelectedProperties = ColumnNames.ToArray();
                return worker == null || worker.CancellationPending == false;
            }

            /// <summary>
            /// Places the table-variable inserts for the IDs in front of the SELECT, then appends
            /// the fragments. With no TnIDs, the filter becomes "ps.ID IS NULL AND 1 = 0" and the
            /// query returns no rows.
            /// </summary>
            public string GetQueryForIDs(IEnumerable<int> TnIDs, IEnumerable<int> TvIDs)
            {

                string FromString = this.FromString;

                string WhereString2 = "IS NULL AND 1 = 0 ";
                string TnIDString = "";
                int i = 0;
                // Several IDs go into @PsIDs, at most 1000 per INSERT, because a SQL Server VALUES
                // list allows at most 1000 rows. Example: 2500 IDs give three INSERTs of 1000,
                // 1000 and 500 rows.
                if (TnIDs.Count() > 1)
                {
                    TnIDString = "DECLARE @PsIDs Table (ID int) ";
                    while (i < TnIDs.Count())
                    {
                        TnIDString += "INSERT INTO @PsIDs VALUES (" + String.Join("), (", TnIDs.Skip(i).Take(1000)) + ") ";
                        i += 1000;
                    }
                    WhereString2 = "IN (SELECT ID FROM @PsIDs) ";
                }
                else if (TnIDs.Count() == 1)
                {
                    // A single ID is bound through @TnID, which GetDataFromQuery fills from its
                    // TnID argument.
                    WhereString2 = "= @TnID ";
                }
                // TvIDs are used only in participation mode and when not null; otherwise they are
                // ignored.
                if (FilteronTvIDs && TvIDs != null)
                {

                    // With no TvIDs, this false condition sits in the left join's ON clause.
                    // Persons are still returned, only without participation data.
                    string TvIDString = "AND 1 = 0 ";
                    string TvListString = "";
                    i = 0;
                    if (TvIDs.Count() > 1)
                    {
                        TvListString = "DECLARE @TvIDs Table (ID int) ";
                        while (i < TvIDs.Count())
                        {
                            TvListString += "INSERT INTO @TvIDs VALUES (" + String.Join("), (", TvIDs.Skip(i).Take(1000)) + ") ";
                            i += 1000;
                        }
                        TvIDString = "AND tv.ID IN (SELECT ID FROM @TvIDs) ";
                    }
                    else if (TvIDs.Count() == 1)
                    {
                        TvIDString = "AND tv.ID = @TvID ";
                    }

                    // The order matters: TvIDString and StichtagFromString extend the left join's
                    // ON clause, the column joins follow, and then come the ID filter and the
                    // collected WHERE fragments.
                    if (Stichtag == null)
                    {
                        return TnIDString + TvListString + SelectString + PrevFromString + TvIDString + FromString + WhereString + WhereString2 + this.WhereString2;
                    }
                    else
                    {
                        return TnIDString + TvListString + SelectString + PrevFromString + TvIDString + StichtagFromString + FromString + WhereString + WhereString2 + this.WhereString2 + StichtagWhereString2;
                    }
                }
                else
                {
                    return TnIDString + SelectString + FromString + WhereString + WhereString2 + this.WhereString2;
                }

            }

            /// <summary>
            /// Runs the query through QlDataContext.ExecuteFunction on a connection opened for this
            /// call. Every parameter the fragments can use is bound, and a null TnID or TvID
            /// becomes 0. Returns all rows as object arrays in column order, or null when cancelled
            /// while reading.
            /// </summary>
            public static object[][] GetDataFromQuery(System.Security.SecureString dbConnectionString, string sqlquery, DateTime Stichtag, int MandantID, int? TnID, int? TvID, BackgroundWorker worker = null)
            {
                return QlDataContext.ExecuteFunction(sqlquery, (query) =>
                {
                    using var connection = new Microsoft.Data.SqlClient.SqlConnection(dbConnectionString.ToUnsecure());
                    connection.Open();
                    try
                    {
                        // The time part is dropped, so @Stichtag is midnight of the reference date
                        // and @StichtagNext is midnight of the next day. A condition "<
                        // @StichtagNext" therefore covers the whole reference day.
                        var reader = new Microsoft.Data.SqlClient.SqlCommand(query, connection)
                        {
                            Parameters = {
                                    new Microsoft.Data.SqlClient.SqlParameter("@MandantID", MandantID),
                                    new Microsoft.Data.SqlClient.SqlParameter("@StichtagNext", Stichtag.Date.AddDays(1)),
                                    new Microsoft.Data.SqlClient.SqlParameter("@Stichtag", Stichtag.Date),
                                    new Microsoft.Data.SqlClient.SqlParameter("@TnID", TnID.GetValueOrDefault()),
                                    new Microsoft.Data.SqlClient.SqlParameter("@TvID", TvID.GetValueOrDefault()) }
                        }.ExecuteReader();

                        var lresult = new List<object[]>(2000);


                        while (reader.Read())
                        {
                            if (worker != null)
                            {
                                if (worker.CancellationPending)
                                {
                                    return null;
                                }
                            }
                            var row = new object[reader.FieldCount];
                            reader.GetValues(row);
                            lresult.Add(row);
                        }

                        return lresult.ToArray();
                    }
                    finally
                    {
                        connection.Close();
                    }
                });
            }

            /// <summary>
            /// Maps each row by position. It walks the properties in the same order as
            /// InitiateQuery, and each loaded property whose alias is still unused takes the next
            /// value. Rows whose values are all DBNull are dropped. Returns null when cancelled.
            /// </summary>
            public IEnumerable<TnListDaten> ConvertDataToList(object[][] Values, IEnumerable<ITnListeProperty> plist, BackgroundWorker worker = null)
            {
                List<TnListDaten> lresult = new List<TnListDaten>();
                foreach (object[] Value in Values)
                {
                    int i = 0;
                    bool hasData = false;
                    TnListDaten Item = new TnListDaten(Stichtag);

                    // Rebuilt for each row, because the aliases are removed as they are consumed,
                    // so a shared alias takes only one column.
                    var hSelectedProperties = new HashSet<string>(SelectedProperties);
                    foreach (ITnListeProperty prop in plist)
                    {
                        if (worker?.CancellationPending == true)
                        {
                            return null;
                        }
                        if (prop.IsLoaded)
                        {
                            CustomDataAttribute Attribute = prop.Attribute;
                            string UniqueSelectName = String.IsNullOrWhiteSpace(Attribute.UniqueSelectName) ? prop.PropertyName : Attribute.UniqueSelectName;
                            if (prop.IsReadOnly)
                            {
                                // Combined columns are set through reflection on TnListDaten
                                // properties named after each Combine entry.
                                foreach (string strCombine in prop.Attribute.Combine)
                                {
                                    if (hSelectedProperties.Contains(strCombine))
                                    {
                                        object value = Value[i];
                                        if (!DBNull.Value.Equals(value))
                                        {
                                            hasData = true;
                                            typeof(TnListDaten).GetProperty(strCombine).SetValue(Item, value);
                                        }
                                        i++;
                                        hSelectedProperties.Remove(strCombine);
                                    }
                                }
                            }
                            else if (hSelectedProperties.Contains(UniqueSelectName))
                            {
                                object value = Value[i];
                                if (!DBNull.Value.Equals(value))
                                {
                                    hasData = true;
                                    if (prop.IsIndexProperty)
                                    {
                                        // An indexed property is written at index 0.
                                        prop.SetValue(Item, value, 0);
                                    }
                                    else
                                    {
                                        prop.SetValue(Item, value);
                                    }
                                }
                                // The index advances for DBNull too, so the values after it stay
                                // aligned with their properties.
                                i++;
                                hSelectedProperties.Remove(UniqueSelectName);
                            }
                        }
                    }
                    if (hasData)
                    {
                        lresult.Add(Item);
                    }
                }
                return lresult.ToArray();
            }

            #region IDisposable Support
            private bool disposedValue = false; // Dient zur Erkennung redundanter Aufrufe.

            /// <summary>
            /// Only drops the list reference and the date; no connection is held between calls.
            /// </summary>
            protected virtual void Dispose(bool disposing)
            {
                if (!disposedValue)
                {
                    _TnList = null;
                    _Stichtag = null;
                }
                disposedValue = true;
            }

            // Dieser Code wird hinzugefügt, um das Dispose-Muster richtig zu implementieren.
            public void Dispose()
            {
                Dispose(true);
            }
            #endregion
        }
    }
}
