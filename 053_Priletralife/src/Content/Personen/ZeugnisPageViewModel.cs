/*
 * Shows one participation record's certificates as a hamburger menu and keeps that menu, the
 * certificate list and two chart view models in step. LoadData reads the certificates for the
 * record id it receives and wraps each in a ZeugnisViewModel. It then builds the menu: one item
 * per certificate, a placeholder when there are none, the add command, a separator and the Verlauf
 * and Fächervergleich views. Adding or removing a certificate changes the menu collection and
 * ZeugnisViewModelArray together, then sends the new id list to both chart view models. The
 * printing members read the same array, so LoadData has to run before them or before any command.
 */
using DevExpress.Data.Filtering;
using DevExpress.Utils;

using DevExpress.Xpf.Editors.Settings;

using Microsoft.EntityFrameworkCore;

using Raldero.Components.Commands;

using Raldero.Components.Dialogs;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;

using Raldero.Infrastructure.Interfaces;
using Raldero.Infrastructure.Messages;

using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

using Priletra.life.data.EntityClasses;

using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.life.Navigation;
using Priletra.life.Options;
using Priletra.life.Printing;
using Priletra.Navigator;

using System;

using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Data;

using System.Linq;

using System.Threading.Tasks;

using System.Windows;

using System.Windows.Media;

using System.Xml.Linq;

using System.Xml.Serialization;

using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;

namespace Priletra.life.Content.Personen;

/// <summary>
/// Passes itself as the last constructor argument to each ZeugnisViewModel and ZeugnisDataViewModel
/// it creates.
/// </summary>
public class ZeugnisPageViewModel : HamburgerMenuViewModelBase, ILoadDataAware, ISupportPrinting
{
    private VerlaufViewModel VerlaufViewModel;

    /// <summary>
    /// Each change builds a new array instead of editing this one. The order is load order, with
    /// newly added certificates at the end, and the id lists for the charts and the print models
    /// come from it.
    /// </summary>
    public ZeugnisViewModel[] ZeugnisViewModelArray;

    private FächervergleichViewModel VergleichViewModel;

    /// <summary>
    /// One shared instance. It is inserted when no certificate item is left and removed by
    /// reference once one is added.
    /// </summary>
    NavigationItem keineZeugnisseItem;

    /// <summary>
    /// Looked up once per type and shared by every instance of the page.
    /// </summary>
    private static readonly Brush GreenBrush = App.GetBrush("QlGreenDark", true);
    private static readonly Brush YellowBrush = App.GetBrush("QlYellowLight", true);
    private static readonly Brush GrayBrush = App.GetBrush("QlGrayMedium", true);
    private static readonly Brush BlackBrush = App.GetBrush("Black", true);
    private readonly Thickness DefaultBorderThickness = new Thickness(1);



    public PrintDocument PrintDocument { get; set; } = PrintDocument.TnZeugnisse;

    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Person;

    /// <summary>
    /// The placeholder opens KeinZeugnisView and gets this page as its navigation parameter.
    /// </summary>
    public ZeugnisPageViewModel()
    {
        AddZeugnisCommand = new RelayCommand<object>(AddZeugnisCommandExecuted, AddZeugnisCommandCanExecute);
        DeleteZeugnisCommand = new RelayCommand<object>(DeleteZeugnisCommandExecuted, DeleteZeugnisCommandCanExecute);
        DocumentZeugnisCommand = new RelayCommand<object>(DocumentZeugnisCommandExecuted, DocumentZeugnisCommandCanExecute);
        AddVorlageCommand = new RelayCommand<object>(AddVorlageCommandExecuted, AddVorlageCommandCanExecute);
        NavigateToSettingsCommand = new(NavigateToSettingsCommandExecuted, NavigateToSettingsCommandCanExecute);

        keineZeugnisseItem = new NavigationItem(new NavigationItemContent("Übersicht"))
        {
            NavigationTarget = typeof(KeinZeugnisView),
            NavigationTargetParameter = this,
            Glyph = "?",
            GlyphBackground = GrayBrush,
            GlyphBorderThickness = DefaultBorderThickness,
            IsAutoGlyph = true,
            AutoGlyphType = AutoIconGeometryType.Third
        };
    }

    public RelayCommand<object> AddZeugnisCommand { get; set; }
    public RelayCommand<object> DeleteZeugnisCommand { get; set; }
    public RelayCommand<object> DocumentZeugnisCommand { get; set; }
    public RelayCommand<object> AddVorlageCommand { get; set; }

    /// <summary>
    /// Loads the current client's templates that are not marked deleted, sorted by name, and shows
    /// them in a selection dialog. A null result means the dialog was cancelled and nothing is
    /// created. Otherwise a new record is made for the active registration, stamped with the
    /// current time, and a template is applied if one was chosen. The record is then saved, added
    /// to the menu and selected.
    /// </summary>
    private async void AddZeugnisCommandExecuted(object param)
    {

        await using var db = ConnectionManager.NewDataContext();

        var vorlagen = db.ZeugnisseVorlagen
        .Where(x => x.MandantID == Identity.IdentityManager.ClientId && !x.TechDaten.Geloescht)
        .OrderBy(v => v.Bezeichnung)
        .ToArray();

        var vorlagenitems = vorlagen
            .Select(x => new KeyValuePair<int, string>(x.ID, x.Bezeichnung))
            .ToList();

        // The -1 entry lets "no template" differ from a cancelled dialog, which returns null.
        vorlagenitems.Insert(0, new(-1, "Keine Vorlage"));

        int? selectedId = Dialog.ShowSelectDialog<int?>(
            typeof(ChooseListPage),
            "Vorlage auswählen",
            new DialogSettings
            {
                FixedWidth = 600,
                FixedHeight = 400
            },
            vorlagenitems.ToArray()
        );



        if (selectedId is null)
            return;

        var date = DateTime.Now;

        var data = new Zeugnisse
        {
            TeilnahmeverlaufID = MainModule.TeilnehmerOperations.GetActiveRegistration().ID,
            Ausstellungsdatum = date

        };
        ZeugnisDataViewModel dataVm = new ZeugnisDataViewModel(this, data);

        ZeugnisAddNewHelper dialogVm = new ZeugnisAddNewHelper(dataVm);

        // The id comes from a list built from the same in-memory array, so Single finds exactly
        // that template.
        if (selectedId != -1)
            await dialogVm.ApplyVorlage(vorlagen.Single(x => x.ID == selectedId));

        // The view model is built after this save, so it reads the ID, name and date that dataVm
        // holds at that point.
        dialogVm.SaveZeugnis();

        // If the record has no name, its date is used as the label: a date in March gives "03/"
        // followed by the four-digit year.
        var zeugnisvm = new ZeugnisViewModel(dataVm.ID, dataVm.Zeugnisname ?? dataVm.Ausstellungsdatum?.ToString("MM/yyyy"), dataVm.Ausstellungsdatum, this);
        var navItem = AddZeugnisMenuItem(zeugnisvm);

        HamburgerMenuSelectedItem = navItem;

        // The list is rebuilt and both charts get the full id list, so the new certificate shows
        // up in Verlauf and Fächervergleich.
        var zeugnisse = ZeugnisViewModelArray.ToList();
        zeugnisse.Add(zeugnisvm);
        ZeugnisViewModelArray = zeugnisse.ToArray();

        var ids = ZeugnisViewModelArray.Select(x => x.ZeugnisId).ToArray();

        VergleichViewModel.UpdateZeugnisIDs(ids);
        VerlaufViewModel.UpdateZeugnisIDs(ids);

    }

    /// <summary>
    /// Adding is gated by the edit permission, not a separate add permission.
    /// </summary>
    public bool AddZeugnisCommandCanExecute(object param) => PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.EditZeugnisCommand);

    /// <summary>
    /// Acts only when the selected menu item opens a certificate, and leaves the deletion itself to
    /// that certificate's view model.
    /// </summary>
    private void DeleteZeugnisCommandExecuted(object param)
    {
        if (HamburgerMenuSelectedItem is NavigationItem navItem && navItem.NavigationTargetParameter is ZeugnisViewModel zeugnisVm)
        {
            zeugnisVm.DeleteZeugnis();
        }
    }

    /// <summary>
    /// The placeholder and the chart items carry other parameters, so this command is disabled
    /// while they are selected, whatever the permission.
    /// </summary>
    private bool DeleteZeugnisCommandCanExecute(object param)
    {
        return
            HamburgerMenuSelectedItem is NavigationItem navItem
            && navItem.NavigationTargetParameter is ZeugnisViewModel
            && PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.DelZeugnisCommand);
    }

    /// <summary>
    /// Same guard as delete: the takeover runs only on the certificate whose item is selected.
    /// </summary>
    private void DocumentZeugnisCommandExecuted(object param)
    {
        if (HamburgerMenuSelectedItem is NavigationItem navItem && navItem.NavigationTargetParameter is ZeugnisViewModel zeugnisVm)
        {
            zeugnisVm.UebernahmeZeugnis();
        }
    }

    private bool DocumentZeugnisCommandCanExecute(object param)
    {
        return
            HamburgerMenuSelectedItem is NavigationItem navItem
            && navItem.NavigationTargetParameter is ZeugnisViewModel
            && PermissionManager.AllowCommand<ZeugnisPage>(ZeugnisPage.UebernahmeCommand);
    }

    private void AddVorlageCommandExecuted(object param)
    {
        if (HamburgerMenuSelectedItem is NavigationItem navItem && navItem.NavigationTargetParameter is ZeugnisViewModel zeugnisVm)
        {
            zeugnisVm.SaveVorlage();
        }
    }

    /// <summary>
    /// Saving a template is gated by the save permission of the predefined data page, not by a
    /// certificate command.
    /// </summary>
    private bool AddVorlageCommandCanExecute(object param)
    {
        return
            HamburgerMenuSelectedItem is NavigationItem navItem
            && navItem.NavigationTargetParameter is ZeugnisViewModel
            && PermissionManager.AllowSavePage<Options.PredefinedDataPage>();
    }

    /// <summary>
    /// Returns the certificate items first, then the placeholder if the list is empty, "Neues
    /// Zeugnis", the separator, and finally Verlauf and Fächervergleich. AddZeugnisMenuItem depends
    /// on this layout.
    /// </summary>
    public override IList<IHamburgerMenuItem> InitializeMenuItems()
    {
        NavigationItem[] zeugnisNavItemArray = ZeugnisViewModelArray
            .Select((x, i) =>
            {
                return new NavigationItem(new NavigationItemContent(x.Zeugnisname))
                {
                    ToolTipText = x.Zeugnisname,
                    AutoGlyphType = AutoIconGeometryType.Second,
                    IsAutoGlyph = true,
                    Glyph = x.Ausstellungsdatum.GetValueOrDefault().ToString("M'/'yy"),
                    GlyphBackground = YellowBrush,
                    GlyphForeground = BlackBrush,
                    GlyphBorderThickness = DefaultBorderThickness,
                    GlyphFontSize = 11,
                    GlyphFontWeight = FontWeights.DemiBold,
                    GlyphCornerRadius = new CornerRadius(4),
                    NavigationTarget = typeof(ZeugnisView),
                    NavigationTargetParameter = x
                };
            })
            .ToArray();

        List<IHamburgerMenuItem> items = new()
        {
            new CommandItem("Neues Zeugnis")
            {
                Glyph = "symbol-add",
                Command = AddZeugnisCommand,
                GlyphForeground = GreenBrush
            },
            new SeparatorItem()
        };

        List<IHamburgerMenuItem> items2 = new()
        {
            new NavigationItem("Verlauf")
            {
                Glyph = "charts-line-color",
                NavigationTarget = typeof(VerlaufView),
                NavigationTargetParameter = VerlaufViewModel
            },
            new NavigationItem("Fächervergleich")
            {
                Glyph = "chart-radar",
                NavigationTarget = typeof(FächervergleichView),
                NavigationTargetParameter = VergleichViewModel
            }
        };

        // The placeholder goes in front of the add command. With no certificate items before it,
        // it ends up as the first menu entry.
        if (zeugnisNavItemArray.Length == 0)
        {
            items.Insert(0, keineZeugnisseItem);

        }
        return zeugnisNavItemArray.Concat(items).Concat(items2).ToArray();
    }


    /// <summary>
    /// Styles the item with less detail than InitializeMenuItems: a different glyph type and no
    /// foreground or font settings. A missing date leaves the glyph null.
    /// </summary>
    private NavigationItem AddZeugnisMenuItem(ZeugnisViewModel zeugnis)
    {
        NavigationItem navItem = new NavigationItem(zeugnis.Zeugnisname)
        {
            Content = zeugnis.Zeugnisname,
            ToolTipText = zeugnis.Zeugnisname,
            AutoGlyphType = AutoIconGeometryType.Third,
            IsAutoGlyph = true,
            GlyphBackground = YellowBrush,
            GlyphBorderThickness = DefaultBorderThickness,
            Glyph = zeugnis.Ausstellungsdatum?.ToString("M'/'yy"),
            NavigationTarget = typeof(ZeugnisView),
            NavigationTargetParameter = zeugnis
        };

        if (HamburgerMenuItems.Any(x => x is SeparatorItem))
        {
            var separator = HamburgerMenuItems.First(x => x is SeparatorItem);

            // Insert the new item in front of the item preceding the separator
            int insertIndex = HamburgerMenuItems.IndexOf(separator);
            // With two certificates the layout is [Z1, Z2, Neu, Separator, ...]. The separator is
            // at index 3, so the new item goes in at index 2, after the last certificate and
            // before the add command.
            HamburgerMenuItems.Insert(insertIndex - 1, navItem);
        }
        else
        {

            HamburgerMenuItems.Add(navItem);
        }

        // Calling Remove when the placeholder is not in the collection has no effect.
        HamburgerMenuItems.Remove(keineZeugnisseItem);

        return navItem;
    }

    /// <summary>
    /// Finds the item by the view model's reference and updates only its glyph; the label text
    /// stays as it was. If no item matches, nothing happens.
    /// </summary>
    public void ZeugnisDateChanged(ZeugnisViewModel zeugnis)
    {
        var navItem = HamburgerMenuItems.FirstOrDefault(i => i is NavigationItem item && item.NavigationTargetParameter is ZeugnisViewModel vm && vm == zeugnis) as NavigationItem;
        if (navItem != null)
        {
            navItem.Glyph = zeugnis.Ausstellungsdatum?.ToString("M'/'yy");
        }
    }

    /// <summary>
    /// navItem must be a NavigationItem, or the cast gives null and reading its parameter throws.
    /// Both the menu and the array lose the entry, and both charts get the shorter id list.
    /// </summary>
    public void RemoveZeugnis(IHamburgerMenuItem navItem)
    {
        HamburgerMenuItems.Remove(navItem);
        var zeugnisVm = ((navItem as NavigationItem)!).NavigationTargetParameter as ZeugnisViewModel;
        var zvmlist = ZeugnisViewModelArray.ToList();
        zvmlist.Remove(zeugnisVm!);
        ZeugnisViewModelArray = zvmlist.ToArray();

        var ids = ZeugnisViewModelArray.Select(x => x.ZeugnisId).ToArray();
        VergleichViewModel.UpdateZeugnisIDs(ids);
        VerlaufViewModel.UpdateZeugnisIDs(ids);

        // Once the last certificate item is gone, the placeholder goes back to the top.
        if (HamburgerMenuItems.Count(x => x is NavigationItem item && item.NavigationTargetParameter is ZeugnisViewModel) == 0)
        {
            HamburgerMenuItems.Insert(0, keineZeugnisseItem);
        }
    }

    /// <summary>
    /// The only bottom-bar entry is a gear button that opens the settings page.
    /// </summary>
    public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
    {
        List<IHamburgerMenuBottomBarItem> items = new()
        {
            new BottomBarCommandItem()
            {
                ToolTipText = "Zeugniskonfiguration" + Environment.NewLine + "Hier können sie Fächer und Vorlagen verwalten.",
                Glyph = "gear",
                IsAutoGlyph = false,
                Command = NavigateToSettingsCommand
            }
        };
        return items;
    }

    public RelayCommand<object> NavigateToSettingsCommand { get; }
    /// <summary>
    /// Opens the predefined data page as a new tab in the current window; the command is always
    /// allowed.
    /// </summary>
    void NavigateToSettingsCommandExecuted(object param)
    {
        NavigationProvider.NavigateToPage<PredefinedDataPage>("Voreinstellungen für Auswahllisten", PageManager.NewTabOption.NewCurrentWindow);
    }

    bool NavigateToSettingsCommandCanExecute(object param)
    {
        return true;
    }

    /// <summary>
    /// data.Parameters must be an int[], or the cast throws. The menus are rebuilt only after
    /// loading ends. The first NavigationItem is selected: the first certificate if there is one,
    /// otherwise the placeholder.
    /// </summary>
    public async void LoadData(LoadEventMessage data)
    {

        SetBusy("Zeugnisse werden geladen...");
        await LoadDataAsync((int[])(object)data.Parameters);

        IList<IHamburgerMenuItem> items = InitializeMenuItems();

        HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(items.ToList());
        HamburgerMenuBottomBarItems = new ReadOnlyCollection<IHamburgerMenuBottomBarItem>(InitializeBottomBarItems());

        HamburgerMenuSelectedItem = HamburgerMenuItems.FirstOrDefault(x => x is NavigationItem);

        ClearBusy();
    }

    /// <summary>
    /// Reads only the first id, so an empty array throws. Only id, name and date are read here;
    /// each certificate's full data is loaded later by its own view model, for example while
    /// printing.
    /// </summary>
    async Task LoadDataAsync(int[] tnvIds)
    {

        await using var db = ConnectionManager.NewDataContext();

        // All entry categories are loaded, without a filter, and kept for the child view models.
        Categories = await db.EntryCategories.ToArrayAsync();
        var zeugDtos = await db.Zeugnisse
            .Where(x => x.TeilnahmeverlaufID == tnvIds[0])
            .Select(x => new { x.ID, x.Zeugnisname, x.Ausstellungsdatum })
            .ToArrayAsync();

        ZeugnisViewModelArray = zeugDtos
            .Select(x => new ZeugnisViewModel(x.ID, x.Zeugnisname ?? x.Ausstellungsdatum?.ToString("MM/yyyy"), x.Ausstellungsdatum, this))
            .ToArray();

        var ids = zeugDtos.Select(x => x.ID).ToArray();

        VergleichViewModel.UpdateZeugnisIDs(ids);
        VerlaufViewModel.UpdateZeugnisIDs(ids);
    }

    /// <summary>
    /// Accepts every load request.
    /// </summary>
    public bool LoadDataRequested(LoadEventMessage data) => true;

    public bool IsLoaded { get; set; }

    /// <summary>
    /// Saves only when a certificate view is showing. On any other view there is nothing to save
    /// here, so it returns true.
    /// </summary>
    public bool Save()
    {
        return GetCurrentViewModel<ZeugnisViewModel>()?.SaveData(new SaveEventMessage(this, SaveReasons.Save)) ?? true;
    }

    internal EntryCategories[] Categories { get; set; }
    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Builds three roots named after the properties of ZeugnissePrintModel: AuswahlZeugnisse,
    /// Zeugnisse and Zeugnis. Each root gets Aussteller with sibling fields Firmenname and Name,
    /// and Eintraege with Fach below it.
    /// </summary>
    public NavigationProperties GetPrintNavigationParameter()
    {
        var parameter = new NavigationProperties("Daten");
        var auswahl = parameter.Add("AuswahlZeugnisse", "AuswahlZeugnisse", "AuswahlZeugnisse");
        auswahl.Add("Aussteller").AddSibling("Firmenname").AddSibling("Name");
        auswahl.Add("Eintraege").Add("Fach");

        var zeugnisse = parameter.Add("Zeugnisse");
        zeugnisse.Add("Aussteller").AddSibling("Firmenname").AddSibling("Name");
        zeugnisse.Add("Eintraege").Add("Fach");

        var zeugnis = parameter.Add("Zeugnis", "Zeugnis", "Zeugnis.");
        zeugnis.Add("Aussteller").AddSibling("Firmenname").AddSibling("Name");
        zeugnis.Add("Eintraege").Add("Fach");


        return parameter;
    }
    /// <summary>
    /// Reads the axis settings of whichever diagram view is showing. Without one the values are
    /// false, 0 and 0.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        Dictionary<string, object> parameter = new();
        var vm = GetCurrentViewModel<DiagramViewModelBase>();
        parameter.Add("Y_Achse_invertiert", vm?.IsYAxisReversed ?? false);
        parameter.Add("Y_Achse_min", (int?)vm?.WholeRange.MinValue ?? 0);
        parameter.Add("Y_Achse_max", (int?)vm?.WholeRange.MaxValue ?? 0);
        return parameter;
    }
    /// <summary>
    /// Loads every certificate in turn before building print models, so each model has full data.
    /// AuswahlZeugnisse holds only the certificates marked ShowInVerlauf when the Verlauf view is
    /// showing, and all of them otherwise.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        foreach (var zvm in ZeugnisViewModelArray)
            await zvm.LoadDataAsync();

        var zeugnisse = ZeugnisViewModelArray.Select(x => new ZeugnisPrintModel(x)).ToArray();

        var verlaufVm = GetCurrentViewModel<VerlaufViewModel>();
        var vergleichVm = GetCurrentViewModel<FächervergleichViewModel>();
        var zeugnisVm = GetCurrentViewModel<ZeugnisViewModel>();
        var eintraege = Array.Empty<ZeugnisEintragPrintModel>();

        ZeugnisPrintModel[]? gefilterteZeugnisse = null;
        if (verlaufVm is not null)
        {
            var secondfilters = verlaufVm.SecondFilterArray;
            // Distinct collapses several filter rows that point at the same certificate into one
            // id.
            var selectedZeugnisse = secondfilters.Where(s => s.ShowInVerlauf).Select(s => s.ZeugnisId).Distinct().ToArray();
            gefilterteZeugnisse = ZeugnisViewModelArray.Where(z => selectedZeugnisse.Contains(z.ZeugnisId)).Select(x => new ZeugnisPrintModel(x)).ToArray();
        }

        return new ZeugnissePrintModel()
        {
            Zeugnis = new ZeugnisPrintModel(zeugnisVm),
            Zeugnisse = zeugnisse,
            AuswahlZeugnisse = gefilterteZeugnisse ?? zeugnisse.ToArray()
        };
    }

    /// <summary>
    /// The print hooks have no work to do on this page. BeforePrintExecute returns a completed
    /// task, so awaiting callers carry on at once.
    /// </summary>
    public void BeforeDesignExecute(object sender, BeforeDesignEventArgs e)
    {
    }

    public Task BeforePrintExecute(object sender, BeforePrintEventArgs e)
    {
        return Task.CompletedTask;
    }

    public void AfterPrintExecute(object sender, AfterPrintEventArgs e)
    {
    }

    public void PrintFinished(object sender, EventArgs e)
    {

    }
}
