/*
 * Lists the parent page's Standorte with filter columns taken from AdresseMerkmale. All other
 * behaviour comes from the generic base.
 */
using Raldero.Components.GridControl;
using System.Collections.ObjectModel;
using System.Windows;

namespace Priletra.life
{
	public class StandorteViewViewModel : KontakteViewViewModelBase<AdresseDataModel>
	{
		public override ObservableCollection<AdresseDataModel> Items => ParentViewModel?.Standorte;

		public StandorteViewViewModel() : base("Standorte", x => x.AdresseMerkmale)
		{
		}
	}
}
