/*
 * Flattens an Auftraege entity into display strings and a flag, taken from its first EmawNummern
 * entry and from reference-number lookups, and keeps the entity itself.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    public class ImportAuftragClass
    {
        public Auftraege Auftrag;
        public string Anzeigename { get; set; }
        public string Leistungstitel { get; set; }
        public bool Stufenverwendung { get; set; }

        public string VergabeNr { get; set; }
        public string LosNr { get; set; }
        public string LfdLosNr { get; set; }
        public string MRF { get; set; }
        public string TRF { get; set; }
        public string VZ { get; set; }


       public ImportAuftragClass(Auftraege Auftrag)
        {
            // Every value here comes from EmawNummern[0], so the order needs at least one entry; a
            // Bezeichnung "Bau" with Massnahmenummer 12 gives "Bau (12)".
            Anzeigename = Auftrag.EmawNummern[0].Massnahme.Bezeichnung + " (" + Auftrag.EmawNummern[0].Massnahme.Massnahmenummer + ")";
            Leistungstitel = Auftrag.EmawNummern[0].Massnahme.Bezeichnung;
            // Only the exact code "00" sets the flag.
            Stufenverwendung = Auftrag.EmawNummern[0].VerfahrenszweigNummer == "00" ? true : false;
            VergabeNr = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.VergabeNr, Auftrag);
            LosNr = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.LosNr, Auftrag);
            LfdLosNr = MainModule.GetReferenzNr(Raldero.Types.Enums.RefNrArten.LfdLosNr, Auftrag);
            MRF = Auftrag.EmawNummern[0].Massnahme.Massnahmenummer.ToString();
            TRF = Auftrag.EmawNummern[0].Traeger.Traegernummer.ToString();
            VZ = Auftrag.EmawNummern[0].VerfahrenszweigNummer;

            // The parameter shadows the field, so the lines above read the argument and this
            // assignment needs the explicit this.
            this.Auftrag = Auftrag;
        }
    }
}
