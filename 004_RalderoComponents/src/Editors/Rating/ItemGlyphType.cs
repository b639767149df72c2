/*
 * Lists the rating editor's glyph shapes and sizes. Each member carries a German name through both
 * the DataAnnotations Display attribute and Display2.
 */
using Raldero.Types.Attributes;
using System.ComponentModel.DataAnnotations;

namespace Raldero.Components.Editors.Rating
{
    public enum ItemGlyphType
    {
        /// <summary>
        /// The two attributes repeat the same Name and ShortName, so a changed label must be edited
        /// in both.
        /// </summary>
        [Display(Name = "Stern", ShortName = "S")]
        [Display2(Name = "Stern", ShortName = "S")]
        Star,

        [Display(Name = "Kreis", ShortName="K")]
        [Display2(Name = "Kreis", ShortName = "K")]
        Ellipse,

        [Display(Name = "Quadrat", ShortName="Q")]
        [Display2(Name = "Quadrat", ShortName = "Q")]
        Square,

        [Display(Name = "Quadrat, abgerundete Ecken", ShortName="RQ")]
        [Display2(Name = "Quadrat, abgerundete Ecken", ShortName = "RQ")]
        RoundedSquare,

        [Display(Name = "Smiley", ShortName="Sy")]
        [Display2(Name = "Smiley", ShortName = "Sy")]
        Smiley,

        [Display(Name = "Glühbirne", ShortName="G")]
        [Display2(Name = "Glühbirne", ShortName = "G")]
        Bulb,

        [Display(Name = "Herz", ShortName = "H")]
        [Display2(Name = "Herz", ShortName = "H")]
        Heart,
    }

    public enum ItemSize
    {
        /// <summary>
        /// Display has no ShortName here, so the short names S, M, L and XL exist only on Display2.
        /// </summary>
        [Display(Name = "Klein")]
        [Display2(Name = "Klein", ShortName = "S")]
        Small,

        [Display(Name = "Mittel")]
        [Display2(Name = "Mittel", ShortName = "M")]
        Medium,

        [Display(Name = "Groß")]
        [Display2(Name = "Groß", ShortName = "L")]
        Large,

        [Display(Name = "Sehr groß")]
        [Display2(Name = "Sehr groß", ShortName = "XL")]
        VeryLarge
    }
}
