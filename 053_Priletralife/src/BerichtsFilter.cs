/*
 * Defines the per-module filter kinds of a report: date range, free text, named variable, tag
 * display, marking, and numeric, text and enum choice lists, all derived from Berichtsmodulfilter.
 * All but the display filter can keep their own value or, when Gemeinsammerfilter is set, read it
 * from a shared GlobalModulFilter. GetGlobalFilter creates that shared filter, and
 * GlobalFilterType names its type. Persistence is a flat string. Serialize writes the subclass's
 * fields first and appends base.Serialize(), and each DeSerializePropertys override strips that
 * same prefix from the ref string before handing the remainder to the base, so both sides must
 * keep one field order and separator scheme. Choice filters in one module that share a FilterID
 * hide each other's selections and tell each other to refresh when one changes.
 */
using Raldero.Infrastructure;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Date-range filter that the constructor makes shared by default under the name
    /// "Berichtszeitraum"; its shared counterpart also receives the report.
    /// </summary>
    public class BerichtsmodulZeitraumfilter : Berichtsmodulfilter
    {
        public override GlobalModulFilter GetGlobalFilter()
        {
            return new GlobalModulZeitraumFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
                Bericht = Bericht
            };
        }

        public override bool IsSmallFilter { get; set; }
        public override System.Type GlobalFilterType { get; set; } = typeof(GlobalModulZeitraumFilter);

        public override string Bezeichnung { get; set; } = "Zeitraum";
        public Priletra.life.data.ValueTypeClasses.ZeitraumType Zeitraum { get; set; } = new Priletra.life.data.ValueTypeClasses.ZeitraumType();

        public BerichtsmodulZeitraumfilter(BerichtObject bericht) : base(bericht)
        {
            GemeinsammerfilterBez = "Berichtszeitraum";
            Gemeinsammerfilter = true;
        }

        public bool PrevReport { get; set; }
        public bool ToReport { get; set; }

        /// <summary>
        /// Takes the shared or own range, optionally replaces Von with the previous report's date
        /// (PrevReport) and Bis with this report's date (ToReport), then returns a new range
        /// normalised to whole days. Von is cut to midnight. Bis becomes midnight of the following
        /// day so the end day is included, and a missing Bis defaults to tomorrow's midnight.
        /// Example: a Bis at 09:00 on some day becomes 00:00 of the next day, and a Von at 14:30
        /// becomes 00:00 of the same day.
        /// </summary>
        public Priletra.life.data.ValueTypeClasses.ZeitraumType GetFilterZeitraum()
        {
            Priletra.life.data.ValueTypeClasses.ZeitraumType ret;
            if (Gemeinsammerfilter)
            {
                ret = ((GlobalModulZeitraumFilter)GlobalFilter).GetFilterZeitraum();
            }
            else ret = Zeitraum;
            if (PrevReport) ret.Von = Bericht.VorberichtDatum;
            if (ToReport) ret.Bis = Bericht.Bericht.Datum;
            // A null Von stays null, so no lower bound is set, while a null Bis is always
            // replaced.
            return new Priletra.life.data.ValueTypeClasses.ZeitraumType() { Von = ret.Von.HasValue ? ret.Von.Value.Date : null, Bis = ret.Bis.HasValue ? ret.Bis.Value.Date.AddDays(1) : DateTime.Now.Date.AddDays(1) };
        }

        /// <summary>
        /// Writes exactly 18 characters before the base part: two flag digits, then Von and Bis as
        /// yyyyMMdd, each written as eight zeros when missing. Example: PrevReport on, ToReport
        /// off, no Von and a set Bis give "10", "00000000", then Bis's eight digits. Only the own
        /// Zeitraum is written, not the shared range.
        /// </summary>
        public override string Serialize()
        {
            return (PrevReport ? "1" : "0") + (ToReport ? "1" : "0")
                + (!Zeitraum.Von.HasValue ? "00000000" : Zeitraum.Von.Value.ToString("yyyyMMdd"))
                + (!Zeitraum.Bis.HasValue ? "00000000" : Zeitraum.Bis.Value.ToString("yyyyMMdd"))
                + base.Serialize();
        }

        /// <summary>
        /// Reads the same fixed layout by position. The input needs at least 18 characters, and
        /// ParseExact throws on any date field that is neither a valid yyyyMMdd value nor the
        /// eight-zero marker.
        /// </summary>
        public override void DeSerializePropertys(ref string filter)
        {
            PrevReport = filter[0] == '1';
            ToReport = filter[1] == '1';
            var von = filter.Substring(2, 8);
            var bis = filter.Substring(10, 8);
            Zeitraum.Von = von == "00000000" ? (DateTime?)null : DateTime.ParseExact(von, "yyyyMMdd", null);
            Zeitraum.Bis = bis == "00000000" ? (DateTime?)null : DateTime.ParseExact(bis, "yyyyMMdd", null);

            // Drops the 18 consumed characters so the base reads only its own part.
            filter = filter.Substring(18);
            base.DeSerializePropertys(ref filter);
        }
    }

    /// <summary>
    /// Free-text filter; GetText returns the shared filter's Text when Gemeinsammerfilter is set,
    /// otherwise its own.
    /// </summary>
    public class BerichtsmodulTextfilter : Berichtsmodulfilter
    {
        public override GlobalModulFilter GetGlobalFilter()
        {
            return new GlobalModulTextFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
            };
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(GlobalModulTextFilter);

        public override string Bezeichnung { get; set; } = "Textfilter";

        public BerichtsmodulTextfilter(BerichtObject bericht) : base(bericht)
        {
        }

        public string Text { get; set; }

        public string GetText()
        {
            if (Gemeinsammerfilter)
            {
                return ((GlobalModulTextFilter)GlobalFilter).Text;
            }
            return Text;
        }

        public override string Serialize()
        {
            return (Text == null ? '\u001F'.ToString() : Text + "\u001F")
                + base.Serialize();
        }

        public override void DeSerializePropertys(ref string filter)
        {
            var pos = filter.IndexOf('\u001F');
            Text = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);

            base.DeSerializePropertys(ref filter);
        }
    }

    /// <summary>
    /// Named-variable filter. VarName names the variable and VarWert holds its value, unless the
    /// shared text filter supplies the value through GetWert.
    /// </summary>
    public class BerichtsmodulVariablefilter : Berichtsmodulfilter
    {
        /// <summary>
        /// When no shared name is set, the variable name is stored into GemeinsammerfilterBez; the
        /// assignment persists on this filter, not just in the returned object.
        /// </summary>
        public override GlobalModulFilter GetGlobalFilter()
        {
            if (string.IsNullOrWhiteSpace(GemeinsammerfilterBez))
            {
                GemeinsammerfilterBez = VarName;
            }

            return new GlobalModulTextFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
            };
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(GlobalModulTextFilter);

        public override string Bezeichnung { get; set; } = "Variabelfilter";

        public BerichtsmodulVariablefilter(BerichtObject bericht) : base(bericht)
        {
        }

        public string VarName { get; set; }

        public string VarWert { get; set; }

        public string GetWert()
        {
            if (Gemeinsammerfilter)
            {
                return ((GlobalModulTextFilter)GlobalFilter).Text;
            }
            return VarWert;
        }

        public override string Serialize()
        {
            return (VarName == null ? '\u001F'.ToString() : VarName + "\u001F")
                + (VarWert == null ? '\u001F'.ToString() : VarWert + "\u001F")
                + base.Serialize();
        }

        public override void DeSerializePropertys(ref string filter)
        {
            var pos = filter.IndexOf('\u001F');
            VarName = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);

            pos = filter.IndexOf('\u001F');
            VarWert = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);

            base.DeSerializePropertys(ref filter);
        }
    }

    /// <summary>
    /// Decides from tags whether the report is shown. It is never shared: the constructor clears
    /// Gemeinsammerfilter and GetGlobalFilter returns null.
    /// </summary>
    public class BerichtsmodulAnzeigefilter : Berichtsmodulfilter
    {
        public override GlobalModulFilter GetGlobalFilter()
        {
            return null;
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(GlobalModulFilter);

        public override string Bezeichnung { get; set; } = "Anzeigefilter";
        /// <summary>
        /// When false, Visible inverts its result.
        /// </summary>
        public bool Contains { get; set; } = true;

        public BerichtsmodulAnzeigefilter(BerichtObject bericht) : base(bericht)
        {
            Gemeinsammerfilter = false;
        }

        public string Tags { get; set; }

        /// <summary>
        /// True requires every listed tag to be present; false accepts any single match.
        /// </summary>
        public bool All { get; set; }

        /// <summary>
        /// Splits both the report's tags and Tags on commas, then trims and lower-cases each entry
        /// before testing. Example: report tags "b, c" and Tags "A,b" give true with All false
        /// because "b" matches, and false with All true because "a" is missing; Contains false
        /// flips either result. An empty Tags becomes one empty entry, which matches only when the
        /// report's list also yields an empty entry, as a null report Tags does.
        /// </summary>
        public bool Visible()
        {
            var tags = (Bericht.Bericht.Tags ?? "").Split(',').Select(t => t.Trim().ToLower());
            var showtags = (Tags ?? "").Split(',').Select(t => t.Trim().ToLower());
            var ret = false;
            if (All)
            {
                ret = true;
                foreach (var t in showtags)
                {
                    if (!tags.Contains(t))
                    {
                        ret = false;
                        break;
                    }
                }
            }
            else
            {
                ret = false;
                foreach (var t in showtags)
                {
                    if (tags.Contains(t))
                    {
                        ret = true;
                        break;
                    }
                }
            }
            if (!Contains)
            {
                return !ret;
            }
            return ret;
        }

        public override string Serialize()
        {
            return (Tags ?? "")
                + '\u001A' + (Contains ? "1" : "0") + (All ? "1" : "0") + "\u001F"
                + base.Serialize();
        }

        public override void DeSerializePropertys(ref string filter)
        {
            var pos = filter.IndexOf('\u001F');
            Tags = filter.Substring(0, pos);

            var pos2 = Tags.IndexOf('\u001A');
            if (pos2 >= 0)
            {
                Contains = Tags[pos2 + 1] == '1';
                All = Tags[pos2 + 2] == '1';

                Tags = Tags.Substring(0, pos2);
            }
            else
            {
                Contains = true;
                All = false;
            }

            filter = filter.Substring(pos + 1);

            base.DeSerializePropertys(ref filter);
        }
    }

    /// <summary>
    /// Filter on markings. The own selection is the _EntryCategories link collection, the shared
    /// one lives in GlobalModulMarkierungsFilter, and the display properties turn links into
    /// CategoryDisplayViewModel items looked up in the module report's AvailableTags.
    /// </summary>
    public class BerichtsmodulMarkierungsfilter : Berichtsmodulfilter, ISupportsTags, ISupportsTagsList
    {
        private readonly Berichtsmodul modul;
        private ObservableCollection<Priletra.life.data.EntityClasses.EntryBaseCategoryLinks> __EntryCategories;

        /// <summary>
        /// Gives the shared filter the same AvailableTags array this filter reads from the module's
        /// report.
        /// </summary>
        public override GlobalModulFilter GetGlobalFilter()
        {
            return new GlobalModulMarkierungsFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
                _AvailableTags = AvailableTags
            };
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(Priletra.life.GlobalModulMarkierungsFilter);
        public override string Bezeichnung { get; set; } = "Markierung";

        /// <summary>
        /// Only this constructor stores the module, and AvailableTags, and through it Categories,
        /// read via modul.Report.
        /// </summary>
        public BerichtsmodulMarkierungsfilter(BerichtObject bericht, Berichtsmodul modul) : base(bericht)
        {
            _EntryCategories = new ObservableCollection<EntryBaseCategoryLinks>();
            this.modul = modul;
        }

        public BerichtsmodulMarkierungsfilter(BerichtObject bericht) : base(bericht)
        {
            _EntryCategories = new ObservableCollection<EntryBaseCategoryLinks>();
        }

        /// <summary>
        /// Getter and setter are Synchronized, so they lock on this instance.
        /// </summary>
        private ObservableCollection<Priletra.life.data.EntityClasses.EntryBaseCategoryLinks> _EntryCategories
        {
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            get
            {
                return __EntryCategories;
            }

            // Assigning a collection subscribes to its CollectionChanged, so additions and
            // removals raise the notifications in CategoriesChanged. Both constructors assign
            // through this property, so their initial empty collection is hooked too.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            set
            {
                if (__EntryCategories != null)
                    __EntryCategories.CollectionChanged -= (_, __) => CategoriesChanged();

                __EntryCategories = value;
                if (__EntryCategories != null)
                    __EntryCategories.CollectionChanged += (_, __) => CategoriesChanged();
            }
        }

        /// <summary>
        /// Assigning throws, because tags come only from the module's report.
        /// </summary>
        public CategoryDisplayViewModel[] AvailableTags
        {
            get => modul.Report.AvailableTags;
            set => throw new NotSupportedException();
        }

        public System.Action UpdateTagsAction { get; set; }

        /// <summary>
        /// The IDs of the chosen markings.
        /// </summary>
        public int[] MarkierungsIDs => TagLinks.Select(l => l.CategoryID).ToArray();

        /// <summary>
        /// A shared filter yields the global filter's links, or an empty array while no global
        /// filter is attached; otherwise the own collection is returned. Assigning throws.
        /// </summary>
        public IList<EntryBaseCategoryLinks> TagLinks
        {
            get
            {
                if (Gemeinsammerfilter)
                {
                    if (GlobalFilter == null) return Array.Empty<EntryBaseCategoryLinks>();
                    return ((GlobalModulMarkierungsFilter)GlobalFilter).TagLinks;
                }
                else return _EntryCategories;
            }
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Never empty: with no categories, it returns one white placeholder of width 10, so
        /// callers always get at least one entry.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategoriesWithEmpty
        {
            get
            {
                var cats = SmallCategories;
                if (cats.Any()) return cats.ToArray();
                return new CategoryDisplayViewModel[] { new CategoryDisplayViewModel() { Color = "#FFFFFF", Width = 10 } };
            }
        }

        /// <summary>
        /// Takes at most five categories and gives them a common width by count (1→10, 2→8, 3→6,
        /// 4→5, 5→4), for total widths of 10, 16, 18, 20 and 20. The items are fresh copies from
        /// Categories, so setting Width does not touch AvailableTags.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategories
        {
            get
            {
                var cats = Categories.Take(5).ToArray();

                double w;
                switch (cats.Length)
                {
                    case 1:
                        w = 10;
                        break;
                    case 2:
                        w = 8;
                        break;
                    case 3:
                        w = 6;
                        break;
                    case 4:
                        w = 5;
                        break;
                    default:
                        w = 4;
                        break;
                }
                foreach (var c in cats) c.Width = w;
                return cats;
            }
        }

        /// <summary>
        /// Raises change notifications for all four computed views, since each is derived from the
        /// links.
        /// </summary>
        private void CategoriesChanged()
        {
            Changed("AvailableTags");
            Changed("SmallCategoriesWithEmpty");
            Changed("SmallCategories");
            Changed("Categories");
        }

        /// <summary>
        /// Maps each link's CategoryID to the matching AvailableTags entry, drops links without a
        /// match, and copies ID, Bezeichnung and Color into new view models, building a new array
        /// on every read. Example: links to 3 and 9, where only 3 is available, give one item.
        /// </summary>
        public IEnumerable<CategoryDisplayViewModel> Categories
        {
            get
            {
                return TagLinks.Select(x => AvailableTags.FirstOrDefault(y => y.ID == x.CategoryID))
                            .Where(x => x != null)
                            .Select(x => new CategoryDisplayViewModel() {  ID = x.ID, Bezeichnung = x.Bezeichnung, Color = x.Color })
                            .ToArray();
            }
        }

        public double MaxWidth { get; }

        public override string Serialize()
        {
            var tags = "";
            if (_EntryCategories.Any())
            {
                if (Bericht.Profil != null && !Bericht.Profil.MandantID.HasValue)
                {
                    var db = Bericht.db;
                    var catids = _EntryCategories.Select(c => c.CategoryID).ToList();
                    foreach (var t in db.EntryCategories.Where(c => catids.Contains(c.ID)).Select(c => c.Bezeichnung.ToLower().Trim()).ToList())
                        tags += t + "\u001A";
                }
                else
                {
                    foreach (var t in _EntryCategories)
                        tags += t.CategoryID + ",";
                }

                // Removes the single trailing separator left by either loop.
                if (tags.Length > 0)
                    tags = tags.Substring(0, tags.Length - 1);
            }
            return tags + "\u001F"
                + base.Serialize();
        }
    }

    /// <summary>
    /// Numeric choice filter over AuswahlList pairs of ID and label; filters in the same module
    /// with the same FilterID may not pick the same ID.
    /// </summary>
    public class BerichtsmodulAuswahlFilter : Berichtsmodulfilter
    {
        private readonly Berichtsmodul modul;
        private readonly bool Auswahlupdate;

        public override GlobalModulFilter GetGlobalFilter()
        {
            return new GlobalModulAuswahlFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
                AuswahlListe = AuswahlList
            };
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(Priletra.life.GlobalModulAuswahlFilter);
        public override string Bezeichnung { get; set; } = "Auswahl-Filter";

        public BerichtsmodulAuswahlFilter(BerichtObject bericht, Berichtsmodul modul) : base(bericht)
        {
            this.modul = modul;
        }

        public BerichtsmodulAuswahlFilter(BerichtObject bericht) : base(bericht)
        {
            this.modul = null;
        }

        public IEnumerable<WritableTuple<int, string>> AuswahlList { get; set; }

        /// <summary>
        /// Removes IDs already held in _Selected by another filter of the module with the same
        /// FilterID; a sibling that has not picked yet excludes nothing. Example: list 1, 2, 3 with
        /// a sibling on 2 yields 1 and 3. Without a module nothing is removed, and each read
        /// returns a new list.
        /// </summary>
        public virtual IEnumerable<WritableTuple<int, string>> AuswahlListe
        {
            get
            {
                return AuswahlList.Where(a => !(modul?.Filter.Where(f => f != this && f.FilterID == FilterID && ((BerichtsmodulAuswahlFilter)f)._Selected == a.Item1).Any() ?? false)).ToList();
            }
        }

        protected int? _Selected;
        /// <summary>
        /// A shared filter returns the global Selection, or 0 while no global filter is attached.
        /// </summary>
        public int Selected
        {
            get
            {
                if (Gemeinsammerfilter)
                {
                    if (GlobalFilter == null) return 0;
                    return ((GlobalModulAuswahlFilter)GlobalFilter).Selection;
                }

                // The first read picks the first available ID, or 0 for an empty list. It then
                // asks the other choice filters to refresh AuswahlListe, because this pick removes
                // the ID from their lists.
                if (!_Selected.HasValue)
                {
                    _Selected = AuswahlListe.Select(a => a.Item1).FirstOrDefault();
                    if (!Auswahlupdate && modul != null)
                    {
                        foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulAuswahlFilter) l.Changed("AuswahlListe");
                    }
                }
                return _Selected.Value;
            }
            set
            {
                // Setting notifies the other choice filters in the same way, unless there is no
                // module.
                _Selected = value;
                if (!Auswahlupdate && modul != null)
                {
                    foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulAuswahlFilter) l.Changed("AuswahlListe");
                }
            }
        }

        /// <summary>
        /// On deletion, asks every other choice filter of the module to re-read AuswahlListe.
        /// </summary>
        public override void DeleteFilter()
        {
            if (modul != null)
            {
                foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulAuswahlFilter) l.Changed("AuswahlListe");
            }
        }

        public override string Serialize()
        {
            return Selected.ToString() + "\u001F" + base.Serialize();
        }

        public override void DeSerializePropertys(ref string filter)
        {
            var pos = filter.IndexOf('\u001F');
            Selected = Int32.Parse(filter.Substring(0, pos));
            filter = filter.Substring(pos + 1);
            base.DeSerializePropertys(ref filter);
            // After the base part is read, a shared global filter that still has no list receives
            // this filter's AuswahlList.
            if (Gemeinsammerfilter && GlobalFilter != null && ((GlobalModulAuswahlFilter)GlobalFilter).AuswahlListe == null) ((GlobalModulAuswahlFilter)GlobalFilter).AuswahlListe = AuswahlList;
        }
    }

    /// <summary>
    /// Same scheme as the numeric choice filter, except that the choices are strings and the
    /// selection is the string itself.
    /// </summary>
    public class BerichtsmodulTextAuswahlFilter : Berichtsmodulfilter
    {
        private readonly Berichtsmodul modul;
        private readonly bool Auswahlupdate;

        public override GlobalModulFilter GetGlobalFilter()
        {
            return new GlobalModulTextAuswahlFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
                AuswahlListe = AuswahlList
            };
        }

        public override System.Type GlobalFilterType { get; set; } = typeof(Priletra.life.GlobalModulTextAuswahlFilter);
        public override string Bezeichnung { get; set; } = "Auswahl-Filter";

        public BerichtsmodulTextAuswahlFilter(BerichtObject bericht, Berichtsmodul modul) : base(bericht)
        {
            this.modul = modul;
        }

        public BerichtsmodulTextAuswahlFilter(BerichtObject bericht) : base(bericht)
        {
            this.modul = null;
        }

        public IEnumerable<string> AuswahlList { get; set; }

        /// <summary>
        /// Hides strings that a sibling with the same FilterID has selected, compared by ordinal
        /// string equality.
        /// </summary>
        public virtual IEnumerable<string> AuswahlListe
        {
            get
            {
                return AuswahlList.Where(a => !(modul?.Filter.Where(f => f != this && f.FilterID == FilterID && ((BerichtsmodulTextAuswahlFilter)f)._Selected == a).Any() ?? false)).ToList();
            }
        }

        protected string _Selected;
        public string Selected
        {
            // Shared: the global Selection, or "" without a global filter. Own: the first
            // available string is picked lazily. On an empty list FirstOrDefault gives null, so
            // _Selected stays null, and every later read tries again and notifies the siblings
            // again.
            get
            {
                if (Gemeinsammerfilter)
                {
                    if (GlobalFilter == null) return "";
                    return ((GlobalModulTextAuswahlFilter)GlobalFilter).Selection;
                }

                if (_Selected == null)
                {
                    _Selected = AuswahlListe.FirstOrDefault();
                    if (!Auswahlupdate && modul != null)
                    {
                        foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulTextAuswahlFilter) l.Changed("AuswahlListe");
                    }
                }
                return _Selected;
            }
            set
            {
                _Selected = value;
                if (!Auswahlupdate && modul != null)
                {
                    foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulTextAuswahlFilter) l.Changed("AuswahlListe");
                }
            }
        }

        public override void DeleteFilter()
        {
            if (modul != null)
            {
                foreach (var l in modul.Filter) if (l != this && l is BerichtsmodulTextAuswahlFilter) l.Changed("AuswahlListe");
            }
        }

        /// <summary>
        /// A null selection writes only the separator; read back, it becomes "", which is not null,
        /// so no lazy pick follows.
        /// </summary>
        public override string Serialize()
        {
            if (Selected == null) return '\u001F' + base.Serialize();
            return Selected + "\u001F" + base.Serialize();
        }

        public override void DeSerializePropertys(ref string filter)
        {
            var pos = filter.IndexOf('\u001F');
            Selected = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);
            base.DeSerializePropertys(ref filter);
            if (Gemeinsammerfilter && GlobalFilter != null && ((GlobalModulTextAuswahlFilter)GlobalFilter).AuswahlListe == null) ((GlobalModulTextAuswahlFilter)GlobalFilter).AuswahlListe = AuswahlList;
        }
    }

    /// <summary>
    /// Choice filter whose options come from EnumType. Each value with a DescriptionAttribute
    /// becomes an ID and label pair, and values without one are left out.
    /// </summary>
    public class BerichtsmodulEnumAuswahlFilter : BerichtsmodulAuswahlFilter
    {
        private readonly Berichtsmodul modul;

        /// <summary>
        /// Both constructors pass only the report to the base. The inherited Selected and
        /// DeleteFilter therefore see no module and send no notifications, and this class's own
        /// modul serves only the exclusion in AuswahlListe.
        /// </summary>
        public BerichtsmodulEnumAuswahlFilter(BerichtObject bericht, Berichtsmodul modul) : base(bericht)
        {
            this.modul = modul;
        }

        public BerichtsmodulEnumAuswahlFilter(BerichtObject bericht) : base(bericht)
        {
            this.modul = null;
        }

        /// <summary>
        /// Lists every described value for the shared filter, with no exclusion. The (int)e
        /// unboxing succeeds only for enums whose underlying type is int.
        /// </summary>
        public override GlobalModulFilter GetGlobalFilter()
        {
            var enums = new List<WritableTuple<int, string>>();
            foreach (var e in Enum.GetValues(EnumType))
            {
                var fi = EnumType.GetField(e.ToString());

                if (Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) is DescriptionAttribute da)
                {
                    enums.Add(new WritableTuple<int, string>((int)e, da.Description));
                }
            }
            return new GlobalModulAuswahlFilter()
            {
                Bezeichnung = GemeinsammerfilterBez,
                AuswahlListe = enums
            };
        }

        /// <summary>
        /// Must be set before GetGlobalFilter, AuswahlListe or Selected is used, since
        /// Enum.GetValues throws on null. Reading Selected fills _Selected on first access, so
        /// IstSelected becomes true afterwards even without an explicit choice.
        /// </summary>
        public Type EnumType { get; set; }

        /// <summary>
        /// A filter counts once a value has been chosen for it.
        /// </summary>
        public bool IstSelected => _Selected.HasValue;

        /// <summary>
        /// Rebuilds the list from EnumType on each read and skips values whose int equals the
        /// _Selected of a sibling with the same FilterID; such siblings are cast to
        /// BerichtsmodulEnumAuswahlFilter.
        /// </summary>
        public override IEnumerable<WritableTuple<int, string>> AuswahlListe
        {
            get
            {
                var enums = new List<WritableTuple<int, string>>();
                foreach (var e in Enum.GetValues(EnumType))
                {
                    if (!(modul?.Filter.Where(f => f != this && f.FilterID == FilterID && ((BerichtsmodulEnumAuswahlFilter)f)._Selected == ((int)e)).Any() ?? false))
                    {
                        var fi = EnumType.GetField(e.ToString());

                        if (Attribute.GetCustomAttribute(fi, typeof(DescriptionAttribute)) is DescriptionAttribute da)
                        {
                            enums.Add(new WritableTuple<int, string>((int)e, da.Description));
                        }
                    }
                }

                return enums;
            }
        }
    }
}
