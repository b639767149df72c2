/*
 * Builds a flat, filterable view of cases for one Mandant by joining persons, their
 * Teilnahmeverlauf rows with Auftrag and Auftragstyp data, and a primary-Betreuer subquery, then
 * wrapping each loaded row in a DynGruppenFl object. The nested load classes only declare SQL
 * through FROM, JOIN, WHERE and COLUMN attributes, and qlData.LoadClassBase turns them into
 * queries. The static *Safe methods run one of three loads (everything, changed since a date, or
 * everything except given IDs) together with the two Merkmal loads inside one ExecuteFunction
 * call. They then hand each loaded row plus both Merkmal lists to the constructor, which keeps
 * only the Merkmale matching that row. LastChangeDatum combines the person's own change date with
 * the Verlauf and Auftrag dates.
 */
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using qlData = Priletra.life.data;

namespace Priletra.life
{
    /// <summary>
    /// Gruppe von Fällen aus DynGruppen - Beschreibung dieser Gruppe siehe DynGruppen2.DynGruppenFl
    /// </summary>
    public class DynGruppenFl : DynGruppenPersonBase
    {
        /// <summary>
        /// Verweist auf das Tabellen-Feld QBASE.Teilnahmeverlauf.ID
        /// </summary>
        public int? TvId;

        /// <summary>
        /// Verweist auf das Tabellen-Feld QBASE.Teilnahmeverlauf.AuftragID
        /// </summary>
        public int? AuftragId;

        /// <summary>
        /// Verweist auf das Tabellen-Feld QBASE.Teilnahmeverlauf.StandortID
        /// </summary>
        public int? StandortId;


        /// <summary>
        /// Name des primären Betreuers
        /// </summary>
        public Priletra.life.data.ValueTypeClasses.NameType _PrimärerBetreuer;


        /// <summary>
        /// QBASE.Auftraege.Anzeigename
        /// </summary>
        public string Auftrag;

        /// <summary>
        /// Teilnahmestatus des Logins bzw. Teilnahmeverlaufs als Integer-Wert
        /// </summary>
        public int? _Status;

        /// <summary>
        /// Erstell-Datum des Falls
        /// </summary>
        public DateTime? TvErstelltDatum;

        /// <summary>
        /// Änderungs-Datum des Falls
        /// </summary>
        public DateTime? TvGeändertDatum;

        /// <summary>
        /// Erstell-Datum der Maßnahme
        /// </summary>
        public DateTime? AuftragErstelltDatum;


        /// <summary>
        /// Änderungs-Datum der Maßnahme
        /// </summary>
        public DateTime? AuftragGeändertDatum;

        /// <summary>
        /// Initiiert die Gruppe ohne vorbelegte Daten
        /// </summary>
        public DynGruppenFl()
        {

        }

        /// <summary>
        /// Initiiert die Gruppe mit vorbelegten Daten
        /// </summary>
        /// <param name="Loaded">vorbelegte Daten</param>
        /// <param name="Merkmale">vorausgeladene Teilnahmeverlaufs-Merkmals-Betriffe</param>
        public DynGruppenFl(DynGruppenFl.LoadDynGruppenFl Loaded, IEnumerable<DynGruppenPerson.LoadDynGruppenFFTv> Merkmale, IEnumerable<DynGruppenPerson.LoadDynGruppenFFTn> PsMerkmale) : base(
            Loaded,
            Merkmale.Where(x => Loaded.TvId.HasValue && x.TvID == Loaded.TvId.Value)
                .Select(x => new DynGruppenPersonBase.DynGruppenFF()
                {
                    ID = x.MerkmalID,
                    Wert = x.Wert
                })
                .ToArray(),
            PsMerkmale.Where(x => x.TnID == Loaded.ID)
                .Select(x => new DynGruppenPersonBase.DynGruppenFF()
                {
                    ID = x.MerkmalID,
                    Wert = x.Wert
                })
                .ToArray()
        )
        {
            // MandantenId is not declared in this class, so it comes from DynGruppenPersonBase. It
            // is set from the Fälle row's MandantID, which the WHERE on LoadDynGruppenFl already
            // restricts to the requested Mandant.
            this.MandantenId = Loaded.MandantID;
            // TvId stays null for a person without any Verlauf row, because the join to the
            // Teilnahmeverlauf subquery is a left outer join. The base-constructor call above then
            // passes an empty Tv Merkmal array for that person.
            this.TvId = Loaded.TvId;
            this.AuftragId = Loaded.AuftragID;
            this.StandortId = Loaded.StandortID;

            // PrimärerBetreuerName always returns a new NameType, even when the left join to pz
            // found nothing and all four parts are null. Objects built here therefore never have a
            // null _PrimärerBetreuer; only the parameterless constructor leaves it null, which
            // PrimärerBetreuer handles with ?.
            this._PrimärerBetreuer = Loaded.PrimärerBetreuerName();
            // Copied exactly as loaded from Fälle.Fallbezeichnung; this constructor applies no
            // fallback to Maßnahmekurzname when it is empty.
            this.Fallbezeichnung = Loaded.Fallbezeichnung;

            // Auftrag and Maßnahmekurzname receive the same value, the Auftraege.Anzeigename
            // column carried through the tv subquery.
            this.Auftrag = Loaded.Maßnahmekurzname;
            this.Maßnahmekurzname = Loaded.Maßnahmekurzname;
            this.Maßnahmetyp = Loaded.Maßnahmetyp;
            this.GesetzlicheGrundlage = Loaded.GesetzlicheGrundlage;

            // Eintritt and Austritt come from the Verlauf's ZeitraumVon and ZeitraumBis via the
            // subquery's renamed columns.
            this.Eintritt = Loaded.Eintritt;
            this.Austritt = Loaded.Austritt;

            this.FörderzeitraumVom = Loaded.FoerderZeitraumVon;
            this.FörderzeitraumBis = Loaded.FoerderZeitraumBis;

            // The raw int is kept here; the Status property casts it to Teilnahmestatus on every
            // read and returns null when no Verlauf was joined.
            this._Status = Loaded.Status;

            // These four dates feed LastChangeDatum. Each is nullable here even where the source
            // column is not, because of the left outer join.
            this.TvErstelltDatum = Loaded.VerlaufErstelltDatum;
            this.TvGeändertDatum = Loaded.VerlaufGeaendertDatum;

            // The Auftrag dates are stored separately from the Verlauf dates so that a change to
            // the Maßnahme alone also moves LastChangeDatum.
            this.AuftragErstelltDatum = Loaded.AuftragErstelltDatum;
            this.AuftragGeändertDatum = Loaded.AuftragGeaendertDatum;
        }

        /// <summary>
        /// Name des primären Betreuers
        /// </summary>
        [FilterColumnInfo(253)]
        public string PrimärerBetreuer => _PrimärerBetreuer?.ToString(qlData.ValueTypeClasses.NameType.NameFormat.AnredeVornameNachname);

        /// <summary>
        /// QBASE.Teilnahmeverlauf.Fallbezeichnung oder wenn diese nicht gesetzt ist der Maßnahmekurzname
        /// </summary>
        [FilterColumnInfo(200)]
        public string Fallbezeichnung { get; set; }

        /// <summary>
        /// Maßnahmekurzname des Falls
        /// </summary>
        public string Maßnahmekurzname {  get; set; }

        /// <summary>
        /// Maßnahmetyp des Falls
        /// </summary>
        public string Maßnahmetyp { get; set; }

        /// <summary>
        /// Gesetzliche Grundlage des Falls
        /// </summary>
        public string GesetzlicheGrundlage { get; set; }

        /// <summary>
        /// Eintritts-Datum des Falls
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Eintritt { get; set; }

        /// <summary>
        /// Austritts-Datum des Falls
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Austritt { get; set; }

        /// <summary>
        /// Förder-Zeitraum ab des Falls
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? FörderzeitraumVom { get; set; }

        /// <summary>
        /// Förderzeitraum bis des Falls
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? FörderzeitraumBis { get; set; }

        /// <summary>
        /// QBASE.Teilnahmeverlauf.Status
        /// </summary>
        public Raldero.Types.Enums.Teilnahmestatus? Status => _Status == null ? null : (Raldero.Types.Enums.Teilnahmestatus)_Status;

        /// <summary>
        /// Bemerkungen zur Maßnahme des Falls
        /// </summary>
        public string MaßnahmeBemerkungen { get; set; }

        
        /// <summary>
        /// Returns the latest of five timestamps: the base class's own value and the Verlauf and
        /// Auftrag created and changed dates. For example, if only the Auftrag was renamed after
        /// everything else, AuftragGeändertDatum wins the Max.
        /// </summary>
        public override DateTime LastChangeDatum()
        {
            // SaveDatum must yield a DateTime for each nullable date, since the array's element
            // type is fixed by base.LastChangeDatum() and Max over it is returned as DateTime.
            return new[]
            {
                base.LastChangeDatum(),
                SaveDatum(TvErstelltDatum),
                SaveDatum(TvGeändertDatum),
                SaveDatum(AuftragErstelltDatum),
                SaveDatum(AuftragGeändertDatum)
            }.Max();
        }

        /// <summary>
        /// Delta load. It returns one DynGruppenFl per row whose person, Verlauf, Auftrag,
        /// PersonenInfos or BerufsdatenAusbildungen record was created or changed after
        /// ChangesSince.
        /// </summary>
        internal static IEnumerable<DynGruppenFl> LoadChangesSafe(qlData.QlDataContext db, int MandantID, DateTime ChangesSince)
        {
            (var Persons, var TnMerkmale, var TvMerkmale) = qlData.QlDataContext.ExecuteFunction(db, d =>
            {
                // The Merkmal loads below depend on these rows, so this query must run first
                // inside the same ExecuteFunction callback and data context d.
                var Persons = LoadDynGruppenFl.LoadChanges(MandantID, ChangesSince, d);

                // Only rows that actually have a Verlauf contribute an ID to the Tv Merkmal load.
                // A person with several Verlauf rows appears once per row, so their person ID may
                // repeat in the next line.
                var TvMerkmale = DynGruppenPerson.LoadDynGruppenFFTv.Load(Persons.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                // Tn Merkmale are keyed by the person ID (x.ID). This is the same key the
                // constructor matches against TnID.
                var TnMerkmale = DynGruppenPerson.LoadDynGruppenFFTn.Load(Persons.Select(x => x.ID), d);

                // The order of the tuple (persons, Tn, Tv) must match the deconstruction above.
                // Swapping the two Merkmal lists would compile but hand Tn Merkmale to the Tv
                // parameter.
                return Tuple.Create(Persons, TnMerkmale, TvMerkmale);
            });


            // The constructor receives the complete Merkmal lists and filters them itself for each
            // row. Each created object therefore scans both lists once, and the returned sequence
            // is built lazily on enumeration.
            return Persons.Select(x => new DynGruppenFl(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Loads all cases of the Mandant except those already known to the caller. A case is
        /// identified by its TvId, and a person without a Verlauf by their person ID; the exact
        /// rules are in LoadDynGruppenFl.LoadWithoutIDs.
        /// </summary>
        internal static IEnumerable<DynGruppenFl> LoadWithoutIDsSafe(qlData.QlDataContext db, int MandantID, IEnumerable<int> TnIDs, IEnumerable<int> TvIDs)
        {
            (var Persons, var TnMerkmale, var TvMerkmale) = qlData.QlDataContext.ExecuteFunction(db, d =>
            {
                // If both ID lists are empty, LoadWithoutIDs returns an empty array without
                // querying. In that case the two Merkmal loads receive empty ID sequences.
                var Persons = LoadDynGruppenFl.LoadWithoutIDs(MandantID, TnIDs, TvIDs, d);

                var TvMerkmale = DynGruppenPerson.LoadDynGruppenFFTv.Load(Persons.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                var TnMerkmale = DynGruppenPerson.LoadDynGruppenFFTn.Load(Persons.Select(x => x.ID), d);

                return Tuple.Create(Persons, TnMerkmale, TvMerkmale);
            });


            // The argument order (row, Tv Merkmale, Tn Merkmale) matches the constructor's
            // (Merkmale, PsMerkmale) parameters.
            return Persons.Select(x => new DynGruppenFl(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Full load of every case of the Mandant, with the same three-step pattern as
        /// LoadChangesSafe but without a date filter.
        /// </summary>
        internal static IEnumerable<DynGruppenFl> LoadSafe(qlData.QlDataContext db, int MandantID)
        {
            (var Fall, var TnMerkmale, var TvMerkmale) = qlData.QlDataContext.ExecuteFunction(db, d =>
            {
                // The result is named Persons inside the callback but Fall outside; both hold the
                // same LoadDynGruppenFl rows.
                var Persons = LoadDynGruppenFl.Load(MandantID, d);

                var TvMerkmale = DynGruppenPerson.LoadDynGruppenFFTv.Load(Persons.Where(x => x.TvId.HasValue).Select(x => x.TvId.Value), d);
                var TnMerkmale = DynGruppenPerson.LoadDynGruppenFFTn.Load(Persons.Select(x => x.ID), d);

                return Tuple.Create(Persons, TnMerkmale, TvMerkmale);
            });


            // One object is created per joined person/Verlauf row, so a person with three Verlauf
            // rows yields three DynGruppenFl objects.
            return Fall.Select(x => new DynGruppenFl(x, TvMerkmale, TnMerkmale));
        }

        /// <summary>
        /// Counts the rows the full load would cover, without creating objects or loading Merkmale.
        /// </summary>
        internal static int LoadCountSafe(qlData.QlDataContext db, int MandantID)
        {
            // This delegates to the nested class, which wraps the count in its own ExecuteFunction
            // call.
            return LoadDynGruppenFl.LoadCountSafe(MandantID, db);
        }

        /// <summary>
        /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [0]
        /// </summary>
        [qlData.JOIN(qlData.QBASE.PersonenBase, qlData.QBASE.Fälle, 12)]
        [qlData.WHERE(qlData.QBASE.Fälle, "MandantID =", " @p0 ")]
        public class LoadDeletedDynGruppenFl : DynGruppenPersonBase.LoadDeletedDynGruppenTv
        {
            public static IEnumerable<LoadDeletedDynGruppenFl> LoadSafe(int MandantID, DateTime LastCheck, qlData.QlDataContext db = null)
            {
                // The tuple carries db and both arguments into ExecuteFunction, so the lambda
                // reads them from x instead of capturing the method's parameters.
                return qlData.QlDataContext.ExecuteFunction(Tuple.Create(db, MandantID, LastCheck), x => Load<LoadDeletedDynGruppenFl>(x.Item1, [x.Item2, x.Item3]));
            }
        }

        /// <summary>
        /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [1]. Befüllt die für den Ladevorgang [0] benötigten SELECT-Unterabfrage. Siehe: LoadDynGruppenPersonTv_TeilnahmeverlaufSubQuery
        /// </summary>
        [qlData.FROM(qlData.QBASE.Teilnahmeverlauf)]
        [qlData.JOIN(qlData.QBASE.Teilnahmeverlauf, qlData.QBASE.Auftraege, 3)]
        [qlData.JOIN(qlData.QBASE.Auftraege, qlData.QBASE.AuftraegeTypen, 4, qlData.JOIN.Jointype.LeftOuter)]
        [qlData.WHERE(qlData.QBASE.Teilnahmeverlauf, "TechDatenGeloescht = 0", " AND ", qlData.QBASE.Teilnahmeverlauf, "TechDatenArchiviert = 0")]
        [qlData.WHERE(qlData.QBASE.Auftraege, "TechDatenGeloescht = 0", " AND ", qlData.QBASE.Auftraege, "TechDatenArchiviert = 0")]
        public class LoadDynGruppenFl_TeilnahmeverlaufSubQuery : qlData.LoadClassBase
        {
            /// <summary>
            /// die ID des Verlaufssatzes
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "ID")]
            public int TvId { get; set; }

            /// <summary>
            /// die ID des Teilnehmers
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "TeilnehmerID")]
            public int? TeilnehmerID { get; set; }

            /// <summary>
            /// die AuftagsID mit der der Teilnehmer verknüpft ist
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "AuftragID")]
            public int? AuftragID { get; set; }

            /// <summary>
            /// der Status dieser Teilnehmer/Auftrag Verknüpfung
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "Status")]
            public int Status { get; set; }

            /// <summary>
            /// Eintrittsdatum des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "ZeitraumVon")]
            public DateTime? Eintritt { get; set; }

            /// <summary>
            /// Austrittsdatum des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "ZeitraumBis")]
            public DateTime? Austritt { get; set; }

            /// <summary>
            /// Förderzeitraum ab des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "FoerderZeitraumVon")]
            public DateTime? FoerderZeitraumVon { get; set; }

            /// <summary>
            /// Förderzeitraum bis des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "FoerderZeitraumBis")]
            public DateTime? FoerderZeitraumBis { get; set; }

            /// <summary>
            /// Erstelldatum des Verlaufs
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "TechDatenErstelltDatum")]
            public DateTime TechDatenErstelltDatum { get; set; }

            /// <summary>
            /// Änderungsdatum des Verlaufs
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Teilnahmeverlauf, "TechDatenGeaendertDatum")]
            public DateTime? TechDatenGeaendertDatum { get; set; }

            /// <summary>
            /// ID des Standorts des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN("(SELECT TOP(1) StandortID FROM (SELECT ts.StandortID FROM (SELECT TOP(1) IstExtern, StandortID FROM QBASE.TeilnahmeverlaufsStufen WHERE TeilnahmeverlaufsStufen.TechDatenGeloescht = 0 AND NOT TeilnahmeverlaufsStufen.RealerZeitraumVon IS NULL AND TeilnahmeverlaufsStufen.RealerZeitraumVon <= CURRENT_TIMESTAMP AND TeilnahmeverlaufsStufen.TeilnahmeverlaufID = Teilnahmeverlauf.ID ORDER BY CASE WHEN (TeilnahmeverlaufsStufen.RealerZeitraumBis IS NULL OR TeilnahmeverlaufsStufen.RealerZeitraumBis >= CURRENT_TIMESTAMP) THEN 1 ELSE 0 END DESC, TeilnahmeverlaufsStufen.RealerZeitraumVon DESC, TeilnahmeverlaufsStufen.RealerZeitraumBis ASC, TeilnahmeverlaufsStufen.GeplanterZeitraumVon DESC, TeilnahmeverlaufsStufen.GeplanterZeitraumBis ASC) AS ts WHERE ts.IstExtern = 0 AND NOT ts.StandortID IS NULL UNION ALL SELECT TOP(1) StandortID FROM QBASE.AuftraegeDurchführungsorte WHERE AuftraegeDurchführungsorte.AuftragID = Auftraege.ID AND TechDatenGeloescht = 0 AND GültigkeitszeitraumVon > CURRENT_TIMESTAMP ORDER BY GültigkeitszeitraumVon ASC UNION ALL SELECT Auftraege.StandortID) AS _)")]
            public int? StandortID { get; set; }

            /// <summary>
            /// Anzeigename der Maßnahme des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Auftraege, "Anzeigename")]
            public string Maßnahmekurzname { get; set; }

            /// <summary>
            /// Gesetzliche Grundlage der Maßnahme des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Auftraege, "GesetzlicheGrundlage")]
            public string GesetzlicheGrundlage { get; set; }

            /// <summary>
            /// Erstellt-Datum der Maßnahme des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Auftraege, "TechDatenErstelltDatum")]
            public DateTime AuftragTechDatenErstelltDatum { get; set; }

            /// <summary>
            /// Änderungs-Datum der Maßnahme des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Auftraege, "TechDatenGeaendertDatum")]
            public DateTime? AuftragTechDatenGeaendertDatum { get; set; }


            /// <summary>
            /// Anzeigename des Maßnahmetyps des Falls
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.AuftraegeTypen, "Kurzname")]
            public string Maßnahmetyp { get; set; }
        }

        /// <summary>
        /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [2]
        /// </summary>
        [qlData.JOIN(qlData.QBASE.PersonenBase, qlData.QBASE.Fälle, 12)]
        [qlData.JOIN(qlData.QBASE.Fälle, typeof(LoadDynGruppenFl_TeilnahmeverlaufSubQuery), "tv", "tv.TeilnehmerID = PersonenBase.ID", qlData.JOIN.Jointype.LeftOuter)]
        [qlData.JOIN("tv", typeof(LoadDynGruppenTn_PrimärerBetreuerSubQuery), "pz", "tv.TvID = pz.TeilnahmeverlaufID", qlData.JOIN.Jointype.LeftOuter)]
        [qlData.WHERE(qlData.QBASE.Fälle, "MandantID =", " @p0 ")]
        public class LoadDynGruppenFl : LoadDynGruppenPersonBase
        {
            /// <summary>
            /// QBASE.Teilnahmeverlauf.Fallbezeichnung oder wenn diese nicht gesetzt ist der Maßnahmekurzname
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Fälle, "Fallbezeichnung")]
            public string Fallbezeichnung { get; set; }

            /// <summary>
            /// QBASE.Fälle.MandantID
            /// </summary>
            [qlData.LoadClassBase.COLUMN(qlData.QBASE.Fälle, "MandantID")]
            public int MandantID { get; set; }

            /// <summary>
            /// This is the left-joined Verlauf ID, which is null when a person has no Verlauf row.
            /// The WHERE clauses of the nested filter classes below test it with tv.TvID IS NULL.
            /// </summary>
            [qlData.LoadClassBase.COLUMN("tv.TvId")]
            public int? TvId { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.AuftragID")]
            public int? AuftragID { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.Eintritt")]
            public DateTime? Eintritt { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.Austritt")]
            public DateTime? Austritt { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.FoerderZeitraumVon")]
            public DateTime? FoerderZeitraumVon { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.FoerderZeitraumBis")]
            public DateTime? FoerderZeitraumBis { get; set; }

            /// <summary>
            /// These columns are non-nullable in the subquery but nullable here, because the outer
            /// join yields NULL for persons without a Verlauf.
            /// </summary>
            [qlData.LoadClassBase.COLUMN("tv.TechDatenErstelltDatum")]
            public DateTime? VerlaufErstelltDatum { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.TechDatenGeaendertDatum")]
            public DateTime? VerlaufGeaendertDatum { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.AuftragTechDatenErstelltDatum")]
            public DateTime? AuftragErstelltDatum { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.AuftragTechDatenGeaendertDatum")]
            public DateTime? AuftragGeaendertDatum { get; set; }

            /// <summary>
            /// Status likewise becomes nullable through the outer join and is later cast to
            /// Teilnahmestatus.
            /// </summary>
            [qlData.LoadClassBase.COLUMN("tv.Status")]
            public int? Status { get; set; }

            /// <summary>
            /// This is the subquery's computed column, which takes the first non-null of three
            /// candidates. First is the StandortID of the chosen internal, already-started Stufe;
            /// ordering prefers a Stufe still running now, then the latest real start. Next is the
            /// earliest future Durchführungsort of the Auftrag, and last is Auftraege.StandortID.
            /// </summary>
            [qlData.LoadClassBase.COLUMN("tv.StandortID")]
            public int? StandortID { get; set; }

            [qlData.LoadClassBase.COLUMN("tv.GesetzlicheGrundlage")]
            public string GesetzlicheGrundlage { get; set; }

            /// <summary>
            /// Maßnahmekurzname here is Auftraege.Anzeigename under the subquery's alias;
            /// Maßnahmetyp below is AuftraegeTypen.Kurzname. It is null when the left join to the
            /// type finds nothing.
            /// </summary>
            [qlData.LoadClassBase.COLUMN("tv.Maßnahmekurzname")]
            public string Maßnahmekurzname { get; set; }


            [qlData.LoadClassBase.COLUMN("tv.Maßnahmetyp")]
            public string Maßnahmetyp { get; set; }


            /// <summary>
            /// PrimärerBetreuerTitel
            /// </summary>
            [qlData.LoadClassBase.COLUMN("pz.NameTitel")]
            public string PrimärerBetreuerTitel { get; set; }

            /// <summary>
            /// PrimärerBetreuerAnrede
            /// </summary>
            [qlData.LoadClassBase.COLUMN("pz.NameAnrede")]
            public string PrimärerBetreuerAnrede { get; set; }

            /// <summary>
            /// PrimärerBetreuerVorname
            /// </summary>
            [qlData.LoadClassBase.COLUMN("pz.NameVorname")]
            public string PrimärerBetreuerVorname { get; set; }

            /// <summary>
            /// PrimärerBetreuerNachname
            /// </summary>
            [qlData.LoadClassBase.COLUMN("pz.NameNachname")]
            public string PrimärerBetreuerNachname { get; set; }

            /// <summary>
            /// erzeugt einen Namen aus dem Titel, Anrede, Vorname und Nachname des primären Betreuers
            /// </summary>
            public qlData.ValueTypeClasses.NameType PrimärerBetreuerName()
            {
                // Builds a new NameType from the four pz columns on every call without caching.
                // Each call therefore returns a separate object, and all parts are null when no
                // primary Betreuer was joined.
                return new qlData.ValueTypeClasses.NameType
                {
                    Titel = this.PrimärerBetreuerTitel,
                    Anrede = this.PrimärerBetreuerAnrede,
                    Vorname = this.PrimärerBetreuerVorname,
                    Nachname = this.PrimärerBetreuerNachname
                };
            }

            /// <summary>
            /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [4]
            /// </summary>
            [qlData.WHERE("(", " NOT ", "tv.TvID IS NULL", " OR ", " NOT ", qlData.QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ", ")", " AND ", "(", "tv.TvID IS NULL", " OR ", " NOT ", "tv.TvID IN", " (SELECT ID FROM @IDList2) ", ")")]
            public class LoadDynGruppenFlWithIDs : LoadDynGruppenFl
            {
            }

            /// <summary>
            /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [4]
            /// </summary>
            [qlData.WHERE(" NOT ", "tv.TvID IS NULL", " OR ", " NOT ", qlData.QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenFlWithTnIDs : LoadDynGruppenFl
            {
            }

            /// <summary>
            /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [4]
            /// </summary>
            [qlData.WHERE("tv.TvID IS NULL", " OR ", " NOT ", "tv.TvID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenFlWithTvIDs : LoadDynGruppenFl
            {
            }

            /// <summary>
            /// Speicherklasse für den Ladevorgang generischer Gruppen mit Fällen [5]
            /// </summary>
            [qlData.WHERE(qlData.QBASE.PersonenBase, "TechDatenErstelltDatum >", " @p2 ", " OR ", qlData.QBASE.PersonenBase, "TechDatenGeaendertDatum >", " @p2 ", " OR ", "tv.TechDatenErstelltDatum >", " @p2 ", " OR ", "tv.TechDatenGeaendertDatum >", " @p2 ", " OR ", "tv.AuftragTechDatenErstelltDatum >", " @p2 ", " OR ", "tv.AuftragTechDatenGeaendertDatum >", " @p2 ", " OR ", qlData.QBASE.PersonenInfos, "TechDatenErstelltDatum >", " @p2 ", " OR ", qlData.QBASE.PersonenInfos, "TechDatenGeaendertDatum >", " @p2 ", " OR ", qlData.ZALLELIO.BerufsdatenAusbildungen, "TechDatenErstelltDatum >", " @p2 ", " OR ", qlData.ZALLELIO.BerufsdatenAusbildungen, "TechDatenGeaendertDatum >", " @p2 ")]
            public class LoadChangedDynGruppenFl : LoadDynGruppenFl
            {
            }

            public static IEnumerable<LoadDynGruppenFl> LoadWithoutIDs(int MandantID, IEnumerable<int> TnIds, IEnumerable<int> TvIds, qlData.QlDataContext db)
            {
                // TnIds and TvIds are each enumerated by Any() here and again by the query, so
                // both sequences are read more than once.
                if (TnIds.Any())
                {
                    // Both lists are non-empty: LoadDynGruppenFlWithIDs expects TnIds as @IDList1
                    // and TvIds as @IDList2, so the order inside the second array matters.
                    if (TvIds.Any())
                    {
                        // The first array holds the scalar parameters in slot order: MandantID for
                        // @p0, then the Zuständigkeitsart Leistungsteilnehmer.
                        return qlData.LoadClassBase.Load<LoadDynGruppenFlWithIDs>(db,
                        [MandantID, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer],
                        [TnIds, TvIds]);
                    }
                    else
                    {
                        // Only TnIds: the TvIds filter is left out entirely, so every row that has
                        // a Verlauf is returned.
                        return qlData.LoadClassBase.Load<LoadDynGruppenFlWithTnIDs>(db,
                        [MandantID, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer],
                        [TnIds]);
                    }
                }
                else if (TvIds.Any())
                {
                    // Only TvIds: here the TvIds list is bound to @IDList1, because
                    // LoadDynGruppenFlWithTvIDs refers to that name.
                    return qlData.LoadClassBase.Load<LoadDynGruppenFlWithTvIDs>(db,
                        [MandantID, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer],
                        [TvIds]);
                }
                else
                {
                    // With both lists empty the method queries nothing and returns no rows at all,
                    // not the full set of cases.
                    return Array.Empty<LoadDynGruppenFl>();
                }
            }

            public static IEnumerable<LoadDynGruppenFl> LoadChanges(int MandantID, DateTime ChangesDate, qlData.QlDataContext db)
            {
                // A row qualifies if any one of ten created or changed timestamps is later than
                // ChangesDate. These cover the person, the Verlauf, the Auftrag, PersonenInfos and
                // BerufsdatenAusbildungen.
                return qlData.LoadClassBase.Load<LoadChangedDynGruppenFl>(db,
                    [MandantID, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer, ChangesDate]);
            }

            /// <summary>
            /// Loads every person/Verlauf row of the Mandant, with only the MandantID condition and
            /// the class's joins applied.
            /// </summary>
            public static IEnumerable<LoadDynGruppenFl> Load(int MandantID, qlData.QlDataContext db)
            {
                // Uses the same two scalar slots as the other loads, so the parameter positions
                // stay aligned across all variants.
                return qlData.LoadClassBase.Load<LoadDynGruppenFl>(db,
                                     [MandantID, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer]);
            }

            /// <summary>
            /// Unlike the other static loads of this class, this one opens its own ExecuteFunction
            /// scope from db.
            /// </summary>
            internal static int LoadCountSafe(int MandantID, qlData.QlDataContext db)
            {
                // Passes the same parameters as Load, with "ID, TvId" as the column argument. Both
                // columns are needed because one person can occupy several rows, one per Verlauf.
                return qlData.QlDataContext.ExecuteFunction(Tuple.Create(db, MandantID), x => qlData.LoadClassBase.Count<LoadDynGruppenFl>(x.Item1, [x.Item2, Raldero.Types.Enums.Zuständigkeitsarten.Leistungsteilnehmer], "ID, TvId"));
            }

        }
    }
}
