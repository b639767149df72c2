/*
 * Holds app-wide theme flags and accent colours in static properties that any code can set and
 * read.
 */
using System.Runtime.CompilerServices;

namespace seltania.controlsWPF
{
    public static class StaticProperties
    {
        public static bool? IsDarkTheme { get; set; }
        public static bool? IsLightTheme => !IsDarkTheme;
        public static System.Windows.Media.Color AppAccentColor { get; set; }
        public static System.Windows.Media.Color AppAccentContrastColor { get; set; }
    }
}
