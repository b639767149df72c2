/*
 * Manages the settlement items of one enrolment on a navigation page. LoadData reads the enrolment
 * named by the navigation parameter and wraps it in a TeilnahmeViewModel. It then exposes the
 * stored items as either an AVGS or a BGS list, depending on the settlement mode. The add, edit,
 * delete and move commands change these lists, and each list setter writes the list back into the
 * enrolment's enhanced properties, which SaveData persists. Moving first writes the item into the
 * target enrolment through its own data context, then removes it here and saves this enrolment.
 */
#region

using static Priletra.life.data.EnhancedProperties.TnEnhancedProperties;
using System.Runtime.CompilerServices;
using DevExpress.Mvvm.Xpf;
using static DevExpress.Mvvm.DialogServiceExtensions;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Teilnahme.ViewModels;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.Permissions;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.WPF.Navigation.MainMenu;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Messaging;
using Raldero.Types.Enums;
using TeilnehmerPage = Priletra.life.TeilnehmerPage;

#endregion

namespace Priletra.life.Content.Personen.Teilnahme.ViewModels;

/// <summary>
/// Overrides the base class's load and save hooks and implements ISupportsActionMenu with an empty
/// action menu and no context menu.
/// </summary>
public class SettlementViewModel : Raldero.Infrastructure.BaseClasses.NavigationAwareDataViewModelBase, ISupportsActionMenu
{
    #region Construction

    /// <summary>
    /// Id of the enrolment being shown. LoadData sets it from the navigation parameter, the async
    /// load uses it as key, and the move dialog receives it in its argument array.
    /// </summary>
    private int CurrentTnId;

    /// <summary>
    /// Every command takes an AbrechnungItemBase as its parameter, so the view passes the row's
    /// item; add is the exception, as its handler ignores the parameter.
    /// </summary>
    public SettlementViewModel()
    {
        AbrechnungItemAddCommand = new RelayCommand<AbrechnungItemBase>(AbrechnungItemAddCommandExecuted, AbrechnungItemAddCommandCanExecute);
        AbrechnungItemActionCommand = new RelayCommand<AbrechnungItemBase>(AbrechnungItemActionCommandExecuted, AbrechnungItemActionCommandCanExecute);
        AbrechnungItemDeleteCommand = new RelayCommand<AbrechnungItemBase>(AbrechnungItemDeleteCommandExecuted, AbrechnungItemDeleteCommandCanExecute);
        AbrechnungItemMoveCommand = new RelayCommand<AbrechnungItemBase>(AbrechnungItemMoveCommandExecuted, AbrechnungItemMoveCommandCanExecute);
    }

    #endregion

    #region ItemCommands

    #region delete

    public RelayCommand<AbrechnungItemBase>? AbrechnungItemDeleteCommand { get; set; }

    private bool AbrechnungItemDeleteCommandCanExecute(AbrechnungItemBase item)
    {
        // An item whose Status has Storniert as its new state cannot be deleted. An item with a
        // null Status, or of any other type, can: for example, an AvgsItem with Status null gives
        // true.
        return item is AvgsItem {Status : not null} avgsItem ? avgsItem.Status.NeuerStatus != AvgsItem.ItemState.Storniert :
               item is BgsItem {Status : not null} bgsItem ? bgsItem.Status.NeuerStatus != BgsItem.ItemState.Storniert :
               true;
    }

    /// <summary>
    /// Write access and the delete permission are checked before the confirmation, so a refused
    /// user never sees the question.
    /// </summary>
    private void AbrechnungItemDeleteCommandExecuted(AbrechnungItemBase item)
    {
        if(CanWriteData == false)
            return;

        if(PermissionManager.ProtectCommand(ViewPermissionId, DeleteViewPermissionId) == false)
            return;

        if(Msg.Show("Teilnahme", "Abrechnungselement löschen",
                    $"Soll das Abrechnungselement \"{item.Bezeichnung}\" wirklich gelöscht werden?." +
                    $$"""
                       Diese Änderung kann auf zukünftige Abrechnungen und Auswertungen Auswirkung haben, jedoch nicht auf vergangene.<br/>Etwaig verknüpfte Dokumente werden damit nicht gelöscht.<br/><br/>Fortfahren?
                      """) != MsgResult.Yes)
        {
            return;
        }

        switch(item)
        {
            case AvgsItem avgsItem:
                AvgsItems.Remove(avgsItem);
                // Remove alone changes only the list object; assigning a fresh copy runs the
                // setter and AvgsItemsChanged, which writes the shortened list into the
                // enrolment's properties.
                AvgsItems = AvgsItems.ToList();
                break;

            case BgsItem bgsItem:
                BgsItems.Remove(bgsItem);
                BgsItems = BgsItems.ToList();
                break;

            // Types other than AvgsItem and BgsItem throw only after the user has confirmed.
            default: throw new NotImplementedException();
        }

        return;
    }

    #endregion delete

    #region move

    public RelayCommand<AbrechnungItemBase>? AbrechnungItemMoveCommand { get; set; }

    /// <summary>
    /// Unlike delete, move is offered for every item, cancelled ones included.
    /// </summary>
    private bool AbrechnungItemMoveCommandCanExecute(AbrechnungItemBase item)
    {
        return true;
    }

    /// <summary>
    /// Move is guarded by the view and delete permission ids, the same pair as delete.
    /// </summary>
    private void AbrechnungItemMoveCommandExecuted(AbrechnungItemBase item)
    {
        if(CanWriteData == false)
            return;

        if(PermissionManager.ProtectCommand(ViewPermissionId, DeleteViewPermissionId) == false)
            return;

        if(Msg.Show("Teilnahme", "Abrechnungselement verschieben",
                    $$"""
                      Das Verschieben kann sinnvoll sein, wenn z.B. ein Gutschein fehlerhaft bei dieser Tn gespeichert wurde. Es bedeutet, dass bei der im folgenden Dialog auszuwählenden Teilnahme das Abrechnungselement hinzugefügt und bei der aktuell geöffneten Teilnahme gelöscht wird. Es handelt sich ausschließlich um eine Korrekturfunktion.<br/><br/>Sollten zu diesem Abrechnungselement bereits Leistungen erfasst worden sein, müssen diese auch auf die anderen Teilnahme übertragen werden. Das geschieht <u>nicht</u> automatisch.<br/><br/>Wollen Sie wirklich fortfahren?
                      """) != MsgResult.Yes)
        {
            return;
        }

        // Kept in a field because the select dialog reports back through the MoveSettlementItem
        // callback, which receives only the selection.
        itemToMove = item;
        Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Ziel-Teilnahme auswählen",
                                                                                 MoveSettlementItem, new[] {CurrentTnId});
    }

    /// <summary>
    /// A null or empty selection cancels silently. More than one target, or a target without a
    /// TvID, throws before anything is written.
    /// </summary>
    private void MoveSettlementItem(IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>? selectedTn)
    {
        if(selectedTn is null || selectedTn.Any() == false)
            return;

        if(selectedTn.Count() > 1)
            throw new ArgumentException("Es darf nur eine Teilnahme ausgewählt werden.");

        var targetTn = selectedTn.Single();

        if(targetTn.TvID == null)
            throw new ArgumentNullException(nameof(TeilnehmerPage.TeilnehmerAnschrift.TvID), "Ein Abrechnungselement kann nur auf Teilnahmen übertragen werden.");

        Log.Info($"Verschieben von Abrechnungslement ({itemToMove!.Id} - '{itemToMove.Bezeichnung}') von Tn-Id {CurrentTnId} zur Tn-Id {targetTn.TvID} ({targetTn.Name})");
        // A fresh, tracking context is used so that SaveChanges writes the target row
        // independently of this view model's Tn.
        using var db      = ConnectionManager.NewDataContext();
        var       tn      = db.Teilnahmeverlauf.Single(x => x.ID == targetTn.TvID);
        var       tnProps = tn.EnhancedProps;
        // The target takes this enrolment's settlement mode so the moved item matches it; a target
        // that already holds items under another mode is refused, as those items would be dropped.
        if(tnProps.Abrechnungsmodus != Abrechnungsmodus.GetValueOrDefault() && tnProps.Abrechnungselemente?.Any() == true)
            throw new InvalidOperationException("Die Ziel-Teilnahme hat bereits Abrechnungselemente mit einem anderen Abrechnungsmodus.");
        // If this enrolment has no mode, GetValueOrDefault writes the enum's default value to the
        // target.
        tnProps.Abrechnungsmodus = Abrechnungsmodus.GetValueOrDefault();
        // The existing items, or none, are copied and the moved one is appended: a target holding
        // 2 items ends with an array of 3.
        var list = new List<AbrechnungItemBase>(tnProps.Abrechnungselemente ?? []);
        list.Add(itemToMove);
        tnProps.Abrechnungselemente = list.ToArray();
        PropertyManager.SetPropertyString(tn, tnProps);
        // The target is saved before the item is removed here, so if SaveChanges throws, the item
        // remains in this enrolment.
        db.SaveChanges();

        switch(itemToMove)
        {
            case AvgsItem avgsItem:
                AvgsItems.Remove(avgsItem);
                AvgsItems = AvgsItems.ToList();
                break;

            case BgsItem bgsItem:
                BgsItems.Remove(bgsItem);
                BgsItems = BgsItems.ToList();
                break;

            default: throw new NotImplementedException();
        }

        // Persists this enrolment so the removal is stored as well; Navigating is passed as the
        // save reason.
        SaveData(new SaveEventMessage(this, SaveReasons.Navigating));
    }

    #endregion move

    #region edit

    public RelayCommand<AbrechnungItemBase>? AbrechnungItemActionCommand { get; set; }

    /// <summary>
    /// Shows the entry in the "EditDialog" service with OK and Cancel. Write access and the edit
    /// permission are checked only after OK, and failing either leaves the item and the lists as
    /// they were.
    /// </summary>
    private void StartEditSettlementItemByDialog(SettlementItemViewModel entry, bool isAdd)
    {
        if(entry == null)
            throw new ArgumentNullException(nameof(entry));

        var dlg = GetDialogService("EditDialog");

        if(dlg == null)
            throw new ArgumentNullException(nameof(dlg));

        var dialogResult = dlg.ShowDialog(System.Windows.MessageBoxButton.OKCancel, entry.SettlementTypeName + " " + (isAdd ? "hinzufügen" : "ändern"), entry);

        if(dialogResult != System.Windows.MessageBoxResult.OK)
        {
            return;
        }

        if(CanWriteData == false)
            return;

        if(PermissionManager.ProtectCommand(ViewPermissionId, EditViewPermissionId) == false)
            return;

        // These run only after OK and both checks have passed.
        entry.ApplyBedingungen();
        entry.ApplyLeistungen();
        entry.ApplyDokumente();

        // A new item is appended to the list of its own type, and that list is created if it is
        // still null.
        if(isAdd)
        {
            switch(entry)
            {
                case AvgsItemViewModel avgsEntry:
                    (AvgsItems ??= []).Add(avgsEntry.BaseItem);
                    break;

                case BgsItemViewModel bgsEntry:
                    (BgsItems ??= []).Add(bgsEntry.BaseItem);
                    break;
            }
        }

        // On an edit the list holds the same items, but reassigning a copy still runs the change
        // handler, so the edited item is written into the enrolment's properties.
        switch(entry)
        {
            case AvgsItemViewModel: 
                AvgsItems = AvgsItems.ToList(); // force refresh
                break;
            
            case BgsItemViewModel: 
                BgsItems = BgsItems.ToList();  // force refresh
                break;
        }

        // Flags SettlementItemsPage for reloading through BasePage.
        BasePage.MustReload<SettlementItemsPage>();
    }

    private bool AbrechnungItemActionCommandCanExecute(AbrechnungItemBase item)
    {
        return item is not null;
    }

    private bool AbrechnungItemAddCommandCanExecute(AbrechnungItemBase item)
    {
        return true;
    }

    /// <summary>
    /// The permission check comes before the null check; each item is then wrapped in the view
    /// model matching its type.
    /// </summary>
    private void AbrechnungItemActionCommandExecuted(AbrechnungItemBase item)
    {
        if(PermissionManager.ProtectCommand(ViewPermissionId, EditViewPermissionId) == false)
            return;

        if(item == null)
            throw new ArgumentNullException("Item to edit");

        SettlementItemViewModel entry;
        switch(item)
        {
            case AvgsItem avgsItem: entry = new AvgsItemViewModel(avgsItem); break;
            case BgsItem bgsItem:   entry = new BgsItemViewModel(bgsItem);   break;
            default: throw new ArgumentException("Dieser Abrechnungstyp wird nicht unterstützt.");
        }

        StartEditSettlementItemByDialog(entry, false);
    }
    
    #endregion edit

    #region add

    public RelayCommand<AbrechnungItemBase>? AbrechnungItemAddCommand { get; set; }
    private AbrechnungItemBase? itemToMove;

    /// <summary>
    /// Builds a new, empty item view model for the current mode. A mixed or null mode throws an
    /// ArgumentException.
    /// </summary>
    private void AbrechnungItemAddCommandExecuted(AbrechnungItemBase? item)
    {
        if(CanWriteData == false)
            return;

        if(PermissionManager.ProtectCommand(ViewPermissionId, EditViewPermissionId) == false)
            return;

        SettlementItemViewModel entry = Abrechnungsmodus switch
        {
            TnAbrechnungModus.AVGS => new AvgsItemViewModel(),
            TnAbrechnungModus.BGS => new BgsItemViewModel(),
            _ => throw new ArgumentException("Dieser Abrechnungstyp wird nicht unterstützt.")
        };

        StartEditSettlementItemByDialog(entry, true);
    }

    #endregion add

    #endregion ItemCommands

    #region Data

    public TeilnahmeViewModel Tn
    {
        get => GetValue<TeilnahmeViewModel>();
        set => SetValue(value, TnChanged);
    }

    /// <summary>
    /// Reads through Tn and gives null while Tn or its Eigenschaften is null. The setter stores
    /// null as the enum default and raises change notifications for both lists and the mode.
    /// </summary>
    public TnAbrechnungModus? Abrechnungsmodus
    {
        get => Tn?.Eigenschaften?.Abrechnungsmodus;
        set
        {
            Tn.Eigenschaften.Abrechnungsmodus = value.GetValueOrDefault();
            AbrechnungsmodusChanged();
        }
    }

    private void AbrechnungsmodusChanged()
    {
        RaisePropertiesChanged(nameof(BgsItems), nameof(AvgsItems), nameof(Abrechnungsmodus));
    }

    /// <summary>
    /// True when the list for the current mode holds items: for example, mode AVGS with one
    /// AvgsItem gives true. Every other mode gives false.
    /// </summary>
    public bool CannotChangeAbrechnungsmodus
    {
        get
        {
            return Abrechnungsmodus switch
            {
                TnAbrechnungModus.AVGS       => AvgsItems.Any(),
                TnAbrechnungModus.BGS        => BgsItems.Any(),
                TnAbrechnungModus.Gemischter => false,
                _                            => false
            };
        }
    }

    /// <summary>
    /// Runs when Tn is replaced, so bindings re-read both lists.
    /// </summary>
    private void TnChanged()
    {
        RaisePropertiesChanged(nameof(AvgsItems), nameof(BgsItems));
    }

    #endregion Data

    #region Caching

    protected override bool ChangeTrackingEnabled { get; set; } = true;

    #endregion Caching

    #region Loading

    /// <summary>
    /// NavigationParameter must be a TnPageViewModel, otherwise this throws. The busy state set
    /// here is cleared in LoadDataEnded once the async load calls back.
    /// </summary>
    public override void LoadData(LoadEventMessage? data)
    {
        var navState = NavigationParameter as TnPageViewModel;

        if(navState == null)
            throw new ArgumentException("TnId must be set as NavigationParameter.");

        CurrentTnId = navState!.TnId;
        SetBusy("Teilnahmedaten werden abgerufen...");

        LoadDataAsync(LoadDataEnded);
    }

    /// <summary>
    /// Reads the enrolment without tracking, together with its Auftrag and that Auftrag's Typ. A
    /// deleted enrolment throws EntityDeletedException, and the Auftrag is queried separately only
    /// when AuftragID is set.
    /// </summary>
    private async void LoadDataAsync(Action<TeilnahmeViewModel> callback)
    {
        await using var db = ConnectionManager.NewDataContext();
        var tn = await db.Teilnahmeverlauf
                         .AsNoTracking()
                         .Include(x => x.Auftrag)
                         .ThenInclude(x => x.Typ)
                         .SingleAsync(x => x.ID == CurrentTnId);

        if(tn.TechDaten.Geloescht)
            throw new EntityDeletedException();

        Auftraege? auftrag = null;
        if(tn.AuftragID != null)
            auftrag = await db.Auftraege.AsNoTracking().SingleAsync(x => x.ID == tn.AuftragID);

        // The TeilnahmeViewModel is passed on together with the separately loaded Auftrag, or null
        // when there is none.
        callback?.Invoke(new TeilnahmeViewModel(tn, null, auftrag));
    }

    /// <summary>
    /// The list for the stored mode is set through the named SetValue overload without the change
    /// handler, so loading does not write back into the properties.
    /// </summary>
    private void LoadDataEnded(TeilnahmeViewModel tn)
    {
        Tn = tn;

        switch(Tn.Eigenschaften.Abrechnungsmodus)
        {
            case TnAbrechnungModus.AVGS:
                SetValue(Tn.Eigenschaften.AvgsItems.ToList(), nameof(AvgsItems));
                break;

            case TnAbrechnungModus.BGS:
                SetValue(Tn.Eigenschaften.BgsItems.ToList(), nameof(BgsItems));
                break;

            default:
                // For any other mode both lists are cleared without calling the change handlers,
                // so the stored items stay as they are.
                SetValue<List<AvgsItem>?>(null, nameof(AvgsItems));
                SetValue<List<BgsItem>?>(null, nameof(BgsItems));
                break;
        }
        
        ((ISupportsActionMenu)NavigationViewModel).UpdateActionMenuItems(this);

        // Raised after the lists are filled, because CannotChangeAbrechnungsmodus counts their
        // items.
        RaisePropertiesChanged(nameof(CannotChangeAbrechnungsmodus), nameof(Abrechnungsmodus));
        ClearBusy();
    }

    #endregion Loading

    #region Saving

    #region bgs

    /// <summary>
    /// BgsItemsChanged replaces the enrolment's Abrechnungselemente with an array copy of this
    /// list, or null, and reports CannotChangeAbrechnungsmodus through Tn.
    /// </summary>
    public List<BgsItem>? BgsItems
    {
        get => GetValue<List<BgsItem>?>();
        set => SetValue(value, BgsItemsChanged);
    }

    private void BgsItemsChanged()
    {
        Tn.Eigenschaften.Abrechnungselemente = BgsItems?.ToArray();
        Tn.Changed(nameof(CannotChangeAbrechnungsmodus));
    }

    #endregion bgs
    #region avgs

    /// <summary>
    /// Writes to the same Abrechnungselemente as BgsItems, so whichever list was assigned last
    /// decides what is stored.
    /// </summary>
    public List<AvgsItem>? AvgsItems
    {
        get => GetValue<List<AvgsItem>?>();
        set => SetValue(value, AvgsItemsChanged);
    }

    private void AvgsItemsChanged()
    {
        Tn.Eigenschaften.Abrechnungselemente = AvgsItems?.ToArray();
        Tn.Changed(nameof(CannotChangeAbrechnungsmodus));
    }

    #endregion avgs
    public override bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }

    public override bool SaveDataRequested(SaveEventMessage data) => true;

    /// <summary>
    /// Persistence goes through Tn.UpdateItem, whose result becomes this method's return value; the
    /// lists reach storage only through the Abrechnungselemente they have written.
    /// </summary>
    public override bool SaveData(SaveEventMessage data)
    {
        return Tn.UpdateItem();
    }

    #endregion Saving

    #region ActionMenu

    /// <summary>
    /// Empty, so this page adds no entries to the action menu.
    /// </summary>
    public ActionItemBase[] ActionMenuItems { get; } = [];

    #endregion ActionMenu

    #region ContextMenu

    public ActionItemBase[]? ContextMenuItems => null;

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion ContextMenu

    #region Permissions

    /// <summary>
    /// ProtectCommand is always called with the view id paired with either the edit or the delete
    /// id.
    /// </summary>
    public const string ViewPermissionId   = "58D71480-5EFA-47BD-989D-570B70EE1F5D";
    public const string EditViewPermissionId   = "73B4F8A8-83DF-49E7-B91A-86C2DBBF482F";
    public const string DeleteViewPermissionId = "80CAE21A-07B9-4200-9879-AB66E8889598";

    #endregion Permissions
}
