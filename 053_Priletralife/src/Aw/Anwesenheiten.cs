using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Aw
{
    public static partial class Anwesenheiten
    {
        private static HashSet<int> VorlageDoneCache;
        private static int[] GetAwKeys(QlDataContext db, int AuftragID, string summe)
        {
            // Codes are compared trimmed and case-insensitively, so "A, b" matches the sums "a"
            // and "B".
            var sumKeys = summe.Split(',').Select(x => x.Trim().ToLower()).ToList();
            // Every query on the shared context runs under dbLock.
            lock (dbLock)
            {
                return db.AnwesenheitsschluesselMassnahmen.Where(a => sumKeys.Contains(a.Summen.Summe.ToLower()) && a.AuftragID == AuftragID).Select(a => a.ID).ToArray();
            }
        }
        public static int GetPrimäreAnwesenheitenCount(QlDataContext db, int TvID, int AuftragID, AnwesendEmawSchluessel[] keys)
        {
            var AKeys = new List<int>();
            lock (dbLock)
            {
                foreach (var key in keys)
                {
                    var KeyName = emawUi.EmawData.GetAnwesenheitenKey(key);

                    if (EmawAwKeys.Contains(key))
                    {
                        // Only rows whose ID equals their AnwesenheitsschluesselID are kept, a
                        // comparison done in memory after ToArray; rows with no emawName also
                        // match here.
                        AKeys.AddRange(db.AnwesenheitsschluesselMassnahmen.Where(a => a.AuftragID == AuftragID && (a.emawName == null || a.emawName == KeyName)).Select(a => new { a.ID, a.emawName, a.AnwesenheitsschluesselID }).ToArray().Where(a => a.ID == a.AnwesenheitsschluesselID).Select(a => a.ID));
                    }
                    else
                    {
                        // Other codes need an exact emawName match, so rows with a null emawName
                        // never count for them.
                        AKeys.AddRange(db.AnwesenheitsschluesselMassnahmen.Where(a => a.AuftragID == AuftragID && a.emawName != null && a.emawName == KeyName).Select(a => a.ID));
                    }
                }

                // AKeys can hold the same ID more than once when codes overlap, which has no
                // effect on Contains. If no key matches, the count is zero.
                return db.AnwesenheitTnLetzteÄnderung.Count(aw => aw.TeilnahmeverlaufID == TvID && aw.AnwesenheitsschluesselID != null && AKeys.Contains(aw.AnwesenheitsschluesselID.Value));
            }
        }
        /// <summary>
        /// For one participation in the period, over the attendance keys of the sum: the days
        /// with such a primary key, their attendance minutes and their absence minutes.
        /// </summary>
        public static seltania.controlsWPF.Triple<int, int, int> GetPrimäreAnwesenheitenAndTimesCount(QlDataContext db, int TvID, int AuftragID, ZeitraumType Zeitraum, string Summe)
        {
            var keys = GetAwKeys(db, AuftragID, Summe);
            lock (dbLock)
            {
                var rows = db.AnwesenheitTnLetzteÄnderung.AsNoTracking()
                    .Where(aw => aw.TeilnahmeverlaufID == TvID && aw.Datum >= Zeitraum.Von && aw.Datum <= Zeitraum.Bis && aw.AnwesenheitsschluesselID != null && keys.Contains(aw.AnwesenheitsschluesselID.Value))
                    .Select(aw => new { aw.AwMinuten, aw.FehlMinuten }).ToArray();
                return new seltania.controlsWPF.Triple<int, int, int>(rows.Length, rows.Sum(x => x.AwMinuten ?? 0), rows.Sum(x => x.FehlMinuten ?? 0));
            }
        }
        public static IEnumerable<DateTime> GetPrimäreAnwesenheitenDates(QlDataContext db, int TvID, Anwesenheitsschluessel key)
        {
            lock (dbLock)
            {
                return db.AnwesenheitTnLetzteÄnderung.Where(x => x.TeilnahmeverlaufID == TvID && x.AnwesenheitsschluesselID == key.ID).Select(x => x.Datum).ToArray();
            }
        }
        public static AwDay[] GetBothAnwesenheitenDates(QlDataContext db, int TvID, Anwesenheitsschluessel key, int Herkunft)
        {
            lock (dbLock)
            {
                // Per date only the entry with the latest LetzteAenderung counts; entries without
                // a change time sort last, so they count only when nothing else exists for that
                // date.
                var alldates = db.AnwesenheitTn.AsNoTracking().Where(aw => aw.TeilnahmeverlaufID == TvID).GroupBy(aw => aw.Datum).Select(g => new { Datum = g.Key, LatestEntry = g.OrderByDescending(x => x.LetzteAenderung).FirstOrDefault(), AllEntries = g.ToList() }).ToArray();

                // Herkunft 0 matches the primary code; any other value matches the secondary code.
                return Herkunft == 0 ? alldates.Where(a => a.LatestEntry?.AnwesenheitsschluesselID == key.ID).Select(a => new AwDay { Day = a.Datum, PrimärID = a.LatestEntry?.AnwesenheitsschluesselID, SekundärID = a.LatestEntry?.AnwesenheitsschluesselSekundärID }).ToArray() : alldates.Where(a => a.LatestEntry != null && a.LatestEntry.AnwesenheitsschluesselSekundärID == key.ID).Select(a => new AwDay { Day = a.Datum, PrimärID = a.LatestEntry?.AnwesenheitsschluesselID, SekundärID = a.LatestEntry?.AnwesenheitsschluesselSekundärID }).ToArray();
            }
        }
        public static ZeitraumType[] GetFreeZR(QlDataContext db, Teilnahmeverlauf tv, ZeitraumType Zeitraum, bool checkArbeitszeiten = true, bool checkFeiertage = true)
        => GetFreeZR(db, tv.ID, tv.AuftragID, Zeitraum, checkArbeitszeiten, checkFeiertage);
    }
}
