/*
 * Builds a new dictionary on every read, mapping month numbers 1 to 12 to their full names from
 * the current culture's "MMMM" format; the year and day only make each date valid.
 */
using System;
using System.Collections.Generic;

namespace Priletra.life.Enumerations
{
    public class DateFunctions
    {
        public static Dictionary<int, string> ListOfMonths
        {
            get
            {
                Dictionary<int, string> list = new Dictionary<int, string>(12);
                for (int i = 1; i <= 12; i++)
                {
                    DateTime dt = new DateTime(2000, i, 1);
                    list.Add(i, dt.ToString("MMMM"));
                }
                return list;
            }
        }
    }
}
