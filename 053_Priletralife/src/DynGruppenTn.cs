/*
 * Turns database rows about the participants of one Mandant into DynGruppenTn objects, filling
 * null columns with defaults and attaching each row's Merkmal values. LoadDynGruppenTn and its
 * subclasses describe the query through attributes: persons are joined to participant data, to a
 * subquery of live Teilnahmeverläufe aliased tv, and to a primary Betreuer subquery aliased pz.
 * The rows are then filtered by Mandant and, in the subclasses, by change date or by excluded IDs.
 * LoadSafe, LoadChangesSafe and LoadWithoutIDsSafe each run inside QlDataContext.ExecuteFunction:
 * they load the rows, then the Tv and Tn Merkmale for the IDs in those rows, and pass all three
 * sets to the constructor, which picks out each row's own Merkmale. LastChangeDatum combines the
 * base timestamp with six loaded timestamps.
 */
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{

    /// <summary>
    /// Each instance holds one query row: a person combined with one Teilnahmeverlauf, or with
    /// none, because the tv join yields a separate row for each of a person's Teilnahmeverläufe.
    /// </summary>
    public class DynGruppenTn : DynGruppenPerson
    {
        /// <summary>
        /// Leaves every field at its default, so PrimärerBetreuer returns null and Kostenträger
        /// returns "Selbstzahler".
        /// </summary>
        public DynGruppenTn() : base()
        {
        }

        /// <summary>
        /// The base receives the loaded row plus two DynGruppenFF arrays. The first holds the Tv
        /// Merkmale whose TvID equals the row's TvId, and stays empty when TvId is null because the
        /// null check short-circuits. The second holds the Tn Merkmale whose TnID equals the row's
        /// ID. Each participant scans the full collections passed in, and ToArray runs the filters
        /// at construction time. Note the parameter order: Tv Merkmale come before Tn Merkmale.
        /// </summary>
        public DynGruppenTn(LoadDynGruppenTn Loaded, IEnumerable<LoadDynGruppenFFTv> Merkmale, IEnumerable<LoadDynGruppenFFTn> PS_Merkmale) : base(
            Loaded, 
            Merkmale.Where(x => Loaded.TvId != null && x.TvID == Loaded.TvId).Select(x => new DynGruppenFF()
            {
                ID = x.MerkmalID,
                Wert = x.Wert,
            }).ToArray(),
            PS_Merkmale.Where(x => x.TnID == Loaded.ID).Select(x => new DynGruppenFF()
            {
                ID = x.MerkmalID,
                Wert = x.Wert,
            }).ToArray())
        {
            MandantenId = Loaded.MandantenID;
            TvId = Loaded.TvId;
            AuftragId = Loaded.AuftragID;
            StandortId = Loaded.StandortID;
            // PrimärerBetreuerName builds a new NameType from the four pz columns even when the pz
            // join found nothing, so this field is set for every loaded row, possibly with all
            // parts null.
            _PrimärerBetreuer = Loaded.PrimärerBetreuerName();
            Maßnahmekurzname = Loaded.Maßnahmekurzname;
            Maßnahmetyp = Loaded.Maßnahmetyp;
            GesetzlicheGrundlage = Loaded.GesetzlicheGrundlage;
            // Nullable booleans from outer-joined columns become false, so a missing
            // TeilnehmerInfos, PersonenInfos or tv row reads as "no" rather than unknown.
            EmawAktiv = Loaded.EmawAktiv ?? false;
            // Open start dates map to DateTime.MinValue and open end dates to DateTime.MaxValue,
            // so range checks treat them as unbounded. For example, a set Eintritt with a null
            // Austritt gives a range from Eintritt up to DateTime.MaxValue, which contains every
            // later date.
            Eintritt = Loaded.Eintritt ?? DateTime.MinValue;
            Austritt = Loaded.Austritt ?? DateTime.MaxValue;
            FörderzeitraumVom = Loaded.FoerderZeitraumVon ?? DateTime.MinValue;
            FörderzeitraumBis = Loaded.FoerderZeitraumBis ?? DateTime.MaxValue;
            // Status and Kostenträger keep the raw loaded values in public fields, and the
            // computed properties of the same names derive the shown values from them.
            _Status = Loaded.Status;
            _Kostenträger = Loaded.Kostenträger;
            Rechtskreis = Loaded.Rechtskreis;
            ALGI = Loaded.ALGI ?? false;
            ALGII = Loaded.ALGII ?? false;
            Sozialhilfe = Loaded.Sozialhilfe ?? false;
            Härtefallregelung = Loaded.Härtefallregelung ?? false;
            Migrationshintergrund = Loaded.Migrationshintergrund ?? false;
            IstAussiedler = Loaded.Aussiedler ?? false;
            Arbeitserlaubnis = Loaded.Arbeitserlaubnis ?? false;
            RehaFall = Loaded.RehaFall ?? false;
            Familienstand = Loaded.Familienstand;
            // A null child count becomes 0, so missing data and no children look the same.
            AnzahlKinder = Loaded.AnzahlKinder ?? 0;
            KinderbetreuungErforderlich = Loaded.KinderbetreuungErforderlich ?? false;
            Führerscheinklassen = Loaded.Fuehrerscheinklassen;
            KfzVorhanden = Loaded.Kfzvorhanden ?? false;
            // These six nullable timestamps feed LastChangeDatum; the Tv and Auftrag ones are null
            // when the person has no tv row.
            TvErstelltDatum = Loaded.VerlaufErstelltDatum;
            TvGeändertDatum = Loaded.VerlaufGeaendertDatum;
            AuftragErstelltDatum = Loaded.AuftragErstelltDatum;
            AuftragGeändertDatum = Loaded.AuftragGeaendertDatum;
            tninfoErstelltDatum = Loaded.TeilnehmerinfoErstelltDatum;
            tninfoGeändertDatum = Loaded.TeilnehmerinfoGeaendertDatum;
        }

        /// <summary>
        /// Copied from the tv subquery. All three are null when the person has no live
        /// Teilnahmeverlauf, and a null TvId also means no Tv Merkmale were attached.
        /// </summary>
        public int? TvId;
        public int? AuftragId;
        public int? StandortId;

        /// <summary>
        /// Name des primären Betreuers
        /// </summary>
        public NameType _PrimärerBetreuer;

        /// <summary>
        /// Formats the Betreuer name as first name followed by last name. It is null only when
        /// _PrimärerBetreuer is null, as after the parameterless constructor.
        /// </summary>
        [FilterColumnInfo(253)]
        public string PrimärerBetreuer => _PrimärerBetreuer?.ToString(NameType.NameFormat.VornameNachname);
        /// <summary>
        /// Kurzname der Maßnahme
        /// </summary>
        public string Maßnahmekurzname { get; set; }

        /// <summary>
        /// Maßnahmetyp
        /// </summary>
        public string Maßnahmetyp { get; set; }

        /// <summary>
        /// Gesetzliche Grundlage
        /// </summary>
        public string GesetzlicheGrundlage { get; set; }

        /// <summary>
        /// Ist diese Teilnahme im EMAW enthalten?
        /// </summary>
        public bool EmawAktiv { get; set; }

        [FilterColumnInfo("1.1.1753", "31.12.9999")] 
        public DateTime Eintritt { get; set; }

        [FilterColumnInfo("1.1.1753", "31.12.9999")] 
        public DateTime Austritt { get; set; }

        [FilterColumnInfo("1.1.1753", "31.12.9999")] 
        public DateTime FörderzeitraumVom { get; set; }

        [FilterColumnInfo("1.1.1753", "31.12.9999")] 
        public DateTime FörderzeitraumBis { get; set; }
        /// <summary>
        /// Casts the stored integer to Teilnahmestatus without checking that it is a defined
        /// member, so any number passes through; null stays null.
        /// </summary>
        public Teilnahmestatus? Status => (_Status != null ? (Teilnahmestatus?)_Status : null);
        public int? _Status;

        /// <summary>
        /// Kurzname des Kostenträgers
        /// </summary>
        public string Kostenträger => _Kostenträger ?? "Selbstzahler";
        /// <summary>
        /// Only null maps to "Selbstzahler"; an empty string is returned unchanged. A null arrives
        /// here through the outer joins of the tv subquery, for example for a Teilnahmeverlauf
        /// without a debitor firm.
        /// </summary>
        public string _Kostenträger;

        /// <summary>
        /// Rechtskreis
        /// </summary>
        public string Rechtskreis { get; set; }

        /// <summary>
        /// Bezugsberechtigung ALG I
        /// </summary>
        public bool ALGI { get; set; }

        /// <summary>
        /// Bezugsberechtigung ALG II
        /// </summary>
        public bool ALGII { get; set; }

        /// <summary>
        /// Sozialhilfe vorhanden
        /// </summary>
        public bool Sozialhilfe { get; set; }

        /// <summary>
        /// Härtefallregelung
        /// </summary>
        public bool Härtefallregelung { get; set; }

        /// <summary>
        /// Migrationshintergrund
        /// </summary>
        public bool Migrationshintergrund { get; set; }

        /// <summary>
        /// Bescheid als Aussiedler
        /// </summary>
        public bool IstAussiedler { get; set; }

        /// <summary>
        /// Offizielle Erlaubnis zur Erwerbstätigkeit
        /// </summary>
        public bool Arbeitserlaubnis { get; set; }
        /// <summary>
        /// Gesundheitliche Einschränkung
        /// </summary>
        public bool RehaFall { get; set; }
        /// <summary>
        /// Familienstand
        /// </summary>
        [FilterColumnInfo(30)]
        public string Familienstand { get; set; }

        /// <summary>
        /// Anzahl der Kinder
        /// </summary>
        public int AnzahlKinder { get; set; }

        /// <summary>
        /// Kinderbetreuung erforderlich
        /// </summary>
        public bool KinderbetreuungErforderlich { get; set; }

        /// <summary>
        /// Führerscheinklassen
        /// </summary>
        [FilterColumnInfo(50)]
        public string Führerscheinklassen { get; set; }

        /// <summary>
        /// KFZ vorhanden
        /// </summary>
        public bool KfzVorhanden { get; set; }

        /// <summary>
        /// Puts the base timestamp and six SaveDatum results (the Tv, Auftrag and TeilnehmerInfos
        /// created and changed dates) into one array and returns its Max, so a change to any of
        /// these records moves the result. For example, if the Auftrag was edited after everything
        /// else, AuftragGeändertDatum decides.
        /// </summary>
        public override DateTime LastChangeDatum()
        {
            return new DateTime[] 
            { 
                base.LastChangeDatum(),
                SaveDatum(TvErstelltDatum),
                SaveDatum(TvGeändertDatum),
                SaveDatum(AuftragErstelltDatum),
                SaveDatum(AuftragGeändertDatum),
                SaveDatum(tninfoErstelltDatum),
                SaveDatum(tninfoGeändertDatum),
            }.Max();
        }
        public DateTime? TvErstelltDatum;

        public DateTime? TvGeändertDatum;

        public DateTime? AuftragErstelltDatum;

        public DateTime? AuftragGeändertDatum;

        public DateTime? tninfoErstelltDatum;

        public DateTime? tninfoGeändertDatum;

        /// <summary>
        /// Returns participants whose person, Teilnahmeverlauf, Auftrag, PersonenInfos,
        /// TeilnehmerInfos or BerufsdatenAusbildungen data was created or changed after
        /// ChangesSince, together with their Merkmale.
        /// </summary>
        internal static IEnumerable<DynGruppenTn> LoadChangesSafe(QlDataContext db, int MandantID, DateTime ChangesSince)
        {
            // All three loads run inside one ExecuteFunction call on the same context d. The tuple
            // comes back as participants, Tn Merkmale, Tv Merkmale, and the deconstructed names
            // must follow that order, or the two Merkmal sets would be swapped.
            var (Teilnehmer, TnMerkmale, TvMerkmale) = QlDataContext.ExecuteFunction(db, d =>
            {
                var tnListe = LoadDynGruppenTn.LoadChanges(MandantID, ChangesSince, d);
                // Rows without a Teilnahmeverlauf contribute no ID to the Tv Merkmal lookup, while
                // every row contributes its person ID to the Tn lookup.
                var tvMerkmale = LoadDynGruppenFFTv.Load(tnListe.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                var tnMerkmale = LoadDynGruppenFFTn.Load(tnListe.Select(x => x.ID), d);
                return Tuple.Create(tnListe, tnMerkmale, tvMerkmale);
            });
            // Select is deferred, so the DynGruppenTn objects are built when the caller enumerates
            // the result, after ExecuteFunction has returned, and each enumeration builds new
            // instances.
            return Teilnehmer.Select(x => new DynGruppenTn(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Runs the same pipeline as LoadChangesSafe but keeps only participants not already known
        /// under the given Tn and Tv IDs. With both lists empty, the participant load returns
        /// nothing and no objects are built.
        /// </summary>
        internal static IEnumerable<DynGruppenTn> LoadWithoutIDsSafe(QlDataContext db, int MandantID, IEnumerable<int> TnIDs, IEnumerable<int> TvIDs)
        {
            var (Teilnehmer, TnMerkmale, TvMerkmale) = QlDataContext.ExecuteFunction(db, d =>
            {
                var tnListe = LoadDynGruppenTn.LoadWithoutIDs(MandantID, TnIDs, TvIDs, d);
                var tvMerkmale = LoadDynGruppenFFTv.Load(tnListe.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                var tnMerkmale = LoadDynGruppenFFTn.Load(tnListe.Select(x => x.ID), d);
                return Tuple.Create(tnListe, tnMerkmale, tvMerkmale);
            });
            return Teilnehmer.Select(x => new DynGruppenTn(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Loads every participant row of the Mandant, with no change or ID filter.
        /// </summary>
        internal static IEnumerable<DynGruppenTn> LoadSafe(QlDataContext db, int MandantID)
        {
            var (Teilnehmer, TnMerkmale, TvMerkmale) = QlDataContext.ExecuteFunction(db, d =>
            {
                var tnListe = LoadDynGruppenTn.Load(MandantID, d);
                var tvMerkmale = LoadDynGruppenFFTv.Load(tnListe.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                var tnMerkmale = LoadDynGruppenFFTn.Load(tnListe.Select(x => x.ID), d);
                return Tuple.Create(tnListe, tnMerkmale, tvMerkmale);
            });
            return Teilnehmer.Select(x => new DynGruppenTn(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Delegates to the nested LoadCountSafe, which opens its own ExecuteFunction call.
        /// </summary>
        internal static int LoadCountSafe(QlDataContext db, int MandantID) =>
            LoadDynGruppenTn.LoadCountSafe(MandantID, db);

        #region OData Load

        [JOIN(QBASE.PersonenBase, QBASE.Teilnehmer, 0)]
        [JOIN(QBASE.Teilnehmer, QBASE.TeilnehmerInfos, 2, JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.PersonenBase, typeof(LoadDynGruppenTn_TeilnahmeverlaufSubQuery), "tv", "tv.TeilnehmerID = PersonenBase.ID", JOIN.Jointype.LeftOuter)]
        [JOIN("tv", typeof(LoadDynGruppenTn_PrimärerBetreuerSubQuery), "pz", "tv.TvID = pz.TeilnahmeverlaufID", JOIN.Jointype.LeftOuter)]
        [WHERE(QBASE.Teilnehmer, "MandantenID =", " @p0 ")]
        public class LoadDynGruppenTn : LoadDynGruppenPerson
        {
            [COLUMN(QBASE.Teilnehmer, nameof(MandantenID))] public int MandantenID { get; set; }

            [COLUMN(QBASE.TeilnehmerInfos, nameof(Rechtskreis))] public string Rechtskreis { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(RehaFall))] public bool? RehaFall { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(Migrationshintergrund))] public bool? Migrationshintergrund { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(ALGII))] public bool? ALGII { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(ALGI))] public bool? ALGI { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, "TechDatenErstelltDatum")] public DateTime? TeilnehmerinfoErstelltDatum { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, "TechDatenGeaendertDatum")] public DateTime? TeilnehmerinfoGeaendertDatum { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(Sozialhilfe))] public bool? Sozialhilfe { get; set; }
            /// <summary>
            /// Where the property name differs from the column, the string gives the real column,
            /// e.g. Härtefallregelung reads the column Härtefall.
            /// </summary>
            [COLUMN(QBASE.TeilnehmerInfos, "Härtefall")] public bool? Härtefallregelung { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, nameof(Arbeitserlaubnis))] public bool? Arbeitserlaubnis { get; set; }
            [COLUMN(QBASE.TeilnehmerInfos, "Aussiedler")] public bool? Aussiedler { get; set; }
            [COLUMN(QBASE.PersonenInfos, nameof(AnzahlKinder))] public int? AnzahlKinder { get; set; }
            [COLUMN(QBASE.PersonenInfos, nameof(Familienstand))] public string Familienstand { get; set; }
            [COLUMN(QBASE.PersonenInfos, "Fuehrerscheinklassen")] public string Fuehrerscheinklassen { get; set; }
            [COLUMN(QBASE.PersonenInfos, "Kfzvorhanden")] public bool? Kfzvorhanden { get; set; }
            [COLUMN(QBASE.PersonenInfos, "KinderBetreuung")] public bool? KinderbetreuungErforderlich { get; set; }
            /// <summary>
            /// Each tv. column names a property of LoadDynGruppenTn_TeilnahmeverlaufSubQuery, such
            /// as tv.AuftragTechDatenErstelltDatum. Renaming a subquery property without updating
            /// these strings breaks the query, and the nameof forms only match while both classes
            /// use the same property name.
            /// </summary>
            [COLUMN("tv." + nameof(TvId))] public int? TvId { get; set; }
            [COLUMN("tv." + nameof(AuftragID))] public int? AuftragID { get; set; }
            [COLUMN("tv." + nameof(Eintritt))] public DateTime? Eintritt { get; set; }
            [COLUMN("tv." + nameof(Austritt))] public DateTime? Austritt { get; set; }
            [COLUMN("tv." + nameof(EmawAktiv))] public bool? EmawAktiv { get; set; }
            [COLUMN("tv." + nameof(FoerderZeitraumVon))] public DateTime? FoerderZeitraumVon { get; set; }
            [COLUMN("tv." + nameof(FoerderZeitraumBis))] public DateTime? FoerderZeitraumBis { get; set; }
            [COLUMN("tv.TechDatenErstelltDatum")] public DateTime? VerlaufErstelltDatum {  get; set; }
            [COLUMN("tv.TechDatenGeaendertDatum")] public DateTime? VerlaufGeaendertDatum { get; set; }
            [COLUMN("tv.AuftragTechDatenErstelltDatum")] public DateTime? AuftragErstelltDatum { get; set; }
            [COLUMN("tv.AuftragTechDatenGeaendertDatum")] public DateTime? AuftragGeaendertDatum { get; set; }
            /// <summary>
            /// In the subquery Status is a non-null int, but the outer join can produce no tv row,
            /// so it is read as int? here.
            /// </summary>
            [COLUMN("tv." + nameof(Status))] public int? Status { get; set; }
            [COLUMN("tv." + nameof(StandortID))] public int? StandortID { get; set; }
            [COLUMN("tv." + nameof(GesetzlicheGrundlage))] public string GesetzlicheGrundlage { get; set; }
            [COLUMN("tv." + nameof(Maßnahmekurzname))] public string Maßnahmekurzname { get; set; }
            [COLUMN("tv." + nameof(Maßnahmetyp))] public string Maßnahmetyp { get; set; }
            [COLUMN("tv." + nameof(Kostenträger))] public string Kostenträger { get; set; }
            [COLUMN("pz.NameTitel")] public string PrimärerBetreuerTitel { get; set; }
            [COLUMN("pz.NameAnrede")] public string PrimärerBetreuerAnrede { get; set; }
            [COLUMN("pz.NameVorname")] public string PrimärerBetreuerVorname { get; set; }
            [COLUMN("pz.NameNachname")] public string PrimärerBetreuerNachname { get; set; }

            /// <summary>
            /// Returns a new NameType on each call, copying the four pz parts as they are,
            /// including nulls.
            /// </summary>
            public NameType PrimärerBetreuerName() =>
                new NameType()
                {
                    Titel = PrimärerBetreuerTitel,
                    Anrede = PrimärerBetreuerAnrede,
                    Vorname = PrimärerBetreuerVorname,
                    Nachname = PrimärerBetreuerNachname,
                };

            public static IEnumerable<LoadDynGruppenTn> LoadWithoutIDs(int MandantID, IEnumerable<int> TnIds, IEnumerable<int> TvIds, QlDataContext db)
            {
                if (TnIds.Any())
                    if (TvIds.Any())
                        return LoadClassBase.Load<LoadDynGruppenTnWithIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Bildungstraeger }, new IEnumerable<int>[] { TnIds, TvIds });
                    else
                        return LoadClassBase.Load<LoadDynGruppenTnWithTnIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Bildungstraeger }, new IEnumerable<int>[] { TnIds });
                else if (TvIds.Any())
                    return LoadClassBase.Load<LoadDynGruppenTnWithTvIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Bildungstraeger }, new IEnumerable<int>[] { TvIds });

                // Reached only when both lists are empty: no query runs and the caller gets an
                // empty array.
                return Array.Empty<LoadDynGruppenTn>();
            }

            [WHERE(QBASE.PersonenBase, "TechDatenErstelltDatum >", " @p2 ",
                    " OR ", QBASE.PersonenBase, "TechDatenGeaendertDatum >", " @p2 ",
                    " OR ", "tv.TechDatenErstelltDatum >", " @p2 ",
                    " OR ", "tv.TechDatenGeaendertDatum >", " @p2 ",
                    " OR ", "tv.AuftragTechDatenErstelltDatum >", " @p2 ",
                    " OR ", "tv.AuftragTechDatenGeaendertDatum >", " @p2 ",
                    " OR ", QBASE.PersonenInfos, "TechDatenErstelltDatum >", " @p2 ",
                    " OR ", QBASE.PersonenInfos, "TechDatenGeaendertDatum >", " @p2 ",
                    " OR ", QBASE.TeilnehmerInfos, "TechDatenErstelltDatum >", " @p2 ",
                    " OR ", QBASE.TeilnehmerInfos, "TechDatenGeaendertDatum >", " @p2 ",
                    " OR ", ZALLELIO.BerufsdatenAusbildungen, "TechDatenErstelltDatum >", " @p2 ",
                    " OR ", ZALLELIO.BerufsdatenAusbildungen, "TechDatenGeaendertDatum >", " @p2 ")]
            public class LoadChangedDynGruppenTn : LoadDynGruppenTn
            {
            }

            [WHERE("(", " NOT ", "tv.TvID IS NULL",
                " OR ", " NOT ", QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ", ")",
                " AND ",
                "(", "tv.TvID IS NULL", " OR ", " NOT ", "tv.TvID IN", " (SELECT ID FROM @IDList2) ", ")")]
            public class LoadDynGruppenTnWithIDs : LoadDynGruppenTn
            {
            }

            [WHERE(" NOT ", "tv.TvID IS NULL",
                " OR ", " NOT ", QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenTnWithTnIDs : LoadDynGruppenTn
            {
            }

            [WHERE("tv.TvID IS NULL", " OR ", " NOT ", "tv.TvID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenTnWithTvIDs : LoadDynGruppenTn
            {
            }

            public static IEnumerable<LoadDynGruppenTn> LoadChanges(int MandantID, DateTime ChangesDate, QlDataContext db = null) =>
                LoadClassBase.Load<LoadChangedDynGruppenTn>(db, new object[] { MandantID, Zuständigkeitsarten.Bildungstraeger, ChangesDate });

            public static IEnumerable<LoadDynGruppenTn> Load(int MandantID, QlDataContext db) =>
                LoadClassBase.Load<LoadDynGruppenTn>(db, new object[] { MandantID, Zuständigkeitsarten.Bildungstraeger });
            /// <summary>
            /// Passes db and MandantID as tuple state to ExecuteFunction and counts rows of the
            /// base query, with the same parameters as Load and no change or ID filter.
            /// </summary>
            public static int LoadCountSafe(int MandantID, QlDataContext db)
            {
                return QlDataContext.ExecuteFunction((db, MandantID), (x) => LoadClassBase.Count<LoadDynGruppenTn>(
                    x.db, new object[] { x.MandantID, Zuständigkeitsarten.Bildungstraeger })
                );
            }
        }

        [WHERE(QBASE.Teilnehmer, "MandantenID =", " @p0 ")]
        [JOIN(QBASE.PersonenBase, QBASE.Teilnehmer, 0)]
        public class LoadDeletedDynGruppenTn : LoadDeletedDynGruppenTv
        {
            /// <summary>
            /// Here the parameter array holds only MandantID and LastCheck, so LastCheck is the
            /// second parameter rather than the third, as ChangesDate is in LoadChanges.
            /// </summary>
            public static IEnumerable<LoadDeletedDynGruppenTn> LoadSafe(int MandantID, DateTime LastCheck, QlDataContext db = null) =>
                QlDataContext.ExecuteFunction((db, MandantID, LastCheck), x =>
                    LoadClassBase.Load<LoadDeletedDynGruppenTn>(x.db, new object[] { x.MandantID, x.LastCheck }));
        }

        /// <summary>
        /// Yields one row per Teilnahmeverlauf that is neither deleted nor archived. Its Auftrag is
        /// an inner join with the same condition, so a Teilnahmeverlauf whose Auftrag is deleted or
        /// archived drops out. The firm conditions sit in the outer join's ON clause, so a deleted
        /// debitor firm leaves Kostenträger null rather than removing the row, and DynGruppenTn
        /// then shows "Selbstzahler". A Teilnahmeverlauf with several AuftraegeDebitoren rows
        /// yields several rows.
        /// </summary>
        [FROM(QBASE.Teilnahmeverlauf)]
        [WHERE(QBASE.Teilnahmeverlauf, "TechDatenGeloescht = 0", " AND ", QBASE.Teilnahmeverlauf, "TechDatenArchiviert = 0")]
        [JOIN(QBASE.Teilnahmeverlauf, QBASE.Auftraege, 3)]
        [WHERE(QBASE.Auftraege, "TechDatenGeloescht = 0", " AND ", QBASE.Auftraege, "TechDatenArchiviert = 0")]
        [JOIN(QBASE.Auftraege, QBASE.AuftraegeTypen, 4, JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.Teilnahmeverlauf, QCASH.AuftraegeDebitoren, 9, JOIN.Jointype.LeftOuter)]
        [JOIN(QCASH.AuftraegeDebitoren, QBASE.FirmenBase, "AuftraegeDebitoren.DebitorID = FirmenBase.ID AND FirmenBase.TechDatenGeloescht = 0 AND FirmenBase.TechDatenArchiviert = 0", JOIN.Jointype.LeftOuter)]
        public class LoadDynGruppenTn_TeilnahmeverlaufSubQuery : LoadClassBase
        {
            [COLUMN(QBASE.Teilnahmeverlauf, "ID")] public int TvId { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(TeilnehmerID))] public int? TeilnehmerID { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(AuftragID))] public int? AuftragID { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(Status))] public int Status { get; set; }
            /// <summary>
            /// ZeitraumVon and ZeitraumBis become Eintritt and Austritt; DynGruppenTn turns their
            /// nulls into DateTime.MinValue and DateTime.MaxValue.
            /// </summary>
            [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumVon")] public DateTime? Eintritt { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, "ZeitraumBis")] public DateTime? Austritt { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(EmawAktiv))] public bool EmawAktiv { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(FoerderZeitraumVon))] public DateTime? FoerderZeitraumVon { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, nameof(FoerderZeitraumBis))] public DateTime? FoerderZeitraumBis { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, "TechDatenErstelltDatum")] public DateTime TechDatenErstelltDatum { get; set; }
            [COLUMN(QBASE.Teilnahmeverlauf, "TechDatenGeaendertDatum")] public DateTime? TechDatenGeaendertDatum { get; set; }
            /// <summary>
            /// The outer TOP(1) takes one row from a UNION ALL of three candidates, listed in this
            /// order. First is the Standort of the current stage: among started, undeleted stages,
            /// running ones are preferred, then the latest actual start, earliest end and planned
            /// dates, and it is used only if that stage is internal and has a Standort. Next is the
            /// Auftrag's earliest Durchführungsort whose validity starts after now, and last the
            /// Auftrag's own StandortID. An external current stage does not fall back to an older
            /// internal one, because the IstExtern filter runs after its TOP(1).
            /// </summary>
            [COLUMN(@"(SELECT TOP(1) StandortID FROM 
(SELECT ts.StandortID FROM 
(SELECT TOP(1) IstExtern, StandortID FROM QBASE.TeilnahmeverlaufsStufen WHERE TeilnahmeverlaufsStufen.TechDatenGeloescht = 0
AND NOT TeilnahmeverlaufsStufen.RealerZeitraumVon IS NULL
AND TeilnahmeverlaufsStufen.RealerZeitraumVon <= CURRENT_TIMESTAMP
AND TeilnahmeverlaufsStufen.TeilnahmeverlaufID = Teilnahmeverlauf.ID
ORDER BY 
CASE WHEN (TeilnahmeverlaufsStufen.RealerZeitraumBis IS NULL OR TeilnahmeverlaufsStufen.RealerZeitraumBis >= CURRENT_TIMESTAMP) THEN 1 ELSE 0 END DESC,
TeilnahmeverlaufsStufen.RealerZeitraumVon DESC,
TeilnahmeverlaufsStufen.RealerZeitraumBis ASC,
TeilnahmeverlaufsStufen.GeplanterZeitraumVon DESC,
TeilnahmeverlaufsStufen.GeplanterZeitraumBis ASC) AS ts
WHERE ts.IstExtern = 0 AND NOT ts.StandortID IS NULL
UNION ALL
SELECT TOP(1) StandortID FROM QBASE.AuftraegeDurchführungsorte
WHERE AuftraegeDurchführungsorte.AuftragID = Auftraege.ID
AND TechDatenGeloescht = 0
AND GültigkeitszeitraumVon > CURRENT_TIMESTAMP
ORDER BY GültigkeitszeitraumVon ASC
UNION ALL SELECT Auftraege.StandortID) AS _)")]
            public int? StandortID { get; set; }
            /// <summary>
            /// The Auftrag's Anzeigename serves as Maßnahmekurzname; the type's Kurzname comes
            /// through an outer join and may be null.
            /// </summary>
            [COLUMN(QBASE.Auftraege, "Anzeigename")] public string Maßnahmekurzname { get; set; }
            [COLUMN(QBASE.Auftraege, nameof(GesetzlicheGrundlage))] public string GesetzlicheGrundlage { get; set; }
            [COLUMN(QBASE.Auftraege, "TechDatenErstelltDatum")] public DateTime AuftragTechDatenErstelltDatum  { get; set; }
            [COLUMN(QBASE.Auftraege, "TechDatenGeaendertDatum")] public DateTime? AuftragTechDatenGeaendertDatum { get; set; }
            [COLUMN(QBASE.AuftraegeTypen, "Kurzname")] public string Maßnahmetyp { get; set; }
            /// <summary>
            /// Anzeigename of the debitor firm; null when there is no AuftraegeDebitoren row or the
            /// firm is deleted or archived.
            /// </summary>
            [COLUMN(QBASE.FirmenBase, "Anzeigename")] public string Kostenträger { get; set; }
        }
        #endregion
    }
}
