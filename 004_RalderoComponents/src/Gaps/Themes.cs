namespace Priletra.life.Types
{
    // Written from its caller (ControlThemeHelperBase reads the palettes of these two themes by
    // their names): no part holds this type.
    public enum Themes
    {
        Office2019Colorful,
        Office2019Black
    }
}
