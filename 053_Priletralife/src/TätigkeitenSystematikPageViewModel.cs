/*
 * Builds a browsable occupation classification for a WPF page from four embedded resources: a
 * pipe-separated name table and three XML documents. The name table is read on a thread-pool task,
 * and the XML files are handled in XmlDataProvider DataChanged handlers. The name table and two of
 * the XML files each hand their part to createSystematik, which stores parts under a lock and
 * returns null until all three are present. Whichever of those three finishes last builds the
 * tree, publishes Systematiken and SelectedSystematik, and clears the busy state and the wait
 * cursor. The result is a flat, pre-ordered list of SystematikPosition objects linked by
 * ParentCodeNr, headed by an "Alle Berufe" root that owns every parsed SystematikTätigkeit. The
 * occupational-group XML feeds the filter that StdFilterMode applies to Tätigkeiten.
 */
using Priletra.life.data.ValueTypeClasses;
using Raldero.Components.UI;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Runtime.Caching;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Threading;
using System.Xml;

namespace Priletra.life
{
    /// <summary>
    /// View model for the classification page; loading starts in the constructor, and the page must
    /// not expect Systematiken before the last of the three inputs has arrived.
    /// </summary>
    public class TätigkeitenSystematikPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Guards the three stash fields below so that two loaders finishing at the same time
        /// cannot both see an incomplete set, or both build the tree.
        /// </summary>
        private readonly System.Threading.Lock SyncObj = new System.Threading.Lock();

        /// <summary>
        /// Stash for the occupation element list from the "alleBerufe" document while the other
        /// inputs are still missing; reset to null once a build starts.
        /// </summary>
        private XmlNodeList _Tätigkeiten;
        /// <summary>
        /// Stash for the top-level classification elements from the "systematik_gueltig" document;
        /// same lifetime as _Tätigkeiten.
        /// </summary>
        private XmlNodeList _SystematikXMLNodes;
        /// <summary>
        /// Stash for the name table keyed by ID, each value being the split line; same lifetime as
        /// the other two stashes.
        /// </summary>
        private Dictionary<string, string[]> _b_sy_dict;

        /// <summary>
        /// Starts all four loads at once, with no required order between them: the name table runs
        /// on a thread-pool task, and each XML provider reports through its DataChanged handler.
        /// </summary>
        public TätigkeitenSystematikPageViewModel()
        {
            SetBusy("Systematik wird aufbereitet...");
            BerufeNameSource = "BA.B_SY.txt";
            BerufeSource = GetXmlProvider("BA.DKZ_alle_Berufe_gueltig_ungueltig.xml");
            SystematikSource = GetXmlProvider("BA.DKZ_Systematik_gueltig.xml");
            BerufskundlicheGruppenSource = GetXmlProvider("BA.DKZ_berufskundliche_Gruppen.xml");
            // The wait cursor and busy state are only cleared by the loader that completes the
            // build, so they stay set if a build never happens.
            Mouse.OverrideCursor = Cursors.Wait;
        }

        #region AsyncDataSources

        /// <summary>
        /// The XML is read synchronously here, on the calling thread, before the provider exists;
        /// IsAsynchronous only affects how the provider later delivers the document it was given.
        /// </summary>
        private XmlDataProvider GetXmlProvider(string path)
        {
            var doc = new XmlDocument();
            var assembly = typeof(Resources.Resources).Assembly;
            // The resource name is the assembly's resource namespace plus the given file name, so
            // the file must be embedded under that exact name.
            using (System.IO.Stream stream = assembly.GetManifestResourceStream("Priletra.life.Resources." + path))
            {
                doc.Load(stream);
                return new XmlDataProvider() { IsAsynchronous = true, Document = doc };
            }
        }

        /// <summary>
        /// Write-only: assigning a resource name starts LoadNames on the thread pool and does not
        /// keep the returned task.
        /// </summary>
        public string BerufeNameSource
        {
            set
            {
                Task.Run(() =>
                {
                    return LoadNames(value);
                });
            }
        }

        /// <summary>
        /// Write-only hook that subscribes BerufeLoaded to the provider; the handler unsubscribes
        /// itself, so it runs at most once per provider.
        /// </summary>
        public XmlDataProvider BerufeSource
        {
            set
            {
                (value as System.Windows.Data.DataSourceProvider).DataChanged += BerufeLoaded;
            }
        }

        public XmlDataProvider SystematikSource
        {
            set
            {
                (value as System.Windows.Data.DataSourceProvider).DataChanged += SystematikLoaded;
            }
        }

        public XmlDataProvider BerufskundlicheGruppenSource
        {
            set
            {
                (value as System.Windows.Data.DataSourceProvider).DataChanged += BerufskundlicheGruppenLoaded;
            }
        }
        #endregion

        /// <summary>
        /// Pairs display labels with the Bezeichnungsmodus values the page can choose; the getter
        /// builds a new array on every read.
        /// </summary>
        public IEnumerable<KeyValuePair<string, B_SY_Enum>> Bezeichnungsmodi => new[]
        {
             new KeyValuePair<string, B_SY_Enum>("Geschlechtsneutrale Bezeichnung", B_SY_Enum.lang_neutral),
             new KeyValuePair<string, B_SY_Enum>("Männliche Bezeichnung", B_SY_Enum.lang_maskulin),
             new KeyValuePair<string, B_SY_Enum>("Weibliche Bezeichnung", B_SY_Enum.lang_feminin),
             new KeyValuePair<string, B_SY_Enum>("Geschlechtsneutrale Kurzbezeichnung", B_SY_Enum.kurz_neutral),
             new KeyValuePair<string, B_SY_Enum>("Männliche Kurzbezeichnung", B_SY_Enum.kurz_maskulin),
             new KeyValuePair<string, B_SY_Enum>("Weibliche Kurzbezeichnung", B_SY_Enum.kurz_feminin)
        };
        private B_SY_Enum _Bezeichnungsmodus = B_SY_Enum.kurz_neutral;
        /// <summary>
        /// Defaults to the neutral short form. Every setter call re-notifies the Bezeichnung of
        /// each activity in the root position.
        /// </summary>
        public B_SY_Enum Bezeichnungsmodus
        {
            get
            {
                return _Bezeichnungsmodus;
            }

            set
            {
                _Bezeichnungsmodus = value;
                // Only the first position, the root, is walked, because every lower position
                // filters its activities from the same instances the root holds. When Systematiken
                // is still null, nothing is notified.
                foreach (var T in Systematiken?.FirstOrDefault()?.Tätigkeiten ?? Array.Empty<SystematikTätigkeit>())
                {
                    T.Changed(nameof(T.Bezeichnung));
                }
                Changed(nameof(Bezeichnungsmodus));
            }
        }

        /// <summary>
        /// Reads the name table line by line into a dictionary keyed by the first field and passes
        /// it to createSystematik. This runs on a thread-pool task, so when this call completes the
        /// build, the result is published through the UI dispatcher.
        /// </summary>
        public async Task LoadNames(string name)
        {
            var sw = DateTime.Now;
            Dictionary<string, string[]> dict = new Dictionary<string, string[]>();

            var assembly = typeof(Resources.Resources).Assembly;
            await using (var stream = assembly.GetManifestResourceStream("Priletra.life.Resources." + name))
            {
                using (var sr = new System.IO.StreamReader(stream, System.Text.Encoding.UTF8))
                {
                    string line;
                    while ((line = await sr.ReadLineAsync()) != null)
                    {
                        // Each value keeps all split fields, and GetBezeichnungen reads them by
                        // position as listed in B_SY_Enum; a line with fewer fields than a read
                        // index fails only when that entry is looked up.
                        var data = line.Split('|');
                        // Add throws on a repeated ID, which ends the load of the whole table.
                        dict.Add(data[0], data);
                    }
                }
                Log.Debug($"BerufsbezeichnungenLoaded: {(DateTime.Now - sw).TotalMilliseconds} ms");

                // Passes only the dictionary; createSystematik returns null here unless both XML
                // parts were already stored.
                var systematiken = createSystematik(null, null, dict);

                if (systematiken != null)
                {
                    // Systematiken and SelectedSystematik are bound properties, so they are set on
                    // the UI thread; the result is passed as the delegate argument.
                    await Application.Current.Dispatcher.BeginInvoke(new Action<object>((data) =>
                    {
                        Systematiken = (IEnumerable<SystematikPosition>)data;
                        SelectedSystematik = Systematiken.First();
                        ClearBusy();
                        Mouse.OverrideCursor = null;
                    }), System.Windows.Threading.DispatcherPriority.Normal, [systematiken]);
                }
            }
        }

        private IEnumerable<BerufskundlicheGruppeViewModel> _BerufskundlicheGruppen;
        public IEnumerable<BerufskundlicheGruppeViewModel> BerufskundlicheGruppen
        {
            get
            {
                return _BerufskundlicheGruppen;
            }

            set
            {
                _BerufskundlicheGruppen = value;
                Changed(nameof(BerufskundlicheGruppen));
            }
        }

        /// <summary>
        /// Set of occupational-group IDs an activity must belong to in order to appear in
        /// Tätigkeiten; null means no filtering.
        /// </summary>
        private IEnumerable<int> _BerufskundlicheGruppenFilter;

        public IEnumerable<int> BerufskundlicheGruppenFilter
        {
            get
            {
                return _BerufskundlicheGruppenFilter;
            }

            set
            {
                _BerufskundlicheGruppenFilter = value;
                Changed(nameof(BerufskundlicheGruppenFilter));
                // Tätigkeiten is computed, so its notification is raised whenever one of its
                // inputs changes.
                Changed(nameof(Tätigkeiten));
            }
        }

        private IEnumerable<SystematikPosition> _Systematiken;

        public IEnumerable<SystematikPosition> Systematiken
        {
            get
            {
                return _Systematiken;
            }

            set
            {
                _Systematiken = value;
                Changed(nameof(Systematiken));
            }
        }

        private SystematikPosition _SelectedSystematik;
        public SystematikPosition SelectedSystematik
        {
            get
            {
                return _SelectedSystematik;
            }

            set
            {
                _SelectedSystematik = value;
                Changed(nameof(SelectedSystematik));
                Changed(nameof(Tätigkeiten));
            }
        }

        private SystematikTätigkeit _SelectedTätigkeit;
        public SystematikTätigkeit SelectedTätigkeit
        {
            get
            {
                return _SelectedTätigkeit;
            }

            set
            {
                _SelectedTätigkeit = value;
                Changed(nameof(SelectedTätigkeit));
            }
        }

        /// <summary>
        /// Returns null while no position is selected. With a filter it returns a snapshot array,
        /// so it is re-read only after the change notifications sent by the filter and selection
        /// setters.
        /// </summary>
        public IEnumerable<SystematikTätigkeit> Tätigkeiten
        {
            get
            {
                if (BerufskundlicheGruppenFilter != null)
                {
                    return SelectedSystematik?.Tätigkeiten.Where(x => BerufskundlicheGruppenFilter.Contains(x.BerufskundlicheGruppe)).ToArray();
                }
                else
                {
                    return SelectedSystematik?.Tätigkeiten;
                }
            }
        }

        private TätigkeitenSystematikPage.Modus _StdFilterMode;
        /// <summary>
        /// Looks up the group whose ID equals the mode's integer value and uses that group's SubIDs
        /// as the filter. If no group matches, FirstOrDefault yields null and the filter is
        /// cleared.
        /// </summary>
        public TätigkeitenSystematikPage.Modus StdFilterMode
        {
            get
            {
                return _StdFilterMode;
            }

            set
            {
                _StdFilterMode = value;
                // Before the groups have loaded, only the mode is stored;
                // BerufskundlicheGruppenLoaded applies it later.
                if (BerufskundlicheGruppen != null)
                {
                    BerufskundlicheGruppenFilter = BerufskundlicheGruppen.Where(x => x.ID == (int)StdFilterMode).Select(x => x.SubIDs).FirstOrDefault();
                }
            }
        }


        /// <summary>
        /// Parses the group hierarchy off the UI thread, publishes it, and then applies any pending
        /// StdFilterMode, because the mode may have been set before the groups existed.
        /// </summary>
        private async void BerufskundlicheGruppenLoaded(object sender, EventArgs e)
        {
            var provider = (XmlDataProvider)sender;
            provider.DataChanged -= BerufskundlicheGruppenLoaded;

            var gruppen = await Task.Run(() =>
            {
                // Takes the first "alleBerufskundlichenGruppen" element, whose children are the
                // group entries.
                var mainNode = provider.Document.GetElementsByTagName("alleBerufskundlichenGruppen")[0];
                return ParseBerufskundlicheGruppen(mainNode.ChildNodes);
            });
            BerufskundlicheGruppen = gruppen;
            // The Alle mode leaves the filter null, so every activity stays visible.
            if (StdFilterMode != TätigkeitenSystematikPage.Modus.Alle)
            {
                BerufskundlicheGruppenFilter = gruppen.Where(x => x.ID == (int)StdFilterMode).Select(x => x.SubIDs).FirstOrDefault();
            }
        }

        private async void BerufeLoaded(object sender, EventArgs e)
        {
            var provider = (XmlDataProvider)sender;
            provider.DataChanged -= BerufeLoaded;

            // Only the activity elements are passed; the tree is built here only if the name table
            // and the classification elements were stored earlier.
            var systematiken = await Task.Run(() =>
            {
                var mainNode = provider.Document.GetElementsByTagName("alleBerufe")[0];
                return createSystematik(null, mainNode.ChildNodes, null);
            });
            // Like the other two loaders, this path sets Systematiken and SelectedSystematik.
            if (systematiken != null)
            {
                Systematiken = systematiken;
                SelectedSystematik = systematiken.First();
                ClearBusy();
                Mouse.OverrideCursor = null;
            }
        }

        /// <summary>
        /// Counterpart of BerufeLoaded for the classification document; it passes the top-level
        /// classification elements as the first argument.
        /// </summary>
        private async void SystematikLoaded(object sender, EventArgs e)
        {
            var provider = (XmlDataProvider)sender;
            provider.DataChanged -= SystematikLoaded;

            var systematiken = await Task.Run(() =>
            {
                var mainNode = provider.Document.GetElementsByTagName("systematik_gueltig")[0];
                return createSystematik(mainNode.ChildNodes, null, null);
            });
            if (systematiken != null)
            {
                Systematiken = systematiken;
                SelectedSystematik = systematiken.First();
                ClearBusy();
                Mouse.OverrideCursor = null;
            }
        }

        #region Parsing XML to ViewModels

        /// <summary>
        /// Builds a three-level group lookup: fixed base groups, upper groups created on demand,
        /// and the groups read from XML. Each group's SubIDs lists itself and every group below it,
        /// so one SubIDs list serves directly as a filter.
        /// </summary>
        private IEnumerable<BerufskundlicheGruppeViewModel> ParseBerufskundlicheGruppen(XmlNodeList nodes)
        {
            // The base groups own fixed lists of upper-group IDs. An upper group's base group is
            // found by looking for its ID in these lists, and a base group's own ID is not in its
            // list.
            var basegruppen = new[]
            {
                new BerufskundlicheGruppeViewModel{ID = 1000, SubIDs = new[] {1900,2500,2900,3900,4900,5900,6900,7900 }.ToList(), Bezeichnung = "Tätigkeiten"},
                new BerufskundlicheGruppeViewModel{ID = 2000, SubIDs = new[] {1100,1200,1300,1400,3100,3300,5100,6100 }.ToList(), Bezeichnung = "Ausbildung und Studium"},
                new BerufskundlicheGruppeViewModel{ID = 3000, SubIDs = new[] {2100,2200,2300,2400,3200,3800 }.ToList(), Bezeichnung = "Weiterbildungen"},
            };
            var dict = new Dictionary<int, BerufskundlicheGruppeViewModel>();
            foreach (var B in basegruppen)
            {
                dict.Add(B.ID, B);
            }
            foreach (XmlElement node in nodes)
            {
                // The id attribute must be an integer, and an entry with id 0 is skipped.
                int id = int.Parse(node.GetAttribute("id"));
                if (id != 0)
                {
                    // Bezeichnung drops the first two characters of the attribute, so a shorter
                    // value throws. Adding an ID that is already present, including one created
                    // earlier as an upper group, also throws.
                    var Gruppe = new BerufskundlicheGruppeViewModel
                    {
                        ID = id,
                        SubIDs = new[] { id }.ToList(),
                        Obergruppe_ID = int.Parse(node.GetAttribute("obergruppe_id")),
                        Bezeichnung = node.GetAttribute("bezeichnung")[2..],
                        Kurzbezeichnung = node.GetAttribute("kurzbezeichnung"),
                        ObergruppeBez = node.GetAttribute("obergruppe_bezeichnung")
                    };

                    dict.Add(Gruppe.ID, Gruppe);
                    // An upper group is created from the first child that names it, and it takes
                    // its base group and Art from the fixed lists. An upper-group ID found in none
                    // of those lists leaves basegruppe null.
                    if (!dict.ContainsKey(Gruppe.Obergruppe_ID))
                    {
                        var basegruppe = basegruppen.Where(x => x.SubIDs.Contains(Gruppe.Obergruppe_ID)).FirstOrDefault();
                        dict.Add(Gruppe.Obergruppe_ID, new BerufskundlicheGruppeViewModel
                        {
                            ID = Gruppe.Obergruppe_ID,
                            SubIDs = new[] { Gruppe.Obergruppe_ID }.ToList(),
                            Obergruppe_ID = basegruppe.ID,
                            Art = basegruppe.Bezeichnung,
                            Bezeichnung = Gruppe.ObergruppeBez,
                            Kurzbezeichnung = node.GetAttribute("obergruppe_kurzbezeichnung")
                        });
                    }
                    // For example, a group 1110 with upper group 1100 creates group 1100 under
                    // base 2000 with Art "Ausbildung und Studium". Then 1100.SubIDs becomes [1100,
                    // 1110], and 1110 is also appended to 2000's list.
                    Gruppe.Art = dict[Gruppe.Obergruppe_ID].Art;
                    dict[Gruppe.Obergruppe_ID].SubIDs.Add(Gruppe.ID);
                    dict[dict[Gruppe.Obergruppe_ID].Obergruppe_ID].SubIDs.Add(Gruppe.ID);
                }
            }
            // The result holds the base groups, the upper groups and the groups read from XML, so
            // StdFilterMode can match any of their IDs.
            return dict.Values;
        }

        /// <summary>
        /// Patterns for combined masculine/feminine titles written with a slash, tried in order.
        /// Named groups capture an optional prefix, adjective forms (a1/a2 with pm, pw, pm2, pw2),
        /// the masculine noun m with its stem, the feminine part w and a trailing suffix.
        /// </summary>
        private static readonly Regex[] ParseGeschlechtRegExs = new Regex[]
        {
            new Regex("^(?<prefix>[^\\/]*[ \\/,]+)??(?<a1>(?<pm>[^\\/]*?)(er)?(?<pm_end>[ \\/]))?(?<m>(?<stamm>[^ \\/]*?)(e|arzt|bauer|pfleger|bauer|koch|mann|man|er|en|ent)?) *\\/ *((?<a2>\\k<pm>(?<pw>|e|in))[ \\/])?(?<w>(\\k<stamm> ?in|\\k<stamm>innen|Frau \\k<stamm>|\\k<stamm>ärztin|\\k<stamm>bäuerin|\\k<stamm>köchin|\\k<stamm>schwester|\\k<stamm>frau|\\k<stamm>dame|\\k<stamm>woman|\\k<stamm>erin|\\k<stamm>e|in|innen|-frau|-in|-innen|\\k<stamm>))(?<suffix>[^A-zäöüß].*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase),
            new Regex("^(?<prefix>[^\\/]*[ \\/,]+)??(?<m>(?<stamm>[^ \\/]*?)(?<stamm2>[^ \\/]*?)(e|er|en)?) *\\/ *?(?<w>((\\k<stamm>|-)\\k<stamm2> ?in|(\\k<stamm>|-)\\k<stamm2>innen|(\\k<stamm>|-)\\k<stamm2>erin))(?<suffix>[^A-zäöüß].*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase),
            new Regex("^(?<prefix>[^\\/]*[ \\/,]+)??(?<a1>(?<pm>[^\\/]*?)(er)?( (?<pm2>[^\\/]*?)(er)?)?(?<pm_end>[ \\/]| und | - ))?(?<m>(?<stamm>[^ \\/]*?)(e|arzt|bauer|pfleger|bauer|koch|mann|man|er|en|ent)? *(?<m_suffix>[^\\/]*?)) *\\/ *((?<a2>\\k<pm>(?<pw>|e|in)( \\k<pm2>(?<pw2>|e|in))?)([ \\/]| und | - ))?(?<w>(\\k<stamm> ?in|\\k<stamm>innen|Frau \\k<stamm>|\\k<stamm>ärztin|\\k<stamm>bäuerin|\\k<stamm>köchin|\\k<stamm>schwester|\\k<stamm>frau|\\k<stamm>dame|\\k<stamm>woman|\\k<stamm>erin|\\k<stamm>e|in|innen|-frau|-in|-innen|\\k<stamm>) *?\\k<m_suffix>)(?<suffix>((?<![A-zäöüß])|[^A-zäöüß]).*?)?$", RegexOptions.Compiled | RegexOptions.IgnoreCase),
        };
        /// <summary>
        /// Returns {masculine, feminine} for a title. A title without "/", a title starting with
        /// "Berufe ", or a title no pattern matches comes back unchanged in both slots.
        /// </summary>
        private static string[] TryParseGeschlecht(string Neutral)
        {
            string Maskulin = Neutral;
            string Feminin = Neutral;
            if (Neutral.Contains("/") && !Neutral.StartsWith("Berufe "))
            {
                var ParseTimer = DateTime.Now;
                Match m = null;
                int i = 0;
                // The first pattern that matches wins, so a pattern earlier in the array takes
                // precedence over the later ones.
                foreach (var re in ParseGeschlechtRegExs)
                {
                    m = re.Match(Neutral);
                    if (m.Success)
                    {
                        break;
                    }
                    m = null;
                    i++;
                }
                var dauer = Math.Round(Math.Floor((DateTime.Now - ParseTimer).TotalMilliseconds * 1000));
                if (m != null)
                {
                    var prefix = m.Groups["prefix"].Value;
                    var stamm = m.Groups["stamm"].Value;
                    var pm1 = m.Groups["a1"].Value;
                    var pm2 = "";
                    // The feminine adjective is only rebuilt when both adjective groups matched;
                    // otherwise the feminine form gets no adjective even if a1 matched.
                    if (m.Groups["a1"].Success && m.Groups["a2"].Success)
                    {
                        pm2 = m.Groups["pm"].Value + m.Groups["pw"].Value + (m.Groups["pm2"].Success ? " " + m.Groups["pm2"].Value + m.Groups["pw2"].Value : "") + m.Groups["pm_end"].Value;
                    }
                    var suffix = m.Groups["suffix"].Value;
                    // A suffix that still contains a slash is split recursively, and its masculine
                    // and feminine halves are appended to the matching result.
                    if (suffix.Contains("/"))
                    {
                        var sub = TryParseGeschlecht(m.Groups["suffix"].Value);
                        Maskulin = prefix + pm1 + m.Groups["m"].Value + sub[0];
                        // The feminine noun is built in one of four ways: an exact "frau" replaces
                        // "mann" in the masculine noun; "in" or "innen" is appended to it; a
                        // leading "-" joins the rest to the stem; anything else is used as
                        // matched. For example, "Maler/in" matches the first pattern with m
                        // "Maler" and w "in", giving {"Maler", "Malerin"}.
                        Feminin = prefix + pm2 + (m.Groups["w"].Value == "frau" ? m.Groups["m"].Value.Replace("mann", "frau") : (m.Groups["w"].Value == "in" || m.Groups["w"].Value == "innen") ? m.Groups["m"].Value + m.Groups["w"].Value : m.Groups["w"].Value.StartsWith("-") ? stamm + m.Groups["w"].Value.Substring(1) : m.Groups["w"].Value) + sub[1];
                    }
                    else
                    {
                        Maskulin = prefix + pm1 + m.Groups["m"].Value + suffix;
                        Feminin = prefix + pm2 + (m.Groups["w"].Value == "frau" ? m.Groups["m"].Value.Replace("mann", "frau") : (m.Groups["w"].Value == "in" || m.Groups["w"].Value == "innen") ? m.Groups["m"].Value + m.Groups["w"].Value : m.Groups["w"].Value.StartsWith("-") ? stamm + m.Groups["w"].Value.Substring(1) : m.Groups["w"].Value) + suffix;
                    }
                }
            }
            return new[] { Maskulin, Feminin };
        }

        /// <summary>
        /// Resolves the eight name variants for an ID. Table columns (indices per B_SY_Enum) are
        /// used where present and non-blank. Missing neutral names fall back to the XML
        /// bezeichnung, missing gendered names are derived by TryParseGeschlecht, and missing Art
        /// values become "".
        /// </summary>
        private static void GetBezeichnungen(Dictionary<string, string[]> b_sy_dict, string ID, string XMLBez, out string Kurz_Neutral, out string Kurz_Maskulin, out string Kurz_Feminin, out string Kurz_Art, out string Lang_Neutral, out string Lang_Maskulin, out string Lang_Feminin, out string Lang_Art)
        {
            Kurz_Neutral = b_sy_dict.ContainsKey(ID) ? b_sy_dict[ID][3] : XMLBez;
            // The title is parsed whenever either gendered column is unusable, but a non-blank
            // column still overrides the derived form; for example, a filled masculine column and
            // a blank feminine column give a table masculine form and a parsed feminine form.
            if (!b_sy_dict.ContainsKey(ID) || String.IsNullOrWhiteSpace(b_sy_dict[ID][4]) || String.IsNullOrWhiteSpace(b_sy_dict[ID][5]))
            {
                var Kurz_Ge_Mask = TryParseGeschlecht(Kurz_Neutral);
                Kurz_Maskulin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][4]) ? b_sy_dict[ID][4] : Kurz_Ge_Mask[0];
                Kurz_Feminin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][5]) ? b_sy_dict[ID][5] : Kurz_Ge_Mask[1];
            }
            else
            {
                Kurz_Maskulin = b_sy_dict[ID][4];
                Kurz_Feminin = b_sy_dict[ID][5];
            }
            // Entries absent from the table get an empty Art.
            Kurz_Art = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][10]) ? b_sy_dict[ID][10] : "";

            Lang_Neutral = b_sy_dict.ContainsKey(ID) ? b_sy_dict[ID][6] : XMLBez;
            if (!b_sy_dict.ContainsKey(ID) || String.IsNullOrWhiteSpace(b_sy_dict[ID][7]) || String.IsNullOrWhiteSpace(b_sy_dict[ID][8]))
            {
                // When the long neutral name equals the short one, the short results are reused
                // instead of parsing again. For an ID missing from the table with XML name
                // "Maler/in", both short and long give "Maler" and "Malerin".
                if (Lang_Neutral == Kurz_Neutral)
                {
                    Lang_Maskulin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][7]) ? b_sy_dict[ID][7] : Kurz_Maskulin;
                    Lang_Feminin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][8]) ? b_sy_dict[ID][8] : Kurz_Feminin;
                }
                else
                {
                    var Kurz_Ge_Mask = TryParseGeschlecht(Lang_Neutral);
                    Lang_Maskulin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][7]) ? b_sy_dict[ID][7] : Kurz_Ge_Mask[0];
                    Lang_Feminin = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][8]) ? b_sy_dict[ID][8] : Kurz_Ge_Mask[1];
                }
            }
            else
            {
                Lang_Maskulin = b_sy_dict[ID][7];
                Lang_Feminin = b_sy_dict[ID][8];
            }
            Lang_Art = b_sy_dict.ContainsKey(ID) && !String.IsNullOrWhiteSpace(b_sy_dict[ID][11]) ? b_sy_dict[ID][11] : "";
        }

        /// <summary>
        /// Maps each activity element to a SystematikTätigkeit bound to this view model. id,
        /// berufskundlicheGruppe and zustand must parse, or the whole build throws.
        /// </summary>
        private IEnumerable<SystematikTätigkeit> ParseSystematikTätigkeiten(XmlNodeList nodes, Dictionary<string, string[]> b_sy_dict)
        {
            // PLINQ without AsOrdered does not keep source order, so the array's order can differ
            // from the XML order.
            return nodes.OfType<XmlElement>().AsParallel().Select(node =>
            {
                string id = node.GetAttribute("id");
                var bez = node.GetAttribute("bezeichnung");
                GetBezeichnungen(b_sy_dict, id, bez, out string Kurz_Neutral, out string Kurz_Maskulin, out string Kurz_Feminin, out string Kurz_Art, out string Lang_Neutral, out string Lang_Maskulin, out string Lang_Feminin, out string Lang_Art);
                // A missing or unparsable gueltigVon or gueltigBis becomes an open (null) bound of
                // the validity period.
                return new SystematikTätigkeit(this)
                {
                    ID = int.Parse(id),
                    CodeNr = node.GetAttribute("codenr"),
                    KurzNeutral = Kurz_Neutral,
                    KurzMaskulin = Kurz_Maskulin,
                    KurzFeminin = Kurz_Feminin,
                    KurzArt = Kurz_Art,
                    LangNeutral = Lang_Neutral,
                    LangMaskulin = Lang_Maskulin,
                    LangFeminin = Lang_Feminin,
                    LangArt = Lang_Art,
                    Zustand = (SystematikPositionBase.SystematikZustand)Enum.Parse(typeof(SystematikPositionBase.SystematikZustand), node.GetAttribute("zustand")),
                    BerufskundlicheGruppe = int.Parse(node.GetAttribute("berufskundlicheGruppe")),
                    Gültig = new ZeitraumType(DateTime.TryParse(node.GetAttribute("gueltigVon"), out var gueltigVon) ? gueltigVon : null, DateTime.TryParse(node.GetAttribute("gueltigBis"), out var gueltigBis) ? gueltigBis : null)
                };


            }).ToArray();
        }

        /// <summary>
        /// Entry point for all three loaders. Each call adds its non-null argument to the stash,
        /// and once the list elements, activities and names are all known, it clears the stash and
        /// builds the tree while still holding the lock. Every call before that returns null.
        /// </summary>
        private IEnumerable<SystematikPosition> createSystematik(XmlNodeList nodes, XmlNodeList tätigkeiten, Dictionary<string, string[]> b_sy_dict)
        {
            using (SyncObj.EnterScope())
            {
                // Arguments fill in from the stash, so the call that brings the last missing part
                // sees all three parts.
                nodes = nodes ?? _SystematikXMLNodes;
                tätigkeiten = tätigkeiten ?? _Tätigkeiten;
                b_sy_dict = b_sy_dict ?? _b_sy_dict;

                // Only one stash field is stored per call, which is enough because each loader
                // passes exactly one argument.
                if (_Tätigkeiten == null && tätigkeiten != null) _Tätigkeiten = tätigkeiten;
                else if (_SystematikXMLNodes == null && nodes != null) _SystematikXMLNodes = nodes;
                else if (_b_sy_dict == null && b_sy_dict != null) _b_sy_dict = b_sy_dict;

                if (nodes != null && tätigkeiten != null && b_sy_dict != null)
                {
                    // Clearing the stash before building makes a later call start from empty again
                    // instead of rebuilding.
                    _SystematikXMLNodes = _Tätigkeiten = null;
                    _b_sy_dict = null;

                    var parsedTätigkeiten = ParseSystematikTätigkeiten(tätigkeiten, b_sy_dict);

                    // The root has the empty CodeNr, so every activity matches its prefix, and it
                    // holds the full parsed list that the lower positions filter from.
                    var root = new SystematikPosition(this)
                    {
                        ID = 0,
                        CodeNr = "",
                        KurzNeutral = "Alle Berufe",
                        KurzMaskulin = "Alle Berufe",
                        KurzFeminin = "Alle Berufe",
                        KurzArt = "",
                        LangNeutral = "Alle Berufe",
                        LangMaskulin = "Alle Berufe",
                        LangFeminin = "Alle Berufe",
                        LangArt = "Alle Berufe",
                        Tätigkeiten = parsedTätigkeiten
                    };

                    // The root comes first, followed by the flattened tree of top-level elements,
                    // with "Alle Berufe" and "" as their parent name and parent code.
                    return new[] { root }.Concat(createSystematik(nodes, parsedTätigkeiten, b_sy_dict, root.LangNeutral, root.CodeNr));
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Recursively turns one level of classification elements into a flat, pre-ordered list.
        /// Each position gets the activities whose CodeNr starts with its own CodeNr. A level where
        /// every element has children recurses; a level where none has children produces leaves; a
        /// mix throws. An empty list takes the first branch and returns nothing.
        /// </summary>
        private IEnumerable<SystematikPosition> createSystematik(XmlNodeList nodes, IEnumerable<SystematikTätigkeit> tätigkeiten, Dictionary<string, string[]> b_sy_dict, string ParentName, string ParentCodeNr)
        {
            var ret = new List<SystematikPosition>();
            if (!nodes.OfType<XmlElement>().Any(x => x.ChildNodes.Count == 0))
            {
                foreach (XmlElement node in nodes)
                {
                    string ID = node.GetAttribute("id");
                    var bez = node.GetAttribute("bezeichnung");
                    GetBezeichnungen(b_sy_dict, ID, bez, out string Kurz_Neutral, out string Kurz_Maskulin, out string Kurz_Feminin, out string Kurz_Art, out string Lang_Neutral, out string Lang_Maskulin, out string Lang_Feminin, out string Lang_Art);
                    string CodeNr = node.GetAttribute("codenr");

                    // Prefix matching means a position collects all activities of its whole
                    // subtree, not only of its direct leaves.
                    var subtätigkeiten = tätigkeiten.Where(x => x.CodeNr.StartsWith(CodeNr)).ToArray();

                    // The children are named relative to this node's long neutral name, which the
                    // leaf branch uses to shorten their labels.
                    var subpositionen = createSystematik(node.ChildNodes, subtätigkeiten, b_sy_dict, Lang_Neutral, CodeNr);

                    // No child position came back, so this node becomes a leaf position itself.
                    if (!subpositionen.Any())
                    {
                        ret.Add(new SystematikPosition(this)
                        {
                            ID = int.Parse(ID),
                            CodeNr = CodeNr,
                            ParentCodeNr = ParentCodeNr,
                            KurzNeutral = Kurz_Neutral,
                            KurzMaskulin = Kurz_Maskulin,
                            KurzFeminin = Kurz_Feminin,
                            KurzArt = Kurz_Art,
                            LangNeutral = Lang_Neutral,
                            LangMaskulin = Lang_Maskulin,
                            LangFeminin = Lang_Feminin,
                            LangArt = Lang_Art,
                            Tätigkeiten = subtätigkeiten
                        });
                    }
                    else if (subpositionen.Count() == 1 && subpositionen.Single().LangNeutral == Lang_Neutral)
                    {
                        // A single child with the same long name replaces its parent: it is
                        // re-linked to the grandparent, so no level repeats a name.
                        subpositionen.Single().ParentCodeNr = ParentCodeNr;
                        ret.Add(subpositionen.Single());
                    }
                    else
                    {
                        ret.Add(new SystematikPosition(this)
                        {
                            ID = int.Parse(ID),
                            CodeNr = CodeNr,
                            ParentCodeNr = ParentCodeNr,
                            KurzNeutral = Kurz_Neutral,
                            KurzMaskulin = Kurz_Maskulin,
                            KurzFeminin = Kurz_Feminin,
                            KurzArt = Kurz_Art,
                            LangNeutral = Lang_Neutral,
                            LangMaskulin = Lang_Maskulin,
                            LangFeminin = Lang_Feminin,
                            LangArt = Lang_Art,
                            Tätigkeiten = subtätigkeiten
                        });
                        // Descendants follow their parent directly, which keeps the list in
                        // pre-order.
                        ret.AddRange(subpositionen);
                    }
                }
            }
            else if (!nodes.OfType<XmlElement>().Any(x => x.ChildNodes.Count > 0))
            {
                // Leaf level: one position per element, with labels shortened relative to
                // ParentName.
                foreach (XmlElement node in nodes)
                {
                    string ID = node.GetAttribute("id");
                    var bez = node.GetAttribute("bezeichnung");
                    GetBezeichnungen(b_sy_dict, ID, bez, out string Kurz_Neutral, out string Kurz_Maskulin, out string Kurz_Feminin, out string Kurz_Art, out string Lang_Neutral, out string Lang_Maskulin, out string Lang_Feminin, out string Lang_Art);
                    string CodeNr = node.GetAttribute("codenr");

                    var position = new SystematikPosition(this)
                    {
                        ID = int.Parse(ID),
                        CodeNr = CodeNr,
                        ParentCodeNr = ParentCodeNr,
                        KurzNeutral = Kurz_Neutral,
                        KurzMaskulin = Kurz_Maskulin,
                        KurzFeminin = Kurz_Feminin,
                        KurzArt = Kurz_Art,
                        LangNeutral = Lang_Neutral,
                        LangMaskulin = Lang_Maskulin,
                        LangFeminin = Lang_Feminin,
                        LangArt = Lang_Art,
                        Tätigkeiten = tätigkeiten.Where(x => x.CodeNr.StartsWith(CodeNr)).ToArray()
                    };

                    // Only the sole leaf whose name equals its parent's keeps its full label; the
                    // level above then collapses it into the parent.
                    if (position.LangNeutral != ParentName || nodes.Count != 1)
                    {
                        // A child named with the parent as prefix keeps only the tail; for
                        // example, parent "A" and child "A - B" give "B".
                        if (position.LangNeutral.StartsWith(ParentName + " - "))
                        {
                            position.LangNeutral = position.LangNeutral.Substring(ParentName.Length + 3);
                        }
                        else if (ParentName.Contains(" - ") && position.LangNeutral.Contains(" - "))
                        {
                            var lastindex = ParentName.IndexOf(" - ");
                            // The cut keeps the child's length minus the parent's length plus the
                            // index of the parent's first " - ". For example, parent "Holz - Bau"
                            // (length 10, " - " at 4) and child "Stein und Holz - Bau" (length 20)
                            // cut at 14, giving "Stein und Holz".
                            position.LangNeutral = position.LangNeutral.Substring(0, position.LangNeutral.Length - ParentName.Length + lastindex);
                        }
                        else if (position.LangNeutral.Replace(" ", "").StartsWith(ParentName.Replace(" ", "") + "-") || position.LangNeutral.Replace("&", "und").StartsWith(ParentName + " - "))
                        {
                            int adress;
                            // Matches that ignore spaces, or that read "&" as "und", are cut after
                            // a " - " in the child. For example, parent "A und B" and child "A & B
                            // - C" cut at index 5 plus 3, giving "C".
                            if (ParentName.IndexOf(" - ") >= 0)
                            {
                                var str = position.LangNeutral;
                                var lastindex = ParentName.IndexOf(" - ");
                                var laststr = str.IndexOf(" - ");
                                // Steps through each further " - " in the parent and searches the
                                // child for " - " from the parent's position, so the cut falls
                                // after the child's separator that lines up with the parent's last
                                // one.
                                while (ParentName.IndexOf(" - ", lastindex + 1) >= 0)
                                {
                                    lastindex = ParentName.IndexOf(" - ", lastindex + 1);
                                    laststr = str.IndexOf(" - ", lastindex + 1);
                                }
                                adress = laststr;
                            }
                            else
                            {
                                adress = position.LangNeutral.IndexOf(" - ");
                            }
                            position.LangNeutral = position.LangNeutral.Substring(adress + 3);
                        }
                        else
                        {
                            // Any other naming pattern stops the whole build, and the exception
                            // leaves createSystematik for whichever loader was completing it.
                            throw new NotImplementedException("Unbekannte Art der Ausprägung");
                        }
                    }
                    ret.Add(position);
                }
            }
            else
            {
                // Reached only when some elements on one level have children and others do not.
                throw new NotImplementedException("Unbekannte Struktur in der Systematik");
            }
            return ret;
        }

        #endregion

        /// <summary>
        /// Column positions of a split name-table line, as read by GetBezeichnungen (3 to 8, 10 and
        /// 11); the six name columns also serve as the display modes in Bezeichnungsmodi.
        /// </summary>
        public enum B_SY_Enum
        {
            ID,
            codenr,
            obercodenr,
            kurz_neutral,
            kurz_maskulin,
            kurz_feminin,
            lang_neutral,
            lang_maskulin,
            lang_feminin,
            obergruppe_id,
            kurz_art,
            lang_art,
            entry_art
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
