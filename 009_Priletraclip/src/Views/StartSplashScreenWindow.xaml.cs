/*
 * Code-behind for a DevExpress splash screen window whose constructor only loads its markup.
 */
using DevExpress.Xpf.Core;

namespace Priletra.clip.Views
{
    /// <summary>
    /// Interaction logic for StartSplashScreenWindow.xaml
    /// </summary>
    public partial class StartSplashScreenWindow : SplashScreenWindow
    {
        public StartSplashScreenWindow()
        {
            InitializeComponent();
        }
    }
}
