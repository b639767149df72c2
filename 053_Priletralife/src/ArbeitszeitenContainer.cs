/*
 * Finds the Arbeitszeit that applies to one Teilnahmeverlauf on a given date and caches each
 * result in a sorted array. GetArbeitszeit binary-searches the occupied slice
 * Data[LeftEnd..RightEnd] using each entry's GültigVon/GültigBis window. On a miss it opens a slot
 * at the search position, by shifting one side or growing the array, then fills it through
 * Arbeitszeit.FirstOrDefault. That method runs the attribute-described query and attaches the
 * weekday and exception rows that LoadAzTagClass loads. A semaphore lets only one cache access run
 * at a time per instance, while IsFeiertag answers holiday checks from a static set shared by
 * every instance.
 */
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    /// <summary>
    /// One instance serves a single TvID, fixed in the constructor, so its cache only ever holds
    /// query results for that TvID.
    /// </summary>
    public class ArbeitszeitenContainer
    {
        /// <summary>
        /// Exception entry for one Ausnahmedatum, copied from an IstAusnahme row; Von, Bis and
        /// PauseDauer stay null when the row has none.
        /// </summary>
        public class Ausnahme
        {
            public DateTime Ausnahmedatum { set; get; }
            public DateTime? Von { set; get; }
            public DateTime? Bis { set; get; }
            public int? PauseDauer { set; get; }
        }
        /// <summary>
        /// Regular entry built from a non-exception row, with Tag cast from the stored Wochentag
        /// integer.
        /// </summary>
        public class Wochentag
        {
            public WochentagEnum Tag { set; get; }
            public DateTime? Von { set; get; }
            public DateTime? Bis { set; get; }
            public int? PauseDauer { set; get; }
        }

        [FROM(QBASE.ArbeitszeitenTage)]
        [JOIN(QBASE.ArbeitszeitenTage, QBASE.Arbeitszeiten, "ArbeitszeitenTage.ArbeitszeitID = Arbeitszeiten.ID")]
        [WHERE(QBASE.ArbeitszeitenTage,
            "ArbeitszeitID = ", " @p0 ",
            " AND ",
            QBASE.ArbeitszeitenTage, "TechDatenGeloescht", " = 0 ",
            " AND ",
            "((", QBASE.ArbeitszeitenTage, "IstAusnahme", " = 0 ", " AND ", QBASE.ArbeitszeitenTage, "Wochentag", " IS NOT NULL ", ")", " OR ", "(", QBASE.ArbeitszeitenTage, "IstAusnahme", " = 1 ", " AND ", QBASE.ArbeitszeitenTage, "Ausnahmedatum", " IS NOT NULL ", "))")]
        public class LoadAzTagClass : LoadClassBase
        {
            /// <summary>
            /// ToArray materializes the rows once, so the two Where passes in FirstOrDefault
            /// enumerate the same array instead of running Load twice.
            /// </summary>
            public static IEnumerable<LoadAzTagClass> Load(QlDataContext db, int AzID) => Load<LoadAzTagClass>(db, [AzID]).ToArray();

            /// <summary>
            /// Same query, but run through QlDataContext.ExecuteFunction with the given context.
            /// </summary>
            public static IEnumerable<LoadAzTagClass> LoadSafe(QlDataContext db, int AzID) => QlDataContext.ExecuteFunction(db, x => Load(x, AzID));

            public bool IstAusnahme { get; set; }
            public DateTime? Ausnahmedatum { get; set; }
            public int? Wochentag { get; set; }
            /// <summary>
            /// An exception row takes its AusnahmeZeit values, a row flagged
            /// IstRegelmäßigeArbeitszeit its RegelmäßigeArbeitszeit values, and any other row
            /// ZeitVon/ZeitBis; SQL uses the first WHEN that matches.
            /// </summary>
            [COLUMN("CASE WHEN IstAusnahme = 1 THEN AusnahmeZeitVon WHEN IstRegelmäßigeArbeitszeit = 1 THEN RegelmäßigeArbeitszeitVon ELSE ZeitVon END")]
            public DateTime? Von { set; get; }
            [COLUMN("CASE WHEN IstAusnahme = 1 THEN AusnahmeZeitBis WHEN IstRegelmäßigeArbeitszeit = 1 THEN RegelmäßigeArbeitszeitBis ELSE ZeitBis END")]
            public DateTime? Bis { set; get; }
            public int? PauseDauer { set; get; }
        }

        [TOP(1)]
        [FROM(QBASE.Teilnahmeverlauf)]
        [JOIN(QBASE.Teilnahmeverlauf, QBASE.MandantenMitarbeiter, "Teilnahmeverlauf.TeilnehmerID = MandantenMitarbeiter.ID", JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.MandantenMitarbeiter, QBASE.Auftraege, 3, JOIN.Jointype.LeftOuter)]
        [JOIN(QBASE.Auftraege, QBASE.Arbeitszeiten, "Teilnahmeverlauf.ID = Arbeitszeiten.TeilnahmeverlaufID OR TeilnahmeVerlauf.AuftragID = Arbeitszeiten.AuftragID OR MandantenMitarbeiter.MandantenId = Arbeitszeiten.FirmaID OR Auftraege.MandantenID = Arbeitszeiten.FirmaID")]
        [WHERE(QBASE.Teilnahmeverlauf, "ID = ", " @p0 ", " AND ", QBASE.Arbeitszeiten, "TechDatenGeloescht", " = 0 ", " AND ", QBASE.Arbeitszeiten, "HatRegelarbeitszeit", " = 0 ")]
        [WHERE(QBASE.Arbeitszeiten, "GültigkeitszeitraumVon", " IS NULL ", " OR ", QBASE.Arbeitszeiten, "GültigkeitszeitraumVon <=", " @p1 ")]
        [WHERE(QBASE.Arbeitszeiten, "GültigkeitszeitraumBis", " IS NULL ", " OR ", QBASE.Arbeitszeiten, "GültigkeitszeitraumBis >=", " @p1 ")]
        public class Arbeitszeit : LoadClassBase
        {
            [COLUMN(QBASE.Arbeitszeiten, "ID")]
            public int ID { set; get; }
            [COLUMN(@"CASE WHEN [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID THEN [Arbeitszeiten].GültigkeitszeitraumVon
                    WHEN [Arbeitszeiten].AuftragID = TeilnahmeVerlauf.AuftragID THEN (SELECT TOP(1) DATEADD(day, 1, [Arbeitszeiten].GültigkeitszeitraumBis)
                                                                                    FROM [QBASE].TeilnahmeVerlauf
																									JOIN [QBASE].[Arbeitszeiten]
																									On [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID
																									WHERE TeilnahmeVerlauf.ID = @p0 And [Arbeitszeiten].TechDatenGeloescht = 0 And [Arbeitszeiten].HatRegelarbeitszeit = 0 And ([Arbeitszeiten].GültigkeitszeitraumVon Is NULL Or ([Arbeitszeiten].GültigkeitszeitraumVon < @p1 AND [Arbeitszeiten].GültigkeitszeitraumVon < [Arbeitszeiten].GültigkeitszeitraumBis)) And [Arbeitszeiten].GültigkeitszeitraumBis < @p1
																									ORDER BY [Arbeitszeiten].GültigkeitszeitraumBis DESC)
					Else (Select TOP(1) DATEADD(day, 1, [Arbeitszeiten].GültigkeitszeitraumBis)
					  	FROM [QBASE].TeilnahmeVerlauf
					  	LEFT OUTER JOIN [QBASE].Auftraege
					  	On Auftraege.ID = TeilnahmeVerlauf.AuftragID
					  	JOIN [QBASE].[Arbeitszeiten]
					  	On [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID Or [Arbeitszeiten].AuftragID = TeilnahmeVerlauf.AuftragID
					  	WHERE TeilnahmeVerlauf.ID = @p0 And [Arbeitszeiten].TechDatenGeloescht = 0 And [Arbeitszeiten].HatRegelarbeitszeit = 0 And ([Arbeitszeiten].GültigkeitszeitraumVon Is NULL Or ([Arbeitszeiten].GültigkeitszeitraumVon < @p1 AND [Arbeitszeiten].GültigkeitszeitraumVon < [Arbeitszeiten].GültigkeitszeitraumBis)) And [Arbeitszeiten].GültigkeitszeitraumBis < @p1
					  	ORDER BY [Arbeitszeiten].GültigkeitszeitraumBis DESC) End")]
            public DateTime? GültigVon { get; set; }
            [COLUMN(@"CASE WHEN [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID THEN [Arbeitszeiten].GültigkeitszeitraumBis
                    WHEN [Arbeitszeiten].AuftragID = TeilnahmeVerlauf.AuftragID THEN (SELECT TOP(1) DATEADD(day, -1, [Arbeitszeiten].GültigkeitszeitraumVon)
                                                                                    FROM [QBASE].TeilnahmeVerlauf
																									JOIN [QBASE].[Arbeitszeiten]
																									On [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID
																									WHERE TeilnahmeVerlauf.ID = @p0 And [Arbeitszeiten].TechDatenGeloescht = 0 And [Arbeitszeiten].HatRegelarbeitszeit = 0 And ([Arbeitszeiten].GültigkeitszeitraumBis Is NULL Or ([Arbeitszeiten].GültigkeitszeitraumBis > @p1 AND [Arbeitszeiten].GültigkeitszeitraumVon < [Arbeitszeiten].GültigkeitszeitraumBis)) And [Arbeitszeiten].GültigkeitszeitraumVon > @p1
																									ORDER BY [Arbeitszeiten].GültigkeitszeitraumVon)
					Else (Select TOP(1) DATEADD(day, -1, [Arbeitszeiten].GültigkeitszeitraumVon)
					  	FROM [QBASE].TeilnahmeVerlauf
					  	LEFT OUTER JOIN [QBASE].Auftraege
					  	On Auftraege.ID = TeilnahmeVerlauf.AuftragID
					  	JOIN [QBASE].[Arbeitszeiten]
					  	On [Arbeitszeiten].TeilnahmeverlaufID = TeilnahmeVerlauf.ID Or [Arbeitszeiten].AuftragID = TeilnahmeVerlauf.AuftragID
					  	WHERE TeilnahmeVerlauf.ID = @p0 And [Arbeitszeiten].TechDatenGeloescht = 0 And [Arbeitszeiten].HatRegelarbeitszeit = 0 And ([Arbeitszeiten].GültigkeitszeitraumBis Is NULL Or ([Arbeitszeiten].GültigkeitszeitraumBis > @p1 AND [Arbeitszeiten].GültigkeitszeitraumVon < [Arbeitszeiten].GültigkeitszeitraumBis)) And [Arbeitszeiten].GültigkeitszeitraumVon > @p1
					  	ORDER BY [Arbeitszeiten].GültigkeitszeitraumVon) End")]
            public DateTime? GültigBis { set; get; }
            /// <summary>
            /// Yields 0 for a direct Teilnahmeverlauf link, 1 for an Auftrag link and 2 for a firm
            /// link; ordering on it makes TOP(1) prefer the most specific record.
            /// </summary>
            [ORDER]
            [COLUMN(@"CASE WHEN Arbeitszeiten.TeilnahmeverlaufID = TeilnahmeVerlauf.ID THEN 0 WHEN Arbeitszeiten.AuftragID = TeilnahmeVerlauf.AuftragID THEN 1 ELSE 2 END")]
            public int OrderIndex { get; set; }

            /// <summary>
            /// Returns null when nothing matches; otherwise loads the record's day rows and splits
            /// them into exception and weekday lists, so callers read them through Ausnahmen() and
            /// Wochentage() without another query.
            /// </summary>
            public static Arbeitszeit FirstOrDefault(QlDataContext db, int TvID, DateTime Datum) 
            {
                var arbeitzeiten = Load<Arbeitszeit>(db, [TvID, Datum]).FirstOrDefault();
                if (arbeitzeiten != null) {
                    var tage = LoadAzTagClass.Load(db, arbeitzeiten.ID);
                    arbeitzeiten._Ausnahmen = [.. tage
                        .Where(x => x.IstAusnahme)
                        .Select(x => new Ausnahme()
                        {
                            Ausnahmedatum = x.Ausnahmedatum.Value,
                            Von = x.Von,
                            Bis = x.Bis,
                            PauseDauer = x.PauseDauer
                        })];
                    arbeitzeiten._WochenTage = [.. tage
                        .Where(x => !x.IstAusnahme)
                        .Select(x => new Wochentag()
                        {
                            Tag = (WochentagEnum)x.Wochentag.Value,
                            Von = x.Von,
                            Bis = x.Bis,
                            PauseDauer = x.PauseDauer
                        })];
                }
                return arbeitzeiten;
            }

            /// <summary>
            /// Variant of FirstOrDefault that runs both the header query and the day-row query
            /// through QlDataContext.ExecuteFunction.
            /// </summary>
            public static Arbeitszeit FirstOrDefaultSafe(QlDataContext db, int TvID, DateTime Datum)
            {
                var arbeitzeiten = QlDataContext.ExecuteFunction(db, x => Load<Arbeitszeit>(x, [TvID, Datum]).FirstOrDefault());
                if (arbeitzeiten != null) {
                    var tage = LoadAzTagClass.LoadSafe(db, arbeitzeiten.ID);
                    arbeitzeiten._Ausnahmen = [.. tage
                        .Where(x => x.IstAusnahme)
                        .Select(x => new Ausnahme()
                        {
                            Ausnahmedatum = x.Ausnahmedatum.Value,
                            Von = x.Von,
                            Bis = x.Bis,
                            PauseDauer = x.PauseDauer
                        })];
                    arbeitzeiten._WochenTage = [.. tage
                        .Where(x => !x.IstAusnahme)
                        .Select(x => new Wochentag()
                        {
                            Tag = (WochentagEnum)x.Wochentag.Value,
                            Von = x.Von,
                            Bis = x.Bis,
                            PauseDauer = x.PauseDauer
                        })];
                }
                return arbeitzeiten;
            }

            /// <summary>
            /// Set only by FirstOrDefault or FirstOrDefaultSafe; stays null on an instance filled
            /// any other way.
            /// </summary>
            private IEnumerable<Wochentag>? _WochenTage;
            public IEnumerable<Wochentag>? Wochentage() => _WochenTage;
            private IEnumerable<Ausnahme>? _Ausnahmen;
            public IEnumerable<Ausnahme>? Ausnahmen() => _Ausnahmen;
        }

        /// <summary>
        /// Entries are kept in GültigVon order inside Data[LeftEnd..RightEnd], and the slots
        /// outside that slice are free room on either side; a slot holds null when its query found
        /// nothing.
        /// </summary>
        private Arbeitszeit[] Data = new Arbeitszeit[10];
        public int TvID { get; private set; }

        /// <summary>
        /// LeftEnd greater than RightEnd means the slice is empty; the start values 6 and 4 make
        /// the first insert land at index 5, the middle of the 10 slots.
        /// </summary>
        private int LeftEnd = 6;
        private int RightEnd = 4;

        /// <summary>
        /// Lets only one GetArbeitszeit call at a time search or shift Data, LeftEnd and RightEnd.
        /// </summary>
        private readonly System.Threading.SemaphoreSlim Semaphore = new SemaphoreSlim(1, 1);

        /// <summary>
        /// Static, so all containers share the holiday set, which is reloaded only when
        /// IdentityManager.ClientId differs from this value; because it starts at 0, a ClientId of
        /// 0 never loads the set and every check queries directly.
        /// </summary>
        private static int FeiertageMandantID = 0;
        private static HashSet<DateTime>? Feiertage = null;
        public ArbeitszeitenContainer(int TvID)
        {
            this.TvID = TvID;
        }
        public bool IsFeiertag(QlDataContext db, DateTime Datum)
        {
            if (FeiertageMandantID != Priletra.life.Identity.IdentityManager.ClientId) {
				Feiertage = null;
                FeiertageMandantID = Priletra.life.Identity.IdentityManager.ClientId;
                // On the UI dispatcher thread the load runs inside DisableProcessing, so the
                // dispatcher processes no queued work until the query returns.
                if (Application.Current.Dispatcher.CheckAccess()) {
                    using (Application.Current.Dispatcher.DisableProcessing()) {
                        Feiertage = [.. db.Feiertage.Where(a => a.MandantID == Identity.IdentityManager.ClientId && a.AwAutomatik == true && a.TechDaten.Geloescht == false).Select(x => x.Tag).ToArray()];
                    }                    
                } else {
                    Feiertage = [.. db.Feiertage.Where(a => a.MandantID == Identity.IdentityManager.ClientId && a.AwAutomatik == true && a.TechDaten.Geloescht == false).Select(x => x.Tag).ToArray()];
                }
            }
            // Null here when ClientId was 0 from the start, or when the load above threw after
            // FeiertageMandantID had already been updated; each call then queries the table
            // directly.
            if(Feiertage == null)
            {
                return db.Feiertage.Any(a => a.MandantID == Identity.IdentityManager.ClientId && a.AwAutomatik == true && a.TechDaten.Geloescht == false && a.Tag == Datum);
            }
			// The HashSet compares the full DateTime, so Datum must carry the same time of day as
			// the stored Tag values to match.
			return Feiertage.Contains(Datum);
        }
        /// <summary>
        /// Returns the cached record whose window contains Datum, or else queries for one and
        /// caches it. When the search misses, Index ends at the sorted insert position; a slot is
        /// then opened there and filled with the query result.
        /// </summary>
        public Arbeitszeit GetArbeitszeit(QlDataContext db, DateTime Datum)
        {
            int Index;
            Semaphore.Wait();
            try
            {
                if (LeftEnd <= RightEnd)
                {
                    var Left = LeftEnd;
                    var Right = RightEnd;
                    while (true)
                    {
                        // Midpoint rounded down: Left 5 and Right 8 give i = 6.
                        var i = Left + (int)Math.Round(Math.Floor(((Right - Left)) / 2d));
                        // A null slot, a null GültigVon or a start on or before Datum means the
                        // match lies at i or to its right.
                        if (Data[i] == null || Data[i].GültigVon == null || Data[i].GültigVon <= Datum)
                        {
                            // A null slot or null GültigBis counts as open-ended, so such an entry
                            // is returned for any date that reaches this test.
                            if (Data[i] == null || Data[i].GültigBis == null || Data[i].GültigBis >= Datum)
                                return Data[i];
                            else if (Right > Left && Right > i)
                                Left = i + 1;
                            else
                            {
                                // No entry to the right contains Datum, so the new record goes
                                // just after Right.
                                Index = Right + 1;
                                break;
                            }
                        }
                        else
                        {
                            if (Right > Left && i > Left)
                                Right = i - 1;
                            else
                            {
                                // Datum lies before the entry at Left, so the new record belongs
                                // at Left.
                                Index = Left;
                                break;
                            }
                        }
                    }
                }
                else
                {
                    // Empty slice: insert in the middle, 5 for 10 slots; the Index > RightEnd
                    // branch below then turns 6/4 into 5/5.
                    Index = (int)Math.Round(Data.Length / 2d);
                }
                // Insert before the first entry: widen left if there is room, else shift
                // everything one slot right, else copy into a new array of 2n+1 slots.
                if (Index == LeftEnd)
                {
                    if (Index > 0)
                        LeftEnd--;
                    else if (RightEnd + 1 < Data.Length)
                    {
                        for (int i = RightEnd; i >= LeftEnd; i--)
                            Data[i + 1] = Data[i];
                        RightEnd++;
                    }
                    else
                    {
                        // For n = 10: the new length is 21, LeftEnd 4, the old entries go to
                        // 5..14, RightEnd is 14, and slot 4 is left free for the new record.
                        var Arr = new Arbeitszeit[Data.Length * 2 + 1];
                        LeftEnd = (int)Math.Round(Data.Length / 2d) - 1;
                        RightEnd = LeftEnd + Data.Length;
                        Data.CopyTo(Arr, LeftEnd + 1);
                        Data = Arr;
                    }
                    Index = LeftEnd;
                }
                else if (Index > RightEnd)
                {
                    // Append after the last entry: extend right if there is room, also moving
                    // LeftEnd when the slice was empty; else shift everything one slot left; else
                    // grow.
                    if (Index < Data.Length)
                    {
                        if (LeftEnd > RightEnd)
                            LeftEnd--;
                        RightEnd++;
                    }
                    else if (LeftEnd > 0)
                    {
                        for (int i = LeftEnd; i <= RightEnd; i++)
                            Data[i - 1] = Data[i];
                        LeftEnd--;
                    }
                    else
                    {
                        // For n = 10: the new length is 21, LeftEnd 5, the old entries go to
                        // 5..14, and RightEnd 15 is the free slot.
                        var Arr = new Arbeitszeit[Data.Length * 2 + 1];
                        LeftEnd = (int)Math.Round(Data.Length / 2d);
                        RightEnd = LeftEnd + Data.Length;
                        Data.CopyTo(Arr, LeftEnd);
                        Data = Arr;
                    }
                    Index = RightEnd;
                }
                else if (LeftEnd == 0)
                {
                    // Insert inside the slice with no room on the left: if the array is full, grow
                    // it, re-base Index by the new LeftEnd and shift the tail right into the extra
                    // slot RightEnd already counts; otherwise shift the tail right.
                    if (RightEnd + 1 == Data.Length)
                    {
                        var Arr = new Arbeitszeit[Data.Length * 2 + 1];
                        LeftEnd = (int)Math.Round(Data.Length / 2d);
                        RightEnd = LeftEnd + Data.Length;
                        Data.CopyTo(Arr, LeftEnd);
                        Data = Arr;
                        Index += LeftEnd;
                        for (int i = RightEnd - 1; i >= Index; i--)
                            Data[i + 1] = Data[i];
                    }
                    else
                    {
                        for (int i = RightEnd; i >= Index; i--)
                            Data[i + 1] = Data[i];
                        RightEnd++;
                    }
                }
                else if (RightEnd + 1 == Data.Length || Data.Length - RightEnd < LeftEnd)
                {
                    // Used when the array ends at RightEnd or Length - RightEnd is below LeftEnd
                    // (length 10, LeftEnd 4, RightEnd 7 gives 3 < 4); Index-- puts the gap just
                    // before the original position while the entries up to it move one slot left.
                    Index--;
                    for (int i = LeftEnd; i <= Index; i++)
                        Data[i - 1] = Data[i];
                    LeftEnd--;
                }
                else
                {
                    // Otherwise the gap opens by shifting the entries from Index onward one slot
                    // right.
                    for (int i = RightEnd; i >= Index; i--)
                        Data[i + 1] = Data[i];
                    RightEnd++;
                }
                // Without a context, a short-lived one is created and disposed after the query;
                // the result is stored in the slot even when it is null.
                if (db == null)
                {
                    using (QlDataContext dbn = ConnectionManager.NewDataContext("GetArbeitszeit"))
                        Data[Index] = Arbeitszeit.FirstOrDefault(dbn, TvID, Datum);
                } else
                {
                    Data[Index] = Arbeitszeit.FirstOrDefault(db, TvID, Datum);
                }
                return Data[Index];
            }
            finally
            {
                // Released in finally so that an exception from the query does not leave the
                // semaphore taken and block later calls.
                Semaphore.Release();
            }
        }
    }
}
