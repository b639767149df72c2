/*
 * Holds an address. Straße joins Strasse and Hausnummer with a space and then trims, so a missing
 * part leaves no stray space.
 */
using System;

namespace Priletra.life.FormelEnvironment
{
    public class EnvironmentAdresseType : EnvironmentBaseType
    {

        public string Strasse;
        public string Hausnummer;

        public string Straße
        {
            get { return (Strasse + " " + Hausnummer).Trim(); }
        }

        public string Ort { get; set; }
        public string PLZ { get; set; }
    }
}
