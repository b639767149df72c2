/*
 * Position line editor that forwards product choices: only user-made selections in the chooser are
 * taken as an integer id and passed to SetProduct on the PositionsViewModel serving as
 * DataContext.
 */
using System.Windows.Controls;

namespace Priletra.life.Content.Faktura;

/// <summary>
/// Interaction logic for PositionLineView.xaml
/// </summary>
public partial class PositionLineView : UserControl
{
    public PositionLineView()
    {
        InitializeComponent();
    }

    private void Produkt_SelectedValueHasChanged(object sender, SelectedValueChangedEventArgs e)
    {
        // Changes not made by the user are skipped, so setting the value from code does not call
        // SetProduct again.
        if (e.IsUserInitiated)
        {
            var parent = (PositionsViewModel)this.DataContext;
            var textBox = (TextboxWithChoosing)sender;

            if (textBox.SelectedValue != null)
            {
                // Unboxing requires SelectedValue to be a boxed int; any other type throws
                // InvalidCastException.
                int kartenKontoId = (int)textBox.SelectedValue;

                parent.SetProduct(kartenKontoId);
            }
        }
    }
}
