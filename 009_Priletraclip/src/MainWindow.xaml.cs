/*
 * The main window. When its template is first applied, it restores the docking layout saved in the
 * settings, and it skips this when nothing is stored.
 */
using Priletra.clip.Properties;
using DevExpress.Xpf.Core;

namespace Priletra.clip;

/// <summary>
///     Interaction logic for MainWindow.xaml
/// </summary>
public partial class MainWindow : ThemedWindow
{
    private bool Initial = true;

    public MainWindow()
    {
        InitializeComponent();
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();

        if (!Initial || string.IsNullOrWhiteSpace(App.Config.LayoutSerialized))
        {
            return;
        }

        Initial = false;
        LayoutService.Deserialize(App.Config.LayoutSerialized);
    }
}
