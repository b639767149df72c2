/*
 * Selects which kind of schedule list a view shows: None and Templates take the implicit values 0
 * and 1, and AblaufplanVorlagen is set to 2.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum AblaufplanungViewType {
        [Display2(Name = "Ablaufpläne", Description = "Normale Ablaufpläne")]
        None,

        [Display2(Name = "Vorlagen", Description = "Vorlagen für die Planungsschritte eines Tn.")]
        Templates,
        AblaufplanVorlagen = 2
    }
}
