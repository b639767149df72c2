/*
 * Code-behind for one BA-number row; it sends Ctrl+V to the row's view model.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Priletra.life.Pages.Seltania.EMAW.Wizard.ViewModels;

namespace Priletra.life.Pages.Seltania.EMAW.Wizard.Views;

/// <summary>
/// Interaction logic for TnNumberView.xaml
/// </summary>
public partial class TnNumberView : UserControl
{
    public TnNumberView()
    {
        InitializeComponent();
    }


    private void TnNumberView_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        // Only plain Ctrl+V counts, not Ctrl+V with Shift or Alt. DataContext must be a
        // TnNumberViewModel. When HandlePaste returns true, the event is marked handled and the
        // default paste is skipped.
        if (e.Key == Key.V && (Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control && e.KeyboardDevice.Modifiers == ModifierKeys.Control)
        {
            e.Handled = ((TnNumberViewModel)DataContext).HandlePaste();
        }
    }
}
