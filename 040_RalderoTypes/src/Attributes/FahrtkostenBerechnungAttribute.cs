using System;

namespace Raldero.Types.Attributes
{

    /// <summary>
    /// Whenever parts of an object are used for calculating the route ("Fahrtkostenberechnung"), this object needs to be marked using this attribute
    /// </summary>
    [AttributeUsage(AttributeTargets.Field,AllowMultiple =false )]
    public class FahrtkostenBerechnungAttribute : Attribute
    {
        /// <summary>
        /// Nothing here prevents both flags from being set at once.
        /// </summary>
        public bool IsPauschale { get; set; }
        public bool IsKMkosten { get; set; }
        /// <summary>
        /// The four count labels pair up by number with Einheit1 to Einheit4.
        /// </summary>
        public string AnzahlBez1 { get; set; }
        public string AnzahlBez2 { get; set; }
        public string AnzahlBez3 { get; set; }
        public string AnzahlBez4 { get; set; }

        public string Einheit1 { get; set; }
        public string Einheit2 { get; set; }
        public string Einheit3 { get; set; }
        public string Einheit4 { get; set; }

        /// <summary>
        /// The default "d" is the .NET short date format specifier.
        /// </summary>
        public string DateMask { get; set; } = "d";


        public FahrtkostenBerechnungAttribute()
        {
            
        }
    }
}
