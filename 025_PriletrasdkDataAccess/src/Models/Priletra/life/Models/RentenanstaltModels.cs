/*
 * Pension insurance data: RentenanstaltModel holds insurer, number and period, and nests
 * RentenbezugModel for whether, since when and which pension is drawn.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class RentenanstaltModel
    {
        public string Institut { get; set; }
        public string RVNummer { get; set; }
        public ValueTypes.Zeitraum Zeitraum { get; set; }
        public RentenbezugModel Rentenbezug { get; set; }
    }

    public class RentenbezugModel
    {
        public bool? RenteWirdBezogen { get; set; }
        public DateTime? Ab { get; set; }
        public string Rentenart { get; set; }
    }
}
