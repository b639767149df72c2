/*
 * Builds the Monday-to-Sunday week that contains a given date as seven consecutive DateTime values
 * and enumerates them in that order.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace seltania.controlsWPF
{
    public class Week : IEnumerable<DateTime>
    {
        private readonly List<DateTime> Days;

        public DateTime FirstDay
        {
            get { return Days[0]; }
        }

        public DateTime LastDay
        {
            // Index 6 is always the Sunday, because the constructor adds exactly seven days
            // starting on Monday.
            get { return Days[6]; }
        }


        public Week(DateTime date)
        {
            Days = new List<DateTime>();

            // Days to step back to Monday. Sunday gives -6, Wednesday (DayOfWeek 3) gives -2 and
            // Monday gives 0. AddDays keeps the time of day of the input date.
            int monday = -(date.DayOfWeek == DayOfWeek.Sunday ? 6 : (int)date.DayOfWeek - 1);

            for (int i = 0; i <= 6; i++)
            {
                Days.Add(date.AddDays(monday + i));
            }
        }

      

        IEnumerator IEnumerable.GetEnumerator()
        {
            // Non-generic enumeration goes through GetEnumeratorOf to the generic implementation,
            // so both iterate the same Days list.
            return GetEnumeratorOf();
        }

        IEnumerator<DateTime> IEnumerable<DateTime>.GetEnumerator()
        {
            return Days.GetEnumerator();
        }

        public IEnumerator<DateTime> GetEnumeratorOf()
        {
            return ((IEnumerable<DateTime>)this).GetEnumerator();
        }

        public static Week GetWeek(DateTime date)
        {
            return new Week(date);
        }
    }
}
