/*
 * Code-behind for a user control that gives itself a new KursnetAccountsViewModel as DataContext
 * before loading its XAML.
 */
namespace Priletra.life;

using System.Windows.Controls;

/// <summary>
///     Interaktionslogik für KursnetAccountsView.xaml
/// </summary>
public partial class KursnetAccountsView : UserControl
{
    public KursnetAccountsView()
    {
        DataContext = new KursnetAccountsViewModel();
        InitializeComponent();
    }
}
