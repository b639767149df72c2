/*
 * Declares the image control's placeholder signs for an empty image, its flip axes and its menu
 * modes.
 */
using System.Windows;

namespace Raldero.Components.Imaging
{

    public enum EmptyImageSign
    {
        /// <summary>
        /// Man is 0 and Other is 5; the aliases below reuse Male (3), Female (4) and Neutral (2).
        /// </summary>
        Man,
        Woman,
        Neutral,
        Male,
        Female,
        Other,
        // names 053 uses for the signs above
        EmptyMaleSign = Male,
        EmptyFemaleSign = Female,
        PriletraLife = Neutral
    }

    public enum FlipAxis
    {
        Horizontal,
        Vertical
    }

    public enum ImageControlMenuMode
    {
        Crop,
        BrightContrast,
        Main,
        ReadOnly,
        None
    }
}
