/*
 * Turns an address entity into a read-only print model. Each nested part is wrapped in its own
 * print-model type, and the display name and both address flags are copied. Only Gültigkeit keeps
 * a setter, so it can be replaced after construction.
 */
using Priletra.life.Content.SdKontakt.Models.Printing.ValueTypes;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.SdKontakt.Models.Printing
{
    public class AdressePrintModelBase
    {
        /// <summary>
        /// dbItem is dereferenced at once, so a null argument throws here.
        /// </summary>
        public AdressePrintModelBase(AdressenBase dbItem)
        {
            Anschrift = new AdressenTypePrintModel(dbItem.Anschrift);
            Kommunikation = new KommunikationTypePrintModel(dbItem.Kommunikation);
            Gültigkeit = new ZeitraumTypePrintModel(dbItem.Gueltigkeit);
            Anzeigename = dbItem.Anzeigename;
            IstHauptanschrift = dbItem.IstHauptanschrift;
            IstKorrespondenzanschrift = dbItem.IstKorrespondenzanschrift;
        }

        public string Anzeigename { get; }

        public AdressenTypePrintModel Anschrift { get; }

        public KommunikationTypePrintModel Kommunikation { get; }

        public ZeitraumTypePrintModel Gültigkeit { get; set; }

        public bool IstHauptanschrift { get; }

        public bool IstKorrespondenzanschrift { get; }
    }
}
