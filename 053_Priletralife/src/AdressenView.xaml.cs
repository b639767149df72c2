/*
 * Supplies values for the address grid's computed columns. The constructor sets the view model as
 * DataContext before InitializeComponent and then hands it the generated grid. For each cell, the
 * handler maps a column named FilterFeld_<ID> to the view model's Merkmal with that ID and asks
 * the row's AdresseDataModel for the value.
 */
using System.Linq;
using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for AdressenView.xaml
	/// </summary>
	public partial class AdressenView : UserControl
	{
		public AdressenView()
		{
			this.DataContext = new AdressenViewViewModel();
			InitializeComponent();
			((AdressenViewViewModel)this.DataContext).AdressenGrid = this.AdressenGrid;
		}

		public Raldero.Components.GridControl.GridControl GridElement { get => AdressenGrid; }

		private void AdressenGrid_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
		{
			if (e.Column.FieldName == "RowNumber") return;
			var firmenAdresse = (AdresseDataModel)((DevExpress.Xpf.Grid.GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);
			var splitted = e.Column.FieldName.Split('_');

			if (splitted[0] == "FilterFeld")
			{
				// For example, "FilterFeld_12" splits to ["FilterFeld", "12"] and selects the
				// Merkmal with ID 12. If no Merkmal has that ID, the cell is null.
				var filterFeld = ((AdressenViewViewModel)this.DataContext).Merkmale.FirstOrDefault(x => x.ID == int.Parse(splitted[1]));
				e.Value = filterFeld == null ? null : firmenAdresse.GetFilterFeld(filterFeld);
			}
		}
	}
}
