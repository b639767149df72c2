/*
 * Identifies the fields of a booking line, each with a German display name, a description and a
 * display order.
 */
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.Content.Finanzen
{
    public enum BookingLineField
    {
        /// <summary>
        /// Each value is its Display Order minus one, so Revenue (0) has Order 1 and BookingText
        /// (7) has Order 8. This holds for all eight fields.
        /// </summary>
        [Display(Name = "Umsatz", Description = "Der Umsatz in Soll (S) oder Haben (H).", Order = 1)]
        Revenue = 0,

        [Display(Name = "Gegenkonto", Description = "Die Nummer des Gegenkontos.", Order = 2)]
        CounterAccount = 1,

        [Display(Name = "Belegfeld 1", Description = "Die Nummer des Belegs (z.B. Rechnungsnummer).", Order = 3)]
        VoucherField1 = 2,

        [Display(Name = "Belegfeld 2", Description = "Zusatzinformation zum Beleg.", Order = 4)]
        VoucherField2 = 3,

        [Display(Name = "Datum", Description = "Das Belegdatum.", Order = 5)]
        BookingDateText = 4,

        [Display(Name = "Konto", Description = "Die Nummer des Kontos.", Order = 6)]
        Account = 5,

        [Display(Name = "Kostenstelle", Description = "Die Nummer der Kostenstelle.", Order = 7)]
        CostCenter = 6,

        [Display(Name = "Buchungstext", Description = "Ein Text bzw. eine Beschreibung zur Buchung.", Order = 8)]
        BookingText = 7
    }
}
