/*
 * Bundles a chosen ending reason, a remaining-reason text and the list of selectable ending
 * reasons.
 */
using System.Collections.Generic;

namespace Priletra.life
{
    public class IGründe
    {
        public Beendigungsgrund Beendigungsgrund { get; set; }
        public string Verbleibsgrund { get; set; }
        public IEnumerable<Beendigungsgrund> Beendigungsgründe { get; set; }
    }
}
