/*
 * Keeps the list of bank connections and the one chosen for online banking. Choosing one at once
 * reloads the owning page through the parent view model, whose ParentPage must already be
 * assigned. SelectedBankverbindungID gives the chosen connection's ID, or null when nothing is
 * chosen.
 */
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using System.Collections.ObjectModel;
using System.Windows;


namespace Priletra.life;

public class OnlineBankingOptionsViewModel : ViewModelBase
{
	private readonly OnlineBankingViewModel ParentViewModel;

	private Priletra.life.data.EntityClasses.Bankverbindungen? _SelectedBankverbindung;

	private readonly ObservableCollection<Priletra.life.data.EntityClasses.Bankverbindungen> _Bankverbindungen = new ObservableCollection<Priletra.life.data.EntityClasses.Bankverbindungen>();

	public ObservableCollection<Priletra.life.data.EntityClasses.Bankverbindungen> Bankverbindungen => _Bankverbindungen;

	public Priletra.life.data.EntityClasses.Bankverbindungen SelectedBankverbindung
	{
		get
		{
			return _SelectedBankverbindung;
		}
		set
		{
			_SelectedBankverbindung = value;
			Changed("SelectedBankverbindung");
			// RefreshData runs on every assignment, even when the same connection is set again.
			ParentViewModel.ParentPage.RefreshData(null, true);
		}
	}

	public int? SelectedBankverbindungID => _SelectedBankverbindung?.ID;

	protected override bool ChangeTrackingEnabled => false;

	public OnlineBankingOptionsViewModel(OnlineBankingViewModel ViewModel)
	{
		ParentViewModel = ViewModel;
	}
}
