/*
 * Lists the current client's markings that are not marked deleted, and runs add, duplicate, edit
 * and delete on them from one command that takes a string parameter. Each action first checks
 * write permission. Add, duplicate and edit all go through EditByDialog, which shows a
 * MarkierungenEditViewModel in the "EditDialog" service, validates the input and saves with
 * MarkierungViewModel.UpdateDbItemAsync. Delete calls MarkierungViewModel.DeleteItemAsync for each
 * selected item. Loading replaces Items with a new collection read from the database.
 */
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
namespace Priletra.life.Options;

using System.Collections.ObjectModel;
using System.Windows;
using Raldero.SimpleBindings.CodeGenerator.Attrib;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Components.Window;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Messages;
using DevExpress.Mvvm;
using System.Linq;

public class MarkierungenViewModel : ListDataItemsViewModel<MarkierungViewModel>
{
    /// <summary>
    /// StartAdd uses this as the Nutzung of a new marking.
    /// </summary>
    private const CategoryNutzung AllCategories = (CategoryNutzung)0xFFFF;

    public MarkierungenViewModel()
    {
	ActionCommand = new Raldero.Components.Commands.RelayCommand<string>(ActionCommandExecuted);
    }

    [Type(typeof(Raldero.Components.Commands.RelayCommand<string>))] public ICommand ActionCommand { get; }

    private void ActionCommandExecuted(string obj)
    {
	// Prüfe auf Änderung-Berechtigung.
	var isAccessAllowed = false;
	// isAccessAllowed becomes true only if ProtectView runs the callback. Otherwise the action
	// stops with an error message.
	Priletra.life.Managers.Permissions.PermissionManager.ProtectView(Priletra.life.Managers.Permissions.AccessLevelPage.L02_WriteAccess, "CBE7010B-A12E-465B-BCAA-8EA34F60019A", NavigationViewModel, () => isAccessAllowed = true);
	if (!isAccessAllowed)
	{
	    ShowErrorMessage("Der aktuelle Bereich kann aufgrund unzureichender Berechtigungen nicht bearbeitet werden kann.");
	    return;
	}

	// A parameter that matches none of the ButtonCommands names does nothing.
	switch (obj)
	{
	    case ButtonCommands.ADD:
		StartAdd();
		break;
	    case ButtonCommands.DUPLICATE:
		StartDuplicate();
		break;
	    case ButtonCommands.EDIT:
		StartEdit();
		break;
	    case ButtonCommands.DELETE:
		DeleteByDialogAsync();
		break;
	}
    }

    /// <summary>
    /// The prompt names the marking when one is selected, or gives the count otherwise.
    /// </summary>
    private async void DeleteByDialogAsync()
    {
	var count = SelectedItems.Count;
	var warningText = "Sind Sie sich sicher, dass Sie ";
	if (count == 1)
	    warningText += $"die ausgewählte Markierung \"{SelectedItems[0].Bezeichnung}\" ";
	else
	    warningText += $"die \"{count}\" ausgewählten Markierungen ";
	warningText += "löschen möchten?";

	do
	{
	    try
	    {
		// After an error and Retry, this confirmation is shown again before any further deletes.
		if (Msg.Show("Voreinstellungen für Auswahllisten", "Markierung löschen", warningText, MsgButtons.OKCancel, MsgIcons.Question) == MsgResult.Cancel)
		    break;

		// Taking a snapshot means the loop does not read SelectedItems while items are being
		// removed from Items.
		var vms = SelectedItems.ToArray();
		foreach (var vm in vms)
		{
		    // A marking with Id 0 exists only in memory, so it is removed without a database call.
		    if (vm.Id == 0)
		    {
			Items.Remove(vm);
			continue;
		    }

		    // A marking whose delete returns false stays in the list.
		    if (await vm.DeleteItemAsync())
			Items.Remove(vm);
		}
		break;
	    }
	    catch (Exception e)
	    {
		Log.Info("MarkierungenViewModel::DeleteByDialogAsync - Exception: " + e.Message);
		if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryIgnore, MsgIcons.Error, MsgResult.Retry) == MsgResult.Ignore)
		    break;
	    }
	} while (true);
    }

    /// <summary>
    /// The copy is read from the stored entity, not from unsaved edits. An empty Bezeichnung forces
    /// the user to enter a new name, and Id 0 makes the save an insert.
    /// </summary>
    private void StartDuplicate()
    {
	var duplicate = new MarkierungViewModel(new());
	duplicate.ReadValues(SelectedItem.OriginalItem);
	duplicate.Bezeichnung = string.Empty;
	duplicate.Id = default;
	EditByDialog(duplicate);
    }

    private void StartEdit()
    {
	var vm = SelectedItem;
	EditByDialog(vm);
    }

    /// <summary>
    /// A new marking starts white, with Id 0 and Nutzung set to AllCategories.
    /// </summary>
    private void StartAdd()
    {
	var vm = new MarkierungViewModel(new()
	{
	    Beschreibung = string.Empty,
	    Bezeichnung = string.Empty,
	    Eigenschaften = string.Empty,
	    Farbe = "#FFFFFF",
	    Nutzung = (long)AllCategories
	});

	EditByDialog(vm);
    }

    /// <summary>
    /// The edit view model is created once, so the dialog reopens with the user's entries after a
    /// failed validation or save. The loop ends on Cancel, on Ignore after an exception, or when
    /// the save succeeds.
    /// </summary>
    private async void EditByDialog(MarkierungViewModel ViewModel)
    {
	var dialog = GetDialogService("EditDialog");
	var editViewModel = new MarkierungenEditViewModel(ViewModel);
	do
	{
	    try
	    {
		if (dialog.ShowDialog(MessageButton.OKCancel, ViewModel.Id == 0 ? "Markierung hinzufügen" : "Markierung bearbeiten", editViewModel) == MessageResult.Cancel)
		{
		    // Cancelling restores the original values of an existing marking. An unsaved new
		    // marking is simply dropped.
		    if (ViewModel.Id != default)
			ViewModel.RestoreOriginalValues();
		    return;
		}

		if (!ValidateDialogInput(editViewModel))
		    continue;

		// A false result, such as Ignore inside UpdateDbItemAsync, shows the dialog again.
		if (await ViewModel.UpdateDbItemAsync())
		    break;
	    }
	    catch (Exception e)
	    {
		Log.Info("MarkierungenViewModel::EditByDialog - Exception: " + e.Message);
		if (Msg.Show("Vordefinierte Daten", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryIgnore, MsgIcons.Error, MsgResult.Retry) == MsgResult.Ignore)
		    return;
	    }
	} while (true);

	// New and duplicated markings join the list only after a successful save. Edited ones are
	// already in it.
	if (!Items.Contains(ViewModel))
	    Items.Add(ViewModel);
    }

    private bool ValidateDialogInput(MarkierungenEditViewModel editViewModel)
    {
	// Prüfe die Eingaben

	var bezeichnung = !string.IsNullOrEmpty(editViewModel.Data.Bezeichnung);
	// The name check applies only to new markings and ignores case. For example, "wichtig" is
	// rejected when "Wichtig" is already in Items.
	var duplicate = editViewModel.Data.Id == default && Items.Any(d => d.Bezeichnung.Equals(editViewModel.Data.Bezeichnung, StringComparison.OrdinalIgnoreCase));
	// Nutzung must have at least one flag set. A combined value of 0 is rejected.
	var categories = (int)editViewModel.Data.Nutzung != default;

	if (!bezeichnung)
	    return ShowErrorMessage("Bitte geben Sie eine aussagekräftige Bezeichnung für die Markierung an.");
	if (duplicate)
	    return ShowErrorMessage("Die von Ihnen angegebene Bezeichnung wird bereits verwendet.");
	if (!categories)
	    return ShowErrorMessage("Bitte geben Sie mindestens einen Bereich an, in welchem das Merkmal verwendet werden soll");
	return true;
    }

    /// <summary>
    /// Always returns false, so validation can return this call directly.
    /// </summary>
    private bool ShowErrorMessage(string message)
    {
	Msg.Show("Voreinstellungen für Auswahllisten",
	    "Vorgang nicht möglich",
	    message,
	    MsgButtons.OK, MsgIcons.OK);
	return false;
    }

    public override void LoadData(LoadEventMessage data)
    {
	// Items is emptied at once and refilled asynchronously. LoadData returns before the load has
	// finished.
	Items.Clear();
	StartLoadDataAsync();
    }

    private async Task StartLoadDataAsync()
    {
	bool retry;
	do
	{
	    try
	    {
		SetBusy("Markierungen werden abgerufen...");
		await using var db = ConnectionManager.NewDataContext(nameof(StartLoadDataAsync));
		// AsNoTracking is used because updates and deletes load their own copy by Id in a new
		// context.
		var data = await db.EntryCategories.AsNoTracking().Where(ec => ec.MandantID == Identity.IdentityManager.ClientId && !ec.TechDaten.Geloescht).ToListAsync();
		// The view models are built on a thread-pool thread, and Items gets a new collection
		// instead of being filled.
		Items = new ObservableCollection<MarkierungViewModel>(await Task.Run(() => data.Select(x => new MarkierungViewModel(x))));
		retry = false;
	    }
	    catch (Exception exception)
	    {
		Log.Info("MarkierungenViewModel::StartLoadDataAsync - Exception: " + exception.Message);
		// Ignore ends the loop and leaves Items as it is. Retry queries the database again.
		retry = Msg.Show("Vordefinierte Daten", "Fehler beim Laden", "Leider trat ein Fehler beim Laden auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.RetryIgnore, MsgIcons.Error, MsgResult.Retry) == MsgResult.Retry;
	    }
	    finally
	    {
		ClearBusy();
	    }
	} while (retry);
    }

    public override bool LoadDataRequested(LoadEventMessage data)
    {
	return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data)
    {
	return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
	// Saving only clears this data cache. It does not touch the markings, which are stored as each
	// one is edited.
	Priletra.life.Content.Doku.DataControllerBase.ClearCache();
	return true;
    }
}

// The action names of the markings' action menu: each is the parameter its ActionCommand matches.
internal static class ButtonCommands
{
    public const string ADD = nameof(ADD);
    public const string DUPLICATE = nameof(DUPLICATE);
    public const string EDIT = nameof(EDIT);
    public const string DELETE = nameof(DELETE);
}
