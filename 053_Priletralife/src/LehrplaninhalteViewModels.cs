/*
 * Shows and edits the ordered sections of one Lehrplan, loading them through an Entity Framework
 * context and writing each change straight back to the database. LehrpläneInhaltePageViewModel
 * owns the list, and its dialog methods wrap the selected or a new LehrplanInhaltViewModel in a
 * LehrplanInhaltEditViewModel together with the shared category list, then show it through a
 * dialog service. LehrplanInhaltViewModel copies fields between itself and a LehrpläneInhalte
 * entity through ReadValues and WriteValues. Each database operation opens its own short-lived
 * context, and a failed save offers the user a retry. Deleting only marks a row as deleted in
 * TechDaten, and loading skips such rows.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security;
using System.Threading.Tasks;

using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;
using DevExpress.Mvvm.UI.Interactivity;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;

using Microsoft.EntityFrameworkCore;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Identity;
using Priletra.life.Infrastructure;
using Priletra.life.Resources;

using Raldero.Components;
using Raldero.Components.BaseClasses;
using Raldero.Components.Components.ComboBoxEditors;
using Raldero.Components.Components.Controls.Graphics;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Primitive;
using Raldero.Infrastructure.Secure;
using Raldero.Types;
using Raldero.Types.Enums;

namespace Priletra.life;

/// <summary>
/// Dialog data context that bundles the item being edited with the category list offered for its
/// Kategorie field.
/// </summary>
public class LehrplanInhaltEditViewModel : ViewModelBase
{
    #region Constructors

    public LehrplanInhaltEditViewModel()
    {
    }

    /// <summary>
    /// Both arguments are stored by reference, so edits in the dialog act directly on the live
    /// item, and categories added later by LoadCategoriesAsync still appear.
    /// </summary>
    public LehrplanInhaltEditViewModel(LehrplanInhaltViewModel LehrplanInhalt, ObservableCollection<string> Categories)
    {
        this.LehrplanInhalt = LehrplanInhalt;
        this.Categories = Categories;
    }

    #endregion

    #region Properties

    public LehrplanInhaltViewModel LehrplanInhalt { get; private set; }
    public ObservableCollection<string> Categories { get; private set; }
    #endregion

    /// <summary>
    /// Turns off the base class change tracking for this wrapper; the edited values live on the
    /// wrapped LehrplanInhaltViewModel.
    /// </summary>
    protected override bool ChangeTrackingEnabled => false;
}

/// <summary>
/// Editable copy of one LehrpläneInhalte row that is bound to the list and the edit dialog.
/// </summary>
public class LehrplanInhaltViewModel : SingleDbDataItemViewModel<LehrpläneInhalte>
{
    public LehrplanInhaltViewModel()
    {
    }

    /// <summary>
    /// Keeps the entity as OriginalItem and copies its values into the bindable properties.
    /// </summary>
    public LehrplanInhaltViewModel(LehrpläneInhalte Item)
    {
        OriginalItem = Item;
        ReadValues(Item);
    }

    public override bool SupportsTechDaten => true;

    public override void ReadValues(LehrpläneInhalte Item)
    {
        // A null item leaves every property at its current value.
        if (Item == null)
            return;
        ID = Item.ID;
        Abschnitt = Item.Abschnitt;
        Abschnittsname = Item.Abschnittsname;
        BezugARP = Item.BezugARP;
        BezugRLP = Item.BezugRLP;
        LehrplanID = Item.LehrplanID;
        Kategorie = Item.Kategorie;
        Methode = Item.Methode;
        Reihenfolge = Item.Reihenfolge;
        Thema = Item.Thema;
        ZeitraumWert = Item.Zeitraum.Wert;
        // The stored unit is a nullable int and is cast to the enum, so null stays null.
        ZeitraumEinheit = (ZeitraumEinheiten2?) Item.Zeitraum.Einheit;
        // Properties and TechDaten take the entity's objects themselves rather than copies of
        // their fields.
        Properties = Item.EnhancedProps;
        TechDaten = Item.TechDaten;
    }

    /// <summary>
    /// Assigns only the fields whose values differ, so an unchanged field is never written to the
    /// entity; Properties and TechDaten are always written.
    /// </summary>
    public override void WriteValues(LehrpläneInhalte Item)
    {
        if (!Equals(Item.ID, ID))
            Item.ID = ID;
        if (!Equals(Item.Abschnitt, Abschnitt))
            Item.Abschnitt = Abschnitt;
        if (!Equals(Item.Abschnittsname, Abschnittsname))
            Item.Abschnittsname = Abschnittsname;
        if (!Equals(Item.BezugARP, BezugARP))
            Item.BezugARP = BezugARP;
        if (!Equals(Item.BezugRLP, BezugRLP))
            Item.BezugRLP = BezugRLP;
        if (!Equals(Item.LehrplanID, LehrplanID))
            Item.LehrplanID = LehrplanID;
        if (!Equals(Item.Kategorie, Kategorie))
            Item.Kategorie = Kategorie;
        if (!Equals(Item.Methode, Methode))
            Item.Methode = Methode;
        if (!Equals(Item.Reihenfolge, Reihenfolge))
            Item.Reihenfolge = Reihenfolge;
        if (!Equals(Item.Zeitraum.Wert, ZeitraumWert))
            Item.Zeitraum.Wert = ZeitraumWert;
        if (!Equals(Item.Zeitraum.Einheit, ZeitraumEinheit))
            Item.Zeitraum.Einheit = (int?) ZeitraumEinheit;
        if (!Equals(Item.Thema, Thema))
            Item.Thema = Thema;
        // The extended properties are serialised into the entity through PropertyManager.
        PropertyManager.SetPropertyString(Item, Properties);
        WriteTechDaten(Item.TechDaten, TechDaten);
    }

    #region Properties

    public int ID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Abschnitt
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Abschnittsname
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string BezugARP
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string BezugRLP
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int LehrplanID
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public string Kategorie
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public string Methode
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public int Reihenfolge
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public double? ZeitraumWert
    {
        get => GetValue<double?>();
        // Raising Zeitraum keeps the combined display text bound in the view current whenever the
        // value or the unit changes.
        set => SetValue(value, () => { RaisePropertiesChanged("Zeitraum"); });
    }

    public ZeitraumEinheiten2? ZeitraumEinheit
    {
        get => GetValue<ZeitraumEinheiten2?>();
        set => SetValue(value, () => { RaisePropertiesChanged("Zeitraum"); });
    }

    /// <summary>
    /// Read-only display text built from ZeitraumWert and ZeitraumEinheit. For example, 3 with
    /// Wochen gives "3 Wochen", 2.5 with no unit gives "2.5" in the current culture's number
    /// format, and no value gives "keine Angabe" whatever the unit is.
    /// </summary>
    public string Zeitraum
    {
        get
        {
            if (ZeitraumWert == null)
            {
                return "keine Angabe";
            }

            if (ZeitraumWert != null)
            {
                if (ZeitraumEinheit == null)
                {
                    return ZeitraumWert.ToString();
                }
            }

            if (ZeitraumWert != null)
            {
                if (ZeitraumEinheit != null)
                {
                    return ZeitraumWert.ToString() + " " + ZeitraumEinheit.ToString();
                }
            }

            return "--";
        }
    }

    public string Thema
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public LehrpläneInhalteEnhancedProperties Properties
    {
        get => GetValue<LehrpläneInhalteEnhancedProperties>();
        set => SetValue(value);
    }

    public TechDatenType TechDaten
    {
        get => GetValue<TechDatenType>();
        set => SetValue(value);
    }
    #endregion
}

/// <summary>
/// List page for the sections of the Lehrplan in the Lehrplan field; every add, edit and delete is
/// saved at once, one item at a time.
/// </summary>
public class LehrpläneInhaltePageViewModel : ListDataItemsViewModel<LehrplanInhaltViewModel>
{
    #region Constructors

    public LehrpläneInhaltePageViewModel()
    {
    }

    #endregion

    #region Properties

    /// <summary>
    /// Must be set before LoadData, AddByDialog or a save runs, because they read its ID.
    /// </summary>
    internal Lehrpläne Lehrplan;

    /// <summary>
    /// Shared by every page instance; IsDefault binds the button to Enter, and IsCancel on the
    /// cancel command binds it to Escape.
    /// </summary>
    private static readonly UICommand OkDialogCommand = new()
    {
        Id = MessageResult.OK,
        Caption = Strings.ButtonTextSaveAndClose,
        IsCancel = false,
        IsDefault = true
    };

    private static readonly UICommand CancelDialogCommand = new()
    {
        Id = MessageResult.Cancel,
        Caption = Strings.ButtonTextCancelAndDiscard,
        IsCancel = true,
        IsDefault = false
    };

    public ObservableCollection<string> Categories => _Categories;

    /// <summary>
    /// Decides whether SaveChangesAsync is called; it must be assigned before an item is added or
    /// updated.
    /// </summary>
    internal Func<bool> CanSavePage;

    /// <summary>
    /// Chooses which registered dialog service, "TemplateEditDialog" or "EditDialog", shows the
    /// editor.
    /// </summary>
    public bool TemplateMode { get; set; }

    #endregion

    /// <summary>
    /// Adds the distinct categories used in the current client's undeleted sections to Categories.
    /// The Contains check against the local collection leaves out entries already present, so
    /// calling it again adds only new ones. Callers do not await it, so results can arrive after
    /// the dialog is already open.
    /// </summary>
    internal async void LoadCategoriesAsync()
    {
        await using var db = ConnectionManager.NewDataContext("LoadCategoriesAsync");
        foreach (var f in await db.LehrpläneInhalte.OfType<LehrpläneInhalte>().Where(x => x.Lehrplan.MandantID == IdentityManager.ClientId && x.TechDaten.Geloescht == false && !Categories.Contains(x.Kategorie)).Select(x => x.Kategorie).Distinct().ToArrayAsync())
        {
            Categories.Add(f);
        }
    }

    public override void LoadData(LoadEventMessage data)
    {
        // The busy state set here is cleared by LoadDataAsync once its query finishes or throws.
        SetBusy("Die Inhalte des Ablaufplans werden abgerufen...");
        Items.Clear();
        LoadDataAsync();
    }

    private async void LoadDataAsync()
    {
        try
        {
            await using var db = ConnectionManager.NewDataContext("LoadDataAsync");
            // Undeleted sections of the current Lehrplan are loaded in Reihenfolge order, so the
            // list shows them in their planned sequence.
            var Data = await db.LehrpläneInhalte.Where(x => x.LehrplanID == Lehrplan.ID && x.TechDaten.Geloescht == false).OrderBy(x => x.Reihenfolge).ToArrayAsync();
            foreach (var i in Data)
            {
                Items.Add(new LehrplanInhaltViewModel(i));
            }
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// Loading and saving are always allowed; SaveData does nothing more because AddItemAsync and
    /// UpdateItemAsync already store each change as it is made.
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

    /// <summary>
    /// Edits SelectedItem in place. OK saves it, and if saving fails and the user declines a retry,
    /// the loop reopens the dialog with the edits kept. Cancel reverts the item with
    /// RestoreOriginalValues. Any other result closes the dialog without reverting.
    /// </summary>
    internal async void EditByDialog()
    {
        LoadCategoriesAsync();
        while (true)
        {
            switch (GetDialogService(TemplateMode ? "TemplateEditDialog" : "EditDialog").ShowDialog(new[]
            {
                OkDialogCommand, CancelDialogCommand
            }, "Abschnitt bearbeiten", new LehrplanInhaltEditViewModel(SelectedItem, Categories)).Id)
            {
                case MessageResult.OK:
                    if (await UpdateItemAsync(SelectedItem))
                    {
                        return;
                    }

                    break;

                case MessageResult.Cancel:
                    SelectedItem.RestoreOriginalValues();
                    return;

                default:
                    return;
            }
        }
    }

    /// <summary>
    /// Soft delete: each confirmed item gets its TechDaten deletion flag, time and user, and is
    /// saved through UpdateItemAsync. It is removed from Items only once that succeeds.
    /// </summary>
    internal async void DeleteByDialog()
    {
        var s = SelectedItems.Count == 1 ? "Abschnitt löschen" : "Abschnitte löschen";
        if (Msg.Show(s, s, $"Möchten Sie {(SelectedItems.Count == 1 ? "den ausgewählten Abschnitt" : "die ausgewählten " + SelectedItems.Count + " Abschnitte")} wirklich löschen? Sofern die gelöschten Abschnitte zur Ablaufplanung oder für Unterrichte verwendet werden, hat die Löschung keinen Einfluss hierauf.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes
            )
        {
            // ToList takes a snapshot, so removing items from Items inside the loop does not
            // change the sequence being enumerated.
            foreach (var Abschnitt in SelectedItems.ToList())
            {
                var TechDaten = Abschnitt.TechDaten;
                TechDaten.Geloescht = true;
                TechDaten.GeloeschtDatum = DateTime.Now;
                TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                if (await UpdateItemAsync(Abschnitt))
                {
                    Log.Info($"Abschnitt gelöscht: ID {Abschnitt.ID}");
                    Items.Remove(Abschnitt);
                }
            }
        }
    }

    internal async void AddByDialog()
    {
        LoadCategoriesAsync();
        // The new section goes after the highest Reihenfolge. For example, existing values 1, 2
        // and 5 give 6, and an empty list gives 1.
        var LastItem = Items.OrderByDescending(x => x.Reihenfolge).Take(1).SingleOrDefault();
        // New sections default to the unit Wochen and get fresh TechDaten and extended-property
        // objects, so WriteValues has something to write.
        var NewItem = new LehrplanInhaltViewModel
        {
            LehrplanID = Lehrplan.ID, ZeitraumEinheit = ZeitraumEinheiten2.Wochen,
            Reihenfolge = LastItem != null ? LastItem.Reihenfolge + 1 : 1, TechDaten = new TechDatenType(),
            Properties = new LehrpläneInhalteEnhancedProperties()
        };
        while (true)
        {
            switch (GetDialogService(TemplateMode ? "TemplateEditDialog" : "EditDialog").ShowDialog(new[]
            {
                OkDialogCommand, CancelDialogCommand
            }, "Neuer Abschnitt", new LehrplanInhaltEditViewModel(NewItem, Categories)).Id)
            {
                case MessageResult.OK:
                    if (await AddItemAsync(NewItem))
                    {
                        return;
                    }

                    break;

                // Any result other than OK discards the new item; it was never added to Items.
                default:
                    return;
            }
        }
    }

    /// <summary>
    /// Inserts a new row and adds the item to the list. Each retry uses a fresh context, so a
    /// failed attempt leaves nothing behind. It returns false only when the user ends the retry
    /// prompt with Cancel.
    /// </summary>
    private async Task<bool> AddItemAsync(LehrplanInhaltViewModel Item)
    {
        var Retry = false;
        do
        {
            try
            {
                await using var db = ConnectionManager.NewDataContext("AddItemAsync");
                var DbItem = new LehrpläneInhalte();
                Item.WriteValues(DbItem);
                db.LehrpläneInhalte.Add(DbItem);
                if (CanSavePage())
                    await db.SaveChangesAsync();
                // Reading the entity back makes the view model match what was stored, including
                // its ID after saving.
                Item.ReadValues(DbItem);
                Items.Add(Item);
                SelectedItem = Item;
                Log.Info($"Abschnitt hinzugefügt: ID {Item.ID}");
                // Awaiting a completed task just yields true.
                return await Task.FromResult(true);
            }
            catch (Exception Ex)
            {
                Log.Info("LehrplanInhaltViewModel-AddItem-Exception: " + Ex.Message);
                Retry = Msg.Show("Abschnitte", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.RetryCancel, MsgIcons.Triangle, MsgResult.Retry, Ex) == MsgResult.Retry;
            }
        } while (Retry);

        return false;
    }

    /// <summary>
    /// Loads the row by ID, applies the edits and saves only if the context reports changes; in
    /// that case it also stamps the change time and user. SingleAsync throws when no row or more
    /// than one row has the ID, which leads to the retry prompt. An item without changes still
    /// counts as a success.
    /// </summary>
    private async Task<bool> UpdateItemAsync(LehrplanInhaltViewModel Item)
    {
        var Retry = false;
        do
        {
            try
            {
                await using var db = ConnectionManager.NewDataContext("UpdateItemAsync");
                var DbItem = await db.LehrpläneInhalte.SingleAsync(b => b.ID == Item.ID);

                Item.WriteValues(DbItem);
                if (db.HasChanges(true))
                {
                    DbItem.TechDaten.GeaendertDatum = DateTime.Now;
                    DbItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                    if (CanSavePage())
                        await db.SaveChangesAsync();
                    Log.Info($"Abschnitt aktualisiert: ID {Item.ID}");
                    Item.ReadValues(DbItem);
                }

                return true;
            }
            catch (Exception Ex)
            {
                Log.Info("LehrplanInhaltViewModel-UpdateItem-Exception: " + Ex.Message);
                Retry = Msg.Show("Abschnitte", "Fehler beim Speichern", "Leider trat ein Fehler beim Speichern auf.<br />Die Fehleranalyse hilft evtl. bei der Ursachenfindung. Anderenfalls wenden Sie sich an Ihren Administrator oder übermitteln Sie diesen Fehler an den Support.",
                    MsgButtons.RetryCancel, MsgIcons.Triangle, MsgResult.Retry, Ex) == MsgResult.Retry;
            }
        } while (Retry);

        return false;
    }

    /// <summary>
    /// A single instance shared by every dialog this page opens, so categories loaded once stay
    /// available.
    /// </summary>
    private readonly ObservableCollection<string> _Categories = new();
}
