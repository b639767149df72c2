/*
 * Lists the address-book filter records (Kontaktefilter) that the current client may see, and
 * adds, edits and deletes them through one command that takes a string parameter. Loading takes
 * the permitted IDs from the rights manager and reads the non-deleted records that belong to this
 * client or to no client, sorted by Reihenfolge. Add and edit open a modal dialog and persist
 * through UpdateItemAsync. Deletes first count the live contacts linked through KontaktefilterReg
 * and refuse any book that still holds some. Every successful write clears the rights guard's
 * category cache and resets the item's original values from the stored entity.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Media;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Components.Media;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Identity;
using Priletra.life.Managers.Permissions;
using DevExpress.Mvvm;

namespace Priletra.life.Options;

public class AddressBookConfigsViewModel : ListDataItemsViewModel<KontaktefilterViewModel>, ISupportsActionMenu
{
  #region Commands

  public RelayCommand<string> ActionCommand { get; }
  /// <summary>
  /// The menu items pass these strings, and both ActionCommandCanExecute and ActionCommandExecuted
  /// switch on them. Any other string leaves the command disabled, and executing it throws
  /// NotSupportedException.
  /// </summary>
  private const string AddParameter = "ADD";
  private const string EditParameter = "EDIT";
  private const string DeleteParameter = "DELETE";

  #endregion //Commands

  #region ActionMenuContextMenu

  public ActionItemBase[] ActionMenuItems => GetActionMenu();

  public ActionItemBase[] ContextMenuItems => GetContextMenu();

  /// <summary>
  /// Returns a copy of the cached array, so the action menu gets its own array while the item
  /// objects stay shared with the context menu.
  /// </summary>
  private ActionItemBase[] GetActionMenu() => GetContextMenu().ToArray();

  private ActionItemBase[] GetContextMenu()
  {
    // The menu is built on first access and then cached; by then the constructor has set
    // ActionCommand, which the items capture.
    if (contextMenu != null) return contextMenu;
    contextMenu = [
      new ActionItem("Adressbuch hinzufügen...", "symbol-add-small", this.ActionCommand, AddParameter),
      new ActionItem("Adressbuch bearbeiten...", "tool-pencil-small", this.ActionCommand, EditParameter),
      new ActionSeparatorItem(),
      new ActionItem("Adressbuch löschen...", "trash-small", this.ActionCommand, DeleteParameter),
    ];
    return contextMenu;
  }

  public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

  #endregion //ActionMenuContextMenu

  public const string ViewPermissionId = "B3F214EB-6FB9-4D3E-8B65-6107AD62AA0F";

  private ActionItemBase[] contextMenu;
  private const string DefaultFontColor = "#FF000000";
  private const string DefaultBackgroundColor = "#FF9ACCFF";

  public AddressBookConfigsViewModel()
  {
    this.ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
  }

  #region ActionCommand

  private bool ActionCommandCanExecute(string arg)
  {
    // Edit works on the single current item, while delete works on the whole multi-selection, so
    // delete is enabled as soon as one row is selected.
    return arg switch
    {
      AddParameter => true,
      EditParameter => SelectedItem != null,
      DeleteParameter => SelectedItems.Any(),
      _ => false
    };
  }

  private void ActionCommandExecuted(string parameter)
  {
    switch (parameter)
    {
      case AddParameter:
        this.StartAdd();
        break;
      case EditParameter:
        this.StartEdit(this.SelectedItem);
        break;
      case DeleteParameter:
        // The selection is copied to an array so that later changes to SelectedItems do not affect
        // the delete run.
        this.StartDeleteAsync(this.SelectedItems.ToArray());
        break;
      default:
        throw new NotSupportedException();
    }
  }

  private async void StartAdd()
  {
    // Places the new book after the existing ones: if the highest order is 7 the new one gets 8,
    // and if there are none it gets 1.
    int nextOrder = await GetReihenfolgeAsync();
    KontaktefilterViewModel data = new KontaktefilterViewModel(new Kontaktefilter()
    {
      MandantID = IdentityManager.ClientId,
      KategorieArt = 12,
      Reihenfolge = nextOrder,
      IstStandard = false,
      Schriftfarbe = DefaultFontColor,
      Farbe = DefaultBackgroundColor
    });
    // The new view model joins Items only after the dialog's save succeeds.
    this.EditByDialogAsync(data, true);
  }

  private async Task<int> GetReihenfolgeAsync()
  {
    await using QlDataContext context = ConnectionManager.NewDataContext(nameof(GetReihenfolgeAsync));
    // The maximum covers all non-deleted records of this client and records with no client, not
    // only the permitted ones. MaxAsync over the nullable column yields null when nothing matches,
    // and ?? 0 turns that into 0.
    int nextOrder = await context.Kontaktefilter
      .AsNoTracking()
      .Where(f => f.TechDaten.Geloescht != true && (f.MandantID == null || f.MandantID == IdentityManager.ClientId))
      .Select(f => f.Reihenfolge)
      .MaxAsync() ?? 0;
    return nextOrder + 1;
  }

  #region EditByDialog

  private void StartEdit(KontaktefilterViewModel selectedItem)
  {
    this.EditByDialogAsync(selectedItem);
  }

  private async void EditByDialogAsync(KontaktefilterViewModel data, bool isAdd = false)
  {
    IDialogService dialog = this.GetDialogService("EditConfigDialog");
    // Whether the book already holds contacts is checked once, before the dialog opens. The dialog
    // also gets the distinct background and font colours used by all listed books.
    bool hasKontakte = await GetHasKontakteAsync(data);
    Color[] colors = this.Items.Select(x => ColorHelper.ColorFromHex(x.Background))
      .Concat(this.Items.Select(y => ColorHelper.ColorFromHex(y.Foreground))).Distinct().ToArray();
    AddressBookConfigEditViewModel editVm = new AddressBookConfigEditViewModel(data, this, hasKontakte, colors);

    string editTitle = isAdd ? "Adressbuch hinzufügen" : "Adressbuch bearbeiten";
    // When a save fails and the user declines the retry, the loop shows the same editVm again, so
    // the user's input stays. A successful OK or a Cancel ends the loop; on Cancel only an edit
    // needs its values restored, because a new item is simply dropped.
    while (true)
    {
      switch (dialog.ShowDialog(MessageButton.OKCancel, editTitle, editVm))
      {
        case MessageResult.OK:
          if (await UpdateItemAsync(data))
          {
            if (isAdd)
              this.Items.Add(data);
            return;
          }
          break;

        case MessageResult.Cancel:
          if (!isAdd)
            data.RestoreOriginalValues();
          return;

        default:
          return;
      }
    }
  }

  private async Task<bool> GetHasKontakteAsync(KontaktefilterViewModel data)
  {
    await using QlDataContext context = ConnectionManager.NewDataContext(nameof(GetHasKontakteAsync));
    // True when at least one non-deleted contact is linked to this filter through
    // KontaktefilterReg.
    return await context.KontaktefilterReg
      .AsNoTracking()
      .Where(r => r.KategorieID == data.Id)
      .AnyAsync(k => k.Kontakt.TechDaten.Geloescht != true);
  }

  #endregion //Edit

  #region Delete

  private async void StartDeleteAsync(KontaktefilterViewModel[] filter)
  {
    // A single selection takes the StartDelete path, which reports the exact number of contacts.
    if (filter.Length == 1)
    {
      this.StartDelete(filter[0]);
      return;
    }

    List<KontaktefilterViewModel> cannotDelete = [];
    await using (QlDataContext context = ConnectionManager.NewDataContext(nameof(StartDeleteAsync)))
    {
      foreach (KontaktefilterViewModel kontaktefilterViewModel in filter)
      {
        KontaktefilterViewModel item = kontaktefilterViewModel;
        // Runs one count query per selected book on the shared context and collects every book
        // that still has live contacts.
        int anzahl = await context.KontaktefilterReg
          .AsNoTracking()
          .CountAsync(r => r.KategorieID == item.Id && r.Kontakt.TechDaten.Geloescht != true);

        if (anzahl > 0)
          cannotDelete.Add(item);
      }

      string names = string.Join(", ", cannotDelete.Select(u => u.Name));
      // One blocked book cancels the whole batch, so nothing is deleted and the error lists the
      // blocked names.
      if (cannotDelete.Any())
      {
        Msg.Show("Adressbücher konfigurieren", "Löschen nicht möglich",
          $"Löschen nicht möglich, da die Auswahl Adressbücher enthält, die nicht gelöscht werden können. Folgende Adressbücher enthalten Adressen, und können deshalb nicht gelöscht werden: {names}.\nÄndern Sie Ihre Auswahl, und wiederholen Sie den Vorgang.",
          MsgButtons.OK, MsgIcons.Error, MsgResult.None);
        return;
      }

      // Only an explicit No stops the delete; any other result deletes every selected item.
      if (Msg.Show("Adressbücher konfigurieren", "Adressbücher löschen", $"Sind Sie sicher, dass die Adressbücher: {names} gelöscht werden sollen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) != MsgResult.No)
        this.Delete(filter);
    }
  }

  private async void StartDelete(KontaktefilterViewModel selectedItem)
  {
    await using QlDataContext context = ConnectionManager.NewDataContext(nameof(StartDelete));
    int anzahl = await context.KontaktefilterReg
      .AsNoTracking()
      .CountAsync(r => r.KategorieID == selectedItem.Id && r.Kontakt.TechDaten.Geloescht != true);
    if (anzahl > 0)
    {
      // Picks singular or plural wording. A count of 3 gives "sind noch 3 Adressen", and a count
      // of 1 gives "ist noch eine Adresse".
      string message = 
        $"Im Adressbuch {(anzahl > 1 ? $"sind noch {anzahl} Adressen" : "ist noch eine Adresse")} hinterlegt. Es können nur leere Adressbücher gelöscht werden. Entfernen Sie die {(anzahl > 1 ? "Adressen" : "Adresse")} und versuchen Sie es anschließend erneut.";
      Msg.Show("Adressbücher konfigurieren", "Löschen nicht möglich", message, MsgButtons.OK, MsgIcons.Error, MsgResult.None);
      return;
    }

    if (Msg.Show("Adressbücher konfigurieren", "Adressbuch löschen", $"Sind Sie sicher, dass das Adressbuch {selectedItem.Name} gelöscht werden soll?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) != MsgResult.No)
      this.DeleteAsync(selectedItem);
  }

  private void Delete(KontaktefilterViewModel[] items)
  {
    // Each DeleteAsync call is async void and is not awaited, so the loop starts all the updates
    // without waiting for any of them.
    foreach (KontaktefilterViewModel item in items)
      this.DeleteAsync(item);
  }

  private async void DeleteAsync(KontaktefilterViewModel item)
  {
    // Deletion is soft: the record's technical data is marked as deleted and then persisted. If
    // persisting fails, the mark is undone through RestoreOriginalValues; if it succeeds, the row
    // leaves Items.
    item.Techdaten.DeletedNow();
    if (!await UpdateItemAsync(item))
      item.RestoreOriginalValues();
    else
      this.Items.Remove(item);
  }

  #endregion //Delete

  #endregion //ActionCommand

  #region Data

  public override async void LoadData(LoadEventMessage data)
  {
    // The busy indicator stays up until the awaited load finishes.
    this.SetBusy("Adressbücher werden geladen...");
    await LoadDataAsync();
    this.ClearBusy();
  }

  private async Task LoadDataAsync()
  {
    int actMandantId = IdentityManager.ClientId;
    // Only filters whose IDs the rights manager returns are loaded.
    List<int> kIds = MainModule.GetRightsManager().GetKategorieIDs().ToList();
    await using (QlDataContext context = ConnectionManager.NewDataContext(nameof(LoadDataAsync)))
    {
      var temp = await context.Kontaktefilter.AsNoTracking()
        .Where(f => kIds.Contains(f.ID) && f.TechDaten.Geloescht != true && (f.MandantID == null || f.MandantID == actMandantId))
        .OrderBy(f => f.Reihenfolge)
        .ToArrayAsync();

      ObservableCollection<KontaktefilterViewModel> obs = new ObservableCollection<KontaktefilterViewModel>();
      foreach (Kontaktefilter f in temp)
        obs.Add(new KontaktefilterViewModel(f));

      // Replaces the whole collection rather than refilling the existing one.
      this.Items = obs;
    }
  }

  public override bool LoadDataRequested(LoadEventMessage data) => true;

  /// <summary>
  /// Saving is offered only while at least one item has unsaved changes.
  /// </summary>
  public override bool SaveDataRequested(SaveEventMessage data) => this.Items.Any(i => i.HasChanges);

  public override bool SaveData(SaveEventMessage data)
  {
    foreach (KontaktefilterViewModel item in this.Items)
    {
      // Stops at the first item whose save ends in Cancel and returns false, leaving the remaining
      // changed items unsaved.
      if (item.HasChanges && !SaveItem(item))
        return false;
    }

    return true;
  }

  private bool SaveItem(KontaktefilterViewModel item)
  {
    bool repeat = true;
    while (repeat)
    {
      try
      {
        using QlDataContext context = ConnectionManager.NewDataContext(nameof(SaveItem));
        // Id 0 marks an item that is not yet stored, so a new entity is added as the target.
        // Otherwise the existing row is loaded, and Single throws when it is missing, which leads
        // to the retry prompt.
        var dbItem = item.Id is 0 ?
          context.Kontaktefilter.Add(new Kontaktefilter()).Entity : 
          context.Kontaktefilter.Single(f => f.ID == item.Id);

        item.WriteValues(dbItem);
        context.SaveChanges();
        ((RightsGuard)MainWindow.PageManager.RightManager).ClearKontaktKategorienCache();
        // The saved entity becomes the item's original, and restoring from it aligns the view
        // model with what was written.
        item.OriginalItem = dbItem;
        item.RestoreOriginalValues();
        return true;
      }
      catch (Exception ex)
      {
        Raldero.Components.UI.ViewModelBase.Log.Info("AddressBookConfigsViewModel::SaveItem - Exception: " + ex.Message);
        // Retry repeats the loop with a fresh data context, while Cancel ends the loop and returns
        // false.
        repeat = Msg.Show("Adressbuchkonfiguration", "Fehler beim Speichern",
          "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
          MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
      }
    }

    return false;
  }

  /// <summary>
  /// Does the same work as SaveItem, but asynchronously; the dialog and delete paths use it.
  /// </summary>
  private async Task<bool> UpdateItemAsync(KontaktefilterViewModel item)
  {
    bool repeat = true;
    while (repeat)
    {
      try
      {
        await using QlDataContext context = ConnectionManager.NewDataContext(nameof(UpdateItemAsync));
        Kontaktefilter dbItem = item.Id is 0
          ? (await context.Kontaktefilter.AddAsync(new Kontaktefilter())).Entity
          : await context.Kontaktefilter.SingleAsync(f => f.ID == item.Id);

        item.WriteValues(dbItem);
        await context.SaveChangesAsync();
        ((RightsGuard)MainWindow.PageManager.RightManager).ClearKontaktKategorienCache();
        item.OriginalItem = dbItem;
        item.RestoreOriginalValues();
        return true;
      }
      catch (Exception ex)
      {
        Raldero.Components.UI.ViewModelBase.Log.Info("AddressBookConfigsViewModel::UpdateItemAsync - Exception: " + ex.Message);
        repeat = Msg.Show("Adressbuchkonfiguration", "Fehler beim Speichern",
          "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
          MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry;
      }
    }

    return false;
  }
  #endregion //Data
}
