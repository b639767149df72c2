using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life.Aw
{
    /// <summary>
    /// The attendance list's write methods as the grid, the reconciliation and the primary and
    /// secondary setters call them: one origin (Herkunft with its HerkunftID) of one participation
    /// writes or removes its rows day by day. Frozen days (outside the participation, a frozen
    /// month, a billed month) are left as they are and reported; nothing is saved here, the caller
    /// saves.
    /// </summary>
    public static partial class Anwesenheiten
    {
        /// <summary>
        /// Writes Data's keys and minutes on every day from Von to bis (only within ranges, when
        /// given). With checkArbeitszeiten or checkFeiertage the days the order leaves free are
        /// skipped. A day that already holds a row of this origin gets the new values, unless
        /// onlyNew; with ignoreFreeze frozen days are written too.
        /// </summary>
        public static AnwesenheitenError SetAnwesenheit(QlDataContext db, int TnvId, DateTime Von, DateTime bis, AwHerkunft Herkunft, long ID, AwData? Data = null, bool checkArbeitszeiten = false, bool checkFeiertage = false, int? AuftragId = null, bool ignoreFreeze = false, bool onlyNew = false, ZeitraumType[]? ranges = null)
        {
            var result = new AnwesenheitenError();
            try
            {
                Data ??= new AwData();
                var span = new ZeitraumType(Von.Date, bis.Date);
                DateTime[] free = checkArbeitszeiten || checkFeiertage ? GetFreeDays(db, TnvId, AuftragId, span, checkArbeitszeiten, checkFeiertage) : [];
                ZeitraumType[] frozen = ignoreFreeze ? [] : GetFreezedDays(db, TnvId, AuftragId, span);
                int herkunft = (int)Herkunft;
                DateTime first = Von.Date, end = bis.Date.AddDays(1);
                List<AnwesenheitTn> rows;
                using (dbLock.EnterScope())
                {
                    rows = db.AnwesenheitTn.Include(a => a.Texte).Where(a => a.TeilnahmeverlaufID == TnvId && a.Herkunft == herkunft && a.HerkunftID == ID && a.Datum >= first && a.Datum < end).ToList();
                }

                for (DateTime day = first; day < end; day = day.AddDays(1))
                {
                    if (ranges != null && !ranges.Any(r => Covers(r, day)))
                        continue;
                    if (free.Contains(day))
                        continue;
                    if (frozen.Any(r => Covers(r, day)))
                    {
                        result.FrozenSetDates.Add(day);
                        continue;
                    }

                    var aw = rows.FirstOrDefault(a => a.Datum.Date == day);
                    if (aw == null)
                    {
                        aw = new AnwesenheitTn() { TeilnahmeverlaufID = TnvId, Datum = day, Herkunft = herkunft, HerkunftID = ID, Texte = [] };
                        db.AnwesenheitTn.Add(aw);
                    }
                    else if (onlyNew)
                        continue;

                    // The attendance pair and the planning pair are written when their first key
                    // is given, so a planning block leaves the attendance as it was and vice versa.
                    if (Data.AWKey != null)
                    {
                        aw.AnwesenheitsschluesselID = Data.AWKey.ID;
                        aw.AnwesenheitsschluesselSekundärID = Data.AWKey2?.ID;
                    }
                    if (Data.PLKey != null)
                    {
                        aw.PlanungsschluesselID = Data.PLKey.ID;
                        aw.PlanungsschluesselSekundärID = Data.PLKey2?.ID;
                    }
                    if (Data.AwMinuten.HasValue) aw.AwMinuten = Data.AwMinuten;
                    if (Data.FzMinuten.HasValue) aw.FehlMinuten = Data.FzMinuten;
                    if (Data.PlanAwMinuten.HasValue) aw.PlanAwMinuten = Data.PlanAwMinuten;
                    if (!string.IsNullOrWhiteSpace(Data.Bemerkungen))
                    {
                        var bem = aw.Texte.FirstOrDefault(x => x.Art == 1);
                        if (bem == null)
                            aw.Texte.Add(new AnwesenheitTnTexte() { Art = 1, Text = Data.Bemerkungen });
                        else
                            bem.Text = Data.Bemerkungen;
                    }
                    aw.LetzteAenderung = DateTime.Now;
                    aw.LetzteAenderungUser = IdentityManager.User.UserId;
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        /// <summary>
        /// Removes the rows of this origin (of every HerkunftID when ID is null), of one day when
        /// Datum is given. Rows on frozen days stay and are listed in FrozenRemoveDates, unless
        /// ignoreFreeze.
        /// </summary>
        public static AnwesenheitenError RemoveAnwesenheit(QlDataContext db, int TnvId, int? AuftragId, int Herkunft, long? ID, DateTime? Datum = null, bool ignoreFreeze = false)
        {
            var result = new AnwesenheitenError();
            try
            {
                DateTime? first = Datum?.Date, end = Datum?.Date.AddDays(1);
                AnwesenheitTn[] rows;
                using (dbLock.EnterScope())
                {
                    rows = db.AnwesenheitTn.Where(a => a.TeilnahmeverlaufID == TnvId && a.Herkunft == Herkunft && (ID == null || a.HerkunftID == ID)
                                                       && (first == null || (a.Datum >= first && a.Datum < end))).ToArray();
                }
                if (rows.Length == 0)
                    return result;

                ZeitraumType[] frozen = ignoreFreeze ? [] : GetFreezedDays(db, TnvId, AuftragId, new ZeitraumType(rows.Min(a => a.Datum).Date, rows.Max(a => a.Datum).Date));
                foreach (var aw in rows)
                {
                    if (frozen.Any(r => Covers(r, aw.Datum.Date)))
                        result.FrozenRemoveDates.Add(aw.Datum.Date);
                    else
                        db.AnwesenheitTn.Remove(aw);
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        /// <summary>
        /// The months of the order's AGH billings that hold this participation (neither the
        /// billing nor the participant's row deleted), each cut to Zeitraum, in order.
        /// </summary>
        public static ZeitraumType[] GetFreezedAbrechnungDays(QlDataContext db, int tvID, int auftragID, ZeitraumType Zeitraum)
        {
            (int Jahr, int Monat)[] months;
            using (dbLock.EnterScope())
            {
                months = db.AghAbrechnungenTn.Where(x => x.TeilnahmeverlaufID == tvID && !x.TechDaten.Geloescht && !x.Abrechnung.TechDaten.Geloescht && x.Abrechnung.AuftragID == auftragID)
                    .Select(x => new { x.Abrechnung.Jahr, x.Abrechnung.Monat }).Distinct().ToArray()
                    .Select(x => (x.Jahr, x.Monat)).ToArray();
            }

            var result = new List<ZeitraumType>();
            foreach (var (jahr, monat) in months.OrderBy(m => m.Jahr).ThenBy(m => m.Monat))
            {
                var von = new DateTime(jahr, monat, 1);
                var bis = von.AddMonths(1).AddDays(-1);
                if (Zeitraum?.Von != null && Zeitraum.Von > von) von = Zeitraum.Von.Value.Date;
                if (Zeitraum?.Bis != null && Zeitraum.Bis < bis) bis = Zeitraum.Bis.Value.Date;
                if (von <= bis)
                    result.Add(new ZeitraumType(von, bis));
            }
            return result.ToArray();
        }

        /// <summary>
        /// Restores a block: its rows (this origin) whose day another origin has changed later
        /// become the day's latest row again and are counted in changed. Rows on frozen days stay
        /// as they are and are listed in FrozenSetDates, unless ignoreFreeze.
        /// </summary>
        public static AnwesenheitenError UpdateAnwesenheit(QlDataContext db, int TnvId, int Herkunft, long ID, bool ignoreFreeze, ref int changed)
        {
            var result = new AnwesenheitenError();
            try
            {
                AnwesenheitTn[] rows, others;
                using (dbLock.EnterScope())
                {
                    rows = db.AnwesenheitTn.Where(a => a.TeilnahmeverlaufID == TnvId && a.Herkunft == Herkunft && a.HerkunftID == ID).ToArray();
                    if (rows.Length == 0)
                        return result;
                    DateTime first = rows.Min(a => a.Datum).Date, end = rows.Max(a => a.Datum).Date.AddDays(1);
                    others = db.AnwesenheitTn.AsNoTracking().Where(a => a.TeilnahmeverlaufID == TnvId && a.Datum >= first && a.Datum < end && !(a.Herkunft == Herkunft && a.HerkunftID == ID)).ToArray();
                }

                ZeitraumType[] frozen = ignoreFreeze ? [] : GetFreezedDays(db, TnvId, null, new ZeitraumType(rows.Min(a => a.Datum).Date, rows.Max(a => a.Datum).Date));
                foreach (var aw in rows)
                {
                    if (!others.Any(o => o.Datum.Date == aw.Datum.Date && o.LetzteAenderung >= aw.LetzteAenderung))
                        continue;
                    if (frozen.Any(r => Covers(r, aw.Datum.Date)))
                    {
                        result.FrozenSetDates.Add(aw.Datum.Date);
                        continue;
                    }
                    aw.LetzteAenderung = DateTime.Now;
                    aw.LetzteAenderungUser = IdentityManager.User.UserId;
                    changed++;
                }
            }
            catch (Exception ex)
            {
                result.Exception = ex;
            }
            return result;
        }

        /// <summary>
        /// For a block that does not override keys: the rows it has just added (changedAW, not yet
        /// saved) are taken back on the days where the participant already holds a key of another
        /// origin.
        /// </summary>
        public static void RemoveChangesFromOverride(QlDataContext db, AnwesenheitTn[] changedAW, int Herkunft, int[] TvIds, IEnumerable<DateTime> Dates)
        {
            if (changedAW.Length == 0)
                return;
            var days = Dates?.Select(d => d.Date).ToHashSet();
            DateTime first = changedAW.Min(a => a.Datum).Date, end = changedAW.Max(a => a.Datum).Date.AddDays(1);
            (int TvId, DateTime Datum)[] taken;
            using (dbLock.EnterScope())
            {
                taken = db.AnwesenheitTn.AsNoTracking().Where(a => TvIds.Contains(a.TeilnahmeverlaufID) && a.Herkunft != Herkunft && a.Datum >= first && a.Datum < end
                                                                   && (a.AnwesenheitsschluesselID != null || a.PlanungsschluesselID != null))
                    .Select(a => new { a.TeilnahmeverlaufID, a.Datum }).ToArray()
                    .Select(a => (a.TeilnahmeverlaufID, a.Datum.Date)).ToArray();
            }
            foreach (var aw in changedAW)
            {
                if (days != null && !days.Contains(aw.Datum.Date))
                    continue;
                if (taken.Contains((aw.TeilnahmeverlaufID, aw.Datum.Date)))
                    db.AnwesenheitTn.Remove(aw);
            }
        }

        private static bool Covers(ZeitraumType z, DateTime day) =>
            (z.Von == null || z.Von.Value.Date <= day) && (z.Bis == null || z.Bis.Value.Date >= day);
    }
}
