/*
 * Extends the address print model for company addresses by also wrapping the entity's company name
 * and contact name in their print-model types.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.SdKontakt.Models.Printing
{
    public class FirmenAdressePrintModel : AdressePrintModelBase
    {
        public FirmenAdressePrintModel(FirmenAdressen dbItem) : base(dbItem)
        {
            Firmenname = new FirmennameTypePrintModel(dbItem.Firmenname);
            Name = new NameTypePrintModel(dbItem.Name);
        }

        public FirmennameTypePrintModel Firmenname { get; }

        public NameTypePrintModel Name { get; }
    }
}
