/*
 * Plain data holder pairing an ID, a display name and two name lines with a FirmenAdressen address
 * entity.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.note.common.Models
{
    public class Mandant
    {
        public int ID { get; set; }
        public string Anzeigename { get; set; }
        public string Name1 { get; set; }
        public string Name2 { get; set; }
        public FirmenAdressen Adresse { get; set; }
    }
}
