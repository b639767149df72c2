/*
 * Base class of report sections. Each concrete module supplies its name, data type, allowed filter
 * descriptors, data query and property serializer. This class holds the filters the user attached,
 * the selection and edit state, and query helpers for period and marking filters. A module reaches
 * its report through the group given to its constructor, and selecting one module deselects every
 * other module in that report. GetPossibleFilter offers only the descriptors whose singleton and
 * count limits still allow another filter. Serialize and DeSerialize turn the module, its
 * properties and its filters into separator-delimited text and back.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.ComponentModel;
using System.Collections;
using Priletra.life.data;
using Raldero.Infrastructure;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Expression = System.Linq.Expressions.Expression;
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public abstract class Berichtsmodul : INotifyPropertyChanged
    {
        /// <summary>
        /// The owning group. It changes when the module moves to another group, while Report stays
        /// the one taken from the constructor's group.
        /// </summary>
        public BerichtsmodulGruppe Gruppe;

        internal BerichtObject Report;

        private string _Bezeichnung;
        /// <summary>
        /// Without a name of its own, the section's ModulBezeichnung is shown. After DeSerialize a
        /// name is always set, even an empty one.
        /// </summary>
        public string Bezeichnung { get { return _Bezeichnung == null ?ModulBezeichnung:_Bezeichnung; } 
            set { _Bezeichnung = value; Changed("Bezeichnung"); } 
        }


        /// <summary>
        /// 1-based position within the group, kept gap-free by the group's Add, Insert, Move and
        /// Remove.
        /// </summary>
        public int Reihenfolge { get; set; }


        public virtual void LoadNewData(QlDataContext db)
        {
        }

        public IEnumerable<FilterDescriptor> GetPossibleFilter
        {
            // A descriptor is offered when it is not a singleton, or no filter of its type and
            // Bezeichnung exists yet, and its canFilter also allows it. For example, a singleton
            // descriptor disappears from the list once a matching filter has been added.
            get  { return  PossibleFilter.Where(f => (!f.Singelton || !Filter.Any(uf => uf.GetType() == f.Filtertype && uf.Bezeichnung == f.Bezeichnung)) && f.canFilter(this)).ToList(); }
        }

        public abstract string ModulBezeichnung { get; set; }
        public abstract string ModulBezeichnungIntern { get; set;  }
        public abstract Type GetDataType { get; }

        /// <summary>
        /// How many rows a section reads (Take); no setting limits it, so every row is read.
        /// </summary>
        protected int CalculateRows => int.MaxValue;

        /// <summary>
        /// Filter IDs the sections look their filters up by.
        /// </summary>
        public enum BerichtFilterEnum
        {
            Ausbildungsdoku_Kompetenz = 4,
        }
        public abstract IEnumerable GetData(data.QlDataContext db);

        /// <summary>
        /// The rows whose date, chosen by the date-kind filter (ID artFilterID), lies in the section's period (its
        /// Zeitraum filter, end exclusive). A section with a period per row offers 0 begin, 1 end, 2 partly and
        /// 3 wholly in the period, 4 created, 5 changed; a section with one date per row (no ende) offers 0 the date,
        /// 1 created, 2 changed. Without a period filter every row passes; an open begin or end counts as open.
        /// </summary>
        protected IQueryable<T> GetZeitraumQuery<T>(IQueryable<T> query, int artFilterID, Expression<Func<T, DateTime?>> beginn, Expression<Func<T, DateTime?>> ende, Expression<Func<T, DateTime?>> erstellt, Expression<Func<T, DateTime?>> geaendert)
        {
            // Only the first Zeitraum filter counts; without one, no rows are dropped.
            var zeitraum = Filter.OfType<BerichtsmodulZeitraumfilter>().FirstOrDefault()?.GetFilterZeitraum();
            if (zeitraum == null) return query;
            DateTime? von = zeitraum.Von, bis = zeitraum.Bis;
            // Without a date-kind filter of that ID, art is 0, so the begin date (or the only
            // date) is used.
            var art = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == artFilterID).Select(f => f.Selected).FirstOrDefault();
            // Sections without an end date map choices 1 and 2 onto cases 4 (created) and 5
            // (changed). A choice of 1 becomes 4 and filters on erstellt.
            if (ende == null && art > 0) art += 3;
            switch (art)
            {
                case 1: return Im(query, ende, von, bis, false);
                // Partly in the period means the row begins before bis and ends on or after von,
                // and a missing date on either side counts as open. With a period from day 10 to
                // day 20, a row from day 5 to day 12 passes here but fails case 3, whose begin
                // must lie at or after day 10.
                case 2: return Im(Im(query, beginn, null, bis, true), ende, von, null, true);
                case 3: return Im(Im(query, beginn, von, bis, false), ende, von, bis, false);
                case 4: return Im(query, erstellt, von, bis, false);
                case 5: return Im(query, geaendert, von, bis, false);
                default: return Im(query, beginn, von, bis, false);
            }
        }

        // datum >= von and datum < bis (a missing bound does not limit); with offen a row without the date passes too
        private static IQueryable<T> Im<T>(IQueryable<T> query, Expression<Func<T, DateTime?>> datum, DateTime? von, DateTime? bis, bool offen)
        {
            // The bounds enter the tree as captured variables, the same form a hand-written lambda
            // over von and bis would produce.
            Expression<Func<DateTime?>> vonWert = () => von, bisWert = () => bis;
            // Starting from true lets each bound that is present be joined with AndAlso; with
            // neither bound, every row is kept.
            Expression bedingung = Expression.Constant(true);
            if (von != null) bedingung = Expression.AndAlso(bedingung, Expression.GreaterThanOrEqual(datum.Body, vonWert.Body));
            if (bis != null) bedingung = Expression.AndAlso(bedingung, Expression.LessThan(datum.Body, bisWert.Body));
            if (offen) bedingung = Expression.OrElse(Expression.Equal(datum.Body, Expression.Constant(null, typeof(DateTime?))), bedingung);
            // The new lambda must reuse datum's parameter, because the body refers to that very
            // parameter object.
            return query.Where(Expression.Lambda<Func<T, bool>>(bedingung, datum.Parameters));
        }

        /// <summary>
        /// The entries that carry every marking chosen in the section's markings filter (ID filterID).
        /// </summary>
        protected IQueryable<T> GetMarkierungenQuery<T>(IQueryable<T> query, int filterID = 1) where T : EntryBase
        {
            // Collects distinct IDs over all markings filters with this ID, and each ID adds its
            // own Where, so an entry must carry every one. With no marking chosen, the query is
            // unchanged. Each iteration captures its own markierung, so every Where compares
            // against its own ID.
            foreach (var markierung in Filter.OfType<BerichtsmodulMarkierungsfilter>().Where(f => f.FilterID == filterID).SelectMany(f => f.MarkierungsIDs).Distinct().ToArray())
                query = query.Where(e => e.Categories.Any(c => c.CategoryID == markierung));
            return query;
        }

        private bool _AllowPrinting = true;
        public bool AllowPrinting { get { return _AllowPrinting; }
                    set { _AllowPrinting = value; Changed("AllowPrinting"); } }

        /// <summary>
        /// Visible unless an Anzeigefilter exists and its Visible() returns false; only the first
        /// such filter is asked.
        /// </summary>
        public bool Anzeigen { get { BerichtsmodulAnzeigefilter Anzeigefilter = Filter.OfType<BerichtsmodulAnzeigefilter>().FirstOrDefault();
                                    if (Anzeigefilter == null) return true; else return Anzeigefilter.Visible(); } }

        public bool _IsInEditmode;
        public bool IsInEditmode
        {
            get { return _IsInEditmode; }
            set 
            {
                _IsInEditmode = value;
                Changed("IsInEditmode");
            }
        }

        public bool _IsSelected;
        public bool IsSelected
        {
            get { return _IsSelected; }
            set 
            {
                _IsSelected = value;
                // Selecting clears IsSelected on every other module in the report, and deselecting
                // ends edit mode; both happen before IsSelected is announced.
                if (value)
                    ChangedSelection();
                else IsInEditmode = false;
                Changed("IsSelected");
            }
        }

        public Berichtsmodul(BerichtsmodulGruppe gruppe)
        {
            // Without a group, Report stays null, so such a module must not be selected or given
            // filters.
            if (gruppe != null)
            {
                Report = gruppe.Report;
            }
            Gruppe = gruppe;
        }

        protected void ChangedSelection()
        {
            foreach (var g in Report.Modulgruppen)
            {
                foreach (var m in g.Children)
                {
                    if(m != this)
                        m.IsSelected = false;
                }
            }
        }

        public ObservableCollection<Berichtsmodulfilter> Filter { get; set; } = new ObservableCollection<Berichtsmodulfilter>();

        protected abstract IEnumerable<FilterDescriptor> PossibleFilter { get; set;  }

        public Berichtsmodulfilter Add(FilterDescriptor FilterDesc)
        {
            Berichtsmodulfilter Neu;
            // Module-dependent filter types are built with the report and this module, others with
            // the report only; the filter type needs a matching public constructor.
            if(FilterDesc.ModulAbhängig)
            { 
                Neu = (Berichtsmodulfilter)System.Activator.CreateInstance(FilterDesc.Filtertype, Gruppe.Report, this);
            }
            else
            {
                Neu = (Berichtsmodulfilter)System.Activator.CreateInstance(FilterDesc.Filtertype, Gruppe.Report);
            }


            Neu.FilterID = FilterDesc.FilterID;


            if (FilterDesc.Bezeichnung != null)
            {
                Neu.Bezeichnung = FilterDesc.Bezeichnung;
            }

            // The list and EnumType are written through reflection, so the filter type must have
            // public AuswahlList and EnumType properties whenever the descriptor carries those
            // values.
            if (FilterDesc.AuswahlList != null)
            {
                Neu.GetType().GetProperty("AuswahlList").SetValue(Neu, FilterDesc.AuswahlList, null);
            }

            if (FilterDesc.TextAuswahlList != null)
            {
                Neu.GetType().GetProperty("AuswahlList").SetValue(Neu, FilterDesc.TextAuswahlList, null);
            }

            if (FilterDesc.EnumType != null)
            {
                Neu.GetType().GetProperty("EnumType").SetValue(Neu, FilterDesc.EnumType, null);
            }


            // Once in the collection, the filter updates the report-wide filter state.
            // GetPossibleFilter is then announced again, since singleton and count limits may now
            // hide this descriptor.
            Filter.Add(Neu);
            Neu.UpdateGlobalFilter();
            Changed("GetPossibleFilter");

            return Neu;
        }

        public void Remove(Berichtsmodulfilter filter)
        {
            // Mirrors Add: the filter leaves the collection, deletes itself, updates the
            // report-wide state, and the descriptors are offered again.
            Filter.Remove(filter);
            filter.DeleteFilter();
            filter.UpdateGlobalFilter();
            Changed("GetPossibleFilter");
        }

        /// <summary>
        /// CallerMemberName supplies the calling member's name when none is given.
        /// </summary>
        protected void Changed([System.Runtime.CompilerServices.CallerMemberName] string Propertyname = null)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(Propertyname));
            }
        }

        /// <summary>
        /// Raises the change on every module of every group in the report, so bindings on all
        /// modules refresh together.
        /// </summary>
        protected void ChangedGlobal(string Propertyname)
        {
            foreach (var g in Report.Modulgruppen)
            {
                foreach (var m in g.Children)
                    m.Changed(Propertyname);
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public class FilterDescriptor
        {
            /// <summary>
            /// Chooses the filter constructor: when true, the module is passed along with the
            /// report.
            /// </summary>
            public bool ModulAbhängig;
            internal Type EnumType;

            /// <summary>
            /// ID des Filters um die Filtertypen in der Modulbeschreibung von einander zu unterscheiden
            /// </summary>
            internal int FilterID;

            public string Bezeichnung { get; set; }

            public Type Filtertype;
            /// <summary>
            /// When set, no further filter is offered once one with this descriptor's type and
            /// Bezeichnung exists.
            /// </summary>
            public bool Singelton;

            public FilterDescriptor(int ID)
            {
                FilterID = ID;
            }

            public WritableTuple<int, string>[] AuswahlList;
            public IEnumerable<string> TextAuswahlList;

            public virtual bool canFilter(Berichtsmodul modul)
            {
                // Selection filters are offered only with a non-empty list of choices.
                if (Filtertype == typeof(BerichtsmodulAuswahlFilter))
                {
                    if (AuswahlList == null || !AuswahlList.Any())
                        return false;
                }

                if (Filtertype == typeof(BerichtsmodulTextAuswahlFilter))
                {
                    if (TextAuswahlList == null || !TextAuswahlList.Any())
                        return false;
                }

                return true;
            }

        }

        public class CountFilterDiscriptor : FilterDescriptor
        {
            public int Count = 0;

            public CountFilterDiscriptor(int ID) : base(ID) { }

            public override bool canFilter(Berichtsmodul modul)
            {
                if (base.canFilter(modul))
                {
                    // Offered while fewer than Count filters with this FilterID exist. With Count
                    // 2 and one such filter it is still offered; with two it is not. The default
                    // Count of 0 never offers it.
                    return modul.Filter.Where(f => f.FilterID == FilterID).Count() < Count;
                }
                else return false;
            }

        }

        #region Serializer

        protected string SerializeFilter()
        {
            string output = "";
            foreach (var f in Filter)
            {                
                // Each filter is written as its FilterID, a unit separator (0x1F) and the filter's
                // own text, with nothing between filters. Reading depends on each filter's
                // DeSerializePropertys consuming exactly its own part.
                output += f.FilterID.ToString() + '\x01F' + f.Serialize();
            }
            return output;
        }

        public string Serialize()
        {
            // Layout: a print-flag digit directly followed by the name, then the properties and
            // the filters, each field ending in a record separator (0x1E). Example: printing on,
            // name "A", properties "p" and no filters give "1A", 0x1E, "p", 0x1E, 0x1E.
            return (AllowPrinting ? "1" : "0") + Bezeichnung + '\x01E' + SerializePropertys() + '\x01E' + SerializeFilter() + '\x01E';
        }

        protected abstract string SerializePropertys();
        
        protected void DeSerializeFilter(string filter)
        {
            while (filter.Length > 0)
            {
                int pos = filter.IndexOf('\x01F');
                // The ID runs up to the first unit separator. The text after it goes to the
                // filter, which removes what it reads through the ref parameter.
                int type = int.Parse(filter.Substring(0, pos));
                filter = filter.Substring(pos + 1);
                if (PossibleFilter.Where(d => d.FilterID == type).Any())
                {
                    // Only descriptors this section still declares are rebuilt; the new filter
                    // reads its properties from the remaining text.
                    Add(PossibleFilter.Where(d => d.FilterID == type).Single()).DeSerializePropertys(ref filter);
                }
                else
                {
                    Raldero.Components.Dialogs.Msg.Show("Berichtsprofil","Falsche Version", "Das Profil benutzt einen Filter der von dieser Priletra-Version nicht unterstützt wird. Der Filter wird ignoriert, Speichern sie keine Änderungen an dieses Profil!", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning);
                    // An unknown filter is skipped by cutting the text after the second 0x1C file
                    // separator, which assumes the filter's text is enclosed by that pair.
                    pos = filter.IndexOf('\x01C');
                    if (pos >= 0)
                    {
                        pos = filter.IndexOf('\x01C', pos + 1);
                        filter = filter.Substring(pos + 1);
                    }
                }
            }
        }

        public void DeSerialize(ref string modul)
        {
            // Reads the three fields in the order Serialize writes them and leaves the text after
            // the third separator in modul for the next module.
            int pos = modul.IndexOf('\x01E');
            string kopf = modul.Substring(0, pos);
            pos++;


            int pos2 = modul.IndexOf('\x01E', pos);
            string properties = modul.Substring(pos, pos2 - pos);
            pos2++;


            int pos3 = modul.IndexOf('\x01E', pos2);
            string filter = modul.Substring(pos2, pos3 - pos2);
            pos3++;
            modul = modul.Substring(pos3);

            AllowPrinting = kopf.StartsWith("1");
            // The first character is the print flag; the rest becomes the name, even when empty.
            Bezeichnung = kopf.Substring(1);

            DeSerializePropertys(properties);

            // Filters come last and are built through Add, which reaches the report through
            // Gruppe, so the module must already belong to a group.
            DeSerializeFilter(filter);

        }

        protected abstract void DeSerializePropertys(string modul);
        #endregion
    }
}
