/*
 * Holds the values printed for one billing participant: the billing entry itself with its
 * customer, personnel, debtor and creditor numbers, the MaE and travel cost amounts, weekly hours
 * and payment details. It has no logic of its own and the caller sets every value.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Agh
{
    public class AghAbrechnungTnPrintModel
    {
        public AghAbrechnungenTn Tn { get; set; }
        public string Kundennummer { get; set; }
        public string Personalnummer { get; set; }
        public string DebitorNr { get; set; }
        public string KreditorNr { get; set; }
        public decimal? BetragMaE { get; set; }
        public decimal? BetragFk { get; set; }
        public double? Wochenstunden { get; set; }
        public Raldero.Types.Enums.Zahlarten Zahlungsbedingung { get; set; }
        public string Zahlart { get; set; }
    }
}
