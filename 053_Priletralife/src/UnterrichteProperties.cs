/*
 * Extra properties whose defaults are Leistungsart.Leistung, all three flags false, and the person
 * count bounds and check mode left null.
 */
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

namespace Priletra.life;

public class UnterrichteProperties : EnhancedPropertiesBase
{
    public Leistungsart Leistungsart { get; set; } = Leistungsart.Leistung;
    public bool NotAllowNullableLehrkraft { get; set; } = false;
    public bool NotAllowNullableLeistung { get; set; } = false;
    public int? MinPersonCount { get; set; }
    public int? MaxPersonCount { get; set; }
    public UnterrichtePersonCountCheckModes? PersonCountCheckMode { get; set; }
    public bool AutomaticSyncEnabled { get; set; } = false;
}
