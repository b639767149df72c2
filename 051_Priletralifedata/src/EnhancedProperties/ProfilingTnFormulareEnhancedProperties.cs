/*
 * Datum is set to DateTime.Now when the object is constructed, so stored JSON without a Datum key
 * reads back as the local load time.
 */
using System;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class ProfilingTnFormulareEnhancedProperties : EnhancedPropertiesBase
{
    public DateTime Datum { get; set; } = DateTime.Now;
    public ProfilingFormState Status { get; set; }
    public string? Bemerkungen { get; set; }
}
