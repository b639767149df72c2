/*
 * Holds a month's SbB participant rows; the parameterless constructor leaves Tn null.
 */
using System.Collections.Generic;

namespace Priletra.life.Content.Auftrag.AsAflex.Kontingent
{
    public class SbbModel
    {
        public SbbModel() { }

        public SbbModel(IEnumerable<SbbTnModel> Tn) => 
            this.Tn = Tn;

        public IEnumerable<SbbTnModel> Tn { get; set; }
    }
}
