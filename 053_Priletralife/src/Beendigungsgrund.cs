/*
 * Describes one ending reason: ID, text, short code, description and an optional emaw
 * BeendigungTyp.
 */
using Priletra.emaw.Core.emaw218;

namespace Priletra.life
{
    public class Beendigungsgrund
    {
        public int ID { get; set; }
        public string Grund { get; set; }
        public string Kürzel { get; set; }
        public string Beschreibung { get; set; }
        public BeendigungTyp? EmawÄquivalent { get; set; }
    }
}
