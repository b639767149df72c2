/*
 * Manages the acquisition entries (Akquise records) of the active Auftrag: it loads them with
 * their reference numbers and the display texts for debitor and contact, and offers menu actions
 * to add, edit, delete, turn an entry into a participant, or move entries to another Auftrag.
 * Every action goes through ActionCommand, which checks the current selection and then
 * PermissionManager before calling a Start method. Derived classes supply the item view model, the
 * edit view model and the way loaded rows become Items. Edits are saved through each item's own
 * save methods, while a move writes directly through a fresh data context. Conversion builds an
 * unsaved Teilnehmer and hands it to a wizard window.
 */
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Priletra.Resources;
using Priletra.life.Content.Auftrag.Akquise.Models;
using Priletra.life.Content.Personen.SchuleBeruf.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Permissions;

namespace Priletra.life.Content.Auftrag.Akquise;

/// <summary>
/// T must derive from AkquisitionViewModel so the shared handlers can read its Bedarfsträger ids,
/// address, communication and OriginalItem.
/// </summary>
public abstract class AkquiseBaseDataViewModel<T> : ListDataItemsViewModel<T>, ISupportsActionMenu
  where T : AkquisitionViewModel
{
  /// <summary>
  /// Permission ids passed as the second argument to PermissionManager.ProtectCommand, one per
  /// guarded action; ADD and EDIT both use EditPermissionId.
  /// </summary>
  public const string EditPermissionId = "A1974198-90B4-46C4-9EDD-96B0FF2CBA79";
  public const string DeletePermissionId = "CBF5C8C0-C4B1-4FAA-8824-F33C6CAD9C40";
  public const string ToTnPermissionId = "FC49CE33-D4BD-4FC3-8FDA-80F78849AB74";
  public const string ChangeAuftragPermissionId = "23331629-BAF5-4BF9-B78F-83409C89D866";


  public AkquiseBaseDataViewModel()
  {
    // The can-execute predicate reads SelectedItem and SelectedItems, so menu entries become
    // available or unavailable as the selection changes.
    ActionCommand = new(ActionCommandExecuted, ActionCommandCanExecute);

    IsAsaflexContentMode = false;
  }


  public bool IsAsaflexContentMode
  {
    get => GetValue<bool>();
    set => SetValue(value);
  }

    public RelayCommand<string> ActionCommand { get; }


  /// <summary>
  /// ADD is always available, EDIT, TOTN and CHANGEAUFTRAG need a SelectedItem, and DELETE needs at
  /// least one entry in SelectedItems. Unknown names return false.
  /// </summary>
  private bool ActionCommandCanExecute(string actionName) => actionName switch
  {
    Cmd.ADD => true,
    Cmd.EDIT => SelectedItem != null,
    Cmd.DELETE => SelectedItems.Any(),
    Cmd.TOTN => SelectedItem != null,
    Cmd.CHANGEAUFTRAG => SelectedItem != null,
    _ => false,
  };

  /// <summary>
  /// Each action has two cases. The first, guarded by `when`, matches when ProtectCommand returns
  /// false and only breaks. The second runs the action only after the permission check has passed.
  /// Swapping the pair would run actions without the check. Unknown names throw
  /// NotImplementedException.
  /// </summary>
  private void ActionCommandExecuted(string actionName)
  {
    switch (actionName)
    {
      case Cmd.ADD when !PermissionManager.ProtectCommand("D38D5837-59CE-48FA-84B5-3DDA44535B1C", EditPermissionId, false): break;
      case Cmd.ADD: StartAddAkquise(); break;

      case Cmd.EDIT when !PermissionManager.ProtectCommand("D38D5837-59CE-48FA-84B5-3DDA44535B1C", EditPermissionId, false): break;
      case Cmd.EDIT: StartEditAkquiseByDialog(SelectedItem); break;

      case Cmd.DELETE when !PermissionManager.ProtectCommand("D38D5837-59CE-48FA-84B5-3DDA44535B1C", DeletePermissionId, false): break;
      case Cmd.DELETE: StartDeleteAkquise(SelectedItems.ToArray()); break;

      case Cmd.TOTN when !PermissionManager.ProtectCommand("D38D5837-59CE-48FA-84B5-3DDA44535B1C", ToTnPermissionId, false): break;
      case Cmd.TOTN: StartAkquisitionToTn(SelectedItem); break;

      case Cmd.CHANGEAUFTRAG when !PermissionManager.ProtectCommand("D38D5837-59CE-48FA-84B5-3DDA44535B1C", ChangeAuftragPermissionId, false): break;
      case Cmd.CHANGEAUFTRAG: StartChangeAuftrag(SelectedItems.ToArray()); break;

      default: throw new NotImplementedException();
    }
  }


  /// <summary>
  /// A new record belongs to the active Auftrag and starts as Interessent with status Erfasst and
  /// the current local time. Nothing is saved until the edit dialog is confirmed.
  /// </summary>
  private void StartAddAkquise()
  {
    var newDbItem = new Priletra.life.data.EntityClasses.Akquise
    {
      AuftragID = AuftragContainer.AktivAuftragID,
      Akquisezweck = Priletra.life.data.ValueTypeClasses.AkquisezweckType.Interessent,
      NachrichtGesendet = false,
      Status = (int)Raldero.Types.Enums.FörderungStatusEnum.Erfasst,
      Aufnahmezeit = DateTime.Now
    };

    // Wrapping the unsaved entity lets add and edit share one dialog path. isAdd true makes the
    // item save as new and then be appended to Items.
    var newViewModel = CreateNewViewModel(newDbItem);
    StartEditAkquiseByDialog(newViewModel, true);
  }

  /// <summary>
  /// Cancel rolls the item back with RestoreOriginalValues. On OK the Bedarfsträger ids are
  /// compared with OriginalItem before SaveDataAsync runs. The item is then saved, appended if new,
  /// and its display texts are reloaded only when the debitor or the contact changed.
  /// </summary>
  private async void StartEditAkquiseByDialog(T dataItem, bool isAdd = false)
  {
    var header = isAdd ? "Interessenten hinzufügen" : "Interessenten bearbeiten";
    var dialogService = GetDialogService("EditAkquisitionDialog");
    var viewModel = CreateEditViewModel(dataItem);

    var editResult = dialogService.ShowDialog(MessageButton.OKCancel, header, viewModel);
    if (editResult == MessageResult.Cancel)
    {
      dataItem.RestoreOriginalValues();
      return;
    }

    // Example: OriginalItem.DebitorID 5 and BedarfsträgerId 7 set auftragChanged, which triggers
    // the text reload below.
    var auftragChanged = dataItem.BedarfsträgerId != dataItem.OriginalItem.DebitorID;
    var auftragApChanged = dataItem.BedarfsträgerApId != dataItem.OriginalItem.DebitorApID;

    await dataItem.SaveDataAsync(isAdd);

    if (isAdd) Items.Add(dataItem);

    if (auftragChanged || auftragApChanged)
    {
      // This context serves only the two lookups and is disposed at the end of the enclosing if
      // block.
      await using var context = ConnectionManager.NewDataContext(nameof(StartEditAkquiseByDialog));

      // When the new id is null this lookup is skipped and DebitorText keeps its previous value;
      // the same holds for the contact below.
      if (dataItem.BedarfsträgerId is int debId)
      {
        dataItem.DebitorText = await context.AuftraegeDebitoren.AsNoTracking()
          .Where(a => a.ID == dataItem.BedarfsträgerId)
          .Select(a => a.Debitor.Anzeigename)
          .FirstOrDefaultAsync();
      }

      if (dataItem.BedarfsträgerApId is int apId)
      {
        var ap = await context.PersonenBase.AsNoTracking()
          .Where(p => p.ID == dataItem.BedarfsträgerApId)
           .Select(p => p.Name)
          .FirstOrDefaultAsync();

        dataItem.DebitorApText = ap.ToString();
      }
    }
  }

  /// <summary>
  /// Asks once for all selected items, with No as the default button. On Yes each item is marked
  /// through Techdaten.DeletedNow, saved with SaveData(false) and removed from Items.
  /// </summary>
  private void StartDeleteAkquise(T[] selectedItems)
  {
    var multiple = selectedItems.Length > 1;
    var title = "Tn Akquise";
    var header = "Akquise löschen";
    var msg = multiple
      ? "Wollen Sie die ausgewählten Interessenten wirklich löschen?"
      : "Wollen Sie den ausgewählten Interessenten wirklich löschen?";

    var result = Msg.Show(title, header, msg, MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, null);
    if (result == MsgResult.Yes)
    {
      foreach (var selectedItem in selectedItems)
      {
        selectedItem.Techdaten.DeletedNow();
        selectedItem.SaveData(false);
        Items.Remove(selectedItem);
      }
    }
  }


  /// <summary>
  /// With no Ausbildungsberuf the question is never shown, and the wizard opens without training
  /// data, as it also does when the user declines. Otherwise a training draft is prefilled and its
  /// company and contact are loaded. It is edited in a dialog and, on OK, copied into a fresh
  /// entity for the wizard; Cancel still opens the wizard without training.
  /// </summary>
  private async void StartAkquisitionToTn(AkquisitionViewModel data)
  {
    if (string.IsNullOrEmpty(data.Ausbildungsberuf)
      || Msg.Show("Tn Akquise", "Interessenten-Übernahme", "Soll bei der neuen Tn eine Ausbildung im Programmbereich \"Schule und Beruf\" hinzugefügt werden?", MsgButtons.YesNo, MsgIcons.Info, MsgResult.None, null) != MsgResult.Yes)
    {
      StartTnWizard(data);
      return;
    }

    var ausbildung = new BerufsdatenAusbildungen
    {
      Ausbildungsberuf = data.Ausbildungsberuf,
      AusbildungsbetriebID = data.AusbBetriebId,
      AnsprechpartnerBetriebID = data.AusbBetriebApId
    };

    // Loads the company entity and its matching contact so the dialog has the objects, not just
    // ids. The contact is null when AusbBetriebApId is null or nothing matches, and both stay null
    // when no filter row exists.
    if (data.AusbBetriebId is int id)
    {
      await using var context = ConnectionManager.NewDataContext(nameof(StartAkquisitionToTn));
      var result = await context.KontaktefilterReg.AsNoTracking()
        .Where(f => f.KontaktID == data.AusbBetriebId)
        .Select(f => new AusbBetriebApModel
        {
          Betrieb = f.Kontakt,
          Ansprechpartner = data.AusbBetriebApId != null
            ? f.Kontakt.Ansprechpartner.FirstOrDefault(a => a.ID == data.AusbBetriebApId)
            : null
        })
        .FirstOrDefaultAsync();

      ausbildung.Ausbildungsbetrieb = result?.Betrieb;
      ausbildung.AnsprechpartnerBetrieb = result?.Ansprechpartner;
    }

    var viewModel = new BerufsdatenAusbildungViewModel(ausbildung);
    var vm = new AusbildungenEditViewModel(viewModel, true);
    var dialogService = GetDialogService("AusbildungEditDialog");

    if (dialogService.ShowDialog(MessageButton.OKCancel, "Ausbildung anlegen", vm) == MessageResult.OK)
    {
      // WriteValues copies the edited view model into a new entity, so the draft built above is
      // not the object passed to the wizard.
      var ausb = new BerufsdatenAusbildungen();
      viewModel.WriteValues(ausb);

      StartTnWizard(data, ausb);
    }
    else
    {
      StartTnWizard(data);
    }
  }

  /// <summary>
  /// Builds an unsaved Teilnehmer from the entry's name, birth date, salutation, address and
  /// communication, optionally with one training, and opens the wizard. After success it sets
  /// MainWindow flags, and the new participant is opened only while a group is active.
  /// </summary>
  private void StartTnWizard(AkquisitionViewModel data, BerufsdatenAusbildungen ausbildung = null)
  {
    var newTnItem = new Priletra.life.data.EntityClasses.Teilnehmer { Name = new NameType() };

    data.Name.WriteValues(newTnItem.Name);
    newTnItem.Geburtsdatum = data.Geburtsdatum;
    // Herr gives 0, Frau gives 1, and an empty string gives -1. Any other value, including null,
    // gives null.
    newTnItem.Geschlecht = data.Name.Anrede switch
    {
      "Herr" => 0,
      "Frau" => 1,
      ""     => -1,
      _      => (int?)null
    };
    var newAdresse = CreateAddress(data, newTnItem, out var ha);

    // Postal-code completion is switched by App.Settings and fills in city, country and state from
    // the lookup lists.
    if (App.Settings.AutoDeterminatePostalCodes)
    {
      CompleteAddress(newAdresse, ha);
    }

    if (ausbildung != null)
    {
      CreateAusbildung(ausbildung, newTnItem);
    }

    var wizard = new NeuerTeilnehmerWizardWindow(typeof(Priletra.life.data.EntityClasses.Teilnehmer), newTnItem);

    if (wizard.ShowDialog(false) == true)
    {
      var mainWindow = MainWindow.Instance;

      // Stores whether the wizard's booking checkbox was ticked; it is reset to false below when
      // no group is active.
      mainWindow.TeilnahmeWizardAfterTnLoading = wizard.BuchenCheckBox.IsChecked == true;

      if (MainModule.ActiveGroupId != null)
      {
        // When Open returns false, the code falls back to TnFilter.SelectActTeilnehmer.
        if (MainModule.TeilnehmerOperations.Open(wizard.NewTn.ID) == false)
        {
          App.MainWindow.TnFilter.SelectActTeilnehmer();
        }
      }
      else
      {
        mainWindow.TeilnahmeWizardAfterTnLoading = false;
      }

      mainWindow.NeuerTeilnehmerAngelegt = true;
    }
  }

  /// <summary>
  /// Copies address and communication into new value objects. Attaches them as one PersonenAdressen
  /// named Wohnort, marked as both main and correspondence address. ha goes out so CompleteAddress
  /// can set its country and state ids.
  /// </summary>
  private AdressenType CreateAddress(AkquisitionViewModel data, Priletra.life.data.EntityClasses.Teilnehmer newTnItem, out Priletra.life.data.EntityClasses.PersonenAdressen ha)
  {
    var newAdresse = new AdressenType();
    data.Anschrift.WriteValues(newAdresse);

    var kom = new KommunikationType();
    data.Kommunikation.WriteValues(kom);

    ha = new Priletra.life.data.EntityClasses.PersonenAdressen
    {
      Anzeigename = "Wohnort",
      IstHauptanschrift = true,
      IstKorrespondenzanschrift = true,
      Anschrift = newAdresse,
      Kommunikation = kom
    };

    newTnItem.Adressen.Add(ha);

    return newAdresse;
  }

  private void CreateAusbildung(Priletra.life.data.EntityClasses.BerufsdatenAusbildungen ausbildung, Priletra.life.data.EntityClasses.Teilnehmer newTnItem)
  {
    // Assigns a new Berufsdaten that holds only the given training.
    newTnItem.Berufsdaten = new Berufsdaten();
    newTnItem.Berufsdaten.Ausbildungen.Add(ausbildung);
  }

  /// <summary>
  /// Matches the PLZ case-insensitively in Listings.Postleitzahlen. A match fills Ort only when it
  /// is empty, and its Bundesland name is looked up in Listings.Bundesländer to set LandID and
  /// BundeslandID on ha. An empty PLZ, an unknown PLZ or an unknown state changes nothing further.
  /// </summary>
  private void CompleteAddress(AdressenType newAdresse, Priletra.life.data.EntityClasses.PersonenAdressen ha)
  {
    string currentPostCode = newAdresse.Plz;
    string currentCity = newAdresse.Ort;

    if (!string.IsNullOrEmpty(currentPostCode))
    {
      var plzData = Listings.Postleitzahlen.FirstOrDefault(x => string.Equals(x.PLZ, currentPostCode, StringComparison.CurrentCultureIgnoreCase));

      if (plzData is not null)
      {
        string bundesland = plzData.Bundesland;

        if (string.IsNullOrEmpty(currentCity))
          newAdresse.Ort = plzData.Ort;


        if (bundesland is not null)
        {
          var bundeslandEntity = Listings.Bundesländer.FirstOrDefault(x => string.Equals(x.Name, bundesland, StringComparison.CurrentCultureIgnoreCase));

          if (bundeslandEntity != null)
          {
            ha.LandID = bundeslandEntity.LandID;
            ha.BundeslandID = bundeslandEntity.ID;
          }
        }
      }
    }
  }


  /// <summary>
  /// A null selection means the user cancelled. Only the first item's original AuftragID is
  /// compared with the target; if they are equal, a notice is shown and nothing moves. Otherwise
  /// Yes sets the target's primary debitor, No clears the Bedarfsträger and Cancel aborts. Moved
  /// items leave this list, which shows only the active Auftrag.
  /// </summary>
  private async void StartChangeAuftrag(T[] interessenten)
  {
    var multiple = interessenten.Length > 1;

    var auftragMitDebitor = Dialog.ShowSelectDialog<Priletra.life.data.EntityClasses.Auftraege>(typeof(Priletra.life.AuftraegePage), "Auftrag auswählen");

    if (auftragMitDebitor == null) return;

    var auftragId = auftragMitDebitor.ID;
    // Null when no debitor of the target is flagged IstPrimaer; Yes then also clears DebitorID.
    var primärerDebitor = auftragMitDebitor.Debitoren.FirstOrDefault(d => d.IstPrimaer);

    if (auftragId == interessenten.First().OriginalItem.AuftragID)
    {
      const string title = "Tn in anderen Auftrag verschieben";
      var msg = (multiple ? "Die Interessenten sind" : "Der Interessent ist") + " bereits dem gewählten Auftrag zugeordnet.";

      Msg.Show("Tn Akquise", title, msg, MsgButtons.OK, MsgIcons.None, MsgResult.None, null);

      return;
    }

    const string Title = "Tn in anderen Auftrag verschieben";
    var msg2 = (multiple ? "Die Interessenten werden" : "Der Interessent wird") + " in den Auftrag \"" + auftragMitDebitor.Anzeigename + "\"" +
               " verschoben. Soll der Primäre Debitor des Zielauftrags als Bedarfsträger festgelegt werden? Andernfalls wird der Bedarfsträger, falls angegeben, entfernt.";

    var result = Raldero.Components.Dialogs.Msg.Show("Tn Akquise", Title, msg2, MsgButtons.YesNoCancel, MsgIcons.Warning, MsgResult.None, null);
    if (result == MsgResult.Cancel) return;

    foreach (var interessent in interessenten)
    {
      // Awaited per item, so an exception ends the loop and later items are neither moved nor
      // removed from Items.
      await ChangeAuftragAsync(interessent, auftragId, result == MsgResult.Yes ? primärerDebitor : null);
      Items.Remove(interessent);
    }
  }

  /// <summary>
  /// Reloads the tracked record in its own context, sets AuftragID and DebitorID, stamps the change
  /// time and saves. SingleAsync throws unless exactly one row has the id; DebitorApID is left as
  /// it was.
  /// </summary>
  private async Task ChangeAuftragAsync(AkquisitionViewModel selectedItem, int newAuftragId, Priletra.life.data.EntityClasses.AuftraegeDebitoren primaryDebitor)
  {
    await using var context = ConnectionManager.NewDataContext(nameof(ChangeAuftragAsync));

    var a = await context.Akquise.SingleAsync(a => a.ID == selectedItem.Id);

    a.AuftragID = newAuftragId;
    a.DebitorID = primaryDebitor?.ID;
    a.TechDaten.ChangedNow();

    await context.SaveChangesAsync();
  }


  /// <summary>
  /// The busy indicator covers the load, and clearing the selection afterwards keeps the item-bound
  /// commands unavailable until the user picks again.
  /// </summary>
  public override async void LoadData(LoadEventMessage data)
  {
    SetBusy($"Interessenten werden geladen...");

    await LoadDataAsync();
    SelectedItem = null;
    ClearBusy();
  }

  /// <summary>
  /// Loads the active Auftrag's entries without tracking, sorted by last name. Three batched
  /// queries by id list then fetch reference numbers, debitor names and contact names instead of
  /// one query per row. Results are joined in memory before InitializeItems hands them to the
  /// derived class.
  /// </summary>
  async Task LoadDataAsync()
  {
    await using var context = ConnectionManager.NewDataContext(nameof(LoadDataAsync));

    var dbItems = await context.Akquise.AsNoTracking()
      .Where(a => a.AuftragID == AuftragContainer.AktivAuftragID)
      .OrderBy(i => i.TnName.Nachname)
      .ToArrayAsync();

    var akquiseIds = dbItems.Select(i => i.ID).ToArray();

    var refNrs = await context.Referenznummern.AsNoTracking()
      .Where(r => akquiseIds.Contains(r.AkquiseID.Value))
      .ToArrayAsync();


    var debitorIds = dbItems.Where(i => i.DebitorID.HasValue).Select(i => i.DebitorID.Value).ToArray();
    var debitorApIds = dbItems.Where(i => i.DebitorApID.HasValue).Select(i => i.DebitorApID.Value).ToArray();


    var aufDebitor = await context.AuftraegeDebitoren.AsNoTracking()
      .Where(a => debitorIds.Contains(a.ID))
      .Select(a => new { a.ID, text = a.Debitor.Anzeigename })
      .ToDictionaryAsync(a => a.ID);


    var apDebitor = await context.PersonenBase.AsNoTracking()
      .Where(p => debitorApIds.Contains(p.ID))
      .Select(p => new { p.ID, p.Name })
      .ToDictionaryAsync(p => p.ID);

    foreach (var item in dbItems)
    {
      // Example: entry 12 with reference numbers 3 and 8 gets both added to its Referenznummern.
      var rNr = refNrs.Where(r => r.AkquiseID == item.ID);

      item.Referenznummern.AddRange(rNr);

      // An id that has no matching row gives null text, the same as a missing id.
      item.DebitorText = item.DebitorID is int debitorId && aufDebitor.ContainsKey(debitorId)
        ? aufDebitor[debitorId].text
        : null;

      // A found contact with a null Name gives an empty string and a missing one gives null; names
      // are formatted first name, then last name.
      item.DebitorApText = item.DebitorApID is int debitorApId && apDebitor.ContainsKey(debitorApId)
        ? apDebitor[debitorApId].Name?.ToString(NameType.NameFormat.VornameNachname) ?? string.Empty
        : null;
    }



    InitializeItems(dbItems);
  }

  protected abstract T CreateNewViewModel(Priletra.life.data.EntityClasses.Akquise newDbItem);
  protected abstract AkquisitionEditViewModel<T> CreateEditViewModel(T dataItem);
  protected abstract void InitializeItems(Priletra.life.data.EntityClasses.Akquise[] dbItems);


  /// <summary>
  /// Reloading is never refused.
  /// </summary>
  public override bool LoadDataRequested(LoadEventMessage data) => true;

  /// <summary>
  /// A save is requested whenever any item reports changes, yet SaveData here writes nothing,
  /// because items are saved by the action handlers.
  /// </summary>
  public override bool SaveDataRequested(SaveEventMessage data) => Items.Any(i => i.HasChanges);
  public override bool SaveData(SaveEventMessage data) => false;

  public ActionItemBase[] ActionMenuItems => GetActionMenuItems();


  private ActionItemBase[] GetActionMenuItems() => ContextMenuItems.ToArray();


  /// <summary>
  /// A new array is built on each access, and ActionMenuItems returns a copy of it. Each entry
  /// passes its Cmd name as the parameter to ActionCommand.
  /// </summary>
  public ActionItemBase[] ContextMenuItems => new ActionItemBase[]
  {
    new ActionHeaderItem("Bearbeitung"),
    new ActionItem("Interessent hinzufügen...", "symbol-add-small", ActionCommand, Cmd.ADD),
    new ActionItem("Interessent bearbeiten...", "tool-pencil-small", ActionCommand, Cmd.EDIT),
    new ActionItem("Interessent löschen...", "trash-small", ActionCommand, Cmd.DELETE),
    new ActionHeaderItem("Verarbeitung"),
    new ActionItem("Tn erstellen...", "magic-wand-small", ActionCommand, Cmd.TOTN),
    new ActionItem("In anderen Auftrag verschieben...", "clipboard-copy-add-filled-small", ActionCommand, Cmd.CHANGEAUFTRAG),
  };


  public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }
}
