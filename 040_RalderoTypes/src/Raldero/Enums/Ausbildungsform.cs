/*
 * Training forms in which Beruflich 0 through FortgeführteBetreuung 7 take implicit values and
 * carry matching Display and Description text. The members from 8 to 14 are numbered explicitly
 * and carry neither attribute.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Enums
{
    public enum Ausbildungsform
    {
        [Display(Name = "Beruflich")]
        [Description("Beruflich")]
        Beruflich = 0,

        [Display(Name = "Schulisch")]
        [Description("Schulisch")]
        Schulisch,

        [Display(Name = "Integrativ")]
        [Description("Integrativ")]
        Integrativ,

        [Display(Name = "Kooperativ")]
        [Description("Kooperativ")]
        Kooperativ,

        [Display(Name = "Einstiegsqualifizierung")]
        [Description("Einstiegsqualifizierung")]
        Einstiegsqualifizierung,

        [Display(Name = "VAmB/betriebsnah")]
        [Description("VAmB/betriebsnah")]
        VAmBbetriebsnah,

        [Display(Name = "Betrieblich begleitet")]
        [Description("Betrieblich begleitet")]
        Betrieblichbegleitet,

        [Display(Name = "Fortgeführte Betreuung")]
        [Description("Fortgeführte Betreuung")]
        FortgeführteBetreuung,
        /// <summary>
        /// 8 follows FortgeführteBetreuung's implicit 7, so a member added above this line without
        /// renumbering would share its value with this one.
        /// </summary>
        Ausbildungsform_vollzeitschulisch = 8,
        Ausbildungsformausbildungsbegleitend = 9,
        F = 10,
        KK = 11,
        KL = 12,
        Kombimodell = 13,
        VAE = 14
    }
}
