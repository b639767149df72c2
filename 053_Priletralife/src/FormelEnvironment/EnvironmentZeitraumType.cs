/*
 * Holds an optional Von to Bis range. Tage counts days inclusively, so Von equal to Bis gives 1,
 * and it returns 0 when either end is missing.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class EnvironmentZeitraumType : EnvironmentBaseType
    {

        public DateTime? Von { get; set; }
        public DateTime? Bis { get; set; }
        public int Tage
        {
            get
            {
                if (Von.HasValue && Bis.HasValue) return (Bis.Value - Von.Value).Days + 1;
                return 0;
            }
            set { throw new NotSupportedException(); }
        }

    }
}
