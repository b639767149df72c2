/*
 * Drives the page that shows a person's group assignments and attribute entries as two
 * hamburger-menu sections. LoadData stores the page parameters, rebuilds the menu items from them
 * and restores the selection. Most other members read those stored parameters, so LoadData has to
 * run first. Commands and Save act on whichever child view model is currently shown. For printing,
 * it describes which navigation properties the report includes and builds a print model from
 * group, assignment and attribute data loaded through GruppenzuordnungenManager.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Commands;
using Raldero.Components.Extensions;
using Raldero.Components.HamburgerMenu;
using Raldero.Infrastructure.Extensions;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Types.Enums;
using Priletra.life.Content.Gruppenzuordnung.Models;
using Priletra.life.Content.Gruppenzuordnung.Models.Printing;
using Priletra.life.Content.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Priletra.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using MenuItem = Raldero.Components.HamburgerMenu.Models.ContentItemModelWithBase;

namespace Priletra.life.Content.Gruppenzuordnung;

public class TnGruppenzuordnungPageViewModel : HamburgerMenuViewModelBase, ILoadDataAware, ISupportPrinting
{
    #region Commands
    /// <summary>
    /// Opens the group configuration page for the person's group type.
    /// </summary>
    public RelayCommand GoToGruppenCommand;
    #endregion


    /// <summary>
    /// Stored by LoadData and null until then; InitializeMenuItems, the commands and
    /// GetPrintDataAsync read it.
    /// </summary>
    private GruppenzuordnungPageParams receivedParameters;
    /// <summary>
    /// Snapshot of MainModule's active-registration state taken at load; it decides whether the
    /// Merkmale entry is visible.
    /// </summary>
    private bool showMerkmale;

    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnGruppenzuordnung;

    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Teilnahme;

    public TnGruppenzuordnungPageViewModel()
    {
        GoToGruppenCommand = new RelayCommand(GoToGruppenCommandExecuted);
        EditFieldsCommand = new RelayCommand(EditFieldsCommandExecuted, EditFieldsCommandCanExecute);
        AddGruppenzuweisungCommand = new RelayCommand(AddGruppenzuweisungCommandExecuted, AddGruppenzuweisungCommandCanExecute);
    }

    /// <summary>
    /// The page has no bottom bar, so an empty list is returned.
    /// </summary>
    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        return new List<IHamburgerMenuBottomBarItem>();
    }

    /// <summary>
    /// Needs LoadData to have stored receivedParameters. The Merkmale item is always created and
    /// only hidden, so Navigate(typeof(MerkmaleView)) still finds it.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        var gruppenzuordungenParams = new GruppenzuordnungViewParams(this.receivedParameters.TnData, this.receivedParameters.ActiveRegistration);
        var merkmaleParams = new MerkmaleViewParams(this.receivedParameters.ReadonlyTvStatus, this.receivedParameters.IsReadOnly, this.receivedParameters.ActiveRegistration);

        return new List<IHamburgerMenuItem>()
        {
            new NavigationItem("Gruppenzuordnungen")
            {
                Glyph = "user-group",
                NavigationTarget = typeof(GruppenzuordnungView),
                NavigationTargetParameter = gruppenzuordungenParams
            },

            new NavigationItem("Merkmale")
            {
                Glyph = "user-info",
                NavigationTarget = typeof(MerkmaleView),
                NavigationTargetParameter = merkmaleParams,
                Visibility = showMerkmale.ToVisibility()
            }


        };
    }

    /// <summary>
    /// Rebuilding the menu replaces the item instances, so a previous selection is mapped to the
    /// new item with the same Content. For example, a selected "Merkmale" becomes the new
    /// "Merkmale" item. First throws if none matches. With no prior selection, the first item,
    /// Gruppenzuordnungen, is chosen.
    /// </summary>
    private void EvaluateSelectedMenuItem()
    {
        if (HamburgerMenuSelectedItem != null)
        {
            HamburgerMenuSelectedItem = HamburgerMenuItems.First(x => ((NavigationItem)x).Content == ((NavigationItem)HamburgerMenuSelectedItem).Content);
            return;
        }

        HamburgerMenuSelectedItem = HamburgerMenuItems.FirstOrDefault();
    }

    internal void Navigate(Type Target)
    {
        // Single throws unless exactly one item has this target; the menu holds one item per view
        // type.
        HamburgerMenuSelectedItem = HamburgerMenuItems.OfType<NavigationItem>().Single(x => x.NavigationTarget == Target);
    }

    public void LoadData(LoadEventMessage data)
    {
        SetBusy("Gruppenzuordnungen werden abgerufen...");

        // The parameters and showMerkmale must be set before InitializeMenuItems, which reads
        // both.
        this.receivedParameters = (GruppenzuordnungPageParams)data.Parameters;
        this.showMerkmale = MainModule.TeilnehmerOperations.HasActiveRegistration;

        HamburgerMenuItems = new(InitializeMenuItems());
        EvaluateSelectedMenuItem();

        ClearBusy();
    }

    /// <summary>
    /// Always true, so every load request proceeds.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data)
    {
        return true;
    }
    public bool IsLoaded { get; set; }
    /// <summary>
    /// With no current child view model of this base type there is nothing to save, so the result
    /// is true. If the child declines to save, the result is also true; otherwise SaveData's result
    /// is returned. MerkmaleViewModel returns true for both calls.
    /// </summary>
    public bool Save()
    {
        NavigationAwareDataViewModelBase currentModel = GetCurrentViewModel<NavigationAwareDataViewModelBase>();

        if (currentModel == null)
        {
            return true;
        }

        SaveEventMessage saveEventMessage = new SaveEventMessage(this);

        return !currentModel.SaveDataRequested(saveEventMessage) || currentModel.SaveData(saveEventMessage);
    }

    #region Navigation


    private void GoToGruppenCommandExecuted(object param)
    {
        //Typzuordnung: true = Teilnehmer; false = Mitarbeiter
        var typeTn = receivedParameters.TnData.IsTeilnehmer;
        // IsTeilnehmer selects both the group type and the page title; false is treated as
        // Mitarbeiter.
        var gArt = typeTn ? GruppenArt.Teilnehmer : GruppenArt.Mitarbeiter;
        var pageTitle = typeTn ? "Tn-Gruppen konfigurieren" : $"Mitarbeitergruppen konfigurieren";

        // The group type goes to the target page as its single parameter.
        MainModule.NavigateTo(typeof(GruppenzuordnungPage), [gArt], pageTitle);
    }

    #endregion NavigationHelpers

    #region Merkmale Control

    public RelayCommand EditFieldsCommand;

    /// <summary>
    /// The null-conditional keeps the command disabled, rather than throwing, before LoadData has
    /// run.
    /// </summary>
    private bool EditFieldsCommandCanExecute(object param) => receivedParameters?.ActiveRegistration is not null;

    private void EditFieldsCommandExecuted(object param) => MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), [typeof(TnGruppenzuordnungPage)], "Einstellungen für die Merkmale");


	#endregion

	#region Gruppenzuordnung
	public RelayCommand AddGruppenzuweisungCommand;
	
	/// <summary>
	/// Requires the permission and that the Gruppenzuordnungen section is showing, because only
	/// then is the current view model a GruppenzuordnungViewModel.
	/// </summary>
	private bool AddGruppenzuweisungCommandCanExecute(object param) => PermissionManager.AllowCommand<TnGruppenzuordnungPage>(TnGruppenzuordnungPage.AddAssignmentCommand) && GetCurrentViewModel<GruppenzuordnungViewModel>() != null;

	/// <summary>
	/// Relies on CanExecute having confirmed that the current view model exists.
	/// </summary>
	private void AddGruppenzuweisungCommandExecuted(object param) => this.GetCurrentViewModel<GruppenzuordnungViewModel>().AddGruppenzuweisung();
	#endregion Gruppenzuordnung

	public int? PrintSubId { get; set; }
    public bool OneTimeDefinitionRequest { get; set; }
    public bool IsExport { get; set; }

    /// <summary>
    /// Builds the inclusion tree for printing: a root with a Gruppen node and a Merkmale node.
    /// Under Gruppen, each of the four scopes (Auftrag, global, Mandant, Standort) adds a pair of
    /// entries: the assigned groups and the Rest groups. The names are plain strings, so the
    /// compiler does not check them against model members.
    /// </summary>
    public NavigationProperties GetPrintNavigationParameter()
    {
        var navPropInclusionTree = new NavigationProperties("Gruppenzuordnungen");

        var np = navPropInclusionTree.Add("Gruppen", string.Empty, string.Empty);

        // Aufträge
        np.Add("AuftragGroups", "Auftragsabhängig_zugeordnet", "Auftragsabhängig_zugeordnet");
        np.Add("AuftragGroupsRest", "Auftragsabhängig_mögliche", "Auftragsabhängig_mögliche");

        // Global
        np.Add("GlobalGroups", "Mandantübergreifend_zugeordnet", "Mandantübergreifend_zugeordnet");
        np.Add("GlobalGroupsRest", "Mandantübergreifend_mögliche", "Mandantübergreifend_mögliche");

        // Mandant
        np.Add("MandantGroups", "Mandantabhängig_zugeordnet", "Mandantabhängig_zugeordnet");
        np.Add("MandantGroupsRest", "Mandantabhängig_mögliche", "Mandantabhängig_mögliche");

        // Standort
        np.Add("StandortGroups", "Standortabhängig_zugeordnet", "Standortabhängig_zugeordnet");
        np.Add("StandortGroupsRest", "Standortabhängig_mögliche", "Standortabhängig_mögliche");

        navPropInclusionTree.Add("Merkmale");

        return navPropInclusionTree;
    }

    /// <summary>
    /// No extra print variables are supplied.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables() => new Dictionary<string, object>();

    /// <summary>
    /// One context serves the group and assignment queries. LoadDynGroups is synchronous and takes
    /// no context. The registration's attribute entries are loaded only when an active registration
    /// exists, and tnVerlauf stays null otherwise.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        var groupAssignmentsManager = GruppenzuordnungenManager.Instance;
        var art = groupAssignmentsManager.GetGruppenArt(receivedParameters.TnData);
        await using var db = ConnectionManager.NewDataContext();

        var tnGruppen = await groupAssignmentsManager.LoadGruppenAsync(db,receivedParameters.ActiveRegistration, receivedParameters.TnData, art);
        var dynGroups = groupAssignmentsManager.LoadDynGroups(receivedParameters.ActiveRegistration, receivedParameters.TnData, art);
        var assignments = await groupAssignmentsManager.LoadAssignmentsAsync(db, receivedParameters.ActiveRegistration, receivedParameters.TnData.ID);

        var tnVerlauf = receivedParameters.ActiveRegistration is null
            ? null
            : await db.Teilnahmeverlauf.Include(nameof(Teilnahmeverlauf.FilterfelderTnEintraege)).FirstOrDefaultAsync(x => x.ID == receivedParameters.ActiveRegistration.ID);

        // Maps each Filterfeld to an FFeld with this registration's entry. Eintrag is null without
        // a registration or a matching entry, and FirstOrDefault takes the first of several.
        // Feldname falls back to the name derived from Bezeichnung, cut to 50 characters. Select
        // is deferred, so the FFeld items are built only when the sequence is enumerated.
        var ffelder = Listings.Filterfelder.Select(x => new FFeld
        {
            Bezeichnung = x.Bezeichnung,
            Feldname = x.Feldname ?? x.Bezeichnung.AsVariableName().TrimString(50),
            Eintrag = tnVerlauf?.FilterfelderTnEintraege.Where(f => f.FilterfeldID == x.ID).Select(f => f.Eintrag).FirstOrDefault(),
            Einträge = x.Eintraege,
            FreieEingabe = x.FreieEingabe,
            Typ = x.Typ
        });

        return new GruppenzuordnungPrintModel
        (
            tnGruppen,
            ffelder,
            assignments,
            dynGroups
        );
    }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
        // Nothing to do
    }

    /// <summary>
    /// Returns a completed task, so an awaiting caller continues right away.
    /// </summary>
    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
        // Nothing to do
    }

    public void PrintFinished(object sender, EventArgs e)
    {
        // Nothing to do
    }
}
