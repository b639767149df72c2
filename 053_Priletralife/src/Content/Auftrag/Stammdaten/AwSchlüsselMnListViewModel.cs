/*
 * Lists the attendance keys of one order (AnwesenheitsschluesselMassnahmen rows with the order's
 * AuftragID) and lets the user add, duplicate, edit, delete and merge them. LoadData must run
 * first, because it sets AuftragVm, Summen and Items, which the other methods use. If the order
 * has no keys yet, the loader seeds them from a template set. Three string-parameterized commands
 * carry the five actions, and each Execute handler passes the matching Start…ByDialog method to
 * PermissionManager.ProtectCommand together with Parent. Edits are saved one item at a time
 * through EditByDialog, while delete and merge change the database in short-lived data contexts
 * and then remove the affected view models from Items.
 */
using System;
using Microsoft.EntityFrameworkCore;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading;
using System.Threading.Tasks;
using Priletra.emaw.Core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using DevExpress.Mvvm;
using Priletra.common;

#nullable disable
namespace Priletra.life.Content.Auftrag.Stammdaten;

public partial class AwSchlüsselMnListViewModel : ListDataItemsViewModel<AwSchlüsselMnEditViewModel>
{
  /// <summary>
  /// Replaced by a new source in each LoadData call; its token is passed to every query in
  /// LoadDataAsync.
  /// </summary>
  private CancellationTokenSource LoadCancellationTokenSource;

  /// <summary>
  /// Each command serves more than one action, chosen by its string argument: "Add" or "Duplicate"
  /// for AddCommand, "Edit" or "Merge" for EditCommand. The CanExecute and Execute methods switch
  /// on that argument.
  /// </summary>
  public AwSchlüsselMnListViewModel()
  {
    this.AddCommand = new RelayCommand<string>(new Action<string>(this.AddCommandExecuted), new Func<string, bool>(this.AddCommandCanExecute));
    this.DelCommand = new RelayCommand<string>(new Action<string>(this.DelCommandExecuted), new Func<string, bool>(this.DelCommandCanExecute));
    this.EditCommand = new RelayCommand<string>(new Action<string>(this.EditCommandExecuted), new Func<string, bool>(this.EditCommandCanExecute));
  }

  /// <summary>
  /// An explicit cast of the same NavigationParameter that LoadData casts to
  /// AuftraegeBearbeitenPageViewModel, so that one object is expected to satisfy both types.
  /// </summary>
  public ISupportViewPermission Parent => (ISupportViewPermission) this.NavigationParameter;

  /// <summary>
  /// Set only in LoadData. Its ActAuftrag.ID supplies the AuftragID for new and duplicated keys.
  /// </summary>
  public AuftraegeBearbeitenPageViewModel AuftragVm
  {
    get => this.GetValue<AuftraegeBearbeitenPageViewModel>(nameof (AuftragVm));
    private set => this.SetValue<AuftraegeBearbeitenPageViewModel>(value, nameof (AuftragVm));
  }

  /// <summary>
  /// Recreated and loaded again on every LoadData call.
  /// </summary>
  public AwSummeListViewModel Summen
  {
    get => this.GetValue<AwSummeListViewModel>(nameof (Summen));
    private set => this.SetValue<AwSummeListViewModel>(value, nameof (Summen));
  }

  /// <summary>
  /// The new entity starts with a white background, black foreground and an empty symbol. Its ID
  /// stays at the default, so EditByDialog treats it as an addition and appends it to Items after a
  /// successful save.
  /// </summary>
  private void StartAddByDialog()
  {
    this.EditByDialog(new AwSchlüsselMnEditViewModel(this, new AnwesenheitsschluesselMassnahmen()
    {
      FarbeHintergrund = "#FFFFFF",
      FarbeVordergrund = "#000000",
      Symbol = string.Empty,
      AuftragID = this.AuftragVm.ActAuftrag.ID
    }));
  }

  /// <summary>
  /// Copies the selected item's original values into a fresh view model, then resets ID to 0 so the
  /// save creates a new row, and sets AuftragID to the current order. This relies on SelectedItem
  /// being non-null, which AddCommandCanExecute checks for "Duplicate".
  /// </summary>
  private void StartDuplicateByDialog()
  {
    AwSchlüsselMnEditViewModel dupViewModel = new AwSchlüsselMnEditViewModel(this, new AnwesenheitsschluesselMassnahmen());
    dupViewModel.ReadValues(this.SelectedItem.OriginalItem);
    dupViewModel.ID = 0;
    dupViewModel.AuftragID = this.AuftragVm.ActAuftrag.ID;
    this.EditByDialog(dupViewModel);
  }

  /// <summary>
  /// Edits the selected view model in place. Closing the dialog without OK restores its original
  /// values.
  /// </summary>
  private void StartEditByDialog() => this.EditByDialog(this.SelectedItem);

  /// <summary>
  /// Builds a readable list of symbols for the confirmation. With A, B, C, D selected, first is A,
  /// the middle is [B, C] and last is D, giving "A, B, C und D". With exactly two selected, the
  /// middle is empty and the text is "A und B". A single selection uses SelectedItem.Symbol alone.
  /// </summary>
  private async void StartDeleteByDialog()
  {
    bool isPlural = this.SelectedItems.Count > 1;
    string s1;
    if (isPlural)
    {
      AwSchlüsselMnEditViewModel first = this.SelectedItems.First<AwSchlüsselMnEditViewModel>();
      AwSchlüsselMnEditViewModel last = this.SelectedItems.Last<AwSchlüsselMnEditViewModel>();
      // Count - 2 takes everything between the first and the last item. Count is above 1 here, so
      // the argument is never negative.
      AwSchlüsselMnEditViewModel[] array = this.SelectedItems.Skip<AwSchlüsselMnEditViewModel>(1).Take<AwSchlüsselMnEditViewModel>(this.SelectedItems.Count - 2).ToArray<AwSchlüsselMnEditViewModel>();
      string symbol1 = first.Symbol;
      bool flag = array.Any<AwSchlüsselMnEditViewModel>();
      string middleSymbols;
      if (!flag)
        middleSymbols = "";
      else
        middleSymbols = ", " + string.Join(", ", array.Select<AwSchlüsselMnEditViewModel, string>(x => x.Symbol));
      string symbol2 = middleSymbols;
      string symbol3 = last.Symbol;
      s1 = symbol1 + symbol2 + " und " + symbol3;
    }
    else
      s1 = this.SelectedItem.Symbol;
    string str = isPlural ? "Möchten Sie die Schlüssel {0} wirklich löschen?<br/><br/>Das Löschen ist nur möglich, wenn die Schlüssel nicht in Verwendung sind, d.h. sie dürfen in keiner Anwesenheit/Fehlzeit verwendet worden sein." : "Möchten Sie den Schlüssel {0} wirklich löschen?<br/><br/>Das Löschen ist nur möglich, wenn der Schlüssel nicht in Verwendung ist, d.h. er darf in keiner Anwesenheit/Fehlzeit verwendet worden sein.";
    // No is the default button, and any answer other than Yes returns before the database is
    // touched.
    if (Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Schlüssel löschen", string.Format(str, (object) s1), MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No, (Exception) null) != MsgResult.Yes)
      return;
    this.SetBusy("Schlüssel werden gelöscht...");
    // DeleteAsync deletes all of the keys or none of them, so Items changes only on true. The loop
    // walks a snapshot of SelectedItems, so the loop is not affected if the selection changes as
    // items are removed.
    if (await this.DeleteAsync(this.SelectedItems.ToArray()))
    {
      foreach (AwSchlüsselMnEditViewModel selectedItem in this.SelectedItems.ToArray())
        this.Items.Remove(selectedItem);
      this.ClearBusy();
    }
    else
    {
      // The busy state is cleared before the modal message, so the message is not shown over a
      // busy overlay.
      this.ClearBusy();
      // Quotes MandantDbSettings.Default.RetentionPeriodDays to explain that entries of recently
      // deleted persons still block deletion until that period ends.
      Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Löschen nicht möglich", "Mindestens ein zu löschender Schlüssel ist in Verwendung und kann daher nicht gelöscht werden.<br/><br/>Sollten die betroffenen Personen kürzlich gelöscht worden sein beachten Sie, dass die reale Löschung ca. " + ((object) MandantDbSettings.Default.RetentionPeriodDays).ToString() + " Tage dauert. Erst nach Ablauf der Löschfrist können solche Schlüssel gelöscht werden.", MsgButtons.Ok, MsgIcons.Exclamation, MsgResult.None, (Exception) null);
    }
  }

  private async void StartMergeByDialog()
  {
    // EditCommandCanExecute already needs more than one selected item for "Merge", but this check
    // also explains the refusal with a message.
    if (this.SelectedItems.Count < 2)
    {
      Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Zusammenführen nicht möglich", "Wählen Sie alle zusammenzuführenden Schlüssel aus, bevor Sie diese Funktion starten.<br><br>Der Vorgang wird abgebrochen.", MsgButtons.Ok, MsgIcons.Information, MsgResult.Ok, (Exception) null);
    }
    else
    {
      // The same first/middle/last symbol text as in StartDeleteByDialog, e.g. "A, B und C".
      AwSchlüsselMnEditViewModel first = this.SelectedItems.First<AwSchlüsselMnEditViewModel>();
      AwSchlüsselMnEditViewModel last = this.SelectedItems.Last<AwSchlüsselMnEditViewModel>();
      AwSchlüsselMnEditViewModel[] array = this.SelectedItems.Skip<AwSchlüsselMnEditViewModel>(1).Take<AwSchlüsselMnEditViewModel>(this.SelectedItems.Count - 2).ToArray<AwSchlüsselMnEditViewModel>();
      string symbol1 = first.Symbol;
      bool flag = array.Any<AwSchlüsselMnEditViewModel>();
      string middleSymbols;
      if (!flag)
        middleSymbols = "";
      else
        middleSymbols = ", " + string.Join(", ", array.Select<AwSchlüsselMnEditViewModel, string>(x => x.Symbol));
      string symbol2 = middleSymbols;
      string symbol3 = last.Symbol;
      string Text = symbol1 + symbol2 + " und " + symbol3;
      if (Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Schlüssel zusammenführen", "Sind Sie sicher, dass Sie folgende Ausprägungen zusammenführen möchten?<br/><br/>" + Text + "<br/><br/>Im Folgenden können Sie entscheiden, welcher der gewählten Schlüssel bestehen bleiben soll. Die restlichen Schlüssel werden gelöscht.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No, (Exception) null) != MsgResult.Yes)
        return;
      // The chooser page receives the selected items and the current SelectedItem as parameters.
      // Only a result of type AwSchlüsselMnEditViewModel continues the merge; any other result
      // leaves everything unchanged.
      if (Dialog.ShowSelectDialog<AwSchlüsselMnEditViewModel>(typeof (ChooseListPage), "Ziel-Schlüssel wählen", new DialogSettings()
      {
        FixedWidth = new double?(300.0),
        FixedHeight = new double?(300.0),
        LoadActionMenu = false
      }, new object[2]
      {
        (object) this.SelectedItems,
        (object) this.SelectedItem
      }) is AwSchlüsselMnEditViewModel Primary)
      {
        this.SetBusy("Schlüssel werden zusammengeführt...");
        // Merge returns Primary, which becomes the selection. Every other selected view model is
        // then removed from Items, while Primary stays.
        this.SelectedItem = await this.Merge(this.SelectedItems, Primary);
        foreach (AwSchlüsselMnEditViewModel selectedItem in this.SelectedItems.ToArray())
        {
          if (selectedItem != Primary)
            this.Items.Remove(selectedItem);
        }
        this.ClearBusy();
      }
    }
  }

  /// <summary>
  /// IsAdd is fixed by whether the item has ID 0 before the dialog opens. The loop re-shows the
  /// dialog after a cancelled uniqueness warning or a retried save error. An OK followed by a
  /// successful save returns from inside the loop, and a dialog closed without OK falls through to
  /// the restore at the end.
  /// </summary>
  private async void EditByDialog(AwSchlüsselMnEditViewModel Item)
  {
    bool IsAdd = Item.ID == 0;
    IDialogService dlg = this.GetDialogService("EditDialog");
    while (DialogServiceExtensions.ShowDialog(dlg, MessageButton.OKCancel, IsAdd ? "Neuer Schlüssel" : "Schlüssel " + Item.Symbol + " ändern", (object) Item) == MessageResult.OK)
    {
      try
      {
        // Any duplicated purpose flags are already cleared on Item at this point. If the user
        // cancels the warning, the dialog reopens without those flags.
        string[] strArray = this.CheckAndCorrectPurpose<AwSchlüsselMnEditViewModel>(Item);
        if (strArray.Any<string>())
        {
          // SelectCaseNz picks one of the two wordings based on strArray.Length, and the next line
          // does the same for the second phrase.
          string length = strArray.Length.SelectCaseNz(new string[] { "Einstellung darf", "Einstellungen dürfen" });
          string str = strArray.Length.SelectCaseNz(new string[] { "dieses Merkmal", "diese Merkmale" });
          if (Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Nicht-eindeutige Einstellungen", "Folgende " + length + " nur beim einem Anwesenheitsschlüssel aktiviert werden:<br/><br/>" + string.Join("<br/>", strArray) + "<br/><br/>Ihre Änderungen werden ohne " + str + " gespeichert. Entfernen Sie ggfs. das Merkmal aus dem bisherigen Schlüssel und setzen sie es dann erneut.", MsgButtons.OkCancel, MsgIcons.Exclamation, MsgResult.Ok, (Exception) null) == MsgResult.Cancel)
            continue;
        }
        // The saved view model comes from SaveAsync. Only additions are appended to Items, because
        // an edited item is already in the list.
        AwSchlüsselMnEditViewModel saveChangesAsync = (AwSchlüsselMnEditViewModel) await Item.SaveAsync();
        saveChangesAsync.RestoreOriginalValues();
        if (IsAdd)
          this.Items.Add(saveChangesAsync);
        // Returning here skips the RestoreOriginalValues call after the loop, so the saved values
        // stay in place.
        return;
      }
      catch (Exception ex)
      {
        // Retry reopens the dialog with the user's edits still in Item. Any other answer returns
        // without the restore after the loop.
        if (Raldero.Components.Dialogs.Msg.Show("Auftragsmanager", "Fehler beim Speichern", "Beim Speichern Ihrer Änderungen trat folgender Fehler auf:<br/><br/>" + ex.Message + "<br/><br/>Wie möchten Sie fortfahren?", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) != MsgResult.Retry)
          return;
      }
    }
    // Reached only when the dialog closes with a result other than OK.
    Item.RestoreOriginalValues();
  }

  /// <summary>
  /// Each of seven purpose flags may be set on only one key among Items. When Item sets a flag that
  /// another view model (compared by reference) already has, the flag is cleared on Item and a
  /// description is added. For example, if Item and an existing key both have IstUrlaubSchlüssel,
  /// Item loses the flag and the result has one entry. An empty result means Item was not changed.
  /// </summary>
  private string[] CheckAndCorrectPurpose<T>(AwSchlüsselMnEditViewModel Item)
  {
    List<string> source = new List<string>();
    // A new item is not yet in Items, so for additions the check compares against every existing
    // key.
    bool flag = Item.IstUnterrichtSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstUnterrichtSchlüssel);
    if (flag)
    {
      source.Add("Verwendung als Ausprägung bei der Synchronisation mit Unterrichten");
      Item.IstUnterrichtSchlüssel = false;
    }
    if (Item.IstTätigkeitSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstTätigkeitSchlüssel))
    {
      source.Add("Verwendung als Ausprägung bei der Synchronisation mit praktischen Tätigkeiten");
      Item.IstTätigkeitSchlüssel = false;
    }
    if (Item.IstAubSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstAubSchlüssel))
    {
      source.Add("Verwendung als Ausprägung 'Krank-Erstbescheinigung' bei der Synchronisation mit AU-Bescheinigungen");
      Item.IstAubSchlüssel = false;
    }
    if (Item.IstAubFolgeSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstAubFolgeSchlüssel))
    {
      source.Add("Verwendung als Ausprägung 'Krank-Folgebescheinigung' bei der Synchronisation mit AU-Bescheinigungen");
      Item.IstAubFolgeSchlüssel = false;
    }
    if (Item.IstAubKindkrankSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstAubKindkrankSchlüssel))
    {
      source.Add("Verwendung als Ausprägung 'Krank-Kind krank' bei der Synchronisation mit AU-Bescheinigungen");
      Item.IstAubKindkrankSchlüssel = false;
    }
    if (Item.IstUrlaubSchlüssel && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstUrlaubSchlüssel))
    {
      source.Add("Verwendung als Ausprägung bei der Synchronisation mit dem Urlaub");
      Item.IstUrlaubSchlüssel = false;
    }
    if (Item.IstBamfParagraph14 && this.Items.Any<AwSchlüsselMnEditViewModel>(x => x != Item && x.IstBamfParagraph14))
    {
      source.Add("Verwendung als Ausprägung für den Kurswechsel nach §14 Abs. 4 IntV");
      Item.IstBamfParagraph14 = false;
    }
    return source.ToArray();
  }

  public RelayCommand<string> AddCommand { get; }

  public RelayCommand<string> EditCommand { get; }

  public RelayCommand<string> DelCommand { get; }

  /// <summary>
  /// "Add" is always possible, "Duplicate" needs a selection, and any other argument disables the
  /// command.
  /// </summary>
  public bool AddCommandCanExecute(string Arg)
  {
    switch (Arg)
    {
      case "Add":
        return true;
      case "Duplicate":
        return this.SelectedItem != null;
      default:
        return false;
    }
  }

  /// <summary>
  /// Ignores the argument and only needs a SelectedItem, although StartDeleteByDialog deletes all
  /// SelectedItems.
  /// </summary>
  public bool DelCommandCanExecute(string Arg) => this.SelectedItem != null;

  /// <summary>
  /// "Merge" needs a non-null SelectedItems list with more than one entry.
  /// </summary>
  public bool EditCommandCanExecute(string Arg)
  {
    switch (Arg)
    {
      case "Edit":
        return this.SelectedItem != null;
      case "Merge":
        List<AwSchlüsselMnEditViewModel> awSchlüsselMnEditViewModelList = this.SelectedItems;
        return awSchlüsselMnEditViewModelList != null && awSchlüsselMnEditViewModelList.Count > 1;
      default:
        return false;
    }
  }

  /// <summary>
  /// The same permission identifier guards Add, Duplicate and Merge. Unknown arguments do nothing.
  /// </summary>
  public void AddCommandExecuted(string Arg)
  {
    switch (Arg)
    {
      case "Add":
        PermissionManager.ProtectCommand("62CD3589-2DF0-4C2E-9344-BC5B069A13B1", this.Parent, new Action(this.StartAddByDialog), false);
        break;
      case "Duplicate":
        PermissionManager.ProtectCommand("62CD3589-2DF0-4C2E-9344-BC5B069A13B1", this.Parent, new Action(this.StartDuplicateByDialog), false);
        break;
    }
  }

  /// <summary>
  /// The argument is ignored, and deletion has its own permission identifier.
  /// </summary>
  public void DelCommandExecuted(string Arg)
  {
    PermissionManager.ProtectCommand("3C6D96C4-12CE-465B-8C96-FEBAA2D1838E", this.Parent, new Action(this.StartDeleteByDialog), false);
  }

  /// <summary>
  /// Edit is guarded by a different identifier than Merge, which shares its identifier with Add.
  /// </summary>
  public void EditCommandExecuted(string Arg)
  {
    switch (Arg)
    {
      case "Edit":
        PermissionManager.ProtectCommand("6ADD82FF-746B-4D30-8148-8D4BBE63E212", this.Parent, new Action(this.StartEditByDialog), false);
        break;
      case "Merge":
        PermissionManager.ProtectCommand("62CD3589-2DF0-4C2E-9344-BC5B069A13B1", this.Parent, new Action(this.StartMergeByDialog), false);
        break;
    }
  }

  /// <summary>
  /// The ldata argument is not used. Summen is rebuilt before the busy state starts. AuftragVm must
  /// be set before LoadDataAsync, and Items is replaced by a new collection rather than refilled.
  /// </summary>
  public override async void LoadData(LoadEventMessage ldata)
  {
    this.Summen = new AwSummeListViewModel();
    this.Summen.LoadData((LoadEventMessage) null);
    this.SetBusy("Schlüssel werden abgerufen...");
    this.LoadCancellationTokenSource = new CancellationTokenSource();
    this.AuftragVm = (AuftraegeBearbeitenPageViewModel) this.NavigationParameter;
    this.Items = new ObservableCollection<AwSchlüsselMnEditViewModel>(await this.LoadDataAsync(this.AuftragVm, this.LoadCancellationTokenSource.Token));
    this.ClearBusy();
  }

  /// <summary>
  /// Returns the order's keys sorted by Reihenfolge. When the order has none, it first creates and
  /// saves copies of a template set, so a later load finds real rows.
  /// </summary>
  private async Task<AwSchlüsselMnEditViewModel[]> LoadDataAsync(
    AuftraegeBearbeitenPageViewModel Auftrag,
    CancellationToken CancellationToken)
  {
    // Copied into locals so the query expressions capture plain values, not the view model.
    int AuftragId = Auftrag.ActAuftrag.ID;
    int? AuftragTypId = Auftrag.ActAuftrag.TypID;
    await using (QlDataContext dataContext = ConnectionManager.NewDataContext("LoadDataAsync", (SecureString) null))
    {
      List<AnwesenheitsschluesselMassnahmen> entitySource = new List<AnwesenheitsschluesselMassnahmen>();
      AnwesenheitsschluesselMassnahmen[] collection = await dataContext.AnwesenheitsschluesselMassnahmen
        .Where(a => a.AuftragID == AuftragId)
        .OrderBy(a => a.Reihenfolge)
        .ToArrayAsync(CancellationToken);
      // An empty result starts the seeding branch; otherwise the loaded rows are returned
      // unchanged.
      bool any = collection.Any();
      entitySource.AddRange(collection);
      if (!any)
      {
        int AuftragsTypID;
        // Uses the order's own type when templates exist for it, and falls back to type 1
        // otherwise. For example, a TypID of null, or a TypID of 7 with no templates, seeds from
        // type 1.
        if (AuftragTypId.HasValue && await dataContext.AnwesenheitsschluesselVorlagen.Where(v => v.AuftragstypID == AuftragTypId).AnyAsync(CancellationToken))
          AuftragsTypID = AuftragTypId.Value;
        else
          AuftragsTypID = 1;
        // Joins each template row to its key. The template's Untermenue and Reihenfolge are copied
        // into the new entities, so their order matches the template order on later loads.
        var vorlagen = (from a in dataContext.Anwesenheitsschluessel
                        join v in dataContext.AnwesenheitsschluesselVorlagen on a.ID equals v.AnwesenheitsschluesselID
                        where v.AuftragstypID == AuftragsTypID
                        orderby v.Reihenfolge
                        select new
                        {
                          // The key's Eigenschaften and the template's Eigenschaften are both
                          // selected. The second is renamed to vEigenschaften so the anonymous
                          // type does not get two members with the same name.
                          a.ID,
                          a.Bezeichnung,
                          a.emawName,
                          a.emawNamePlanung,
                          a.FarbeHintergrund,
                          a.FarbeVordergrund,
                          a.IstEmawRelevant,
                          a.IstPlanung,
                          a.IstFkEntschuldigt,
                          a.IstFkKrank,
                          a.IstFkSonstige,
                          a.IstFkUnentschuldigt,
                          a.IstFkUrlaub,
                          a.IstBamfParagraph14,
                          a.Symbol,
                          a.SummenID,
                          a.Eigenschaften,
                          v.Untermenue,
                          v.Reihenfolge,
                          vEigenschaften = v.Eigenschaften
                        }).ToArray();
        foreach (var data in vorlagen)
        {
          // The new entity keeps a link to its source key via AnwesenheitsschluesselID. Its
          // Eigenschaften come from the key and fall back to the template's value when the key's
          // is null.
          AnwesenheitsschluesselMassnahmen anwesenheitsschluessel1 = new AnwesenheitsschluesselMassnahmen()
          {
            AuftragID = AuftragId,
            AnwesenheitsschluesselID = new int?(data.ID),
            Bezeichnung = data.Bezeichnung,
            emawName = Helper.GetEmawName(data.emawName, new int?(data.ID)),
            emawNamePlanung = data.emawNamePlanung,
            FarbeHintergrund = data.FarbeHintergrund,
            FarbeVordergrund = data.FarbeVordergrund,
            IstEmawRelevant = data.IstEmawRelevant,
            IstFkEntschuldigt = data.IstFkEntschuldigt,
            IstFkKrank = data.IstFkKrank,
            IstFkSonstige = data.IstFkSonstige,
            IstFkUnentschuldigt = data.IstFkUnentschuldigt,
            IstFkUrlaub = data.IstFkUrlaub,
            IstBamfParagraph14 = data.IstBamfParagraph14,
            IstPlanung = data.IstPlanung,
            Symbol = data.Symbol,
            Untermenue = data.Untermenue,
            Reihenfolge = data.Reihenfolge,
            SummenID = data.SummenID,
            Eigenschaften = data.Eigenschaften ?? data.vEigenschaften
          };
          dataContext.AnwesenheitsschluesselMassnahmen.Add(anwesenheitsschluessel1);
          entitySource.Add(anwesenheitsschluessel1);
        }
        // Inserts all seeded rows in one save before the view models are built from entitySource.
        int num1 = await dataContext.SaveChangesAsync(CancellationToken);
      }
      // Each entity, loaded or seeded, is wrapped in an edit view model that holds this list as
      // its owner.
      AwSchlüsselMnEditViewModel[] array = entitySource.Select<AnwesenheitsschluesselMassnahmen, AwSchlüsselMnEditViewModel>(x => new AwSchlüsselMnEditViewModel(this, x)).ToArray<AwSchlüsselMnEditViewModel>();
      return array;
    }
  }

  /// <summary>
  /// Always accepts a load request.
  /// </summary>
  public override bool LoadDataRequested(LoadEventMessage data) => true;

  /// <summary>
  /// Always accepts a save request.
  /// </summary>
  public override bool SaveDataRequested(SaveEventMessage data) => true;

  /// <summary>
  /// Writes no key data, because keys are saved one at a time in EditByDialog. It only removes
  /// AnwesenheitsschluesselSummen rows that no Anwesenheitsschluessel refers to, and always returns
  /// true.
  /// </summary>
  public override bool SaveData(SaveEventMessage data)
  {
    using (QlDataContext dataContext = ConnectionManager.NewDataContext("SaveData", (SecureString) null))
    {
      AnwesenheitsschluesselSummen[] entitiesAsync = dataContext.AnwesenheitsschluesselSummen.Where<AnwesenheitsschluesselSummen>(a => !a.Anwesenheitsschluessel.Any<Anwesenheitsschluessel>()).ToArray<AnwesenheitsschluesselSummen>();
      dataContext.AnwesenheitsschluesselSummen.RemoveRange((IEnumerable<AnwesenheitsschluesselSummen>) entitiesAsync);
      int num = dataContext.SaveChanges();
    }
    return true;
  }

  // Attendance entries that use one of the keys, as key or planned key, primary or secondary.
  private static System.Linq.Expressions.Expression<Func<AnwesenheitTn, bool>> UsesKeys(int[] ids)
    => x => ids.Contains(x.AnwesenheitsschluesselID ?? 0) || ids.Contains(x.PlanungsschluesselID ?? 0)
      || ids.Contains(x.AnwesenheitsschluesselSekundärID ?? 0) || ids.Contains(x.PlanungsschluesselSekundärID ?? 0);

  /// <summary>
  /// Deletes the keys if no attendance entry uses any of them; false, deleting nothing, if one is
  /// in use.
  /// </summary>
  private async Task<bool> DeleteAsync(AwSchlüsselMnEditViewModel[] Items)
  {
    // The IDs of every key to be deleted. Entries referring to any one of them block the whole
    // delete.
    int[] ids = Items.Select(x => x.ID).ToArray();
    await using QlDataContext db = ConnectionManager.NewDataContext(nameof (DeleteAsync));
    if (await db.AnwesenheitTn.AnyAsync(UsesKeys(ids)))
      return false;
    // Fetches the matching rows in the same context so RemoveRange can mark them for deletion.
    db.AnwesenheitsschluesselMassnahmen.RemoveRange(await db.AnwesenheitsschluesselMassnahmen.Where(x => ids.Contains(x.ID)).ToArrayAsync());
    await db.SaveChangesAsync();
    return true;
  }

  /// <summary>
  /// Moves the attendance entries of the other keys to Primary and deletes those keys, in one
  /// transaction.
  /// </summary>
  private async Task<AwSchlüsselMnEditViewModel> Merge(List<AwSchlüsselMnEditViewModel> Items, AwSchlüsselMnEditViewModel Primary)
  {
    // Primary's own ID is excluded, so its entries stay as they are and it is not deleted.
    int[] ids = Items.Where(x => x != Primary).Select(x => x.ID).ToArray();
    await using QlDataContext db = ConnectionManager.NewDataContext(nameof (Merge));
    // The repointed entries and the removed keys commit together. If an exception occurs before
    // CommitAsync, the transaction is disposed without committing and its changes are rolled back.
    await using var tran = await db.Database.BeginTransactionAsync();
    foreach (AnwesenheitTn entry in await db.AnwesenheitTn.Where(UsesKeys(ids)).ToArrayAsync())
    {
      // Each of the four key slots is checked on its own. With ids [5, 8] and Primary 3, an entry
      // whose attendance key is 5 and whose planned key is 8 ends up with 3 in both slots.
      if (ids.Contains(entry.AnwesenheitsschluesselID ?? 0)) entry.AnwesenheitsschluesselID = Primary.ID;
      if (ids.Contains(entry.PlanungsschluesselID ?? 0)) entry.PlanungsschluesselID = Primary.ID;
      if (ids.Contains(entry.AnwesenheitsschluesselSekundärID ?? 0)) entry.AnwesenheitsschluesselSekundärID = Primary.ID;
      if (ids.Contains(entry.PlanungsschluesselSekundärID ?? 0)) entry.PlanungsschluesselSekundärID = Primary.ID;
    }
    // Deletes only the merged keys, after the entries that referred to them point to Primary.
    db.AnwesenheitsschluesselMassnahmen.RemoveRange(await db.AnwesenheitsschluesselMassnahmen.Where(x => ids.Contains(x.ID)).ToArrayAsync());
    await db.SaveChangesAsync();
    await tran.CommitAsync();
    // Returns the same Primary instance that was passed in, which the caller sets as SelectedItem.
    return Primary;
  }
}
