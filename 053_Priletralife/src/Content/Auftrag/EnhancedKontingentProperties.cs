/*
 * Extends EnhancedPropertiesBase with a contingent state and an IsDelta flag, both plain
 * auto-properties without logic.
 */
using Raldero.Types;
using Raldero.Types.Annotations;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.Content.Auftrag
{
    public class EnhancedKontingentProperties : EnhancedPropertiesBase
    {
        public ContingentState State { get; set; }

        public bool IsDelta { get; set; }
    }
}
