/*
 * Two plain structs with public fields and no behaviour. LoadTnData gathers name, address, contact
 * and identity values, and its nullable LastAgh field optionally holds a LoadLastAghData, whose
 * numeric fields are nullable too.
 */
using System;

using Priletra.life.data.ValueTypeClasses;

namespace BelveNor.EmawSim.Wizards.CreateTnWizardHelper
{
    internal struct LoadLastAghData
    {
        public double? AghWochenstunden;

        public decimal? AghFahrkosten;

        public string AghProgramm;

        public decimal? AghMae;
    }


    internal struct LoadTnData
    {
        public bool? Reha;

        public string Ziel;

        public string BaNr;

        public NameType Name;

        public string SvNummer;

        public int? Geschlecht;

        /// <summary>
        /// TeilnehmerId is not nullable, so a default LoadTnData has 0 here where the other
        /// value-type fields have null.
        /// </summary>
        public int TeilnehmerId;

        public string Geburtsname;

        public string Rechtskreis;

        public AdressenType Adresse;

        public DateTime? Geburtsdatum;

        public LoadLastAghData? LastAgh;

        public KommunikationType Kommunikation;
    }
}
