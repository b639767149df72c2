using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Media;
using Priletra.Types;
using Priletra.life.Navigation;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public class BerichtSozialanalyseModule : Berichtsmodul , ISupportsTags, ISupportsTagsList
    {
        public override string ModulBezeichnung { get; set; } = "Sozialanalyse";
        public override string ModulBezeichnungIntern { get; set; } = "Sozialanalyse";

        public bool IsStandartEintraegeSichtbar { get; set; } = true;

        public long? AnalyseID { get; set; }

        private bool _Globalfilter;
        private string _Globalfiltername = "Verwendete Sozialanalyse";
        /// <summary>
        /// GetData uses id 1 for the markings query on answers and id 2 for the area text filters.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {
            new(1) { Bezeichnung = "Indikatoren Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },
            new(2) { Bezeichnung = "Bereich", Filtertype = typeof(BerichtsmodulTextfilter), Singelton = false},
            new(3) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },
        };

        /// <summary>
        /// The collection is assigned through the property setter, so its CollectionChanged handler
        /// is attached from the start.
        /// </summary>
        public BerichtSozialanalyseModule(BerichtsmodulGruppe gruppe) : base(gruppe) => _EntryCategories = new();

        public GlobalModulMarkierungsFilter GlobalfilterObject { get; set; }

        /// <summary>
        /// Setting the flag notifies both the module and its report.
        /// </summary>
        public bool Globalfilter 
        {
            get => _Globalfilter;
            set 
            {
                _Globalfilter = value;
                Changed();
                Gruppe.Report.Changed(nameof(Globalfilter));
            } 
        }
        /// <summary>
        /// Notifies the report under the name Globalfilter, not under Globalfiltername.
        /// </summary>
        public string Globalfiltername 
        {
            get => _Globalfiltername;
            set
            {
                _Globalfiltername = value;
                Gruppe.Report.Changed(nameof(Globalfilter));
            }
        }

        /// <summary>
        /// Tags available for selection come from the report, and this property cannot be set.
        /// TagLinks hands out the module's own collection, so callers change the tags by editing
        /// that collection.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags { get => Report.AvailableTags; set => throw new NotSupportedException(); }
        public Action UpdateTagsAction { get; set; }
        public IList<EntryBaseCategoryLinks> TagLinks { get => _EntryCategories; set => throw new NotSupportedException(); }
        /// <summary>
        /// With no tags, returns one white entry of width 10, so the display always has something
        /// to draw.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategoriesWithEmpty {
            get
            {
                var list = SmallCategories;
                if (list.Any())
                    return list.ToArray();

                return [new CategoryDisplayViewModel() { Color = "#FFFFFF", Width = 10 }];                    }
        }
        public double MaxWidth { get; }
        public LinearGradientBrush DisplayGradient { get; set; }
        /// <summary>
        /// Takes at most the first five Categories and gives each the same width by count: 1 tag
        /// gets 10, 2 get 8, 3 get 6, 4 get 5, and 5 get 4. Three tags therefore each get width 6.
        /// Categories builds fresh objects on every read, so these widths do not carry over to
        /// other reads.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategories
        {
            get
            {
                var list = Categories.Take(5).ToArray();
                var width = list.Length switch
                {
                    1 => 10.0,
                    2 => 8.0,
                    3 => 6.0,
                    4 => 5.0,
                    _ => 4.0
                };
                foreach (var c in list)
                    c.Width = width;

                return list;
            }
        }

        /// <summary>
        /// Raises change notifications for every property derived from the tag links.
        /// </summary>
        private void CategoriesChanged()
        {
            Changed(nameof(AvailableTags));
            Changed(nameof(SmallCategoriesWithEmpty));
            Changed(nameof(SmallCategories));
            Changed(nameof(Categories));
        }
        /// <summary>
        /// Matches each link to an available tag by id and drops links with no match. The order
        /// follows TagLinks, and duplicate links give duplicate entries.
        /// </summary>
        public IEnumerable<CategoryDisplayViewModel> Categories
            => TagLinks
                .Select(x => AvailableTags
                    .FirstOrDefault(y => y.ID == x.CategoryID))
                .Where(x => x != null)
                .Select(x => new CategoryDisplayViewModel() { ID = x.ID, Bezeichnung = x.Bezeichnung, Color = x.Color })
                .ToArray();

        /// <summary>
        /// Both accessors are synchronized. The setter attaches a CollectionChanged handler to the
        /// new collection, so any add, remove or clear calls CategoriesChanged.
        /// </summary>
        private ObservableCollection<EntryBaseCategoryLinks> _EntryCategories
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get => field;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                if (field != null)
                    field.CollectionChanged -= (_, __) => CategoriesChanged();

                field = value;

                if (field != null)
                    field.CollectionChanged += (_, __) => CategoriesChanged();
            }
        }

        public bool IsInterneEintraegeSichtbar { get; set; }
        public bool IsPrivateEintraegeSichtbar { get; set; }

        protected override string SerializePropertys()
        {
            var Result = (!AnalyseID.HasValue ? "" : AnalyseID.ToString()) + "\u001F";
            if (_EntryCategories.Any())
            {
                if (Gruppe.Report.Profil is not null && Gruppe.Report.Profil.MandantID is null)
                {
                    var db = Gruppe.Report.db;
                    var catids = _EntryCategories
                        .Select(c => c.CategoryID)
                        .ToList();
                    foreach (var t in db.EntryCategories
                        .Where(c => catids.Contains(c.ID))
                        .Select(c => c.Bezeichnung.ToLower().Trim())
                        .ToArray())
                        Result += t + "\u001A";
                    // Drops the trailing separator. If no names were found, nothing is appended
                    // and nothing is removed.
                    if (Result.EndsWith('\u001A'))
                        Result = Result[..^1];
                }
                else
                {
                    foreach (var c in _EntryCategories)
                        Result += c.CategoryID + ",";
                    // Removes the trailing comma; the list is known to be non-empty here.
                    Result = Result[..^1];
                }
            }
            return Result + "\u001F" + 
                (IsStandartEintraegeSichtbar ? "1" : "0") +
                (IsInterneEintraegeSichtbar ? "1" : "0") +
                (IsPrivateEintraegeSichtbar ? "1" : "0") +
                (Globalfilter ? "1" + Globalfiltername + "\u001F" : "0");
        }

        /// <summary>
        /// Reads what SerializePropertys writes: analysis id, the tags (ids, or names for a profile of all clients),
        /// the three visibility flags and the shared-filter flag with its name.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            // Part 0 holds the id, part 1 the tags, part 2 the flags plus an optional name. The
            // input needs at least three parts, and part 2 needs at least three characters.
            var teile = modul.Split('\u001F');
            // An empty or non-numeric id becomes null, which makes GetData use the newest
            // analysis.
            AnalyseID = long.TryParse(teile[0], out var id) ? id : null;
            // Clearing and adding go through the collection, so each step raises
            // CategoriesChanged.
            _EntryCategories.Clear();
            if (teile[1].Length > 0)
            {
                if (teile[1].Contains('\u001A') || !teile[1].Split(',').All(t => int.TryParse(t, out _)))
                {
                    var namen = teile[1].Split('\u001A');
                    foreach (var c in Gruppe.Report.db.EntryCategories.Where(c => namen.Contains(c.Bezeichnung.ToLower().Trim())).Select(c => c.ID).ToArray())
                        _EntryCategories.Add(new EntryBaseCategoryLinks() { CategoryID = c });
                }
                else
                    foreach (var c in teile[1].Split(','))
                        _EntryCategories.Add(new EntryBaseCategoryLinks() { CategoryID = int.Parse(c) });
            }
            IsStandartEintraegeSichtbar = teile[2][0] == '1';
            IsInterneEintraegeSichtbar = teile[2][1] == '1';
            IsPrivateEintraegeSichtbar = teile[2][2] == '1';
            // A flag part of only three characters leaves the shared filter off. The backing
            // fields are set directly, so no change notifications are raised.
            _Globalfilter = teile[2].Length > 3 && teile[2][3] == '1';
            if (_Globalfilter) _Globalfiltername = teile[2][4..];
        }

        public override Type GetDataType => typeof(DataClassBereich);

        /// <summary>
        /// The chosen social analysis of the report's participation (without a choice its newest) as one row per area,
        /// in the template's order, each with the answered indicators whose visibility kind is switched on and that
        /// carry every tag of the section (its own or the shared ones) and of the markings filter; with a Bereich
        /// filter only the areas whose name holds one of its texts.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            var tvId = Report.TvID;
            var analyseId = AnalyseID;
            var analysen = db.SozialanalyseTnProfile.Where(a => a.TechDaten.Geloescht == false && a.TeilnahmeverlaufID == tvId);
            // Uses the chosen id, or else the analysis with the highest ID. If none is found, the
            // method returns an empty array.
            var analyse = (analyseId != null ? analysen.Where(a => a.ID == analyseId) : analysen.OrderByDescending(a => a.ID))
                .Select(a => new { a.ID, a.Bezeichnung }).FirstOrDefault();
            if (analyse == null)
                return Array.Empty<DataClassBereich>();

            bool standard = IsStandartEintraegeSichtbar, intern = IsInterneEintraegeSichtbar, privat = IsPrivateEintraegeSichtbar;
            // Only answers that are non-null and non-empty count. Standard covers a null or
            // Standard visibility on a non-internal indicator. Intern covers explicit Intern, or a
            // null or Standard visibility on an internal indicator. Privat covers explicit Privat
            // only. For example, a null-visibility answer on an internal indicator appears only
            // when the intern flag is on.
            var antworten = db.SozialanalyseTnProfileAntworten.Where(a => a.TechDaten.Geloescht == false && a.ProfilID == analyse.ID && a.Antwort != null && a.Antwort != ""
                && ((standard && (a.Sichtbarkeit2 == null || a.Sichtbarkeit2 == (int)Sichtbarkeit.Standard) && !a.Indikator.Intern)
                    || (intern && (a.Sichtbarkeit2 == (int)Sichtbarkeit.Intern || ((a.Sichtbarkeit2 == null || a.Sichtbarkeit2 == (int)Sichtbarkeit.Standard) && a.Indikator.Intern)))
                    || (privat && a.Sichtbarkeit2 == (int)Sichtbarkeit.Privat)));
            // Uses the shared filter's links only when the flag is on and the object is set.
            // Distinct avoids repeating conditions, and each tag adds its own Where. No tags means
            // no restriction.
            var tags = (Globalfilter && GlobalfilterObject != null ? GlobalfilterObject.TagLinks : TagLinks).Select(l => l.CategoryID).Distinct().ToArray();
            foreach (var tag in tags)
                antworten = antworten.Where(a => a.Categories.Any(c => c.CategoryID == tag));
            antworten = GetMarkierungenQuery(antworten, 1);

            // Blank texts are ignored, and the rest are trimmed and lowercased for matching.
            var bereiche = Filter.OfType<BerichtsmodulTextfilter>().Where(f => f.FilterID == 2).Select(f => f.GetText()).Where(t => !string.IsNullOrWhiteSpace(t)).Select(t => t.Trim().ToLower()).ToArray();
            // ToArray loads the rows first, so the lowercase Contains runs in memory. A null area
            // name counts as empty. The filter "wohn" matches "Wohnen".
            var zeilen = antworten
                .Select(a => new { BereichID = a.Indikator.BereichID, Bereich = a.Indikator.Bereich.Bezeichnung, BereichReihenfolge = a.Indikator.Bereich.Reihenfolge, Indikator = a.Indikator.Bezeichnung, a.Indikator.Reihenfolge, a.Antwort })
                .ToArray()
                .Where(z => !bereiche.Any() || bereiche.Any(b => (z.Bereich ?? "").ToLower().Contains(b)));

            // Groups by area id, name and order, then sorts by order and then by id. Areas left
            // with no answers produce no row.
            return zeilen.GroupBy(z => new { z.BereichID, z.Bereich, z.BereichReihenfolge })
                .OrderBy(g => g.Key.BereichReihenfolge).ThenBy(g => g.Key.BereichID)
                .Select(g => new DataClassBereich
                {
                    Profil = analyse.Bezeichnung,
                    Bezeichnung = g.Key.Bereich,
                    Indikatoren = g.OrderBy(z => z.Reihenfolge).Select(z => new DataClassIndikator { Bezeichnung = z.Indikator, Antwort = z.Antwort }).ToArray()
                }).ToArray();
        }

        public class DataClassIndikator
        {
            public string Bezeichnung { get; set; }
            public string Antwort { get; set; }
            public bool Show_Markierungen { get; set; }
        }

        /// <summary>
        /// One area of the analysis: the analysis name, the area name and its indicators in
        /// template order.
        /// </summary>
        public class DataClassBereich
        {
            public string Profil { get; set; }
            public string Bezeichnung { get; set; }
            public IEnumerable<DataClassIndikator> Indikatoren { get; set; }
        }
    }
}
