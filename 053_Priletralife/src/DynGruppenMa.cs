/*
 * Loads staff rows of one client from MandantenMitarbeiter with their Teilnahmeverlauf entry and
 * primary supervisor, and turns each row into a DynGruppenMa object. Each internal Safe method
 * runs two queries inside QlDataContext.ExecuteFunction. The first fetches the LoadDynGruppenMa
 * rows: all of them, those changed since a date, or all but excluded person IDs. The second
 * fetches the LoadDynGruppenFFTv values for the TvIds of those rows. Only after that call returns
 * are the rows mapped to objects, and each constructor picks its own feature values by TvId.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;
using static Priletra.life.DynGruppenMa.LoadDynGruppenMa;
using static Priletra.life.DynGruppenPerson.LoadDynGruppenPerson;

namespace Priletra.life
{
    /// <summary>
    /// One object per loaded row, so a person with several Teilnahmeverlauf entries yields several
    /// objects, each keyed by its TvId.
    /// </summary>
    public class DynGruppenMa: DynGruppenPerson
    {
        /// <summary>
        /// Teilnahmeverlauf ID, used in the constructor to select this object's feature values.
        /// </summary>
        public int TvId;
        public int? StandortId;
        public NameType _PrimärerBetreuer;

        /// <summary>
        /// Raw status number from the row; it stays null only when the parameterless constructor is
        /// used, because the loaded column is a non-nullable int.
        /// </summary>
        public int? _Status;
        public DateTime? TvErstelltDatum;
        public DateTime? TvGeändertDatum;


        public DynGruppenMa() { }
        /// <summary>
        /// Passes the base the feature values whose TvID equals this row's TvId, converted to
        /// DynGruppenFF, plus an empty second array. Each object scans the whole Merkmale sequence,
        /// so a shared list of n values is filtered once per row.
        /// </summary>
        public DynGruppenMa(LoadDynGruppenMa Loaded, IEnumerable<LoadDynGruppenFFTv> Merkmale)
            :base(Loaded,Merkmale.Where(x => x.TvID == Loaded.TvId).Select(x=> new DynGruppenPersonBase.DynGruppenFF() { ID =x.MerkmalID,Wert=x.Wert}).ToArray(), Array.Empty<DynGruppenPersonBase.DynGruppenFF>())
        {
            MandantenId = Loaded.MandantenId;
            TvId = Loaded.TvId;
            StandortId = Loaded.StandortID;
            _PrimärerBetreuer = Loaded.PrimärerBetreuerName();
            // The loaded column Ausstiegsgrund is exposed under the name Beendigungsgrund.
            Beendigungsgrund = Loaded.Ausstiegsgrund;
            IstLehrkraft = Loaded.IstLehrkraft;
            ArbeitsBeginn = Loaded.ArbeitsBeginn;
            ArbeitsEnde = Loaded.ArbeitsEnde;
            _Status = Loaded.Status;
            ArbeitsverhältnisBemerkungen = Loaded.Bemerkungen;

            // Always set here, since the loaded creation date is non-nullable; only the change
            // date can be null.
            TvErstelltDatum = Loaded.VerlaufTechDatenErstelltDatum;
            TvGeändertDatum = Loaded.VerlaufTechDatenGeaendertDatum;
        }



        /// <summary>
        /// Shown as "surname, title" through NameFormat.NachnameVornameTitel. The name object is always
        /// built, so with no primary supervisor its parts are all null.
        /// </summary>
        [FilterColumnInfo(253)]
        public string? PrimärerBetreuer => _PrimärerBetreuer?.ToString(NameType.NameFormat.NachnameVornameTitel);

        public string? Beendigungsgrund { get; set; }
        public bool IstLehrkraft { get; set; }

        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? ArbeitsBeginn { get; set; }
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? ArbeitsEnde { get; set; }
        
        /// <summary>
        /// Casts the stored number to Teilnahmestatus without checking that it is a defined member,
        /// so an unknown value passes through as a bare enum value.
        /// </summary>
        public Teilnahmestatus? Status { 
            get {
                if (_Status != null) return (Teilnahmestatus)_Status.Value;
                return null;
            }
        }
        public string? ArbeitsverhältnisBemerkungen { get; set; }

        /// <summary>
        /// Takes the latest of the base date and the two Teilnahmeverlauf dates after each has gone
        /// through SaveDatum.
        /// </summary>
        public override DateTime LastChangeDatum()
        {
            return (new DateTime[] { base.LastChangeDatum(), SaveDatum(TvErstelltDatum), SaveDatum(TvGeändertDatum) }).Max();
        }



        [ZottelOrm.JOIN(ZottelOrm.QBASE.PersonenBase, ZottelOrm.QBASE.MandantenMitarbeiter, 14)]
        [ZottelOrm.WHERE(ZottelOrm.QBASE.MandantenMitarbeiter, "MandantenId =", " @p0 ")]
        public class LoadDeletedDynGruppenMa : DynGruppenPersonBase.LoadDeletedDynGruppenTv
        {
            /// <summary>
            /// Packs db, MandantID and LastCheck into a tuple so that ExecuteFunction can hand them
            /// to the lambda; they become the query parameters in that order.
            /// </summary>
            public static IEnumerable<LoadDeletedDynGruppenMa> LoadSafe(int MandantID, DateTime LastCheck, QlDataContext? db=null)
            {
                return QlDataContext.ExecuteFunction((new Tuple<QlDataContext?, int, DateTime>(db, MandantID, LastCheck)), (x) =>
                {
                    return ZottelOrm.LoadClassBase.Load<LoadDeletedDynGruppenMa>(x.Item1, new object[] { x.Item2, x.Item3 });
                });
            }

        }

        [ZottelOrm.JOIN(ZottelOrm.QBASE.PersonenBase, ZottelOrm.QBASE.MandantenMitarbeiter, 14)]
        [ZottelOrm.JOIN(ZottelOrm.QBASE.PersonenBase, ZottelOrm.QBASE.Teilnahmeverlauf, 11)]
        [ZottelOrm.JOIN(ZottelOrm.QBASE.Teilnahmeverlauf, typeof(DynGruppenPersonBase.LoadDynGruppenTn_PrimärerBetreuerSubQuery), "pz", "Teilnahmeverlauf.ID = pz.TeilnahmeverlaufID", ZottelOrm.JOIN.Jointype.LeftOuter)]
        [ZottelOrm.WHERE(ZottelOrm.QBASE.MandantenMitarbeiter, "MandantenId =", " @p0 ")]

        public class LoadDynGruppenMa : LoadDynGruppenPerson
        {

            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.MandantenMitarbeiter, "MandantenId")]
            public int MandantenId { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.MandantenMitarbeiter, "IstLehrkraft")]
            public bool IstLehrkraft { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.MandantenMitarbeiter, "Ausstiegsgrund")]
            public string? Ausstiegsgrund { get; set; }



            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "ID")]
            public int TvId { get; set; }

            /// <summary>
            /// Picks one site per Teilnahmeverlauf from its non-deleted stages. The first branch
            /// considers stages whose real start is null or already past, and puts still-running
            /// stages first, then later real start, earlier real end, later planned start and
            /// earlier planned end. The second branch, ordered by real start ascending, supplies a
            /// row when the first finds none, for example when every stage starts in the future.
            /// The value is null when there are no stages.
            /// </summary>
            [ZottelOrm.LoadClassBase.COLUMN("(SELECT TOP(1) StandortID FROM (SELECT TOP(1) StandortID FROM QBASE.TeilnahmeverlaufsStufen AS tvst WHERE tvst.TeilnahmeverlaufID = Teilnahmeverlauf.ID AND tvst.TechDatenGeloescht = 0 AND (tvst.RealerZeitraumVon IS NULL OR tvst.RealerZeitraumVon <= CURRENT_TIMESTAMP) ORDER BY CASE WHEN (tvst.RealerZeitraumBis IS NULL OR tvst.RealerZeitraumBis >= CURRENT_TIMESTAMP) THEN 1 ELSE 0 END DESC, tvst.RealerZeitraumVon DESC, tvst.RealerZeitraumBis ASC, tvst.GeplanterZeitraumVon DESC, tvst.GeplanterZeitraumBis ASC UNION ALL SELECT TOP(1) StandortID FROM QBASE.TeilnahmeverlaufsStufen AS tvst WHERE tvst.TeilnahmeverlaufID = Teilnahmeverlauf.ID AND tvst.TechDatenGeloescht = 0 ORDER BY tvst.RealerZeitraumVon ASC) AS _)")]
            public int? StandortID { get; set; }


            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "ZeitraumVon")]
            public DateTime? ArbeitsBeginn { get; set; }
            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "ZeitraumBis")]
            public DateTime? ArbeitsEnde { get; set; }
            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "Status")]
            public int Status { get; set; }
            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "Bemerkungen")]
            public string? Bemerkungen { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "TechDatenErstelltDatum")]
            public DateTime VerlaufTechDatenErstelltDatum { get; set; }
            [ZottelOrm.LoadClassBase.COLUMN(ZottelOrm.QBASE.Teilnahmeverlauf, "TechDatenGeaendertDatum")]
            public DateTime? VerlaufTechDatenGeaendertDatum { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN("pz.NameTitel")]
            public string? PrimärerBetreuerTitel { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN("pz.NameAnrede")]
            public string? PrimärerBetreuerAnrede { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN("pz.NameVorname")]
            public string? PrimärerBetreuerVorname { get; set; }

            [ZottelOrm.LoadClassBase.COLUMN("pz.NameNachname")]
            public string? PrimärerBetreuerNachname { get; set; }

            /// <summary>
            /// Builds a new NameType from the four pz columns on every call, never null.
            /// </summary>
            public NameType PrimärerBetreuerName()
            {
                return new NameType() { Titel = PrimärerBetreuerTitel, Anrede = PrimärerBetreuerAnrede, Vorname = PrimärerBetreuerVorname, Nachname = PrimärerBetreuerNachname };
            }



            [ZottelOrm.WHERE(ZottelOrm.QBASE.PersonenBase, "TechDatenErstelltDatum >", " @p2 ", " OR ", ZottelOrm.QBASE.PersonenBase, "TechDatenGeaendertDatum >", " @p2 ",
                " OR ", ZottelOrm.QBASE.Teilnahmeverlauf, "TechDatenErstelltDatum >", " @p2 ", " OR ", ZottelOrm.QBASE.Teilnahmeverlauf, "TechDatenGeaendertDatum >", " @p2 ",
                " OR ", ZottelOrm.QBASE.PersonenInfos, "TechDatenErstelltDatum >", " @p2 ", " OR ", ZottelOrm.QBASE.PersonenInfos, "TechDatenGeaendertDatum >", " @p2 ",
                " OR ", ZottelOrm.ZALLELIO.BerufsdatenAusbildungen, "TechDatenErstelltDatum >", " @p2 ", " OR ", ZottelOrm.ZALLELIO.BerufsdatenAusbildungen, "TechDatenGeaendertDatum >", " @p2 ")]
            public class LoadChangedDynGruppenMa:LoadDynGruppenMa
            {

            }

            [ZottelOrm.WHERE(" NOT ", ZottelOrm.QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ")]

            public class LoadDynGruppenMaWithIDs: LoadDynGruppenMa
            {

            }

            /// <summary>
            /// Returns every row of the client except those whose person ID is in TnIds.
            /// </summary>
            public static IEnumerable<LoadDynGruppenMa> LoadWithoutIDs(int MandantID,IEnumerable<int> TnIds,QlDataContext db)
            {
                // With no IDs to exclude, the plain query is used and no ID list parameter is
                // built.
                if (!TnIds.Any()) return Load(MandantID, db);
                return ZottelOrm.LoadClassBase.Load<LoadDynGruppenMaWithIDs>(
                    db,
                    new object[] { MandantID, Zuständigkeitsarten.Primär }, new IEnumerable<int>[] {TnIds}
                );
            }


            public static IEnumerable<LoadDynGruppenMa> LoadChanges( int MandantID,DateTime ChangesDate,QlDataContext db)
            {
                return ZottelOrm.LoadClassBase.Load<LoadChangedDynGruppenMa>(db, new object[] { MandantID, Zuständigkeitsarten.Primär, ChangesDate });
            }

            public static IEnumerable<LoadDynGruppenMa> Load (int MandantID,QlDataContext db)
            {
                return ZottelOrm.LoadClassBase.Load<LoadDynGruppenMa>(
                    db,
                    new object[] { MandantID, Zuständigkeitsarten.Primär }
                );
            }

            /// <summary>
            /// Counts over the "ID" column with the same parameters as Load, run through
            /// ExecuteFunction.
            /// </summary>
            internal static int LoadCountSafe(int MandantID,QlDataContext db)
            {
                return QlDataContext.ExecuteFunction((new Tuple<QlDataContext, int>(db, MandantID)), (x) => ZottelOrm.LoadClassBase.Count<LoadDynGruppenMa>(x.Item1, new object[] { x.Item2, Zuständigkeitsarten.Primär }, "ID"));
            }

        }


        /// <summary>
        /// Objects for rows changed after ChangesSince; see LoadChangedDynGruppenMa for which
        /// timestamps count.
        /// </summary>
        internal static IEnumerable<DynGruppenMa> LoadChangesSafe(QlDataContext db, int MandantID, DateTime ChangesSince)
        {
            (var r, var Merkmale) = QlDataContext.ExecuteFunction(db, (d) =>
            {
                var r = DynGruppenMa.LoadDynGruppenMa.LoadChanges(MandantID, ChangesSince, d);
                // Feature values are fetched for exactly the TvIds of the loaded rows, so every
                // row can find its values in this one result.
                var Merkmale = LoadDynGruppenFFTv.Load(r.Select(x => x.TvId), d);
                return (r, Merkmale);
            });
            // Select is lazy, so DynGruppenMa objects are built only when the caller enumerates
            // the result, each time it enumerates it.
            return r.Select(x => new DynGruppenMa(x, Merkmale));
        }
        internal static IEnumerable<DynGruppenMa> LoadWithoutIDsSafe(QlDataContext db, int MandantID, IEnumerable<int> TnIDs)
        {
            (var r, var Merkmale) = QlDataContext.ExecuteFunction(db, (d) =>
            {
                var r = DynGruppenMa.LoadDynGruppenMa.LoadWithoutIDs(MandantID, TnIDs, d);
                var Merkmale = LoadDynGruppenFFTv.Load(r.Select(x => x.TvId), d);
                return (r, Merkmale);
            });
            return r.Select(x => new DynGruppenMa(x, Merkmale));
        }
        internal static IEnumerable<DynGruppenMa> LoadSafe(QlDataContext db, int MandantID)
        {
            (var r, var Merkmale) = QlDataContext.ExecuteFunction(db, (d) =>
            {
                var r = LoadDynGruppenMa.Load(MandantID, d);
                var Merkmale = LoadDynGruppenFFTv.Load(r.Select(x => x.TvId), d);
                return (r, Merkmale);
            });
            return r.Select(x => new DynGruppenMa(x, Merkmale));
        }
        /// <summary>
        /// Delegates to the nested count, which opens its own ExecuteFunction scope.
        /// </summary>
        internal static int LoadCountSafe(QlDataContext db, int MandantID)
        {
            return LoadDynGruppenMa.LoadCountSafe(MandantID, db);
        }
    }
}
