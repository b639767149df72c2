/*
 * Pairs a training company contact with one of its contact persons.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Content.Auftrag.Akquise.Models
{
    public class AusbBetriebApModel
    {
        public Kontakte Betrieb { get; set; }
        public KontakteAnsprechpartner Ansprechpartner { get; set; }
    }
}
