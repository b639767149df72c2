/*
 * Code-behind for a DevExpress splash screen window that only loads its XAML.
 */
using DevExpress.Xpf.Core;

namespace Priletra.life;

public partial class DefaultSplashScreenWindow : SplashScreenWindow
{
    public DefaultSplashScreenWindow()
    {
        InitializeComponent();
    }
}
