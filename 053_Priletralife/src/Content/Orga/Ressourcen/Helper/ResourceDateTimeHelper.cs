/*
 * Steps a resource date one unit forward or back. For Day resources, a forward step goes to the
 * start of the following day, and a backward step lands on the previous day passed through
 * EndOfDay. For any other unit, it steps by one minute.
 */
using Raldero.Enums;
using Raldero.Infrastructure;
using System;

namespace Priletra.life.Content.Orga.Ressourcen.Helper
{
    /// <summary>
    /// Helper class for resource date/time calculations
    /// </summary>
    internal static class ResourceDateTimeHelper
    {
        internal static DateTime GetPreviousDateTime(ResourceTimeUnit timeUnit, DateTime date)
        {
            return DateTimeAdd(timeUnit, date, -1);
        }

        internal static DateTime GetNextDateTime(ResourceTimeUnit timeUnit, DateTime date)
        {
            return DateTimeAdd(timeUnit, date, 1);
        }

        private static DateTime DateTimeAdd(ResourceTimeUnit timeUnit, DateTime date, int value)
        {
            if (timeUnit == ResourceTimeUnit.Day)
            {
                // The flag is true for forward steps. A value of +1 then returns the next day's
                // date at midnight.
                bool isMinusValue = value > 0;

                if (isMinusValue)
                    return date.AddDays(value).Date;
                else
                    return date.AddDays(value).Date.EndOfDay();
            }
            else
                return date.AddMinutes(value);
        }
    }
}
