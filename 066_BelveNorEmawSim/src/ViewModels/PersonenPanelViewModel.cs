/*
 * Side panel that lists the participants of the active measure page and mirrors its selected
 * participant in both directions. RegisterEvents hooks page changes, and PageChanged moves a
 * PropertyChanged subscription to the new page.
 */
using System.Collections.Generic;
using System.Windows;
using BelveNor.EmawSim.Views;
using BelveNor.Mvvm;
using BelveNor.Services;
using BelveNor.Services.PageNavigatorModule.EventArgs;

namespace BelveNor.EmawSim.ViewModels;

/// <summary>
///     The PersonenPanel is used within the Maßnahmendetails
/// </summary>
public class PersonenPanelViewModel : PanelViewModelBase<PersonenPanelView>
{
	#region Constructors

	public PersonenPanelViewModel() : base("Teilnehmende", BelveNor.Enumerations.DockGroupNames.LeftSideGroupDocked)
	{
		// Each construction overwrites the static Instance.
		Instance = this;
		PanelWidth = new GridLength(285);
	}

	#endregion
	#region public/internal Properties and Indexers

	public TeilnehmerViewModel SelectedTeilnehmer
	{
		get => this.GetValue<TeilnehmerViewModel>();
		set => this.SetValue(value, _ =>
		{
			// Pushes the panel's selection to the page; CheckTnChange handles the other direction.
			if (ActivePage != null)
				ActivePage.SelectedTn = value;
		});
	}

	public IEnumerable<TeilnehmerViewModel> Teilnehmer
	{
		get => this.GetValue<IEnumerable<TeilnehmerViewModel>>();
		set => this.SetValue(value);
	}

	#endregion

	#region Fields

	public static PersonenPanelViewModel Instance;
	public MassnahmePageViewModel ActivePage;

	#endregion


	#region public/internal Methods

	public void RegisterEvents()
	{
		var NS = GetElement<IPageNavigationService>();
		NS.ActivePageChanged += PageChanged;
	}

	private void PageChanged(object sender, ActivePageChangedEventArgs args)
	{
		// Unsubscribing first keeps the previous page from updating this panel.
		if (ActivePage != null)
			ActivePage.PropertyChanged -= CheckTnChange;
		ActivePage = args.NewActivePage as MassnahmePageViewModel;

		var CurrentTn = ActivePage?.SelectedTn;
		// A page that is not a measure page gives an empty list.
		Teilnehmer = (IEnumerable<TeilnehmerViewModel>)ActivePage?.Teilnehmer ?? new TeilnehmerViewModel[] { };
		SelectedTeilnehmer = CurrentTn;

		if (ActivePage != null)
			ActivePage.PropertyChanged += CheckTnChange;
	}

	#endregion

	private void CheckTnChange(object sender, System.ComponentModel.PropertyChangedEventArgs args)
	{
		// Updates only when the page's selection differs, which ends the round trip through the
		// setter back to the page.
		if (args.PropertyName == nameof(MassnahmePageViewModel.SelectedTn) && sender == ActivePage && ActivePage.SelectedTn != SelectedTeilnehmer)
		{
			SelectedTeilnehmer = ActivePage?.SelectedTn;
		}
	}
}
