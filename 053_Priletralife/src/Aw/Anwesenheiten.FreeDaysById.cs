/*
 * Computes the free days in a date range from working-time records and holidays, and returns them
 * in ascending order. It first loads non-deleted working-time records without Regelarbeitszeit
 * that are tied to tvID, to auftragID or to the current client's firm and overlap the range, plus
 * the client's automatic holidays in the range. It then visits every day from Von to Bis. If
 * usable records exist, holidays are free and every other day is decided by the most specific
 * record valid on that day; otherwise only holidays and, when checkArbeitszeiten is set, weekends
 * are free.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.Plugin;
using Priletra.life.Reporting.DataModels;
using static Priletra.life.Resources.Resources;
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;

namespace Priletra.life.Aw
{
    public static partial class Anwesenheiten
    {

        /// <summary>
        /// Static lock shared by every call, so all GetFreeDays runs in the process are serialized,
        /// whatever db instance they use.
        /// </summary>
        private static readonly Lock dbLock = new();
        /// <summary>
        /// Null range bounds become DateTime.MinValue through GetValueOrDefault, so a set Von with
        /// a null Bis makes the year loop run zero times and the result is empty.
        /// </summary>
        public static DateTime[] GetFreeDays(QlDataContext db, int tvID, int? auftragID, ZeitraumType Zeitraum, bool checkArbeitszeiten = true, bool checkFeiertage = true)
        {
            using (var scope = dbLock.EnterScope())
            {
                var freedaten = new List<DateTime>();
                // When checkArbeitszeiten is false this stays empty, so the branch below always
                // takes the fallback path.
                var Arbeitszeiten = Array.Empty<Priletra.life.data.EntityClasses.Arbeitszeiten>();
                if (checkArbeitszeiten)
                {
                    // Null validity bounds count as open, so a record without Von or Bis overlaps
                    // any range; Tage is loaded eagerly because the per-day evaluation reads it.
                    Arbeitszeiten = db.Arbeitszeiten
                                                      .AsNoTracking()
                                                      .Include("Tage")
                                                      .Where(Az =>
                                                        (!Az.HatRegelarbeitszeit && Az.TechDaten.Geloescht == false) &&
                                                            (Az.TeilnahmeverlaufID == tvID ||
                                                             ((auftragID != null) && (Az.AuftragID == auftragID)) ||
                                                             (Az.FirmaID == IdentityManager.ClientId)) &&

                                                        ((Az.Gültigkeitszeitraum.Von == null) || (Az.Gültigkeitszeitraum.Von <= Zeitraum.Bis)) &&
                                                        ((Az.Gültigkeitszeitraum.Bis == null) || (Az.Gültigkeitszeitraum.Bis >= Zeitraum.Von))
                                                      )
                                                    .ToArray();
                }
                var Feiertage = Array.Empty<DateTime>();
                if (checkFeiertage)
                {
                    // Contains below compares full DateTime values, so a holiday only matches when
                    // its Tag has no time-of-day part.
                    Feiertage = db.Feiertage
                                                .AsNoTracking()
                                            .Where(a =>
                                              ((a.MandantID == IdentityManager.ClientId) && a.AwAutomatik && a.TechDaten.Geloescht == false) &&
                                              (a.Tag >= Zeitraum.Von && a.Tag <= Zeitraum.Bis)
                                           )
                                              .Select(a => a.Tag)
                                              .ToArray();
                }

                // A single firm-level record (FirmaID set) with no Tage entries is treated like no
                // record at all and falls back to the weekend rule; more than one record, or one
                // not tied to the firm, always uses the detailed evaluation.
                if (Arbeitszeiten.Count() > 1 || (Arbeitszeiten.Count() == 1 && (Arbeitszeiten.First().FirmaID == null || Arbeitszeiten.First().Tage.Any())))
                {
                    // Clamps the first month and day to Von and the last to Bis; for Von
                    // 2024-11-28 and Bis 2025-01-02 it visits Nov 28–30, all of December, then Jan
                    // 1–2.
                    for (var year = Zeitraum.Von.GetValueOrDefault().Year; year <= Zeitraum.Bis.GetValueOrDefault().Year; year++)
                    {
                        var Monat1 = 1;
                        var Monat2 = 12;
                        if (year == Zeitraum.Von.GetValueOrDefault().Year) Monat1 = Zeitraum.Von.GetValueOrDefault().Month;
                        if (year == Zeitraum.Bis.GetValueOrDefault().Year) Monat2 = Zeitraum.Bis.GetValueOrDefault().Month;
                        for (int month = Monat1; month <= Monat2; month++)
                        {
                            var Tag1 = 1;
                            var Tag2 = DateTime.DaysInMonth(year, month);
                            if (year == Zeitraum.Von.GetValueOrDefault().Year && month == Zeitraum.Von.GetValueOrDefault().Month) Tag1 = Zeitraum.Von.GetValueOrDefault().Day;
                            if (year == Zeitraum.Bis.GetValueOrDefault().Year && month == Zeitraum.Bis.GetValueOrDefault().Month) Tag2 = Zeitraum.Bis.GetValueOrDefault().Day;
                            for (int day = Tag1; day <= Tag2; day++)
                            {

                                var d = new DateTime(year, month, day);

                                if (Feiertage.Contains(d))
                                {
                                    freedaten.Add(d);      // Feiertag -> immer frei
                                    continue;
                                }
                                // Monday-based weekday index to match Wochentag: Monday 1→0,
                                // Saturday 6→5, Sunday 0→6.
                                var WT = ((int)d.DayOfWeek + 6) % 7;

                                // Descending order on nullable IDs puts set values before null, so
                                // a record tied to tvID wins over one tied to the order, which
                                // wins over a firm record.
                                var az = Arbeitszeiten
                                                .Where(Az =>
                                              ((Az.Gültigkeitszeitraum.Von == null || Az.Gültigkeitszeitraum.Von <= d) && (Az.Gültigkeitszeitraum.Bis == null || Az.Gültigkeitszeitraum.Bis >= d)))
                                      .OrderByDescending(Az => Az.TeilnahmeverlaufID)
                                      .ThenByDescending(Az => Az.AuftragID)
                                      .ThenByDescending(Az => Az.FirmaID)
                                      .FirstOrDefault();
                                // If no record is valid on this day, the day is treated as a
                                // working day and not added.
                                if (az != null)
                                {
                                    // Wiederkehrender Tag (Wochentag) ohne Ausnahme
                                    bool Arbeitstag = az.Tage.Where(t => !t.TechDaten.Geloescht && !t.IstAusnahme && t.Wochentag == WT).Any();
                                    // Ausnahme
                                    var Ausnahme = az.Tage.Where(t => !t.TechDaten.Geloescht && t.IstAusnahme && t.Ausnahmedatum == d).FirstOrDefault();

                                    // An exception on the day overrides the weekday rule: it makes
                                    // the day free when either time bound is missing or Von and
                                    // Bis share hour and minute, e.g. 00:00–00:00, while an
                                    // exception with a real span such as 08:00–12:00 keeps it a
                                    // working day even if its weekday is not listed.
                                    if ((Ausnahme != null && (Ausnahme.AusnahmeZeit.Von == null || Ausnahme.AusnahmeZeit.Bis == null || (Ausnahme.AusnahmeZeit.Von.Value.Hour == Ausnahme.AusnahmeZeit.Bis.Value.Hour && Ausnahme.AusnahmeZeit.Von.Value.Minute == Ausnahme.AusnahmeZeit.Bis.Value.Minute))) ||
                                      ((Ausnahme == null) && !Arbeitstag)
                                      )
                                        /*
                                          - freie Zeit, wenn dies Ausnahme = freie Zeit ist
                                          - freie Zeit, wenn es für diesen Tag keine Ausnahme gibt und kein Wiederkehrender Tag
                                        */

                                        freedaten.Add(d);  // freier Tag
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Fallback without usable working-time records: same day walk as above, with
                    // fixed weekends instead of per-record weekday rules.
                    for (var year = Zeitraum.Von.GetValueOrDefault().Year; year <= Zeitraum.Bis.GetValueOrDefault().Year; year++)
                    {
                        var Monat1 = 1;
                        var Monat2 = 12;
                        if (year == Zeitraum.Von.GetValueOrDefault().Year) Monat1 = Zeitraum.Von.GetValueOrDefault().Month;
                        if (year == Zeitraum.Bis.GetValueOrDefault().Year) Monat2 = Zeitraum.Bis.GetValueOrDefault().Month;
                        for (int month = Monat1; month <= Monat2; month++)
                        {
                            var Tag1 = 1;
                            var Tag2 = DateTime.DaysInMonth(year, month);
                            if (year == Zeitraum.Von.GetValueOrDefault().Year && month == Zeitraum.Von.GetValueOrDefault().Month) Tag1 = Zeitraum.Von.GetValueOrDefault().Day;
                            if (year == Zeitraum.Bis.GetValueOrDefault().Year && month == Zeitraum.Bis.GetValueOrDefault().Month) Tag2 = Zeitraum.Bis.GetValueOrDefault().Day;
                            for (int day = Tag1; day <= Tag2; day++)
                            {
                                var d = new DateTime(year, month, day);
                                // Weekends count only when checkArbeitszeiten is true, so with it
                                // off the result holds just the holidays.
                                if (Feiertage.Contains(d) || (checkArbeitszeiten && (d.DayOfWeek == System.DayOfWeek.Saturday || d.DayOfWeek == System.DayOfWeek.Sunday)))
                                {
                                    freedaten.Add(d);
                                }
                            }
                        }
                    }
                }
                // Each day is visited once, so the array has no duplicates and is already sorted.
                return freedaten.ToArray();
            }
        }
    }
}
