/*
 * Loads and evaluates orders (Auftraege) and their related data. Most methods open their own
 * short-lived QlDataContext from ConnectionManager and dispose it before returning, so the
 * entities they return outlive their context. The lookups cover configuration flags, participation
 * ids, the order type, the course site and evaluation years; several come in sync and async pairs.
 * Sync LoadAuftragData blocks on its async counterpart. GetAuftragstyp resolves the order type for
 * LoadKompetenzenAsync, IsAuftragstyp and the other type helpers. The static MerkmalId cache used
 * by GetKursortNr is the only shared state, and ArchiveAuftrag is the only method that saves,
 * through a context the caller passes in.
 */
using DevExpress.Mvvm.Native;

using Microsoft.EntityFrameworkCore;

using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;

using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.data;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

namespace Priletra.life.Managers
{
    /// <summary>
    /// Verwaltet alle nötigen Daten zu Aufträgen, z.B. Lehrplanelemente, Verwendungsnachweis und alles was mit Produkten
    /// zu tun hat
    /// </summary>
    public class AufträgeManager
    {
        #region Consts
        /// <summary>
        /// Cached id of the address filter field read by GetKursortNr: null until that method first
        /// runs, then the field's id, or 0 when no matching field exists. Being static, it is
        /// shared by all callers for the rest of the process and is never looked up again.
        /// </summary>
        private static Int32? MerkmalId;
        #endregion

        #region Properties
        /// <summary>
        /// Read anew on every access, so it follows whichever order AuftragContainer currently
        /// holds as active.
        /// </summary>
        public static Int32 CurrentId => AuftragContainer.AktivAuftragID;
        #endregion

        #region Methods
        /// <summary>
        /// True only if the order exists, its configuration has IsInGeActive set to true and its
        /// InGeDaten row exists with BamfZulassungsstatus equal to -1. A missing order, a missing
        /// InGeDaten row or a null IsInGeActive makes the property pattern fail, so the result is
        /// false rather than an exception.
        /// </summary>
        public static Boolean GetIsAuftragInGePlanung(Int32 AuftragId)
        {
            using (QlDataContext db = ConnectionManager.NewDataContext(nameof(GetIsAuftragInGePlanung)))
                return db
                    .Auftraege
                    .Where(x => x.ID == AuftragId)
                    .Select(x => new
                    {
                        x.Konfig.IsInGeActive,
                        x.InGeDaten
                    })
                    .SingleOrDefault()
                    is { IsInGeActive: true, InGeDaten.BamfZulassungsstatus: -1 }
                ;
        }

        public static Auftraege LoadAuftragData(Int32? AuftragID, Action<LoadAuftragSettings> Settings = null)
        {
            // Runs the async load on the thread pool and blocks until it finishes, so its awaits
            // do not resume on the caller's synchronization context. Exceptions from the query,
            // such as an unknown id, surface here unwrapped through GetAwaiter().GetResult().
            return Task.Run(async () => await LoadAuftragDataAsync(AuftragID, Settings)).GetAwaiter().GetResult();
        }

        /// <summary>The order with its data, as LoadAuftragData loads it (AuftragContainer activates it).</summary>
        public static Auftraege GetAuftrag(Int32 AuftragID) => LoadAuftragData(AuftragID);

        /// <summary>
        /// Loads the order with its type and configuration and the related data the settings ask
        /// for. Throws if no order has this id, including when the id is null.
        /// </summary>
        public static async Task<Auftraege> LoadAuftragDataAsync(Int32? AuftragID, Action<LoadAuftragSettings> SettingsBuilder = null)
        {
            // Starts with every include flag at its default and lets the optional builder switch
            // on the related data it needs; a null builder loads just the order with Typ and
            // Konfig.
            var Settings = new LoadAuftragSettings();
            SettingsBuilder?.Invoke(Settings);

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(LoadAuftragDataAsync));
            // Typ and Konfig are always included. The query is tracked, but the context is
            // disposed on return, so edits to the result need another context to be saved.
            IQueryable<Auftraege> query = db.Auftraege.Include(x => x.Typ).Include(x => x.Konfig);
            if (Settings.IncludeZuständigkeiten)
                query = query.Include(x => x.Zustaendigkeiten);
            // Repeating Include(Zustaendigkeiten) alongside the flag above is harmless, because EF
            // Core merges identical include paths into a single load.
            if (Settings.IncludeZuständigkeitenMitarbeiter)
                query = query.Include(x => x.Zustaendigkeiten).ThenInclude(z => z.Mitarbeiter);
            if (Settings.IncludeIngeSettings)
                query = query.Include(x => x.InGeDaten);
            if (Settings.IncludeAghSettings)
                query = query.Include(x => x.AghProduktFk).Include(x => x.AghProduktMae).Include(x => x.AghProduktMkp).Include(x => x.AghProduktVz);
            if (Settings.IncludeStufen)
                query = query.Include(x => x.Stufen);
            // Asking for the reference number types only loads the Referenznummern collection;
            // nothing further is included for the types.
            if (Settings.IncludeReferenznummern || Settings.IncludeReferenznummerArten)
                query = query.Include(x => x.Referenznummern);
            if (Settings.IncludeUnterbrechungen)
                query = query.Include(x => x.Unterbrechungen);
            if (Settings.IncludeStandort)
                query = query.Include(x => x.Standort);
            if (Settings.IncludeProdukt)
                query = query.Include(x => x.Produkt);
            if (Settings.IncludeDebitoren)
                query = query.Include(x => x.Debitoren);
            if (Settings.IncludeDebitorDetails)
                query = query.Include(x => x.Debitoren).ThenInclude(d => d.Debitor);
            if (Settings.IncludeEmawNr)
                query = query.Include(x => x.EmawNummern);
            if (Settings.IncludeEmawDaten)
                query = query.Include(x => x.EmawDaten);
            if (Settings.IncludeMerkmale)
                query = query.Include(x => x.Filterfelder);

            // SingleAsync throws when no order matches, which includes a null id because no ID
            // equals null, and also throws when more than one matches.
            return await query.SingleAsync(x => x.ID == AuftragID);
        }

        #region AsAflex

        /// <summary>
        /// Splits a period into consecutive one-year evaluation years numbered from 1. Each year
        /// starts on the same calendar date as Von, and only the last year is given an explicit
        /// end, the last second of Bis. For Von 2020-03-01 and Bis 2022-08-31 this gives year 1
        /// from 2020-03-01, year 2 from 2021-03-01 and year 3 from 2022-03-01 to 2022-08-31
        /// 23:59:59.
        /// </summary>
        public static EvaluationYearModel[] GetMaßnahmejahre(ZeitraumType zeitraum)
        {
            DateTime
                Start = zeitraum.Von ?? DateTime.MinValue,
                Ende = zeitraum.Bis ?? DateTime.MaxValue;

            List<EvaluationYearModel> Data = [];

            Int32 Counter = 1;

            // A do-while loop, so at least one year is returned even when Von is on or after Bis.
            do
            {
                // The year that would run past Bis is the last one and is cut off at the end of
                // Bis. When Bis falls exactly on an anniversary of Von (2020-01-01 to 2021-01-01),
                // this branch is never taken and the loop stops after one year without an explicit
                // end.
                if (Start.AddYears(1) > Ende)
                    Data.Add(new EvaluationYearModel(Counter, Start, Ende.AddDays(1).AddSeconds(-1)));
                else
                    Data.Add(new EvaluationYearModel(Counter, Start));

                Start = Start.AddYears(1);
                Counter++;
            } while (Start < Ende);

            return Data.ToArray();
        }
        #endregion

        #region Enhanced
        public static AuftraegeEnhancedProperties GetEnhancedProperties(Int32 AuftragId)
        {
            using (QlDataContext db = ConnectionManager.NewDataContext(nameof(GetEnhancedProperties)))
            {
                // Reads the order untracked; Single throws if the id does not exist.
                var e = db
                    .Auftraege
                    .AsNoTracking()
                    .Single(x => x.ID == AuftragId);

                return GetEnhancedProperties(e);
            }
        }

        public static async Task<AuftraegeEnhancedProperties> GetEnhancedPropertiesAsync(Int32 AuftragId)
        {
            QlDataContext db = ConnectionManager
                .NewDataContext(nameof(GetEnhancedPropertiesAsync));

            await using (db)
            {
                Auftraege Auftrag = await db
                    .Auftraege
                    .AsNoTracking()
                    .SingleAsync(x => x.ID == AuftragId);

                return GetEnhancedProperties(Auftrag);
            }
        }

        /// <summary>
        /// Turns the order's stored properties into a typed object; the reverse direction is the
        /// String overload below, which SetEnhancedProperties uses.
        /// </summary>
        public static AuftraegeEnhancedProperties GetEnhancedProperties(Auftraege Auftrag)
        {
            return PropertyManager.Instance.Deserialize<AuftraegeEnhancedProperties>(Auftrag);
        }

        public static String GetEnhancedProperties(AuftraegeEnhancedProperties Properties)
        {
            return PropertyManager.Instance.Serialize(Properties);
        }

        /// <summary>
        /// Only serializes onto the entity and does not save; the caller has to persist it through
        /// the context that tracks Auftrag.
        /// </summary>
        public static void SetEnhancedProperties(Auftraege Auftrag, AuftraegeEnhancedProperties Properties)
        {
            var NewValue = GetEnhancedProperties(Properties);

            // Assigns only when the serialized text differs in an ordinal, case-sensitive
            // comparison, so an unchanged value leaves the property as it was.
            if (String.CompareOrdinal(Auftrag.Eigenschaften, NewValue) != 0)
            {
                Auftrag.Eigenschaften = NewValue;
            }
        }
        #endregion

        /// <summary>
        /// Returns the competences that apply to an order. If the order's configuration has
        /// UseOwnKompetenzen set, these are the order's own competences; otherwise they are the
        /// client-wide set for the order's type. A null id skips both queries, and the type then
        /// counts as Unbekannt.
        /// </summary>
        public static async Task<KompetenzModel[]> LoadKompetenzenAsync(Int32? auftragId)
        {
            QlDataContext db = ConnectionManager
                .NewDataContext(nameof(LoadKompetenzenAsync));

            AuftraegeTypen
                typen;

            KompetenzModel[] kompetenzen;

            await using (db)
            {
                // Short-circuits on a null id. A missing config row also means false, which leads
                // to the client-wide competences.
                Boolean useAuftragskompetenzen = auftragId.HasValue &&
                                                 await db
                                                     .AuftraegeKonfig
                                                     .AsNoTracking()
                                                     .AnyAsync(x => x.AuftragID == auftragId && x.UseOwnKompetenzen);

                // SingleAsync throws if a non-null id matches no order.
                typen = auftragId.HasValue
                    ? await db
                        .Auftraege
                        .AsNoTracking()
                        .Where(x => x.ID == auftragId)
                        .Select(x => x.Typ)
                        .SingleAsync()
                    : null;

                Auftragstyp typ = typen == null
                    ? Auftragstyp.Unbekannt
                    : GetAuftragstyp(typen);

                // The order's own competences are restricted to those with Einträge set that are
                // not deleted, and are sorted by Reihenfolge. They are materialized first, because
                // the KompetenzModel constructor cannot be translated to SQL.
                if (useAuftragskompetenzen)
                    kompetenzen = (await db
                        .AufträgeKompetenzen
                        .AsNoTracking()
                        .Include(nameof(AufträgeKompetenzen.Kompetenz))
                        .Where(x => x.AuftragID == auftragId && x.Einträge && !x.TechDaten.Geloescht)
                        .OrderBy(x => x.Reihenfolge)
                        .ToArrayAsync())
                        .Select(x => new KompetenzModel(x, typ))
                        .ToArray();
                else
                    kompetenzen = await ClientManager.LoadKompetenzenAsync(typ);

                return kompetenzen;
            } // using
        }

        /// <summary>
        /// Returns the site that applies on ReferenceDate. The order's own Standort acts as the
        /// undated base entry, and each non-deleted Durchführungsort counts from its Von date
        /// onward. A null order returns null when silent is set and throws otherwise.
        /// </summary>
        public static FirmenAdressen GetDurchführungsort(Auftraege Auftrag, DateTime ReferenceDate, Boolean silent = false)
        {
            if (Auftrag == null)
            {
                if (silent)
                    return null;

                throw new ArgumentNullException(nameof(Auftrag));
            }

            // A Durchführungsort without Von gets DateTime.MinValue, so it always qualifies and
            // ranks just above the base entry. With sites from 2023-01-01 and 2024-06-01, a
            // reference date of 2024-03-15 picks the 2023 site, and 2022-12-31 falls back to
            // Auftrag.Standort.
            return new[] { new KeyValuePair<DateTime?, FirmenAdressen>(null, Auftrag.Standort) }
                .Concat(
                    Auftrag.Durchführungsorte
                        .Where(o => !o.TechDaten.Geloescht)
                        .Select(x => new KeyValuePair<DateTime?, FirmenAdressen>(x.Gültigkeitszeitraum.Von.GetValueOrDefault(), x.Standort))
                )
                .OrderByDescending(o => o.Key)
                .Where(x => (x.Key.HasValue && x.Key.Value.Date <= ReferenceDate.Date) || !x.Key.HasValue)
                .First().Value;
        }

        /// <summary>
        /// Returns the course site number for the site that applies on ReferenceDate. This value is
        /// read from the address filter field named bamfkursortkennung; when that field does not
        /// exist or the site has no entry, the order's KursortNr reference number is used instead.
        /// </summary>
        public static String GetKursortNr(Auftraege Auftrag, DateTime ReferenceDate)
        {
            if (!MerkmalId.HasValue)
            {
                // The field is looked up once and then cached in MerkmalId, using the client id
                // that is current at that first call. Matching the field name is case-insensitive
                // because it is lowered before comparison.
                using (QlDataContext db = ConnectionManager
                           .NewDataContext(nameof(GetKursortNr)))
                    MerkmalId = db
                        .Filterfelder
                        .Where(x =>
                            (x.MandantID == null || x.MandantID.Value == IdentityManager.ClientId) &&
                            (x.Feldname.ToLower() == "bamfkursortkennung") &&
                            (!x.TechDaten.Geloescht) &&
                            (x.IstFirmenAdressfilter))
                        .Select(x => x.ID)
                        .FirstOrDefault();

                if (!MerkmalId.HasValue)
                    MerkmalId = 0;
            }

            // A cached 0 means no such field exists, so the filter lookup is skipped and the
            // method goes straight to the reference number.
            if (MerkmalId.GetValueOrDefault(0) != 0)
            {
                // Collects every site id of the order. -1 stands in for a missing order site, and
                // since it matches no address, no entry is taken for it.
                var StandortIds = Auftrag
                    .Durchführungsorte
                    .Select(x => x.StandortID)
                    .Concat(
                        new[]
                        {
                            Auftrag.StandortID ?? -1
                        }
                    )
                    .Distinct()
                    .ToArray();

                Dictionary<Int32, String> Kursorte = new Dictionary<int, string>();

                // Reads only filter entries that belong to the cached field and to one of the
                // order's sites. If the applicable site is null, the dictionary stays empty.
                GetDurchführungsort(Auftrag, ReferenceDate)?
                    .FilterfelderAdressen
                    .Where(x => (x.FilterfeldID == MerkmalId.Value) && StandortIds.Contains(x.AdresseID))
                    .ToArray()
                    .ForEach(x => Kursorte.Add(x.AdresseID, x.Eintrag));

                // The entry is used only if it belongs to the site that applies on ReferenceDate,
                // which is looked up a second time here; otherwise the code falls through to the
                // reference number.
                if (Kursorte.Any() && Kursorte.TryGetValue(GetDurchführungsort(Auftrag, ReferenceDate).ID, out String Kursort))
                    return Kursort;
            }


            return MainModule.GetReferenzNr(RefNrArten.KursortNr, Auftrag);
        }

        /// <summary>
        /// Returns the curriculum linked to the order's course, or null when the id is null, the
        /// order has no course, or the course has no curriculum. SingleOrDefaultAsync throws if
        /// more than one course belongs to the order.
        /// </summary>
        public static async Task<Lehrpläne> GetLehrplanAsync(Int32? AuftragID)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetLehrplanAsync));

            await using (db)
            {
                if (AuftragID.HasValue)
                {
                    Unterrichte Auftragskurs = await db.Unterrichte
                        .SingleOrDefaultAsync(d => d.AuftragID.HasValue && d.AuftragID.Value == AuftragID.Value);

                    if (Auftragskurs?.LehrplanID != null)
                    {
                        Lehrpläne Lehrplan = await db.Lehrpläne
                            .SingleAsync(d => d.ID == Auftragskurs.LehrplanID);

                        // Loads the curriculum's non-deleted contents into the same context. The
                        // result is not returned directly, but EF Core attaches tracked entities
                        // to Lehrplan's navigation properties when the relationship is mapped.
                        LehrpläneInhalte[] Inhalte = await db.LehrpläneInhalte
                            .Where(d => d.LehrplanID == Lehrplan.ID && Auftragskurs.LehrplanID == Lehrplan.ID &&
                                        !d.TechDaten.Geloescht)
                            .ToArrayAsync();

                        return Lehrplan;
                    }
                }

                return null;
            } // using
        }

        /// <summary>
        /// Returns the non-deleted contents of the order's course, or null, rather than an empty
        /// array, when the id is null or the order has no course.
        /// </summary>
        public static async Task<UnterrichteInhalte[]> GetUnterrichteInhalteAsync(Int32? AuftragID)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetUnterrichteInhalteAsync));

            await using (db)
            {
                if (AuftragID.HasValue)
                {
                    Unterrichte Auftragskurs = await db
                        .Unterrichte
                        .SingleOrDefaultAsync(d => d.AuftragID.HasValue && d.AuftragID.Value == AuftragID.Value);

                    if (Auftragskurs == null) return null;
                    return await db.UnterrichteInhalte.Where(d => d.UnterrichtID == Auftragskurs.ID && !d.TechDaten.Geloescht).ToArrayAsync();
                }

                return null;
            } // using
        }

        /// <summary>
        /// Returns the ids of the order's non-deleted participations whose period contains
        /// ReferenceDate. All of the order's rows are loaded first, and the period check runs in
        /// memory on ZeitraumType.
        /// </summary>
        internal static async Task<IEnumerable<Int32>> GetTnIds(Int32 AuftragID, DateTime ReferenceDate)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetTnIds));

            await using (db)
                return (await db
                        .Teilnahmeverlauf
                        .AsNoTracking()
                        .Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false)
                        .Select(x => new
                        {
                            x.ID,
                            x.Zeitraum
                        })
                        .ToArrayAsync())
                    .Where(x =>
                        x.Zeitraum.Contains(ReferenceDate))
                    .Select(x => x.ID)
                    .ToArray()
                    ;
        }

        /// <summary>
        /// Like the overload above, but it keeps participations whose status is in Status and whose
        /// period overlaps the given period. Both checks run in memory after loading the order's
        /// non-deleted rows, and an empty Status array yields no ids.
        /// </summary>
        internal static async Task<IEnumerable<Int32>> GetTnIds(Int32 AuftragID, ZeitraumType ReferenceDate, Teilnahmestatus[] Status)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetTnIds));

            await using (db)
                return (await db
                        .Teilnahmeverlauf
                        .AsNoTracking()
                        .Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false)
                        .Select(x => new
                        {
                            x.ID,
                            x.Zeitraum,
                            x.Status
                        })
                        .ToArrayAsync())
                    .Where(x =>
                        Status.Contains((Teilnahmestatus)x.Status) &&
                        ReferenceDate.Intersect(x.Zeitraum))
                    .Select(x => x.ID)
                    .ToArray()
                    ;
        }

        internal static async Task<IEnumerable<Int32>> GetTnIds(Auftraege Auftrag)
        {
            return await GetTnIds(Auftrag.ID);
        }

        /// <summary>
        /// Returns the ids of all non-deleted participations of the order, without any date or
        /// status filter.
        /// </summary>
        internal static async Task<IEnumerable<Int32>> GetTnIds(Int32 AuftragID)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetTnIds));

            await using (db)
                return
                    await db
                        .Teilnahmeverlauf
                        .AsNoTracking()
                        .Where(x => x.AuftragID.HasValue && (x.AuftragID.Value == AuftragID) && x.TechDaten.Geloescht == false)
                        .Select(x => x.ID)
                        .ToArrayAsync()
                    ;
        }

        /// <summary>
        /// Returns the site that applies on the reference date, which defaults to today's date.
        /// This is the Durchführungsort with the latest Von on or before that date; if none
        /// qualifies, it is the order's own StandortID, which may be null.
        /// </summary>
        internal static async Task<Int32?> GetCurrentStandortAddressId(Int32 AuftragID, DateTime? referenceDate = null)
        {
            QlDataContext db = ConnectionManager.NewDataContext(nameof(GetCurrentStandortAddressId));

            await using (db)
            {
                referenceDate ??= DateTime.Now.Date;

                Int32[] ids = await db
                        .AuftraegeDurchführungsorte
                        .Where(x =>
                            x.AuftragID == AuftragID &&
                            (x.TechDaten.Geloescht == false) &&
                            (x.Gültigkeitszeitraum.Von!.Value <= referenceDate)
                        )
                        .OrderByDescending(x => x.Gültigkeitszeitraum.Von!.Value)
                        .Select(x => x.StandortID)
                        .ToArrayAsync()
                    ;

                if (ids.Any())
                    return ids.First();

                // SingleAsync throws if no order has this id.
                return await db
                    .Auftraege
                    .Where(x => x.ID == AuftragID)
                    .Select(x => x.StandortID)
                    .SingleAsync()
                    ;
            } // using
        }

        /// <summary>
        /// Archives the order, or, with Reverse set, unarchives it and clears the archive date and
        /// user. Auftrag must be tracked by db, otherwise an InvalidOperationException is thrown
        /// before anything changes.
        /// </summary>
        internal static void ArchiveAuftrag(Auftraege Auftrag, QlDataContext db, Boolean Reverse)
        {
            if (!db.IsInContext(Auftrag)) throw new InvalidOperationException("Auftrag is not in context of given DbContext.");

            // Locks the context instance, so the change and the save cannot interleave with other
            // code that locks the same context.
            lock (db)
            {
                Auftrag.TechDaten.Archiviert = !Reverse;
                if (Reverse)
                {
                    Auftrag.TechDaten.ArchiviertDatum = null;
                    Auftrag.TechDaten.ArchiviertUser = null;
                }
                else
                {
                    Auftrag.TechDaten.ArchiviertDatum = DateTime.Now;
                    Auftrag.TechDaten.ArchiviertUser = MainModule.ActUser.Acronym;
                }

                try
                {
                    db.SaveChanges();
                }
                catch (Exception)
                {
                    throw;
                }
            }

            // Reached only after SaveChanges succeeds, because any exception propagates first. The
            // order and participant pages are then flagged for reload, and the participant filter
            // is refreshed to show the new archive state.
            BasePage.MustReload(typeof(AuftraegePage));
            BasePage.MustReload(typeof(TeilnehmerPage));
            TeilnehmerFilter.Refresh();
            return;
        }

        /// <summary>
        /// Matches the short name against the Auftragstyp enum names without regard to case, so
        /// "bae1" yields BaE1. A null, blank or unknown name yields Unbekannt.
        /// </summary>
        internal static Auftragstyp GetOrderTypeEnum(String OrderTypeShortname)
        {
            if (!String.IsNullOrWhiteSpace(OrderTypeShortname))
                foreach (String s in Enum.GetNames(typeof(Auftragstyp)))
                    if (String.Compare(s, OrderTypeShortname, StringComparison.OrdinalIgnoreCase) == 0)
                        return (Auftragstyp)Enum.Parse(typeof(Auftragstyp), s);

            return Auftragstyp.Unbekannt;
        }

        /// <summary>
        /// The name of an InGe order's BAMF course type (read as DeuFöV course type for DeuFöV
        /// orders), or null while none is set.
        /// </summary>
        internal static string? GetInGeTitle(Auftraege Auftrag)
        {
            // The pattern fails when InGeDaten or its Kursart is null, which returns null.
            if (Auftrag.InGeDaten?.Kursart is not int Kursart)
                return null;
            // The same stored number is read as a DeuFövKursarten value for DeuFöV orders and as a
            // BamfKursarten value otherwise. In the second case, a value without a Display
            // attribute gives null.
            return Auftrag.Typ?.Kuerzel == "DeuFöV"
                ? Raldero.Infrastructure.EnumHelper<Raldero.bamf.inge.DeuFövKursarten>.GetDisplayName((Raldero.bamf.inge.DeuFövKursarten)Kursart)
                : Raldero.Infrastructure.EnumHelper.GetAttribute<System.ComponentModel.DataAnnotations.DisplayAttribute>((Raldero.bamf.inge.BamfKursarten)Kursart)?.Name;
        }

        /// <summary>
        /// Maps a type row to the enum through its Kuerzel. Any Kuerzel equal to BaE, ignoring
        /// case, gets a suffix first: "1" when Kurzname contains "integrativ" (case-sensitive),
        /// otherwise "2", so this method never returns plain BaE. For example, Kuerzel "BaE" with
        /// Kurzname "BaE integrativ" becomes "BaE1".
        /// </summary>
        internal static Auftragstyp GetAuftragstyp(AuftraegeTypen type)
        {
            String s = type.Kuerzel;

            if (String.Compare("BaE", s, StringComparison.OrdinalIgnoreCase) == 0)
            {
                s += (type.Kurzname?.Contains("integrativ", StringComparison.Ordinal) == true ? "1" : "2");
            }

            return GetOrderTypeEnum(s);
        }

        internal static async Task<Auftragstyp> GetAuftragstypAsync(Int32 auftragId)
        {
            QlDataContext db = ConnectionManager
                .NewDataContext(nameof(GetAuftragstypAsync));

            await using (db)
            {
                var auftrag = await db
                    .Auftraege
                    .Include(nameof(Auftraege.Typ))
                    .AsNoTracking()
                    .SingleAsync(x => x.ID == auftragId);

                Auftragstyp exactTyp = GetAuftragstyp(auftrag.Typ);

                return exactTyp;
            } // using
        }

        /// <summary>The order type of a participation's order.</summary>
        public static async Task<AuftraegeTypen> GetAuftragstypOfTeilnahmeAsync(Int32 tnvId)
        {
            await using var db = ConnectionManager.NewDataContext(nameof(GetAuftragstypOfTeilnahmeAsync));
            // Returns null when no participation has this id.
            return await db.Teilnahmeverlauf.AsNoTracking().Where(x => x.ID == tnvId).Select(x => x.Auftrag.Typ).SingleOrDefaultAsync();
        }

        /// <summary>A contingent's label: its reason, else the order type's short name with its product or period.</summary>
        public static String GetKontingentBezeichnung(Priletra.life.data.EntityClasses.Kontingente kontingent, AuftraegeTypen typ)
            => !String.IsNullOrWhiteSpace(kontingent.Grund) ? kontingent.Grund
                : $"{typ.Kuerzel}-Kontingent {kontingent.Produkt?.Kurzbezeichnung ?? kontingent.Produkt?.Bezeichnung ?? kontingent.Zeitraum?.ToString()}".TrimEnd();

        /// <summary>
        /// False when no values are passed.
        /// </summary>
        public static Boolean IsAuftragstyp(AuftraegeTypen typ, params Auftragstyp[] projectTypeValues)
        {
            return projectTypeValues
                .Contains(GetAuftragstyp(typ));
        }

        /// <summary>
        /// False when the order has no config row, because FirstOrDefault yields the default bool.
        /// </summary>
        internal static Boolean GetIsLbrActive(Int32 OrderId)
        {
            using (QlDataContext db = ConnectionManager
                       .NewDataContext(nameof(GetIsLbrActive)))
                return
                    db
                        .AuftraegeKonfig
                        .AsNoTracking()
                        .Where(x => x.AuftragID == OrderId)
                        .Select(x => x.IsLbrActive)
                        .FirstOrDefault();
        }

        /// <summary>
        /// Orders without a config row are left out of the dictionary rather than mapped to false,
        /// so callers need TryGetValue or a default.
        /// </summary>
        internal static async Task<Dictionary<Int32, Boolean>> GetLbrStatesAsync(params IEnumerable<Int32> orderIds)
        {
            QlDataContext db = ConnectionManager
                .NewDataContext(nameof(GetLbrStatesAsync));

            await using (db)
                return await db
                    .AuftraegeKonfig
                    .AsNoTracking()
                    .Where(x => orderIds.Contains(x.AuftragID))
                    .ToDictionaryAsync(
                        x => x.AuftragID,
                        x => x.IsLbrActive
                    )
                    ;
        }

        /// <summary>
        /// False when the config row is missing or its IsEmawActive is null.
        /// </summary>
        internal static Boolean GetIsEmawActive(Int32 OrderId)
        {
            using (QlDataContext db = ConnectionManager
                       .NewDataContext(nameof(GetIsEmawActive)))
                return IsEmawActiveQuery(db, OrderId).FirstOrDefault() ?? false;
        }

        internal static async Task<Boolean> GetIsEmawActiveAsync(Int32 OrderId)
        {
            QlDataContext db = ConnectionManager
                .NewDataContext(nameof(GetIsEmawActiveAsync));

            await using (db)
                return await IsEmawActiveQuery(db, OrderId).FirstOrDefaultAsync() ??
                       false;
        }
        /// <summary>
        /// Shared by the sync and async check so that both read the flag through the same filter.
        /// </summary>
        private static IQueryable<Boolean?> IsEmawActiveQuery(QlDataContext db, Int32 OrderId) =>
            db
                .AuftraegeKonfig
                .AsNoTracking()
                .Where(x => x.AuftragID == OrderId)
                .Select(x => x.IsEmawActive);

        /// <summary>
        /// False when the config row is missing or its IsInGeActive is null.
        /// </summary>
        internal static Boolean GetIsInGeActive(Int32 OrderId)
        {
            using (QlDataContext db = ConnectionManager
                       .NewDataContext(nameof(GetIsInGeActive)))
                return
                    db
                        .AuftraegeKonfig
                        .AsNoTracking()
                        .Where(x => x.AuftragID == OrderId)
                        .Select(x => x.IsInGeActive)
                        .FirstOrDefault() ??
                    false;
        }

        /// <summary>
        /// False when the order has no config row.
        /// </summary>
        internal static Boolean GetIsKursnetActive(Int32 OrderId)
        {
            using (QlDataContext db = ConnectionManager
                       .NewDataContext(nameof(GetIsKursnetActive)))
                return
                    db
                        .AuftraegeKonfig
                        .AsNoTracking()
                        .Where(x => x.AuftragID == OrderId)
                        .Select(x => x.IsKursNetActive)
                        .FirstOrDefault();
        }

        /// <summary>
        /// Returns the untracked order row without any related entities, or null if the id does not
        /// exist.
        /// </summary>
        public static Auftraege GetSimpleDataObject(Int32 OrderId)
        {
            using (QlDataContext db = ConnectionManager
                       .NewDataContext(nameof(GetSimpleDataObject)))
                return
                    db
                        .Auftraege
                        .AsNoTracking()
                        .Where(x => x.ID == OrderId)
                        .FirstOrDefault();
        }

        public static Auftragstyp GetAuftragstyp(Auftrag.AuftragstypViewModel auftragTyp)
        {
            return AufträgeManager.GetAuftragstyp(auftragTyp.OriginalItem);
        }

        /// <summary>
        /// True only for the nine types listed; every other value, including Unbekannt, gives
        /// false.
        /// </summary>
        public static Boolean IsBvb(Auftragstyp typ)
        {
            switch (typ)
            {
                case Auftragstyp.FbjA:
                case Auftragstyp.FbjU:
                case Auftragstyp.AvAHS:
                case Auftragstyp.BvbAbH:
                case Auftragstyp.BvbPV:
                case Auftragstyp.ReBUG:
                case Auftragstyp.ReBK:
                case Auftragstyp.ReHuH:
                case Auftragstyp.RewT:
                    return true;
            }
            return false;
        }

        /// <summary>
        /// True for plain BaE and its two variants, BaE1 and BaE2, which are what GetAuftragstyp
        /// returns for such types.
        /// </summary>
        public static Boolean IsBae(Auftragstyp typ)
        {
            if (typ == Auftragstyp.BaE || typ == Auftragstyp.BaE1 || typ == Auftragstyp.BaE2)
            {
                return true;
            }
            return false;
        }
        #endregion
    }
}
