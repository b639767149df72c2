/*
 * Plain property-bag models for assignments, their stages, locations and participants carry data
 * only, with no logic of their own. DebitorEditViewModel wraps one responsibility item and picks
 * its label and content mode from that item's runtime type. DebitorSelectViewModel queries the
 * non-deleted AuftraegeDebitoren rows of one assignment id, wraps each in a DebitorViewModel and
 * preselects the first. Its ActionCommand closes the hosting DevExpress dialog through its default
 * button. Loading starts in the constructor and finishes asynchronously, so Items and SelectedItem
 * are set only after the query returns.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Windows;
using Priletra.life.Components;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Collections;
using Raldero.Components.UI;
using Raldero.Infrastructure.Messages;
using Raldero.Components.Commands;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Priletra.life.Content.Teilnahme.ViewModels;

namespace Priletra.life.Content.Personen.Teilnahme;

public class AuftragAbschnittModel
{
    public int? ID { get; set; }
    public string Bezeichnung { get; set; }
    public ZeitraumType Zeitraum { get; set; }
    public string Kuerzel { get; set; }
}

public class AuftragModel
{
    public int ID { get; set; }
    public string Anzeigename { get; set; }
    public AuftraegeTypen Typ { get; set; }
    public int? StandortID { get; set; }
    public bool EmawAktiv { get; set; }
    public bool VerwendetStufen { get; set; }
    /// <summary>
    /// Stage entries for the assignment; an entry's ID is nullable, so a stage may have no database
    /// id.
    /// </summary>
    public AuftragAbschnittModel[] Stufen { get; set; }
    public bool AutoAw { get; set; }
}

public class StandortModel
{
    public int ID { get; set; }
    public string Anzeigename { get; set; }
    public AdressenType Anschrift { get; set; }
}

public class TnModel
{
    public int TnID { get; set; }
    public int? TvID { get; set; }
    public int? AuftragID { get; set; }
    public NameType Name { get; set; }
    public int? DokuID { get; set; }
    public ZeitraumType FoerderZeitraum { get; set; }
    public ZeitraumType Zeitraum { get; set; }
    public bool EmawAktiv { get; set; }
    public Raldero.Types.Enums.Teilnahmestatus Status { get; set; }
    public DateTime StatusSeit { get; set; }
    public bool IsAGH { get; set; }
    public bool IsAutoAw { get; set; }
    public int? TypID { get; set; }
    public int? Geschlecht { get; set; }
    public bool HasActiveTyp { get; set; }
    public bool HasAGHAbrechnung { get; set; }
    public int? BetreuerID { get; set; }
    public bool NeedsAGHAustritt { get; set; }
    public bool NeedsRueckmeldungKontakt { get; set; }
    public bool CanSendRueckmeldungKontakt { get; set; }
    public bool NeedsEintrittNichtAntritt { get; set; }
    public int? AktAuftragStufeID { get; set; }
    public bool PhaseI { get; set; }
    public bool PhaseIEnded { get; set; }
}

/// <summary>
/// Wraps a responsibility item for an edit dialog; change tracking is switched off, so edits here
/// are not tracked by this view model.
/// </summary>
public class DebitorEditViewModel : ViewModelBase
{
    public DebitorEditViewModel(TnDebitorResponsibilityViewModel item)
    {
        Data = item;
    }

    public TnDebitorResponsibilityViewModel Data { get => GetValue<TnDebitorResponsibilityViewModel>(); set => SetValue(value); }
    /// <summary>
    /// An "is" test, so TnMbResponsibilityViewModel and any subclass of it get the first text and
    /// every other item type gets the second.
    /// </summary>
    public string LabelText => Data is TnMbResponsibilityViewModel ? "Maßnahmebetreuung:" : "Kosten-/Bedarfsträger:";
    public string ContentMode => Data is TnMbResponsibilityViewModel ? "Kontakt" : "AuftragDebitor";
    protected override bool ChangeTrackingEnabled => false;
}

public class DebitorSelectViewModel : ListDataItemsViewModel<Auftrag.Stammdaten.DebitorViewModel>
{
    /// <summary>
    /// The command is created before LoadData so it exists when the load finishes and sets
    /// SelectedItem.
    /// </summary>
    public DebitorSelectViewModel(int auftragId)
    {
        ActionCommand = new RelayCommand<object>(ActionCommandExecuted, ActionCommandCanExecute);

        // LoadData is async void: the constructor returns at once and Items stays unset until the
        // query completes. The id travels as the message parameter and is cast back to int there.
        LoadData(new LoadEventMessage(this, LoadReasons.Settings, auftragId));
    }

    public RelayCommand<object> ActionCommand { get; }
    /// <summary>
    /// Enabled only while an item is selected; with no debtor rows SelectedItem stays null and the
    /// command is disabled.
    /// </summary>
    private bool ActionCommandCanExecute(object parameter) => SelectedItem != null;
    private void ActionCommandExecuted(object parameter)
    {
        // Both casts throw if the window service is not a CurrentWindowService or the window is
        // not a ThemedWindow.
        var owner = (DevExpress.Xpf.Core.ThemedWindow)((DevExpress.Mvvm.UI.CurrentWindowService)GetService<DevExpress.Mvvm.ICurrentWindowService>()).ActualWindow;
        // Single throws unless exactly one dialog button is marked as default.
        owner.CloseDialog(owner.ActualDialogButtons.OfType<DevExpress.Mvvm.UICommand>().Single(x => x.IsDefault));
    }

    public override async void LoadData(LoadEventMessage e)
    {
        SetBusy("Debitoren werden abgerufen...");

        try
        {
            // A parameter that is not a boxed int throws InvalidCastException here; the finally
            // block still clears the busy state.
            var tmp = await LoadDataAsync((int)e.Parameters);

            Items = new ObservableCollection<Auftrag.Stammdaten.DebitorViewModel>(tmp.Select(x => new Auftrag.Stammdaten.DebitorViewModel(x)));

            // Null when the query returns no rows.
            SelectedItem = Items.FirstOrDefault();
        }
        finally
        {
            ClearBusy();
        }
    }

    /// <summary>
    /// Opens a fresh data context for each call and disposes it when the method ends. AsNoTracking
    /// loads read-only rows, and rows flagged as deleted in TechDaten are skipped.
    /// </summary>
    private static async Task<AuftraegeDebitoren[]> LoadDataAsync(int projectId)
    {
        await using var db = ConnectionManager.NewDataContext(nameof(LoadDataAsync));
        return await db.AuftraegeDebitoren.AsNoTracking().Where(x => x.AuftragID == projectId && !x.TechDaten.Geloescht).ToArrayAsync();
    }
    /// <summary>
    /// All three overrides report success; SaveData writes nothing.
    /// </summary>
    public override bool LoadDataRequested(LoadEventMessage data) => true;
    public override bool SaveDataRequested(SaveEventMessage data) => true;
    public override bool SaveData(SaveEventMessage data) => true;
}
