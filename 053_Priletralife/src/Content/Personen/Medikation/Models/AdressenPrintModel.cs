/*
 * Wraps a postal address and its communication data in print models, so a print template can read
 * both from one object. GetPrintDataAsync below builds one for each doctor of a medication row,
 * using empty values when the doctor is missing.
 */
using AdressenTypePrintModel = Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes.AdressenTypePrintModel;
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Printing.PrintModels;

namespace Priletra.life.Content.Personen.Medikation.Models
{
    public class AdressenPrintModel
    {
        public AdressenPrintModel(AdressenType anschrift, KommunikationType kommunikation)
        {
            Anschrift = new AdressenTypePrintModel(anschrift);
            Kommunikation = new KommunikationTypePrintModel(kommunikation);
        }

        public AdressenTypePrintModel Anschrift { get; set; }
        public KommunikationTypePrintModel Kommunikation { get; set; }
    }
}
