/*
 * Keeps the docking layout of the browser page in a byte array on MainController. The layout is
 * restored when the view loads and saved again when it unloads, so the arrangement survives
 * reloading. The first load uses the embedded default layout.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Docking;

namespace Priletra.clip.Views;

/// <summary>
///     Interaction logic for BrowserPageView.xaml
/// </summary>
public partial class BrowserPageView : UserControl
{
    private DockLayoutManager _oldManager;

    public BrowserPageView()
    {
        InitializeComponent();
    }

    private void Manager_Loaded(object sender, RoutedEventArgs e)
    {
        if (sender is DockLayoutManager current)
        {
            _oldManager = current;
        }

        var controller = Controller.MainController.Instance;
        if (controller.BrowserPageLayout == null)
        {
            // Only when no layout has been saved yet is the embedded default used.
            controller.BrowserPageLayout = Properties.Resources.BrowserPageLayoutBytes;
        }

        var stream = new MemoryStream(Controller.MainController.Instance.BrowserPageLayout);

        using (stream)
            _oldManager?.RestoreLayoutFromStream(stream);
    }

    private void Manager_Unloaded(object sender, RoutedEventArgs e)
    {
        // Unloaded without a preceding Loaded from a DockLayoutManager leaves the stored layout
        // unchanged.
        if (_oldManager == null)
        {
            return;
        }

        try
        {
            using (var stream = new MemoryStream())
            {
                // Layout is refreshed before saving so the stored bytes reflect the current
                // arrangement; ToArray copies only the bytes up to the stream
                // length.
                _oldManager.UpdateLayout();
                _oldManager.SaveLayoutToStream(stream);
                Controller.MainController.Instance.BrowserPageLayout = stream.ToArray();
            }
        }
        catch
        {
            // ignored
        }
        finally
        {
            // The reference is cleared even when saving fails, so a repeated Unloaded does nothing
            // until the next Loaded.
            _oldManager = null;
        }
    }
}
