/*
 * Shows the predefined-data pages as a navigation overview. On load it copies the hamburger menu
 * items of the PredefinedDataPageViewModel passed as the navigation parameter, skipping the first.
 * NavigateCommand then selects the chosen item in that menu.
 */
using Raldero.Components.Commands;
using Raldero.Components.HamburgerMenu;
using System;
using System.Linq;

namespace Priletra.life.Options;

using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Dialogs;
using Raldero.Components.Window;
using Raldero.Infrastructure.Messages;
using Raldero.SimpleBindings.CodeGenerator.Attrib;
using System.Windows.Threading;

/// <summary>
/// Übersicht für Vordefinierte Daten.
/// </summary>

public class OverviewViewModel : NavigationAwareDataViewModelBase
{
    public OverviewViewModel()
    {
	NavigateCommand = new RelayCommand<NavigationItem>(NavigateCommandExecuted, NavigateCommandCanExecute);
    }

    public NavigationItem[] Items
    {
	get => GetValue<NavigationItem[]>();
	set => SetValue(value);
    }

    [Type(typeof(RelayCommand<NavigationItem>))]
    public RelayCommand<NavigationItem> NavigateCommand { get; private set; }

    private bool NavigateCommandCanExecute(NavigationItem Item)
    {
	return true;
    }

    private void NavigateCommandExecuted(NavigationItem Item)
    {
	var PreData = (PredefinedDataPageViewModel)NavigationParameter;
	// The selection is queued on the current thread's dispatcher at Background priority instead of
	// being set during command execution.
	Dispatcher.CurrentDispatcher.BeginInvoke(new Action(() => { PreData.HamburgerMenuSelectedItem = Item; }), DispatcherPriority.Background);
    }

    public override void LoadData(LoadEventMessage data)
    {
	// Kopiere alle Items bis auf das erste (Übersicht), denn das sind
	// unsere Commands.
	SetBusy("Die Übersicht wird aktualisiert...");
	var PreDataVm = (PredefinedDataPageViewModel)NavigationParameter;
	// A null parameter leaves Items unchanged. A parameter of another type makes the cast above
	// throw.
	if (PreDataVm != null)
	    Items = PreDataVm.HamburgerMenuItems.OfType<NavigationItem>().Skip(1).ToArray();
	ClearBusy();
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
	return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
	// The overview has no data of its own, so it reports no save request.
	return false;
    }

    public override bool SaveData(SaveEventMessage data)
    {
	return true;
    }
}
