/*
 * Gives the finish view its own new EmawEreignisseFinishViewModel as DataContext before the XAML
 * is loaded.
 */
using System.Windows.Controls;
using Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Views;

/// <summary>
/// Interaction logic for EmawEreignisseFinishView.xaml
/// </summary>
public partial class EmawEreignisseFinishView : UserControl
{
    public EmawEreignisseFinishView()
    {
        DataContext = new EmawEreignisseFinishViewModel();
        InitializeComponent();
    }
}
