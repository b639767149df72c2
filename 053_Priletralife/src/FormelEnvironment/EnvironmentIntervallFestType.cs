/*
 * Holds a fixed ErsterTag to LetzterTag interval. Tage is the inclusive day count, so the same day
 * gives 1, and assigning Tage throws.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class EnvironmentIntervallFestType : EnvironmentBaseType
    {
        public int Tage {
            get
            {
                return (LetzterTag - ErsterTag).Days + 1;
            }
            set { throw new NotSupportedException(); }
        }
        public DateTime ErsterTag { get; set; }
        public DateTime LetzterTag { get; set; }
    }
}
