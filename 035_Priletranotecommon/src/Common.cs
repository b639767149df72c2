/*
 * Lists the month or week periods of a report book that have no entry yet. The Load methods fetch
 * the book with its Einträge by ID, skipping deleted books, and pass it to the matching Get
 * method. Each Get method walks from the book's start in month or seven-day steps and clips each
 * period to the book's Von and Bis. It skips a period when an existing entry starts exactly on the
 * period's start, unless the All flag is set. Each result pairs the period with a display label.
 */
using System;
using System.Collections.Generic;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure;

namespace Priletra.note.common
{
    public static class Common
    {

        /// <summary>
        /// BerichtsheftID must have a value. The Einträge are loaded with the book so the Get
        /// method can compare against existing entries. A deleted or unknown ID makes
        /// SingleOrDefault return null, and the Get method needs a book.
        /// </summary>
        public static List<Tuple<ZeitraumType, string>> NeueMonateLoad(Priletra.life.data.QlDataContext db, int? BerichtsheftID, bool AllMonth = false)
        {
            return GetNeueMonate(db.Berichtshefte.Include(d => d.Einträge).Where(d => d.ID == BerichtsheftID.Value && !d.TechDaten.Geloescht).SingleOrDefault(), AllMonth);
        }

        public static List<Tuple<ZeitraumType, string>> GetNeueMonate(Berichtshefte AktBerichtsheft, bool AllMonth = false)
        {
            List<Tuple<ZeitraumType, string>> Monate = null;

            Monate = new List<Tuple<ZeitraumType, string>>();

            // Starts at the first day of Von's month. For a book running from the 15th of one
            // month to the 10th of the month two later, the periods are: the 15th to that month's
            // end, the whole middle month, and the 1st to the 10th of the last month.
            DateTime CheckDate = new DateTime(AktBerichtsheft.Zeitraum.Von.Value.Year, AktBerichtsheft.Zeitraum.Von.Value.Month, 1);

            do
            {
                BerichtshefteEinträge lTransient = null;
                if (!AllMonth)
                {
                    lTransient = AktBerichtsheft.Einträge.Where(x =>
                    {
                        // Compares against the clipped start, so an entry starting exactly on Von
                        // marks the first month as taken. Only exact start matches count.
                        return x.Zeitraum.Von.Value == (CheckDate < AktBerichtsheft.Zeitraum.Von.Value ? AktBerichtsheft.Zeitraum.Von.Value : CheckDate);
                    }).FirstOrDefault();
                }

                if (lTransient == null)
                {
                    // The label uses the unclipped first of the month, formatted as year and month
                    // name in the current culture.
                    Monate.Add(new Tuple<ZeitraumType, string>(
                        new ZeitraumType(CheckDate < AktBerichtsheft.Zeitraum.Von.Value ? AktBerichtsheft.Zeitraum.Von.Value : CheckDate, 
                                        CheckDate.AddMonths(1).AddDays(-1) > AktBerichtsheft.Zeitraum.Bis ? AktBerichtsheft.Zeitraum.Bis.Value : CheckDate.AddMonths(1).AddDays(-1)),
                        CheckDate.ToString("yyyy\\: MMMM")));
                }

                // The do-while always yields at least one period. Without Bis, the walk runs up to
                // the coming Sunday from DateTime.Now; because Sunday's DayOfWeek is 0, on a
                // Sunday this is a week ahead. With Bis null, the end of each month is not
                // clipped.
                CheckDate = CheckDate.AddMonths(1);
            } while (CheckDate < (AktBerichtsheft.Zeitraum.Bis ?? DateTime.Now.AddDays(7-((int)DateTime.Now.DayOfWeek))));
            return Monate;
        }

        /// <summary>
        /// Uses the same loading rules and preconditions as NeueMonateLoad.
        /// </summary>
        public static List<Tuple<ZeitraumType, string>> NeueWochenLoad(Priletra.life.data.QlDataContext db, int? BerichtsheftID, bool AllWeeks = false)
        {
            return GetNeueWochen(db.Berichtshefte.Include(d => d.Einträge).Where(d => d.ID == BerichtsheftID.Value && !d.TechDaten.Geloescht).SingleOrDefault(), AllWeeks);
        }

        /// <summary>
        /// Works like GetNeueMonate but steps seven days at a time. Each period runs from CheckDate
        /// to CheckDate plus 6 days, clipped to Von and Bis.
        /// </summary>
        public static List<Tuple<ZeitraumType, string>> GetNeueWochen(Berichtshefte AktBerichtsheft, bool AllWeeks = false)
        {
            List<Tuple<ZeitraumType, string>> Wochen = null;

            Wochen = new List<Tuple<ZeitraumType, string>>();

            DateTime CheckDate = AktBerichtsheft.Zeitraum.Von.Value;

            do
            {
                // CheckDate is realigned by GetMondayDate on every pass, before the entry check
                // and before the label is built.
                CheckDate = CheckDate.GetMondayDate();
                BerichtshefteEinträge lTransient = null;

                if (!AllWeeks)
                {
                    lTransient = AktBerichtsheft.Einträge.Where(x =>
                    {
                        return x.Zeitraum.Von.Value == (CheckDate < AktBerichtsheft.Zeitraum.Von.Value ? AktBerichtsheft.Zeitraum.Von.Value : CheckDate);
                    }).FirstOrDefault();
                }

                if (lTransient == null)
                {
         
                    // The label shows the calendar week and the unclipped seven-day span, while
                    // the stored period is clipped. The first and last labels can therefore show
                    // days outside the book.
                    Wochen.Add(new Tuple<ZeitraumType, string>(new ZeitraumType(
                        CheckDate < AktBerichtsheft.Zeitraum.Von ? AktBerichtsheft.Zeitraum.Von.Value : CheckDate, 
                        CheckDate.AddDays(6) > AktBerichtsheft.Zeitraum.Bis ? AktBerichtsheft.Zeitraum.Bis.Value : CheckDate.AddDays(6)
                        ), 
                        CheckDate.GetCalendarWeek().ToString() + ". KW (" + CheckDate.ToShortDateString() + " - " + CheckDate.AddDays(6).ToShortDateString() + ")"));
                }

                // The loop ends at Bis, or, when Bis is missing, at the coming Sunday from
                // DateTime.Now, as in GetNeueMonate.
                CheckDate = CheckDate.AddDays(7);
            } while (CheckDate<(AktBerichtsheft.Zeitraum.Bis ?? DateTime.Now.AddDays(7-((int)DateTime.Now.DayOfWeek))));
            return Wochen;
        }

    }
}
