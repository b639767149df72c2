/*
 * Bank account entry holding both Kontonummer/Bankleitzahl and IBAN/SWIFT as strings, a nullable
 * usage kind, and a SEPA direct-debit mandate flag with its date.
 */
using Priletra.sdk.DataAccess.Models.Priletra.life.Types;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class BankverbindungModel
    {
        public string Name { get; set; }
        public string Institut { get; set; }
        public BankkontoNutzungsarten? NutzungsArt { get; set; }
        public string Kontoinhaber { get; set; }
        public string Kontonummer { get; set; }
        public string Bankleitzahl { get; set; }
        public string IBAN { get; set; }
        public bool? SepaLastschriftmandat { get; set; }
        public string SWIFT { get; set; }
        public System.DateTime? SepaLastschriftmandatDatum { get; set; }
    }
}
