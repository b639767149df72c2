using DevExpress.Data.Filtering;
using DevExpress.Data.Filtering.Helpers;
using Priletra.life.data;
using Raldero.Components.UI;
using Raldero.Types.Enums;

#nullable enable
namespace Priletra.life
{
    /// <summary>
    /// A dynamic group: a stored Teilnehmerfilter whose members are the persons of DynGruppenSource
    /// that fit its filter condition (a criteria string) and, where set, its orders and sites.
    /// KategorieArt picks the list: 0 participants, 1 staff, 2 members, 3 cases.
    /// </summary>
    public class DynGruppen : ViewModelBase
    {
        public int ID { get; set; }
        public string? Bezeichnung { get; set; }
        public string? Filterbedingungen { get; set; }
        public int Art { get; set; }
        public IEnumerable<int> Aufträege { get; set; } = [];
        public IEnumerable<int> Standorte { get; set; } = [];

        /// <summary>Unsaved edits of the group page; when set they are used instead of the stored values.</summary>
        public string? OverwriteFilterbedingung { get => _OverwriteFilterbedingung; set { _OverwriteFilterbedingung = value; MembersChanged(); } }
        private string? _OverwriteFilterbedingung;
        public IEnumerable<int>? OverwriteAufträge { get => _OverwriteAufträge; set { _OverwriteAufträge = value; MembersChanged(); } }
        private IEnumerable<int>? _OverwriteAufträge;
        public IEnumerable<int>? OverwriteStandorte { get => _OverwriteStandorte; set { _OverwriteStandorte = value; MembersChanged(); } }
        private IEnumerable<int>? _OverwriteStandorte;

        public IEnumerable<DynGruppenTn> Teilnehmer => Art == (int)GruppenArt.Teilnehmer
            ? Fit(DynGruppenSource.Singelton.AlleTeilnehmer(true)).Where(x => InAuftragStandort(x.AuftragId, x.StandortId)).ToArray() : [];
        public IEnumerable<DynGruppenFl> Fälle => Art == (int)GruppenArt.Fälle
            ? Fit(DynGruppenSource.Singelton.AlleFälle(true)).Where(x => InAuftragStandort(x.AuftragId, x.StandortId)).ToArray() : [];
        public IEnumerable<DynGruppenMa> Mitarbeiter => Art == (int)GruppenArt.Mitarbeiter ? Fit(DynGruppenSource.Singelton.AlleMitarbeiter(true)).ToArray() : [];
        public IEnumerable<DynGruppenMg> Mitglieder => Art == (int)GruppenArt.Mitglieder ? Fit(DynGruppenSource.Singelton.AlleMitglieder(true)).ToArray() : [];

        private void MembersChanged() => Changed(nameof(Teilnehmer), nameof(Fälle), nameof(Mitarbeiter), nameof(Mitglieder));

        private IEnumerable<T> Fit<T>(IEnumerable<T> persons) => Fit(persons, OverwriteFilterbedingung ?? Filterbedingungen);

        /// <summary>The persons that fit the filter condition; all of them when there is none.</summary>
        internal static IEnumerable<T> Fit<T>(IEnumerable<T> persons, string? filter)
        {
            if (string.IsNullOrWhiteSpace(filter)) return persons;
            var evaluator = new ExpressionEvaluator(new EvaluatorContextDescriptorDefault(typeof(T)), CriteriaOperator.Parse(filter), false);
            return persons.Where(x => evaluator.Fit(x!));
        }

        private bool InAuftragStandort(int? auftragId, int? standortId)
        {
            var aufträge = (OverwriteAufträge ?? Aufträege).ToArray();
            var standorte = (OverwriteStandorte ?? Standorte).ToArray();
            return (aufträge.Length == 0 || (auftragId.HasValue && aufträge.Contains(auftragId.Value)))
                && (standorte.Length == 0 || (standortId.HasValue && standorte.Contains(standortId.Value)));
        }

        /// <summary>True when the person (and, given, the participation) is a member of this group.</summary>
        public bool Contains(int? personID, int? teilnahmeID) => Art switch
        {
            (int)GruppenArt.Teilnehmer => Teilnehmer.Any(x => x.Id == personID && (teilnahmeID == null || x.TvId == teilnahmeID)),
            (int)GruppenArt.Fälle => Fälle.Any(x => x.Id == personID && (teilnahmeID == null || x.TvId == teilnahmeID)),
            (int)GruppenArt.Mitarbeiter => Mitarbeiter.Any(x => x.Id == personID),
            (int)GruppenArt.Mitglieder => Mitglieder.Any(x => x.Id == personID),
            _ => false,
        };

        /// <summary>The cached dynamic groups of the active client.</summary>
        public static IEnumerable<DynGruppen> Gruppen() => DynGruppenSource.Singelton.Gruppen();

        /// <summary>Loads the dynamic groups (not deleted) of the client and the client-less ones.</summary>
        public static IEnumerable<DynGruppen> Load(int MandantID)
        {
            using var db = ConnectionManager.NewDataContext("DynGruppen::Load");
            return db.Teilnehmerfilter
                .Where(x => x.IstDynamischerFilter && x.TechDaten.Geloescht == false && (x.MandantID == null || x.MandantID == MandantID))
                .Select(x => new
                {
                    x.ID, x.Bezeichnung, x.Filterbedingungen, x.KategorieArt,
                    Aufträge = x.Filterzuordnung.Where(z => z.AuftragID.HasValue).Select(z => z.AuftragID!.Value),
                    Standorte = x.Filterzuordnung.Where(z => z.StandortID.HasValue).Select(z => z.StandortID!.Value),
                }).ToArray()
                .Select(x => new DynGruppen
                {
                    ID = x.ID, Bezeichnung = x.Bezeichnung, Filterbedingungen = x.Filterbedingungen, Art = x.KategorieArt,
                    Aufträege = x.Aufträge.ToArray(), Standorte = x.Standorte.ToArray(),
                }).ToArray();
        }

        /// <summary>
        /// The dynamic groups the person (and participation) belongs to, of one kind or of all kinds
        /// (null, Dynamisch). Without checkAlways nothing is checked while dynamic groups are off.
        /// </summary>
        public static IEnumerable<DynGruppen> GetGruppenByIDs(int? personID, int? teilnahmeID = null, bool checkAlways = false, GruppenArt? GruppenArt = null)
        {
            if (personID == null || (!checkAlways && !App.ClientDbSettings.DynamicGroupsEnabled)) return [];
            int? art = GruppenArt switch
            {
                Raldero.Types.Enums.GruppenArt.Teilnehmer or Raldero.Types.Enums.GruppenArt.Lernende or Raldero.Types.Enums.GruppenArt.Tn_AlleReg_TnRegKat => (int)Raldero.Types.Enums.GruppenArt.Teilnehmer,
                Raldero.Types.Enums.GruppenArt.Mitarbeiter or Raldero.Types.Enums.GruppenArt.MA or Raldero.Types.Enums.GruppenArt.Mitarbeitende => (int)Raldero.Types.Enums.GruppenArt.Mitarbeiter,
                Raldero.Types.Enums.GruppenArt.Mitglieder or Raldero.Types.Enums.GruppenArt.Mitglied => (int)Raldero.Types.Enums.GruppenArt.Mitglieder,
                Raldero.Types.Enums.GruppenArt.Fälle or Raldero.Types.Enums.GruppenArt.Fall => (int)Raldero.Types.Enums.GruppenArt.Fälle,
                _ => null,
            };
            return Gruppen().Where(g => (art == null || g.Art == art) && g.Contains(personID, teilnahmeID)).ToArray();
        }

        /// <summary>Checks a filter condition; returns the error text, or null when it can be used.</summary>
        public static string? CheckFilter(GruppenArt Art, string Filter)
        {
            if (string.IsNullOrWhiteSpace(Filter)) return null;
            try
            {
                var criteria = CriteriaOperator.Parse(Filter);
                Type type = Art switch
                {
                    GruppenArt.Mitarbeiter => typeof(DynGruppenMa),
                    GruppenArt.Mitglieder => typeof(DynGruppenMg),
                    GruppenArt.Fälle => typeof(DynGruppenFl),
                    _ => typeof(DynGruppenTn),
                };
                var evaluator = new ExpressionEvaluator(new EvaluatorContextDescriptorDefault(type), criteria, false);
                evaluator.Fit(Activator.CreateInstance(type)!);
                return null;
            }
            catch (Exception ex)
            {
                return ex.Message;
            }
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
