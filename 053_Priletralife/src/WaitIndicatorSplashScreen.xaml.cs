/*
 * Code-behind for a DevExpress wait-indicator splash window. It can be built with a theme name or
 * with the base class defaults.
 */
using DevExpress.Xpf.Core;

namespace Priletra.life;

public partial class WaitIndicatorSplashScreen : SplashScreenWindow
{
    public WaitIndicatorSplashScreen(string themeName)
        : base(themeName)
    {
        InitializeComponent();
    }

    public WaitIndicatorSplashScreen()
    {
        InitializeComponent();
    }
}
