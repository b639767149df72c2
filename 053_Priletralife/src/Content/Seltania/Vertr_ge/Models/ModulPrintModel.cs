/*
 * Wraps one condition for printing as a module, with flags derived from its database and client
 * ids and display names that the caller fills in.
 */
namespace Priletra.life.Content.Seltania.Verträge.Models
{
    public class ModulPrintModel
    {
        public ModulPrintModel(PriletraBedingungPrintModel bedingung)
        {
            this.Bedingung = bedingung;
        }

        public PriletraBedingungPrintModel Bedingung { get; set; }
        public bool IsDbSpecific => this.Bedingung.DatenbankId != null;
        public string? Datenbestand { get; set; }
        public bool IsMandantSpecific => this.Bedingung.MandantId != null;
        public string? Mandant { get; set; }
    }
}
