/*
 * Manages the interruptions of the active order. LoadData clears the list and asynchronously
 * fetches the rows for AuftragContainer.AktivAuftragID that are not marked deleted, ordered by
 * start date. The Add, Edit and Delete commands open dialogs whose results are stored through
 * AddItemAsync or UpdateItemAsync. Each of these opens a fresh data context per attempt and offers
 * a retry on failure. Deleting is a soft delete: TechDaten flags are set, then the item is
 * updated. AuftragID and IsInEditMode are state shared across these methods, and Reorder re-sorts
 * Items by Zeitraum.Von after changes.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using Microsoft.EntityFrameworkCore;

using DevExpress.Mvvm;

using Raldero.Components.Commands;
using Raldero.Components.BaseClasses;
using Raldero.Components.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Components.Dialogs;

using Priletra.life.data.EntityClasses;

using Strings = Priletra.life.Resources.Strings;

namespace Priletra.life
{
  /// <summary>
  /// ViewModel für die anzuzeigenden Unterbrechungen
  /// </summary>
  public class AuftragBamfUnterbrechungenViewModel : ListDataItemsViewModel<AuftragBamfUnterbrechungViewModel>
  {
    #region fields

    /// <summary>
    /// The order whose interruptions are listed. It is set in LoadData and copied into new items by
    /// AddByDialog.
    /// </summary>
    internal Int32 AuftragID;

    /// <summary>
    /// The same two command instances are passed to every ShowDialog call, and the Id of the
    /// returned command selects the branch taken.
    /// </summary>
    private readonly UICommand OkDialogCommand;
    private readonly UICommand CancelDialogCommand;

    /// <summary>
    /// Flag - ob sich das Auswahlfenster im Ändern-Modus befindet
    /// </summary>
    internal bool IsInEditMode;

    #endregion

    #region constructors
    /// <summary>
    /// Konstruktor
    /// </summary>
    public AuftragBamfUnterbrechungenViewModel()
      : base()
    {
      // 
      // EditCommand
      // 
      this.EditCommand = new RelayCommand(this.EditCommandExecuted, this.EditCommandCanExecute);

      //
      // AddCommand
      //
      this.AddCommand = new RelayCommand(this.AddCommandExecuted, this.AddCommandCanExecute);

      //
      // DeleteCommand
      //
      this.DeleteCommand = new RelayCommand(this.DeleteCommandExecuted, this.DeleteCommandCanExecute);

      //
      // DialogCommands
      //
      OkDialogCommand = new UICommand
      {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
      };
      CancelDialogCommand = new UICommand
      {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
      };
    }
    #endregion

    #region Operations

    /// <summary>
    /// Ändern des ausgewählten Eintrages
    /// </summary>
    public RelayCommand EditCommand { get; private set; }
    /// <summary>
    /// Kontrolle - ob das Ändern des ausgewählten Eintrages ausgeführt werden kann
    /// </summary>
    internal bool EditCommandCanExecute(Object Arg)
    {
      // Edit needs a selection because the dialog edits SelectedItem in place.
      return (SelectedItem != null);
    }
    /// <summary>
    /// Ändern des ausgewählten Eintrages
    /// </summary>
    private void EditCommandExecuted(Object Arg)
    {
      EditByDialog();

      // Re-sorts the list, since the dialog can change Zeitraum.Von.
      Reorder();
    }

    /// <summary>
    /// Ausgewählten Eintrag über Dialog bearbeiten
    /// </summary>
    private async void EditByDialog()
    {
      // Stays true for the whole dialog loop and is reset only after the end label.
      IsInEditMode = true;
      while(true)
      {
        // The edit view model wraps SelectedItem itself, so changes made in the dialog land
        // directly on the list entry.
        switch (DialogService.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, "Ereignis bearbeiten", new AuftragBamfUnterbrechungEditViewModel(SelectedItem)).Id)
        {
          case MessageResult.OK:
            // If saving fails and the user declines to retry, UpdateItemAsync returns false and
            // the loop shows the dialog again with the edited values still in place.
            if (await UpdateItemAsync(SelectedItem))
              goto end;
            break;
          case MessageResult.Cancel:
            // Cancel rolls back the in-place edits with RestoreOriginalValues.
            SelectedItem.RestoreOriginalValues();
            goto end;
          // Any other result ends the loop without saving or restoring the item.
          default:
            goto end;
        }
      }
    end:;
      IsInEditMode = false;
    }

    /// <summary>
    /// Anlegen eines Eintrages
    /// </summary>
    public RelayCommand AddCommand { get; private set; }
    /// <summary>
    /// Kontrolle - ob das Anlegen ausgeführt werden kann
    /// </summary>
    private bool AddCommandCanExecute(Object Arg)
    {
      // Adding is always allowed; the new item takes the AuftragID captured in LoadData.
      return true;
    }
    /// <summary>
    /// Anlegen eines neuen Eintrages
    /// </summary>
    private void AddCommandExecuted(Object Arg)
    {
      AddByDialog();

      Reorder();
    }

    /// <summary>
    /// Löschen des ausgewählten Eintrages
    /// </summary>
    public RelayCommand DeleteCommand { get; private set; }
    /// <summary>
    /// Kontrolle - ob das Löschen des ausgewählten Eintrages ausgeführt werden kann
    /// </summary>
    internal bool DeleteCommandCanExecute(Object Arg)
    {
      return (SelectedItem != null);
    }
    /// <summary>
    /// Ausgewählten Eintrag löschen
    /// </summary>
    private void DeleteCommandExecuted(Object Arg)
    {
      DeleteByDialog(SelectedItem);
    }

    /// <summary>
    /// Ausgewählten Eintrag über Dialog löschen
    /// </summary>
    private async void DeleteByDialog(AuftragBamfUnterbrechungViewModel Item)
    {
      // Only Yes proceeds, and No is the preselected result.
      if (Msg.Show("Löschen bestätigen", "Ereignis löschen", "Soll das Ereignis wirklich gelöscht werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
      {
        // Soft delete: the row stays in the database with Geloescht set, and LoadDataAsync filters
        // such rows out. The flags are set on the view model's TechDaten and reach the entity
        // through WriteValues in UpdateItemAsync.
        var TechDaten = Item.TechDaten;
        TechDaten.Geloescht = true;
        TechDaten.GeloeschtDatum = DateTime.Now;
        TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;

        if (await UpdateItemAsync(Item))
        {
          AuftragBamfUnterbrechungViewModel.Log.Info($"Unterbrechung gelöscht: ID {Item.ID}");
          // The item is removed from Items only after the update succeeds. HasNoItemsVisibility is
          // raised because the list may now be empty.
          base.Items.Remove(Item);
          RaisePropertyChanged(nameof(HasNoItemsVisibility));
        }
      }
    }

    /// <summary>
    /// Zugewiesenes Item über Dialog hinzufügen
    /// </summary>
    private async void AddByDialog()
    {
      IsInEditMode = true;
      // Defaults for a new item: type Unterbrechung, Von set to today at midnight, Bis unset,
      // fresh TechDaten. ID stays 0 until the insert.
      var NewItem = new AuftragBamfUnterbrechungViewModel
      {
        AuftragID = AuftragID,
        Type = Raldero.Types.Enums.UnterbrechungType.Unterbrechung,
        Zeitraum = new data.ValueTypeClasses.ZeitraumType { Von = DateTime.Now.Date },
        TechDaten = new data.ValueTypeClasses.TechDatenType()
      };
      while (true)
      {
        switch (DialogService.ShowDialog(new UICommand[] { OkDialogCommand, CancelDialogCommand }, "Neues Ereignis", new AuftragBamfUnterbrechungEditViewModel(NewItem)).Id)
        {
          case MessageResult.OK:
            // On a failed save with no retry, AddItemAsync returns false and the dialog is shown
            // again, keeping the entered values.
            if (await AddItemAsync(NewItem))
            {
              Reorder();
              goto end;
            }
            break;
          case MessageResult.Cancel:
            goto end;
          default:
            goto end;
        }
      }
    end:;
      IsInEditMode = false;
    }

    /// <summary>
    /// Add Item
    /// </summary>
    private async Task<bool> AddItemAsync(AuftragBamfUnterbrechungViewModel Item)
    {
      // Loops until the save succeeds or the user picks anything other than Retry in the error
      // box; in that case the method returns false.
      while (true)
      {
        try
        {
          // Each attempt creates and disposes its own context, so nothing tracked during a failed
          // attempt carries into the next one.
          await using (var db = ConnectionManager.NewDataContext(nameof(AddItemAsync)))
          {
            var DbItem = new AuftraegeUnterbrechungen();
            Item.WriteValues(DbItem);

            db.AuftraegeUnterbrechungen.Add(DbItem);
            await db.SaveChangesAsync();

            // Reads the entity back after saving so values set by the save, such as the key, reach
            // the view model. The saved entity becomes the new OriginalItem.
            Item.ReadValues(DbItem);
            Item.OriginalItem = DbItem;
          }

          // The list changes only after the commit, and the selection moves to the new item.
          base.Items.Add(Item);
          RaisePropertyChanged(nameof(HasNoItemsVisibility));
          base.SelectedItem = Item;

          AuftragBamfUnterbrechungViewModel.Log.Info($"Unterbrechung hinzugefügt: ID {Item.ID}");

          return true;
        }
        catch (Exception ex)
        {
          AuftragBamfUnterbrechungViewModel.Log.Info("AuftragBamfUnterbrechungenViewModel-AddItem-Exception: " + ex.Message);

          if (Msg.Show("Unterbrechungen", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                      MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) != MsgResult.Retry)
            break;
        }
      }

      return false;
    }

    /// <summary>
    /// Update Item
    /// </summary>
    private async Task<bool> UpdateItemAsync(AuftragBamfUnterbrechungViewModel Item)
    {
      while (true)
      {
        try
        {
          await using (var db = ConnectionManager.NewDataContext(nameof(UpdateItemAsync)))
          {
            // Single throws if no row or several rows match the ID. That exception lands in the
            // catch block and triggers the retry prompt.
            AuftraegeUnterbrechungen DbItem = db.AuftraegeUnterbrechungen.Single(b => b.ID == Item.ID);

            Item.WriteValues(DbItem);

            // The audit fields are stamped and the save is issued only when WriteValues actually
            // changed the tracked entity.
            if (db.HasChanges(true))
            {
              DbItem.TechDaten.GeaendertDatum = DateTime.Now;
              DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;

              await db.SaveChangesAsync();
              AuftragBamfUnterbrechungViewModel.Log.Info($"Unterbrechung aktualisiert: ID {Item.ID}");

              Item.ReadValues(DbItem);
            }
          }

          // Returns true both when a save happened and when there was nothing to save.
          return true;
        }
        catch (Exception ex)
        {
          AuftragBamfUnterbrechungViewModel.Log.Info("AuftragBamfUnterbrechungenViewModel-UpdateItem-Exception: " + ex.Message);

          if (Msg.Show("Unterbrechungen", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                      MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) != MsgResult.Retry)
            break;
        }
      }

      return false;
    }

    #endregion

    internal void Reorder()
    {
      // OrderBy is stable, so items with equal Von keep their relative order. For example, starts
      // on the 3rd, 1st and 2nd become 1st, 2nd, 3rd. The same Items instance is refilled, so
      // bindings to it stay attached.
      var ListItems = Items.OrderBy(d => d.Zeitraum.Von).ToArray();

      Items.Clear();
      foreach (var Item in ListItems)
      {
        Items.Add(Item);
      }
    }

    #region Properties

    public Visibility HasNoItemsVisibility
    {
      get
      {
        // Reverses Items.Any(), so the empty-list hint is visible only when there are no items.
        return Items.Any().ToVisibilityReverse();
      }
    }
    #endregion

    #region Data Sources

    #region DS_AuftragUnterbrechungen

    public override void LoadData(LoadEventMessage data)
    {
      // Clears the list and captures AuftragID synchronously before the async load starts, so the
      // query filters on the newly active order.
      Items.Clear();

      AuftragID = AuftragContainer.AktivAuftragID;
      // Not awaited: LoadData returns before any rows arrive, and the items appear when the async
      // method continues.
      LoadDataAsync(data);
    }
    private async void LoadDataAsync(LoadEventMessage data)
    {
      try
      {
      await using (var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync)))
      {
        // Excludes soft-deleted rows and sorts by Von, matching the order Reorder produces.
        AuftraegeUnterbrechungen[] items = await db.AuftraegeUnterbrechungen
          .Where(u => u.AuftragID == AuftragID && u.TechDaten.Geloescht == false)
          .OrderBy(u => u.Zeitraum.Von)
          .ToArrayAsync();

        foreach (var item in items)
        {
          Items.Add(new AuftragBamfUnterbrechungViewModel(item));
        }
        RaisePropertyChanged(nameof(HasNoItemsVisibility));
      }
      }
      catch (Exception ex)
      {
        // Errors are only logged; the list stays empty and HasNoItemsVisibility is not raised.
        AuftragBamfUnterbrechungViewModel.Log.Info("AuftragBamfUnterbrechungenViewModel-LoadData-Exception: " + ex.Message);
      }
    }
    public override bool LoadDataRequested(LoadEventMessage data)
    {
      // Always accepts load requests.
      return true;
    }
    #endregion

    #region DS_AuftragUnterbrechungen

    /// <summary>
    /// Every item is saved individually when its dialog is confirmed, so the global save hooks
    /// report success without writing anything.
    /// </summary>
    public override bool SaveDataRequested(SaveEventMessage data)
    {
      return true;
    }

    public override bool SaveData(SaveEventMessage data)
    {
      return true;
    }
    #endregion

    #endregion
  }
}
