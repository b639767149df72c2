/*
 * Code-behind for the address grid view: it creates its view model, hands it the grid, and fills
 * unbound grid columns named like FilterFeld_<id> with each address row's filter-field value.
 */
using System.Linq;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;

namespace Priletra.life;

/// <summary>
/// Interaktionslogik für StandorteView.xaml
/// </summary>
public partial class StandorteView : UserControl
{
    public StandorteView()
    {
        DataContext = new StandorteViewViewModel();
        // The grid field exists only after InitializeComponent, so the view model receives it on
        // the next line; DataContext is set before InitializeComponent so the XAML bindings
        // resolve against it.
        InitializeComponent();
        ((StandorteViewViewModel)DataContext).AdressenGrid = AdressenGrid;
    }

    private void AdressenGrid_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
    {
        // The RowNumber column is skipped here.
        if (e.Column.FieldName != "RowNumber")
        {
            var row = (AdresseDataModel)((GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);
            var names = e.Column.FieldName.Split('_');
            if (names[0] == "FilterFeld")
            {
                // For a column named FilterFeld_7, the Merkmal with ID 7 is looked up; if none
                // matches, the cell value is null.
                var col = ((StandorteViewViewModel)DataContext).Merkmale.FirstOrDefault(x => x.ID == int.Parse(names[1]));
                e.Value = col == null ? null : row.GetFilterFeld(col);
            }
        }
    }

    public Raldero.Components.GridControl.GridControl GridElement => AdressenGrid;
}
