/*
 * Extends the service parameters with an order debtor: the constructor hands the flag, minutes,
 * both persons and the order to the base, then sets Product and OrderDebitor itself.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Doku
{
    public class LeistungOrderOverviewParameters : LeistungParameters
    {
        public LeistungOrderOverviewParameters(bool IsLbrActive, int UeMinutes, Produkte Product, Auftraege Order, Kontakte OrderDebitor, PersonenBase Leistungserbringer, PersonenBase Teilnehmer) : base(IsLbrActive, UeMinutes, Leistungserbringer, Teilnehmer, Order)
        {
            this.Product = Product;
            this.OrderDebitor = OrderDebitor;
        }

        public Kontakte OrderDebitor { get; set; }
    }
}
