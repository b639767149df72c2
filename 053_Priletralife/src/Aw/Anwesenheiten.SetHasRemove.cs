/*
 * Sets, queries and removes AnwesenheitTn rows of one TeilnahmeverlaufID, each row matched by its
 * Herkunft (the AwHerkunft cast to int) and its HerkunftID. The two public setters pass a lambda
 * to the private SetAnwesenheit. That method finds an Anwesenheitsschluessel for the order and the
 * key, lets the lambda store it in AwData as AWKey or AWKey2, and hands on to the SetAnwesenheit
 * overload that takes no lambda. Methods given a QlDataContext run their queries inside
 * dbLock.EnterScope(). GetAnwesenheitKey and HasAnwesenheitExcept instead open their own context
 * through ConnectionManager and take no lock.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.emaw.Core;
using Priletra.life.Content.Doku.Interfaces;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.emawUi;
using System;
using System.Linq;
using System.Runtime.CompilerServices;

namespace Priletra.life.Aw
{
    public static partial class Anwesenheiten
    {
        /// <summary>
        /// Finds the key row for AuftragId and the name EmawData gives for Key, then lets
        /// KeySetterAction write it into Data and returns the overload's result. A missing key row
        /// is thrown as ArgumentException, not returned as an AnwesenheitenError. A null Data is
        /// replaced by a new AwData, so the setter always has a target.
        /// </summary>
        private static AnwesenheitenError SetAnwesenheit(Action<Anwesenheitsschluessel, AwData> KeySetterAction, QlDataContext db, int TnvId, int AuftragId, AnwesendEmawSchluessel Key, DateTime Von, DateTime bis, AwHerkunft Herkunft, long ID, AwData? Data = null, bool checkArbeitszeiten = false, bool checkFeiertage = false)
        {
            string? KeyName = string.Empty;
            if (Data == null)
            {
                Data = new AwData();
            }
            using (dbLock.EnterScope())
            {
            KeyName = EmawData.GetAnwesenheitenKey(Key);
            // For keys in EmawAwKeys the whole table is loaded and filtered in memory, and a row
            // with no emawName also matches, so the first row in load order that is either unnamed
            // or named KeyName is taken. For other keys only a row named exactly KeyName counts,
            // and the filter runs in the database.
            var query = EmawAwKeys.Contains(Key) ? db.AnwesenheitsschluesselMassnahmen.ToArray().Where(a => a.AuftragID == AuftragId && (a.emawName == null || a.emawName == KeyName)).FirstOrDefault() : db.AnwesenheitsschluesselMassnahmen.Where(a => a.AuftragID == AuftragId && a.emawName != null && a.emawName == KeyName).FirstOrDefault();
            if (query == null)
            {
                throw new ArgumentException($"Der Anwesenheitsschlüssel zum vordefinierten Schlüsseltyp \"{KeyName}\" fehlt. Die Anwesenheit kann nicht gesetzt werden.");
            }
            KeySetterAction.Invoke(query, Data);
            // The overload runs while this method still holds the dbLock scope.
            return SetAnwesenheit(db, TnvId, Von, bis, Herkunft, ID, Data, checkArbeitszeiten, checkFeiertage, AuftragId);
            }
        }

        /// <summary>
        /// Stores the found key as the primary key, AWKey, of Data.
        /// </summary>
        public static AnwesenheitenError SetPrimäreAnwesenheit(QlDataContext db, int TnvId, int AuftragId, AnwesendEmawSchluessel Key, DateTime Von, DateTime bis, AwHerkunft Herkunft, long Id, AwData? Data = null, bool checkArbeitszeiten = false, bool checkFeiertage = false) =>
           SetAnwesenheit((key, d) =>
           {
               d.AWKey = key;
           }, db, TnvId, AuftragId, Key, Von, bis, Herkunft, Id, Data, checkArbeitszeiten, checkFeiertage);

        /// <summary>
        /// Same path as SetPrimäreAnwesenheit, but the found key goes into AWKey2.
        /// </summary>
        public static AnwesenheitenError SetSekundäreAnwesenheit(QlDataContext db, int TnvId, int AuftragId, AnwesendEmawSchluessel Key, DateTime Von, DateTime bis, AwHerkunft Herkunft, long Id, AwData? Data = null, bool checkArbeitszeiten = false, bool checkFeiertage = false) =>
            SetAnwesenheit((key, d) =>
            {
                d.AWKey2 = key;
            }, db, TnvId, AuftragId, Key, Von, bis, Herkunft, Id, Data, checkArbeitszeiten, checkFeiertage);

        /// <summary>
        /// Datum is cut to its date part. A null Datum skips the date test, so any row with this
        /// course, Herkunft and Id makes the result true.
        /// </summary>
        public static bool HasAnwesenheit(QlDataContext db, int TnvId, AwHerkunft Herkunft, long Id, DateTime? Datum = null)
        {
            Datum = Datum?.Date;
            using (dbLock.EnterScope())
            {
                int HerkunftInt = (int)Herkunft;
                return db.AnwesenheitTn.Any(a => a.TeilnahmeverlaufID == TnvId && 
                        a.Herkunft == HerkunftInt && a.HerkunftID == Id && (Datum == null || a.Datum == Datum));
            }
        }

        /// <summary>
        /// Opens its own no-tracking context instead of using a caller's context and dbLock.
        /// Returns the key of the first matching row, or null when no row matches.
        /// </summary>
        public static Anwesenheitsschluessel? GetAnwesenheitKey(int TnvId, AwHerkunft Herkunft, long Id, DateTime? Datum = null)
        {
            Datum = Datum?.Date;
            using var db = ConnectionManager.NewDataContext(ContainerName: "GetAnwesenheitKey");
            {
                int HerkunftInt = (int)Herkunft;
                return db.AnwesenheitTn.AsNoTracking().Where(a => a.TeilnahmeverlaufID == TnvId &&
                        a.Herkunft == HerkunftInt && a.HerkunftID == Id && (Datum == null || a.Datum == Datum)).Select(a => a.Anwesenheitsschluessel).FirstOrDefault();
            }
        }

        /// <summary>
        /// Finds the row by course and date only, with the primary key, the secondary key and Texte
        /// loaded. Returns null when no row exists.
        /// </summary>
        public static AnwesenheitTnLetzteÄnderung? GetOriginAnwesenheit(QlDataContext db, int TeilnahmeverlaufID, AwHerkunft Herkunft, DateTime Datum)
        {
            Datum = Datum.Date;
            using (dbLock.EnterScope())
            {
                return db.AnwesenheitTnLetzteÄnderung.AsNoTracking().Include(x => x.Anwesenheitsschluessel).Include(x => x.AnwesenheitsschluesselSekundär).Include(x => x.Texte)
                    .FirstOrDefault(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID && a.Datum == Datum);
            }
        }

        /// <summary>
        /// Reports whether any row of this origin lies in [Von, bis], and whether every free day in
        /// that range is covered by such a row.
        /// </summary>
        public static (bool HasAnwesenheit, bool AllWochenendTage) HasAnwesenheitAndWeekEnd(QlDataContext db, int TnvId, DateTime Von, DateTime bis, AwHerkunft Herkunft, long ID, int? AuftragID = null)
        {
            using (dbLock.EnterScope())
            {
                int HerkunftInt = (int)Herkunft;
                // Stored dates are cut to their date part so they compare equal to the whole-day
                // values built below.
                DateTime[] found = [.. db.AnwesenheitTn.Where(a => a.TeilnahmeverlaufID == TnvId &&
                                            a.Datum >= Von && a.Datum <= bis && a.Herkunft == HerkunftInt && a.HerkunftID == ID)
                    .Select(a => a.Datum).ToArray().Select(d =>
                    {
                        DateTime a = d;
                        return a.Date;
                    })];

                bool allWochenendTage = true;
                // Without an order, the free days are each Saturday and Sunday from Von.Date to
                // bis.Date. A range with no weekend day leaves the result true.
                if (AuftragID == null)
                {
                    DateTime i = Von.Date;
                    while (i <= bis.Date)
                    {
                        if (i.DayOfWeek == DayOfWeek.Saturday)
                        {
                            if (!found.Contains(i))
                            {
                                allWochenendTage = false;
                                break;
                            }
                            i = i.AddDays(1);
                        }
                        else if (i.DayOfWeek == DayOfWeek.Sunday)
                        {
                            if (!found.Contains(i))
                            {
                                allWochenendTage = false;
                                break;
                            }
                            i = i.AddDays(6);
                        }
                        else
                        {
                            // Jumps from a weekday straight to the next Saturday. DayOfWeek runs
                            // from 0 for Sunday to 6 for Saturday, so a Wednesday (3) moves 3 days
                            // ahead. Saturday then steps 1 day to Sunday, and Sunday steps 6 days
                            // to the next Saturday.
                            i = i.AddDays(6 - (double)i.DayOfWeek);
                            continue;
                        }
                    }
                }
                else
                {
                    // Both flags are passed as true, so the order's free days come from working
                    // times and holidays alike.
                    DateTime[] freeDays = GetFreeDays(db, TnvId, AuftragID, new ZeitraumType(Von, bis), true, true);
                    // With an order, the result is true only if every free day of that order in the
                    // range has a found date.
                    allWochenendTage = freeDays.All((DateTime d) => found.Contains(d.Date));
                }

                // HasAnwesenheit is true as soon as one row was found, whatever the free-day
                // result.
                return (HasAnwesenheit: found.Any(), AllWochenendTage: allWochenendTage);
            }
        }

        /// <summary>
        /// Looks for rows of the course with the same Herkunft but a different HerkunftID in [Von,
        /// bis]. With neither flag set, any such row counts; with either flag set, rows on free
        /// days are ignored.
        /// </summary>
        public static bool HasAnwesenheitExcept(int TeilnahmeverlaufID, DateTime Von, DateTime bis, int Herkunft, long ID, bool checkArbeitszeiten = false, bool checkFeiertage = false, int? AuftragID = null)
        {
            using var db = ConnectionManager.NewDataContext(ContainerName: "HasAnwesenheitExcept");
            {
                int HerkunftInt = Herkunft;
                if (checkArbeitszeiten || checkFeiertage)
                {
                    // Without an order only Saturday and Sunday count as free, so only a row from
                    // Monday to Friday makes the result true.
                    if (AuftragID == null)   
                        return db.AnwesenheitTn.Where(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID &&
                                       a.Datum >= Von && a.Datum <= bis && a.Herkunft == HerkunftInt && a.HerkunftID != ID)
                           .Select(a => a.Datum).ToArray().Where(d =>
                           {
                               if (d.DayOfWeek != DayOfWeek.Saturday)
                                   return d.DayOfWeek != DayOfWeek.Sunday;

                               return false;
                           })
                           .Any();

                    // With an order the free days come from GetFreeDays using the two flags. Each
                    // stored date is looked up in that array exactly as stored.
                    DateTime[] freeDays = GetFreeDays(db, TeilnahmeverlaufID, AuftragID, new ZeitraumType(Von, bis), checkArbeitszeiten, checkFeiertage);
                    return db.AnwesenheitTn.Where(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID &&
                   a.Datum >= Von && a.Datum <= bis && a.Herkunft == HerkunftInt && a.HerkunftID != ID)
                               .Select(a => a.Datum).ToArray().Where(d => !freeDays.Contains(d))
                               .Any();
                }
                else
                {
                    return db.AnwesenheitTn.Any(a => a.TeilnahmeverlaufID == TeilnahmeverlaufID &&
                       a.Datum >= Von && a.Datum <= bis && a.Herkunft == HerkunftInt && a.HerkunftID != ID);
                }
            }
        }
        
        /// <summary>
        /// Forwards the item's course, order, origin type as int and ID to the overload that
        /// removes the rows.
        /// </summary>
        public static AnwesenheitenError RemoveAnwesenheit(QlDataContext db, ISupportsAwSync supportsAwItem)
        {
            return RemoveAnwesenheit(db, supportsAwItem.TeilnahmeverlaufId, supportsAwItem.AuftragId, (int)supportsAwItem.AwHerkunft, supportsAwItem.Id);
        }
    }
}
