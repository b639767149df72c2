/*
 * Loads participant list rows for this page and saves or restores its column profile. GetDataAsync
 * builds one query for given IDs and returns every row at once. LoadDataAsync runs on the
 * background worker, pages through the filtered participant IDs and passes each page to
 * PartialdataLoaded; LoadDataAsyncPartial appends rows to Teilnehmer, and LoadDataAsyncComplete
 * ends the busy state. SaveProfil encodes the checked columns plus the grid layout into a
 * delimited string, which LoadProfileCore parses back before calling RefreshData.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Reflection;
using System.Security;
using DevExpress.Xpf.Grid;
using Priletra;
using Priletra.emaw;
using Priletra.fuehrung;
using Priletra.life;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using Raldero.Components.GridControl;
using Raldero.Types.Enums;
namespace Priletra.life
{
    /// <summary>
    /// Teilnehmerlisten
    /// </summary>
    public partial class TeilnehmerListen : BasePage
    {

        /// <summary>
        /// Returns all rows in one query rather than in pages, with no worker and so no
        /// cancellation; the Stichtag argument is not read, since the date comes from the query
        /// object or today.
        /// </summary>
        public async Task<IEnumerable<TnListDaten>> GetDataAsync(IEnumerable<PropertyInfo> PropertiesList, IEnumerable<int> TnIDs, IEnumerable<int>? TvIDs = null,
                                                                 IEnumerable<Zuständigkeitsarten>? Zuständigkeiten = null, DateTime? Stichtag = null)
        {
            if (PropertiesList.Any(x => x.DeclaringType != typeof(TnListDaten)))
            {
                throw new ArgumentOutOfRangeException("Es werden nur Properties von der Klasse TnListData unterstützt.");
            }
            // Builds the column checks on the thread pool; when none result, no query runs and an
            // empty array is returned.
            IEnumerable<SmallTeilnehmerListenPropertyCheck> LocalPropertyList = await Task.Run(() => CreatePropertyList(PropertiesList, Zuständigkeiten: Zuständigkeiten, DbConnectionString: null));
            if (LocalPropertyList.Any())
            {
                using var QueryObject = new ListSQLQuery();
                QueryObject.InitiateQuery(LocalPropertyList, null);
                // Teilnahmeverlauf IDs are passed only when the query filters on them and the
                // caller supplied some; otherwise an empty set is sent.
                IEnumerable<int> TeilnahmeverlaufIDs = (QueryObject.FilteronTvIDs && TvIDs != null) ? TvIDs : Array.Empty<int>();
                var Query = QueryObject.GetQueryForIDs(TnIDs, TeilnahmeverlaufIDs);
                // FirstOrDefault yields 0 for an empty ID set, so the first participant and first
                // Teilnahmeverlauf ID may be 0.
                var Values = await Task.Run(() => ListSQLQuery.GetDataFromQuery(MainModule.DbConnectionString, Query, QueryObject.Stichtag ?? DateTime.Now.Date,
                                                                                IdentityManager.ClientId, TnIDs.FirstOrDefault(), TeilnahmeverlaufIDs.FirstOrDefault()));
                return await Task.Run(() => QueryObject.ConvertDataToList(Values, LocalPropertyList));
            }
            else
            {
                return Array.Empty<TnListDaten>();
            }
        }

        
        /// <summary>
        /// Rows are delivered only through PartialdataLoaded page by page, so the return value is
        /// always null, including on cancellation.
        /// </summary>
        protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
        {
            RenewContext(worker);
            // Snapshot of the column list, so the query and the conversion use the same columns
            // even if the list changes during the load.
            TeilnehmerListenPropertyCheck[] CopyList = PropertyList.ToArray();
            IEnumerable<int> TnIDs = TeilnehmerFilter.GetFilteredTnIDs();
            var StichtagBis = DateTime.Now.Date;
            // End of today: for example midnight plus one day minus 1 ms gives 23:59:59.999 of the
            // current date, used when the query sets no Stichtag.
            StichtagBis = StichtagBis.AddDays(1).AddMilliseconds(-1);
            if (TnIDs.Count() > 0)
            {
                using (var QueryObject = new ListSQLQuery(Teilnehmer))
                {
                    if (QueryObject.InitiateQuery(CopyList, worker))
                    {
                        int RecordsRead = 0;
                        int Offset = 0;
                        int PageSize = 200;
                        // With 450 IDs the passes read 200, 200 and 50 IDs, and the loop stops
                        // because 50 is not the page size; when the count is an exact multiple of
                        // 200, one more pass runs with an empty ID set.
                        do
                        {
                            if (worker.CancellationPending)
                            {
                                return null;
                            }
                            // Evaluates to 200 on every pass, so each page holds at most 200 IDs.
                            PageSize = Math.Min(PageSize * 2, 200);
                            var TakeTnIDs = TnIDs.Skip(Offset).Take(PageSize).ToArray();
                            RecordsRead = TakeTnIDs.Count();
                            // Teilnahmeverlauf IDs are looked up only for the IDs in this page and
                            // only when the query filters on them.
                            IEnumerable<int> TeilnahmeverlaufIDs = (!QueryObject.FilteronTvIDs) ? Array.Empty<int>() : TeilnehmerFilter.GetFilteredTvIDsFromTnIDs(TakeTnIDs);
                            var Query = QueryObject.GetQueryForIDs(TakeTnIDs, TeilnahmeverlaufIDs);
                            // Cancellation is checked between each query, read and conversion step
                            // so a cancelled load stops before the next costly step and adds no
                            // further rows.
                            if (worker.CancellationPending)
                            {
                                return null;
                            }
                            var Values = ListSQLQuery.GetDataFromQuery(MainModule.DbConnectionString, Query, QueryObject.Stichtag ?? StichtagBis,
                                                                       IdentityManager.ClientId, TakeTnIDs.FirstOrDefault(), TeilnahmeverlaufIDs.FirstOrDefault(), worker);
                            if (worker.CancellationPending)
                            {
                                return null;
                            }
                            var PartialData = QueryObject.ConvertDataToList(Values, CopyList, worker);
                            if (worker.CancellationPending)
                            {
                                return null;
                            }
                            PartialdataLoaded(PartialData);
                            // Advances by the number actually taken, so the next Skip starts right
                            // after this page.
                            Offset += RecordsRead;
                        }
                        while (RecordsRead == PageSize);
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Accepts either one row or a sequence of rows; any other object fails the cast in the
        /// else branch.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            if (PartialLoadedData is TnListDaten)
            {
                Teilnehmer.Add((TnListDaten)PartialLoadedData);
            }
            else
            {
                foreach (TnListDaten TnData in (IEnumerable<TnListDaten>)PartialLoadedData)
                {
                    Teilnehmer.Add(TnData);
                }
            }
        }

        /// <summary>
        /// Returns false only when the user picks Abort in the error dialog; every other path
        /// returns true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
        {
            if (Exception != null)
            {
                MsgResult Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, Exception);
                // Retry only clears the busy state here, and Abort returns false. Ignore also
                // clears it and returns true like a success, but skips the refresh and
                // splash-screen handling.
                switch (Result)
                {
                    case MsgResult.Retry:
                    case MsgResult.Ignore:
                        Teilnehmer.ClearBusy();
                        break;
                    case MsgResult.Abort:
                        return false;
                }
            }
            else
            {
                // On success the property search list is refreshed and the splash screen closed,
                // which the error paths skip.
                Teilnehmer.ClearBusy();
                ((TeilnehmerListenSearchList)FindResource("Property")).Refresh();
                MainModule.DeactivateSplashScreen();
            }
            Log.Debug("LoadDataAsyncComplete");
            return true;
        }

        /// <summary>
        /// Reads the format written by SaveProfil: fields split by one delimiter, each field's
        /// values split by another, with index 0 the column name, 1 Pos, 3 width, 4 sort index, 5
        /// title and 6 grid layout.
        /// </summary>
        private void LoadProfileCore(string Profil)
        {
            char FieldDelimiter = '#';
            char SubDelimiter = '|';
            // Char 30 marks the format written by SaveProfil (field delimiter 31, value delimiter
            // 30); without it '#' and '|' are used.
            if (Profil.Contains(((char)30).ToString()))
            {
                FieldDelimiter = (char)31;
                SubDelimiter = (char)30;
            }
            // Unchecks every column first, so only the columns named in the profile end up
            // checked; IsCheckedReload is lowered during each change and set again afterwards.
            foreach (TeilnehmerListenPropertyCheck Property in PropertyList)
            {
                Property.IsCheckedReload = false;
                Property.IsChecked = false;
                Property.IsCheckedReload = true;
            }
            string[] ProfilFields = Profil.Split(FieldDelimiter);
            string? settings = null;
            foreach (string ProfilField in ProfilFields)
            {
                var values = ProfilField.Split(SubDelimiter);
                // "FilterFelder_" has 13 characters, so IndexOf from index 13 always returns -1
                // and the match depends on the exact name alone; that entry then applies its
                // values to the _datum, _von and _bis fields.
                if (values[0] == $"FilterFelder_" && values[0].IndexOf('_', 13) < 0)
                {
                    //Filter
                    foreach (string FilterProfile in new string[] { values[0] + "_datum", values[0] + "_von", values[0] + "_bis" })
                    {
                        LoadProfilProperty(FilterProfile, values, ref settings);
                    }
                }
                else
                {
                    // Other names go through OldToNewName before the column is looked up.
                    LoadProfilProperty(OldToNewName(values[0]), values, ref settings);
                }
            }
            // Grid layout is not applied now but stored as a delegate; settings holds the last
            // non-blank layout value found in the profile.
            RestoreGridLayout = () =>
            {
                if (!string.IsNullOrWhiteSpace(settings))
                {
                    // The layout text is written with StreamWriter's default encoding and rewound,
                    // so RestoreLayoutFromStream reads it from the start.
                    using (var ms = new MemoryStream())
                    using (var sw = new StreamWriter(ms))
                    {
                        sw.Write(settings);
                        sw.Flush();
                        ms.Position = 0;
                        TeilnehmerGrid.RestoreLayoutFromStream(ms);
                    }
                }
            };
            RefreshData(null);
        }

        /// <summary>
        /// Matches on the custom page field name or the full property name; an unknown name or a
        /// property without attribute leaves the profile field ignored.
        /// </summary>
        private void LoadProfilProperty(string Propertyname, string[] values, ref string? settings)
        {
            TeilnehmerListenPropertyCheck? Property = PropertyList.Where(sp => sp.CustomPageFieldName == Propertyname || sp.FullPropertyName == Propertyname).FirstOrDefault();
            if (Property != null && Property.Attribute != null)
            {
                var Attr = Property.Attribute;
                // Requires at least four values per field, otherwise indexing throws; index 2 is
                // not read.
                Property.Breite = values[3]?.ToDouble() ?? 0;
                if (values.Length > 4)
                {
                    Property.SortIndex = int.Parse(values[4]);
                    if (values.Length > 5)
                    {
                        Property.Titel = values[5];
                        if (values.Length > 6)
                        {
                            if (!string.IsNullOrWhiteSpace(values[6]))
                            {
                                settings = values[6];
                            }
                        }
                    }
                }
                // An empty position becomes null; a non-numeric position or sort index makes
                // int.Parse throw.
                Property.Pos = (string.IsNullOrWhiteSpace(values[1])) ? null : int.Parse(values[1]);
                Property.IsCheckedReload = false;
                Property.IsChecked = true;
                Property.IsCheckedReload = true;
            }
        }

        private string SaveProfil()
        {
            StringBuilder StringBuilder = new StringBuilder();
            // Ordered by Pos, with null positions first; a null Pos or Titel is appended as empty
            // text and loads back as null Pos.
            foreach (TeilnehmerListenPropertyCheck Column in PropertyList.Where(x => x.IsChecked).OrderBy(f => f.Pos).ToArray())
            {
                StringBuilder.Append(Column.CustomPageFieldName ?? Column.FullPropertyName);
                StringBuilder.Append((char)0x1e);
                StringBuilder.Append(Column.Pos);
                StringBuilder.Append((char)0x1e);
                // Placeholder at index 2, which LoadProfilProperty skips.
                StringBuilder.Append(0);
                StringBuilder.Append((char)0x1e);
                // Width is stored whole; Math.Round rounds halves to even, so 120.5 becomes 120.
                StringBuilder.Append(Math.Round(Column.Breite));
                StringBuilder.Append((char)0x1e);
                StringBuilder.Append(Column.SortIndex);
                StringBuilder.Append((char)0x1e);
                StringBuilder.Append(Column.Titel);
                StringBuilder.Append((char)0x1f);
            };
            string data;
            using (var ms = new MemoryStream())
            {
                TeilnehmerGrid.SaveLayoutToStream(ms);
                ms.Position = 0;
                data = new StreamReader(ms).ReadToEnd();
            }
            string ret = StringBuilder.ToString();
            // Drops the trailing field delimiter and appends char 30 plus the grid layout, so the
            // layout becomes value 6 of the last column on load; with no checked columns only char
            // 30 and the layout remain.
            return (ret.Length > 0 ? ret.Substring(0, ret.Length - 1) : ret) + ((char)30) + data;
        }
    }
}
