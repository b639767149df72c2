/*
 * Code-behind that creates its view model, loads the XAML, and then gives the view model an
 * AccountManager found by resource key.
 */
using Priletra.life.Kursnet;
using System.Windows.Controls;
using DevExpress.Utils;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Grid.Native;
namespace Priletra.life;

/// <summary>
///     Interaktionslogik für KursnetBildungsangebotView.xaml
/// </summary>
public partial class KursnetBildungsangebotView : UserControl
{
    public KursnetBildungsangebotView()
    {
        DataContext = new KursnetBildungsangebotViewModel();
        // This runs before the FindResource lookup, which throws if the key is not found.
        InitializeComponent();
        ((KursnetBildungsangebotViewModel)DataContext).KursnetAccountManager =
            (AccountManager)FindResource("KursnetAccountManager");
    }
}
