/*
 * Page view model for one person's medical data, with a side menu of five sub-views (medical
 * details, examinations, anamnesis, vaccinations, responsibilities) plus saving, printing, the
 * action menu and the responsibility dialogs. LoadData reads the person id from the load message
 * and makes sure a MedDat row exists for that person. Only then does it evaluate the selected menu
 * item. The PersonId field is shared state: the menu navigation parameters, the print queries and
 * the responsibility view all read it. Saving and the action menu are passed on to whichever
 * sub-view model is current.
 */
using System;
using System.Linq;
using System.Windows;

using Microsoft.EntityFrameworkCore;

using Priletra.Resources;

using Raldero.Components.ActionMenu;
using Raldero.Infrastructure.BaseClasses;
using Raldero.Components.Facts.Chips;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;
using Raldero.Infrastructure.Security;
using Raldero.Types.Enums;

using Priletra.life.Content.MedicalForms;
using Priletra.life.Managers.Responsibilities;
using Priletra.life.data.EntityClasses;
using Priletra.life.ExportImport;
using Priletra.life.Infrastructure;
using Priletra.life.Managers.Permissions;
using Priletra.life.Printing;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using Priletra.life.Content.Personen.MedDat.Models;
using UntersuchungPrintModel = Priletra.life.Content.Personen.MedDat.Models.UntersuchungPrintModel;
using ImpfungPrintModel = Priletra.life.Content.Personen.MedDat.Models.ImpfungPrintModel;
using DiagnosePrintModel = Priletra.life.Content.Personen.MedDat.Models.DiagnosePrintModel;

namespace Priletra.life.Content.MedDat;

public class MedDatPageViewModel : PermissionHamburgerMenuViewModelBase,  ILoadDataAware, ISupportPrinting, ISupportsActionMenu
{
    /// <summary>
    /// Zero until LoadData runs; the menu items read it through lambdas, so they see the id current
    /// at navigation time, not at construction.
    /// </summary>
    private int PersonId;


    /// <summary>
    /// Default print layout and data type that the printing infrastructure reads from this page.
    /// </summary>
    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnMediStammdaten;

    public Priletra.life.Printing.PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

    public MedDatPageViewModel()
    {
        // The menu is built once in the constructor, before any person id is known, which is why
        // the parameters below are deferred.
        HamburgerMenuItems =
            new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());
    }

    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        return new List<IHamburgerMenuBottomBarItem>();
    }

    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {

        return new List<IHamburgerMenuItem>
        {
            new NavigationItem("Medizinische Angaben")
            {
                Glyph = "label-text",
                NavigationTarget = typeof(MedAngabenView),
                NavigationTargetParameter = () => PersonId
            },
            new NavigationItem("Untersuchungen")
            {
                Glyph = "stethoscope-filled", NavigationTarget = typeof(UntersuchungenView)
            },
            new NavigationItem("Anamnese")
            {
                Glyph = "report-medical-filled", NavigationTarget = typeof(AnamneseView)
            },
            new NavigationItem("Impfungen")
            {
                Glyph = "syringe-filled", NavigationTarget = typeof(ImpfungenView)
            },
            new NavigationItem("Zuständigkeiten")
            {
                Glyph = "people-nurse", IsAutoGlyph = false,
                NavigationTarget = typeof(ResponsibilitiesView),
                NavigationTargetParameter = new ResponsibilitiesViewParameter(() => PersonId, typeof(Priletra.life.data.EntityClasses.MedDat), this)
            }

        };
    }

    /// <summary>
    /// Every load request is accepted; no condition is checked.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data) => true;
    public bool IsLoaded { get; set; }
    /// <summary>
    /// Parameters must hold a boxed int, or the cast below throws after the busy indicator is
    /// already set.
    /// </summary>
    public async void LoadData(LoadEventMessage data)
    {

        SetBusy("Medizinische Stammdaten werden abgerufen...");
        PersonId= (int)data.Parameters;
        // Awaited before EvaluateSelectedMenuItem, so the sub-view that opens can rely on a MedDat
        // row for this person.
        await EnsureMedDatEntityAsync();
        EvaluateSelectedMenuItem();
        ClearBusy();
    }

    /// <summary>
    /// Returns true when nothing needs saving, which covers no current data view model or one that
    /// declines the request. Otherwise it returns the sub-view's own SaveData result.
    /// </summary>
    public bool Save()
    {
        NavigationAwareDataViewModelBase toSave = GetCurrentViewModel<NavigationAwareDataViewModelBase>();
        if (toSave == null)
        {
            return true;
        }

        // Saving is requested with the TabChanged reason.
        SaveEventMessage saveEventMessage = new SaveEventMessage(this, SaveReasons.TabChanged);
        if (!toSave.SaveDataRequested(saveEventMessage))
        {
            return true;
        }

        return toSave.SaveData(saveEventMessage);
    }


    #region Print

    public bool OneTimeDefinitionRequest { get; set; }
    public int? PrintSubId { get; set; }
    public bool IsExport { get; set; }

    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }



    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, Priletra.life.Printing.AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {
    }

    /// <summary>
    /// Uses its own data context, disposed in the finally block even if a query throws.
    /// Soft-deleted rows, where TechDaten.Geloescht is set, are excluded from all three child
    /// lists.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        var db = ConnectionManager.NewDataContext();
        try
        {

            // Categories is included so the print model can read it without a tracked context.
            var un = await db.MedDatUntersuchungen.AsNoTracking().Include("Categories")
                .Where(x=>x.MedDatTeilnehmerID == (int)PersonId && !x.TechDaten.Geloescht).ToArrayAsync();
            // For each examination the doctor's display name is looked up by ArztID with two
            // queries, Any and then First, and is an empty string when no contact matches. For
            // example, three examinations cause up to six contact queries.
            var untersuchungen = un.Select(x => new UntersuchungPrintModel(x,db.Kontakte.AsNoTracking().Where(k => k.ID == x.ArztID).Select(a => a.Anzeigename).Any()?db.Kontakte.AsNoTracking().Where(k => k.ID == x.ArztID).Select(a => a.Anzeigename).First():"")).ToArray();

            
            var im = await db.MedDatImpfungen.AsNoTracking().Where(x=>x.MedDatTeilnehmerID == (int)PersonId && !x.TechDaten.Geloescht).ToArrayAsync();
            var impfungen = im.Select(x=>new ImpfungPrintModel(x)).ToArray();
            
            var di = await db.MedDatDiagnosen.AsNoTracking().Where(x=>x.MedDatTeilnehmerID == (int)PersonId && !x.TechDaten.Geloescht).ToArrayAsync();
            var diagnosen = di.Select(x=>new DiagnosePrintModel(x)).ToArray();
            
            // Null if no row exists, and an exception if more than one exists for the person.
            // During load, EnsureMedDatEntityAsync creates one.
            var m = await db.MedDat.AsNoTracking().SingleOrDefaultAsync(x=>x.PersonId == (int)PersonId);
            return new MedDatPrintModel(m,
                untersuchungen,
                impfungen, diagnosen);
        }
        finally
        {
            if (db != null)
            await db.DisposeAsync();
        }
    }

    /// <summary>
    /// Liefert ein NavigationProperties-Objekt zurück welches dem Print übergeben wird, um vom Print aus
    /// auf Attribute zugreifen zu können, welche sich nicht auf dem direkten zu druckenden Entity befinden.
    /// </summary>
    public EntityDataProvider.NavigationProperties GetPrintNavigationParameter()
    {
        // Root "Medizinische_Stammdaten" with three direct navigation children.
        var result = new EntityDataProvider.NavigationProperties("Medizinische_Stammdaten", "")
        {
            "Diagnosen",
            "Impfungen",
            "Medikation"
        };
        // "Arzt" is added on the value returned by adding "Untersuchungen", not at the root, so
        // the doctor is reached through the examinations.
        result.Add("Untersuchungen").Add("Arzt");
        return result;
    }

    /// <summary>
    /// Liefert ein Dictionary,welches benötigte Parameter den Print übergeben werden können.
    /// Sollen keine Parameter übergeben werden, muss hier ein leeres Dictionary zurück gegeben werden.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        return new Dictionary<string, object>();
    }

    #endregion

    #region Überschriebene Methoden
    /// <summary>
    /// Page rights are resolved per person.
    /// </summary>
    public override PageRightZuständigkeitart Zuständigkeitsart => PageRightZuständigkeitart.Person;


    /// <summary>
    /// Prefix under which this page's permission objects are named.
    /// </summary>
    public override string ObjectPrefix => "MedDatPage";
    public override ViewPermission[] GetViewPermissions()
    {
        return PermissionManager.GetMedDataPermissions();
    }

    #endregion

    /// <summary>
    /// Creates a MedDat row that holds only the PersonId when none exists, so the sub-views never
    /// start without a row. Existing rows are left untouched.
    /// </summary>
    private async Task EnsureMedDatEntityAsync()
    {
        // The context is disposed when the method ends, after SaveChangesAsync.
        await using var db = ConnectionManager.NewDataContext();
        if (!await db.MedDat.AnyAsync(x => x.PersonId == (int)PersonId))
        {
            await db.MedDat.AddAsync(new Priletra.life.data.EntityClasses.MedDat { PersonId = (int)PersonId });
            await db.SaveChangesAsync();
        }
    }

    #region ActionMenu

    /// <summary>
    /// Forwards to the current sub-view model, and is null when there is none or it does not
    /// implement ISupportsActionMenu.
    /// </summary>
    public ActionItemBase[] ActionMenuItems { get => GetCurrentViewModel<ISupportsActionMenu>()?.ActionMenuItems; }

    /// <summary>
    /// The page has no context menu of its own.
    /// </summary>
    public ActionItemBase[] ContextMenuItems { get => null; }

    public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }

    #endregion
    #region Zuständigkeiten

    // The responsibility list of this page hands the add, edit and remove of its control to the
    // page, which passes them to the list's view model and shows the edit dialog.
    public void StartAddResponsibility(IEnumerable<Zustaendigkeiten> Zustaendigkeitsarten) =>
        GetCurrentViewModel<ZustaendigkeitenViewModel>()?.OnAddRequired(Zustaendigkeitsarten);

    /// <summary>
    /// Like the add call, this does nothing when the current sub-view is not the responsibility
    /// list.
    /// </summary>
    public void StartEditResponsibility(MedDatZuständigkeiten Entry, IEnumerable<Zustaendigkeiten> Zustaendigkeitsarten) =>
        GetCurrentViewModel<ZustaendigkeitenViewModel>()?.OnEditRequired(Entry, Zustaendigkeitsarten);

    public void ItemRemovedResponsibility() => GetCurrentViewModel<ZustaendigkeitenViewModel>()?.OnItemRemoved();

    /// <summary>
    /// Only the types that ZuständigkeitenManager allows for the given kinds are offered.
    /// </summary>
    public bool AddResponsibilityByDialog(MedDatZuständigkeiten DbItem, IEnumerable<Zustaendigkeiten> Zustaendigkeitsarten) =>
        StartResponsibilityByDialog("Zuständigkeit hinzufügen", DbItem, ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(Zustaendigkeitsarten));

    /// <summary>
    /// The type of the edited entry stays selectable even if it would otherwise be filtered out.
    /// </summary>
    public bool EditResponsibilityByDialog(MedDatZuständigkeiten DbItem, IEnumerable<Zustaendigkeiten> Zustaendigkeitsarten) =>
        StartResponsibilityByDialog("Zuständigkeit bearbeiten", DbItem, ZuständigkeitenManager.Instance.GetAllowedZuständigkeiten(Zustaendigkeitsarten, new[] { DbItem.Zustaendigkeit.InternArt.Value }));

    /// <summary>
    /// Values are written to the entry only on OK; on cancel it is left unchanged.
    /// </summary>
    private bool StartResponsibilityByDialog(string Title, MedDatZuständigkeiten DbItem, IEnumerable<Zustaendigkeiten> FilteredZuständigkeiten)
    {
        // The dialog edits this wrapper, not the entity, so cancelling needs no rollback.
        var Item = new MedDataResponsiblityViewModel(DbItem);
        // Each allowed type is wrapped for the dialog's selection list.
        var ViewModel = new ResponsibilityEditViewModel<MedDatZuständigkeiten>(Item, FilteredZuständigkeiten.Select(x => new ResponsibilityTypeViewModel(x)));
        // The dialog service is resolved by the key "ResponsibilityEditDialog", and any result
        // other than OK, including closing the window, returns false.
        if (DevExpress.Mvvm.DialogServiceExtensions.ShowDialog(GetService<DevExpress.Mvvm.IDialogService>("ResponsibilityEditDialog"), DevExpress.Mvvm.MessageButton.OKCancel, Title, ViewModel) != DevExpress.Mvvm.MessageResult.OK)
            return false;
        // The true result tells the caller that the entry now holds the edited values.
        Item.WriteValues(DbItem);
        return true;
    }

    #endregion
}
