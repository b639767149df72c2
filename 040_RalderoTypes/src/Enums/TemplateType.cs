/*
 * Template kinds 0 to 2, each with a Display2 name and description, for planning steps, the
 * template manager and custom pages.
 */
using Raldero.Types.Attributes;

namespace Raldero.Types.Enums
{
    public enum TemplateType
    {
        [Display2(Name = "Planungsschritte", Description = "Vorlagen für die Planungsschritte eines Tn.")]
        AblaufplanungTn = 0,
        [Display2(Name = "Vorlagenmanager", Description = "Vorlagen für den Vorlagenmanager.")]
        VorlagenManager = 1,
        [Display2(Name = "Eigene Seiten", Description = "Vorlagen für eigene Seiten.")]
        EigeneSeiten = 2,
    }
}
