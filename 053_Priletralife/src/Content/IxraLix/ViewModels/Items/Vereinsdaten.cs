/*
 * Supplies the editing layer for a club record and its sports. VereinsdatenSportartViewModel
 * mirrors one VereinsdatenSportarten row, including a copy of its tech data. VereinsdatenViewModel
 * holds those rows in an observable list and exposes add, edit and delete commands that go through
 * a dialog or a confirmation box. Rows with ID 0 count as new, so WriteValues creates entities for
 * them. Deleted rows that already exist are kept aside with their tech data marked deleted and are
 * written back as well. The list of selectable sports is read from the database on first use and
 * then cached per view model.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Utils;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Enums;
using Raldero.Types.Enums;
using Priletra.life.Content.Orga.IxraLix.ViewModels.Items;
using Priletra.life.Content.IxraLix.ViewModels.Editing;
using Priletra.life.Content.ViewModels;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Extensions.ValueTypes;
using Raldero.Infrastructure.Extensions;
using Vereinsarten = Raldero.Types.Enums.Vereinsarten;

namespace Priletra.life.Content.IxraLix.ViewModels.Items;

public class VereinsdatenSportartViewModel: SingleDbDataItemViewModel<VereinsdatenSportarten>
{
    public VereinsdatenSportartViewModel(VereinsdatenSportarten dbItem) : base(dbItem)
    {
        
    }

    public int Id {
        get => GetValue<int>(); 
        set => SetValue(value);
    }
    
    public ZeitraumTypeViewModel Zeitraum {
        get => GetValue<ZeitraumTypeViewModel>(); 
        set => SetValue(value);
    }

    public int SportartId
    {
        get => GetValue<int>(); 
        set => SetValue(value);
    }
    
    public string? Bezeichnung
    {
        get => GetValue<string>(); 
        set => SetValue(value);
    }
    
    public int? LsbNummer
    {
        get => GetValue<int?>(); 
        set => SetValue(value);
    }
    
    public int VereinsdatenId {
        get => GetValue<int>(); 
        set => SetValue(value);
    }

    public TechDatenType Techdaten
    {
        get => GetValue<TechDatenType>(); 
        set => SetValue(value);
    }
    
    public override void ReadValues(VereinsdatenSportarten Item)
    {
        Id = Item.ID;
        // Zeitraum wraps the entity's period type. Bezeichnung and LsbNummer come from the linked
        // Sportart and become null when it is not set.
        Zeitraum = new(Item.Zeitraum);
        SportartId = Item.SportartID;
        Bezeichnung = Item.Sportart?.Bezeichnung;
        LsbNummer = Item.Sportart?.LsbNr;
        VereinsdatenId = Item.VereinsdatenID;
        Techdaten = new();
        // Tech data is copied into a fresh TechDatenType, so later edits stay in the view model
        // until they are written.
        WriteTechDaten(Techdaten, Item.TechDaten);
        ResetChangeTracker();
    }

    /// <summary>
    /// Bezeichnung and LsbNummer are display values and are not written. Tech data is written back
    /// on every call, while the other fields are compared first.
    /// </summary>
    public override void WriteValues(VereinsdatenSportarten Item)
    {
        if (Zeitraum.HasChanges)
            Zeitraum.WriteValues(Item.Zeitraum);
        if (!Equals(SportartId, Item.SportartID))
        {
            Item.SportartID = SportartId;
        }
        if (!Equals(VereinsdatenId, Item.VereinsdatenID))
        {
            Item.VereinsdatenID = VereinsdatenId;
        }
        WriteTechDaten(Item.TechDaten, Techdaten);
    }

    public override bool SupportsTechDaten => true;
}


public class VereinsdatenViewModel: SingleDbDataItemViewModel<Vereinsdaten>
{
    /// <summary>
    /// Resolved only when a dialog opens, so the caller can supply the service lazily.
    /// </summary>
    private readonly Func<IDialogService> GetEditDialog;
    /// <summary>
    /// Null until the first dialog opens; after that it holds the sports sorted by name.
    /// </summary>
    private Sportarten[]? AvailableSportarten;
    /// <summary>
    /// Holds removed rows that already existed, so WriteValues can still pass their deleted tech
    /// data to the entity.
    /// </summary>
    private List<VereinsdatenSportartViewModel> DeletedSportarten { get;} = new();

    public VereinsdatenViewModel(Vereinsdaten item, Func<IDialogService> getEditDialog)
        : base(item)
    {
        this.AddSportartCommand = new RelayCommand(AddSportartExecuted, AddSportartCanExecute);
        this.EditSportartCommand = new RelayCommand<VereinsdatenSportartViewModel>(EditSportartExecuted, EditSportartCanExecute);
        this.DeleteSportartCommand = new RelayCommand<VereinsdatenSportartViewModel>(DeleteSportartExecuted, DeleteSportartCanExecute);
        GetEditDialog = getEditDialog;
    }

    public override bool SupportsTechDaten => true;

    public int Id {
        get => GetValue<int>(); 
        set => SetValue(value);
    }

    public Vereinsarten Vereinsart
    {
        get => GetValue<Vereinsarten>();
        // SetValue runs OnVereinsartChanged after the value changes, keeping SportvereinVisibility
        // in step.
        set => SetValue(value, OnVereinsartChanged);
    }

    public bool Gemeinnützig
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }
    public string? LsbVereinsnummer
    {
        get => GetValue<string>();
        set => SetValue(value);
    }
    public VereinsjahrZeitraumTypeViewModel? Vereinsjahr
    {
        get => GetValue<VereinsjahrZeitraumTypeViewModel>();
        set => SetValue(value);
    }
    
    public Visibility SportvereinVisibility
    {
        get => GetValue<Visibility>();
        set => SetValue(value);
    }

    public ObservableCollection<VereinsdatenSportartViewModel> Sportarten
    {
        get => GetValue<ObservableCollection<VereinsdatenSportartViewModel>>();
        set => SetValue(value);
    }
    
    private void OnVereinsartChanged()
    {
        // The section is visible only for Vereinsarten.Betrieb, the same condition that enables
        // AddSportartCommand.
        var isBetrieb = this.Vereinsart == Vereinsarten.Betrieb;
        this.SportvereinVisibility = isBetrieb.ToVisibility();
    }
    
    public RelayCommand AddSportartCommand
    {
        get => GetValue<RelayCommand>();
        set => SetValue(value);
    }
    public RelayCommand<VereinsdatenSportartViewModel> EditSportartCommand
    {
        get => GetValue<RelayCommand<VereinsdatenSportartViewModel>>();
        set => SetValue(value);
    }    
    public RelayCommand<VereinsdatenSportartViewModel> DeleteSportartCommand
    {
        get => GetValue<RelayCommand<VereinsdatenSportartViewModel>>();
        set => SetValue(value);
    }
    
    private bool AddSportartCanExecute(object a)
    {
        return this.Vereinsart == Vereinsarten.Betrieb;
    }

    private void AddSportartExecuted(object _)
    {
        AddSportartByDialog();
    }

    private void AddSportartByDialog()
    {
        // The new row has ID 0 and points to this club's ID. It joins Sportarten only if the
        // dialog is confirmed.
        var item = new VereinsdatenSportartViewModel(new()
        {
            VereinsdatenID = this.Id,
        });

        if (EditSportartByDialog(item, true) == MessageResult.Cancel)
        {
            return;
        }
        
        this.Sportarten.Add(item);
    }

    private Sportarten[] GetSportarten()
    {
        // The first call loads and stores the array; later calls return the same array without
        // another query.
        return AvailableSportarten ??= LoadSportarten();
    }
    
    private Sportarten[] LoadSportarten()
    {
        // ToArray materializes the rows before the context is disposed at the end of the method.
        using var db = ConnectionManager.NewDataContext();
        return db.Sportarten.OrderBy(s => s.Bezeichnung).ToArray();
    }
    
    private bool EditSportartCanExecute(VereinsdatenSportartViewModel item)
    {
        return item != null;
    }
    
    private void EditSportartExecuted(VereinsdatenSportartViewModel item)
    {
        EditSportart(item);
    }
    
    private void EditSportart(VereinsdatenSportartViewModel item)
    {
        // On Cancel the row is rolled back with RestoreOriginalValues; on OK its values stay
        // changed until WriteValues.
        if (EditSportartByDialog(item) == MessageResult.Cancel)
        {
            item.RestoreOriginalValues();
        }
    }
    
    private MessageResult EditSportartByDialog(VereinsdatenSportartViewModel item, bool isAdd = false)
    {
        var editVm = new SportartEditViewModel(item, GetSportarten());
        // The same dialog serves adding and editing; only the title depends on isAdd.
        return this.GetEditDialog().ShowDialog(MessageButton.OKCancel, isAdd ? "Sportart hinzufügen" : "Sportart bearbeiten", editVm);
    }
    
    private bool DeleteSportartCanExecute(VereinsdatenSportartViewModel item)
    {
        return item != null;
    }
    
    private void DeleteSportartExecuted(VereinsdatenSportartViewModel item)
    {
        DeleteSportartByDialog(item);
    }

    private void DeleteSportartByDialog(VereinsdatenSportartViewModel item)
    {
        // Only a Cancel result stops the removal.
        var result = Msg.Show("Sportarten", "Sportart entfernen","Möchten Sie die ausgewählte Sportart '" + item.Bezeichnung + "' wirklich entfernen?", MsgButtons.OKCancel, MsgIcons.Hinweis2, MsgResult.OK);
        if (result == MsgResult.Cancel)
        {
            return;
        }
        DeleteSportart(item);
    }
    
    private void DeleteSportart(VereinsdatenSportartViewModel item)
    {
        // A row with a database ID has its tech data marked deleted and is queued for WriteValues.
        // A row still at ID 0 is simply dropped, because no entity exists for it yet.
        if (item.Id != 0)
        {
            item.Techdaten.DeletedNow();
            DeletedSportarten.Add(item);
        }
        this.Sportarten.Remove(item);
    }

    public override void ReadValues(Vereinsdaten item)
    {
        this.Id = item.ID;
        // The stored integer is cast to Vereinsarten; a null Gemeinnützig is read as false.
        this.Vereinsart = (Vereinsarten)item.Vereinsart;
        this.Gemeinnützig = item.Gemeinnützig ?? false;
        this.LsbVereinsnummer = item.LsbVereinsnummer;
        this.Vereinsjahr = new(item.Vereinsjahr);
        // Each sport row wraps one entity from the club's collection.
        Sportarten = new(item.VereinsdatenSportarten.Select(vsa => new VereinsdatenSportartViewModel(vsa)).ToArray());
        ResetChangeTracker();
    }

    public override void WriteValues(Vereinsdaten item)
    {
        if (!Equals(item.Vereinsart, Vereinsart))
        {
            item.Vereinsart = (int)Vereinsart;
        }
        if (!Equals(item.Gemeinnützig, Gemeinnützig))
        {
            item.Gemeinnützig = Gemeinnützig;
        }
        if (!Equals(item.LsbVereinsnummer, LsbVereinsnummer))
        {
            item.LsbVereinsnummer = LsbVereinsnummer;
        }
        if (this.Vereinsjahr.HasChanges)
        {
            this.Vereinsjahr.WriteValues(item.Vereinsjahr);
        }
        foreach (var vereinsSportart in this.Sportarten)
        {

            VereinsdatenSportarten vs;
            // A new row gets a new entity added to the club. Existing rows are matched by ID with
            // First, which throws when no entity has that ID.
            if (vereinsSportart.Id == 0)
            {
                vs = new VereinsdatenSportarten();
                item.VereinsdatenSportarten.Add(vs);
            }
            else
            {
                vs = item.VereinsdatenSportarten.First(vs => vs.ID == vereinsSportart.Id);
            }
            vereinsSportart.WriteValues(vs);
        }
        // Deleted rows are written onto their entities so the deleted tech data reaches them; the
        // entities remain in the collection.
        foreach (var sportart in DeletedSportarten)
        {
            var vs = item.VereinsdatenSportarten.First(vs => vs.ID == sportart.Id);
            sportart.WriteValues(vs);
        }
        ResetChangeTracker();
    }
}
