/*
 * Holds the state of the account picker dialog: the candidate accounts, the chosen account, a
 * multi-selection list, the search text and whether descriptions are shown. Each value is stored
 * through the base class's GetValue/SetValue.
 */
using Priletra.life.Content.Finanzen.KontenKostenstellen.ViewModels;
using System.Collections.Generic;

namespace Priletra.life.Controls.KontoSelectEdit.Models
{
	public class KontoSelectViewModel : Raldero.Components.UI.ViewModelBase
	{
		public List<KontenrahmenKontoDataViewModel> Konten
		{
			get { return GetValue<List<KontenrahmenKontoDataViewModel>>(); }
			set { SetValue(value); }
		}
		public KontenrahmenKontoDataViewModel SelectedKonto
		{
			get { return GetValue<KontenrahmenKontoDataViewModel>(); }
			set { SetValue(value); }
		}
		public List<KontenrahmenKontoDataViewModel> SelectedKonten
		{
			get { return GetValue<List<KontenrahmenKontoDataViewModel>>(); }
			set { SetValue(value); }
		}
		public string SearchString
		{
			get { return GetValue<string>(); }
			set { SetValue(value); }
		}
		public bool IsDescriptionVisible
		{
			get { return GetValue<bool>(); }
			set { SetValue(value); }
		}

		/// <summary>
		/// Unlike the icon and page view models, this one turns change tracking on.
		/// </summary>
		protected override bool ChangeTrackingEnabled => true;
	}
}
