/*
 * Runs a multi-page wizard that builds simulated EMAW event documents for one or more
 * PossibleEreignis entries. The constructor saves the first entry's simulation date and may move
 * it forward. When the load page is first shown, LoadedWizard is queued; it fetches the XML of
 * referenced earlier events in the background, and EreignisseReady then derives billing data,
 * builds the event-type lists from the static Schema, and either loads the field grid or opens
 * type selection. Grid edits pass through GridControl_CustomUnboundColumnData, and each one ends
 * in AValueHasChanged, which recomputes FieldsFilled and the clear-optional command state. On the
 * check page or on finish, CreateEreignisse turns the rows, or the hand-built XML of the custom
 * page, into EmawEreignisViewModel objects. Cancelling, or finishing with nothing built, restores
 * the saved date.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Grid;
using System;
using System.Linq;
using BelveNor.Controls;
using BelveNor.Mvvm;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Types;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using BelveNor.Services;
using System.Text;
using System.Threading.Tasks;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System.Windows;
using System.Windows.Input;
using Raldero.emaw.dyn;
using System.Text.RegularExpressions;
using System.ComponentModel.DataAnnotations;
using System.Windows.Controls;
using System.Windows.Threading;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using System.Threading;
using Raldero.emaw.dyn.xmlDocument;
using Priletra.life.data.ValueTypeClasses;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards;

public partial class CreateEmawWizard : global::BelveNor.Windows.Wizard
{
    /// <summary>
    /// Page identifiers: OnPageChanged casts WizardPage.Page to this enum, and GotoPage navigates
    /// by them.
    /// </summary>
    public enum Pages
    {
        /// <summary>
        /// Entering this page with no previous page starts the whole initialisation.
        /// </summary>
        LoadPage,
        TypeSelectionPage,
        /// <summary>
        /// Target page when more than one event is edited at once.
        /// </summary>
        MultiEreignisPage,
        /// <summary>
        /// Target page for a single event, and the only page that offers showing hidden entries.
        /// </summary>
        SingleEreignisPage,
        /// <summary>
        /// Entering this page replaces Xml with a skeleton document built from the single event's
        /// references.
        /// </summary>
        CreateCustomXmlEreignisPage,
        /// <summary>
        /// Entering this page builds ErstellteEreignisse from the current input.
        /// </summary>
        CheckEreignissePage
    }

    /// <summary>
    /// Cancelled by OnCancel; the background XML fetch in LoadedWizard receives its token and
    /// checks it before continuing on the UI thread.
    /// </summary>
    private readonly CancellationTokenSource CancellationTokenSource = new();

    /// <summary>
    /// First event's simulation date before the constructor may move it. The field is static, so
    /// each new wizard instance overwrites the value saved by an earlier one.
    /// </summary>
    internal static DateTime SaveOldSimulationsDatum;

    /// <summary>
    /// Writes the saved date back to the first event; OnCancel calls it, and OnFinish calls it when
    /// no event could be built.
    /// </summary>
    private readonly Action ResetSimulationsdatum;

    /// <summary>
    /// Schema event types that match neither BAEreignisse nor TraegerEreignisse; WizardLoaded fills
    /// this list.
    /// </summary>
    public ObservableCollection<DynEreignisTyp> UnknownEreignisTypen { get; } = new();
    /// <summary>
    /// Schema event types that match a TraegerEreignisse value.
    /// </summary>
    public ObservableCollection<DynEreignisTyp> ReceiveEreignisTypen { get; } = new();
    /// <summary>
    /// Schema event types that match a BAEreignisse value; these are the types offered for
    /// creation.
    /// </summary>
    public ObservableCollection<DynEreignisTyp> PossibleEreignisse { get; } = new();

    /// <summary>
    /// Maps a value path to its grid column and is filled by OnLoadingAsync. While it is null,
    /// TestRequiredFields skips every field check, and clearing optional fields does nothing.
    /// </summary>
    private Dictionary<string, Column> ColumnDict;

    /// <summary>
    /// Set only when exactly one event is passed in; CreateEreignisse needs it to build an event
    /// from the custom XML.
    /// </summary>
    private PossibleEreignis Ereignis;

    /// <summary>
    /// Shared by all instances; used for the custom skeleton, the type lists and SetFields.
    /// </summary>
    public static global::Raldero.emaw.dyn.xsdSchema.XsdSchema Schema { get; set; }
    public Visibility ClearOptionalFieldsVisibility => !ShowClearOptionalFields ? Visibility.Collapsed : Visibility.Visible;
    public Visibility ShowHiddenEntriesVisibility => !ShowShowHiddenEntries ? Visibility.Collapsed : Visibility.Visible;
    public ObservableCollection<Column> ChildColumns { get; } = new();
    public ObservableCollection<Column> Columns { get; } = new();
    public ObservableCollection<Row> Data { get; } = new();
    /// <summary>
    /// Result of CreateEreignisse; OnFinish builds it only when it is still null or empty.
    /// </summary>
    public EmawEreignisViewModel[] ErstellteEreignisse { get => GetValue<EmawEreignisViewModel[]>(); private set => SetValue(value); }
    /// <summary>
    /// Xml reads through this property, so a change raises Xml's notification, and the preview is
    /// reset unless the XML editor tab is the selected one.
    /// </summary>
    public EmawEreignisViewModel SelectedEreignis { get => GetValue<EmawEreignisViewModel>(); set => SetValue(value, _ => { RaisePropertyChanged(nameof(Xml)); if (SelectedTab?.Header is null || SelectedTab.Header.ToString() != "Xml-Editor") CreateHtml(); }); }
    public string LoginAccessToken => EmawSimModule.LoginToken;
    public bool ShowShowHiddenEntries { get => GetValue<bool>(); set => SetValue(value, _ => RaisePropertyChanged(nameof(ShowHiddenEntriesVisibility))); }
    public bool ShowClearOptionalFields { get => GetValue<bool>(); set => SetValue(value, _ => RaisePropertyChanged(nameof(ClearOptionalFieldsVisibility))); }
    public bool ShowHiddenEntries { get => GetValue<bool>(); set => SetValue(value); }
    public string WizardCaption { get => GetValue<string>(); set => SetValue(value); }
    /// <summary>
    /// Resets the preview when the new tab has no header or is the XML editor tab.
    /// </summary>
    public TabItem SelectedTab { get => GetValue<TabItem>(); set => SetValue(value, v => { if (v?.Header == null || v.Header.ToString() == "Xml-Editor") CreateHtml(); }); }
    public bool IsEditorValid { get => GetValue<bool>(); set => SetValue(value); }
    public bool FieldsFilled { get => GetValue<bool>(); set => SetValue(value); }
    private XmlDocument _xml;
    /// <summary>
    /// Reads and writes the selected event's XmlData; with no selection it falls back to _xml,
    /// which holds the custom-page skeleton before any event exists.
    /// </summary>
    public XmlDocument Xml { get => SelectedEreignis?.XmlData ?? _xml; set { if (SelectedEreignis is not null) SelectedEreignis.XmlData = value; else _xml = value; RaisePropertyChanged(nameof(Xml)); } }
    public SimpleCommand ClearOptionalFieldsCommand { get; }
    public SimpleCommand SelectEreignisCommand { get; }

    public CreateEmawWizard(IEnumerable<PossibleEreignis> Ereignisse)
    {
        // Materialised once so the many First/Single calls don't re-enumerate; an empty sequence
        // makes First throw on the next statement.
        this.Ereignisse = Ereignisse.ToArray();
        SaveOldSimulationsDatum = this.Ereignisse.First().SimulationsDatum;
        ResetSimulationsdatum = () => this.Ereignisse.First().SimulationsDatum = SaveOldSimulationsDatum;
        // For a single billing event, the date is moved to the first day of the month after the
        // billing month, and only when that is later. Month 12 of a year gives the first of
        // January of the following year through AddMonths(1).
        if (this.Ereignisse.Length == 1 && this.Ereignisse.Single().AbrechnungJahr > 0)
        {
            var SelectedEreignis = this.Ereignisse.Single();
            var AbrechnungsDatum = new DateTime(SelectedEreignis.AbrechnungJahr, SelectedEreignis.AbrechnungMonat, 1).AddMonths(1);
            if (AbrechnungsDatum > SelectedEreignis.SimulationsDatum)
            {
                SelectedEreignis.SimulationsDatum = AbrechnungsDatum;
            }
        }
        // The wait cursor stays on until EreignisseReady finishes or the cancelled background
        // fetch clears it.
        Mouse.OverrideCursor = Cursors.Wait;
        InitializeComponent();
        Application.Current.Resources.MergedDictionaries.Remove(Resources);
        ClearOptionalFieldsCommand = new SimpleCommand(ClearOptionalFieldsExecute, ClearOptionalFieldsCanExecute);
        // No can-execute predicate, so the command is always enabled.
        SelectEreignisCommand = new SimpleCommand(SelectEreignisExecute, null);
    }
    /// <summary>
    /// Stops a running XML fetch before restoring the date; the value handed to the tracer is
    /// returned.
    /// </summary>
    protected override bool OnCancel()
    {
        using var O = Log.Tracer();
        CancellationTokenSource?.Cancel();
        ResetSimulationsdatum();
        return O.SetResult(true);
    }
    /// <summary>
    /// Builds the events here if the check page never did. If that still yields nothing, the moved
    /// simulation date is rolled back.
    /// </summary>
    protected override bool OnFinish()
    {
        using var O = Log.Tracer();
        if (ErstellteEreignisse?.Any() != true)
        {
            CreateEreignisse();
            if (ErstellteEreignisse?.Any() != true)
                ResetSimulationsdatum();
        }
        return O.SetResult(true);
    }

    /// <summary>
    /// The page flags are set before the switch, so the option visibilities follow the page that is
    /// being entered.
    /// </summary>
    protected override void OnPageChanged(WizardPage oldPage, ref WizardPage newPage)
    {
        ShowShowHiddenEntries = (Pages)newPage.Page == Pages.SingleEreignisPage;
        // Clearing optional fields is offered on both editing pages, but showing hidden entries
        // only on the single-event page.
        ShowClearOptionalFields = (Pages)newPage.Page == Pages.SingleEreignisPage || (Pages)newPage.Page == Pages.MultiEreignisPage;
        switch (newPage.Page)
        {
            case Pages.CheckEreignissePage:
                CreateEreignisse();
                break;
            case Pages.CreateCustomXmlEreignisPage:
                // Builds the skeleton from the one event (Single throws for several). Order:
                // version; daten holding traeger, massnahme and verfahrenszweig; then ereignis.
                // Losnummer, losnummerlfdnr and vergabenummer are appended only when set, and
                // zusatz only when it isn't blank. The kunde block appears only with a
                // participant; Geschlecht 0 gives "M", 1 gives "W", and any other non-null value
                // gives "X". Art is left empty, the date comes from the simulation date, and
                // ereignisid is a fresh GUID.
                Xml = new XmlDocument(
                        Schema,
                        new XmlStructure("emaw",
                            new XmlElement[]
                            {
                                new XmlValue("version", Schema.EmawVersion, "{http://ba.emaw.types}VersionTyp", "{http://ba.emaw.types}VersionTyp"),
                                new XmlStructure("daten",
                                    new XmlElement[]
                                    {
                                        new XmlStructure("traeger",
                                            new XmlElement[]
                                            {
                                                new XmlStructure("traegernummer",
                                                    new XmlElement[]
                                                    {
                                                        new XmlValue("quelle", Ereignisse.Single().BezugMassnahme.Träger.Traegernummer.Quelle.ToString(), "{http://ba.emaw.types}QuelleTyp", "{http://ba.emaw.types}QuelleTyp"),
                                                        new XmlValue("arbeitsamtsnummer", Ereignisse.Single().BezugMassnahme.Träger.Traegernummer.AANr.ToString(), "{http://ba.emaw.types}AANRTyp", "{http://ba.emaw.types}AANRTyp"),
                                                        new XmlValue("lfdnr", Ereignisse.Single().BezugMassnahme.Träger.Traegernummer.LfdNr.ToString(), "{http://www.w3.org/2001/XMLSchema}nonNegativeInteger", "{http://www.w3.org/2001/XMLSchema}nonNegativeInteger"),
                                                    }, "{http://ba.emaw.types}TraegerreferenzTyp", "{http://ba.emaw.types}TraegerreferenzTyp"),
                                                new XmlValue("tcosachid", Ereignisse.Single().BezugMassnahme.Träger.CoSachID.ToString(), "{http://ba.emaw.types}coSachIDTyp", "{http://ba.emaw.types}coSachIDTyp"),
                                                new XmlStructure("bezeichnung",
                                                    string.IsNullOrWhiteSpace(Ereignisse.Single().BezugMassnahme.Träger.Bezeichnung.Zusatz) ?
                                                    new XmlElement[]
                                                    {
                                                        new XmlValue("name", Ereignisse.Single().BezugMassnahme.Träger.Bezeichnung.Name, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ")
                                                    } :
                                                    new XmlElement[]
                                                    {
                                                        new XmlValue("name", Ereignisse.Single().BezugMassnahme.Träger.Bezeichnung.Name, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ"),
                                                        new XmlValue("zusatz", Ereignisse.Single().BezugMassnahme.Träger.Bezeichnung.Zusatz, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ")
                                                    }, "{http://ba.emaw.types}BezeichnungTyp", "{http://ba.emaw.types}BezeichnungTyp"),
                                            }, "{http://ba.emaw.types}TraegerTyp", "{http://ba.emaw.types}TraegerTyp"),
                                        new XmlStructure("massnahme",
                                            new XmlElement[]
                                            {
                                                new XmlValue("bezeichnung", Ereignisse.Single().BezugMassnahme.Massnahme.Bezeichnung, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ"),
                                                new XmlStructure("massnahmenummer",
                                                    new XmlElement[]
                                                    {
                                                        new XmlValue("quelle", Ereignisse.Single().BezugMassnahme.Massnahme.Massnahmenummer.Quelle.ToString(), "{http://ba.emaw.types}QuelleTyp", "{http://ba.emaw.types}QuelleTyp"),
                                                        new XmlValue("arbeitsamtsnummer", Ereignisse.Single().BezugMassnahme.Massnahme.Massnahmenummer.AANr.ToString(), "{http://ba.emaw.types}AANRTyp", "{http://ba.emaw.types}AANRTyp"),
                                                        new XmlValue("lfdnr", Ereignisse.Single().BezugMassnahme.Massnahme.Massnahmenummer.LfdNr.ToString(), "{http://www.w3.org/2001/XMLSchema}nonNegativeInteger", "{http://www.w3.org/2001/XMLSchema}nonNegativeInteger"),
                                                        new XmlValue("jahr", Ereignisse.Single().BezugMassnahme.Massnahme.Massnahmenummer.Jahr.ToString(), "{http://ba.emaw.types}MassnahmeJahrTyp", "{http://ba.emaw.types}MassnahmeJahrTyp"),
                                                    }, "{http://ba.emaw.types}MassnahmereferenzTyp", "{http://ba.emaw.types}MassnahmereferenzTyp"),
                                                new XmlValue("mcosachid", Ereignisse.Single().BezugMassnahme.Massnahme.CoSachID.ToString(), "{http://ba.emaw.types}coSachIDTyp", "{http://ba.emaw.types}coSachIDTyp"),
                                            }
                                            .Concat(Ereignisse.Single().BezugMassnahme.Massnahme.LosNr is null ? new XmlElement[0] : new XmlElement[]
                                            {
                                                new XmlValue("losnummer", Ereignisse.Single().BezugMassnahme.Massnahme.LosNr.ToString(), "{http://ba.emaw.types}LosNrTyp", "{http://ba.emaw.types}LosNrTyp")
                                            })
                                            .Concat(Ereignisse.Single().BezugMassnahme.Massnahme.LosLfdNr is null ? new XmlElement[0] : new XmlElement[]
                                            {
                                                new XmlValue("losnummerlfdnr", Ereignisse.Single().BezugMassnahme.Massnahme.LosLfdNr.ToString(), "{http://ba.emaw.types}LosNrTyp", "{http://ba.emaw.types}LosNrTyp")
                                            })
                                            .Concat(string.IsNullOrWhiteSpace(Ereignisse.Single().BezugMassnahme.Massnahme.VergabeNr) ? new XmlElement[0] : new XmlElement[]
                                            {
                                                new XmlValue("vergabenummer", Ereignisse.Single().BezugMassnahme.Massnahme.VergabeNr, "{http://ba.emaw.types}String30Typ", "{http://ba.emaw.types}String30Typ")
                                            }), "{http://ba.emaw.types}MassnahmeTyp", "{http://ba.emaw.types}MassnahmeTyp"),
                                        new XmlValue("verfahrenszweig", Ereignisse.Single().BezugMassnahme.Verfahrenszweig, "{http://ba.emaw.types}TeilverfahrenTyp", "{http://ba.emaw.types}TeilverfahrenTyp"),
                                    }
                                    .Concat(Ereignisse.Single().BezugTn is null ? new XmlElement[0] : new XmlElement[]
                                    {
                                        new XmlStructure("kunde",
                                            new XmlElement[]
                                            {
                                                new XmlValue("kundennummer", Ereignisse.Single().BezugTn.Daten.Kundendaten.Kundennummer, "{http://ba.emaw.types}KUNRTyp", "{http://ba.emaw.types}KUNRTyp"),
                                                new XmlValue("cosachid", Ereignisse.Single().BezugTn.Daten.Kundendaten.CoSachID.ToString(), "{http://ba.emaw.types}coSachIDTyp", "{http://ba.emaw.types}coSachIDTyp"),
                                                new XmlValue("name", Ereignisse.Single().BezugTn.Daten.Kundendaten.Name, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ"),
                                                new XmlValue("vorname", Ereignisse.Single().BezugTn.Daten.Kundendaten.Vorname, "{http://ba.emaw.types}String64Typ", "{http://ba.emaw.types}String64Typ"),
                                                new XmlValue("arbeitsamtsnummer", Ereignisse.Single().BezugTn.Daten.Kundendaten.Arbeitsamtsnummer, "{http://ba.emaw.types}AANRTyp", "{http://ba.emaw.types}AANRTyp"),
                                            }
                                            .Concat(Ereignisse.Single().BezugTn.Daten.Kundendaten.Geschlecht is null ? new XmlElement[0] : new XmlElement[]
                                            {
                                                new XmlValue("geschlecht", (Ereignisse.Single().BezugTn.Daten.Kundendaten.Geschlecht == 0 ? "M" : (Ereignisse.Single().BezugTn.Daten.Kundendaten.Geschlecht == 1 ? "W" : "X")), "{http://ba.emaw.types}GeschlTyp", "{http://ba.emaw.types}GeschlTyp")
                                            }), "{http://ba.emaw.types}KundeTyp", "{http://ba.emaw.types}KundeTyp"),
                                    })
                                    .ToArray(), "{http://ba.emaw.types}DatenaustauschTyp", "{http://ba.emaw.types}DatenaustauschTyp"),
                                new XmlStructure("ereignis",
                                    new XmlElement[]
                                    {
                                        new XmlValue("art", string.Empty, "{http://ba.emaw.types}EreignisArtTyp", "{http://ba.emaw.types}EreignisArtTyp"),
                                        new XmlStructure("datum",
                                            new XmlElement[]
                                            {
                                                new XmlValue("tag", Ereignisse.Single().SimulationsDatum.Day.ToString(), "{http://ba.emaw.types}TagTyp", "{http://ba.emaw.types}TagTyp"),
                                                new XmlValue("monat", Ereignisse.Single().SimulationsDatum.Month.ToString(), "{http://ba.emaw.types}MonatTyp", "{http://ba.emaw.types}MonatTyp"),
                                                new XmlValue("jahr", Ereignisse.Single().SimulationsDatum.Year.ToString(), "{http://ba.emaw.types}JahrTyp", "{http://ba.emaw.types}JahrTyp"),
                                            }, "{http://ba.emaw.types}DatumTyp", "{http://ba.emaw.types}DatumTyp"),
                                        new XmlValue("ereignisid", Guid.NewGuid().ToString(), "{http://ba.emaw.types}coSachIDTyp", "{http://ba.emaw.types}coSachIDTyp")
                                    }, "{http://ba.emaw.types}EreignisTyp", "{http://ba.emaw.types}EreignisTyp")
                            }, "{http://ba.emaw.types}EmawTyp", "{http://ba.emaw.types}EmawTyp"));
                break;

            case Pages.LoadPage:
                // A null old page means the wizard is being shown for the first time. Background
                // priority lets the window render before loading starts.
                if (oldPage == null)
                    Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(LoadedWizard));
                break;
        }
    }

    /// <summary>
    /// Runs after the grid data is loaded, so the first validity state reflects the filled rows.
    /// </summary>
    protected override void OnLoadCompleted(object parameter, CancellationToken cancellationToken)
    {
        using var O = Log.Tracer(parameter, cancellationToken);
        AValueHasChanged();
    }

    /// <summary>
    /// The parameter is the CreateEmawWizardFields struct that SelectEreignis passed to
    /// StartLoading. FillTable fills Data, Columns and ChildColumns and returns the path-to-column
    /// map.
    /// </summary>
    protected override async Task OnLoadingAsync(object parameter, CancellationToken cancellationToken)
    {
        using var _ = Log.Tracer(parameter, cancellationToken);
        var P = (CreateEmawWizardFields)parameter;

        // A null dynamic descriptor means a known BAEreignisse type for all events. Otherwise a
        // dynamic type is loaded for exactly one event.
        if (P.Ereignis == null)
        {
            ColumnDict = await FillDataTable.FillTable(Data, Columns, ChildColumns, P.EreignisTyp, P.Ereignisse, cancellationToken);
        }
        else
        {
            ColumnDict = await FillDataTable.FillTable(Data, Columns, ChildColumns, P.Ereignis, P.Ereignisse.Single(), cancellationToken);
        }
    }

    /// <summary>
    /// Pushes the focused TextBox's pending text into its binding first, so XmlData includes the
    /// last keystroke. Then the selected event's Url is reset to null.
    /// </summary>
    private void CreateHtml()
    {
        using var O = Log.Tracer();
        if (SelectedEreignis is null)
            return;
        if (Keyboard.FocusedElement is TextBox fe)
            fe.GetBindingExpression(TextBox.TextProperty)?.UpdateSource();
        SelectedEreignis.Url = null;
    }

    /// <summary>
    /// A data URI holding a base64-encoded UTF-8 HTML page with a centred prompt heading and
    /// dark-mode colours.
    /// </summary>
    public static string EMPTY_SELECTION_HTML = "data:text/html;base64," + Convert.ToBase64String(Encoding.UTF8.GetBytes("<!DOCTYPE html><html><head> <meta name=\"viewport\" content=\"width=device-width, initial-scale=1, maximum-scale=1\"><style> html, body { height: 100%; padding: 0; margin: 0; font-family: \"Segoe UI\", tahoma, arial; } .container { height: 100%; display: flex; } .container .inner {width: 100%;align-self: center;text-align: center; padding: 0 15px;} .container .inner span { font-size: 1em; } h1 { font-size: 1.4em;font-weight: normal; color: #295370;margin: 0 0 5px 0; } @media (prefers-color-scheme: dark) { html { background: #262626; } :root{ color-scheme: dark; } h1 { color: #558fcb; } } </style></head><body><div class=\"container\"> <div class=\"inner\"><h1>Ereignis ausw&auml;hlen...</h1></div></div></body></html>"));

    /// <summary>
    /// Collects the events whose XML must exist before EreignisseReady reads it. The previous
    /// events of every entry are taken first; without any, referenced events lacking XML are used
    /// instead. For Korrektur these referenced events are added and repeats removed, and for the
    /// AGH-ended types the reference's own reference is added too.
    /// </summary>
    private void LoadedWizard()
    {
        var EreignisseToLoad =
        (
            from e in Ereignisse
            from i in e.VorherigeEreignisse ?? new EmawEreignisViewModel[0]
            select i
        ).ToArray();

        if (!EreignisseToLoad.Any())
        {
            EreignisseToLoad =
            (
                from e in Ereignisse
                where e.BezugEreignis is { XmlData: null }
                select e.BezugEreignis
            ).ToArray();
        }
        else if (Ereignisse.First().BasisTyp == BAEreignisse.Korrektur)
        {
            // Distinct applies only to this Korrektur combination.
            EreignisseToLoad = EreignisseToLoad.Concat
            (
                from e in Ereignisse
                where e.BezugEreignis is { XmlData: null }
                select e.BezugEreignis
            ).Distinct().ToArray();
        }

        if (Ereignisse.First().BasisTyp is BAEreignisse.AGHBeendetAlle or BAEreignisse.AGHBeendetNaechsten)
        {
            // This concatenation has no Distinct.
            EreignisseToLoad = EreignisseToLoad.Concat
            (
                from e in Ereignisse
                where e.BezugEreignis?.BezugEreignis is { XmlData: null }
                select e.BezugEreignis.BezugEreignis
            ).ToArray();
        }

        if (EreignisseToLoad.Any())
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    // Fetched one after another on a pool thread, so the UI stays responsive.
                    foreach (var item in EreignisseToLoad)
                        await item.GetXmlDataAsync(CancellationTokenSource.Token);
                }
                catch (TaskCanceledException) { }
                catch (Exception e)
                {
                    EmawSimModule.LogService.Error("Fehler beim Laden vom Assistenten", e);
                }

                // After a cancel, only the cursor is reset and the wizard goes no further.
                if (!CancellationTokenSource.IsCancellationRequested)
                    await Application.Current.Dispatcher.BeginInvoke(new Action(EreignisseReady));
                else
                    await Application.Current.Dispatcher.BeginInvoke(new Action(() => Mouse.OverrideCursor = null));
            });
        }
        else
        {
            // Nothing to fetch, so it continues directly on the current dispatcher thread.
            EreignisseReady();
        }
    }
    /// <summary>
    /// Retry loop: on an exception the user gets Retry/Ignore. Retry repeats the whole block, while
    /// Ignore, or a failure while showing the message, ends it. The cursor is cleared at the end in
    /// every case.
    /// </summary>
    private void EreignisseReady()
    {
        var WizardLoadError = true;
        while (WizardLoadError)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            try
            {
                // Only a single event with previous events whose correction type, or else base
                // type, starts with "AGHNeu" gets billing data derived here.
                if (Ereignisse.Length == 1 && Ereignisse.Single().VorherigeEreignisse != null && Ereignisse.Single().VorherigeEreignisse.Any())
                {
                    var DefaultEreitProNachEreignis = Ereignisse.Single();
                    // BasisTyp.Value throws when both KorrekturTyp and BasisTyp are null.
                    var OldEreignis = DefaultEreitProNachEreignis.KorrekturTyp ?? DefaultEreitProNachEreignis.BasisTyp.Value;
                    var Stringed = OldEreignis.ToString();
                    if (Stringed.StartsWith("AGHNeu"))
                    {
                        DefaultEreitProNachEreignis.AbrechnungTnOhneBeanstandung = MassnahmePageViewModel.TnOhneBeanstandung(DefaultEreitProNachEreignis.VorherigeEreignisse);
                        // Reads the XML that LoadedWizard fetched. It takes participants from
                        // monthly (correction) billing events of the same year and month, grouped
                        // case-insensitively by cosachid. Groups are ordered by earliest date plus
                        // lfdnr milliseconds as a tie-breaker, and each keeps the entry from its
                        // latest event. A participant seen on day 3 and day 10 keeps the day-10
                        // entry and sorts by day 3.
                        DefaultEreitProNachEreignis.AbrechnungTnsDaten =
                        (
                            from e in DefaultEreitProNachEreignis.VorherigeEreignisse
                            where (e.EreignisArt == nameof(TraegerEreignisse.AGHNeuMonatsabrechnung) || e.EreignisArt == nameof(TraegerEreignisse.AGHNeuKorrekturMonatsabrechnung))
                                  && e.GetXmlData().Root["ereignis"]["jahr"].GetInteger() == DefaultEreitProNachEreignis.AbrechnungJahr
                                  && e.GetXmlData().Root["ereignis"]["monat"].GetInteger() == DefaultEreitProNachEreignis.AbrechnungMonat
                            select new
                            {
                                // Transferred events carry their own date; the others use the
                                // measure's current day.
                                EreignisDatum = e.Transfer ? e.EreignisDatum : e.MassnahmeVm.CurrentDay,
                                Tn = e.GetXmlData()?.Root?["ereignis"]?["teilnehmer"]
                            } into t
                            where t.Tn is XmlList
                            from tn in (XmlList)t.Tn
                            select new
                            {
                                t.EreignisDatum,
                                tn
                            }
                        ).GroupBy(e => e.tn["cosachid"].GetString().ToLower())
                        .OrderBy(e => e.Min(d => d.EreignisDatum.AddMilliseconds(d.tn["lfdnr"].GetInteger() ?? 0)))
                        .Select(e => e.OrderByDescending(d => d.EreignisDatum).Select(t => t.tn).First())
                        .ToArray();
                    }
                }

                // The type lists must exist before navigation, because the selection pages bind to
                // them.
                WizardLoaded(Ereignisse);

                // With a known base type, the grid is loaded directly, then the multi or single
                // page is opened with Back hidden so the load page can't be re-entered. Without
                // one, the user picks a type.
                if (Ereignisse.Select(e => e.BasisTyp).First() is { } Ereignistyp)
                {
                    SelectEreignis(Ereignistyp, Ereignisse, () => Application.Current.Dispatcher.BeginInvoke(() => GotoPage(Ereignisse.Length > 1 ? Pages.MultiEreignisPage : Pages.SingleEreignisPage).ShowBack = false));
                }
                else
                {
                    GotoPage(Pages.TypeSelectionPage);
                }
                WizardLoadError = false;
            }
            catch (Exception e)
            {
                Mouse.OverrideCursor = null;
                EmawSimModule.LogService.Error("Fehler beim Laden vom Assistenten", e);
                try
                {
                    var Antwort = EmawSimModule.Msg.Show("Fehlermeldung", "Fehler beim Laden des Assistenten", e.Message, MsgService.MsgButtons.RetryIgnore, MsgService.MsgIcon.ErrorMsg, MsgService.MsgResult.Retry, e);
                    if (Antwort == MsgService.MsgResult.Ignore)
                        WizardLoadError = false;
                }
                catch (Exception ex)
                {
                    EmawSimModule.LogService.FatalError("Fehler beim Anzeigen der Fehlermeldung", ex);
                    WizardLoadError = false;
                }
            }
        }
        Mouse.OverrideCursor = null;
    }

    /// <summary>
    /// Uses two sources. With no grid rows, a custom XML and a single event, it builds one event
    /// from the XML. Otherwise it builds one event per row marked for sending.
    /// </summary>
    private void CreateEreignisse()
    {
        using var O = Log.Tracer();
        if (!Data.Any() && Xml is not null && Ereignis is not null)
        {
            // Hyphens are removed before matching enum names, so "a-b" is tried as "ab". A
            // successful parse marks the event as outbound.
            var EreignisTyp = Xml.Root["ereignis"]["art"].GetString().Replace("-", "");
            var parsed = Enum.TryParse(typeof(BAEreignisse), EreignisTyp, out var ereignis);
            // The XML's own date wins; the simulation date is the fallback.
            var EreignisDatum = Xml.Root["ereignis"]["datum"].GetDateTime() ?? Ereignis.SimulationsDatum;

            ErstellteEreignisse = new[]
            {
                CreateEreignisViewModel(Ereignis, Xml, parsed, EreignisDatum),
            };
        }
        else
        {
            // A child row is dropped entirely when any of its "Select…" values is absent. From the
            // remaining child rows only present values are kept and merged with the row values by
            // path; a duplicate path makes ToDictionary throw.
            foreach (var dataRow in Data)
                ErstellteEreignisse =
                (
                    from row in Data where row.Typ.Senden == true select new
                    {
                        Typ = row.Typ,
                        ereignis = SetFields(row.Data.Concat(from data in row.ChildData
                                                             where !data.Any(c => c.Path.Split('/').Last().StartsWith("Select") && !c.IsPresent)
                                                             from c in data where c.IsPresent select c).ToDictionary(d => d.Path)),
                    } into row
                    let parsed = Enum.TryParse(typeof(BAEreignisse), row.ereignis.Root["ereignis"]["art"].GetString().Replace("-", ""), out var ereignis)
                    let EreignisDatum = row.ereignis.Root["ereignis"]["datum"].GetDateTime() ?? row.Typ.SimulationsDatum
                    select CreateEreignisViewModel(row.Typ, row.ereignis, parsed, EreignisDatum)
                ).ToArray();
        }
        RaisePropertyChanged(nameof(Ereignisse));

        // Selecting the first new event triggers the property setter's preview refresh.
        SelectedEreignis = ErstellteEreignisse.FirstOrDefault();
    }

    /// <summary>
    /// The file name joins the customer number (or the measure number without slashes), a
    /// millisecond timestamp and the art. Outbound events get status 10 and a transfer time of the
    /// next day plus 3 hours; the others get status 13 and the same day plus 22 hours, so midnight
    /// becomes 03:00 next day or 22:00. ereignisid must hold a GUID, and BezugEreignis is kept only
    /// when bezugsid is set.
    /// </summary>
    private EmawEreignisViewModel CreateEreignisViewModel(PossibleEreignis Ereignis, XmlDocument EreignisXmlDocument, bool IsOutbound, DateTime EreignisDate)
    {
        return new EmawEreignisViewModel
        {
            Dateiname = (Ereignis.BezugTn?.Daten?.Kundendaten?.Kundennummer ?? Ereignis.BezugMassnahme.Massnahme.Massnahmenummer.ToString(MrfFormat.Ohne).Replace("/", "")) + $"-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisXmlDocument.Root["ereignis"]["art"].GetString()}.xml",
            Teilnahme = Ereignis.BezugTn,
            EreignisCoSachId = EreignisXmlDocument.Root["ereignis"]["ereignisid"].GetGuid().Value,
            BezugsCoSachId = EreignisXmlDocument.Root["ereignis"]["bezugsid"].GetGuid(),
            BezugEreignis = EreignisXmlDocument.Root["ereignis"]["bezugsid"].IsNull() ? null : Ereignis.BezugEreignis,
            EreignisArt = EreignisXmlDocument.Root["ereignis"]["art"].GetString().Replace("-", ""),
            Namenszusatz = FillDataTable.GetNameZusatz(EreignisXmlDocument.Root["ereignis"]),
            Transfer = false,
            TransferDatum = IsOutbound ? EreignisDate.AddDays(1).AddHours(3) : EreignisDate.AddHours(22),
            EreignisDatum = EreignisDate,
            MassnahmeCoSachId = Ereignis.BezugMassnahme.Massnahme.CoSachID,
            Auftrag = Ereignis.BezugMassnahme.Massnahme.Bezeichnung,
            Status = IsOutbound ? 10 : 13,
            Unsigned = false,
            MassnahmeNr = Ereignis.BezugMassnahme.Massnahme.Massnahmenummer.ToString(MrfFormat.Maßnahme) + "/" + Ereignis.BezugMassnahme.Verfahrenszweig,
            Verfahrenszweig = Ereignis.BezugMassnahme.Verfahrenszweig,
            XmlData = EreignisXmlDocument,
            TnGroup = Ereignis.BezugTn is { } ? new EmawEreignisViewModel.TnGroupObj
            {
                BaNr = Ereignis.BezugTn.Daten?.Kundendaten?.Kundennummer,
                CoSachId = Ereignis.BezugTn.Daten?.Kundendaten?.CoSachID,
                Nachname = Ereignis.BezugTn.Daten?.Kundendaten?.Name,
                Vorname = Ereignis.BezugTn.Daten?.Kundendaten?.Vorname
            } : null,
        };
    }

    /// <summary>
    /// Called after every data change, so the finish state and the clear command stay in step with
    /// the grid.
    /// </summary>
    private void AValueHasChanged()
    {
        using var O = Log.Tracer();
        FieldsFilled = TestRequiredFields();
        ClearOptionalFieldsCommand.Update();
    }

    /// <summary>
    /// Returns false at the first row marked for sending that has a non-empty participant-use list
    /// with no true entry, or an invalid required field or child cell. Otherwise it is true only
    /// when at least one row is marked for sending.
    /// </summary>
    private bool TestRequiredFields()
    {
        using var O = Log.Tracer();
        if (ColumnDict is not null)
        {
            foreach (var column in Data.Where(d => d.Typ.Senden == true))
            {
                if (column.Typ.BezugTnUse?.Any() == true)
                {
                    if (!column.Typ.BezugTnUse.Any(x => x))
                    {
                        return false;
                    }
                }

                foreach (var value in column.Data)
                {
                    if (ColumnDict.ContainsKey(value.Path) && !ColumnDict[value.Path].IsNullable && CheckRequiredFieldIsInvalid(value, column.Data))
                    {
                        return false;
                    }
                }

                foreach (var childRow in column.ChildData)
                {
                    var index = 0;
                    foreach (var value in childRow)
                    {
                        // Child cells are matched to child columns by position: the n-th value in
                        // a child row belongs to the column whose Index is n.
                        if (ChildColumns.Any(c => c.Index == index && !c.IsNullable) && CheckRequiredFieldIsInvalid(value, childRow))
                        {
                            return false;
                        }
                        index++;
                    }
                }
            }
        }
        return O.SetResult(Data.Any(d => d.Typ.Senden == true));
    }

    /// <summary>
    /// A value is missing only when it is present but blank and no sibling choice under the same
    /// parent is absent. For "a/b/c" the prefix is "a/b/Select", so a blank "a/b/c" next to an
    /// absent "a/b/Select1" is accepted. A path without a slash yields "/Select".
    /// </summary>
    private static bool CheckRequiredFieldIsInvalid(ValueViewModel value, ValueViewModel[] rowData)
    {
        var paths = value.Path.Split('/');
        var SelectPath = string.Join("/", paths.Take(paths.Length - 1)) + "/Select";
        if (value.IsPresent)
        {
            if (string.IsNullOrWhiteSpace(value.Value?.ToString()))
            {
                return !rowData.Any(v => v.Path.StartsWith(SelectPath) && !v.IsPresent);
            }
        }
        return false;
    }

    /// <summary>
    /// Empties nullable, non-fixed cells, then refreshes the grid on the active page. Without a
    /// grid, inserting and removing a dummy row raises two change notifications that make bound
    /// views re-read the rows.
    /// </summary>
    private void ClearOptionalFieldsExecute(object a)
    {
        if (ColumnDict is not null)
        {
            foreach (var row in Data)
            {
                foreach (var value in row.Data)
                {
                    if (ColumnDict.ContainsKey(value.Path) && ColumnDict[value.Path].IsNullable && !ColumnDict[value.Path].IsFixed)
                    {
                        value.Value = null;
                    }
                }

                foreach (var child in row.ChildData)
                {
                    var index = 0;
                    foreach (var value in child)
                    {
                        if (ChildColumns.Any(c => c.Index == index && c.IsNullable && !c.IsFixed))
                        {
                            value.Value = null;
                        }
                        index++;
                    }
                }
            }
            var gc = ActivePage.VisualChildren(false).OfType<GridControl>().FirstOrDefault();
            if (gc is not null)
            {
                CheckAndRefreshData(gc);
            }
            else
            {
                Data.Insert(0, new Row(null, null, null));
                Data.RemoveAt(0);
                CheckAndRefreshData();
            }
        }
    }

    /// <summary>
    /// Enabled only when some non-empty value sits in a nullable, editable, non-fixed column. Child
    /// cells are paired with their position through Zip and checked against ChildColumns.
    /// </summary>
    private bool ClearOptionalFieldsCanExecute(object a)
    {
        return ColumnDict is not null && Data.Any(r => r.Data.Any(v => v.Value is not null and not "" && ColumnDict.ContainsKey(v.Path) && ColumnDict[v.Path].IsNullable && ColumnDict[v.Path].IsEditable && !ColumnDict[v.Path].IsFixed) || r.ChildData.SelectMany(c => c.Zip(Enumerable.Range(0, c.Length))).Any(v => v.Item1.Value is not null and not "" && ChildColumns.Any(c => c.Index == v.Item2 && c.IsNullable && c.IsEditable && !c.IsFixed)));
    }

    /// <summary>
    /// Acts only after focus has left the editor, so typing doesn't refresh on every keystroke.
    /// Blank text is normalised to null, and the refresh is deferred to background priority.
    /// </summary>
    private void ValueChanged(object sender, EventArgs e)
    {
        if (!(sender as FrameworkElement).IsKeyboardFocusWithin)
        {
            if (sender is TextEditBase tb && string.IsNullOrWhiteSpace(tb.EditValue?.ToString()))
                tb.EditValue = null;
            Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
            {
                LastControl?.RefreshData();
                AValueHasChanged();
            });
        }
    }

    /// <summary>
    /// For a visible, editable column that shows null text, a whitespace-only value is replaced by
    /// null so the null-text hint becomes visible.
    /// </summary>
    private void Edit_Loaded(object sender, RoutedEventArgs e)
    {
        if (((BaseEdit)sender).DataContext is Column c && c.ShowNullText && c.IsVisible && c.IsEditable && ((BaseEdit)sender).EditValue is string str && string.IsNullOrWhiteSpace(str) && !((BaseEdit)sender).IsNullTextVisible)
            ((BaseEdit)sender).EditValue = null;
    }

    /// <summary>
    /// The parameter is the chosen DynEreignisTyp, and exactly one event is required. Types that
    /// need a participant or a reference event stop with an information message when that reference
    /// is missing.
    /// </summary>
    private void SelectEreignisExecute(object EreignisTyp)
    {
        var Ereignis = Ereignisse.Single();
        var DynEreignis = (DynEreignisTyp)EreignisTyp;
        if (DynEreignis.TnEreignis && Ereignis.BezugTn == null)
        {
            EmawSimModule.Msg.Show("Fehlender Bezug", "Das Ereignis benötigt einen Teilnehmer", "Wählen Sie einen Teilnehmer aus bevor Sie dieses Ereignis erstellen.", MsgService.MsgButtons.Ok, MsgService.MsgIcon.Information, MsgService.MsgResult.Nothing);
            return;
        }

        if (DynEreignis.BezugsEreignis && Ereignis.BezugEreignis == null)
        {
            EmawSimModule.Msg.Show("Fehlender Bezug", "Das Ereignis benötigt ein Bezugsereignis", "Wählen Sie einen passendes Ereignis aus bevor Sie dieses Ereignis erstellen.", MsgService.MsgButtons.Ok, MsgService.MsgIcon.Information, MsgService.MsgResult.Nothing);
            return;
        }

        SelectEreignis(DynEreignis, Ereignisse.Single(), () => GotoPage(Pages.SingleEreignisPage));
    }

    /// <summary>
    /// Sets the caption and queues loading at background priority. The callback runs on the
    /// dispatcher after loading, or immediately when StartAfterLoading returns false.
    /// </summary>
    private void SelectEreignis(BAEreignisse ereignisTyp, PossibleEreignis[] ereignisse, Action callBack)
    {
        using var _ = Log.Tracer(ereignisTyp, ereignisse, callBack);
        WizardCaption = "Anlegen der " + ereignisTyp.GetEmawBezeichnung();
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
        {
            StartLoading(new CreateEmawWizardFields() { EreignisTyp = ereignisTyp, Ereignisse = ereignisse });
            if (!StartAfterLoading(_ => Application.Current.Dispatcher.Invoke(callBack)))
                callBack();
        });
    }

    /// <summary>
    /// Prefers the first BAEreignisse, in enum order, whose EMAW type matches, skipping Korrektur,
    /// and delegates to the known-type overload. Only unmatched types are loaded through the
    /// dynamic descriptor.
    /// </summary>
    private void SelectEreignis(DynEreignisTyp ereignisTyp, PossibleEreignis ereignisse, Action callBack)
    {
        using var _ = Log.Tracer(ereignisTyp, ereignisse, callBack);
        foreach (var item in typeof(BAEreignisse).GetEnumValues().OfType<BAEreignisse>())
        {
            if (ereignisTyp.EreignisType == item.GetEmawTyp() && item != BAEreignisse.Korrektur)
            {
                SelectEreignis(item, new[] { ereignisse }, callBack);
                return;
            }
        }
        WizardCaption = "Anlegen der " + ereignisTyp.Bezeichnung;
        Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background, () =>
        {
            StartLoading(new CreateEmawWizardFields() { Ereignis = ereignisTyp, Ereignisse = new[] { ereignisse } });
            if (!StartAfterLoading(_ => Application.Current.Dispatcher.Invoke(callBack)))
                callBack();
        });
    }

    /// <summary>
    /// Fixed at construction; much of the wizard reads it with First or Single.
    /// </summary>
    public PossibleEreignis[] Ereignisse { get; }

    /// <summary>
    /// Turns each leaf subtype of the schema's event type into a display entry. The name drops
    /// "Typ", turns hyphens into spaces and splits camel case, so "AbcDef" becomes "Abc Def" and
    /// "XYZAbc" becomes "XYZ Abc". A type can land in both the send and receive lists, and goes to
    /// the unknown list only when it matches neither.
    /// </summary>
    private void WizardLoaded(PossibleEreignis[] ereignisse)
    {
        using var _ = Log.Tracer(ereignisse);
        if (ereignisse.Length == 1)
            Ereignis = ereignisse.Single();

        var Typen = Schema.GetType("{http://ba.emaw.types}EreignisTyp").AllSubTypes().Where(t => !t.Subtypes.Any()).Select(t => t.Name).ToArray();
        foreach (var typ in Typen)
        {
            var Bezeichnung = Regex.Replace(typ.Split('}').Last().Replace("Typ", "").Replace("-", " "), "(?<=[A-Z])([a-z])([A-Z])|([a-z])(?=[A-Z])|([A-Z])([A-Z][a-z])", "$1$2$3$4 $5");
            var Unbekannt = true;

            // Casting to the nullable enum lets FirstOrDefault yield null when no value matches.
            var BaEreignis = typeof(BAEreignisse).GetEnumValues().OfType<BAEreignisse?>().DefaultIfEmpty(null).FirstOrDefault(b => EmawTypAttribute.GetEmawTyp(b) == typ);
            if (BaEreignis.HasValue)
            {
                Unbekannt = false;
                PossibleEreignisse.Add(new DynEreignisTyp(Bezeichnung, EmawTypAttribute.GetEmawArt(BaEreignis.Value), typ)
                {
                    BezugsEreignis = BezugEreignisAttribute.IsBezugEreignis(BaEreignis.Value),
                    TnEreignis = TnEreignisAttribute.IsTnEreignis(BaEreignis.Value)
                });
            }

            var TrgEreignis = typeof(TraegerEreignisse).GetEnumValues().OfType<TraegerEreignisse?>().DefaultIfEmpty(null).FirstOrDefault(b => EmawTypAttribute.GetEmawTyp(b) == typ);
            if (TrgEreignis.HasValue)
            {
                Unbekannt = false;
                ReceiveEreignisTypen.Add(new DynEreignisTyp(Bezeichnung, EmawTypAttribute.GetEmawArt(TrgEreignis.Value), typ)
                {
                    BezugsEreignis = BezugEreignisAttribute.IsBezugEreignis(TrgEreignis.Value),
                    TnEreignis = TnEreignisAttribute.IsTnEreignis(TrgEreignis.Value)
                });
            }

            if (Unbekannt)
                UnknownEreignisTypen.Add(new DynEreignisTyp(Bezeichnung, typ.Split('}').Last().Replace("Typ", ""), typ));
        }
    }

    private XmlDocument SetFields(Dictionary<string, ValueViewModel> data)
    {
        // The values are keyed by path and written beneath an "emaw" root.
        return new XmlDocument(Schema, KnownFields.SetFields(Schema, data, "emaw", null));
    }

    /// <summary>
    /// Consumes the flag set by the unbound-data handler and refreshes from the row below the
    /// edited one, since the edit can affect later rows.
    /// </summary>
    private void TableView_RowEditFinished(object sender, RowEditFinishedEventArgs e)
    {
        if (CellValueChanged)
        {
            CellValueChanged = false;
            if ((sender as TableView)?.Parent is GridControl gridControl)
            {
                CheckAndRefreshData(gridControl, gridControl.GetRowVisibleIndexByHandle(e.RowHandle) + 1);
            }
        }
    }

    /// <summary>
    /// Recomputes validity, then refreshes rows from the given index, or from the top visible row,
    /// to the end.
    /// </summary>
    private void CheckAndRefreshData(GridControl control = null, int? startIndex = null)
    {
        Mouse.OverrideCursor = Cursors.Wait;

        AValueHasChanged();
        Mouse.OverrideCursor = null;
        if (control != null)
        {
            for (int i = startIndex ?? control.View.TopRowIndex; i < control.VisibleRowCount; i++)
                control.RefreshRow(i);
        }
    }

    /// <summary>
    /// Set when an edit may change other rows; cleared in TableView_RowEditFinished.
    /// </summary>
    private bool CellValueChanged;

    /// <summary>
    /// The grid that last asked for unbound data; ValueChanged refreshes it.
    /// </summary>
    private GridControl LastControl;

    /// <summary>
    /// Backs unbound grid columns. Reads ask the column for the value. Writes store it, then either
    /// debounce a refresh of all rows or flag the row for a refresh once editing finishes.
    /// </summary>
    private void GridControl_CustomUnboundColumnData(object sender, GridColumnDataEventArgs e)
    {
        LastControl = (GridControl)sender;
        var obj = e.Source.GetRow(e.ListSourceRowIndex);
        // Falls back to the child column with the same field name; First throws when none exists.
        var Column = e.Column.DataContext as IColumn ?? ChildColumns.First(c => c.FieldName == e.Column.FieldName);

        if (e.IsGetData)
        {
            e.Value = Column.GetValue(obj);
        }
        else if (e.IsSetData)
        {
            // Captured before the write so a change in blankness can be detected afterwards.
            bool IsEmpty = (Column.ColumnType == ColumnType.Text || Column.ColumnType == ColumnType.BigText) && string.IsNullOrWhiteSpace(Column.GetValue(obj)?.ToString());
            Column.SetValue(obj, e.Value);
            if (Column.UpdateAllRows)
            {
                Task ThisTask = null;
                // Text and number kinds wait 600 ms first. Only the task still stored in
                // LastWaitTask goes on, and it is checked again at idle priority. With two edits
                // 200 ms apart, the first task finds itself replaced and does nothing.
                ThisTask = Task.Run(async () =>
                {
                    if (Column.ColumnType == ColumnType.Text || Column.ColumnType == ColumnType.BigText || Column.ColumnType == ColumnType.Count || Column.ColumnType == ColumnType.Number || Column.ColumnType == ColumnType.Number25 || Column.ColumnType == ColumnType.ChildCount || Column.ColumnType == ColumnType.IntNumber)
                        await Task.Delay(600);
                    var thisTask = ThisTask;
                    if (LastWaitTask == thisTask)
                        await Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.ApplicationIdle, () =>
                        {
                            if (LastWaitTask == thisTask)
                            {
                                for (int i = 0; i < ((GridControl)sender).VisibleRowCount; i++)
                                    ((GridControl)sender).RefreshRow(i);

                                AValueHasChanged();
                            }
                        });
                });
                LastWaitTask = ThisTask;
            }
            else if ((Column.ColumnType != ColumnType.Text && Column.ColumnType != ColumnType.BigText) || string.IsNullOrWhiteSpace(e.Value?.ToString()) != IsEmpty)
            {
                CellValueChanged = true;
            }
        }
    }

    /// <summary>
    /// Most recent debounce task; older tasks compare against it and stop.
    /// </summary>
    private Task LastWaitTask = null;

    /// <summary>
    /// Parameter for StartLoading. OnLoadingAsync uses EreignisTyp when Ereignis is null, and the
    /// dynamic Ereignis with exactly one entry otherwise.
    /// </summary>
    private struct CreateEmawWizardFields
    {
        public BAEreignisse EreignisTyp;
        public DynEreignisTyp Ereignis;
        public PossibleEreignis[] Ereignisse;
    }
}
