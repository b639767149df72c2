/*
 * Health insurance data: insurer, member and social security numbers, card expiry, a decimal
 * Status, plus nested co-payment and long-term care models.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class KrankenversicherungModel
    {
        public string Institut { get; set; }
        public string Mitgliedsnummer { get; set; }
        public DateTime? VersichertenkarteGültigBis { get; set; }
        public decimal? Status { get; set; }
        public string SvNummer { get; set; }
        public ZuzahlungModel Zuzahlung { get; set; }
        public PflegekasseModel Pflegekasse { get; set; }
    }
}
