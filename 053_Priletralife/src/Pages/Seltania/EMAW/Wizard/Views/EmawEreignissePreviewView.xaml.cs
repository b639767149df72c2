/*
 * Gives the preview view its own new EmawEreignissePreviewViewModel as DataContext before the XAML
 * is loaded.
 */
using System.Windows.Controls;
using Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Views;

/// <summary>
/// Interaction logic for EmawEreignissePreviewView.xaml
/// </summary>
public partial class EmawEreignissePreviewView : UserControl
{
    public EmawEreignissePreviewView()
    {
        DataContext = new EmawEreignissePreviewViewModel();
        InitializeComponent();
    }
}
