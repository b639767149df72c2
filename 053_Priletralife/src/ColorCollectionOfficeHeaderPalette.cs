using System.Windows.Media;

namespace Priletra.life;

/// <summary>
/// Represents a collection of colors for an office header palette, extending the List<Color> class.
/// </summary>
public class ColorCollectionOfficeHeaderPalette : List<Color>
{
    /// <summary>
    /// Initializes a new instance of the ColorCollectionOfficeHeaderPalette class with a predefined set of colors.
    /// </summary>
    /// <remarks>
    /// The constructor initializes the object with ten colors, including white, light gray, and various shades of blue, red, green, purple, cyan, and orange.
    /// </remarks>
    public ColorCollectionOfficeHeaderPalette()
    {
        // Erste 3
        this.Add(Colors.White);
        // The first three entries are the neutral colours; consumers that pick by index rely on
        // this order, so new shades belong after them.
        this.Add(Color.FromRgb(228, 228, 228));
        this.Add(Color.FromRgb(241, 240, 236));

        // Blau
        this.Add(Color.FromRgb(191, 216, 246));
        // Two blue shades are kept, so the palette holds ten colours in total.
        this.Add(Color.FromRgb(213, 234, 255));

        // Rot
        this.Add(Color.FromRgb(255, 225, 224));

        // Grün
        this.Add(Color.FromRgb(226, 231, 215));

        // Purple
        this.Add(Color.FromRgb(235, 226, 247));

        // Cyan
        this.Add(Color.FromRgb(202, 227, 234));

        // Orange
        this.Add(Color.FromRgb(238, 217, 200));
    }
}
