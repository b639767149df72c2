/*
 * Code-behind for the wizard's finish page; it only loads XAML.
 */
namespace Priletra.life.Content.Finanzen.Faktura.Belegimport.Views;

public partial class FinishView
{
    public FinishView()
    {
        InitializeComponent();
    }
}
