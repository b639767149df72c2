/*
 * Supplies values for the contact-person grid's computed columns. The constructor sets the view
 * model as DataContext before InitializeComponent and then hands it the generated grid. For each
 * cell, the handler maps a column named FilterFeld_<ID> to the view model's Merkmal with that ID
 * and reads that field from the row's AnsprechpartnerDataModel.
 */
using Raldero.Components.BaseClasses;
using System.Linq;
using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for AnsprechpartnerView.xaml
	/// </summary>
	public partial class AnsprechpartnerView : UserControl
	{
		public AnsprechpartnerView()
		{
			this.DataContext = new AnsprechpartnerViewViewModel();
			InitializeComponent();
			((AnsprechpartnerViewViewModel)this.DataContext).AdressenGrid = this.AdressenGrid;
		}

		public Raldero.Components.GridControl.GridControl GridElement { get => AdressenGrid; }

		private void AdressenGrid_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
		{
			if (e.Column.FieldName == "RowNumber") return;
			var firmenAdresse = (AnsprechpartnerDataModel)((DevExpress.Xpf.Grid.GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);
			var splitted = e.Column.FieldName.Split('_');

			if (splitted[0] == "FilterFeld")
			{
				// For example, "FilterFeld_7" matches the Merkmal with ID 7. A non-numeric suffix
				// makes int.Parse throw, and an unknown ID gives a null cell.
				var filterFeld = ((AnsprechpartnerViewViewModel)this.DataContext).Merkmale.FirstOrDefault(x => x.ID == int.Parse(splitted[1]));
				e.Value = filterFeld == null ? null : firmenAdresse.GetFilterFeld(filterFeld);
			}
		}
	}
}
