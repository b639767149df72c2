/*
 * Drives an edit page for one Vorgang record with its work steps and filter fields. LoadDataAsync
 * fetches the record by Id and wraps it in VorgangViewModelN. It then builds the step and
 * filter-field collections, loads locations, possible contacts and status-change reasons, and
 * subscribes to Vorgang.PropertyChanged so that contact changes trigger RevalidateAPAsync. User
 * actions arrive as string keys through ActionCommand and branch into status changes, work-step
 * edits, mail or phone launching and page navigation. SaveData copies changed view-model values
 * into entities of a fresh data context and reloads unless the page is closing. The printing
 * members supply navigation paths, variables and data for print output.
 */
using DevExpress.Data;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Editors.Helpers;
using DevExpress.XtraEditors.DXErrorProvider;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Tools;
using Priletra.life.Content.Seltania.Vorgänge.Cache;
using Priletra.life.Content.Seltania.Vorgänge.Controls;
using Priletra.life.Content.Seltania.Vorgänge.Models;
using Priletra.life.Content.Seltania.Vorgänge.PrintModels;
using Priletra.life.Content.Seltania.Vorgänge.Validator;
using Priletra.life.Content.Seltania.Wizard;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Managers.Cases;
using Priletra.life.Managers.Vorgänge;
using Priletra.life.Pages;
using Priletra.life.Pages.Seltania.EMAW.Wizard.Models;
using Priletra.life.Printing;
using Priletra.life.Support;
using Priletra.Navigator;
using NavigationProperties = Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider.NavigationProperties;

namespace Priletra.life.Content.Seltania.Vorgänge.ViewModels;

internal class VorgangBearbeitenPageViewModel : ViewModelBase, ISupportsActionMenu, ISupportPrinting
{
    /// <summary>
    /// Registers the UmlautContains criteria function before any instance exists. The filters built
    /// in FilterCustomer refer to it only by name, so it must be registered before they are
    /// evaluated. The lookup guards against registering the same name a second time.
    /// </summary>
    static VorgangBearbeitenPageViewModel()
    {
        if (CriteriaOperator.GetCustomFunction("UmlautContains") == null)
        {
            CriteriaOperator.RegisterCustomFunction(new UmlautContainsFunction());
        }
    }

    /// <summary>
    /// Shared by SetStatus, which pushes status changes to the service order, and by
    /// OpenServiceOrderCommandExecutedAsync, which loads the order's page description.
    /// </summary>
    private readonly ServicePageController ServiceOrderController = new();

    /// <summary>
    /// Collections start empty so that bindings and ServiceId see non-null lists before
    /// LoadDataAsync runs. Vorgang and WorkSteps stay null until then. Categories leaves out every
    /// category whose Eigenschaften.ShowAllProcesses is set. Ticket types and reaction times are
    /// read from the cache once, here.
    /// </summary>
    public VorgangBearbeitenPageViewModel()
    {
        KundenStandorte = [];
        CachedCustomers = [];
        FilterFields = [];
        // Visibilities receives a back reference to this view model; it is re-announced through
        // Changed whenever status or selection changes.
        Visibilities = new VorgangEditVisibilityViewModel(this);
        InitCommands();
        Categories = new ObservableCollection<VorgangsFilterViewModel>(Enumerations.Listings.VorgängeKategorien.Select(x => new VorgangsFilterViewModel(x)).Where(x => !x.Eigenschaften.ShowAllProcesses).ToArray());
        Cache = VorgangsCache.GetInstance();
        TicketTypes = Cache.GetTicketTimes();
        ReactionTimes = Cache.GetReactionTimes();
    }

    /// <summary>
    /// Id must be set before LoadDataAsync, which queries by it. SaveData and the print members
    /// also look the record up by this value.
    /// </summary>
    public VorgangBearbeitenPageViewModel(int Id) : this()
    {
        this.Id = Id;
    }

    #region Readonly-Properties

    public int Id
    {
        get => GetValue<int>();
        set => SetValue(value);
    }

    public VorgangViewModelN Vorgang
    {
        get => GetValue<VorgangViewModelN>();
        set => SetValue(value);
    }
    
    public ObservableCollection<VorgangArbeitsschrittViewModel> WorkSteps
    {
        get => GetValue<ObservableCollection<VorgangArbeitsschrittViewModel>>();
        set => SetValue(value);
    }
    
    public ObservableCollection<MerkmalEditViewModel> FilterFields
    {
        get => GetValue<ObservableCollection<MerkmalEditViewModel>>();
        set => SetValue(value);
    }
    
    public VorgangEditVisibilityViewModel Visibilities
    {
        get => GetValue<VorgangEditVisibilityViewModel>();
        set => SetValue(value);
    }

    /// <summary>
    /// Holds the VorgangsCache singleton; titles, employees, ticket types, reaction times and
    /// active customers all come from it.
    /// </summary>
    public VorgangsCache Cache { get; set; }

    public KommunikationType ApKommunikation
    {
        get => GetValue<KommunikationType>();
        set => SetValue(value);
    }

    /// <summary>
    /// The setter never stores the value. It forwards to CustomerSearchChangedAsync, which applies
    /// the pick to Vorgang and sets the property back to null, so the search box works as a
    /// one-shot picker. The returned task is not awaited, so the setter returns before the loads
    /// finish.
    /// </summary>
    public CachedCustomer SelectedCustomerSearchItem
    {
        get => GetValue<CachedCustomer>();
        set => CustomerSearchChangedAsync(value);
    }

    public CompanyApViewModel SelectedAPSearchItem
    {
        get => GetValue<CompanyApViewModel>();
        set => SelectedAPChangedAsync(value);
    }

    /// <summary>
    /// Copies the picked contact's Id into Vorgang. VorgangPropertyChanged listens for this
    /// property name and starts RevalidateAPAsync. Assigning null afterwards re-enters this method,
    /// which returns at the null check.
    /// </summary>
    private async Task SelectedAPChangedAsync(CompanyApViewModel value)
    {
        if (value is null)
        {
            return;
        }

        Vorgang.KundeAnsprechpartnerID = value.Id;
        SelectedAPSearchItem = null;
    }

    /// <summary>
    /// Sets customer and database from the cached search entry, then reloads dependent lists.
    /// Locations are loaded first so the address can default to the first one. Example: if the
    /// query returns locations with Ids 7 and 9 in that order, KundenadresseID becomes 7. The
    /// possible contacts for the new customer are loaded afterwards.
    /// </summary>
    private async Task CustomerSearchChangedAsync(CachedCustomer value)
    {
        if (value is null)
        {
            return;
        }

        SetBusy("Felder werden der Auswahl angepasst.");
        Vorgang.KundeID = value.Id;
        Vorgang.PriletraDatenbankID = value.DatenbankId;
        KundenStandorte = await LoadLocationsAsync(Vorgang.KundeID);
        if (KundenStandorte.Any())
        {
            // LoadLocationsAsync projects into an anonymous type stored as object, so Id can only
            // be read through dynamic. Renaming that projection member fails at run time, not at
            // compile time.
            Vorgang.KundenadresseID = ((dynamic)KundenStandorte.First()).Id;
        }

        PossibleAPs = await LoadPossibleAPsAsync(Vorgang.KundeID);
        SelectedCustomerSearchItem = null;
        ClearBusy();
    }

    /// <summary>
    /// Both title lists are fetched from the cache on every read, keyed by the given string.
    /// </summary>
    public ObservableCollection<string> WorkStepTitles => Cache.GetTitles("Worksteps");

    public ObservableCollection<string> ProcessTitles => Cache.GetTitles("Processes");

    public KontakteAnsprechpartner Ansprechpartner
    {
        get => GetValue<KontakteAnsprechpartner>();
        set => SetValue(value);
    }

    /// <summary>
    /// IsApValid, ApErrorType and ValidationErrorMessage are written only by RevalidateAPAsync.
    /// </summary>
    public bool IsApValid
    {
        get => GetValue<bool>();
        set => SetValue(value);
    }

    public ErrorType ApErrorType
    {
        get => GetValue<ErrorType>();
        set => SetValue(value);
    }

    public string ValidationErrorMessage
    {
        get => GetValue<string>();
        set => SetValue(value);
    }

    public IEnumerable<CompanyApViewModel> PossibleAPs
    {
        get => GetValue<IEnumerable<CompanyApViewModel>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Replaced as a whole by LoadChangeReasons on load and by UpdateStatusWechselGründe on each
    /// status change.
    /// </summary>
    public ObservableCollection<VorgängeStatuswechselGründe> StatusWechselGründe
    {
        get => GetValue<ObservableCollection<VorgängeStatuswechselGründe>>();
        set => SetValue(value);
    }

    public ObservableCollection<VorgangsFilterViewModel> Categories
    {
        get => GetValue<ObservableCollection<VorgangsFilterViewModel>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Like the search pickers, the setter goes through a method; SelectedWorkStepChanged stores
    /// the value itself with SetValue.
    /// </summary>
    public VorgangArbeitsschrittViewModel SelectedWorkStep
    {
        get => GetValue<VorgangArbeitsschrittViewModel>();
        set => SelectedWorkStepChanged(value);
    }

    /// <summary>
    /// A same-value assignment returns at once. If a step is selected and fails
    /// ValidateSelectedWorkStep, the selection is kept. Otherwise the new step is stored under the
    /// property's name, because the setter does not call SetValue itself, and the properties that
    /// depend on the selection are re-announced.
    /// </summary>
    private void SelectedWorkStepChanged(VorgangArbeitsschrittViewModel value)
    {
        if (SelectedWorkStep == value)
        {
            return;
        }

        if (SelectedWorkStep != null && !ValidateSelectedWorkStep("Der Arbeitsschritt kann aufgrund folgender Validierungsfehler nicht gewechselt werden:"))
        {
            SelectedWorkStep = SelectedWorkStep;
            return;
        }

        SetValue(value, nameof(SelectedWorkStep));
        Changed(nameof(Visibilities), nameof(IsSelectedItemReadOnly));
        // The ASTitleIsEmpty notification is raised only when the new step has a null or empty
        // title, or when no step is selected.
        if (string.IsNullOrEmpty(SelectedWorkStep?.Titel))
        {
            Changed(nameof(ASTitleIsEmpty));
        }
    }

    public IDictionary<int, string> TicketTypes
    {
        get => GetValue<IDictionary<int, string>>();
        set => SetValue(value);
    }

    public IDictionary<int, string> ReactionTimes
    {
        get => GetValue<IDictionary<int, string>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Holds the anonymous { Anzeigename, Id } objects from LoadLocationsAsync.
    /// </summary>
    public List<object> KundenStandorte
    {
        get => GetValue<List<object>>();
        set => SetValue(value);
    }

    public List<CachedCustomer> CachedCustomers
    {
        get => GetValue<List<CachedCustomer>>();
        set => SetValue(value);
    }

    /// <summary>
    /// Set by OpenServiceOrderCommandExecutedAsync before PreparePageDescription runs, and read by
    /// OverrideFileTools for each FilesTool.
    /// </summary>
    public SecureString CustomerDbConnectionString
    {
        get => GetValue<SecureString>();
        set => SetValue(value);
    }

    /// <summary>
    /// A plain auto-property; this class only raises its change notification.
    /// </summary>
    public bool ASTitleIsEmpty
    {
        get;
        set;
    }

    /// <summary>
    /// Picks the step with the highest Id. Unsaved steps have Id 0, so they are chosen only when no
    /// saved step exists. Example: Ids 0, 12 and 15 yield the step with Id 15. This throws if
    /// WorkSteps is still null.
    /// </summary>
    public VorgangArbeitsschrittViewModel LastWorkStep => WorkSteps.OrderByDescending(x => x.Id).FirstOrDefault();

    #endregion

    #region Commands

    public ICommand ActionCommand
    {
        get;
        private set;
    }
    
    public ICommand SubstituteFilterCommand
    {
        get;
        private set;
    }

    public ICommand SubstituteFilterAPCommand
    {
        get;
        private set;
    }

    /// <summary>
    /// ActionCommand discards the task returned by the async handler. The two filter commands share
    /// FilterCustomer and differ only in the field key.
    /// </summary>
    private void InitCommands()
    {
        ActionCommand = new RelayCommand<string>(command => ActionCommandExecutedAsync(command));
        SubstituteFilterCommand = new RelayCommand<SubstituteDisplayFilterEventArgs>(x => FilterCustomer("Customer", x));
        SubstituteFilterAPCommand = new RelayCommand<SubstituteDisplayFilterEventArgs>(x => FilterCustomer("AP", x));
    }

    /// <summary>
    /// Builds the display filter for the customer and contact lookups. Blank text clears the filter
    /// and leaves Handled false. Otherwise the rows must match any one of several contains
    /// conditions. Customer searches test DatenbankNr and Kundennr with Contains and Name with
    /// UmlautContains. Contact searches test DisplayName, Name.Nachname and Name.Vorname with
    /// UmlautContains and Abteilung with Contains. Any other key yields a null filter that is still
    /// marked handled.
    /// </summary>
    private void FilterCustomer(string feld, SubstituteDisplayFilterEventArgs e)
    {
        if (string.IsNullOrWhiteSpace(e.DisplayText))
        {
            e.DisplayFilter = null;
        }
        else
        {
            var ddsanitized = e.DisplayText;
            e.DisplayFilter = feld switch
            {
                "Customer" => new GroupOperator(GroupOperatorType.Or,
                    new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("DatenbankNr"), new OperandValue(ddsanitized)),
                    new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Kundennr"), new OperandValue(ddsanitized)),
                    new FunctionOperator("UmlautContains", new OperandProperty("Name"), new OperandValue(ddsanitized))),
                "AP" => new GroupOperator(GroupOperatorType.Or,
                    new FunctionOperator("UmlautContains", new OperandProperty("DisplayName"), new OperandValue(ddsanitized)),
                    new FunctionOperator(FunctionOperatorType.Contains, new OperandProperty("Abteilung"), new OperandValue(ddsanitized)),
                    new FunctionOperator("UmlautContains", new OperandProperty("Name.Nachname"), new OperandValue(ddsanitized)),
                    new FunctionOperator("UmlautContains", new OperandProperty("Name.Vorname"), new OperandValue(ddsanitized))),
                _ => null,
            };
            // Marks the event handled so the editor uses the DisplayFilter supplied here.
            e.Handled = true;
        }
    }

    /// <summary>
    /// Maps the string keys sent by the view to actions; an unknown key does nothing. Most branches
    /// read Vorgang or SelectedWorkStep, so they expect LoadDataAsync to have run and, for
    /// work-step keys, a step to be selected.
    /// </summary>
    private async Task ActionCommandExecutedAsync(string command)
    {
        switch (command)
        {
            case "COPYID":
                System.Windows.Clipboard.SetText(Id.ToString());
                break;
            case "OPENDB":
                if (Vorgang.PriletraDatenbankID.HasValue)
                {
                    MainWindow.PageManager.OpenPage(typeof(DatenbankenPage), [Vorgang.PriletraDatenbankID.Value], "Datenbanken",
                        Priletra.Navigator.PageManager.NewTabOption.Always);
                }

                break;
            case "OPENLOGBOOKS":
                await OpenLogbooksCommandExecutedAsync();
                break;
            case "PROCESS-OK":
                SetStatus(ExtendedVorgangType.VorgangStatus.Erledigt);
                break;
            case "PROCESS-ABORT":
                SetStatus(ExtendedVorgangType.VorgangStatus.Abgebrochen);
                break;
            case "PROCESS-EDIT":
                SetStatus(ExtendedVorgangType.VorgangStatus.InBearbeitung);
                break;
            case "PROCESS-PAUSE":
                SetStatus(ExtendedVorgangType.VorgangStatus.Pausiert);
                break;
            case "PROCESS-OPENSERVICEORDER":
                await OpenServiceOrderCommandExecutedAsync();
                break;
            case "PROCESS-ADDWORKSTEP":
                AddWorkingStep();
                break;
            case "WORKSTEP-REDO":
                // A step with Id 0 has never been saved, so undoing it means removing it after
                // confirmation. A saved step gets its original values restored instead.
                if (SelectedWorkStep.Id == 0)
                {
                    TryDeleteWorkstep();
                }
                else
                {
                    UpdateWorkStep("RESTORE");
                }

                break;
            case "WORKSTEP-OK":
                UpdateWorkStep("STATUS", ExtendedVorgangType.VorgangArbeitschritteStatus.Erledigt);
                break;
            case "WORKSTEP-ABORT":
                UpdateWorkStep("STATUS", ExtendedVorgangType.VorgangArbeitschritteStatus.Abgebrochen);
                break;
            case "WORKSTEP-EDIT":
                UpdateWorkStep("STATUS", ExtendedVorgangType.VorgangArbeitschritteStatus.InBearbeitung);
                break;
            case "WORKSTEP-SETACTUALTIMETOWORKINGSTEP":
                if (SelectedWorkStep != null)
                {
                    // Stamps the feedback time with the current local time, only while a step is
                    // selected.
                    SelectedWorkStep.FeedbackAm = DateTime.Now;
                }

                break;
            case "OPENEMAWSUPPORTWIZARD":
                OpenEmawSupportWizard();
                break;
            case "MAIL-ADD":
                ApMailCommandExecuted(true);
                break;
            case "MAIL-EDIT":
                ApMailCommandExecuted(false);
                break;
            case "CALL-ADD":
                ApPhoneCommandExecuted(true);
                break;
            case "CALL-EDIT":
                ApPhoneCommandExecuted(false);
                break;
            case "OPENQUALLIRELEASE":
                if (Vorgang.PriletraDatenbankID.HasValue)
                {
                    PriletraStartCommandExecuted(Vorgang.PriletraDatenbankID.Value);
                }
                break;
            case "OPENQUALLIDEBUG":
                if (Vorgang.PriletraDatenbankID.HasValue)
                {
                    PriletraStartCommandExecuted(Vorgang.PriletraDatenbankID.Value, true);
                }

                break;
            case "REVALIDATEAP":
                await RevalidateAPAsync(Vorgang.KundeAnsprechpartnerID);
                break;
        }
    }

    /// <summary>
    /// Creates a step with default status id 2, the current user as responsible person, Vorgang's
    /// contact as feedback contact, a period starting now and an empty description. The cache must
    /// hold an entry for the current user, or First throws. Selecting the new step runs
    /// SelectedWorkStepChanged, which validates the previous step first. If that fails, the new
    /// step stays in the list without being selected.
    /// </summary>
    private void AddWorkingStep(string titel = "", int statusId = 2)
    {
        var model = new VorgangArbeitsschrittViewModel(new VorgängeArbeitsschritte
        {
            StatusID = statusId,
            Titel = titel,
            ZuständigkeitID = MainModule.ActUser.UserId,
            FeedbackAP = Vorgang.KundeAnsprechpartnerID,
            Bearbeitungszeitraum =
            new ZeitraumType()
            {
                Von = DateTime.Now
            },
            Beschreibung = string.Empty
        })
        {
            VorgangId = Id,
            Zuständigkeit = this.Cache.GetEmployees(new[] { MainModule.ActUser.UserId }).Select(x => x.Value).First()
        };
        WorkSteps.Add(model);
        SelectedWorkStep = model;
    }

    /// <summary>
    /// Needs a selected database; without one it shows a message and stops. It reads the database
    /// name with SingleAsync, which throws unless exactly one row matches. It reads the contact's
    /// last name only when a contact Id is set, so null is passed otherwise. The log viewer is then
    /// opened through the dispatcher with [dbName, apName].
    /// </summary>
    private async Task OpenLogbooksCommandExecutedAsync()
    {
        if (!Vorgang.PriletraDatenbankID.HasValue)
        {
            Msg.Show("Logbücher öffnen", "Fehlende Angaben", "Es wurde kein Datenbestand ausgewählt.<br/><br/>Wählen Sie einen Datenbestand auf und wiederholen Sie den Vorgang.", MsgButtons.Ok, MsgIcons.None);
            return;
        }

        await using var db = ConnectionManager.NewDataContext(nameof(OpenLogbooksCommandExecutedAsync));
        var actualDbName = await db.PriletraVerträgeDatenbanken.Where(x => x.ID == Vorgang.PriletraDatenbankID.Value).Select(x => x.DbName).SingleAsync();
        String ApName;
        if (Vorgang.KundeAnsprechpartnerID.HasValue)
        {
            ApName = await db.KontakteAnsprechpartner.Where(x => x.ID == Vorgang.KundeAnsprechpartnerID.Value).Select(x => x.Name.Nachname).SingleAsync();
        }
        else
        {
            ApName = null;
        }

        await App.Dispatcher.InvokeAsync(() => MainModule.NavigateTo(typeof(LogviewerPage), [actualDbName, ApName], "Logbücher", false));
    }

    /// <summary>
    /// Opens the wizard modally with the Vorgang number, prefixed "#NST", and the selected step's
    /// title as reason. A step must be selected.
    /// </summary>
    private void OpenEmawSupportWizard()
    {
        new EmawSupportWizard(new EmawSupportWizardParameter
        {
            Vorgangsnummer = $"#NST{Vorgang.ID}",
            Reason = SelectedWorkStep.Titel
        }).ShowDialog();
    }

    /// <summary>
    /// ApKommunikation comes from the correspondence address loaded by RevalidateAPAsync. EMail1 is
    /// used unless it is empty, in which case EMail2 is used. When a contact Id is set, the current
    /// clipboard text, or "TEXT" if it is empty, is rewritten with a salutation line on top. A work
    /// step is added only after the mail program started without throwing.
    /// </summary>
    private void ApMailCommandExecuted(bool addNewStep)
    {
        if (ApKommunikation == null || (String.IsNullOrEmpty(ApKommunikation.EMail1) && String.IsNullOrEmpty(ApKommunikation.EMail2)))
        {
            Msg.Show("E-Mail schreiben", "Keine E-Mail-Adresse", "Stellen Sie sicher, dass Sie eine E-Mail-Adresse bei der Korrespondenzanschrift des Ansprechpartners hinterlegt haben.");
            return;
        }

        var adr = String.IsNullOrEmpty(ApKommunikation.EMail1) ? ApKommunikation.EMail2 : ApKommunikation.EMail1;
        if (Vorgang.KundeAnsprechpartnerID.HasValue)
        {
            try
            {
                var text = System.Windows.Clipboard.GetText();
                if (String.IsNullOrEmpty(text)) text = "TEXT";

                // The suffix depends on Anrede. "Herr" in any casing, or a missing name, gives "r
                // ", so the line reads "Sehr geehrter <Vorname Nachname>,". "Frau" lowercases to
                // "frau", which is not "herr", so the suffix is " " and the line reads "Sehr
                // geehrte <Vorname Nachname>,".
                var salutation = ((Ansprechpartner as Priletra.life.data.EntityClasses.PersonenBase)?.Name.Anrede ?? "herr").ToLower() == "herr" ? "r " : " ";
                System.Windows.Clipboard.SetText(
                    $"Sehr geehrte{salutation}{(Ansprechpartner as Priletra.life.data.EntityClasses.PersonenBase)?.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.VornameNachname)}," + Environment.NewLine +
                    Environment.NewLine + text + Environment.NewLine
                );
            }
            catch (Exception ex)
            {
                Msg.Show("Email an Kunden", "Fehler beim Ausführen des Kommandos", "Es ist beim Ausführen des Kommandos zum öffnen des Email-Programms zu einem Fehler gekommen<br/>Versuchen Sie es später erneut.", exception: ex);
            }
        }

        try
        {
            // Uri.EscapeDataString encodes the whole subject, including spaces and '#', so the
            // mailto URI keeps it intact. The Kundenreferenz is used when set, otherwise the
            // title. UseShellExecute is required for the OS to hand the URI to its registered
            // handler.
            Process.Start(new ProcessStartInfo($"mailto:{adr}?subject={Uri.EscapeDataString($"Support-Ticket #NST{Vorgang.ID}: {(string.IsNullOrEmpty(Vorgang.Eigenschaften.Kundenreferenz) ? Vorgang.Titel : Vorgang.Eigenschaften.Kundenreferenz)}")}") { UseShellExecute = true });
        }
        catch (Exception ex)
        {
            Msg.Show("E-Mail schreiben", "Kein Standard-E-Mail-Programm", "Stellen Sie sicher, dass Sie ein Programm installiert haben, mit dem Sie E-Mails verschicken können.", exception: ex);
            return;
        }

        if (addNewStep)
        {
            AddWorkingStep("E-Mail an Kunden");
        }
    }

    /// <summary>
    /// Telefon1 is preferred over Mobil1. A failed launch only shows a message box, and the step is
    /// still added when requested, unlike the mail path.
    /// </summary>
    private void ApPhoneCommandExecuted(bool addNewStep)
    {
        if (ApKommunikation == null || (String.IsNullOrEmpty(ApKommunikation.Telefon1) && String.IsNullOrEmpty(ApKommunikation.Mobil1)))
        {
            Msg.Show("Vorgang bearbeiten", "Keine Telefonnummer", "Stellen Sie sicher, dass Sie eine Telefonnummer bei der Korrespondenzanschrift des Ansprechpartners hinterlegt haben.");
            return;
        }
        var phoneNumber = ApKommunikation.Telefon1 ?? ApKommunikation.Mobil1;

        // Starte das Telefon-Interface des Betriebssystems, sodass es die Telefonnummer wählen kann.
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = "tel:" + phoneNumber,
                UseShellExecute = true
            });
        }
        catch (Exception ex)
        {
            MessageBox.Show("Anruf fehlgeschlagen: " + ex.Message);
        }

        if (addNewStep)
        {
            AddWorkingStep("Telefongespräch");
        }
    }
    
    /// <summary>
    /// Hands the database Id and the debug flag to the DatabaseManager singleton, which starts the
    /// external process.
    /// </summary>
    private void PriletraStartCommandExecuted(int databaseId, bool debugModus = false)
    {
        DatabaseManager.Instance().StartQlProcess(debugModus, databaseId);
    }

    #endregion

    #region Actions

    /// <summary>
    /// Keeps only the reasons defined for exactly this old-to-new status pair; SetStatus then takes
    /// the first one.
    /// </summary>
    private void UpdateStatusWechselGründe(int AlterStatus, int NeuerStatus)
    {
        var gründe = new ObservableCollection<VorgängeStatuswechselGründe>();
        foreach (var grund in Priletra.life.Enumerations.Listings.VorgängeStatusWechselGründe.Where(x => x.NeuerStatus == NeuerStatus && x.AlterStatus == AlterStatus))
        {
            gründe.Add(grund);
        }
        StatusWechselGründe = gründe;
    }

    /// <summary>
    /// The Erledigt status requires ValidateVorgang to pass. The closing user and time are set only
    /// for Erledigt and Abgebrochen; any other status clears them, so reopening removes the closing
    /// data. The service order is updated only when a ServiceId exists, the new status id is not 1
    /// and the user answers yes. The order action is then chosen by the raw status id. Dependent
    /// properties are re-announced last.
    /// </summary>
    public void SetStatus(ExtendedVorgangType.VorgangStatus NeuerStatus)
    {
        #region Eingaben prüfen

        if (NeuerStatus == ExtendedVorgangType.VorgangStatus.Erledigt)
        {
            if (!ValidateVorgang("Der Vorgang kann aufgrund folgender Validierungsfehler nicht auf Erledigt gesetzt werden"))
            {
                return;
            }
        }

        #endregion

        UpdateStatusWechselGründe(Vorgang.StatusID, (int)NeuerStatus);
        
        Vorgang.StatusID = (int)NeuerStatus;
        // First throws unless the listing holds at least one reason for the transition, so each
        // reachable status pair needs an entry.
        Vorgang.StatuswechselgrundID = StatusWechselGründe.First().ID;
        Vorgang.GeschlossenDurchMaID = (NeuerStatus == ExtendedVorgangType.VorgangStatus.Erledigt || NeuerStatus == ExtendedVorgangType.VorgangStatus.Abgebrochen) ? MainModule.ActUser.UserId : null;
        Vorgang.GeschlossenZeit = (NeuerStatus == ExtendedVorgangType.VorgangStatus.Erledigt || NeuerStatus == ExtendedVorgangType.VorgangStatus.Abgebrochen) ? DateTime.Now : null;
        if (ServiceId.HasValue && (Vorgang.StatusID != 1) &&
            (Msg.Show("Serviceauftragsstatus", "Status des Serviceauftrags anpassen",
                "Soll der Status des Serviceauftrags ebenfalls geändert werden?<br/><br/><u>Achtung!</u> Bei dem Status 'pausiert', 'abgebrochen' und 'erledigt' wird der Inhalt des letzten Arbeitschritts an den Kunden übermittelt!", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.None) == MsgResult.AnswerYes))
        {
            // Sends the plain-text form of the newest saved step's HTML description. The step with
            // status id 2 sends an empty text instead.
            var text = seltania.controlsWPF.ValueConverter.HtmlToTextContentConverter.Instance.Convert(LastWorkStep.Beschreibung, null, null, null)?.ToString();
            switch (Vorgang.StatusID)
            {
                case 2:
                    ServiceOrderController.EditOrderAsync(ServiceId.Value, "");
                    break;
                case 3:
                    ServiceOrderController.CancelOrderNsupAsync(ServiceId.Value, text);
                    break;
                case (int)ExtendedVorgangType.VorgangStatus.Erledigt:
                    ServiceOrderController.FinishOrderAsync(ServiceId.Value, text);
                    break;
                case (int)ExtendedVorgangType.VorgangStatus.Pausiert:
                    ServiceOrderController.BlockOrderAsync(ServiceId.Value, text);
                    break;
                default:
                    break;
            }
        }
        Changed(nameof(Visibilities), nameof(IsLocked), nameof(IsSelectedItemReadOnly));
    }

    /// <summary>
    /// RESTORE reverts the selected step. STATUS validates the step first and applies data only if
    /// it is a VorgangArbeitschritteStatus; other data, or another key, changes nothing.
    /// </summary>
    public void UpdateWorkStep(string whatToUpdate, object? data = null)
    {
        switch (whatToUpdate)
        {
            case "RESTORE":
                SelectedWorkStep.RestoreOriginalValues();
                break;
            case "STATUS":
                if (ValidateSelectedWorkStep("Der Status des Arbeitsschrittes kann aufgrund folgender Validierungsfehler nicht geändert werden"))
                {
                    if (data is ExtendedVorgangType.VorgangArbeitschritteStatus status)
                    {
                        SelectedWorkStep.StatusId = (int)status;
                        Changed(nameof(Visibilities), nameof(IsLocked), nameof(IsSelectedItemReadOnly));
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Removing the step before reselecting matters: the step being left has Id 0, so
    /// ValidateSelectedWorkStep passes and the selection moves to the first remaining step, or to
    /// null.
    /// </summary>
    private void TryDeleteWorkstep()
    {
        if (Msg.Show("Vorgang bearbeiten", "Arbeitsschritt entfernen", "Der von Ihnen aktuell bearbeitete, nicht gespeicherte Arbeitsvorgang wird entfernt.<br/><br/>Möchten Sie den gewählten Arbeitsschritt entfernen?", MsgButtons.YesNo,
                MsgIcons.Question, MsgResult.None) == MsgResult.AnswerYes)
        {
            var toRemove = SelectedWorkStep;
            WorkSteps.Remove(toRemove);
            SelectedWorkStep = WorkSteps.FirstOrDefault();
        }
    }

    #endregion

    #region Lade-Methoden

    /// <summary>
    /// Does nothing without a service order or a page description. The connection string must be
    /// stored before PreparePageDescription, because OverrideFileTools reads it from
    /// CustomerDbConnectionString. Single demands exactly one non-deleted database record. The tab
    /// title pads the Id to six digits: Id 42 gives "#NST000042".
    /// </summary>
    private async Task OpenServiceOrderCommandExecutedAsync()
    {
        if (!HasServiceOrder)
        {
            return;
        }

        var id = ServiceId.Value;
        var PageDescription = await ServiceOrderController.LoadPageDescriptionAsync(id);
        if (PageDescription is null)
        {
            return;
        }

        if (Vorgang.PriletraDatenbankID.HasValue)
        {
            await using (var db = ConnectionManager.NewDataContext(nameof(OpenServiceOrderCommandExecutedAsync)))
            {
                var customerDb = db.PriletraVerträgeDatenbanken.Single(x => x.ID == Vorgang.PriletraDatenbankID && !x.TechDaten.Geloescht);
                CustomerDbConnectionString = DatenbankenPage.GetConnectionString(customerDb);
            }
        }

        var pageConfig = new PageConfiguration
        {
            PageDescription = PreparePageDescription(PageDescription)
        };
        MainModule.NavigateTo(typeof(CustomPage), [pageConfig], $"Serviceauftrag #NST{Vorgang.ID:000000}", true);
    }

    /// <summary>
    /// Loads a page model from the stored description, injects the customer connection string into
    /// its file tools and serializes the model back. The ref stream starts out null.
    /// </summary>
    private string PreparePageDescription(string PageConfig)
    {
        var model = CustomPageModel.Load(new PageConfiguration
        {
            PageDescription = PageConfig
        }, null, false);
        OverrideFileTools(model);
        Stream defaultRibbonPageGroup = null;
        model.GeneratePageDescription(ref defaultRibbonPageGroup);
        return model.PageDescription;
    }

    /// <summary>
    /// Walks the tool tree depth-first. Containers are recursed into and skipped for the FilesTool
    /// check. Each FilesTool found gets the plain-text connection string.
    /// </summary>
    private void OverrideFileTools(IContainerTool Container)
    {
        foreach (var tool in Container.Tools)
        {
            if (tool is IContainerTool subContainer)
            {
                OverrideFileTools(subContainer);
                continue;
            }
            if (tool is FilesTool filesTool)
            {
                filesTool.CustomerDbCnString = CustomerDbConnectionString.ToUnsecure();
            }
        }
    }

    /// <summary>
    /// Loads the customer's non-deleted contacts, untracked, with addresses and communication data,
    /// into an array while the context is alive. The Select over that array is deferred, so each
    /// enumeration of PossibleAPs builds new CompanyApViewModel objects.
    /// </summary>
    private async Task<IEnumerable<CompanyApViewModel>> LoadPossibleAPsAsync(int kundeID)
    {
        await using var db = ConnectionManager.NewDataContext(nameof(LoadPossibleAPsAsync));
        return (await db.KontakteAnsprechpartner.AsNoTracking()
            .Where(x => x.KontakteId == kundeID && x.TechDaten.Geloescht == false)
            .Include(x => x.Adressen)
            .ThenInclude(x => x.Kommunikation)
            .ToArrayAsync()).Select(x => new CompanyApViewModel(x));

    }

    /// <summary>
    /// False until Vorgang is loaded, then true for status ids 3, 4 or 5.
    /// </summary>
    public bool IsLocked => Vorgang is not null && (Vorgang.StatusID == 3 || Vorgang.StatusID == 4 || Vorgang.StatusID == 5);

    /// <summary>
    /// Parses the value of the filter field with MerkmalFeldId 34 as int on every read. A missing
    /// field or a non-numeric value gives null; example: "1234" gives 1234 and "" gives null.
    /// </summary>
    public int? ServiceId => int.TryParse(FilterFields.Where(x => x.MerkmalFeldId == 34).Select(x => x.Wert).FirstOrDefault()?.ToString(), out var serviceId) ? serviceId : null;

    public bool HasServiceOrder => ServiceId.HasValue;

    /// <summary>
    /// Matches only the new status, so reasons for every old status that leads to the current one
    /// are included. SetStatus later narrows the list to a single status pair.
    /// </summary>
    private void LoadChangeReasons()
    {
        var liste = new ObservableCollection<VorgängeStatuswechselGründe>();
        foreach (var grund in Priletra.life.Enumerations.Listings.VorgängeStatusWechselGründe.Where(x => x.NeuerStatus == Vorgang.StatusID))
        {
            liste.Add(grund);
        }
        StatusWechselGründe = liste;
    }

    /// <summary>
    /// Loads the customer's non-deleted addresses as anonymous objects with Anzeigename and Id.
    /// </summary>
    private async Task<List<object>> LoadLocationsAsync(int kundeId)
    {
        await using var db = ConnectionManager.NewDataContext(nameof(LoadLocationsAsync));
        return new List<object>((await db.FirmenAdressen.AsNoTracking()
            .Where(x => x.FirmaId == kundeId && !x.TechDaten.Geloescht)
            .Select(x => new
            {
                x.Anzeigename,
                Id = x.ID
            }).ToListAsync().ConfigureAwait(false)));
    }

    /// <summary>
    /// Steps in order: cached customers, the record with its related data, then the view models.
    /// The handler is removed from the previous Vorgang so that repeated loads neither stack
    /// handlers nor let the old instance trigger revalidation. It is attached only after the
    /// collections are built. The contact check, locations, contacts and reasons follow, and the
    /// computed properties are re-announced last.
    /// </summary>
    public async Task LoadDataAsync()
    {
        this.SetBusy("Lade Vorgangsdaten...");
        CachedCustomers = (await Cache.GetActiveCustomersAsync()).ToList();

        var vorgang = await VorgangManager.Instance.MitArbeitsschritte().MitKunde().MitMerkmalen().MitZuständigkeiten().MitReferenzNummern().MitStatus()
            .FirstOrDefaultParallelAsync(x => x.ID == Id);

        if (Vorgang is not null)
        {
            Vorgang.PropertyChanged -= VorgangPropertyChanged;
        }
        Vorgang = new VorgangViewModelN(vorgang);
        WorkSteps = new ObservableCollection<VorgangArbeitsschrittViewModel>(VorgangArbeitsschrittViewModel.GetEnumerable(vorgang).ToArray());
        FilterFields = new ObservableCollection<MerkmalEditViewModel>(vorgang.FilterfelderVorgänge.Select(x => new MerkmalEditViewModel(x)).ToArray());
        Vorgang.PropertyChanged += VorgangPropertyChanged;
        await RevalidateAPAsync(Vorgang.KundeAnsprechpartnerID);
        KundenStandorte = await LoadLocationsAsync(Vorgang.KundeID);
        PossibleAPs = await LoadPossibleAPsAsync(Vorgang.KundeID);
        LoadChangeReasons();
        Changed(nameof(Visibilities), nameof(FilterFields), nameof(HasServiceOrder), nameof(ServiceId), nameof(IsDatabaseButtonEnabled));
        ClearBusy();
    }

    #endregion

    #region Speichermechanismus

    /// <summary>
    /// A change to either the contact Id or the free-text contact starts revalidation; the task is
    /// not awaited.
    /// </summary>
    private void VorgangPropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        switch (e.PropertyName)
        {
            case nameof(Vorgang.KundeAnsprechpartnerID):
            case nameof(Vorgang.Ansprechpartner):
                RevalidateAPAsync(Vorgang.KundeAnsprechpartnerID);
                break;
        }
    }

    /// <summary>
    /// Retries until the save succeeds or the user picks Cancel, which is the only path to false.
    /// Each attempt opens a new context, so state tracked by a failed attempt is not reused.
    /// Vorgang and steps are written only when HasChanges is true. Filter fields are always
    /// written. The reload after saving is not awaited, so the method returns true before it
    /// finishes.
    /// </summary>
    public bool SaveData(bool cancel, bool closing)
    {
        while (true)
        {
            try
            {
                using (var db = ConnectionManager.NewDataContext(nameof(SaveData)))
                {
                    var vorgang = db.Vorgänge.Include(x => x.Arbeitsschritte).Include(x => x.FilterfelderVorgänge).Include(x => x.VorgangsfilterReg).FirstOrDefault(x => x.ID == Id) ??
                                  new Priletra.life.data.EntityClasses.Vorgänge();

                    if (Vorgang.HasChanges)
                    {
                        Vorgang.WriteValues(vorgang);
                    }

                    foreach (var step in WorkSteps)
                    {
                        // A step with Id 0 gets a new entity, whose ID of 0 makes the next check
                        // add it to the collection. Saved steps are matched by ID.
                        var model = step.Id != 0 ? vorgang.Arbeitsschritte.SingleOrDefault(x => x.ID == step.Id) :
                                    new VorgängeArbeitsschritte();
                        if (model.ID == 0)
                        {
                            vorgang.Arbeitsschritte.Add(model);
                        }

                        if (step.HasChanges)
                        {
                            step.WriteValues(model);
                        }
                    }

                    #region Filterfelder

                    foreach (var merkmal in FilterFields)
                    {
                        // Matched by field Id and Vorgang Id. A new row keeps VorgangID 0, which
                        // marks it for adding.
                        var model = vorgang.FilterfelderVorgänge.SingleOrDefault(x => x.FilterfeldID == merkmal.MerkmalFeldId && x.VorgangID == Id) ??
                                    new FilterfelderVorgänge();

                        if (model.VorgangID == 0)
                        {
                            vorgang.FilterfelderVorgänge.Add(model);
                        }

                        merkmal.WriteValues(model);
                    }

                    #endregion

                    db.SaveChanges();
                    if (!closing)
                    {
                        LoadDataAsync();
                    }

                    return true;
                }
            }
            catch (Exception ex)
            {
                if (Msg.Show("Vorgang bearbeiten", "Speichervorgang fehlgeschlagen", "Während des Speichervorgangs des Vorgangs ist es zu einem Fehler gekommen, weitere Details entnehmen Sie dem Fehlerprotokoll.<br/><br/>Möchten Sie den Speichervorgang wiederholen?", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) ==
                    MsgResult.Cancel)
                {
                    break;
                }
            }
        }

        return false;
    }

    #endregion

    #region Validierung

    public bool IsDatabaseButtonEnabled => Vorgang is not null && Vorgang.PriletraDatenbankID.HasValue;

    /// <summary>
    /// False while no step is selected.
    /// </summary>
    public bool IsSelectedItemReadOnly => SelectedWorkStep?.IsReadOnly ?? false;

    /// <summary>
    /// Unsaved steps (Id 0) always pass. Saved steps need a non-blank title. Errors are shown as
    /// HTML, for example "&lt;process&gt;:&lt;br/&gt;&lt;br/&gt;• Es ist kein Titel für den
    /// Arbeitsschritt angegeben.". A step must be selected.
    /// </summary>
    public bool ValidateSelectedWorkStep(string process)
    {
        if (SelectedWorkStep.Id == 0)
        {
            return true;
        }

        var validator = new Validator<VorgangBearbeitenPageViewModel>();
        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => !string.IsNullOrWhiteSpace(x.SelectedWorkStep.Titel), "Es ist kein Titel für den Arbeitsschritt angegeben."));
        var result = validator.Validate(this);

        if (!result.IsValid)
        {
            string error = process + $":<br/><br/>{String.Join("<br/>", result.Errors.Select(e => $"• {e}"))}";
            Msg.Show("Test", "Validierungsfehler", error, MsgButtons.Ok, MsgIcons.Information, MsgResult.None);
        }

        return result.IsValid;
    }

    /// <summary>
    /// Every condition must hold, except the contact rule: the OrCondition accepts either a contact
    /// Id or free-text contact data. All failures are listed together in one message.
    /// </summary>
    public bool ValidateVorgang(string process)
    {
        var validator = new Validator<VorgangBearbeitenPageViewModel>();

        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.Reaktionszeit.HasValue, "Es wurde keine Reaktionszeit für das Ticket ausgewählt."));
        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.KategorieId.HasValue, "Es wurde keine Kategorie für den Vorgang vergeben."));
        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.TicketTyp.HasValue, "Es wurde keine Einstufung für den Vorgang ausgewählt."));
        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.KundeID != 0, "Es wurde kein Kunde für das Ticket ausgewählt."));
        validator.AddCondition(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.KundenadresseID.HasValue, "Es wurde kein Standort des Kunden ausgewählt."));
        validator.AddCondition(new OrCondition<VorgangBearbeitenPageViewModel>(new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => x.Vorgang.KundeAnsprechpartnerID.HasValue, "Es ist ein Ansprechpartner des Kunden ausgewählt."),
            new IsTrueCondition<VorgangBearbeitenPageViewModel>(x => !string.IsNullOrWhiteSpace(x.Vorgang.Ansprechpartner), "Es ist ein Ansprechpartnerhinweis als Text erfasst.")));
        var result = validator.Validate(this);
        if (!result.IsValid)
        {
            string error = process + $":<br/><br/>{String.Join("<br/>", result.Errors.Select(e => $"• {e}"))}";
            Msg.Show("Test", "Validierungsfehler", error, MsgButtons.Ok, MsgIcons.Information, MsgResult.None);
        }
        return result.IsValid;
    }

    /// <summary>
    /// There are three cases. With neither contact Id nor free text, the contact is marked invalid
    /// with Critical. With free text only, it is marked valid and ApErrorType and the message are
    /// left unchanged. With an Id, the contact is loaded, and it must have exactly one
    /// correspondence address, or Single throws.
    /// </summary>
    private async Task RevalidateAPAsync(int? apID)
    {
        SetBusy("Validiere den Ansprechpartner");
        if (!apID.HasValue && String.IsNullOrEmpty(Vorgang.Ansprechpartner))
        {
            IsApValid = false;
            ApErrorType = ErrorType.Critical;
            ValidationErrorMessage = "Es wurde weder ein Ansprechpartner ausgewählt, noch Kontaktdaten in dem Freitextfeld erfasst.";
            ClearBusy();
            return;
        }

        if (!String.IsNullOrEmpty(Vorgang.Ansprechpartner) && !apID.HasValue)
        {
            IsApValid = true;
            ClearBusy();
            return;
        }

        await using var db = ConnectionManager.NewDataContext(nameof(RevalidateAPAsync));
        var ap = await db.KontakteAnsprechpartner.AsNoTracking()
            .Include(x => x.Adressen)
            .ThenInclude(x => x.Kommunikation)
            .FirstOrDefaultAsync(x => x.ID == apID.Value);
        Ansprechpartner = ap;


        // KA (the correspondence address) is the address whose communication data is checked here.
        var KA = ap.Adressen.Single(x => x.IstKorrespondenzanschrift);
        ApKommunikation = KA.Kommunikation;
        bool isPhoneValid = !String.IsNullOrEmpty(KA.Kommunikation.Telefon1) || !String.IsNullOrEmpty(KA.Kommunikation.Telefon2);
        bool isMobileValid = !String.IsNullOrEmpty(KA.Kommunikation.Mobil1) || !String.IsNullOrEmpty(KA.Kommunikation.Mobil2);
        bool isMailValid = !String.IsNullOrEmpty(KA.Kommunikation.EMail1) || !String.IsNullOrEmpty(KA.Kommunikation.EMail2);
        // Counts the missing groups out of two, phone-or-mobile and mail. Only a count of 2
        // selects the plural wording.
        var emptyCount = new[] { isPhoneValid || isMobileValid, isMailValid }.Count(x => !x);
        ClearBusy();
        // Both present gives None. No mail gives Critical whatever the phone data. Mail without
        // any phone gives Warning; example: EMail1 set and all phone fields empty give Warning,
        // IsApValid false and one message line.
        var valid = isMailValid && (isPhoneValid || isMobileValid) ? ErrorType.None : !isMailValid ? ErrorType.Critical : ErrorType.Warning;
        IsApValid = valid == ErrorType.None;
        ApErrorType = valid;
        var error = new StringBuilder();
        error.AppendLine($"Beim Validieren des Ansprechpartners {(emptyCount > 1 ? "sind folgende" : "ist folgender")} Fehler aufgetreten:");
        if (!isMailValid)
        {
            error.AppendLine("- Keine E-Mail-Adresse vorhanden.");
        }

        if (!isPhoneValid && !isMobileValid)
        {
            error.AppendLine("- Keine Telefonnummer vorhanden.");
        }

        ValidationErrorMessage = error.ToString().Trim();
    }


    #endregion

    #region IPrintable

    public PrintDocument PrintDocument { get; set; } = PrintDocument.Vorgang;
    
    public PrintDataTypes PrintDataType { get; set; } = PrintDataTypes.Mandant;

    public int? PrintSubId { get; set; }

    public bool OneTimeDefinitionRequest { get; set; }

    public bool IsExport { get; set; }

    /// <summary>
    /// Lists the related entities that the print data provider loads under the root "Daten". The
    /// collection initializers nest child paths, such as Vorgang, then Arbeitsschritte, then
    /// Zuständigkeit, then Name.
    /// </summary>
    public NavigationProperties GetPrintNavigationParameter()
    {
        var propNav = new NavigationProperties("Daten")
        {
            "ApKommunikation", "StatusWechselGründe",
            new NavigationProperties("Vorgang")
            {
                new NavigationProperties("Arbeitsschritte")
                {
                    new NavigationProperties("Zuständigkeit")
                    {
                        "Name",
                    },
                    "TechDaten",
                    "Status",
                    new NavigationProperties("FeedbackAnsprechpartner")
                    {
                        "Name",
                    }
                },
                new NavigationProperties("Kunde")
                {
                    "Firmenname", "Name",
                    new NavigationProperties("Adressen")
                    {
                        "Anschrift",
                    },
                },
                new NavigationProperties("Zuständigkeit")
                {
                    "Name",
                },
                "Kontaktart",
                "Statuswechselgrund",
                "PriletraDatenbank",
                "Status",
                "TechDaten"
            }
        };
        return propNav;
    }

    /// <summary>
    /// Vorgangsnummer pads Id to five digits: 42 gives "00042". Status is the listing entry, or
    /// null. Category falls back to an empty string. The closing employee is looked up only when
    /// GeschlossenDurchMaID is set.
    /// </summary>
    public Dictionary<string, object> GetPrintVariables()
    {
        var status = Priletra.life.Enumerations.Listings.VorgängeStatus.FirstOrDefault(x => x.ID == Vorgang.StatusID);
        var category = Categories.FirstOrDefault(x => x.Id == Vorgang.KategorieId)?.Bezeichnung ?? string.Empty;
        var geschlossenDurch = Vorgang.GeschlossenDurchMaID.HasValue ? Priletra.life.Enumerations.Listings.Mitarbeiter[Vorgang.GeschlossenDurchMaID.Value] : null;
        return new Dictionary<string, object>
        {
            { "Vorgangsnummer", Id.ToString("00000") },
            { "Vorgang.Status", status },
            { "Vorgang.Priorität", Vorgang.Priorität.ToString() },
            { "Vorgang.GeschlossenMitarbeiter", geschlossenDurch },
            { "Vorgang.Kategorie", category },
        };
    }

    /// <summary>
    /// The print model is built from Id alone.
    /// </summary>
    public async Task<object> GetPrintDataAsync()
    {
        return await VorgangPrintModel.CreateAsync(Id);
    }

    /// <summary>
    /// The print hooks here have empty bodies; BeforePrintExecute returns a completed task.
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

    #endregion

    /// <summary>
    /// Both menus are empty; UpdateActionMenuItems is a callback slot that is assigned from
    /// outside.
    /// </summary>
    public ActionItemBase[] ActionMenuItems => [];

    public ActionItemBase[] ContextMenuItems => [];

    public Action<ISupportsActionMenu> UpdateActionMenuItems
    {
        get;
        set;
    }

    /// <summary>
    /// Returns true for the base class's change-tracking switch.
    /// </summary>
    protected override bool ChangeTrackingEnabled => true;
}
