using Priletra.life.data;
using Priletra.life.data;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Mitgliedschaft = Priletra.life.data.EntityClasses.Mitgliedschaften;
using FilterfeldMitgliedschaft = Priletra.life.data.EntityClasses.FilterfelderMitgliedschaften;
using Mitglied = Priletra.life.data.EntityClasses.Mitglieder;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Darstellung einer Teilnehmenden Person für die Verarbeitung innerhalb von Gruppen und Cache
    /// 
    /// Hier werden nur diejenigen Eigenschaften von Personen gehalten, die zu deren Kategorisierung in den Gruppen
    /// nötig sind. Als eindeutiger Schlüssen fürs Verwalten dient die ID der Personen-Entität.
    /// </summary>
    public class DynGruppenMg : DynGruppenPerson
    {
        public int? MgId;
        public int? _Mitgliedschaftsart;
        public DateTime? MgErstelltDatum;
        public DateTime? MgGeändertDatum;

        /// <summary>
        /// Standardkonstrukor
        /// </summary>
        public DynGruppenMg()
            : base()
        {
        }

        /// <summary>
        /// komplexer Konstruktor. Rekonstruiert die TeilnehmerRep aus Ausdrücken von Ef
        /// </summary>
        /// <param name="Loaded">Die EF-Agreggation einer Person</param>
        public DynGruppenMg(LoadDynGruppenMg Loaded, IEnumerable<LoadDynGruppenFFMg> Merkmale, IEnumerable<LoadDynGruppenFFTn> PsMerkmale)
            : base(Loaded, Merkmale.Where(x => Loaded.MgID.HasValue && x.MgID == Loaded.MgID.Value).Select(x => new DynGruppenFF(){ID = x.MerkmalID, Wert= x.Wert }).ToArray(), PsMerkmale.Where(x => x.TnID == Loaded.ID).Select(x => new DynGruppenFF() { ID = x.MerkmalID, Wert = x.Wert }).ToArray())
        {
            // Austritt is copied from the loaded row like the other membership values.
            MandantenId = Loaded.MandantID;
            MgId = Loaded.MgID;
            Eintritt = Loaded.Eintritt;
            Austritt = Loaded.Austritt;
            Kündigungsdatum = Loaded.Kündigungsdatum;
            _Mitgliedschaftsart = Loaded.Mitgliedschaftsart;
            IstAktiv = Loaded.IstAktiv;
            MitgliedschaftsBemerkungen = Loaded.MitgliedschaftsBemerkungen;
            Beitragsmerkmal = Loaded.Beitragsmerkmal;
            Bildungsgutschein = Loaded.Bildungsgutschein;
            BildungsgutscheinNr = Loaded.BildungsgutscheinNr;
            BildungsgutscheinZusage = Loaded.BildungsgutscheinZusage;
            MgErstelltDatum = Loaded.MitgliedschaftErstelltDatum;
            MgGeändertDatum = Loaded.MitgliedschaftGeaendertDatum;
        }

        #region Zugehörigkeiten
        /// <summary>
        /// Eintrittsdatum in eine Mitgliedschaft
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Eintritt { get; set; }

        /// <summary>
        /// Kündigungsdatum in eine Mitgliedschaft
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Kündigungsdatum { get; set; }

        /// <summary>
        /// Austrittsdatum in eine Mitgliedschaft
        ///
        /// Das Austrittsdatum ist das Datum an dem die Mitgliedschaft beendet wird.
        /// Pflege nur in der Datenbank notwendig. Schreibe niemals nach UI! 
        /// </summary>
        [FilterColumnInfo("1.1.1753", "31.12.9999")]
        public DateTime? Austritt { get; set; }

        /// <summary>
        /// Mitgliedschaftsart
        /// </summary>
        public Mitgliedschaftsarten Mitgliedschaftsart
        {
            get
            {
                // A null membership type, for example on a row without a membership, maps to
                // unbekannt instead of failing the cast.
                if (_Mitgliedschaftsart.HasValue)
                    return (Mitgliedschaftsarten)_Mitgliedschaftsart.Value;
                else
                    return Mitgliedschaftsarten.unbekannt;
            }
        }

        /// <summary>
        /// Flag ob die Mitgliedschaft aktiv ist.
        /// </summary>
        public bool? IstAktiv { get; set; }
        /// <summary>
        /// mitgliedschaftsn spezifische Bemerkung
        /// </summary>
        public string? MitgliedschaftsBemerkungen { get; set; }

        /// <summary>
        /// Formatierte Beitragskategorie
        /// </summary>
        [FilterColumnInfo(200)]
        public string? Beitragsmerkmal { get; set; }

        /// <summary>
        /// ist ein Bildingsgutschein zugewiesen
        /// </summary>
        public bool? Bildungsgutschein { get; set; }
        /// <summary>
        /// welcher Bildungsgutschein wurde genutzt
        /// </summary>
        [FilterColumnInfo(32)]
        public string? BildungsgutscheinNr { get; set; }
        /// <summary>
        /// wurde der Bildungsgutschein von Seiten der Förderer akzeptiert
        /// </summary>
        public bool? BildungsgutscheinZusage { get; set; }
        #endregion

        /// <inheritdoc />
        public override DateTime LastChangeDatum()
            => new DateTime[] {base.LastChangeDatum(), SaveDatum(MgErstelltDatum), SaveDatum(MgGeändertDatum) }.Max();

        /// <summary>
        /// Lädt geänderte Personengruppenmitglieder aus der Datenbank
        /// </summary>
        /// <param name="db">datenbankansprechpartner</param>
        /// <param name="MandantID">Mandanten damit Kanalübergreifende Strukturen nicht berücksichtigt werden.</param>
        /// <param name="ChangesSince">Datum ab wann Änderungen berücksichtigt werden sollen</param>
        /// <returns>geladenen Personen</returns>
        internal static IEnumerable<DynGruppenMg> LoadChangesSafe(QlDataContext db, int MandantID, DateTime ChangesSince)
        {
            var items = QlDataContext.ExecuteFunction(db, d =>
            {
                // Rows are loaded first because the feature queries take their ID lists from them;
                // Tn may hold the same person several times, once per membership.
                var Tn = LoadDynGruppenMg.LoadChanges(MandantID, ChangesSince, d);

                // Only rows with a membership contribute an ID; persons without one get no
                // membership features and an empty array in the constructor.
                var Mg = LoadDynGruppenFFMg.Load(Tn.Where(x=>x.MgID.HasValue).Select(x => x.MgID.Value), d);
                var Ps = LoadDynGruppenFFTn.Load(Tn.Select(x => x.ID), d);
                return Tuple.Create(Tn, Ps, Mg);
            });

            var Persons = items.Item1;
            var TnMerkmale = items.Item2;
            var MgMerkmale = items.Item3;

            // Each loaded row is matched against the full feature lists; this is deferred, so the
            // projection runs again on every enumeration of the result.
            return Persons.Select(x => new DynGruppenMg(x, MgMerkmale, TnMerkmale));
        }

        /// <param name="db">datenbank</param>
        internal static IEnumerable<DynGruppenMg> LoadWithoutIDsSafe(QlDataContext db, int MandantID, IEnumerable<int> TnIDs, IEnumerable<int> TvIDs)
        {
            var items = QlDataContext.ExecuteFunction(db, d =>
            {
                var Tn = LoadDynGruppenMg.LoadWithoutIDs(MandantID, TnIDs, TvIDs, d);

                var Mg = LoadDynGruppenFFMg.Load(Tn.Where(x=>x.MgID.HasValue).Select(x => x.MgID.Value), d);
                var Ps = LoadDynGruppenFFTn.Load(Tn.Select(x => x.ID), d);
                
                return Tuple.Create(Tn, Ps, Mg);
            });

            var Persons = items.Item1;
            var TnMerkmale = items.Item2;
            var MgMerkmale = items.Item3;

            return Persons.Select(x => new DynGruppenMg(x, MgMerkmale, TnMerkmale));
        }

        internal static IEnumerable<DynGruppenMg> LoadSafe(QlDataContext db, int MandantID)
        {
            var items = QlDataContext.ExecuteFunction(db, d =>
            {
                var Tn = LoadDynGruppenMg.Load(MandantID, d);

                var Mg = LoadDynGruppenFFMg.Load(Tn.Where(x=>x.MgID.HasValue).Select(x => x.MgID.Value), d);
                var Ps = LoadDynGruppenFFTn.Load(Tn.Select(x => x.ID), d);
                
                return Tuple.Create(Tn, Ps, Mg);
            });

            var Persons = items.Item1;
            var TnMerkmale = items.Item2;
            var MgMerkmale = items.Item3;

            return Persons.Select(x => new DynGruppenMg(x, MgMerkmale, TnMerkmale));
        }

        internal static int LoadCountSafe(QlDataContext db, int MandantID)
            => LoadDynGruppenMg.LoadCountSafe(MandantID, db);

        /// <summary>
        /// Lädt geloeschte Personengruppenmitglieder aus der Datenbank
        /// </summary>
        [FROM(QBASE.PersonenBase)]
        [JOIN(QBASE.PersonenBase, QCLUB.Mitglieder, 13)]
        [JOIN(QBASE.PersonenBase, QCLUB.Mitgliedschaften, "Mitgliedschaften.MitgliedPersonID = PersonenBase.ID AND ((Mitgliedschaften.TechDatenGeloescht = 1 AND Mitgliedschaften.TechDatenGeloeschtDatum > @p1) OR (Mitgliedschaften.TechDatenArchiviert = 1 AND Mitgliedschaften.TechDatenArchiviertDatum > @p1))", JOIN.Jointype.LeftOuter)]
        [WHERE(QCLUB.Mitglieder, "MandantID =", " @p0 ", " AND ", "((", QBASE.PersonenBase, "TechDatenGeloescht = 1", " AND ", QBASE.PersonenBase, "TechDatenGeloeschtDatum >", " @p1 ", ")", " OR ", "(", QBASE.PersonenBase, "TechDatenArchiviert = 1", " AND ", QBASE.PersonenBase, "TechDatenArchiviertDatum >", " @p1 ", "))")]
        public class LoadDeletedDynGruppenMg : LoadClassBase
        {
            [COLUMN(QBASE.PersonenBase, nameof(PersonenBase.ID))]
            public int TnID { get; set; }
            /// <summary>
            /// Null when the person itself was deleted or archived after LastCheck but none of its
            /// memberships was, because the membership join is a left outer join.
            /// </summary>
            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.ID))]
            public int? MgId { get; set; }

            public static IEnumerable<LoadDeletedDynGruppenMg> LoadSafe(int MandantID, DateTime LastCheck, QlDataContext db)
            {
                // The tuple carries db and both values into the delegate; @p0 is MandantID and @p1
                // is LastCheck, and the person filter and the membership join both compare against
                // @p1.
                return QlDataContext.ExecuteFunction(new Tuple<QlDataContext, int, DateTime>(db, MandantID, LastCheck), x => Load<LoadDeletedDynGruppenMg>(x.Item1, new object[] { x.Item2, x.Item3 }));
            }
        }

        /// <summary>
        /// Ladeklasse für Filterfelder "Mitgliedschaft"
        /// </summary>
        [FROM(FILTER.FilterfelderMitgliedschaften)]
        [WHERE(nameof(FilterfeldMitgliedschaft.MitgliedschaftID) + " IN", " (SELECT ID FROM @IDList1) ")]
        public class LoadDynGruppenFFMg : LoadClassBase
        {
            [COLUMN(nameof(FilterfeldMitgliedschaft.MitgliedschaftID))]
            public int MgID { get; set; }

            [COLUMN(nameof(FilterfeldMitgliedschaft.FilterfeldID))]
            public int MerkmalID { get; set; }

            /// <summary>
            /// FFwert
            /// </summary>
            [COLUMN("Eintrag")]
            public string Wert { get; set; }

            /// <summary>
            /// Lädt die Datensätze aus der Datenbank.
            /// </summary>
            /// <param name="TvIDs">Liste der Mitgliedschafts-IDs</param>
            /// <param name="db">Bezug zum Laufenden Datenbakscontext</param>
            /// <returns>Liste der Teilnehmer-Gruppen-Mitlied-Merkmale</returns>
            public static IEnumerable<LoadDynGruppenFFMg> Load(IEnumerable<int> TvIDs, QlDataContext db)
            {
                // Returns early on an empty ID list, so no query with an empty table parameter is
                // sent.
                if (!TvIDs.Any()) return Array.Empty<LoadDynGruppenFFMg>();

                // The ID list fills @IDList1 in the WHERE of this class.
                return Load<LoadDynGruppenFFMg>(db, [TvIDs]);
            }
        }

        [JOIN(QBASE.PersonenBase, QCLUB.Mitglieder, 13)]
        [JOIN(QBASE.PersonenBase, QCLUB.Mitgliedschaften, "Mitgliedschaften.MitgliedPersonID = PersonenBase.ID AND Mitgliedschaften.TechDatenGeloescht = 0 AND Mitgliedschaften.TechDatenArchiviert = 0", JOIN.Jointype.LeftOuter)]
        [WHERE(QCLUB.Mitglieder, nameof(Mitglied.MandantID) + " =", " @p0 ")]
        public class LoadDynGruppenMg : DynGruppenPerson.LoadDynGruppenPerson
        {
            [COLUMN(QCLUB.Mitglieder, nameof(Mitglied.MandantID))]
            public int MandantID { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.ID))]
            public int? MgID { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, "ZeitraumVon")]
            public DateTime? Eintritt { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, "ZeitraumBis")]
            public DateTime? Austritt { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.Kündigungsdatum))]
            public DateTime? Kündigungsdatum { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.Mitgliedschaftsart))]
            public int? Mitgliedschaftsart { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.IstAktiv))]
            public bool? IstAktiv { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.Bemerkungen))]
            public string? MitgliedschaftsBemerkungen { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.Beitragsmerkmal))]
            public string? Beitragsmerkmal { get; set; }


            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.Bildungsgutschein))]
            public bool? Bildungsgutschein { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.BildungsgutscheinNr))]
            public string? BildungsgutscheinNr { get; set; }

            [COLUMN(QCLUB.Mitgliedschaften, nameof(Mitgliedschaft.BildungsgutscheinZusage))]
            public bool? BildungsgutscheinZusage { get; set; }
            [COLUMN(QCLUB.Mitgliedschaften, "TechDatenErstelltDatum")]
            public DateTime? MitgliedschaftErstelltDatum { get; set; }
            [COLUMN(QCLUB.Mitgliedschaften, "TechDatenGeaendertDatum")]
            public DateTime? MitgliedschaftGeaendertDatum { get; set; }


            /// <summary>
            /// Lädt die Mitgliedschaftsdatensätze aus der Datenbank. Filtert Datensätze mit den angegebenen IDs aus.
            /// </summary>
            /// <param name="TnIds">Liste der Personen-IDs</param>
            /// <param name="MgIds">Liste der Mitgliedschafts-IDs</param>
            /// <param name="db">Bezug zum Laufenden Datenbakscontext</param>
            /// <returns>Liste der Teilnehmer</returns>
            public static IEnumerable<LoadDynGruppenMg> LoadWithoutIDs(int MandantID, IEnumerable<int> TnIds, IEnumerable<int> MgIds, QlDataContext db)
            {
                // Which load class is used depends on which lists are non-empty; each variant
                // binds only the ID lists it references, numbered from @IDList1.
                if (TnIds.Any())
                {
                    if (MgIds.Any())
                        return Load<LoadDynGruppenMgWithIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Verwaltung }, [TnIds, MgIds]);
                           
                    else
                        return Load<LoadDynGruppenMgWithTnIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Verwaltung }, [TnIds]);
                }

                if (MgIds.Any())
                    return Load<LoadDynGruppenMgWithTvIDs>(db, new object[] { MandantID, Zuständigkeitsarten.Verwaltung }, [MgIds]);

                // With both lists empty nothing is loaded at all, not the full set.
                return Array.Empty<LoadDynGruppenMg>();
            }

            /// <summary>
            /// Lädt die Personendatensätze aus der Datenbank, die seit einem bestimmten Datum erstellt oder geändert wurden.
            /// </summary>
            /// <param name="db">Datenbankkontext</param>
            /// <param name="MandantID">MandantenId</param>
            /// <param name="ChangesDate">Datum ab wann geänderte Datensätze gelesen werden sollen</param>
            public static IEnumerable<LoadDynGruppenMg> LoadChanges(int MandantID, DateTime ChangesDate, QlDataContext db)
            {
                // ChangesDate must be third so it becomes @p2, the parameter used by the WHERE of
                // LoadChangedDynGruppenMg.
                return Load<LoadChangedDynGruppenMg>(db, new object[] { MandantID, Zuständigkeitsarten.Verwaltung, ChangesDate });
            }

            public static IEnumerable<LoadDynGruppenMg> Load(int MandantID, QlDataContext db)
            {
                // The parameter order is @p0 MandantID then @p1 the responsibility kind; the
                // subclasses rely on this order.
                return Load<LoadDynGruppenMg>(db, new object[] { MandantID, Zuständigkeitsarten.Verwaltung });
            }

            /// <summary>
            /// Lädt die Anzahl der Personen aus der Datenbank, die in den Verwaltungsbereich des Nutzers fallen.
            /// </summary>
            /// <param name="MandantID">Die Zugehörigkeit zum Mandanten muss eindeutig bestimmbar sein.</param>
            /// <param name="db">Laufender Datenbankkontext</param>
            internal static int LoadCountSafe(int MandantID, QlDataContext db)
                => QlDataContext.ExecuteFunction(new Tuple<QlDataContext, int>(db, MandantID), x => Count<LoadDynGruppenMg>(x.Item1, new object[] { x.Item2, Zuständigkeitsarten.Verwaltung }, "ID, MgID"));

            /// <summary>
            /// Ladeklasse die nur aktualisierte Personen-Datensätze umfasst.
            /// </summary>
            [WHERE(QBASE.PersonenBase, "TechDatenErstelltDatum" + " >", " @p2 ",
                " OR ", QBASE.PersonenBase, "TechDatenGeaendertDatum" + " >", " @p2 ",
                " OR ", QCLUB.Mitgliedschaften, "TechDatenErstelltDatum" + " >", " @p2 ",
                " OR ", QCLUB.Mitgliedschaften, "TechDatenGeaendertDatum" + " >", " @p2 ",
                " OR ", QBASE.PersonenInfos, "TechDatenErstelltDatum" + " >", " @p2 ",
                " OR ", QBASE.PersonenInfos, "TechDatenGeaendertDatum" + " >", " @p2 ",
                " OR ", ZALLELIO.BerufsdatenAusbildungen, "TechDatenErstelltDatum" + " >", " @p2 ",
                " OR ", ZALLELIO.BerufsdatenAusbildungen, "TechDatenGeaendertDatum" + " >", " @p2 ")]
            public class LoadChangedDynGruppenMg : LoadDynGruppenMg
            {
            }

            /// <summary>
            /// Ladeklasse, die Datensätze mit den angegebenen Personen- und Mitgliedschafts-IDs ausfiltert.
            /// </summary>
            [WHERE("(", " NOT ", QCLUB.Mitgliedschaften, "ID IS NULL", " OR ", " NOT ", QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ", ")",
                " AND ", "(", QCLUB.Mitgliedschaften, "ID IS NULL", " OR ", " NOT ", QCLUB.Mitgliedschaften, "ID IN", " (SELECT ID FROM @IDList2) ", ")")]
            public class LoadDynGruppenMgWithIDs : LoadDynGruppenMg
            {
            }

            /// <summary>
            /// Ladeklasse, die Datensätze mit den angegebenen Personen-IDs ausfiltert.
            /// </summary>
            [WHERE(" NOT ", QCLUB.Mitgliedschaften, "ID IS NULL", " OR ", " NOT ", QBASE.PersonenBase, "ID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenMgWithTnIDs : LoadDynGruppenMg
            {
            }

            /// <summary>
            /// Ladeklasse, die Datensätze mit den angegebenen Mitgliedschafts-IDs ausfiltert.
            /// </summary>
            [WHERE(QCLUB.Mitgliedschaften, "ID IS NULL", " OR ", " NOT ", QCLUB.Mitgliedschaften, "ID IN", " (SELECT ID FROM @IDList1) ")]
            public class LoadDynGruppenMgWithTvIDs : LoadDynGruppenMg
            {
            }
        }
    }
}
