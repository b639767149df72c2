/*
 * Social insurance block: registration done, date and required flags, then nested
 * Krankenversicherung, Rentenanstalt and Versorgungsamt models.
 */
using System;

namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    public class SozialversicherungenModel
    {
        public bool? AnmeldungEfolgt { get; set; }
        public DateTime? AnmeldungErolgteAm { get; set; }
        public bool? AnmeldungErforderlich { get; set; }

        public KrankenversicherungModel Krankenversicherung { get; set; }
        public RentenanstaltModel Rentenanstalt { get; set; }
        public VersorgungsamtModel Versorgungsamt { get; set; }
    }
}
