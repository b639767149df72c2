/*
 * Backs the page for viewing and editing one contract version, identified by contract number and
 * version, whose sub-pages get this view model or lambdas reading its Vertrag. StartLoadData fills
 * Vertrag and PriletraBedingungen, and until it finishes most members that dereference Vertrag
 * cannot run. Action commands switch between LockedMode and EditMode, add or delete conditions
 * only while unlocked, and SaveData writes every condition and the contract header back in one
 * SaveChanges inside a retry loop. Unlocking offers either an in-place correction or a new version
 * copied from the current one. The printing members build a navigation tree, a variable dictionary
 * and a print model from the loaded contract plus extra database reads.
 */
#nullable enable
using DevExpress.Mvvm.Native;
using System.Collections.ObjectModel;
using System.Windows.Input;
using evrilix.Reporting;
using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;
using Priletra.life.Content.Faktura;
using Priletra.life.Content.Finanzen.Faktura.Models;
using Priletra.life.Content.Seltania.Verträge.Models;
using Priletra.life.Content.Seltania.Verträge.Views;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Managers.Attributes;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Produkte;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.Managers.Responsibilities;
using Raldero.Components;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure;
using Raldero.Infrastructure.Messages;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Security;
using Raldero.Components.ActionMenu;
using Priletra.life.Identity;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using VertragEntity = Priletra.life.data.EntityClasses.Verträge;

namespace Priletra.life.Content.Seltania.Verträge.ViewModels;

public partial class VertragBearbeitenPageViewModel : PermissionHamburgerMenuViewModelBase, ISupportsActionMenu, ISupportsProductSelection, ISupportPrinting
{
    public const string ViewPermissionId = "BED6C64D-1E98-4E07-926C-D015ECFD950E";

    /// <summary>
    /// Contract conditions removed from Vertrag.Bedingungen since the last save, already marked
    /// deleted, kept so SaveData can write that mark onto their stored rows; SaveData empties the
    /// list as it goes.
    /// </summary>
    private List<VertragsBedingungViewModel> DeletedVertragsbedingungen = [];
    /// <summary>
    /// Same role as DeletedVertragsbedingungen, for Priletra conditions removed by
    /// DeletePriletraCondition.
    /// </summary>
    private List<PriletraVertragsBedingungViewModel> DeletedPriletraBedingungen = [];

    /// <summary>
    /// Print document and data type handed out through the printing interface; the setters let the
    /// caller override these defaults.
    /// </summary>
    public PrintDocument PrintDocument { get; set; } = PrintDocument.VSVertrag;
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;


    /// <summary>
    /// The menu items only capture lambdas and this instance, so they can be built while Vertrag is
    /// still null; the contract data itself is loaded later by StartLoadData.
    /// </summary>
    public VertragBearbeitenPageViewModel()
    {
        // ActionCommand is get-only, so it can only be assigned here.
        ActionCommand = new RelayCommand<object>(ActionCommandExecuted);

        ObservableCollection<IHamburgerMenuItem> menuItems = [];
        // InitializeMenuItems returns a plain list; the items are copied into an
        // ObservableCollection before being handed to HamburgerMenuItems.
        foreach (IHamburgerMenuItem item in InitializeMenuItems())
        {
            menuItems.Add(item);
        }

        HamburgerMenuItems = menuItems;

        // Hands null to the base class's selection evaluation once all menu items exist.
        EvaluateSelectedMenuItem(null);
    }

    /// <summary>
    /// Chains to the parameterless constructor first, so the menu exists before number, version and
    /// title are set.
    /// </summary>
    public VertragBearbeitenPageViewModel(int vertragsNr, int version, string title)
        : this()
    {
        VertragsNummer = vertragsNr;
        Version = version;
        Title = title;
        Mode = VertragPageModes.LockedMode;
        // Set directly as well, so the page starts locked without depending on the Mode setter's
        // change callback.
        IsLocked = true;
    }

    #region "Properties"

    /// <summary>
    /// Ruft den aktuellen Arbeitsmodus der Seite ab oder legt ihn fest.
    /// </summary>
    public VertragPageModes Mode
    {
        // The setter's callback keeps IsLocked in step: true for LockedMode, false for every other
        // mode, so ExecuteIfEditingIsEnabled follows Mode.
        get => GetValue<VertragPageModes>();
        set => SetValue(value, () => IsLocked = Mode == VertragPageModes.LockedMode);
    }

    /// <summary>
    /// Ruft ab oder legt fest, ob die Bearbeitung der Seite gesperrt ist.
    /// </summary>
    public bool IsLocked
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ruft ab oder legt fest, ob der erweiterte Bearbeitungsmodus aktiv ist.
    /// </summary>
    public bool IsExtendedMode
    {
        // Flipped by the SWITCH-EXTENDEDMODE action.
        get => GetValue<bool>();
        set => SetValue(value);
    }

    /// <summary>
    /// Ruft ab oder legt fest, ob auch veraltete Priletra-Vertragsbedingungen angezeigt werden sollen.
    /// </summary>
    public bool ShowObsoletePriletraConditions
    {
        get => GetValue<bool>();
        // Each change re-points PriletraBedingungen through UpdateConditionsView.
        set => SetValue(value, UpdateConditionsView);
    }


    public string Title
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int VertragsNummer
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public int Version
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public VertragViewModel Vertrag
    {
        get => GetValue<VertragViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// Row used by the EDIT-SUBCONTRACT action to open another instance of this page; it must be
    /// set before that action runs.
    /// </summary>
    public VertragListEntryViewModel SelectedUntervertrag
    {
        get => GetValue<VertragListEntryViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// After UpdateConditionsView this is the same collection object as
    /// Vertrag.PriletraBedingungen, so adding here also adds to the contract's collection; before
    /// loading it is null.
    /// </summary>
    public ObservableCollection<PriletraVertragsBedingungViewModel> PriletraBedingungen
    {
        get => GetValue<ObservableCollection<PriletraVertragsBedingungViewModel>>();
        set => SetValue(value);
    }

    public bool IsEditMode => Mode == VertragPageModes.EditMode;

    /// <summary>
    /// For example, Version 3 gives "Version 3".
    /// </summary>
    public string DirectoryName => $"Version {Version}";
    #endregion

    /// <summary>
    /// Vertragsdaten, Priletra conditions, contract conditions, documents and databases get this
    /// instance as their parameter and share its state. Merkmale and Zuständigkeiten get lambdas
    /// that read Vertrag each time they are evaluated, so they see the loaded contract. The
    /// Priletra-conditions and Datenbanken items are visible only when one of the two
    /// IdentityManager database flags is true.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems() => new List<IHamburgerMenuItem>
    {
        new NavigationItem("Vertragsdaten")
        {
            NavigationTarget = typeof(VertragsDatenView),
            NavigationTargetParameter = this,
            Glyph = "invoice"
        },
        new NavigationItem("Merkmale")
        {
            Glyph = "define-properties",
            NavigationTarget = typeof(AttributesView),
            NavigationTargetParameter = new AttributesViewParameter(
                    () => Vertrag.VertragsNummer, 
                    () => Vertrag.Version,
                    typeof(VertragEntity),
                    isTvReadOnly: true),
            ToolTipText = "Weitere Merkmale zu diesem Vertrag."
        },
        new NavigationItem("Priletra.life Vertragsbedingungen")
        {
            Visibility = (IdentityManager.IsSeltaniaCrmDB || IdentityManager.IsSeltaniaDevDB).ToVisibility(),
            NavigationTarget = typeof(PriletraVertragsBedingungenView),
            NavigationTargetParameter = this,
            Glyph = "QlLogo14Icon"
        },
        new NavigationItem("Vertragsbedingungen")
        {
            NavigationTarget = typeof(VertragsBedingungenView),
            NavigationTargetParameter = this,
            Glyph = "notepad-write"
        },
        new NavigationItem("Zuständigkeiten")
        {
            NavigationTarget = typeof(ResponsibilitiesView),
            NavigationTargetParameter = new ResponsibilitiesViewParameter(() => Vertrag.VertragsNummer, () => Vertrag.Version, typeof(VertragEntity), this),
            Glyph = "people-employees-company",
            ToolTipText = "Zuständigkeiten des Vertrags",
            IsAutoGlyph = false
        },
        new NavigationItem("Dokumente")
        {
            NavigationTarget = typeof(VertragsdokumenteView),
            NavigationTargetParameter = this,
            Glyph = "library-db"
        },
        new NavigationItem("Datenbanken")
        {
            Glyph = "Database",
            Visibility = (IdentityManager.IsSeltaniaCrmDB || IdentityManager.IsSeltaniaDevDB).ToVisibility(),
            NavigationTarget = typeof(VertragsDatenbankenView),
            NavigationTargetParameter = this
        }
    };

    /// <summary>
    /// No bottom bar entries for this page.
    /// </summary>
    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems() => new List<IHamburgerMenuBottomBarItem>();

    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.None;

    public override string ObjectPrefix => "VertragBearbeitenPage";

    /// <summary>
    /// Permissions come from the contract permission set of PermissionManager.
    /// </summary>
    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetContractPermissions();
    }

    /// <summary>
    /// Rebuilt on every read from the current Mode: LockedMode gives "Vertrag ändern" with
    /// SWITCH-MODE, any other mode gives "Bearbeitung abschließen" with EDIT-DONE. Hosts therefore
    /// have to re-read it after Mode changes, which is what UpdateActionMenuItems asks them to do.
    /// </summary>
    public ActionItemBase[] ActionMenuItems
    {
        get
        {
            return
            [
                new ActionItem
                {
                    Caption = Mode == VertragPageModes.LockedMode ? "Vertrag ändern" : "Bearbeitung abschließen",
                    Command = ActionCommand,
                    CommandParameter = Mode == VertragPageModes.LockedMode ? "SWITCH-MODE" : "EDIT-DONE"
                }
            ];
        }
    }

    public ActionItemBase[] ContextMenuItems => [];

    /// <summary>
    /// Callback supplied by the host to refresh the action menu; it is invoked with ?. so an
    /// unassigned value does no harm.
    /// </summary>
    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; } = null!;

    public ICommand ActionCommand { get; }

    /// <summary>
    /// Dispatches on the parameter: fixed strings select commands, and a condition view model
    /// passed as the parameter itself means "delete this condition". Every add and delete goes
    /// through ExecuteIfEditingIsEnabled, so nothing changes while IsLocked is true. Unknown
    /// parameters fall through without effect.
    /// </summary>
    private void ActionCommandExecuted(
        object parameter)
    {
        switch (parameter)
        {
            case "EDIT-DONE":
                LockContractAsync();
                break;
            case "EDIT-SUBCONTRACT":
                // Passes number, version and VertragsNrV in the order of the (int, int, string)
                // constructor, plus a separate page title; SelectedUntervertrag must not be null
                // here.
                MainWindow.PageManager.OpenPage(typeof(VertragBearbeitenPage), [SelectedUntervertrag.VertragsNr, SelectedUntervertrag.VertragVersion, SelectedUntervertrag.VertragsNrV], "Vertrag " + SelectedUntervertrag.VertragsNrV + " bearbeiten");
                break;
            case "SWITCH-EXTENDEDMODE":
                IsExtendedMode = !IsExtendedMode;
                break;
            case "SWITCH-MODE":
                // The dialog may move Mode to EditMode, so the menu is refreshed afterwards to
                // flip the caption and parameter.
                UnlockCommandExecuted();
                UpdateActionMenuItems?.Invoke(this);
                break;
            case "ADD-PRILETRA-CONDITION":
                ExecuteIfEditingIsEnabled(AddPriletraCondition);
                break;
            case PriletraVertragsBedingungViewModel item:
                ExecuteIfEditingIsEnabled(() => DeletePriletraCondition(item));
                break;
            case "ADD-CONTRACT-CONDITION":
                ExecuteIfEditingIsEnabled(AddContractCondition);
                break;
            case VertragsBedingungViewModel item:
                ExecuteIfEditingIsEnabled(() => DeleteContractCondition(item));
                break;
        }
    }

    /// <summary>
    /// Saves before locking because SaveData returns at once in LockedMode; switching Mode first
    /// would skip writing the pending edits. The menu is refreshed last so it shows the locked
    /// caption.
    /// </summary>
    private async void LockContractAsync()
    {
        await SaveData();
        Mode = VertragPageModes.LockedMode;
        UpdateActionMenuItems?.Invoke(this);
    }

    /// <summary>
    /// Offers three choices: the first button creates a new version through VersionChange, the
    /// second unlocks this version in place and logs that, and cancel or any other result changes
    /// nothing. The new version branch leaves this page on the current version in LockedMode.
    /// </summary>
    private void UnlockCommandExecuted()
    {
        switch (
            Msg.Show(
                "Vertrag", 
                "Vertrag entsperren", 
                "Bei einem Änderungsvertrag wird eine neue Version des Vertrags angelegt und muss somit dem Kunden vorgelegt werden.<br/><br/>Bei einer Korrektur wird der Vertrag bearbeitbar gemacht.<br/><br/>Wie wollen Sie fortfahren?",
                new MsgCustomButtons()
                {
                    Button1Content = "Änderungsvertrag",
                    Button2Content = "Korrektur",
                    Button3Content = "Abbrechen",
                    MsgButtons = MsgButtons.YesNoCancel,
                },
                MsgIcons.Information,
                MsgResult.No))
        {
            case MsgResult.Button1Result:
                VersionChange();
                break;
            case MsgResult.Button2Result:
                // Setting Mode also clears IsLocked through the Mode setter, which enables the add
                // and delete actions.
                Mode = VertragPageModes.EditMode;
                AddLogEntry("Vertrag wurde zur Korrektur freigeschaltet");
                break;
        }
    }

    private void AddContractCondition()
    {
        // The condition gets a validity period built from the current time and is tied to this
        // contract number and version; its ID is not set, so SaveData inserts it as new.
        VerträgeBedingungen item = new()
        {
            Gültigkeitszeitraum = new(DateTime.Now),
            VertragsNr = VertragsNummer,
            VertragVersion = Version
        };

        Vertrag.Bedingungen.Add(new(item));
    }

    /// <summary>
    /// Deletes only when the dialog returns Button1Result, the first button of the Yes/No pair. The
    /// item is marked deleted, taken out of the visible collection and remembered, so SaveData can
    /// write the deletion to its row; an item that was never saved simply disappears at the next
    /// save.
    /// </summary>
    private void DeleteContractCondition(VertragsBedingungViewModel item)
    {
        if (Msg.Show(nameof(Vertrag), "Bedingung löschen", "Wollen Sie die gewählte Bedingung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Button1Result)
        {
            item.TechDaten.DeletedNow();
            Vertrag.Bedingungen.Remove(item);
            DeletedVertragsbedingungen.Add(item);
        }
    }

    /// <summary>
    /// Adds to PriletraBedingungen, which after loading is Vertrag.PriletraBedingungen itself, so
    /// the new condition is saved and copied like the loaded ones.
    /// </summary>
    private void AddPriletraCondition()
    {
        var item = new PriletraVerträgeBedingungen
        {
            Gültigkeitszeitraum = new(DateTime.Now),
            VertragVersion = Version,
            VertragsNr = VertragsNummer
        };

        PriletraBedingungen.Add(new(this, item));
    }

    /// <summary>
    /// Same confirmation and bookkeeping as DeleteContractCondition, using the Priletra deletion
    /// list.
    /// </summary>
    private void DeletePriletraCondition(PriletraVertragsBedingungViewModel item)
    {
        if (Msg.Show(nameof(Vertrag), "Bedingung löschen", "Wollen Sie die gewählte Bedingung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.None) == MsgResult.Button1Result)
        {
            item.TechDaten.DeletedNow();
            // Priletra conditions are removed from Vertrag's collection, and the page's view is
            // then pointed at it again.
            Vertrag.PriletraBedingungen.Remove(item);
            DeletedPriletraBedingungen.Add(item);
            UpdateConditionsView();
        }
    }

    /// <summary>
    /// Starts loading without waiting for it; callers get control back before Vertrag is set.
    /// </summary>
    public void StartLoadData()
    {
        LoadDataAsync();
    }

    /// <summary>
    /// async void because it is started from StartLoadData without awaiting; busy state is cleared
    /// whether loading succeeds or fails; a failure still reaches the application's error handler.
    /// </summary>
    private async void LoadDataAsync()
    {
        SetBusy("Vertragsdaten werden abgerufen...");

        try
        {
            // Vertrag must be assigned before UpdateConditionsView, which reads
            // Vertrag.PriletraBedingungen.
            Vertrag = await CreateContractViewModelAsync();
            UpdateConditionsView();
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// All reads share one context. SingleAsync throws if no row, or more than one, matches number
    /// and version. A frame contract is resolved to its highest non-deleted version: with versions
    /// 1, 2 and 3 where 3 is deleted, version 2 is loaded. FirstAsync throws if none remains. The
    /// frame contract's extra data is loaded before the contract's own.
    /// </summary>
    private async Task<VertragViewModel> CreateContractViewModelAsync()
    {
        // Disposed only after every await below, so the additional-data loads can still use it.
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(CreateContractViewModelAsync));

        VertragEntity data = await db.Verträge
            .SingleAsync(x => x.VertragsNr == VertragsNummer && x.Version == Version)
            .ConfigureAwait(false);

        VertragViewModel vm = new(this, data);

        if (data.RahmenvertragsNr.HasValue)
        {
            VertragEntity rahmenvertrag = await db.Verträge
                .OrderByDescending(x => x.Version)
                .FirstAsync(x => x.VertragsNr == data.RahmenvertragsNr.Value && !x.TechDaten.Geloescht)
                .ConfigureAwait(false);

            vm.RvVertrag = new(this, rahmenvertrag);

            await vm.RvVertrag.LoadAdditionalDataAsync(db).ConfigureAwait(false);
        }

        await vm.LoadAdditionalDataAsync(db).ConfigureAwait(false);

        return vm;
    }

    /// <summary>
    /// In LockedMode it reports success without touching the database. Otherwise each attempt uses
    /// a fresh context: it loads the tracked condition rows of this version, inserts items with Id
    /// 0, updates the others, writes deletion marks, overwrites the contract row and commits
    /// everything in one SaveChangesAsync. Any exception, including KeyNotFoundException for an Id
    /// no longer in the dictionaries, shows the save-error dialog; Retry starts a new attempt and
    /// any other answer returns false.
    /// </summary>
    public async Task<bool> SaveData()
    {
        if (Mode == VertragPageModes.LockedMode)
        {
            return true;
        }

        while (true)
        {
            try
            {
                await using var db = ConnectionManager.NewDataContext(nameof(SaveData));

                // Loaded with tracking, so the values written into these entities are persisted by
                // the later SaveChangesAsync.
                Dictionary<int, PriletraVerträgeBedingungen> existingPriletraItems = await db.PriletraVerträgeBedingungen
                    .Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version)
                    .ToDictionaryAsync(x => x.ID, x => x);

                foreach (PriletraVertragsBedingungViewModel item in PriletraBedingungen)
                {
                    // An Id of 0 marks a condition that has no row yet.
                    if (item.Id == 0)
                    {
                        PriletraVerträgeBedingungen entity = new();
                        item.WriteValues(entity);
                        // OriginalItem is linked before the save so that the ReadValues call after
                        // SaveChangesAsync reads back the generated key; the next save then
                        // updates this row instead of inserting it again.
                        item.OriginalItem = entity;

                        db.PriletraVerträgeBedingungen.Add(entity);
                        AddLogEntry($@"Es wurde eine neue Priletra-Vertragsbedingung '{entity.Modul}' hinzugefügt.");
                    }
                    else
                    {
                        // WriteValues gets AddLogEntry as a callback, so it can add log lines to
                        // the contract while copying values.
                        item.WriteValues(existingPriletraItems[item.Id], AddLogEntry);
                        item.OriginalItem = existingPriletraItems[item.Id];
                    }
                }

                // Iterates over a copy because the loop removes items from the list, and changing
                // a List<T> while enumerating it throws InvalidOperationException.
                foreach (PriletraVertragsBedingungViewModel item in DeletedPriletraBedingungen.ToArray())
                {
                    // A condition deleted before it was ever saved has no row, so it is only
                    // dropped from the list.
                    if (item.Id != 0)
                    {
                        item.WriteValues(existingPriletraItems[item.Id], AddLogEntry);
                    }
                    DeletedPriletraBedingungen.Remove(item);
                }

                Dictionary<int, VerträgeBedingungen> existingContractItems = await db.VerträgeBedingungen
                    .Where(x => x.VertragsNr == VertragsNummer && x.VertragVersion == Version)
                    .ToDictionaryAsync(x => x.ID, x => x);

                foreach (VertragsBedingungViewModel item in Vertrag.Bedingungen)
                {
                    if (item.Id == 0)
                    {
                        VerträgeBedingungen entity = new();
                        item.WriteValues(entity);
                        item.OriginalItem = entity;

                        db.VerträgeBedingungen.Add(entity);
                        AddLogEntry("Hat eine neue Vertragsbedingung hinzugefügt.");
                    }
                    else
                    {
                        item.WriteValues(existingContractItems[item.Id], AddLogEntry);
                        item.OriginalItem = existingContractItems[item.Id];
                    }
                }

                // Same deletion handling as for the Priletra conditions, using the
                // contract-condition dictionary.
                foreach (VertragsBedingungViewModel item in DeletedVertragsbedingungen.ToArray())
                {
                    if (item.Id != 0)
                    {
                        item.WriteValues(existingContractItems[item.Id], AddLogEntry);
                    }
                    DeletedVertragsbedingungen.Remove(item);
                }

                // Loaded tracked and overwritten by Vertrag.WriteValues, so the header changes go
                // into the same SaveChangesAsync.
                VertragEntity data = await db.Verträge
                    .SingleAsync(x => x.Version == Version && x.VertragsNr == VertragsNummer);

                Vertrag.WriteValues(data);

                await db.SaveChangesAsync();

                // After this page's data is committed, the currently shown sub-view model also
                // gets a PageSaved message if it derives from NavigationAwareDataViewModelBase;
                // otherwise the ?. skips the call.
                GetCurrentViewModel<NavigationAwareDataViewModelBase>()?
                    .SaveData(new SaveEventMessage(this, SaveReasons.PageSaved));

                // Reads the saved contract and every condition back from the entities, so values
                // set by the database show up in the view models.
                Vertrag.ReadValues(data);

                PriletraBedingungen.ForEach(priletraBedingung => priletraBedingung.ReadValues(priletraBedingung.OriginalItem));
                Vertrag.Bedingungen.ForEach(contractBedingung => contractBedingung.ReadValues(contractBedingung.OriginalItem));

                return true;
            }
            catch (Exception exception)
            {
                // Retry is the default button; Ignore or Cancel ends the loop with false.
                if (Msg.Show(nameof(Vertrag), Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, exception) != MsgResult.Retry)
                {
                    return false;
                }
            }
        }
    }

    /// <summary>
    /// Runs after loading, after deleting a Priletra condition and on every change of
    /// ShowObsoletePriletraConditions; Vertrag must already be set.
    /// </summary>
    private void UpdateConditionsView()
    {
        // Both flags feed this method, but it always exposes the full collection of Vertrag;
        // ShowObsoletePriletraConditions does not filter it.
        PriletraBedingungen = Vertrag.PriletraBedingungen;
    }

    /// <summary>
    /// Checks IsLocked rather than Mode, and runs the action only while the page is unlocked;
    /// otherwise the user is told to enable editing or create a new version.
    /// </summary>
    private void ExecuteIfEditingIsEnabled(Action action)
    {
        if (!IsLocked)
        {
            action();
            return;
        }

        Msg.Show("Vertrag", "Vorgehensweise nicht möglich", "Der Vertrag kann nicht bearbeitet werden.<br/><br/>Um diesen Vertrag zu ändern, aktivieren Sie den Bearbeitungsmodus oder erstellen Sie eine neue Vertragsversion.", MsgButtons.OK, MsgIcons.None, MsgResult.None);
    }

    /// <summary>
    /// Frame contracts are refused. For any other contract it builds a new row with the same
    /// contract number and Version + 1 (version 2 gives version 3), copies header fields,
    /// conditions, responsibilities and locations into it, and saves it together with the moved
    /// activation numbers and databases in one SaveChanges. Vertrag and Version of this page are
    /// not changed, and an exception is shown in the save-error dialog.
    /// </summary>
    private async Task VersionChange()
    {
        try
        {
            if (Vertrag.IstRahmenvertrag)
            {
                Msg.Show("Vertrag", "Vorgehensweise nicht möglich", "Ein Änderungsvertrag ist für einen Rahmenvertrag nicht vorgesehen. Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.None, MsgResult.None);
                return;
            }

            VertragEntity newVertrag = new()
            {
                Auftragsdatum = DateTime.Now,
                IstRahmenvertrag = Vertrag.IstRahmenvertrag,
                RahmenvertragsNr = Vertrag.RahmenvertragsNr,
                Präamble = Vertrag.Präamble,
                BedingungenText = Vertrag.BedingungenText,
                Bemerkungen = Vertrag.Bemerkungen,
                GeplanterZeitraum = new ZeitraumType(Vertrag.GeplanterZeitraum),
                KundeID = Vertrag.KundeId,
                LaufzeitMonate = Vertrag.LaufzeitMonate,
                ProduktID = Vertrag.ProduktId,
                Rechnungsform = (int?)Vertrag.Rechnungsform,
                Tarifbezeichnung = Vertrag.Tarifbezeichnung,
                VertragsartID = Vertrag.VertragsartID,
                Version = Vertrag.Version + 1,
                VertragsNr = Vertrag.VertragsNummer,
                Vertragszeitraum = new ZeitraumType(Vertrag.Vertragszeitraum),
                WebBenutzername = Vertrag.WebBenutzername,
                WebbPasswort = Vertrag.WebPasswort,
                ZahlPeriode = (int?)Vertrag.ZahlPeriode,
                ZahlungsbedingungID = Vertrag.ZahlungsbedingungId,
                Versionshistory = $"{DateTime.Now:dd.MM.yyyy HH:mm:ss} (User: {MainModule.ActUser.Acronym}) - Änderungsvertrag erstellt"
            };

            // Contract conditions are copied as new entities holding only description and validity
            // period; adding them to the new contract's navigation collection lets EF Core set
            // their foreign keys on save.
            foreach (VertragsBedingungViewModel bedingung in Vertrag.Bedingungen)
            {
                newVertrag.Bedingungen.Add(new VerträgeBedingungen
                {
                    Beschreibung = bedingung.Beschreibung,
                    Gültigkeitszeitraum = bedingung.Gültigkeitszeitraum
                });
            }

            // Copies the in-memory Priletra conditions with every listed field; IDs are left
            // unset, so each one becomes a new row of the new version.
            foreach (PriletraVertragsBedingungViewModel bedingung in Vertrag.PriletraBedingungen)
            {
                newVertrag.PriletraBedingungen.Add(new PriletraVerträgeBedingungen
                {
                    AnzahlLizenzen = bedingung.AnzahlLizenzen,
                    Beschreibung = bedingung.Beschreibung,
                    DatenbankID = bedingung.DatenbankId,
                    Gültigkeitszeitraum = bedingung.Gültigkeitszeitraum,
                    IstAktivBedingung = bedingung.IstAktivBedingung,
                    IstBenutzerBedingung = bedingung.IstBenutzerBedingung,
                    IstMitarbeiterBedingung = bedingung.IstMitarbeiterBedingung,
                    IstStoBedingung = bedingung.IstStoBedingung,
                    IstTextBedingung = bedingung.IstTextBedingung,
                    IstTnBedingung = bedingung.IstTnBedingung,
                    MandantID = bedingung.MandantId,
                    Modul = bedingung.Modul,
                    BasisProduktId = bedingung.BasisProduktId,
                    ModulProduktId = bedingung.ModulProduktId,
                    SpeicherProduktId = bedingung.SpeicherProduktId,
                    Speicherplatz = bedingung.Speicherplatz
                });
            }

            await using QlDataContext db = ConnectionManager.NewDataContext(nameof(VersionChange));

            // Responsibilities are read through the same context and copied as new rows of the new
            // version.
            foreach (VertragResponsibilityViewModel zuständigkeit in await Vertrag.GetContractResponsibilities(db))
            {
                newVertrag.Zuständigkeiten.Add(new VerträgeZuständigkeiten
                {
                    ZustaendigkeitID = zuständigkeit.ZuständigkeitId,
                    Status = (int)zuständigkeit.Status,
                    Zeitraum = zuständigkeit.Zeitraum,
                    Vertragsbestandteil = zuständigkeit.IstVertragsbestandteil,
                    Bezeichnung = zuständigkeit.Bezeichnung,
                    PersonID = zuständigkeit.PersonId
                });
            }

            // Activation numbers and databases are loaded tracked and moved rather than copied:
            // rewriting VertragVersion makes SaveChanges attach them to the new version only.
            List<PriletraAktivierungsnummern> aktivierungsnummern = db.PriletraAktivierungsnummern
                .Where(x => x.VertragsNr == Vertrag.VertragsNummer && x.VertragVersion == Vertrag.Version)
                .ToList();

            List<PriletraVerträgeDatenbanken> datenbanken = db.PriletraVerträgeDatenbanken
                .Where(x => x.VertragsNr == Vertrag.VertragsNummer && x.VertragVersion == Vertrag.Version)
                .ToList();

            foreach (PriletraAktivierungsnummern aktivierungsnummer in aktivierungsnummern)
            {
                aktivierungsnummer.VertragVersion = newVertrag.Version;
            }

            foreach (PriletraVerträgeDatenbanken datenbank in datenbanken.ToList())
            {
                datenbank.VertragVersion = newVertrag.Version;
            }

            // Locations are copied by company address ID only.
            foreach (VerträgeStandorte standort in Vertrag.Standorte.ToList())
            {
                newVertrag.Standorte.Add(new VerträgeStandorte
                {
                    FirmenAdressenID = standort.FirmenAdressenID
                });
            }

            db.Verträge.Add(newVertrag);
            // One synchronous SaveChanges writes the new contract, its child collections and the
            // moved rows together.
            db.SaveChanges();
        }
        catch (Exception exception)
        {
            if (Msg.Show(nameof(Vertrag), Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Retry, exception) != MsgResult.Retry)
            {
                return;
            }
        }
    }

    /// <summary>
    /// Forwards to the loaded contract, so it needs Vertrag to be set; SaveData passes it to
    /// WriteValues as the logging callback.
    /// </summary>
    public void AddLogEntry(string text)
    {
        Vertrag.AddLogEntry(text);
    }

    /// <summary>
    /// Null until the contract is loaded, because of the ?. on Vertrag.
    /// </summary>
    public DateTime? PredefinedReferenceDate => Vertrag?.Auftragsdatum;

    /// <summary>
    /// Turns the stored text of a filter field into the value printed for it. Codes of 100 and
    /// above are handled apart: 100 returns the text unchanged and any other such code throws.
    /// Lower codes are cast to FilterfeldDatentyp. Failed parses give null, and any enum value
    /// without a case reaches the final throw. Parsing uses the current culture.
    /// </summary>
    private object? ConvertToDisplayValue(string value, int Datentype)
    {
        if (Datentype >= 100)
        {
            // Behandlung per Datentyp-ID
            if (Datentype == 100)
            {
                return value;
            }
            throw new NotImplementedException();
        }

        switch ((FilterfeldDatentyp)Datentype)
        {
            case FilterfeldDatentyp.String:
            case FilterfeldDatentyp.Enum:
                return value;
            case FilterfeldDatentyp.Password:
                // A non-blank value becomes a fixed eight-character mask whatever its length;
                // blank gives an empty string.
                return !string.IsNullOrWhiteSpace(value) ? "••••••••" : "";
            case FilterfeldDatentyp.Boolean:
                if (!bool.TryParse(value, out bool boolValue))
                {
                    return null;
                }

                return boolValue;
            case FilterfeldDatentyp.Integer:
                if (!int.TryParse(value, out int intValue))
                {
                    return null;
                }

                return intValue;
            case FilterfeldDatentyp.Decimal:
                // Decimal fields are parsed as double and returned as double.
                if (!double.TryParse(value, out double doubleValue))
                {
                    return null;
                }

                return doubleValue;

            case FilterfeldDatentyp.Datum:
            case FilterfeldDatentyp.Datumzeit:
            case FilterfeldDatentyp.Zeitpunkt:
                if (!DateTime.TryParse(value, out DateTime dateTimeValue))
                {
                    return null;
                }

                return dateTimeValue;
            case FilterfeldDatentyp.Zeitintervall:
                // Both interval cases parse the text into a ZeitraumType and print it through its
                // ToString, with false here and true for the range types below.
                return ZeitraumType.ParseString(value).ToString(false);
            case FilterfeldDatentyp.Zeitraum:
                ZeitraumType zeitraum = ZeitraumType.ParseString(value);
                // With only Von set, the result is "ab " followed by Von in short-time format;
                // with only Bis set it is "bis " plus Bis; with both it is "Von - Bis"; with
                // neither it is a fixed text.
                if (!zeitraum.Von.HasValue && !zeitraum.Bis.HasValue)
                {
                    return "keine Zeitraumangabe";
                }

                if (!zeitraum.Von.HasValue)
                {
                    return $"bis {zeitraum.Bis:t}";
                }

                if (!zeitraum.Bis.HasValue)
                {
                    return $"ab {zeitraum.Von:t}";
                }

                return $"{zeitraum.Von:t} - {zeitraum.Bis:t}";
            case FilterfeldDatentyp.Datumsbereich:
            case FilterfeldDatentyp.Datumzeitbereich:
                return ZeitraumType.ParseString(value).ToString(true);
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// Gives the report field type that matches ConvertToDisplayValue's output for the same code:
    /// texts, masked passwords and periods map to Text, Boolean to Boolean, Integer and Decimal to
    /// Numeric, and the three date kinds to Date. Code 100 is Text; other codes without a case,
    /// including other values of 100 and above, throw.
    /// </summary>
    private LlFieldType GetLlFieldType(int Datentype)
    {
        if (Datentype == 100)
        {
            return LlFieldType.Text;
        }

        switch ((FilterfeldDatentyp)Datentype)
        {
            case FilterfeldDatentyp.String:
            case FilterfeldDatentyp.Zeitintervall:
            case FilterfeldDatentyp.Zeitraum:
            case FilterfeldDatentyp.Datumsbereich:
            case FilterfeldDatentyp.Datumzeitbereich:
            case FilterfeldDatentyp.Password:
            case FilterfeldDatentyp.Enum:
                return LlFieldType.Text;

            case FilterfeldDatentyp.Boolean:
                return LlFieldType.Boolean;

            case FilterfeldDatentyp.Integer:
            case FilterfeldDatentyp.Decimal:
                return LlFieldType.Numeric;

            case FilterfeldDatentyp.Datum:
            case FilterfeldDatentyp.Datumzeit:
            case FilterfeldDatentyp.Zeitpunkt:
                return LlFieldType.Date;
        }

        throw new NotImplementedException();
    }

    /// <summary>
    /// Print settings settable by the printing caller.
    /// </summary>
    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Builds the tree of navigation paths from the contract entity that the EntityDataProvider is
    /// to follow for printing. Each Add returns the new node, so chained calls nest: Kunde, then
    /// Firmenname under it. The three-argument form also passes the strings shown, which end in a
    /// dot for the condition and product nodes.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        var navigationParameter = new EntityDataProvider.NavigationProperties("Vertrag")
        {
            "Produkt",
            "Vertragszeitraum",
            { "Vertrag", "", "", false }
        };

        navigationParameter.Add("Kunde").Add("Firmenname");

        // Each Priletra condition gets its base, module and storage product, and each of these its
        // Gültigkeit.
        var priletraBedingungen = navigationParameter.Add("PriletraBedingungen", "PriletraBedingungen", "PriletraBedingungen.");

        priletraBedingungen.Add("BasisProdukt", "BasisProdukt", "BasisProdukt.").Add("Gültigkeit");
        priletraBedingungen.Add("ModulProdukt", "ModulProdukt", "ModulProdukt.").Add("Gültigkeit");
        priletraBedingungen.Add("SpeicherProdukt", "SpeicherProdukt", "SpeicherProdukt.").Add("Gültigkeit");

        // Under Module the path goes through Bedingung, which gets the same three products with
        // Gültigkeit.
        var module = navigationParameter.Add("Module").Add("Bedingung", "Bedingung", "Bedingung.");

        module.Add("BasisProdukt", "BasisProdukt", "BasisProdukt.").Add("Gültigkeit");
        module.Add("ModulProdukt", "ModulProdukt", "ModulProdukt.").Add("Gültigkeit");
        module.Add("SpeicherProdukt", "SpeicherProdukt", "SpeicherProdukt.").Add("Gültigkeit");

        navigationParameter.Add("Bedingungen");
        navigationParameter.Add("Standorte").Add("FirmenAdressen").Add("Anschrift");

        var zustaendigkeiten = navigationParameter.Add("Zuständigkeiten");

        zustaendigkeiten.Add("Type");
        zustaendigkeiten.Add("LinkedResponsibility").Add("Name");

        return navigationParameter;
    }

    /// <summary>
    /// AddCustomerNumber and AddProduct supply kdNr and productNr through out parameters, so they
    /// run before the number strings are built. Each helper opens its own context. Dictionary.Add
    /// throws on a duplicate key, so the helpers must not share keys.
    /// </summary>
    public Dictionary<string, object?> GetPrintVariables()
    {
        var printVariables = new Dictionary<string, object?>();

        AddCustomerNumber(ref printVariables, out string kdNr);
        AddAccountDetails(ref printVariables);
        AddName(ref printVariables);
        AddAddressDetails(ref printVariables);
        AddResponsibilities(ref printVariables);
        AddProduct(ref printVariables, out string productNr);
        AddFilterFields(ref printVariables);

        // If the contract starts before today, today is used; otherwise the start date, or the
        // current time when there is no start date, since a null Von never compares less.
        DateTime checkDate = Vertrag.Vertragszeitraum.Von < DateTime.Today
            ? DateTime.Today
            : Vertrag.Vertragszeitraum.Von ?? DateTime.Now;

        // Each flag is true when at least one non-deleted Priletra condition of that kind is valid
        // on checkDate.
        printVariables.Add("HatTnBedingung", Vertrag.PriletraBedingungen.Any(x => x.IstTnBedingung && !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Contains(checkDate)));
        printVariables.Add("HatMaBedingung", Vertrag.PriletraBedingungen.Any(x => x.IstMitarbeiterBedingung && !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Contains(checkDate)));
        printVariables.Add("HatStoBedingung", Vertrag.PriletraBedingungen.Any(x => x.IstStoBedingung && !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Contains(checkDate)));
        printVariables.Add("HatBenutzerBedingung", Vertrag.PriletraBedingungen.Any(x => x.IstBenutzerBedingung && !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Contains(checkDate)));
        printVariables.Add("IstRechnungsformNull", !Vertrag.Rechnungsform.HasValue);

        printVariables.Add("Vertragsnummer", Vertrag.VertragsNummer);
        printVariables.Add("Vertragsversionsnummer", Vertrag.Version);

        // With product number "A", customer number "B", contract 7 and version 3 this gives
        // "A-B-7-Ä2"; version 1 gives "A-B-7".
        printVariables.Add("VertragsNrKomplett", $"{productNr}-{kdNr}-{Vertrag.VertragsNummer}{(Vertrag.Version > 1 ? $"-Ä{Vertrag.Version - 1}" : "")}");
        printVariables.Add("VertragsNrKomplettUrsprung", $"{productNr}-{kdNr}-{Vertrag.VertragsNummer}");

        string titel = "Lizenzauftrag";
        // The subtitle pads the contract number to three digits, so contract 7 gives "A-B-007",
        // and with version 3 also "-Ä2".
        string untertitel = $"{productNr}-{kdNr}-{Vertrag.VertragsNummer:000}";

        var vertragsänderung = Vertrag.Version != 1;
        if (vertragsänderung)
        {
            titel += " - Änderung";
            untertitel += $"-Ä{Vertrag.Version - 1}";
        }

        printVariables.Add("Titel", titel);
        printVariables.Add("Untertitel", untertitel);

        printVariables.Add("IstÄnderungsvertrag", vertragsänderung);

        return printVariables;
    }
    /// <summary>
    /// Reads this version's stored filter entries without tracking, then walks every filter field
    /// definition marked as a contract filter. A missing or blank entry falls back to the field's
    /// default value. The key is "Merkmale." plus Feldname, or Bezeichnung when Feldname is null,
    /// so two fields with the same name make Add throw.
    /// </summary>
    private void AddFilterFields(ref Dictionary<string, object?> printVariables)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddFilterFields));
   
        var filterfelderFields = db.FilterfelderVerträge
            .AsNoTracking()
            .Where(x => x.VertragVertragsNr == VertragsNummer && x.VertragVersion == Version)
            .ToArray();

        foreach (Filterfelder filterfeld in Enumerations.Listings.Filterfelder.Where(x => x.IstVerträgefilter))
        {
            string value = filterfelderFields.Where(x => x.FilterfeldID == filterfeld.ID).Select(x => x.Eintrag).FirstOrDefault() ?? string.Empty;

            if (string.IsNullOrWhiteSpace(value))
            {
                value = filterfeld.Standardwert ?? string.Empty;
            }

            object? displayValue = ConvertToDisplayValue(value, filterfeld.Datentyp);

            printVariables.Add
            (
                $"Merkmale.{filterfeld.Feldname ?? filterfeld.Bezeichnung}",
                displayValue ?? new Tuple<object?, LlFieldType>(displayValue, GetLlFieldType(filterfeld.Datentyp))
            );
        }
    }

    /// <summary>
    /// When no valid product is found, all three variables and productNr are empty strings.
    /// </summary>
    private void AddProduct(ref Dictionary<string, object?> printVariables, out string productNr)
    {
        using (ConnectionManager.NewDataContext(nameof(AddProduct)))
        {
            Produkte? produkt = ProdukteManager.GetValidProduct(Vertrag.ProduktId);

            printVariables.Add("Produkt.Kuerzel", produkt?.Kurzbezeichnung ?? string.Empty);
            printVariables.Add("Produkt.Bezeichnung", produkt?.Bezeichnung ?? string.Empty);
            printVariables.Add("Produkt.ProduktNr", produkt?.ProduktNr ?? string.Empty);

            productNr = produkt?.ProduktNr ?? "";
        }
    }

    /// <summary>
    /// Single throws if id is not in the array. The result is the one product that is id itself,
    /// the original of id, or a product whose original is id, and that is valid on referenceDate;
    /// SingleOrDefault throws if several match. A new ProduktViewModel is always returned, built
    /// from null when nothing matches.
    /// </summary>
    private ProduktViewModel? GetValidProduct(Produkte[] produkte, int id, DateTime referenceDate)
    {
        var produkt = produkte.Single(x => x.ID == id);

        return new ProduktViewModel(produkte
            .SingleOrDefault(x => (x.ID == id || (produkt.OriginalProduktID != null && x.ID == produkt.OriginalProduktID) || x.OriginalProduktID == id) && x.Gültigkeit.Contains(referenceDate)));
    }

    /// <summary>
    /// Single throws if the customer row is missing; null name parts become empty strings.
    /// </summary>
    private void AddName(ref Dictionary<string, object?> printVariables)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddName));

        FirmennameType name = db.FirmenBase
            .AsNoTracking()
            .Single(x => x.ID == Vertrag.KundeId)
            .Firmenname;

        printVariables.Add("Kunde.Firmenname.Name1", name.Name1 ?? string.Empty);
        printVariables.Add("Kunde.Firmenname.Name2", name.Name2 ?? string.Empty);
    }

    /// <summary>
    /// Maps each internal responsibility kind of the current client to its responsibility ID;
    /// ToDictionary throws if two such rows share a kind. Each lookup below keeps only non-deleted
    /// rows with status 0 that belong to the contract and to this number and version. A kind
    /// missing from the map is looked up as ID 0.
    /// </summary>
    private void AddResponsibilities(ref Dictionary<string, object?> printVariables)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddResponsibilities));

        
        var responsibilityTypes = db.Zustaendigkeiten
            .AsNoTracking()
            .Where(x => !x.TechDaten.Geloescht && x.MandantID == IdentityManager.ClientId && x.IstVertragZust && x.InternArt != null)
            .ToDictionary(x => (Zuständigkeitsarten)x.InternArt!, x => x.ID);

        // Geschäftsführer des Kunden
        VerträgeZuständigkeiten[] managingDirectors = db.VerträgeZuständigkeiten
            .AsNoTracking()
            .Include(x => x.Zustaendigkeit)
            .Where(x => x.ZustaendigkeitID == (responsibilityTypes.ContainsKey(Zuständigkeitsarten.Geschäftsführung) ? responsibilityTypes[Zuständigkeitsarten.Geschäftsführung] : 0) && x.Status == 0 && !x.TechDaten.Geloescht && x.Vertragsbestandteil && x.VertragVersion == Version && x.VertragVertragsNr == VertragsNummer)
            .Include(x => x.Person)
            .ToArray();

        // The individual name parts come from the first managing director found only.
        printVariables.Add("Kunde.Geschaeftsfuehrer.Anrede", managingDirectors.FirstOrDefault()?.Person?.Name.Anrede ?? string.Empty);
        printVariables.Add("Kunde.Geschaeftsfuehrer.Nachname", managingDirectors.FirstOrDefault()?.Person?.Name.Nachname ?? string.Empty);
        printVariables.Add("Kunde.Geschaeftsfuehrer.Titel", managingDirectors.FirstOrDefault()?.Person?.Name.Titel ?? string.Empty);
        printVariables.Add("Kunde.Geschaeftsfuehrer.Vorname", managingDirectors.FirstOrDefault()?.Person?.Name.Vorname ?? string.Empty);

        printVariables.Add("Kunde.Geschäftsfuehrer.MehrereVorhanden", managingDirectors.Length > 1);
        // Each entry is "name, label", where the label is the row's own Bezeichnung or, if that is
        // empty, the responsibility's Bezeichnung; entries are joined by commas here and by line
        // breaks below.
        printVariables.Add("Kunde.Geschäftsfuehrer.Nebeneinander", managingDirectors.Any() ? string.Join(@",", managingDirectors.Select(x => $"{x.Person?.Name.ToString(NameType.NameFormat.Anrede)}, {(string.IsNullOrEmpty(x.Bezeichnung) ? x.Zustaendigkeit.Bezeichnung : x.Bezeichnung)}").ToArray()) : "");
        printVariables.Add("Kunde.Geschäftsfuehrer.Untereinander", managingDirectors.Any() ? string.Join(Environment.NewLine, managingDirectors.Select(x => $"{x.Person?.Name.ToString(NameType.NameFormat.Anrede)}, {(string.IsNullOrEmpty(x.Bezeichnung) ? x.Zustaendigkeit.Bezeichnung : x.Bezeichnung)}").ToArray()) : "");

        // Verantwortlicher des Kunden
        VerträgeZuständigkeiten? customerResponsible = db.VerträgeZuständigkeiten
            .AsNoTracking()
            .Include(x => x.Zustaendigkeit)
            .Where(x => x.ZustaendigkeitID == (responsibilityTypes.ContainsKey(Zuständigkeitsarten.Verantwortlicher) ? responsibilityTypes[Zuständigkeitsarten.Verantwortlicher] : 0) && x.Status == 0 && !x.TechDaten.Geloescht && x.Vertragsbestandteil && x.VertragVersion == Version && x.VertragVertragsNr == VertragsNummer)
            .Include(x => x.Person)
            .ToArray()
            .FirstOrDefault();

        printVariables.Add("Kunde.Verantwortlicher.Anrede", customerResponsible?.Person.Name.Anrede ?? string.Empty);
        printVariables.Add("Kunde.Verantwortlicher.Nachname", customerResponsible?.Person.Name.Nachname ?? string.Empty);
        printVariables.Add("Kunde.Verantwortlicher.Titel", customerResponsible?.Person.Name.Titel ?? string.Empty);
        printVariables.Add("Kunde.Verantwortlicher.Vorname", customerResponsible?.Person.Name.Vorname ?? string.Empty);

        // Rechnungsempfänger des Kunden
        PersonenBase? invoiceReceiver = db.VerträgeZuständigkeiten
            .AsNoTracking()
            .Where(x => x.ZustaendigkeitID == (responsibilityTypes.ContainsKey(Zuständigkeitsarten.Rechnungsempfänger) ? responsibilityTypes[Zuständigkeitsarten.Rechnungsempfänger] : 0) && x.Status == 0 && !x.TechDaten.Geloescht && x.Vertragsbestandteil && x.VertragVersion == Version && x.VertragVertragsNr == VertragsNummer)
            .Select(x => x.Person)
            .FirstOrDefault();

        PersonenAdressen? invoiceReceiverAdress = invoiceReceiver != null 
            ? db.PersonenAdressen.FirstOrDefault(x => x.PersonID == invoiceReceiver.ID && x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht) 
            : default;

        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Anschrift.Straße", invoiceReceiverAdress?.Anschrift.Strasse ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Anschrift.Plz", invoiceReceiverAdress?.Anschrift.Plz ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Anschrift.Ort", invoiceReceiverAdress?.Anschrift.Ort ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Anschrift.Postfach", invoiceReceiverAdress?.Anschrift.Postfach ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Anschrift.Zustellzusatz", invoiceReceiverAdress?.Anschrift.Zustellzusatz ?? string.Empty);

        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Kommunikation.Telefon1", invoiceReceiverAdress?.Kommunikation.Telefon1 ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Kommunikation.Telefon2", invoiceReceiverAdress?.Kommunikation.Telefon2 ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Kommunikation.Email1", invoiceReceiverAdress?.Kommunikation.EMail1 ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Kommunikation.Email2", invoiceReceiverAdress?.Kommunikation.EMail2 ?? string.Empty);
        printVariables.Add("Kunde.Rechnungsempfänger.Korrespondenzadresse.Kommunikation.Telefax", invoiceReceiverAdress?.Kommunikation.Telefax ?? string.Empty);

        // InfoEmpfänger des Kunden
        PersonenBase? mailReceiver = db.VerträgeZuständigkeiten
            .AsNoTracking()
            .Where(x => x.ZustaendigkeitID == (responsibilityTypes.ContainsKey(Zuständigkeitsarten.InfoEmpfänger) ? responsibilityTypes[Zuständigkeitsarten.InfoEmpfänger] : 0) && x.Status == 0 && !x.TechDaten.Geloescht && x.Vertragsbestandteil && x.VertragVersion == Version && x.VertragVertragsNr == VertragsNummer)
            .Select(x => x.Person)
            .FirstOrDefault();

        // With no info receiver, the person of the customer's responsible contact is used instead.
        if (mailReceiver == null)
        {
            mailReceiver = customerResponsible?.Person;
        }

        PersonenAdressen? mailReceiverAdress = mailReceiver != null 
            ? db.PersonenAdressen.FirstOrDefault(x => x.PersonID == mailReceiver.ID && x.IstKorrespondenzanschrift && !x.TechDaten.Geloescht) 
            : default;

        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Anschrift.Straße", mailReceiverAdress?.Anschrift.Strasse ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Anschrift.Plz", mailReceiverAdress?.Anschrift.Plz ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Anschrift.Ort", mailReceiverAdress?.Anschrift.Ort ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Anschrift.Postfach", mailReceiverAdress?.Anschrift.Postfach ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Anschrift.Zustellzusatz", mailReceiverAdress?.Anschrift.Zustellzusatz ?? string.Empty);

        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Kommunikation.Telefon1", mailReceiverAdress?.Kommunikation.Telefon1 ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Kommunikation.Telefon2", mailReceiverAdress?.Kommunikation.Telefon2 ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Kommunikation.Email1", mailReceiverAdress?.Kommunikation.EMail1 ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Kommunikation.Email2", mailReceiverAdress?.Kommunikation.EMail2 ?? string.Empty);
        printVariables.Add("Kunde.InfoEmpfänger.Korrespondenzadresse.Kommunikation.Telefax", mailReceiverAdress?.Kommunikation.Telefax ?? string.Empty);

        // Kontobevollmächtigter des Kunden
        PersonenBase? accountingMandatary = db.VerträgeZuständigkeiten
            .AsNoTracking()
            .Where(x => x.ZustaendigkeitID == (responsibilityTypes.ContainsKey(Zuständigkeitsarten.Kontobevollmächtigter) ? responsibilityTypes[Zuständigkeitsarten.Kontobevollmächtigter] : 0) && x.Status == 0 && !x.TechDaten.Geloescht && x.Vertragsbestandteil && x.VertragVersion == Version && x.VertragVertragsNr == VertragsNummer)
            .Select(x => x.Person)
            .FirstOrDefault();

        // The name is formatted with the Anrede format; the flag reports whether such a person was
        // found.
        printVariables.Add("Kunde.Kontobevollmächtigter", accountingMandatary?.Name.ToString(NameType.NameFormat.Anrede) ?? string.Empty);
        printVariables.Add("Kunde.HatKontobevollmächtigten", accountingMandatary != null);
    }

    /// <summary>
    /// Takes the first non-deleted main address and the first non-deleted correspondence address of
    /// the customer; without an ordering, the database picks which row comes first when several
    /// match. Missing addresses give empty strings.
    /// </summary>
    private void AddAddressDetails(ref Dictionary<string, object?> printVariables)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddAddressDetails));

        // Hauptanschrift
        FirmenAdressen? mainAdress = db.FirmenAdressen
            .AsNoTracking()
            .FirstOrDefault(x => x.IstHauptanschrift && x.FirmaId == Vertrag.KundeId && !x.TechDaten.Geloescht);
        
        printVariables.Add("Kunde.Hauptanschrift.Straße", mainAdress?.Anschrift.Strasse ?? string.Empty);
        printVariables.Add("Kunde.Hauptanschrift.Plz", mainAdress?.Anschrift.Plz ?? string.Empty);
        printVariables.Add("Kunde.Hauptanschrift.Ort", mainAdress?.Anschrift.Ort ?? string.Empty);
        printVariables.Add("Kunde.Hauptanschrift.Postfach", mainAdress?.Anschrift.Postfach ?? string.Empty);
        printVariables.Add("Kunde.Hauptanschrift.Zustellzusatz", mainAdress?.Anschrift.Zustellzusatz ?? string.Empty);

        printVariables.Add("Kunde.Hauptanschrift.EMail1", mainAdress?.Kommunikation.EMail1 ?? string.Empty);
        printVariables.Add("Kunde.Hauptanschrift.EMail2", mainAdress?.Kommunikation.EMail2 ?? string.Empty);

        // Korrespondenzadresse
        FirmenAdressen? correspondanceAdress = db.FirmenAdressen
            .AsNoTracking()
            .FirstOrDefault(x => x.IstKorrespondenzanschrift && x.FirmaId == Vertrag.KundeId && !x.TechDaten.Geloescht);

        printVariables.Add("Kunde.Korrespondenz.Straße", correspondanceAdress?.Anschrift.Strasse ?? string.Empty);
        printVariables.Add("Kunde.Korrespondenz.Plz", correspondanceAdress?.Anschrift.Plz ?? string.Empty);
        printVariables.Add("Kunde.Korrespondenz.Ort", correspondanceAdress?.Anschrift.Ort ?? string.Empty);
        printVariables.Add("Kunde.Korrespondenz.Postfach", correspondanceAdress?.Anschrift.Postfach ?? string.Empty);
        printVariables.Add("Kunde.Korrespondenz.Zustellzusatz", correspondanceAdress?.Anschrift.Zustellzusatz ?? string.Empty);

        printVariables.Add("Kunde.Korrespondenz.EMail1", correspondanceAdress?.Kommunikation.EMail1 ?? string.Empty);
        printVariables.Add("Kunde.Korrespondenz.EMail2", correspondanceAdress?.Kommunikation.EMail2 ?? string.Empty);
    }

    /// <summary>
    /// Keeps the customer's non-deleted accounts whose NutzungsartID has bit 1 or bit 2 set, then
    /// prefers one with bit 2 and falls back to one with bit 1. A value of 3 has both bits and is
    /// picked in the first pass.
    /// </summary>
    private void AddAccountDetails(ref Dictionary<string, object?> printVariables)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddAccountDetails));

        // Nicht veraltete Accounts
        Bankverbindungen[] activeBankverbindung = db.Bankverbindungen
            .AsNoTracking()
            .Where(x => x.FirmaID == Vertrag.KundeId && !x.TechDaten.Geloescht && ((x.NutzungsartID & 1) == 1 || (x.NutzungsartID & 2) == 2))
            .ToArray();

        Bankverbindungen? debitBankkonto = activeBankverbindung.FirstOrDefault(x => (x.NutzungsartID & 2) == 2) ?? activeBankverbindung.FirstOrDefault(x => (x.NutzungsartID & 1) == 1);
            

        // Bankverbindung
        printVariables.Add("Bankverbindung.Bankleitzahl", debitBankkonto != null ? debitBankkonto.Konto.Bankleitzahl : "");
        printVariables.Add("Bankverbindung.Kontonummer", debitBankkonto != null ? debitBankkonto.Konto.Nummer : "");
        printVariables.Add("Bankverbindung.Kontoinhaber", debitBankkonto != null ? debitBankkonto.Konto.Inhaber : "");
        printVariables.Add("Bankverbindung.IBAN", debitBankkonto != null ? debitBankkonto.Konto.IBAN : "");
        printVariables.Add("Bankverbindung.SWIFT", debitBankkonto != null ? debitBankkonto.Konto.SWIFT : "");
        // Mandatsart is stored as a tuple with Numeric type, so the type is passed on even when no
        // account exists and the value is null.
        printVariables.Add("Bankverbindung.Mandatsart", new WritableTuple<object?, LlFieldType> { Item1 = debitBankkonto?.Konto.Mandatsart, Item2 = LlFieldType.Numeric });
    }

    /// <summary>
    /// The customer is read from the stored contract row, which must exist exactly once. A KundeID
    /// of 0 gives an empty number. Both reference-number kinds must exist exactly once, or Single
    /// throws. ToDictionary throws if the customer has two non-deleted values of the same kind.
    /// </summary>
    private void AddCustomerNumber(ref Dictionary<string, object?> printVariables, out string kdNr)
    {
        using QlDataContext db = ConnectionManager.NewDataContext(nameof(AddCustomerNumber));

        var contract = db.Verträge.AsNoTracking().Single(x => x.VertragsNr == VertragsNummer && x.Version == Version);
        var kdId = contract.KundeID;

        if (kdId == default)
        {
            printVariables.Add("Kundennummer", "");
            kdNr = "";
            return;
        }

        var referenznummern = db.Referenznummerarten.AsNoTracking().ToArray();

        (int KundennummerId, int EditohKundennummerId) Ids =
        (
            referenznummern.Single(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.KundenNr).ID,
            referenznummern.Single(x => x.EnumID == (int)Raldero.Types.Enums.RefNrArten.EditohKundennummer).ID
        );

        string kundennummer = string.Empty;
        var dictReferenznummer = db.Referenznummern.AsNoTracking()
            .Where(x => !string.IsNullOrEmpty(x.Wert) && (x.ArtID == Ids.EditohKundennummerId || x.ArtID == Ids.KundennummerId) && x.FirmaID == kdId && !x.TechDaten.Geloescht)
            .ToDictionary(x => x.ArtID, x => x.Wert);

        // The KundenNr value wins, and the second kind is the fallback. If neither exists,
        // TryGetValue leaves null, so the variable and kdNr are null, which string interpolation
        // in GetPrintVariables prints as empty.
        dictReferenznummer.TryGetValue(Ids.KundennummerId, out kundennummer!);
        
        if (string.IsNullOrEmpty(kundennummer))
            dictReferenznummer.TryGetValue(Ids.EditohKundennummerId, out kundennummer!);

        printVariables.Add("Kundennummer", kundennummer);
        kdNr = kundennummer;
    }

    /// <summary>
    /// Loads the module product of each condition of the contract and of its frame contract,
    /// which the print lists.
    /// </summary>
    private async Task LoadModulProductsAsync(QlDataContext db)
    {
        // Covers the contract's conditions and, when there is a frame contract, its conditions
        // too, keeping only entities with a module product ID whose product is not loaded yet.
        var bedingungen = Vertrag.PriletraBedingungen.Concat(Vertrag.HatRahmenvertrag ? Vertrag.RvVertrag.PriletraBedingungen : [])
            .Select(x => x.OriginalItem).Where(x => x.ModulProduktId != null && x.ModulProdukt == null).ToArray();
        var ids = bedingungen.Select(x => x.ModulProduktId!.Value).Distinct().ToArray();
        // One no-tracking query for the distinct IDs; IDs without a product leave ModulProdukt
        // null.
        var produkte = await db.Produkte.AsNoTracking().Where(p => ids.Contains(p.ID)).ToDictionaryAsync(p => p.ID);

        foreach (var bedingung in bedingungen)
        {
            bedingung.ModulProdukt = produkte.GetValueOrDefault(bedingung.ModulProduktId!.Value);
        }
    }

    /// <summary>
    /// Module products are attached to the condition entities first, so the print model sees them.
    /// The check date is today if the contract began earlier, otherwise its start, which may be
    /// null; then only conditions without an end pass, because comparing with null is false.
    /// Conditions are kept when their module is "fact", they are not active conditions without a
    /// base product, and their validity has not ended by the check date, so one ending yesterday is
    /// dropped. Frame-contract conditions pass the same filter before the customer databases are
    /// built.
    /// </summary>
    public async Task<object?> GetPrintDataAsync()
    {
        await using QlDataContext db = ConnectionManager.NewDataContext(nameof(GetPrintDataAsync));

        await LoadModulProductsAsync(db);

        ObservableCollection<VertragResponsibilityViewModel> zuständigkeiten = await Vertrag.GetContractResponsibilities(db);
        
        DateTime? checkDate = Vertrag.Vertragszeitraum.Von < DateTime.Today.Date
            ? DateTime.Today.Date
            : Vertrag.Vertragszeitraum.Von;

        PriletraVerträgeBedingungen[] contracts = Vertrag.PriletraBedingungen
            .Where(x => x.Modul == "fact" && !(x.IstAktivBedingung && x.BasisProduktId == null) && (x.Gültigkeitszeitraum.Bis == null || x.Gültigkeitszeitraum.Bis > checkDate))
            .Select(x => x.OriginalItem)
            .ToArray();

        if (Vertrag.HatRahmenvertrag)
        {
            contracts = contracts
                .Concat(Vertrag.RvVertrag.PriletraBedingungen
                    .Where(x => x.Modul == "fact" && !(x.IstAktivBedingung && x.BasisProduktId == null) && (x.Gültigkeitszeitraum.Bis == null || x.Gültigkeitszeitraum.Bis > checkDate))
                    .Select(x => x.OriginalItem)
                    .ToArray())
                .ToArray();
        }

        CustomerDbModel[] customerDbs = TemplateProcessor.GetCustomerDbs(Vertrag.OriginalItem, contracts).ToArray();
        await TemplateProcessor.LoadCustomerDbMandantenAsync(customerDbs, contracts);

        return new VertragPrintModel(Vertrag, zuständigkeiten.ToArray(), customerDbs);
    }

    /// <summary>
    /// The print hooks do nothing; BeforePrintExecute returns a completed task.
    /// </summary>
    public void BeforeDesignExecute(object? sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object? sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object? sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object? sender, EventArgs e)
    {
    }
}
