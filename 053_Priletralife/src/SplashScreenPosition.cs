/*
 * Where a splash screen is centred: on the screen, the main window or the page.
 */
namespace Priletra.life
{
    public enum SplashScreenPosition
    {
        CenterScreen,
        CenterMainWindow,
        CenterPage
    }
}
