/*
 * Converts a certificate view model into printable form. The issuer becomes a contact print model,
 * and each entry becomes an entry print model.
 */
using Priletra.life.Content.SdKontakt.Models.Printing;
using System;
using System.Linq;

namespace Priletra.life.Content.Personen
{
    public class ZeugnisPrintModel
    {
        public ZeugnisPrintModel(ZeugnisViewModel data)
        {
            // A null view model or null Data leaves every property null, including Eintraege.
            if (data?.Data == null)
                return;

            Zeugnisname = data.Data.Zeugnisname;
            Bemerkungen = data.Data.Bemerkungen;
            Ausstellungsdatum = data.Data.Ausstellungsdatum;
            Aussteller = new KontaktPrintModel(data.Data.Institut);

            // ToArray converts all entries now. Eintraege must not be null, and a null element
            // yields an empty entry.
            Eintraege = data.Data.Eintraege.Select(e => new ZeugnisEintragPrintModel(e)).ToArray();
        }

        public KontaktPrintModel Aussteller { get; set; }
        public string Zeugnisname { get; set; }
        public string Bemerkungen { get; set; }
        public DateTime? Ausstellungsdatum { get; set; }
        public ZeugnisEintragPrintModel[] Eintraege { get; set; }
    }
}
