/*
 * Parses two tab-separated embedded resources into a classification lookup keyed by code.
 * LoadWkzData looks in MemoryCache.Default under "WkzData". Only on a miss does it parse the
 * classification file and store the result with a five-minute sliding expiry. CompleteKeywords
 * then fills each entry's Keywords from the keyword file, and because the cached dictionary is the
 * same object, the keywords stay on it while it remains cached.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Caching;

using Priletra.Resources.My.Resources;

namespace Priletra.Resources.WKZ2008
{
    public class Functions
    {

        #region Cache
        /// <summary>
        /// Null until the first ToCache call, so lookups before any store simply miss, and the
        /// first LoadWkzData always parses the file.
        /// </summary>
        private static MemoryCache Cache = null;
        private static CacheItemPolicy CachePolicy = null;

        private static void FromCache<T>(ref T Data, string CacheKey)
        {
            if (Cache == null) return;

            // Cache.Get returns null for a missing or expired key, and the cast leaves Data null,
            // which LoadWkzData treats as a miss.
            Data = (T)Cache.Get(CacheKey, null);
        }

        private static void ToCache<T>(string CacheKey, T Data)
        {
            if (Cache == null) InitializeCache();

            CacheItem Item = new CacheItem(CacheKey, Data);
            Cache.Set(Item, CachePolicy);
        }

        private static void InitializeCache()
        {
            Cache = MemoryCache.Default;
            CachePolicy = new CacheItemPolicy { Priority = System.Runtime.Caching.CacheItemPriority.Default, SlidingExpiration = new TimeSpan(0, 5, 0) }; // 5 Minuten
        }

        public static void ClearCache()
        {
            if (Cache == null) return;

            // Trim(100) asks to remove all entries by percentage; because Cache is
            // MemoryCache.Default, this also affects entries other code put there.
            Cache.Trim(100);
        }

        #endregion

        public static Dictionary<string, WkzModel> LoadWkzData()
        {
            Dictionary<string, WkzModel> WkzData = null;

            FromCache(ref WkzData, "WkzData");

            if (WkzData == null)
            {
                WkzData = LoadWkzDataCore();
                ToCache("WkzData", WkzData);
            }

            return WkzData;
        }

        private static Dictionary<string, WkzModel> LoadWkzDataCore()
        {
            Dictionary<string, WkzModel> WkzData = new Dictionary<string, WkzModel>();

            using (Stream MS = new MemoryStream(Priletra.Resources.My.Resources.Resources.WZ_2008_DE_2014_10_10_Gliederung_mit_Erläuterung, false))
            {
                StreamReader SR = new StreamReader(MS, System.Text.Encoding.UTF8);

                SR.ReadLine();   // Headerzeile

                while (!SR.EndOfStream)
                {
                    string Line = SR.ReadLine();
                    string[] Feld = Line.Split('\t');

                    WkzModel WkzData_ = new WkzModel { Code = Feld[0] };

                    // Rows with an empty code are skipped. A repeated code makes Add throw
                    // ArgumentException, and a non-numeric Ebene makes int.Parse throw
                    // FormatException; either one aborts the whole load.
                    if (!string.IsNullOrWhiteSpace(WkzData_.Code))
                    {
                        WkzData_.Ebene = int.Parse(Feld[1]);
                        WkzData_.Titel = Feld[2].Trim('"');
                        WkzData_.Erläuterungstitel = Feld[3].Trim('"');
                        WkzData_.Kurztitel = Feld[4].Trim('"');
                        WkzData_.Mitteltitel = Feld[5].Trim('"');
                        WkzData_.Langtitel = Feld[6].Trim('"');
                        WkzData_.Bemerkungen = Feld[7].Trim('"');
                        // Trim strips surrounding quotes. The two Replace calls turn each marker
                        // into a line break, the first starting a "- " item and the second an
                        // indented "  - " item.
                        WkzData_.Einschlüsse = Feld[8].Trim('"').Replace("\u0096 ", "\r\n- ").Replace("? ", "\r\n  - ");
                        WkzData_.UmfasstFerner = Feld[9].Trim('"');
                        WkzData_.Ausschlüsse = Feld[10].Trim('"').Replace("\u0096 ", "\r\n- ").Replace("? ", "\r\n  - ");

                        WkzData_.Maßeinheit = Feld[11].Trim('"');

                        WkzData.Add(WkzData_.Code, WkzData_);
                    }
                }
            }

            return WkzData;
        }

        public static void CompleteKeywords(Dictionary<string, WkzModel> WkzData)
        {
            if (WkzData == null) throw new ArgumentNullException("WkzData");

            // Non-null Keywords on any entry means the dictionary was already completed, since the
            // final loop gives every entry an array, possibly empty. An empty dictionary still
            // reads the file.
            if ((from X in WkzData where X.Value.Keywords != null select X).Any()) return;

            using (System.IO.MemoryStream MS = new System.IO.MemoryStream(Priletra.Resources.My.Resources.Resources.WZ_2008_DE_2014_10_10_Stichwörter, false))
            {
                System.IO.StreamReader SR = new System.IO.StreamReader(MS, System.Text.Encoding.UTF8);

                List<WkzKeyword> Keywords = new List<WkzKeyword>();

                // No header line is skipped here, and each line needs at least two tab-separated
                // fields.
                while (!SR.EndOfStream)
                {
                    string Line = SR.ReadLine();
                    string[] Feld = Line.Split('\t');

                    WkzKeyword Entry = new WkzKeyword
                    {
                        Keyword = Feld[0].Trim('"'),
                        Code = Feld[1]
                    };

                    Keywords.Add(Entry);
                }

                foreach (var Item in WkzData)
                {
                    // Each code scans the whole keyword list, so cost grows as entries times
                    // keywords; codes without keywords get an empty array.
                    Item.Value.Keywords = (from X in Keywords where (X.Code ?? "") == (Item.Key ?? "") select X.Keyword).ToArray();
                }
            }

        }
    }

    #region Helper Classes
    public class WkzModel
    {
        public string Code { get; set; }
        public int Ebene { get; set; }
        public string Titel { get; set; }
        public string Erläuterungstitel { get; set; }
        public string Kurztitel { get; set; }
        public string Mitteltitel { get; set; }
        public string Langtitel { get; set; }
        public string Bemerkungen { get; set; }
        public string Einschlüsse { get; set; }
        public string UmfasstFerner { get; set; }
        public string Ausschlüsse { get; set; }
        public string Maßeinheit { get; set; }

        public IEnumerable<string> Keywords { get; set; }
    }

    public class WkzKeyword
    {
        public string Keyword { get; set; }
        public string Code { get; set; }
    }
    #endregion
}
