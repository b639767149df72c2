/*
 * Lists Kursnet accounts and lets the user add, edit and delete them through dialogs. Loading runs
 * the account manager on a worker thread, wraps each record in a KursnetAccountViewModel, and
 * saves once if any record needed a new ID. The add and edit dialogs loop until a save succeeds or
 * the user cancels. Each save first checks that the display name and user name are unique, then
 * writes through the account manager and retries only when the user asks for it. A deleted row
 * leaves the list only after its save succeeds.
 */
using Priletra.life.Kursnet;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

using Microsoft.Win32;

using DevExpress.Mvvm;

using Raldero.Components.Commands;
using Raldero.Components.BaseClasses;
using Raldero.Components.UI;
using Raldero.Components.Dialogs;
using Raldero.Components.Internal;


using Raldero.Infrastructure.Messages;

namespace Priletra.life
{
  public class KursnetAccountsViewModel : ListDataItemsViewModel<KursnetAccountViewModel>
  {
    public KursnetAccountsViewModel()
    {
      EditCommand = new RelayCommand(EditCommandExecuted, EditCommandCanExecute);
      AddCommand = new RelayCommand(AddCommandExecuted, AddCommandCanExecute);
      DeleteCommand = new RelayCommand(DeleteCommandExecuted, DeleteCommandCanExecute);
    }

    /// <summary>
    /// Items is cleared at once, but LoadData returns before loading ends; the busy state lasts
    /// until the finally block in LoadDataAsync.
    /// </summary>
    public override void LoadData(LoadEventMessage data)
    {
      SetBusy("Kontodaten werden abgerufen...");

      Items.Clear();

      LoadDataAsync();
    }

    private Priletra.life.Kursnet.AccountManager AccountManager;

    /// <summary>
    /// The manager is created on the first load and reloaded on later ones, both on a worker
    /// thread; the loop below adds to Items only after the await.
    /// </summary>
    private async void LoadDataAsync()
    {
      try
      {
        await Task.Run(() =>
        {
          if (AccountManager == null)
          {
            AccountManager = new Priletra.life.Kursnet.AccountManager();
          }
          else
          {
            AccountManager.LoadData(null);
          }
        });

        bool unveränderteDaten = false;

        foreach (Account item in AccountManager.Items)
        {
          // A record without an ID gets a new Guid so that update and delete can find it by ID;
          // the flag causes one save after all rows are added.
          if (item.ID == Guid.Empty)
          {
            item.ID = Guid.NewGuid();

            unveränderteDaten = true;
          }

          Items.Add(new KursnetAccountViewModel(item));
        }

        if (unveränderteDaten)
        {
          AccountManager.SaveData(null);
        }
      }
      finally
      {
        ClearBusy();
      }
    }

    /// <summary>
    /// Load and save requests are always accepted; SaveData does no work because each dialog saves
    /// right away.
    /// </summary>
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
      return true;
    }

    public Raldero.Components.Commands.RelayCommand EditCommand { get; private set; }

    private bool EditCommandCanExecute(object Arg) => SelectedItem != null;

    private void EditCommandExecuted(object Arg) => EditByDialog();

    /// <summary>
    /// If OK is chosen but the save fails, the dialog opens again with the same, already edited
    /// view model. Cancel or closing the dialog restores the original values and ends the loop.
    /// </summary>
    private async void EditByDialog()
    {
      while (true)
      {
        UICommand Result = DialogService.ShowDialog(new UICommand[]
        {
          OkDialogCommand,
          CancelDialogCommand,
        }, "Konto bearbeiten", new KursnetAccountEditViewModel(SelectedItem));

        if (Result != null)
        {
          switch ((MessageResult)Result.Id)
          {
            case MessageResult.OK:
              if (await UpdateItemAsync(SelectedItem))
              {
                return;
              }
              continue;
            case MessageResult.Cancel:
              SelectedItem.RestoreOriginalValues();
              break;
          }
        }
        else
        {
          SelectedItem.RestoreOriginalValues();
        }
        break;
      }
    }

    public Raldero.Components.Commands.RelayCommand AddCommand { get; private set; }

    private bool AddCommandCanExecute(object Arg) => true;

    private void AddCommandExecuted(object Arg) => AddByDialog();

    public Raldero.Components.Commands.RelayCommand DeleteCommand { get; private set; }

    private bool DeleteCommandCanExecute(object Arg) => SelectedItem != null;

    private void DeleteCommandExecuted(object Arg) => DeleteByDialog();

    private async void DeleteByDialog()
    {
      // No is the default answer; the record is taken out of the manager, and the list row is
      // removed only when SaveData returns true.
      if (Raldero.Components.Dialogs.Msg.Show("Löschen bestätigen", "Wirklich löschen?", "Soll das Konto \"" + SelectedItem.DisplayName + "\" wirklich gelöscht werden?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
      {
        AccountManager.Items.Remove(SelectedItem.OriginalItem);

        if (await Task.Run(() => AccountManager.SaveData(null)))
        {
          Log.Info("KURSNET-Konto gelöscht: Username " + SelectedItem.DisplayName);

          Items.Remove(SelectedItem);
        }
      }
    }

    private async void AddByDialog()
    {
      KursnetAccountViewModel NewItem = new KursnetAccountViewModel();

      // With a null record, ReadValues sets only the agreement texts and null check states, so ID
      // stays Guid.Empty.
      NewItem.ReadValues(null);

      // A new account starts with the current user as Leiter, so the
      // at-least-one-responsibility rule holds from the beginning.
      NewItem.Responsibilities.Add(new KursnetAccountZuständigkeitViewModel(Priletra.openQcat.Enumerations.AnsprechpartnerRollen.Leiter, MainModule.ActUser.UserId));

      while (true)
      {
        UICommand Result = DialogService.ShowDialog(new UICommand[]
        {
          OkDialogCommand,
          CancelDialogCommand,
        }, "Neues Konto", new KursnetAccountEditViewModel(NewItem));

        if (Result != null)
        {
          switch ((MessageResult)Result.Id)
          {
            case MessageResult.OK:
              // A successful add breaks out of the switch and then the loop; a failed one opens
              // the dialog again with the entered data.
              if (await AddItemAsync(NewItem))
              {
                break;
              }
              continue;
            case MessageResult.Cancel:
              break;
          }
        }
        break;
      }
    }

    private async Task<bool> AddItemAsync(KursnetAccountViewModel Item)
    {
      bool Fehler = false;

      // A uniqueness conflict returns false without a retry prompt, which makes the caller reopen
      // the dialog.
      if (!CheckUniqueValues(Item.ID, Item.Username, Item.DisplayName))
      {
        return false;
      }

      // The save is tried again only when the error message returns Ignore, which is its default
      // answer; any other answer returns false.
      do
      {
        // WriteValues copies the input into a new record, a fresh Guid is set for each attempt,
        // and the view model takes it through ReadValues.
        Account DbItem = new Account();

        Item.WriteValues(DbItem);
        DbItem.ID = Guid.NewGuid();
        Item.ReadValues(DbItem);

        AccountManager.Items.Add(DbItem);

        if (await Task.Run(() => AccountManager.SaveData(null)))
        {
          Items.Add(Item);

          SelectedItem = Item;

          // Ties the view model to the stored record so that later edits and deletes find it.
          Item.OriginalItem = DbItem;
          Item.ReadValues(DbItem);

          Log.Info("KURSNET-Konto hinzugefügt: DisplayName " + Item.DisplayName);

          return true;
        }

        // The record is taken out again so that a failed attempt leaves no unsaved entry in the
        // manager.
        AccountManager.Items.Remove(DbItem);

        Log.Info("KursnetAccountsViewModel-AddItem-SaveData failed");
        Fehler = Raldero.Components.Dialogs.Msg.Show("KURSNET", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Ignore) == MsgResult.Ignore;
      }
      while (Fehler);

      return false;
    }

    private async Task<bool> UpdateItemAsync(KursnetAccountViewModel Item)
    {
      bool Fehler = false;

      if (!CheckUniqueValues(Item.ID, Item.Username, Item.DisplayName))
      {
        return false;
      }

      do
      {
        // Single throws unless exactly one record has this ID; loading gives an ID to every record
        // that lacks one.
        Account DbItem = AccountManager.Items.Single(b => b.ID == Item.ID);

        // Writes straight into the manager's record, so the changes are on that record before the
        // save result is known.
        Item.WriteValues(DbItem);

        if (await Task.Run(() => AccountManager.SaveData(null)))
        {
          Item.ReadValues(DbItem);

          Log.Info("KURSNET-Konto aktualisiert: DisplayName " + Item.DisplayName);

          return true;
        }

        Log.Info("KursnetAccountsViewModel-AddItem-SaveData failed");
        Fehler = Raldero.Components.Dialogs.Msg.Show("KURSNET", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.", MsgButtons.AbortRetryIgnore, MsgIcons.Stop, MsgResult.Ignore) == MsgResult.Ignore;
      }
      while (Fehler);

      return false;
    }

    /// <summary>
    /// Both checks always run, so the user sees every conflict, and records with the same ID are
    /// skipped so an account does not clash with itself. For example, editing an account whose user
    /// name another account already uses shows the user-name message and returns false.
    /// </summary>
    private bool CheckUniqueValues(Guid ID, string Username, string DisplayName)
    {
      bool Result = true;

      if (AccountManager.Items.Where(x => x.ID != ID && x.DisplayName == DisplayName).Any())
      {
        Result = false;

        Raldero.Components.Dialogs.Msg.Show("KURSNET", "Anzeigename nicht eindeutig", "Der Anzeigename existiert bereits. Es darf keine Doppelung der Anzeigenamen stattfinden.<br/>Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.");
      }

      if (AccountManager.Items.Where(x => x.ID != ID && x.Username == Username).Any())
      {
        Result = false;

        Raldero.Components.Dialogs.Msg.Show("KURSNET", "Benutzername nicht eindeutig", "Der Benutzername existiert bereits. Es darf keine Doppelung der Benutzernamen stattfinden.<br/>Korrigieren Sie Ihre Angaben oder brechen Sie den Vorgang ab.");
      }

      return Result;
    }

    /// <summary>
    /// Shared by both dialogs; its Id is read back as a MessageResult to choose between saving and
    /// discarding.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new UICommand
    {
      Id = MessageResult.OK,
      Caption = Priletra.life.Resources.Strings.ButtonTextSaveAndClose,
      IsCancel = false,
      IsDefault = true,
    };

    private static readonly UICommand CancelDialogCommand = new UICommand
    {
      Id = MessageResult.Cancel,
      Caption = Priletra.life.Resources.Strings.ButtonTextCancelAndDiscard,
      IsCancel = true,
      IsDefault = false,
    };

  }
}
