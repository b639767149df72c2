/*
 * Bundles a flag, a minute count, two person records, an order and a product into one object whose
 * properties all stay settable after construction.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku
{
    public class LeistungParameters
    {
        /// <summary>
        /// Chains to the full constructor with the flag false and every reference null, so only
        /// UeMinutes starts with a caller value.
        /// </summary>
        public LeistungParameters(int UeMinutes) : 
            this(false, UeMinutes: UeMinutes, Leistungserbringer: null, Person: null, Order: null) 
        { 
            this.UeMinutes = UeMinutes; 
        }

        public LeistungParameters(bool IsLbrActive, int UeMinutes, PersonenBase Leistungserbringer, PersonenBase Person, Auftraege Order)
        {
            this.IsLbrActive = IsLbrActive;
            this.UeMinutes = UeMinutes;
            this.Leistungserbringer = Leistungserbringer;
            this.Person = Person;
            this.Order = Order;
        }

        public bool IsLbrActive { get; set; }
        public int UeMinutes { get; set; }
        public PersonenBase Leistungserbringer { get; set; }
        public PersonenBase Person { get; set; }
        /// <summary>
        /// Neither constructor takes a product, so this stays null until assigned.
        /// </summary>
        public Produkte Product { get; set; }
        public Auftraege Order { get; set; }
    }
}
