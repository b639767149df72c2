/*
 * Holds a training company contact together with its addresses.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    public class AusbBetriebModel
    {
        public Kontakte Kontakt { get; set; }
        public AdressenBase[] Adressen { get; set; }
    }
}
