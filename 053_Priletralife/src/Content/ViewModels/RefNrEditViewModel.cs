/*
 * Manages the editable list of reference numbers for one owner (a person, company, order or
 * address) inside a RefNrEdit control. It copies the owner settings from that control, shares its
 * Referenznummern collection and writes the IDs of removed items back into the control's
 * DeletedIDs. All user commands go through CheckPermissionIfAvail. Adding and deleting rebuild the
 * list of kinds still unused, which drives the add popup menu. Auto-generation derives a debtor or
 * creditor number from the first letter of the owner's name and the current fiscal year's account
 * length, and lock toggling checks existing bookings before it unlocks a protected value.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Linq.Expressions;
using System.Security;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm.Native;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.SdKontakt.ViewModels.Items;
using Priletra.life.Content.Stammdaten;
using Priletra.life.Content.Stammdaten.ViewModels.Items;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.Content.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers.Cases;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Types.Enums;

namespace Priletra.life.Content.ViewModels;

public class RefNrEditViewModel : ViewModelBase
{
    /// <summary>
    /// The owning control, used to read the initial numbers and to collect the IDs of deleted
    /// items.
    /// </summary>
    private readonly RefNrEdit Parent;
    public RefNrEdit.ContentTypes ContentType;
    public RefNrEdit.CheckPermissionDelegate CheckPermission;
    /// <summary>
    /// Holds the owner whose numbers are edited; CalcCustomerNoAsync casts it to a different type
    /// depending on ContentType.
    /// </summary>
    public object ForeignKey;
    public RefNumOwnerType OwnerType;
    /// <summary>
    /// Raised before a locked, protected value is unlocked; a handler can cancel and give a reason.
    /// </summary>
    private Action<object, RefNrEdit.BeforeEditStartedEventArgs> InvokeBeforeEditStarted;

    /// <summary>
    /// The row after which a new item is inserted; it is set by OnAddRefNummerPopup and stays null
    /// until then, so new items are appended.
    /// </summary>
    private ReferenznummerViewModel SelectedItem;

    /// <summary>
    /// Referenznummern is assigned last because its change callback rebuilds the popup menu from
    /// AddNewItemCommand and may add initial numbers through the permission check, so the commands
    /// and settings must already exist.
    /// </summary>
    public RefNrEditViewModel(Action<object, RefNrEdit.BeforeEditStartedEventArgs> invokeBeforeEditStarted, RefNrEdit parent)
    {
        Parent = parent;
        InvokeBeforeEditStarted = invokeBeforeEditStarted;
        ForeignKey = parent.ForeignKey;
        OwnerType = parent.OwnerType;
        CheckPermission = parent.CheckPermission;
        ContentType = parent.ContentType;
        AllowAddOrDelete = true;
        IsDelCommandEnabled = true;
        AddNewItemCommand =
            new RelayCommand<ReferenznummerArtViewModel>(AddNewItemExecuted);
        DeleteCommand = new RelayCommand<ReferenznummerViewModel>(DeleteExecuted);
        AddNoteCommand =
            new RelayCommand<ReferenznummerViewModel>(AddNoteExecuted, AddNoteCanExecute);
        AutoGenerateNumCommand =
            new RelayCommand<ReferenznummerViewModel>(AutoGenerateNumExecuted, AutoGenerateNumCanExecute);
        ToggleFieldLockStateCommand =
            new RelayCommand<ReferenznummerViewModel>(ToggleFieldLockStateExecuted, ToggleFieldLockStateCanExecute);
        Referenznummern = parent.Referenznummern;
    }

    public ObservableCollection<ReferenznummerViewModel> Referenznummern
    {
        get => GetValue<ObservableCollection<ReferenznummerViewModel>>();
        set => SetValue(value, OnReferenznummernChanged);
    }

    public bool AllowAddOrDelete
    {
        get => GetValue<bool>();
        set => SetValue(value, OnAllowAddOrDeleteChanged);
    }

    /// <summary>
    /// Both enabled flags fold AllowAddOrDelete into their getters, so bindings must be told to
    /// reread them when it changes.
    /// </summary>
    private void OnAllowAddOrDeleteChanged()
    {
        RaisePropertiesChanged(new[] { nameof(IsAddCommandEnabled), nameof(IsDelCommandEnabled) });
    }

    public bool IsAddCommandEnabled
    {
        get => AllowAddOrDelete && GetValue<bool>();
        set => SetValue(value);
    }

    public bool IsDelCommandEnabled
    {
        get => AllowAddOrDelete && GetValue<bool>();
        set => SetValue(value);
    }

    public PopupMenu AddItemPopupMenu
    {
        get => GetValue<PopupMenu>();
        set => SetValue(value);
    }

    public ObservableCollection<ReferenznummerArtViewModel> UnusedReferenzNrArten
    {
        get => GetValue<ObservableCollection<ReferenznummerArtViewModel>>();
        set => SetValue(value);
    }

    public ObservableCollection<BarButtonItem> UnusedReferenzNrArtenBarItems
    {
        get => GetValue<ObservableCollection<BarButtonItem>>();
        set => SetValue(value);
    }

    public RelayCommand<ReferenznummerArtViewModel> AddNewItemCommand
    {
        get => GetValue<RelayCommand<ReferenznummerArtViewModel>>();
        set => SetValue(value);
    }

    public RelayCommand<ReferenznummerViewModel> AddNoteCommand
    {
        get => GetValue<RelayCommand<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public RelayCommand<ReferenznummerViewModel> AutoGenerateNumCommand
    {
        get => GetValue<RelayCommand<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public RelayCommand<ReferenznummerViewModel> DeleteCommand
    {
        get => GetValue<RelayCommand<ReferenznummerViewModel>>();
        set => SetValue(value);
    }

    public RelayCommand<ReferenznummerViewModel> ToggleFieldLockStateCommand
    {
        get => GetValue<RelayCommand<ReferenznummerViewModel>>();
        set => SetValue(value);
    }


    private void AddNewItemExecuted(ReferenznummerArtViewModel art)
    {
        CheckPermissionIfAvail(() => { AddNewItemExecutedCore(art); });
    }

    /// <summary>
    /// With no kind given, the first unused kind is used. When SelectedItem is not in the
    /// collection, IndexOf returns -1, so the new item goes in at index 0.
    /// </summary>
    private void AddNewItemExecutedCore(ReferenznummerArtViewModel art)
    {
        if (art == null) art = UnusedReferenzNrArten.First();
        var item = new ReferenznummerViewModel(art, OwnerType) { IsLocked = false, IsValueFocusedTrigger = true };
        if (SelectedItem == null)
            Referenznummern.Add(item);
        else
        {
            var index = Referenznummern.IndexOf(SelectedItem) + 1;
            Referenznummern.Insert(index, item);
        }

        // Rebuilds the unused kinds so the kind just added drops out of the menu.
        EvaluateUnusedReferenzNrArten();
    }

    private void DeleteExecuted(ReferenznummerViewModel item)
    {
        CheckPermissionIfAvail(() => { DeleteExecutedCore(item); });
    }

    private void DeleteExecutedCore(ReferenznummerViewModel item)
    {
        var result = Msg.Show("Referenznummern", "Referenznummer löschen",
            "Möchten Sie diese Referenznummer (" + item.Kind.Name + ") wirklich löschen?");
        if (result != MsgResult.Yes) return;
        // Only items with a non-zero ID are recorded in the parent's deletion list; items with ID
        // 0 are just removed from the collection.
        if (item.ID != 0)
        {
            Parent.DeletedIDs ??= [];

            Parent.DeletedIDs.Add(item.ID);
        }

        Referenznummern.Remove(item);
        EvaluateUnusedReferenzNrArten();
    }


    /// <summary>
    /// The note command is available only while the note field is still hidden.
    /// </summary>
    private bool AddNoteCanExecute(ReferenznummerViewModel item)
    {
        return item != null && item.NoteVisibility != Visibility.Visible;
    }

    private void AddNoteExecuted(ReferenznummerViewModel item)
    {
        CheckPermissionIfAvail(() => { AddNoteExecutedCore(item); });
    }

    private void AddNoteExecutedCore(ReferenznummerViewModel item)
    {
        item.NoteVisibility = Visibility.Visible;
        item.IsNotesFocused = true;
    }

    /// <summary>
    /// Offered only for creditor or debtor numbers, and only when the client's settings turn on
    /// auto-generation for that kind.
    /// </summary>
    private bool AutoGenerateNumCanExecute(ReferenznummerViewModel item)
    {
        return item is { Kind: not null } && ((item.Kind.Kind == RefNrArten.RefNrn_da_Kreditorennummer &&
                                               App.ClientDbSettings.CashAutoGenerateKred) ||
                                              (item.Kind.Kind == RefNrArten.RefNrn_da_Debitorennummer &&
                                               App.ClientDbSettings.CashAutoGenerateDeb));
    }

    private void AutoGenerateNumExecuted(ReferenznummerViewModel item)
    {
        CheckPermissionIfAvail(() => { AutoGenerateNumExecutedCore(item); });
    }

    /// <summary>
    /// No number is written when CalcCustomerNoAsync returns null, which happens for an unsupported
    /// content type, an empty name or no current fiscal year.
    /// </summary>
    private async void AutoGenerateNumExecutedCore(ReferenznummerViewModel item)
    {
        var nr = await CalcCustomerNoAsync(item.Kind.Kind);
        if (nr.HasValue) item.IntegerValue = nr.Value;
    }


    private bool ToggleFieldLockStateCanExecute(ReferenznummerViewModel item)
    {
        return item is { Kind: not null } && item.Kind.IsProtected;
    }

    private void ToggleFieldLockStateExecuted(ReferenznummerViewModel item)
    {
        CheckPermissionIfAvail(() => { ToggleFieldLockStateExecutedCore(item); });
    }

    private async void ToggleFieldLockStateExecutedCore(ReferenznummerViewModel item)
    {
        // For a debtor number, or a creditor number with a value, the client's non-deleted
        // bookings are searched for that value as account or contra account. If any match, the
        // user must confirm with OK; Cancel stops the toggle.
        if (item.Kind.Kind == RefNrArten.RefNrn_da_Debitorennummer ||
            (item.Kind.Kind == RefNrArten.RefNrn_da_Kreditorennummer && item.IntegerValue.HasValue))
        {
            await using var db = ConnectionManager.NewDataContext(nameof(ToggleFieldLockStateExecutedCore));
            if (
                await db.Buchungen.AnyAsync(x =>
                    x.Buchungsstapel.Wirtschaftsjahr.MandantID == IdentityManager.ClientId && !x.TechDaten.Geloescht &&
                    (x.Konto == item.IntegerValue || x.Gegenkonto == item.IntegerValue)))
            {
                var fromTo = item.Kind.Kind == RefNrArten.RefNrn_da_Debitorennummer ? "Debitor" : "Kreditor";
                var result = Msg.Show("Referenznummern", "Konto bereits gebucht",
                    $"Das Konto {item.IntegerValue} dieses {fromTo}s ist bereits gebucht. Daher kann die {fromTo}nummer nicht geändert werden. Der Wert wird zurückgesetzt.",
                    MsgButtons.OKCancel, MsgIcons.Stop, MsgResult.Cancel);
                if (result == MsgResult.Cancel) return;
            }
        }

        // A locked, protected value is unlocked only if no BeforeEditStarted handler cancels;
        // otherwise the handler's reason is shown. Any other protected item is locked again.
        if (item.IsLocked && item.Kind.IsProtected)
        {
            var arg = new RefNrEdit.BeforeEditStartedEventArgs(item, RefNrEdit.Editmodes.Edit);
#pragma warning disable CA1806
            InvokeBeforeEditStarted?.Invoke(this, arg);
#pragma warning restore CA1806
            if (arg.Cancel)
                Msg.Show("Referenznummern", "Bearbeitung nicht möglich", arg.CancelReason, MsgButtons.OK, MsgIcons.OK,
                    MsgResult.OK);
            else
            {
                item.IsLocked = false;
                item.IsValueFocusedTrigger = true;
            }
        }
        else
        {
            if (item.Kind.IsProtected) item.IsLocked = true;
        }
    }


    /// <summary>
    /// Takes the first character of the owner's display name (the company name falls back to the
    /// person's name) and looks up the highest number of this kind on non-deleted owners of the
    /// same type. It then reads the client's fiscal year covering today for its account length.
    /// </summary>
    private async Task<int?> CalcCustomerNoAsync(RefNrArten Type)
    {
        string value;
        Expression<Func<Referenznummern, bool>> isAssignedToKontakt;
        switch (ContentType)
        {
            case RefNrEdit.ContentTypes.Firma:
                value = ((KontaktViewModel)ForeignKey).Firmenname.ToString();
                if (string.IsNullOrEmpty(value)) value = ((KontaktViewModel)ForeignKey).Name.ToString(NameType.NameFormat.VornameNachname);

                isAssignedToKontakt = x => x.FirmaID.HasValue && !x.Firma.TechDaten.Geloescht;
                break;
            case RefNrEdit.ContentTypes.Person:
                NameType nameType = null;
                if (ForeignKey is PersonenBaseViewModel personBase)
                    nameType = personBase.Name.OriginalItem;
                else if (ForeignKey is IPersonData personData) nameType = personData.Name.OriginalItem;

                value = nameType.ToString(NameType.NameFormat.VornameNachname);

                isAssignedToKontakt = x => x.PersonID.HasValue && !x.Person.TechDaten.Geloescht;
                break;
            case RefNrEdit.ContentTypes.Auftrag:
                value = ((Auftraege)ForeignKey).Anzeigename;

                isAssignedToKontakt = x => x.AuftragID.HasValue && !x.Auftrag.TechDaten.Geloescht;
                break;
            default:
                return null;
        }

        // An empty name gives no starting letter, so no number is proposed.
        if (string.IsNullOrEmpty(value)) return null;
        var StartCharNo = CharToNumber(value.First());

        await using var db = ConnectionManager.NewDataContext(nameof(CalcCustomerNoAsync));
        // Finds the highest existing number of this kind that starts with the letter's code.
        // Ordering is on the number; values that are not numbers are skipped.
        var LastCustomerNo = (await db.Referenznummern
            .Where(x => x.Art.EnumID == (int)Type && x.Wert != null && !x.TechDaten.Geloescht && x.Wert.StartsWith(StartCharNo.ToString())).Where(isAssignedToKontakt)
            .ToListAsync()).Where(x => int.TryParse(x.Wert, out _)).OrderByDescending(x => int.Parse(x.Wert)).FirstOrDefault();

        // Only the fiscal year whose period contains the current time is taken; without one, no
        // number is proposed.
        var ClientInfo = await db.Wirtschaftsjahre.AsNoTracking().SingleOrDefaultAsync(x =>
            x.Zeitraum.Von.Value <= DateTime.Now && x.Zeitraum.Bis.Value >= DateTime.Now &&
            x.MandantID == IdentityManager.ClientId && !x.TechDaten.Geloescht);

        if (ClientInfo == null) return null;
        return EvaluateCustomerNo(LastCustomerNo, StartCharNo, ClientInfo.LängeSachkonten);
    }

    /// <summary>
    /// Example with start code 23 and length 5: with no existing number the result is 23 × 10^4 =
    /// 230000; with a highest existing value of "230017" it is 230018. A length below 1 uses 10^0,
    /// so the start code itself is returned.
    /// </summary>
    private int EvaluateCustomerNo(Referenznummern LastCustomerNo, int StartCharNo, int length)
    {
        int NewCharNo;
        if (LastCustomerNo == null)
        {
            //erste UID
            NewCharNo = StartCharNo * (int)Math.Pow(10, length < 1 ? 0 : length - 1);
        }
        else
        {
            NewCharNo = int.Parse(LastCustomerNo.Wert) + 1;
        }

        return NewCharNo;
    }
    /// <summary>
    /// Maps letters to two-digit codes starting at 11: 'a' or 'A' gives 65 − 65 + 11 = 11, and 'M'
    /// gives 77 − 65 + 11 = 23.
    /// </summary>
    private int CharToNumber(char TargetChar)
    {
        return (char.ToUpper(TargetChar) - 65) + 11;
    }


    public void EvaluateUnusedReferenzNrArten()
    {
        // Kinds are filtered by the flag that matches ContentType; any other content type keeps
        // every kind.
        var availableReferenzNrArten = Listings.ReferenzNrArten.Where(x =>
        {
            return ContentType switch
            {
                RefNrEdit.ContentTypes.Person => x.IstPerson,
                RefNrEdit.ContentTypes.Firma => x.IstFirma,
                RefNrEdit.ContentTypes.Auftrag => x.IstAuftrag,
                RefNrEdit.ContentTypes.Address => x.IstAdresse,
                _ => true
            };
        });

        // A kind counts as used when any item already has a kind with the same ID.
        UnusedReferenzNrArten = new ObservableCollection<ReferenznummerArtViewModel>(availableReferenzNrArten.Select(x =>
            {
                return new ReferenznummerArtViewModel(x);
            })
            .Where(x => !Referenznummern.Any(r => r.Kind != null && r.Kind.ID == x.ID))
            .ToArray());

        // Each menu entry passes its kind to AddNewItemCommand, so choosing it adds an item of
        // exactly that kind.
        UnusedReferenzNrArtenBarItems = new ObservableCollection<BarButtonItem>(
            UnusedReferenzNrArten.Select(x => new BarButtonItem
            {
                Content = x.Name,
                Command = AddNewItemCommand,
                CommandParameter = x
            }).ToArray()
        );
        // Adding is disabled once every allowed kind is in use.
        IsAddCommandEnabled = UnusedReferenzNrArten.Any();
        // A new popup menu is built on every call, so it always reflects the current unused kinds.
        var menu = new PopupMenu();
        foreach (var item in UnusedReferenzNrArtenBarItems) menu.Items.Add(item);
        AddItemPopupMenu = menu;
    }

    /// <summary>
    /// When a permission delegate is set, it receives the action and decides whether to run it;
    /// without one the action runs at once.
    /// </summary>
    private void CheckPermissionIfAvail(Action onSuccess)
    {
        if (CheckPermission != null) CheckPermission(onSuccess);
        else onSuccess();
    }

    /// <summary>
    /// Adds one item for each requested kind not yet present. Each add refreshes
    /// UnusedReferenzNrArten, so a later lookup sees only the kinds still free.
    /// </summary>
    private void InitializeNumbers()
    {
        if (Parent.InitializeWithNumbers == null || !Parent.InitializeWithNumbers.Any()) return;

        foreach (var number in Parent.InitializeWithNumbers)
        {
            if (Referenznummern.Any(r => r.Kind.Kind == number)) continue;
            var item = UnusedReferenzNrArten.First(r => r.Kind == number);
            AddNewItemExecuted(item);
        }
    }

    //here we handle tapping on sub item
    public void OnAddRefNummerPopup(object sender, EventArgs e)
    {
        // Stores the row whose sub menu was opened, so the next added item is inserted right after
        // it.
        SelectedItem = (ReferenznummerViewModel)((BarSubItem)sender).CommandParameter;
    }

    private void OnReferenznummernChanged(ObservableCollection<ReferenznummerViewModel> oldValue)
    {
        EvaluateUnusedReferenzNrArten();
        //prevent initialization if collection replaced (i.e. data reloaded)
        if (oldValue == null) InitializeNumbers();
    }

    /// <summary>
    /// Pushes the editor's text into the item first so IsValid reflects it. On a valid value, focus
    /// moves to the next row's value, and past the last row keyboard focus is cleared.
    /// </summary>
    public void OnValueEnterKeyExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var bt = (BaseEdit)sender;
        var item = (ReferenznummerViewModel)e.Parameter;
        bt.GetBindingExpression(BaseEdit.EditValueProperty)?.UpdateSource();
        if (!item.IsValid) return;

        // All triggers are reset first, so only one row holds the focus trigger.
        Referenznummern.ForEach(x => x.IsValueFocusedTrigger = false);
        var index = Referenznummern.IndexOf(item);

        if (index + 1 >= Referenznummern.Count)
        {
            Keyboard.ClearFocus();
            return;
        }

        Referenznummern.ElementAt(index + 1).IsValueFocusedTrigger = true;
    }

    /// <summary>
    /// Turns off the base class's change tracking for this view model.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}
