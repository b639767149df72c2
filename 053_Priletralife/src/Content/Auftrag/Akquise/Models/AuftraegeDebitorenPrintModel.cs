/*
 * Defines a print model built from an order's debtor entry. Its constructor takes the entry but
 * sets no members.
 */
using Priletra.life.Content.SdKontakt.Models.Printing;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    public class AuftraegeDebitorenPrintModel
    {
        public AuftraegeDebitorenPrintModel(AuftraegeDebitoren dbItem)
        {
        }
    }
}
