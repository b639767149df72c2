using System;
using System.Globalization;
using System.Linq;

namespace Raldero.Infrastructure {
    public static class DateTimeHelper {

        /// <summary>The date the named day stands for.</summary>
        public static DateTime GetDateTime(NbsDate Date) {
            return Date switch {
                NbsDate.Heute => DateTime.Today,
                _ => DateTime.Today
            };
        }

        /// <summary>
        /// Uses the current culture's week rule and first day, so the same date can get a different
        /// week number on another machine.
        /// </summary>
        public static int GetCalendarWeek(this DateTime Date) {
            CultureInfo myCI = CultureInfo.CurrentCulture;
            System.Globalization.Calendar myCal = myCI.Calendar;

            int CW = myCal.GetWeekOfYear(Date, myCI.DateTimeFormat.CalendarWeekRule, myCI.DateTimeFormat.FirstDayOfWeek);

            // A week 53 that is followed, seven days later, by week 2 is really week 1 of the next
            // year, so it is reported as 1.
            if(CW > 52) {
                Date = Date.AddDays(7);
                int CW2 = myCal.GetWeekOfYear(Date, myCI.DateTimeFormat.CalendarWeekRule, myCI.DateTimeFormat.FirstDayOfWeek);
                if(CW2 == 2)
                    CW = 1;
            }
            return CW;
        }
        public static DateTime FirstDayOfWeek(int Year, int WeekOfYear) {
            DateTime jan1 = new DateTime(Year, 1, 1);
            // The difference can be negative, e.g. a Saturday gives 4 - 6 = -2, which steps back
            // into the previous December.
            int daysOffset = DayOfWeek.Thursday - jan1.DayOfWeek;
            DateTime firstThursday = jan1.AddDays(daysOffset);

            CultureInfo curCulture = CultureInfo.CurrentCulture;

            System.Globalization.Calendar myCal = CultureInfo.CurrentCulture.Calendar;

            // If the culture counts the first Thursday's week as week 1, weekNum is reduced so
            // week 1 adds no days to that Thursday.
            int firstWeek = myCal.GetWeekOfYear(firstThursday, curCulture.DateTimeFormat.CalendarWeekRule, curCulture.DateTimeFormat.FirstDayOfWeek);
            int weekNum = WeekOfYear;
            // As we're adding days to a date in Week 1,
            // we need to subtract 1 in order to get the right date for week #1
            if(firstWeek <= 1) {
                weekNum -= 1;
            }
            // Using the first Thursday as starting week thus:
            DateTime result = firstThursday.AddDays(weekNum * 7);
            // Subtract 3 days from Thursday to get Monday, which is the first weekday in ISO8601
            return result.AddDays(-3);
        }
        /// <summary>
        /// Sunday is treated as day 7, so the week always runs Monday to Sunday whatever the
        /// culture says; e.g. a Sunday goes back 6 days.
        /// </summary>
        public static DateTime GetMondayDate(this DateTime CheckDate) {
            int dow;
            switch(CheckDate.DayOfWeek) {
                case DayOfWeek.Monday:
                case DayOfWeek.Tuesday:
                case DayOfWeek.Wednesday:
                case DayOfWeek.Thursday:
                case DayOfWeek.Friday:
                case DayOfWeek.Saturday:
                    dow = (int)CheckDate.DayOfWeek;
                    break;
                case DayOfWeek.Sunday:
                    dow = 7;
                    break;
                default:
                    dow = 0;
                    break;
            }
            // The time of day is kept, so only the date part moves to Monday.
            return CheckDate.AddDays(-dow + 1);
        }
        public static DateTime GetSundayDate(this DateTime CheckDate) {
            var mondayDate = CheckDate.GetMondayDate();
            return mondayDate.AddDays(6);
        }

        /// <summary>
        /// Gets the last day in the month for the provided date.
        /// </summary>
        /// <param name="ReferenceDate">The reference date.</param>
        /// <returns></returns>
        public static DateTime LastDayInMonth(this DateTime ReferenceDate) {
            return DateTimeHelper.LastDayInMonth(ReferenceDate.Year, ReferenceDate.Month);
        }

        /// <summary>
        /// Gets the last day in the month for the provided date.
        /// </summary>
        /// <param name="ReferenceDate">The reference date.</param>
        /// <returns></returns>
        public static DateTime? LastDayInMonth(this DateTime? ReferenceDate) {
            if(ReferenceDate.HasValue) {
                return DateTimeHelper.LastDayInMonth(ReferenceDate.Value.Year, ReferenceDate.Value.Month);
            }

            return null;
        }

        /// <summary>
        /// Gets the last day in the month for the provided year and month.
        /// </summary>
        /// <param name="Year">The year.</param>
        /// <param name="Month">The month.</param>
        /// <returns></returns>
        public static DateTime LastDayInMonth(int Year, int Month) {
            // The result is the last millisecond of the month, not midnight, so it can serve as an
            // inclusive upper bound.
            DateTime ReturnDate = new DateTime(Year, Month, DateTime.DaysInMonth(Year, Month));
            ReturnDate = ReturnDate.AddDays(1);
            ReturnDate = ReturnDate.AddMilliseconds(-1);
            return ReturnDate;
        }

        /// <summary>
        /// Gets the first day in the month for the provided date.
        /// </summary>
        /// <param name="ReferenceDate">The reference date.</param>
        /// <returns></returns>
        public static DateTime? FirstDayInMonth(this DateTime? ReferenceDate) {
            if(ReferenceDate != null) {
                return DateTimeHelper.FirstDayInMonth(ReferenceDate.Value.Year, ReferenceDate.Value.Month);
            }

            return null;
        }

        /// <summary>
        /// Gets the first day in the month for the provided date.
        /// </summary>
        /// <param name="ReferenceDate">The reference date.</param>
        /// <returns></returns>
        public static DateTime FirstDayInMonth(this DateTime ReferenceDate) {
            return DateTimeHelper.FirstDayInMonth(ReferenceDate.Year, ReferenceDate.Month);
        }

        /// <summary>
        /// Gets the first day in the month for the provided year and month.
        /// </summary>
        /// <param name="Year">The given year.</param>
        /// <param name="Month">The given month.</param>
        /// <returns></returns>
        public static DateTime FirstDayInMonth(int Year, int Month) {
            return new DateTime(Year, Month, 1);
        }

        /// <summary>
        /// Gets the last millisecond of the reference date.
        /// </summary>
        /// <param name="ReferenceDate">The reference date.</param>
        /// <returns></returns>
        public static DateTime EndOfDay(this DateTime ReferenceDate) {
            // On the last day of the calendar, adding a day would overflow, so the value is
            // returned unchanged.
            if(ReferenceDate.Date == DateTime.MaxValue.Date)
                return ReferenceDate;

            DateTime EndOfThisDay = ReferenceDate.Date;

            EndOfThisDay = EndOfThisDay.AddDays(1);
            EndOfThisDay = EndOfThisDay.AddMilliseconds(-1);

            return EndOfThisDay;
        }

        /// <summary>
        /// Gets the end of today.
        /// </summary>
        /// <returns></returns>
        public static DateTime EndOfToday() {
            return DateTime.Now.EndOfDay();
        }

        /// <summary>
        /// Get todays date.
        /// </summary>
        /// <returns></returns>
        public static DateTime Today() {
            return DateTime.Now.Date;
        }

        /// <summary>
        /// Gets the min DateTime.
        /// </summary>
        /// <param name="values">The values to compare.</param>
        /// <returns></returns>
        public static DateTime Min(params DateTime[] values) {
            // An empty array throws, because Enumerable.Min has no value to return.
            return values.Min();
        }
        /// <summary>
        /// Gets the max DateTime.
        /// </summary>
        /// <param name="values">The values to compare.</param>
        /// <returns></returns>
        public static DateTime Max(params DateTime[] values) {
            return values.Max();
        }
    }

    /// <summary>Named days that DateTimeHelper.GetDateTime turns into a date.</summary>
    public enum NbsDate { Heute }
}
