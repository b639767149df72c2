/*
 * Finds a participant's free and frozen periods within a requested date range. GetFreeZR merges
 * the single free days from GetFreeDays into contiguous ranges. GetFreezedDays reads its data
 * under dbLock and collects frozen ranges: the part of the range up to a monthly cutoff from the
 * order configuration, and everything outside the participation's own period. It then combines
 * these with billing-frozen days. The Teilnahmeverlauf overload just forwards the ID and
 * AuftragID.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using System.Data.SqlTypes;

using Priletra.life.data.EntityClasses;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life.Aw
{
    public static partial class Anwesenheiten
    {
        public static ZeitraumType[] GetFreeZR(QlDataContext db, int tvID, int? auftragID, ZeitraumType Zeitraum, bool checkArbeitszeiten = true, bool checkFeiertage = true)
        {
            DateTime[] freeDates = GetFreeDays(db, tvID, auftragID, Zeitraum, checkArbeitszeiten, checkFeiertage);

            var result = new List<ZeitraumType>();

            foreach (var day in freeDates)
            {
                // Both neighbours are checked, so day order does not matter. For example, days 3,
                // 4, 6 give [3,4] and [6,6], and then day 5 joins them into [3,6].
                var prev = result.FirstOrDefault(z => z.Bis == day.AddDays(-1));
                var next = result.FirstOrDefault(z => z.Von == day.AddDays(1));

                if (prev == null)
                {
                    if (next == null)
                        result.Add(new ZeitraumType(day, day));
                    else
                        next.Von = day;
                }
                else if (next == null)
                {
                    prev.Bis = day;
                }
                else
                {
                    // The day bridges two ranges, so the earlier one absorbs the later one, which
                    // is then dropped.
                    prev.Bis = next.Bis;
                    result.Remove(next);
                }
            }

            return result.ToArray();
        }

        public static ZeitraumType[] GetFreezedDays(QlDataContext db, int tvID, int? auftragID, ZeitraumType Zeitraum)
        {
            var freezedData = new List<ZeitraumType>();
            using (dbLock.EnterScope()) {
                if (auftragID == null)
                {
                    // When no order is passed, it is taken from the participation.
                    auftragID = db.Teilnahmeverlauf
                        .Where(x => x.ID == tvID)
                        .Select(x => x.AuftragID)
                        .FirstOrDefault();
                }

                if (auftragID != null)
                {
                    var cfg = db.AuftraegeKonfig
                        .Where(a => a.AuftragID == auftragID)
                        .Select(a => new { a.FreezeAWList, a.FreezeAWListDay })
                        .FirstOrDefault();

                    if (cfg != null && cfg.FreezeAWList && cfg.FreezeAWListDay != null)
                    {
                        DateTime serverTime = db.ServerTime;
                        // This is the last day of the previous month. On 15 March it is the end of
                        // February.
                        DateTime _endDate = serverTime.AddDays(-serverTime.Day);
                        {
                            // Before the freeze day the previous month stays open. With
                            // FreezeAWListDay 10 on 3 March, the cutoff moves back to 31 January.
                            if (serverTime.Day < cfg.FreezeAWListDay)
                            {
                                _endDate = serverTime.AddDays(1 - serverTime.Day).AddMonths(-1).AddDays(-1);
                            }
                            // The frozen range starts at Zeitraum.Von and is clipped to
                            // Zeitraum.Bis.
                            if (_endDate >= Zeitraum.Von) freezedData.Add(_endDate < Zeitraum.Bis ? new ZeitraumType(Zeitraum.Von, _endDate) : new ZeitraumType(Zeitraum.Von, Zeitraum.Bis));
                        }
                    }
                }

                var tvFreeze = db.Teilnahmeverlauf.AsNoTracking().Where(tv => tv.ID == tvID).Select(tv => tv.Zeitraum).FirstOrDefault();
                // Open participation ends are filled from the requested range, and the end is
                // never set before the start.
                if (tvFreeze.Von == null) tvFreeze.Von = Zeitraum.Von;
                if (tvFreeze.Bis == null) tvFreeze.Bis = Zeitraum.Bis > tvFreeze.Von ? Zeitraum.Bis : tvFreeze.Von;
                // Days before the participation start and after its end count as frozen.
                freezedData.Add(new ZeitraumType(new DateTime(DateTime.MinValue.Ticks), tvFreeze.Von == null ? null : tvFreeze.Von.Value.AddDays(-1)));
                freezedData.Add(new ZeitraumType(tvFreeze.Bis == null ? null : tvFreeze.Bis.Value.AddDays(1), new DateTime(DateTime.MaxValue.Ticks)));
            }

            // Without an order, billing-frozen days are not added.
            if (auftragID == null) return freezedData.ToArray();

            var ZrList = CombineZeitraumList(freezedData, GetFreezedAbrechnungDays(db, tvID, auftragID.Value, Zeitraum));

            return ZrList;
        }

        public static DateTime[] GetFreeDays(QlDataContext db, Teilnahmeverlauf tv, ZeitraumType Zeitraum, bool checkArbeitszeiten = true, bool checkFeiertage = true)
        {
            return GetFreeDays(db, tv.ID, tv.AuftragID, Zeitraum, checkArbeitszeiten, checkFeiertage);
        }
    }
}
