/*
 * Holds the name of the theme the views apply, as a shared string.
 */
namespace Raldero.Infrastructure {
    public static class ViewNames {
        public static string ActualThemeName = "Office2019Colorful";
    }
}
