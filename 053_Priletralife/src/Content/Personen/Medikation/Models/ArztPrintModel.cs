/*
 * Bundles a doctor's personal name, company name and postal address with contact details for
 * printing, wrapping each constructor argument in its matching print-model type.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Personen.Medikation.Models;

public class ArztPrintModel
{
    public ArztPrintModel(NameType name, FirmennameType firmenname, AdressenType anschrift, KommunikationType kommunikation)
    {
        Name = new NameTypePrintModel(name);
        Firmenname = new FirmennameTypePrintModel(firmenname);
        // Anschrift and Kommunikation combine into a single address print model.
        Adresse = new AdressenPrintModel(anschrift, kommunikation);
    }

    public NameTypePrintModel Name { get; set; }

    public FirmennameTypePrintModel Firmenname { get; set; }

    public AdressenPrintModel Adresse { get; set; }
}
