using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;

namespace Priletra.life.data.EnhancedProperties;

public class UnterrichteEnhancedProperties : EnhancedPropertiesBase
{
    /// <summary>
    /// Defaults to DurchgehendeLernzeit, so a lesson with no stored choice gets that service type.
    /// </summary>
    public Leistungsart Leistungsart { get; set; } = Leistungsart.DurchgehendeLernzeit;
    public bool NotAllowNullableLehrkraft { get; set; }
    public bool NotAllowNullableLeistung { get; set; }

    /// <summary>
    /// Gets or sets the minimum number of persons allowed for this entity.
    /// </summary>
    public int? MinPersonCount { get; set; }
    /// <summary>
    /// Gets or sets the maximum allowed number of persons.
    /// </summary>
    public int? MaxPersonCount { get; set; }

    /// <summary>
    /// Gets or sets the mode used for 'person count check'.
    /// </summary>
    public UnterrichtePersonCountCheckModes? PersonCountCheckMode { get; set; }
    /// <summary>
    /// The minimum and maximum counts are nullable, so null means no bound is set.
    /// </summary>
    public bool AutomaticSyncEnabled { get; set; }
}
