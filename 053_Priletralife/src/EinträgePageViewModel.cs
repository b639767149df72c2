using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// View model of the documentation page (EintraegePage, declared there as XAML resource): the
    /// loaded entries, the page's entry type and that of the edited entry, the topic lists per
    /// entry type and, per participation, the working hours and UE factors of linked services.
    /// </summary>
    public class EinträgePageViewModel : Raldero.Components.UI.ViewModelBase
    {
        /// <summary>
        /// Set by the page before InitializeComponent, since XAML creates the view model.
        /// </summary>
        public static Eintragstypen NextEntrytype;

        /// <summary>
        /// Every entry type needs the participant's active registrations.
        /// </summary>
        public static readonly Dictionary<Eintragstypen, BasePage.NeededTnTeilnahmestatus> EintragstypTnStatusMapping =
            Enum.GetValues<Eintragstypen>().Distinct().ToDictionary(x => x, _ => BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations);

        /// <summary>
        /// The entry kinds the page shows; the Doku page (or All) shows all of them.
        /// </summary>
        private static readonly Eintragstypen[] EntryKinds =
        [
            Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation, Eintragstypen.AusbildungOderLerndokumentation, Eintragstypen.Gespraechsnotiz,
            Eintragstypen.Notiz, Eintragstypen.SozPaedBetreuung, Eintragstypen.MedDatPBetreuung, Eintragstypen.MedDatTBetreuung,
        ];

        /// <summary>
        /// Topic lists (topic, description) per entry type and list kind; null stands for all types.
        /// </summary>
        private static readonly Dictionary<(Eintragstypen?, bool), (string Thema, string Beschreibung)[]> TopicCache = [];

        public EinträgePageViewModel()
        {
            Entrytype = NextEntrytype;
            // The entry kind of the page is what a new entry starts with; the load takes the first
            // savable kind when it is none (e.g. on the overview).
            EditEntrytype = Kind(NextEntrytype);
        }

        protected override bool ChangeTrackingEnabled => false;

        public EintraegePage Parent { get; set; }
        public Eintragstypen Entrytype { get; set; }
        public Eintragstypen? EditEntrytype { get => GetValue<Eintragstypen?>(); set => SetValue(value); }
        public Ansichtstypen View { get => GetValue<Ansichtstypen>(); set => SetValue(value); }
        public BasePage.NeededTnTeilnahmestatus NeededTnStatus { get; set; }
        public int? AutoEditEntryID { get; set; }
        public bool LeistungenLoaded { get; set; }
        public bool IstLBRAktiv { get; set; }

        public ObservableCollection<EintragViewModel> Entries { get; } = [];
        public ObservableCollection<EintragViewModel> SelectedItems { get; } = [];
        public EintragViewModel SelectedEntry { get => GetValue<EintragViewModel>(); set => SetValue(value); }
        /// <summary>
        /// The entry that a copy or move is made from.
        /// </summary>
        public EintragViewModel SourceEntry { get; set; }
        public ObservableCollection<EntryCategories> Categories { get; } = [];
        public IEnumerable<string> GesprächspartnerRoles { get; set; }
        public Content.Aw.AnwesenheitAbgleichEditViewModel AnwesenheitAbgleichVm { get => GetValue<Content.Aw.AnwesenheitAbgleichEditViewModel>(); set => SetValue(value); }

        public Dictionary<int, ArbeitszeitenContainer> Arbeitszeiten { get; } = [];
        public Dictionary<int, int> _ÜbernahmeUE { get; } = [];
        public int? GetUeFactor(int tnvId) => _ÜbernahmeUE.TryGetValue(tnvId, out var ue) ? ue : null;

        public Eintragstypen[] AllowedViewTypes => Kind(Entrytype) is Eintragstypen.Doku or Eintragstypen.All ? EntryKinds : [Kind(Entrytype)];
        public Eintragstypen[] AllowedSaveTypes => AllowedViewTypes;

        public bool IsDynamicThemeList => App.ClientDbSettings.DokuUseAutoTopics;
        public bool IsStaticThemeList => !IsDynamicThemeList;
        public List<string> ThemenList { get => GetValue<List<string>>(); set => SetValue(value); }
        public IEnumerable<Tuple<string, string>> ThemenBeschreibungList { get => GetValue<IEnumerable<Tuple<string, string>>>(); set => SetValue(value); }
        public ObservableCollection<EintraegePageThemenEditViewModel> EditThemenList { get; } = [];

        /// <summary>
        /// Empties the page for a reload.
        /// </summary>
        public void Reset()
        {
            SelectedEntry = null;
            SourceEntry = null;
            SelectedItems.Clear();
            Entries.Clear();
            Categories.Clear();
            Arbeitszeiten.Clear();
            _ÜbernahmeUE.Clear();
        }

        /// <summary>
        /// Shows the topics of the page's entry type.
        /// </summary>
        public void Refresh() => UpdateTopicList(Entrytype);

        public void InitializeCategories(EntryCategories[] categories)
        {
            foreach (var category in categories.Where(x => !Categories.Contains(x)))
                Categories.Add(category);
        }

        public void set_EditEntrytypeWithUpdate(bool update, Eintragstypen? type)
        {
            EditEntrytype = type;
            if (update && type.HasValue)
                UpdateTopicList(type.Value);
        }

        public void UpdateTopicList(Eintragstypen type)
        {
            var topics = LoadTopics(type, IsDynamicThemeList);
            ThemenList = topics.Select(x => x.Thema).ToList();
            ThemenBeschreibungList = topics.Select(x => Tuple.Create(x.Thema, x.Beschreibung)).ToArray();
        }

        public void EnsureCached(Eintragstypen type) => LoadTopics(type, IsDynamicThemeList);

        /// <summary>
        /// The topics of the edited entry type (all types when none is set) as editable rows.
        /// </summary>
        public void InitializeEditThemeList()
        {
            EditThemenList.Clear();
            using var db = ConnectionManager.NewDataContext(nameof(InitializeEditThemeList));
            var themen = IsStaticThemeList
                ? ThemenQuery(db, EditEntrytype).ToArray()
                : LoadTopics(EditEntrytype, true).Select(x => new EinträgeThemen { Thema = x.Thema }).ToArray();
            foreach (var thema in themen)
            {
                var row = new EintraegePageThemenEditViewModel(thema);
                row.SetParent(this);
                EditThemenList.Add(row);
            }
        }

        public static object GetThemeListQuery(Eintragstypen type, bool dynamic) => LoadTopics(type, dynamic).Select(x => x.Thema).ToList();

        /// <summary>
        /// Topics are read again after this, e.g. when the topic option changed.
        /// </summary>
        public static void ClearTitleCache()
        {
            lock (TopicCache)
                TopicCache.Clear();
        }

        /// <summary>
        /// Static lists come from the client's topic table, dynamic ones from the topics the entries use.
        /// </summary>
        private static (string Thema, string Beschreibung)[] LoadTopics(Eintragstypen? type, bool dynamic)
        {
            lock (TopicCache)
            {
                if (TopicCache.TryGetValue((type, dynamic), out var cached))
                    return cached;
                using var db = ConnectionManager.NewDataContext(nameof(LoadTopics));
                var topics = dynamic
                    ? db.EintraegeBase.Where(x => x.Thema != null && x.Thema != "").Select(x => x.Thema).Distinct().OrderBy(x => x).AsEnumerable().Select(x => (x, (string)null)).ToArray()
                    : ThemenQuery(db, type).OrderBy(x => x.Thema).AsEnumerable().Select(x => (x.Thema, x.Beschreibung)).ToArray();
                return TopicCache[(type, dynamic)] = topics;
            }
        }

        /// <summary>
        /// The entry kind (as EintragViewModel.Eintragsart gives it) that a page or topic type stands for.
        /// </summary>
        internal static Eintragstypen Kind(Eintragstypen type) => type switch
        {
            Eintragstypen.VerlaufsErfolgskontrolle or Eintragstypen.Erfolgskontrolle or Eintragstypen.Verlauf => Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation,
            Eintragstypen.Ausbildungsdokumentation or Eintragstypen.Ausbildungsdoku or Eintragstypen.Ausbildung => Eintragstypen.AusbildungOderLerndokumentation,
            Eintragstypen.Gesprächsnotizen or Eintragstypen.Gesprächsnotiz or Eintragstypen.Gespräche => Eintragstypen.Gespraechsnotiz,
            Eintragstypen.Notizen => Eintragstypen.Notiz,
            Eintragstypen.Sozpädbetreuung or Eintragstypen.RehaSozialpädiadogischeBetreuung or Eintragstypen.Sozpädagogisch => Eintragstypen.SozPaedBetreuung,
            // The psychological care command opens the page with Soziales.
            Eintragstypen.PsychologischeBetreuung or Eintragstypen.RehaPsychologischeBetreuung or Eintragstypen.Soziales => Eintragstypen.MedDatPBetreuung,
            Eintragstypen.TherapeutischeBetreuung or Eintragstypen.RehaTherapeutischeBetreuung or Eintragstypen.Therapeutisches => Eintragstypen.MedDatTBetreuung,
            // The overview, and an entry opened from elsewhere (NavigateToEntry), show all kinds.
            Eintragstypen.Übersicht or Eintragstypen.None => Eintragstypen.Doku,
            _ => type,
        };

        /// <summary>
        /// The query of the entries a page of that type shows; the overview takes all documentation entries.
        /// </summary>
        public static Func<data.QlDataContext, int[], bool, string, IEnumerable<EintraegeBase>> EntryQuery(data.SuperQueries Queries, Eintragstypen type) => Kind(type) switch
        {
            Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation => Queries.QueryVerlaufskontrolle,
            Eintragstypen.AusbildungOderLerndokumentation => Queries.QueryAusbildungsdokumentation,
            Eintragstypen.Gespraechsnotiz => Queries.QueryGesprächsnotizen,
            Eintragstypen.Notiz => Queries.QueryNotizen,
            Eintragstypen.SozPaedBetreuung => Queries.QuerySozpädbetreuung,
            Eintragstypen.MedDatPBetreuung => Queries.QueryPsychologischeBetreuung,
            Eintragstypen.MedDatTBetreuung => Queries.QueryTherapeutischeBetreuung,
            _ => Queries.QueryAllDokuEntries,
        };

        private static IQueryable<EinträgeThemen> ThemenQuery(data.QlDataContext db, Eintragstypen? type)
        {
            var mandantId = Identity.IdentityManager.ClientId;
            var query = db.EinträgeThemen.Where(x => !x.TechDaten.Geloescht && (x.MandantID == null || x.MandantID == mandantId));
            return (type.HasValue ? Kind(type.Value) : (Eintragstypen?)null) switch
            {
                Eintragstypen.ErfolgskontrollOderVerlaufsdokumentation => query.Where(x => x.IstVerlausErfolgskontrolle),
                Eintragstypen.AusbildungOderLerndokumentation => query.Where(x => x.IstAusbildungsdoku),
                Eintragstypen.Gespraechsnotiz => query.Where(x => x.IstGesprächsnotizen),
                Eintragstypen.Notiz => query.Where(x => x.IstNotizen),
                Eintragstypen.SozPaedBetreuung => query.Where(x => x.IstSozPädBetreuung),
                Eintragstypen.MedDatPBetreuung => query.Where(x => x.IstPBetreuung),
                Eintragstypen.MedDatTBetreuung => query.Where(x => x.IstTBetreuung),
                _ => query,
            };
        }
    }
}
