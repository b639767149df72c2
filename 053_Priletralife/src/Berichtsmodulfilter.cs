using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using ValueTypeClasses = Priletra.life.data.ValueTypeClasses;

namespace Priletra.life {

    public abstract class Berichtsmodulfilter : INotifyPropertyChanged {

        /// <summary>
        /// Set by DeSerializePropertys to the report's global filter whose type is GlobalFilterType
        /// and whose name matches. It stays null when nothing matches.
        /// </summary>
        internal GlobalModulFilter GlobalFilter;
        internal int FilterID;

        protected BerichtObject Bericht;

        public Berichtsmodulfilter(BerichtObject bericht) {
            Bericht = bericht;
        }

        public abstract string Bezeichnung { get; set; }
        public virtual bool IsSmallFilter { get; set; } = true;

        private bool _Gemeinsammerfilter;
        public bool Gemeinsammerfilter {
            get {
                return _Gemeinsammerfilter;
            }
            set {
                // bekannt is read before the field changes. Turning sharing on under a name
                // another shared filter of this type already uses only refreshes this filter. A
                // new name, or switching off a named filter, notifies all shared peers and the
                // report. When switching off, this filter is no longer among the peers notified.
                bool bekannt = value && Gemeinsammerfilterliste.Contains(GemeinsammerfilterBez);
                _Gemeinsammerfilter = value;
                if ( value ) {
                    if ( string.IsNullOrWhiteSpace(GemeinsammerfilterBez) || bekannt )
                        Changed("Gemeinsammerfilterliste");
                    else
                        ChangedGlobal("Gemeinsammerfilterliste");
                } else
                    if ( !string.IsNullOrWhiteSpace(GemeinsammerfilterBez) )
                    ChangedGlobal("Gemeinsammerfilterliste");
                Changed("Gemeinsammerfilter");
            }
        }

        private string _GemeinsammerfilterBez;
        public string GemeinsammerfilterBez {
            get {
                return _GemeinsammerfilterBez;
            }
            set {
                _GemeinsammerfilterBez = value;
                // Every rename notifies all shared filters of this type and the report, whether or
                // not this filter itself is shared.
                ChangedGlobal("Gemeinsammerfilterliste");
            }
        }

        /// <summary>
        /// Rebuilt on each read: distinct, non-blank names in first-seen order, taken from shared
        /// filters of exactly this runtime type, including this filter when it is shared.
        /// </summary>
        public IEnumerable<string> Gemeinsammerfilterliste {
            get {
                List<string> li = new List<string>();
                foreach ( BerichtsmodulGruppe gr in Bericht.Modulgruppen )
                    foreach ( Berichtsmodul mo in gr.Children )
                        foreach ( var mf in mo.Filter )
                            if ( mf.Gemeinsammerfilter && mf.GetType().Equals(this.GetType()) ) {
                                if ( !string.IsNullOrWhiteSpace(mf.GemeinsammerfilterBez) && !li.Contains(mf.GemeinsammerfilterBez) )
                                    li.Add(mf.GemeinsammerfilterBez);
                            }
                return li;
            }
        }

        public abstract Type GlobalFilterType { get; set; }

        public abstract GlobalModulFilter GetGlobalFilter();

        public virtual void DeleteFilter() {
        }

        /// <summary>
        /// Pushes a change to all peers only for a filter that is both shared and named; otherwise
        /// nobody is notified.
        /// </summary>
        public void UpdateGlobalFilter() {
            if ( Gemeinsammerfilter && !string.IsNullOrWhiteSpace(GemeinsammerfilterBez) )
                ChangedGlobal("Gemeinsammerfilterliste");
        }

        public void Changed(string Propertyname) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }

        /// <summary>
        /// Matches on exact runtime type and the shared flag, not on the name, so peers under other
        /// names are notified too. Only the name-list property also raises Globalfilter on the
        /// report.
        /// </summary>
        protected void ChangedGlobal(string Propertyname) {
            foreach ( BerichtsmodulGruppe gr in Bericht.Modulgruppen )
                foreach ( Berichtsmodul mo in gr.Children )
                    foreach ( var mf in mo.Filter )
                        if ( mf.Gemeinsammerfilter && mf.GetType().Equals(this.GetType()) )
                            mf.Changed(Propertyname);
            if ( Propertyname == "Gemeinsammerfilterliste" )
                Bericht.Changed("Globalfilter");
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public virtual string Serialize() {
            return '\u001C' + (Gemeinsammerfilter ? "1" + GemeinsammerfilterBez + '\u001F' : "0") + '\u001C';
        }

        public virtual void DeSerializePropertys(ref string filter) {
            int pos = filter.IndexOf('\u001C');
            if ( pos >= 0 )
                filter = filter.Substring(pos + 1);
            // The setter fires notifications while the name field still holds its previous value.
            // The new name is then written to the backing field directly, so it raises no
            // notification of its own.
            Gemeinsammerfilter = filter.StartsWith("1");
            filter = filter.Substring(1);
            if ( Gemeinsammerfilter ) {
                pos = filter.IndexOf('\u001F');
                _GemeinsammerfilterBez = filter.Substring(0, pos);
                filter = filter.Substring(pos + 1);
                // Bericht.Globalfilter must already be filled for the link to form. The filter is
                // appended to the matching global filter's Filterlist.
                GlobalFilter = (from g in Bericht.Globalfilter
                                where g.GetType() == GlobalFilterType && g.Bezeichnung == _GemeinsammerfilterBez
                                select g).FirstOrDefault();
                if ( GlobalFilter != null )
                    GlobalFilter.Filterlist.Add(this);
            } else {
                pos = filter.IndexOf('\u001F');
                if ( pos == 0 )
                    filter = filter.Substring(1);
            }
            pos = filter.IndexOf('\u001C');
            if ( pos >= 0 )
                filter = filter.Substring(pos + 1);
        }
    }

    public abstract class GlobalModulFilter {
        public string Bezeichnung { get; set; }

        public List<Berichtsmodulfilter> Filterlist = new List<Berichtsmodulfilter>();

        public virtual string Serialize(BerichtObject Report) {
            return '\u001C' + Bezeichnung + '\u001F' + '\u001C';
        }

        public virtual void DeSerialize(ref string filter, BerichtObject Report) {
            int pos = filter.IndexOf('\u001C');
            if ( pos >= 0 )
                filter = filter.Substring(pos + 1);
            pos = filter.IndexOf('\u001F');
            Bezeichnung = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);
            pos = filter.IndexOf('\u001C');
            if ( pos >= 0 )
                filter = filter.Substring(pos + 1);
        }
    }

    public class GlobalModulZeitraumFilter : GlobalModulFilter, INotifyPropertyChanged {
        /// <summary>
        /// Must be set before any period is computed, because GetFilterZeitraum reads the report's
        /// dates and validity range through it.
        /// </summary>
        public BerichtObject Bericht;
        bool _PrevReport;
        public bool PrevReport {
            get {
                return _PrevReport;
            }
            set {
                _PrevReport = value;
                Changed(nameof(PrevReport));
                Changed(nameof(ReadZeitraum));
            }
        }

        bool _ToReport;
        public bool ToReport {
            get {
                return _ToReport;
            }
            set {
                _ToReport = value;
                Changed(nameof(ToReport));
                Changed(nameof(ReadZeitraum));
            }
        }

        /// <summary>
        /// Holds the dates as entered; PrevReport and ToReport are applied only when a period is
        /// computed.
        /// </summary>
        readonly ValueTypeClasses.ZeitraumType Zeitraum = new ValueTypeClasses.ZeitraumType();

        public DateTime? Von {
            get {
                return Zeitraum.Von;
            }
            set {
                Zeitraum.Von = value;
                Changed(nameof(Von));
                Changed(nameof(ReadZeitraum));
            }
        }

        public DateTime? Bis {
            get {
                return Zeitraum.Bis;
            }
            set {
                Zeitraum.Bis = value;
                Changed(nameof(Bis));
                Changed(nameof(ReadZeitraum));
            }
        }

        /// <summary>
        /// A Von or Bis equal to this minimum value is treated as no date.
        /// </summary>
        DateTime FirstDate = new DateTime(1, 1, 1);

        /// <summary>
        /// Copies the stored range and maps the minimum date to null. PrevReport then replaces the
        /// start with VorberichtDatum, and ToReport replaces the end with the report's own date.
        /// The end is moved to 23:59:59 of its day, or of today when it is open, so an end at
        /// midnight covers that whole day.
        /// </summary>
        public ValueTypeClasses.ZeitraumType GetFilterZeitraum() {
            ValueTypeClasses.ZeitraumType Zr = new ValueTypeClasses.ZeitraumType() {
                Von = Zeitraum.Von,
                Bis = Zeitraum.Bis
            };
            if ( Zr.Von.HasValue && Zr.Von.Value == FirstDate )
                Zr.Von = null;
            if ( Zr.Bis.HasValue && Zr.Bis.Value == FirstDate )
                Zr.Bis = null;
            if ( PrevReport )
                Zr.Von = Bericht.VorberichtDatum;
            if ( ToReport )
                Zr.Bis = Bericht.Bericht.Datum;
            Zr.Bis = (Zr.Bis == null ? System.DateTime.Now.Date.AddDays(1).AddSeconds(-1) : Zr.Bis.Value.Date.AddDays(1).AddSeconds(-1));
            // As a side effect, this widens the report's Gültigkeitszeitraum to cover this range.
            // A null Zr.Von compares false, so it only overwrites a start that is already unset.
            if ( !Bericht.Bericht.Gültigkeitszeitraum.Von.HasValue || Bericht.Bericht.Gültigkeitszeitraum.Von > Zr.Von )
                Bericht.Bericht.Gültigkeitszeitraum.Von = Zr.Von;
            if ( !Bericht.Bericht.Gültigkeitszeitraum.Bis.HasValue || Bericht.Bericht.Gültigkeitszeitraum.Bis < Zr.Bis )
                Bericht.Bericht.Gültigkeitszeitraum.Bis = Zr.Bis;
            return Zr;
        }

        public ValueTypeClasses.ZeitraumType ReadZeitraum {
            get {
                ValueTypeClasses.ZeitraumType Zr = GetFilterZeitraum();
                // Any start in year 1 is shown as empty, including one supplied by
                // VorberichtDatum.
                if ( Zr.Von.HasValue && Zr.Von.Value.Year == 1 )
                    Zr.Von = null;
                // Cutting the 23:59:59 end back to its date gives the selected end day.
                if ( Zr.Bis.HasValue )
                    Zr.Bis = Zr.Bis.Value.Date;
                return Zr;
            }
        }

        /// <summary>
        /// Writes a fixed 18-character prefix: two flag characters, then two eight-digit dates,
        /// with 00010101 for a missing date. The base tail follows.
        /// </summary>
        public override string Serialize(BerichtObject Report) {
            return
                (PrevReport ? "1" : "0") +
                (ToReport ? "1" : "0") +
                (Zeitraum.Von == null ? "00010101" : Zeitraum.Von.Value.ToString("yyyyMMdd")) +
                (Zeitraum.Bis == null ? "00010101" : Zeitraum.Bis.Value.ToString("yyyyMMdd")) +
                base.Serialize(Report);
        }

        /// <summary>
        /// Reads the prefix by position (flags at 0 and 1, dates at 2 and 10), so shorter input or
        /// a date not in yyyyMMdd throws. The flags go through their setters and raise
        /// notifications; the dates are written to Zeitraum directly.
        /// </summary>
        public override void DeSerialize(ref string filter, BerichtObject Report) {
            PrevReport = filter[0] == '1';
            ToReport = filter[1] == '1';
            string von = filter.Substring(2, 8);
            string bis = filter.Substring(10, 8);
            Zeitraum.Von = von == "00010101" ? null : (DateTime?) DateTime.ParseExact(von, "yyyyMMdd", null);
            Zeitraum.Bis = bis == "00010101" ? null : (DateTime?) DateTime.ParseExact(bis, "yyyyMMdd", null);
            filter = filter.Substring(18);
            base.DeSerialize(ref filter, Report);
        }

        protected void Changed(string Propname) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propname));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

    public class GlobalModulTextFilter : GlobalModulFilter {
        public string Text { get; set; }

        public override string Serialize(BerichtObject Report) {
            return Text + '\u001F' + base.Serialize(Report);
        }

        public override void DeSerialize(ref string filter, BerichtObject Report) {
            int pos = filter.IndexOf('\u001F');
            Text = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);
            base.DeSerialize(ref filter, Report);
        }
    }

    public class GlobalModulAuswahlFilter : GlobalModulFilter {
        public IEnumerable<WritableTuple<int, string>> AuswahlListe { get; set; }
        public int Selection { get; set; } = 0;

        public override string Serialize(BerichtObject Report) {
            // The number is written as decimal text; int.Parse throws on reading if the field is
            // not numeric.
            return Selection.ToString() + '\u001F' + base.Serialize(Report);
        }

        public override void DeSerialize(ref string filter, BerichtObject Report) {
            int pos = filter.IndexOf('\u001F');
            Selection = int.Parse(filter.Substring(0, pos));
            filter = filter.Substring(pos + 1);
            base.DeSerialize(ref filter, Report);
        }
    }

    public class GlobalModulTextAuswahlFilter : GlobalModulFilter {
        public IEnumerable<string> AuswahlListe { get; set; }
        public string Selection { get; set; } = null;

        public override string Serialize(BerichtObject Report) {
            // A null Selection is written as an empty field, so it reads back as an empty string
            // rather than null.
            if ( Selection == null )
                return '\u001F' + base.Serialize(Report);
            return Selection + '\u001F' + base.Serialize(Report);
        }

        public override void DeSerialize(ref string filter, BerichtObject Report) {
            int pos = filter.IndexOf('\u001F');
            Selection = filter.Substring(0, pos);
            filter = filter.Substring(pos + 1);
            base.DeSerialize(ref filter, Report);
        }
    }

    /// <summary>
    /// Report-wide filter on entry categories. The selected category links live in an observable
    /// collection, and any change to it re-announces every display property derived from them.
    /// </summary>
    public class GlobalModulMarkierungsFilter : GlobalModulFilter, INotifyPropertyChanged, ISupportsTags, ISupportsTagsList {
        System.Collections.ObjectModel.ObservableCollection<EntryBaseCategoryLinks> __EntryCategories;
        /// <summary>
        /// Both accessors are synchronized on the instance. Assigning a collection hooks its
        /// CollectionChanged event to CategoriesChanged.
        /// </summary>
        System.Collections.ObjectModel.ObservableCollection<EntryBaseCategoryLinks> _EntryCategories {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get => __EntryCategories;
            [MethodImpl(MethodImplOptions.Synchronized)]
            set {
                if ( __EntryCategories != null )
                    __EntryCategories.CollectionChanged -= (_, __) => {
                        CategoriesChanged();
                    };
                __EntryCategories = value;
                if ( __EntryCategories != null )
                    __EntryCategories.CollectionChanged += (_, __) => {
                        CategoriesChanged();
                    };
            }
        }

        public GlobalModulMarkierungsFilter() {
            _EntryCategories = new System.Collections.ObjectModel.ObservableCollection<EntryBaseCategoryLinks>();
        }

        /// <summary>
        /// Must be assigned before Categories or either small-category list is read while any link
        /// exists, because the ID lookup goes through it.
        /// </summary>
        public CategoryDisplayViewModel[] _AvailableTags;

        public CategoryDisplayViewModel[] AvailableTags {
            get => _AvailableTags;
            set => throw new NotSupportedException();
        }

        public System.Action UpdateTagsAction { get; set; }

        public System.Collections.Generic.IList<EntryBaseCategoryLinks> TagLinks {
            get => _EntryCategories;
            set => throw new NotSupportedException();
        }

        /// <summary>
        /// Falls back to a single white placeholder of width 10, so the returned array is never
        /// empty.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategoriesWithEmpty {
            get {
                var smallCategories = SmallCategories;
                if ( smallCategories.Any() )
                    return smallCategories.ToArray();
                return new CategoryDisplayViewModel[] {
                            new CategoryDisplayViewModel() { Color = "#FFFFFF", Width = 10.0 }
                };
            }
        }

        public double MaxWidth { get; }

        public System.Windows.Media.LinearGradientBrush DisplayGradient { get; set; }

        /// <summary>
        /// Uses at most the first five categories and gives them all one width, narrower the more
        /// there are: 1 gives 10, 2 gives 8, 3 gives 6, 4 gives 5, and 5 gives 4. The widths land
        /// on the fresh objects that Categories builds on each read.
        /// </summary>
        public CategoryDisplayViewModel[] SmallCategories {
            get {
                var smallCategories = Categories.Take(5).ToArray();
                double w = 0;
                switch ( smallCategories.Length ) {
                    case 1:
                        w = 10.0;
                        break;
                    case 2:
                        w = 8.0;
                        break;
                    case 3:
                        w = 6.0;
                        break;
                    case 4:
                        w = 5.0;
                        break;
                    default:
                        w = 4.0;
                        break;
                }
                foreach ( var cat in smallCategories )
                    cat.Width = w;
                return smallCategories;
            }
        }

        void CategoriesChanged() {
            Changed(nameof(AvailableTags));
            Changed(nameof(SmallCategoriesWithEmpty));
            Changed(nameof(SmallCategories));
            Changed(nameof(Categories));
        }

        /// <summary>
        /// Resolves each link to its available tag by ID and drops links with no matching tag. It
        /// copies ID, name and colour into new view models in link order, so duplicate links give
        /// duplicate entries.
        /// </summary>
        public IEnumerable<CategoryDisplayViewModel> Categories => TagLinks.Select(x => _AvailableTags.FirstOrDefault(y => y.ID == x.CategoryID))
                .Where(x => x != null)
                .Select(x => new CategoryDisplayViewModel() {
                    ID = x.ID,
                    Bezeichnung = x.Bezeichnung,
                    Color = x.Color
                }).ToArray();

        public override string Serialize(BerichtObject Report) {
            string s = "";
            if ( _EntryCategories.Any() ) {
                if ( Report.Profil != null && !Report.Profil.MandantID.HasValue ) {
                    List<int> catids = _EntryCategories.Select(c => c.CategoryID).ToList();
                    foreach ( string Kategorie in Report.db.EntryCategories.Where(c => catids.Contains(c.ID)).Select(c => c.Bezeichnung.ToLower().Trim()).ToList() )
                        s += Kategorie + '\u001A';
                } else
                    foreach ( var link in _EntryCategories )
                        s += link.CategoryID + ",";
                if ( s.Length > 0 )
                    s = s.Substring(0, s.Length - 1);
            }
            return s + '\u001F' + base.Serialize(Report);
        }

        protected void Changed(string Propertyname) {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(Propertyname));
        }

        public event PropertyChangedEventHandler PropertyChanged;
    }

}
