/*
 * Supplies values for the contacts grid's computed columns. The constructor sets the view model as
 * DataContext before InitializeComponent and then hands it the generated grid. For each cell, the
 * handler maps a column named FilterFeld_<ID> to the view model's Merkmal with that ID and reads
 * that field from the row's KontaktDataModel.
 */
using Raldero.Components.BaseClasses;
using System.Linq;
using System.Windows.Controls;

namespace Priletra.life
{
	/// <summary>
	/// Interaction logic for KontakteView.xaml
	/// </summary>
	public partial class KontakteView : UserControl
	{
		public KontakteView()
		{
			this.DataContext = new KontakteViewViewModel();
			InitializeComponent();
			((KontakteViewViewModel)this.DataContext).AdressenGrid = this.AdressenGrid;
		}

		public Raldero.Components.GridControl.GridControl GridElement { get => AdressenGrid; }

		private void AdressenGrid_CustomUnboundColumnData(object sender, DevExpress.Xpf.Grid.GridColumnDataEventArgs e)
		{
			// RowNumber is skipped before the row is fetched. Columns without the FilterFeld
			// prefix leave e.Value unset.
			if (e.Column.FieldName == "RowNumber") return;
			var firmenAdresse = (KontaktDataModel)((DevExpress.Xpf.Grid.GridControl)sender).GetRowByListIndex(e.ListSourceRowIndex);
			var splitted = e.Column.FieldName.Split('_');
			
			if (splitted[0] == "FilterFeld")
			{
				var filterFeld = ((KontakteViewViewModel)this.DataContext).Merkmale.FirstOrDefault(x => x.ID == int.Parse(splitted[1]));
				e.Value = filterFeld == null ? null : firmenAdresse.GetFilterFeld(filterFeld);
			}
		}
	}
}
