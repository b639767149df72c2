/*
 * Manages invoice templates (RechnungArten.Vorlage) sorted into template groups. Choosing a group
 * through SelectedGroup reloads the template list. Dialog-driven actions add, edit, delete and
 * move groups, turn templates into invoices, and align templates with contracts. Most actions
 * share one loop: show a dialog with the two shared commands, run the async work on OK, and on
 * failure offer Abort/Retry/Ignore. Abort ends the loop, and any other answer reopens the dialog
 * with the user's entries kept. Database work uses a fresh data context per call, and deletions
 * only set the TechDaten deletion flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

using DevExpress.Mvvm;

using ErrorReporting;

using Microsoft.EntityFrameworkCore;

using Priletra.ai.Desktop.EntityClasses.Prompt;
using Priletra.ai.Desktop.Models;
using Priletra.ai.Desktop.Services.Implementations;
using Priletra.connect.core.ODataClasses;
using Priletra.Forms;
using Priletra.life.Components;
using Priletra.life.Content.CommonControls;
using Priletra.life.Content.UI.Elements;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.life.Models;
using Priletra.Resources;

using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.common;

namespace Priletra.life.Content.Faktura
{
  public partial class VorlageViewModel : InvoiceListViewModelBase
  {
    #region initialization

    /// <summary>
    /// The dialog loops compare the command returned by ShowDialog to EditOkDialogCommand, so these
    /// same instances must be passed to every dialog.
    /// </summary>
    internal UICommand EditOkDialogCommand;
    internal UICommand EditCancelDialogCommand;

    public ObservableCollection<GroupViewModel> Groups { get; } = new ObservableCollection<GroupViewModel>();

    public VorlageViewModel()
    {
      EditOkDialogCommand = new UICommand()
                            {
                              Id = MessageResult.OK,
                              Caption = "Spei_chern",
                              IsCancel = false,
                              IsDefault = true
                            };
      EditCancelDialogCommand = new UICommand()
                                {
                                  Id = MessageResult.Cancel,
                                  Caption = "Abbre_chen",
                                  IsCancel = true,
                                  IsDefault = false
                                };

      // Type is overridden below to return RechnungArten.Vorlage, so that value is what this call
      // receives.
      InitialzeMessenger(Type);
    }

    #endregion

    #region overrides

    public override RechnungArten Type => RechnungArten.Vorlage;

    public override Visibility TimeSpanVisibility => Visibility.Collapsed;

    public override Visibility GroupVisibility => Visibility.Visible;

    public override String TypeNameProposition => "die Vorlage";

    #endregion

    #region command behaviors ********************************************************************

    #region order related items

    /// <summary>
    /// The RelatedReceiptsViewModel is created on first access and reused, so the Clear and
    /// LoadData calls below act on the same instance.
    /// </summary>
    private RelatedReceiptsViewModel _relatedReceiptsVM;
    /// <summary>
    /// PageVm is handed over as a lambda, so its current value is read each time the delegate runs
    /// rather than once here.
    /// </summary>
    public RelatedReceiptsViewModel RelatedReceiptsVM => _relatedReceiptsVM ??= new RelatedReceiptsViewModel(() => PageVm);

    public override void OnSelectedItemChanged()
    {
      // The load tuple needs both the item ID and the group's Vorgangsart, so the related receipts
      // are cleared when either is missing.
      if (SelectedItem == null || SelectedGroup == null)
      {
        RelatedReceiptsVM.Clear();
        return;
      }

      // For example, item ID 42 in a group whose Vorgangsart is v gives the tuple (42,
      // (RechnungArten)v).
      Tuple<Int32, RechnungArten> tpl = new Tuple<Int32, RechnungArten>(SelectedItem.ID, (RechnungArten)SelectedGroup.Vorgangsart);
      RelatedReceiptsVM.LoadData(new LoadEventMessage(this, LoadReasons.IndirectReload, tpl));
    }

    #endregion

    #region template groups

    #region properties

    public GroupViewModel SelectedGroup
    {
      get => GetValue<GroupViewModel>();
      // DevExpress SetValue runs OnFilterGroupChanged only when the new group differs from the
      // stored one.
      set => SetValue(value, OnFilterGroupChanged);
    }
    private void OnFilterGroupChanged()
    {
      // Reloads the list with the "GroupChanged" parameter. Adding, deleting and switching groups
      // all reach this reload through the SelectedGroup setter.
      LoadData(new LoadEventMessage(this, LoadReasons.IndirectReload)
               {
                 Parameters = "GroupChanged"
               });
      // These properties depend on SelectedGroup but are computed, so bindings learn of the change
      // only through this call.
      RaisePropertiesChanged(nameof(HasSelectedGroup)
                           , nameof(TypeNamePluralizedCapitalized)
                           , nameof(SelectedGroupEditTooltip)
                           , nameof(SelectedGroupDeleteTooltip));
    }

    public Boolean HasSelectedGroup => SelectedGroup != null;

    /// <summary>
    /// With no group selected, the null-conditional makes the tooltip read Gruppe "" bearbeiten....
    /// </summary>
    public String SelectedGroupEditTooltip => $"Gruppe \"{SelectedGroup?.Bezeichnung}\" bearbeiten...";

    public String SelectedGroupDeleteTooltip => $"Gruppe \"{SelectedGroup?.Bezeichnung}\" löschen...";

    public String SelectedGroupMoveTooltip => $"Gruppe \"{SelectedGroup?.Bezeichnung}\" in andere Gruppe verschieben...";
    #endregion

    #region actions

    /// <summary>
    /// This is async void, so the dialog loop owns all error handling. Cancel ends it, a successful
    /// save breaks out, and Retry or Ignore after an error reopens the dialog with the same Model.
    /// </summary>
    private async void StartGroupDialog(GroupEditViewModel Model, String Title)
    {
      IDialogService Dlg = GetDialogService("GroupEditDialog");

      while (Dlg.ShowDialog(new[] { EditOkDialogCommand, EditCancelDialogCommand },
                            Title,
                            Model) == EditOkDialogCommand)
      {
        try
        {
          await UpdateGroupAsync(Model);
        }
        catch (Exception E)
        {
          if (Msg.Show("Belege", "Fehler beim Speichern", $"Es trat folgender Fehler beim Speichern Ihrer Änderungen auf:<br/><br/>{E.Message}<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Abort) break;
          continue;
        }

        break;
      }
    }

    private async Task UpdateGroupAsync(GroupEditViewModel Data)
    {
      // The permission check runs before any database access. Its exception is caught by the
      // dialog loop and shown like any save error.
      if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.GroupCommand))
      {
        throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Bearbeiten der Vorlagengruppen.");
      }

      await using (var db = ConnectionManager.NewDataContext("UpdateGroupAsync"))
      {
        // A model without OriginalItem comes from StartGroupAdd and takes the insert path. One
        // built from an existing entity takes the update path.
        Boolean IsAdding    = Data.OriginalItem == null;
        RechnungsvorlageGruppen DbItem;
        if (IsAdding)
        {
          DbItem = new RechnungsvorlageGruppen();
          db.RechnungsvorlageGruppen.Add(DbItem);
        }
        else
        {
          // SingleAsync throws if the group row is missing or matched twice, and the dialog loop
          // reports that as a save error.
          DbItem = await db.RechnungsvorlageGruppen
                           .SingleAsync(x => x.ID == Data.OriginalItem.ID);
        }

        // The dialog's values are copied onto the entity before the change check, so the
        // modification stamp is set only when the tracker sees a difference.
        Data.WriteValues(DbItem);

        if (db.HasChanges(true))
        {
          DbItem.TechDaten.GeaendertDatum = DateTime.Now;
          DbItem.TechDaten.GeaendertUser  = MainModule.ActUser.Acronym;
        }

        await db.SaveChangesAsync();

        // The saved entity becomes the new original, so a further save from this model updates the
        // row instead of inserting a second one.
        Data.OriginalItem = DbItem;
        Data.RestoreOriginalValues();

        if (IsAdding)
        {
          // The edit model itself joins Groups and becomes selected. Through OnFilterGroupChanged,
          // this loads the new group's (empty) template list.
          Groups.Add(Data);
          SelectedGroup = Data;

          Log.Info($"Vorlagengruppe \"{DbItem.Bezeichnung}\" ({DbItem.ID}) hinzugefügt.");
        }
        else
        {
          // Editing works on a separate GroupEditViewModel built in StartGroupEdit, so the
          // selected group's own values are refreshed here from the saved entity.
          SelectedGroup.OriginalItem = DbItem;
          SelectedGroup.RestoreOriginalValues();

          Log.Info($"Vorlagengruppe \"{DbItem.Bezeichnung}\" ({DbItem.ID}) geändert.");
        }
      }
    }

    /// <summary>
    /// async void method: StartGroupDelete does not await it, so failures are reported to the user
    /// here; the permission exception goes on to the application's handler, which shows it.
    /// </summary>
    private async void DeleteGroupAsync(GroupViewModel data)
    {
      try
      {
        if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.GroupCommand))
        {
          throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Bearbeiten von Vorlagengruppen.");
        }

        await using (var db = ConnectionManager.NewDataContext("DeleteGroupAsync"))
        {
          // The row is loaded by the ID of the group's original entity, which SingleAsync requires
          // to exist exactly once.
          RechnungsvorlageGruppen DbItem = await db.RechnungsvorlageGruppen.SingleAsync(x => x.ID == data.OriginalItem.ID);

          // This is a soft delete: the row stays and only the TechDaten flags, user and time are
          // set.
          DbItem.TechDaten.Geloescht         = true;
          DbItem.TechDaten.GeloeschtUser     = MainModule.ActUser.Acronym;
          DbItem.TechDaten.GeloeschtDatum    = DateTime.Now;

          await db.SaveChangesAsync();

          Groups.Remove(data);
          // After removal the first remaining group is selected, or null if none is left, which
          // reloads the list through the SelectedGroup setter.
          SelectedGroup = Groups.FirstOrDefault();

          Log.Info($"Vorlagengruppe \"{DbItem.Bezeichnung}\" ({DbItem.ID}) gelöscht.");
        }
      }
      catch (PermissionException) { throw; }
      catch (Exception E)
      {
        Msg.Show("Belege", "Fehler beim Löschen", $"Es trat folgender Fehler beim Löschen der Vorlagengruppe auf:<br/><br/>{E.Message}", MsgButtons.OK, MsgIcons.Error);
      }
    }
    #endregion

    #region commands

    /// <summary>
    /// The new group gets the current client ID. Because OriginalItem stays null, UpdateGroupAsync
    /// inserts it.
    /// </summary>
    internal void StartGroupAdd()
    {
      StartGroupDialog(new GroupEditViewModel()
                       {
                         MandantId = IdentityManager.ClientId
                       },
                       "Neue Vorlagengruppe");
    }

    internal void StartGroupEdit()
    {
      // Requires a selected group, whose original entity seeds the edit model.
      StartGroupDialog(new GroupEditViewModel(SelectedGroup.OriginalItem), "Vorlagengruppe bearbeiten");
    }

    /// <summary>
    /// Moves the templates into the group chosen in the dialog; they leave the list of the current
    /// group.
    /// </summary>
    private async Task ExecuteGroupMoveAsync(InvoiceViewModel[] Templates, SelectGroupViewModel Model)
    {
      // The busy state is cleared at the end only on success. On failure, StartGroupMove's catch
      // clears it.
      SetBusy("Vorlagen werden verschoben...");
      var ids = Templates.Select(x => x.ID).ToArray();
      await using (var db = ConnectionManager.NewDataContext("ExecuteGroupMoveAsync"))
      {
        // All chosen templates are loaded in one query and re-pointed to the target group, then
        // saved together.
        foreach (var DbItem in await db.Rechnungen.Where(x => ids.Contains(x.ID)).ToArrayAsync())
          DbItem.VorlageGruppeID = Model.SelectedGroup.Id;
        await db.SaveChangesAsync();
      }
      // Templates leave the current list only after the save succeeded. A failed move leaves Items
      // unchanged for a retry.
      foreach (var item in Templates)
        Items.Remove(item);
      ClearBusy();
      Log.Info($"{ids.Length} Vorlage(n) in die Vorlagengruppe \"{Model.SelectedGroup.Bezeichnung}\" ({Model.SelectedGroup.Id}) verschoben.");
    }

    internal async void StartGroupMove()
    {
      IDialogService Dlg   = GetDialogService("SelectGroupDialog");
      // Every group except the current one is offered as a target.
      var            Model = new SelectGroupViewModel(Groups.Except(new[] { SelectedGroup }));

      // With only one group there is nowhere to move to, so the action stops before the dialog
      // opens.
      if (!Model.Groups.Any())
      {
        Msg.Show("Belege", "Verschieben nicht möglich", "Es sind keine Vorlagengruppen vorhanden, in die Belege verschoben werden können.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Info);
        return;
      }

      // The title follows the selection count: 1 gives "Vorlage verschieben in...", 3 gives
      // "Vorlagen verschieben in...".
      while (Dlg.ShowDialog(new[] { EditOkDialogCommand, EditCancelDialogCommand }, $"{(SelectedItems.Count == 1 ? "Vorlage" : "Vorlagen")} verschieben in...", Model) == EditOkDialogCommand)
      {
        try
        {
          // A snapshot array is passed, so the templates removed from Items during the move are
          // exactly those selected when OK was pressed.
          await ExecuteGroupMoveAsync(SelectedItems.ToArray(), Model);
        }
        catch (Exception E)
        {
          ClearBusy();
          if (Msg.Show("Belege", "Fehler beim Speichern", $"Es trat folgender Fehler beim Speichern Ihrer Änderungen auf:<br/><br/>{E.Message}<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Abort) break;
          continue;
        }

        break;
      }
    }

    internal void StartGroupDelete()
    {
      // A group still holding any template that is not flagged deleted cannot be deleted. The user
      // must first delete or move those templates.
      if (Items.Any(x => !x.TechDaten.Geloescht))
      {
        Msg.Show("Belege"
                 , "Löschen nicht möglich"
                 , $"Die Vorlagengruppe \"{SelectedGroup.Bezeichnung}\" beinhaltet noch {Items.Count.SelectCase("", "einen Beleg", "{} Belege")}.<br/>Daher kann die Gruppe nicht gelöscht werden.<br/><br/>Löschen oder Verschieben Sie erst die Vorlagen und danach die Gruppe."
                 , MsgButtons.OK
                 , MsgIcons.Info);
        return;
      }

      // The question defaults to Cancel, and only an explicit Yes starts the deletion.
      if (Msg.Show("Belege"
                 , "Vorlagengruppe löschen"
                 , $"Möchten Sie die Vorlagengruppe \"{SelectedGroup.Bezeichnung}\" wirklich löschen?"
                 , MsgButtons.YesCancel
                 , MsgIcons.Question
                 , MsgResult.Cancel) == MsgResult.Yes)
      {
        // DeleteGroupAsync is async void and is not awaited. It reports its own errors and updates
        // Groups when done.
        DeleteGroupAsync(SelectedGroup);
      }
    }

    #endregion

    #region template execution

    /// <summary>
    /// Makes one invoice from each chosen template (the whole group, the selected templates, or
    /// the ones handed in) with the dialog's dates and saves them together.
    /// </summary>
    private async Task ExecuteTemplatesAsync(IEnumerable<InvoiceViewModel> Templates, ExecuteTemplateDialogViewModel Model)
    {
      // The source is chosen in order: UseWholeGroup takes all listed templates, otherwise
      // UseSelectedTemplates takes the selection, otherwise the passed templates. Deleted
      // templates are dropped in every case.
      var selection = (Model.UseWholeGroup ? Items : Model.UseSelectedTemplates ? SelectedItems : Templates).Where(x => !x.TechDaten.Geloescht).ToArray();
      SetBusy("Vorlagen werden ausgeführt...");
      try
      {
        // The product list is fetched once and shared by every template processed below.
        var produkte  = await Priletra.life.Managers.Produkte.ProdukteManager.GetProdukteAsync();
        var processor = new TemplateProcessor();
        // Templates are processed one after another with the same dates. Nothing is stored until
        // CommitProcessTemplate.
        foreach (var item in selection)
          await processor.ProcessTemplate(item, Model.InvoiceDate, Model.PerformancePeriod, Model.ReferenceDate, produkte);
        // The commit returns the number of invoices created. The log records it next to the number
        // of templates, as the two counts are kept apart.
        int count = await processor.CommitProcessTemplate();
        Log.Info($"{count} Beleg(e) aus {selection.Length} Vorlage(n) erstellt.");
        // The busy state is cleared before the result message so it is not shown behind the
        // message box. The finally clears it again when a step throws.
        ClearBusy();
        Msg.Show("Belege", "Vorlagen ausgeführt", $"Es wurden {count} Beleg(e) erstellt.");
      }
      finally
      {
        ClearBusy();
      }
    }

    /// <summary>
    /// The parameter Items hides the inherited Items list inside this method and is passed on as
    /// the Templates argument.
    /// </summary>
    internal async void StartExecuteTemplates(IEnumerable<InvoiceViewModel> Items)
    {
      IDialogService            Dlg   = GetDialogService("ExecuteTemplateDialog");
      ExecuteTemplateDialogViewModel Model = new ExecuteTemplateDialogViewModel(ExecutionSources.Invoices);

      while (Dlg.ShowDialog(new[] { EditOkDialogCommand, EditCancelDialogCommand }
                          , "Ausführungsparameter erfassen"
                          , Model) == EditOkDialogCommand)
      {
        try
        {
          await ExecuteTemplatesAsync(Items, Model);
        }
        catch (Exception E)
        {
          if (Msg.Show("Belege", "Fehler bei der Ausführung", $"Es trat folgender Fehler bei der Ausführung der Vorlage(n) auf:<br/><br/>{E.Message}<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Abort) break;
          continue;
        }

        break;
      }
    }
    #endregion



    #region contract synchronization

    /// <summary>
    /// async void method: the permission exception thrown before the first await goes to the
    /// application's handler, which shows it, while later failures are handled by the retry loop.
    /// </summary>
    internal async void StartSyncContracts()
    {
      // This throw happens before any dialog or await, so no retry loop covers it.
      if (!PermissionManager.AllowCommand<FakturierungPage>(FakturierungPage.VorlagenGenerateCommand))
      {
        throw new PermissionException("Sie besitzen nicht die erforderliche Berechtigung zum Abgleichen der Verträge mit den Belegvorlagen.");
      }

      IDialogService           Dlg = GetDialogService("ContractSyncDialog");

      // Collects the contract number and version of each template with a contract. Such templates
      // must also hold a VertragVersion, since .Value is read.
      Tuple<Int32, int>[] usedContracts = Items.Where(x => x.VertragsNr != null).Select(x => new Tuple<int, int>(x.VertragsNr.Value, x.VertragVersion.Value)).ToArray();

      ContractSyncViewModel Model = new ContractSyncViewModel(usedContracts);
      // the contracts the templates hold, which the comparison reads before a contract type is chosen
      Model.AllContacts = usedContracts.Select(x => new VertragViewModel { VertragsNr = x.Item1, VertragVersion = x.Item2 }).ToArray();
      // The contract data is requested before the dialog opens, so the dialog can show the
      // comparison.
      Model.LoadData(Raldero.Infrastructure.Messages.LoadEventMessage.DefaultSelfRequest(this));

      while (Dlg.ShowDialog(new[] { EditOkDialogCommand, EditCancelDialogCommand }
                          , "Vorlagen-Synchronisierung"
                          , Model) == EditOkDialogCommand)
      {
        try
        {
          // Busy is set on each attempt, and the finally clears it after every attempt, including
          // the successful one that breaks out.
          SetBusy("Synchronisation wird ausgeführt...");
          await ExecuteContractSyncAsync(Model);
          break;
        }
        catch (Exception E)
        {
          if (Msg.Show("Belege", "Fehler bei der Synchronisierung", $"Es trat folgender Fehler bei der Synchronisierung der Vorlage(n) auf:<br/><br/>{E.Message}<br/><br/>Etwaige detailliertere Informationen finden Sie in der Fehleranalyse.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Retry, E) == MsgResult.Abort) break;
        }
        finally
        {
          ClearBusy();
        }
      }
    }

    /// <summary>
    /// Adds a template to the selected group for each new contract (customer, contract number and
    /// version, payment term and the customer's reference numbers) and deletes the templates whose
    /// contract is outdated.
    /// </summary>
    private async Task ExecuteContractSyncAsync(ContractSyncViewModel Model)
    {
      // Only the contract numbers of outdated contracts are kept. A null list becomes empty, so
      // the deletion query then matches nothing.
      var outdated = Model.OutdatedContracts?.Select(x => x.VertragsNr).ToArray() ?? [];
      await using (var db = ConnectionManager.NewDataContext("ExecuteContractSyncAsync"))
      {
        // The active reference number types are loaded once. ArtId maps a RefNrArten value to its
        // row ID and throws if no active row has that EnumID.
        var arten = await db.Referenznummerarten.Where(x => x.TechDaten.Geloescht == false).ToArrayAsync();
        int ArtId(RefNrArten art) => arten.First(x => x.EnumID == (int)art).ID;
        foreach (var Vertrag in Model.NewContracts?.ToArray() ?? [])
        {
          // Each template is first created through InvoiceManager and then reloaded in this
          // context with its Referenznummern, so the changes below are tracked here. Without a
          // selected group, null is passed as the group ID.
          var created  = await Managers.InvoiceManager.Instance.CreateNewInvoice(null, Type, SelectedGroup?.Id);
          var template = await db.Rechnungen.Include(x => x.Referenznummern).SingleAsync(x => x.ID == created.ID);
          template.FirmaID        = Vertrag.KundeId;
          template.VertragsNr     = Vertrag.VertragsNr;
          template.VertragVersion = Vertrag.VertragVersion;
          template.Bezeichnung    = $"{Vertrag.ProduktBezeichnung} ({Vertrag.KundeAnzeigename})";
          // An existing payment term is replaced only when the contract carries one.
          if (Vertrag.ZahlungsbedingungId.HasValue) template.ZahlungsbedingungID = Vertrag.ZahlungsbedingungId.Value;
          AddOrUpdateRefNr(template, ArtId(RefNrArten.KundenNr), Vertrag.Kundennummer);
          AddOrUpdateRefNr(template, ArtId(RefNrArten.SteuerNr), Vertrag.KundeSteuerNr);
          AddOrUpdateRefNr(template, ArtId(RefNrArten.UStIdNr), Vertrag.KundeUstId);
        }

        // Templates of this type are soft-deleted when their contract number is outdated. The
        // match uses the number alone, not the version.
        foreach (var DbItem in await db.Rechnungen.Where(x => x.Art == (int)Type && x.VertragsNr != null && outdated.Contains(x.VertragsNr.Value) && x.TechDaten.Geloescht == false).ToArrayAsync())
        {
          DbItem.TechDaten.Geloescht      = true;
          DbItem.TechDaten.GeloeschtUser  = MainModule.ActUser.Acronym;
          DbItem.TechDaten.GeloeschtDatum = DateTime.Now;
        }

        // One save stores the edits to the new templates and the deletions together.
        await db.SaveChangesAsync();
      }
      Log.Info($"Vertragsabgleich: {Model.NewContracts?.Count() ?? 0} Vorlage(n) erstellt, {outdated.Length} Vertrag/Verträge veraltet.");
      // The list is reloaded so the new templates appear and the deleted ones disappear.
      LoadData(new LoadEventMessage(this, LoadReasons.IndirectReload));
    }

    /// <summary>
    /// Returns true when a reference number was added or changed. For example, with no row for the
    /// type and value "123", a row is added and true is returned. With a row holding "123" and an
    /// empty value, the row is removed and false is returned. With no row and an empty value,
    /// nothing happens and false is returned.
    /// </summary>
    private bool AddOrUpdateRefNr(Rechnungen relatedInvoice, int artId, string value)
    {
      // SingleOrDefault throws if the invoice holds more than one reference number of the same
      // type.
      var res = relatedInvoice.Referenznummern.SingleOrDefault(r => r.ArtID == artId);
      if (res == null && !String.IsNullOrEmpty(value))
      {
        relatedInvoice.Referenznummern.Add(new Referenznummern()
                                            {
                                              ArtID = artId,
                                              Wert  = value,
                                            });
        return true;
      }
      else if (res != null && res.Wert != value && !String.IsNullOrEmpty(value))
      {
        res.Wert = value;
        return true;
      }
      else if (res != null && String.IsNullOrEmpty(value))
      {
        relatedInvoice.Referenznummern.Remove(res);
      }
      return false;
    }
    #endregion

    #endregion
    #endregion
  }
}
