/*
 * Runs the page that lists a participant's reports: it opens, creates, edits, deletes and prints
 * report entries and sends selected documents through the EMAW interface. Routed commands from the
 * action menu reach CanExecute/Executed handlers, and these hand most work to
 * BerichtePageViewModel. New reports come from one of two flows. The template flow fills a chosen
 * template and saves the result straight away. The report-definition flow loads token data and
 * prints an export. Its result is saved only later in AfterPrintExecute, which picks up the
 * settings that StartReport left in LastReportSettings together with the IsExport flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Security;
using System.Security.Policy;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using Raldero.Components.BaseClasses;
using Raldero.Components.Dialogs;
using Priletra.emaw.Core.emaw218;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Library.Vorlagenverwaltung.TemplateDocs;
using Priletra.life.Content.Personen.SchuleBeruf;
using Priletra.life.data.EntityClasses;
using Raldero.Infrastructure;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Printing;
using Priletra.life.Resources;
using Priletra.life.WpfControls;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Microsoft.EntityFrameworkCore;
using Raldero.Reporting.DataProviders.TokenDataProvider;
using Raldero.Tokens;
using Raldero.Tokens.TokenModel;
using DevExpress.Xpf.RichEdit.Commands;
using evrilix.Reporting.DataProviders;
using Priletra.life.Reporting;

namespace Priletra.life.Content.Doku.Berichte
{
    /// <summary>
    /// Interaktionslogik für BerichtePage.xaml
    /// </summary>
    public partial class BerichtePage : BasePage
    {
        /// <summary>
        /// AddEntryCommand and AddVertragCommand carry their variant in the command parameter
        /// ("CLASSIC"/"TEMPLATE"/"NEW" or a Berichtsarten value), which ActivateActionMenu sets and
        /// the handlers match.
        /// </summary>
        public static RoutedCommand AddEntryCommand = new RoutedCommand();
        public static RoutedCommand AddVertragCommand = new RoutedCommand();
        public static RoutedCommand EditEntryCommand = new RoutedCommand("Entry_EDIT", typeof(BerichtePage));
        public static RoutedCommand DeleteEntryCommand = new RoutedCommand("Entry_DEL", typeof(BerichtePage));

        public static RoutedCommand MakeEntryCommand = new RoutedCommand("Entry_SHOW", typeof(BerichtePage));

        /// <summary>
        /// The command name holds pipe-separated text: an identifier, a caption and a description.
        /// </summary>
        public static RoutedCommand EmawSendCommand = new RoutedCommand("Emaw_SEND|Über EMAW-Übermitteln|Sendet den Bericht über EMAW an die Argentur für Arbeit (dies funktioniert nur mit dafür vorgesehenen Berichten)", typeof(BerichtePage));

        /// <summary>
        /// Also set as DataContext; every command handler reads selection, admin mode and saving
        /// through this instance.
        /// </summary>
        private readonly BerichtePageViewModel ViewModel;
        /// <summary>
        /// Internal online document library for report documents; template output is saved into it
        /// and direct printing fetches files from it by document id.
        /// </summary>
        private OnlineDokumentenBibliothek Library =
            new OnlineDokumentenBibliothek("Berichtelib", MainModule.DbConnectionString, "[intern] Berichte_(Berichte)", Raldero.Types.Enums.InterneBibliotheksarten.BerichteVorlagenreport);

        /// <summary>
        /// Captured when a report creation starts (Left Ctrl held) and read later by StartReport to
        /// open the print definition in design mode.
        /// </summary>
        private bool IsDesignMode;
        /// <summary>
        /// Hands the settings of the running export from StartReport to AfterPrintExecute, which
        /// stores the exported stream in their ResultEntry and then clears this field.
        /// </summary>
        private ReportSettingsViewModel LastReportSettings;

        public BerichtePage()
        {
            // The view model is created and assigned before InitializeComponent, so bindings in
            // the XAML already find their DataContext when they are built.
            ViewModel = new BerichtePageViewModel();
            DataContext = ViewModel;

            this.InitializeComponent();
        }

        /// <summary>
        /// Chains to the default constructor first, so ViewModel exists before AdminMode is written
        /// to it.
        /// </summary>
        public BerichtePage(bool AdminMode) : this()
        {
            ViewModel.AdminMode = AdminMode;
            if (AdminMode)
            {
                // In admin mode the page needs no participation status and shows client-wide
                // titles for the rights system.
                NeededTnStatus = BasePage.NeededTnTeilnahmestatus.None;
                RightsTitle = "Berichte des Mandanten";
                RightsDescription = "Dieser Programmbereich enthält die Berichte des aktuellen Mandanten";
            }
        }

        public override bool HasReadonlyCommands { get; set; } = true;
        /// <summary>
        /// Both overloads ignore their arguments and always return Träger; the rights check in
        /// EmawSendCommandExecuted uses this value.
        /// </summary>
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Träger;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Träger;
        }


        #region Page_Context_Methods

        public static string getTitle(params object[] Params)
        {
            return "Berichte";
        }

        /// <summary>
        /// EMAW sending is never offered in admin mode; otherwise it needs a selected entry and an
        /// active registration with EmawAktiv set.
        /// </summary>
        private void EmawSendCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ViewModel?.AdminMode == true)
            {
                e.CanExecute = false;
                return;
            }
            e.CanExecute =  ViewModel?.SelectedItem != null && TnData?.ActiveRegistration?.EmawAktiv == true;
        }
        /// <summary>
        /// Checks the "Emaw_NEW" right, maps the report type to an EMAW send type, asks for
        /// confirmation where needed, builds the wizard and opens it modally.
        /// </summary>
        private void EmawSendCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!MainModule.RightManager().AllowCommand(GetType().Name, "Emaw_NEW", get_Zuständigkeitart(false)))
            {
                Msg.Show(Strings.EmawSchnittstelle, "Keine Berechtigung",
                    "Sie haben keine ausreichenden Berechtigungen, um EMAW-Nachrichten zu versenden.", icon: MsgIcons.Stop);
                return;
            }

            var Entry = ViewModel.SelectedItem;
            EmawSendTypes foo;
            // Beurteilung and Vertrag_Tn map directly. Vertrag_Ausbildung and the cooperation
            // types switch to their newer send types on or after the cutoff day held in emaw218
            // Info. Before that day they use the older participant-document types.
            switch (Entry.Art)
            {
                case Raldero.Types.Enums.Berichtsarten.Beurteilung:
                    foo = EmawSendTypes.Beurteilung;
                    break;
                case Raldero.Types.Enums.Berichtsarten.Vertrag_Ausbildung:
                    foo = DateTime.Now.Date >= Priletra.emaw.Core.emaw218.Info.Day18112023 ?
                        EmawSendTypes.AusbildungsRelevantesDokument
                        : EmawSendTypes.TeilnehmerdokumentAusbildungPraktikumFachpraktikum;
                    break;
                case Raldero.Types.Enums.Berichtsarten.Vertrag_Tn:
                    foo = EmawSendTypes.UebermittlungTeilnehmerDokumente;
                    break;
                case Raldero.Types.Enums.Berichtsarten.NachweisFoerderzielbereich:
                    foo = EmawSendTypes.NachweisFörderzielbereich;
                    break;
                case Raldero.Types.Enums.Berichtsarten.Vertrag_Kooperation:
                case Raldero.Types.Enums.Berichtsarten.Bescheinigung_Ausbildungseignung:
                    foo = DateTime.Now.Date >= Priletra.emaw.Core.emaw218.Info.Day18112023 ?
                        EmawSendTypes.KooperationBetriebV2
                        : EmawSendTypes.TeilnehmerdokumentFachdienstKompetenzfeststellungBeschäftigung;

                    if (foo == EmawSendTypes.UebermittlungTeilnehmerDokumente)
                    {
                        var result = Raldero.Components.Dialogs.Msg.Show(Strings.EmawSchnittstelle, "Ereignis unzulässig",
                            "Sie versuchen eine Kooperationsvereinbarung oder den Nachweis für die Ausbildungseignung zu übermitteln.<br/>" +
                            "Dieser Nachrichtentyp darf erst <u>ab dem 20.11.2023</u> gesendet werden. " +
                            "Bis dahin kann dieses Dokument nur als Teilnehmerdokument gesendet werden.<br /><br />" +
                            "<i>Senden: Der Bericht wird mit dem Ereignis \"Übermittlung Teilnehmerdokumente\" übermittelt." +
                            "<br /><i>Ignorieren: Der Bericht wird mit dem Ereignis \"Kooperation Betrieb V2\" übermittelt.</i>",
                            new MsgCustomButtons(MsgButtons.UserCustom, "Senden", "Ignorieren", "Abbrechen"),
                            MsgIcons.Question);
                        // Senden (User1) sends as participant documents, User3 sends as
                        // KooperationBetriebV2, and any other answer aborts without sending.
                        switch (result)
                        {
                            case MsgResult.User1:
                                foo = EmawSendTypes.UebermittlungTeilnehmerDokumente;
                                break;
                            case MsgResult.User3:
                                foo = EmawSendTypes.KooperationBetriebV2;
                                break;
                            default:
                                return;
                        }
                    }

                    break;
                default:
                    // Any other report type needs explicit confirmation of the privacy warning; OK
                    // sends it as UebermittlungTeilnehmerDokumente, Cancel stops here.
                    if (Msg.Show(Strings.EmawSchnittstelle, "Datenschutzwarnung",
                            "Sie versuchen einen Bericht zu senden, der normalerweise " +
                            "nicht elektronisch übermittelt werden darf. Es dürfen ausschließlich - je nach Maßnahmetyp - " +
                            "Beurteilungen, Ausbildungsverträge, Kooperationsverträge, " +
                            "Nachweise zum Förderzielbereich und teilnahme-/abrechnungsrelevante Dokumente " +
                            "gemäß den Vorgaben im fachlichen Infopaket übermittelt werden. " +
                            "Beachten Sie, dass ausschließlich Sie für die Einhaltung geltender Datenschutzbestimmungen zuständig sind." +
                            "<br /><i>Der Bericht wird mit dem Ereignis \"Übermittlung Teilnehmerdokumente\" übermittelt.</i>",
                            new MsgCustomButtons(MsgButtons.OKCancel, "Senden", "Abbrechen"),
                            MsgIcons.Stop) == MsgResult.OK) {
                        foo = EmawSendTypes.UebermittlungTeilnehmerDokumente;
                    } else
                    {
                        return;
                    }
                    break;
            }

            EmawWizardWindow emawWindow;

            // Only the cooperation type needs company data, so only this branch opens a data
            // context; everything the wizard needs is loaded with Include before the context is
            // disposed.
            if (foo == EmawSendTypes.KooperationBetriebV2)
            {
                using (var context = ConnectionManager.NewDataContext())
                {
                    Kontakte?          Entity = null;
                    KontakteAnsprechpartner? adP = null;
                    // An explicitly chosen cooperation company has priority; Single throws if the
                    // stored id matches no row. The contact person is loaded only when its id is
                    // set too.
                    if (Entry.Eigenschaften.EmawKoopBetriebId != null)
                    {
                        Entity = context.Kontakte
                            .Include("Adressen")
                            .Include("Referenznummern")
                            .Include("Referenznummern.Art")
                            .Single(x => x.ID == Entry.Eigenschaften.EmawKoopBetriebId.Value);
                        if (Entry.Eigenschaften.EmawKoopBetriebApId != null)
                        {
                            adP = context.KontakteAnsprechpartner
                                .Single(x => x.ID == Entry.Eigenschaften.EmawKoopBetriebApId.Value);
                        }
                    } else if (Entry.Eigenschaften.AusbildungId != null)
                    {
                        // Fallback: the training's company and company contact. SingleOrDefault
                        // gives null unless the training's Teilnahmeverlauf has an EmawDaten row
                        // whose RegistrierungID equals the training's TeilnahmeverlaufID.
                        var ausbildung = context.BerufsdatenAusbildungen
                            .Include("Teilnahmeverlauf")
                            .Include("AnsprechpartnerBetrieb")
                            .Include("Ausbildungsbetrieb")
                            .Include("Ausbildungsbetrieb.Adressen")
                            .Include("Ausbildungsbetrieb.Referenznummern")
                            .Include("Ausbildungsbetrieb.Referenznummern.Art")
                            .SingleOrDefault(a => a.ID == Entry.Eigenschaften.AusbildungId &&
                                         a.Teilnahmeverlauf.EmawDaten.Any(x =>
                                             a.TeilnahmeverlaufID.Value == x.RegistrierungID));
                        Entity = ausbildung?.Ausbildungsbetrieb;
                        adP = ausbildung?.AnsprechpartnerBetrieb;
                    }
                    // Entity is null when neither id is set or the training lookup found nothing;
                    // the user is told how to fix the entry and nothing is sent.
                    if (Entity == null)
                    {
                        Msg.Show(Strings.EmawSchnittstelle, "Fehlende Angabe",
                            "Der Kooperationsbetrieb muss angegeben werden." +
                            "<br/>Sie können hier die Ausbildung auswählen und der hinterlegte Ausbildungsbetrieb - sofern vorhanden - " +
                            "ist der Kooperationsbetrieb oder Sie können hier einen Kooperationsbetrieb nebst Ansprechpartner einstellen." +
                            "<br/><br/>Öffnen Sie den Berichtseintrag und stellen Sie Ausbildung oder Betrieb ein. Danach können Sie das Dokument senden.");
                        return;
                    }
                    // The validity period is required because it fills the message's Zeitraum
                    // below.
                    if (Entry.Gültigkeitszeitraum == null ||
                        !Entry.Gültigkeitszeitraum.IsValidTimespan)
                    {
                        Msg.Show(Strings.EmawSchnittstelle, "Fehlende Angabe",
                            "Für die Übermittlung dieses Dokuments wird der Gültigkeitszeitraum benötigt." +
                            "<br/><br/>Öffnen Sie den Berichtseintrag und geben Sie einen vollständigen und gültigen Zeitraum ein. Danach können Sie das Dokument senden.");
                        return;
                    }
                    // The ??= defaults give the wizard non-null sub-objects for communication,
                    // name, address and both events. Zeitraum falls back to the entry's validity
                    // period checked above.
                    var data = BeruflicherWerdegangViewModel.CreateNewKoopBetrieb(Entity, adP, true);
                    data.ApKommunikation ??= new KommunikationType();
                    data.ApName          ??= new NameType();
                    data.BetriebAdresse  ??= new AdressenType();
                    data.KoopBetriebEreignis ??= new Ereignis();
                    data.WechselAusbEreignis ??= new Ereignis();
                    data.Zeitraum        ??= Entry.Gültigkeitszeitraum;
                    // The wizard takes its prefilled data as an object array whose single element
                    // is an array holding the one cooperation record.
                    emawWindow = new EmawWizardWindow(ActiveRegistration, foo,
                        new object[]
                        {
                            new []
                            {
                                data
                            }
                        })
                    {
                        Bericht = Entry.OriginalItem
                    };
                }
            }
            else
            {
                // All other send types pass the stored report item directly and let the wizard
                // build the message.
                emawWindow = new EmawWizardWindow(ActiveRegistration, Entry.OriginalItem, foo);
            }

            // The success message only appears when the wizard dialog returns true; cancelling or
            // closing it shows nothing.
            if (emawWindow.ShowDialog() == true)
            {
                Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt,
                    Strings.NachrichtErfolgreichErstelltDetails, icon: MsgIcons.Information);
            }
        }

        /// <summary>
        /// Menu order is the display order. The string and Berichtsarten parameters given here are
        /// exactly the values that AddEntryCommandExecuted and AddVertragCommandCanExecute test.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(new RoutedEventHandler(CloseAndSaveActionMenu), "Schließen", Icons.SchliessenOK);
            AddMenuItem(MakeEntryCommand, "Bericht anzeigen", Icons.Anzeigen, true);
            AddMenuItem(AddEntryCommand, "CLASSIC", "Neuen Bericht generieren", Icons.Add, true);
            AddMenuItem(AddEntryCommand, "TEMPLATE", "Bericht aus Vorlage erzeugen", Icons.Add, false, IconColors.White, IconColors.DarkLila, false);
            AddMenuItem(AddEntryCommand, "NEW", "Bericht aus Auswertungsdefinition erzeugen", Icons.Add, false, IconColors.Red);
            AddMenuItem(EditEntryCommand, "Gewählten Berichtseintrag bearbeiten", Icons.Edit, true, IconColors.Green);
            AddMenuItem(DeleteEntryCommand, "Gewählten Berichtseintrag löschen", Icons.Delete, false, IconColors.Red);
            AddMenuItem(AddVertragCommand, Raldero.Types.Enums.Berichtsarten.Vertrag_Ausbildung, "Ausbildungsrelevantes Dokument ablegen", Icons.Add, true);
            AddMenuItem(AddVertragCommand, Raldero.Types.Enums.Berichtsarten.Vertrag_Tn, "Teilnahmerelevantes Dokument ablegen", Icons.Add);
            AddMenuItem(AddVertragCommand, Raldero.Types.Enums.Berichtsarten.Vertrag_Kooperation, "Kooperationsvertrag Betrieb ablegen", Icons.Add, true);
            AddMenuItem(AddVertragCommand, Raldero.Types.Enums.Berichtsarten.Bescheinigung_Ausbildungseignung, "Bescheinigung Ausbildungseignung ablegen", Icons.Add);
            AddMenuItem(AddVertragCommand, Raldero.Types.Enums.Berichtsarten.NachweisFoerderzielbereich, "Nachweis Förderzielbereich ablegen", Icons.Add);
            AddMenuItem(EmawSendCommand, "Gewähltes Dokument senden", Icons.EmawArbeitsagenturMitarbeiter, true);
        }

        private void MakeEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// Assessments open in the assessment editor with their newest stored version; every other
        /// report type opens its file.
        /// </summary>
        private void MakeEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            var Entry = ViewModel.SelectedItem;
            if (Entry.Art is Raldero.Types.Enums.Berichtsarten.Beurteilung or Raldero.Types.Enums.Berichtsarten.Zwischenbeurteilung)
            {
                // Reads without change tracking and takes the highest-ID Beurteilungen row that
                // belongs to the document and is not marked deleted, so older versions are
                // ignored.
                using (var Context = ConnectionManager.NewDataContext())
                {
                    // Get latest entry for selected item
                    var container = Context.Beurteilungen.AsNoTracking()
                        .Where(b => b.DokumentID == Entry.DokumentId
                                    && b.TechDaten.Geloescht == false)
                        .OrderByDescending(b => b.ID)
                        .FirstOrDefault();

                    if (container == null)
                    {
                        // Dokument wurde gelöscht oder wurde nie als Beurteilung deklariert.
                        // Eventuell ist es ein reines PDF-Dokument.
                        ViewModel.SelectedItem.OpenFile();
                        return;
                    }

                    // The loaded assessment is attached to the selected entry before
                    // OpenBeurteilung, which receives that entry.
                    ViewModel.SelectedItem.Beurteilung = container;
                    ViewModel.OpenBeurteilung(ViewModel.SelectedItem);
                }
            }
            else
            {
                ViewModel.SelectedItem.OpenFile();
            }
        }

        /// <summary>
        /// Never enabled in admin mode; the parameter must be a Berichtsarten value.
        /// NachweisFoerderzielbereich is also offered only when the active order's type
        /// abbreviation starts with "BvB". With no registration, order or type the null chain
        /// yields false.
        /// </summary>
        private void AddVertragCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.AdminMode != true
                           && e.Parameter is Raldero.Types.Enums.Berichtsarten foo
                           && (foo != Raldero.Types.Enums.Berichtsarten.NachweisFoerderzielbereich
                               || TnData?.ActiveRegistration?.Auftrag?.Typ?.Kuerzel?.StartsWith("BvB") == true);
        }
        private void AddVertragCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The cast is covered by CanExecute, which accepts only Berichtsarten parameters.
            ViewModel.StartAdd((Raldero.Types.Enums.Berichtsarten)e.Parameter, TnData);
        }

        private void AddEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel != null;
        }

        /// <summary>
        /// "NEW" starts the report-definition flow and "TEMPLATE" the template flow; any other
        /// parameter, including "CLASSIC" or none, opens the classic report generator page.
        /// </summary>
        private async void AddEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (e.Parameter is string str)
            {
                switch (str)
                {
                    case "NEW":
                        await StartReportCreation(ReportType.ReportDefinition);
                        return;
                    case "TEMPLATE":
                        await StartReportCreation(ReportType.TemplateManager);
                        return;
                }
            }
            MainModule.NavigateTo(typeof(BerichtCreatePage), null, "Berichtsgenerator");
        }

        /// <summary>
        /// Shared entry for both creation flows; exceptions from either flow end in the catch
        /// below, which hides the splash screen and shows the message.
        /// </summary>
        private async Task StartReportCreation(ReportType Type)
        {
            try
            {
                // Holding Left Ctrl while starting opens the print definition in design mode
                // later; the state is read once here.
                IsDesignMode = System.Windows.Input.Keyboard.GetKeyStates(System.Windows.Input.Key.LeftCtrl)
                    .HasFlag(KeyStates.Down);

                TemplateViewModel template = null;
                if (Type == ReportType.TemplateManager)
                {
                    template = await SelectTemplateByDialog();
                }
                // In the template flow no chosen template means the user cancelled, so nothing is
                // created.
                if (Type == ReportType.TemplateManager && template == null) return;
                var reportSettings = new ReportSettingsViewModel(TnData.ActiveRegistration.ID);
                var title = template?.Bezeichnung ?? "Neuer Bericht";
                // The entry is created with CreateLater and titled after the template, or "Neuer
                // Bericht" without one; it becomes the settings' ResultEntry and is saved after a
                // document is attached.
                var entry = BerichtEntryViewModel.Create(Raldero.Types.Enums.Berichtsarten.Bericht,
                                                         TnData.ActiveRegistration.ID,
                                                         title,
                                                         CreateLater: true);


                reportSettings.ResultEntry = entry;
                await reportSettings.PrepareDataAsync();

                // A cancelled settings dialog ends the flow without creating anything.
                if (ViewModel.ShowReportSettingsDialog(reportSettings))
                {
                    if (Type == ReportType.ReportDefinition)
                    {
                        MainModule.ActivateSplashScreen("Daten werden abgerufen...");
                        // The report-definition flow does not save here: the document arrives
                        // after printing and AfterPrintExecute saves it.
                        await PrepareTokens(reportSettings);
                    }
                    else if (Type == ReportType.TemplateManager && template != null)
                    {
                        MainModule.ActivateSplashScreen("Vorlage wird verarbeitet...");
                        // The template id comes from the chosen template; GetValueOrDefault gives
                        // 0 if it has none.
                        await StartTemplateProcess(reportSettings, template.ID.GetValueOrDefault());
                        MainModule.ActivateSplashScreen("Dokument wird gespeichert...");
                        await ViewModel.Save(reportSettings.ResultEntry);
                        // The splash screen is hidden here only on success; on an exception the
                        // catch hides it.
                        MainModule.DeactivateSplashScreen();
                    }
                }
            }
            catch (Exception e)
            {
                MainModule.DeactivateSplashScreen();
                Msg.Show(Title, "Fehler bei der Vorlagenverarbeitung",
                    "Folgender Fehler trat beim Verarbeiten der Vorlage auf:<br/><br/>" + e.Message + ".<br/><br/>" +
                    "Weitere Angaben finden Sie evtl. in der Fehleranalyse.",
                    MsgButtons.OK, MsgIcons.DatabaseError, MsgResult.OK, e);
            }
        }

        /// <summary>
        /// Opens the template manager in selection mode for participant forms, loads templates
        /// behind a splash screen and returns whatever SelectedItem holds once OpenTemplate
        /// returns; null means no choice.
        /// </summary>
        private async Task<TemplateViewModel> SelectTemplateByDialog()
        {
            var tm = new TemplateManagerPageViewModel(true, TemplateUsageType.TnFormulare);
            MainModule.ActivateSplashScreen("Vorlagen werden abgerufen...");
            await tm.LoadDataAsync();
            MainModule.DeactivateSplashScreen();
            App.MainWindow.OpenTemplate(tm, false);
            return tm.SelectedItem;
        }

        /// <summary>
        /// Fills one template with the participant's data for the chosen reference date and period
        /// and stores the result in the library as the entry's document.
        /// </summary>
        private async Task StartTemplateProcess(ReportSettingsViewModel reportSettings, int templateId)
        {
            var tm = new TemplateManagerPageViewModel(templateId, TemplateUsageType.TnFormulare);
            // An unset reference date falls back to today. Either date is moved to EndOfDay, so
            // data of the whole reference day counts.
            if (reportSettings.ReferenceDate != default)
                tm.ReferenceDate = reportSettings.ReferenceDate.EndOfDay();
            else tm.ReferenceDate = DateTime.Now.EndOfDay();
            tm.ReferenceBirthday = TnData.Data.Geburtsdatum;
            tm.ReferenceType = ReferenceType.Teilnahme;
            tm.ReferencePeriodBegin = reportSettings.Period.Von;
            tm.ReferencePeriodEnd = reportSettings.Period.Bis;

            // The preview uses the manager's participation tokenizer, extended with the profiling
            // and social-analysis tokens chosen in the settings.
            await tm.UpdateDataPreview(new TemplateDataSettings
            {
                PredefinedTokenizer = CreateReferenceTokenizer(reportSettings, tm.CreateReferenceTokenizer(TnData.ActiveRegistration.ID, ReferenceType.Teilnahme))
            });

            // Excel, Word and PDF templates all get the extension from GetSavePdfFileExtension;
            // any other template type throws and aborts creation.
            var fileExtension = tm.SelectedItem.Type switch
            {
                TemplateType.Excel => tm.SelectedItem.GetSavePdfFileExtension(),
                TemplateType.Word => tm.SelectedItem.GetSavePdfFileExtension(),
                TemplateType.Pdf => tm.SelectedItem.GetSavePdfFileExtension(),
                _ => throw new ArgumentOutOfRangeException()
            };
            // The file name is the template name made filename-safe, a dash, a ddMMyyyy-HHmmss
            // timestamp and the extension; a null result from saving throws, so the entry is never
            // saved without a document.
            reportSettings.ResultEntry.Document = SaveExportFile(tm, $"{tm.SelectedItem.Bezeichnung.AsFilenameName()}-{DateTime.Now:ddMMyyyy-HHmmss}{fileExtension}", fileExtension) ?? throw new Exception("Das Dokument wurde nicht gespeichert.");
        }

        /// <summary>
        /// Adds "Seite.Profiling" and "Seite.Sozialanalyse" tokens only for ids set in the settings
        /// and sets the tag categories; it changes and returns the tokenizer passed in.
        /// </summary>
        private Tokenizer CreateReferenceTokenizer(ReportSettingsViewModel reportSettings, Tokenizer predefinedTokenizer)
        {
            var additionalTokens = new Dictionary<string, TokenBase>();
            if (reportSettings.ProfilingId.HasValue)
            {
                additionalTokens.Add("Seite.Profiling", new AdvProfilingTnFormToken(predefinedTokenizer, reportSettings.ProfilingId.Value));
            }
            if (reportSettings.SozialanalyseId.HasValue)
            {
                additionalTokens.Add("Seite.Sozialanalyse", new SozialanalyseTnToken(predefinedTokenizer, reportSettings.SozialanalyseId.Value));
            }

            if (additionalTokens.Any())
            {
                // A missing dictionary is replaced by the new one. Otherwise the entries are
                // merged with Add, which throws if a key like "Seite.Profiling" already exists.
                if (predefinedTokenizer.AdditionalTokens == null)
                {
                    predefinedTokenizer.AdditionalTokens = additionalTokens;
                }
                else
                {
                    foreach (var kvp in additionalTokens) predefinedTokenizer.AdditionalTokens.Add(kvp.Key, kvp.Value);
                }
            }
            predefinedTokenizer.CategoryIds = reportSettings.TagLinks.Select(x => x.CategoryID).ToArray();

            return predefinedTokenizer;
        }

        private OnlineDirectoryEntryFile SaveExportFile(TemplateManagerPageViewModel tm, string fileName, string SaveFormat)
        {
            return tm.SaveDocument(Library, fileName, SaveFormat);
        }

        /// <summary>
        /// Builds the tokenizer for the report-definition flow. It gathers participant, person,
        /// order, user and optional profiling/social-analysis ids together with the reference date,
        /// period and birthday, then loads the tokens and starts printing.
        /// </summary>
        private async Task PrepareTokens(ReportSettingsViewModel reportSettings)
        {
            var categoryIds = reportSettings.TagLinks.Select(x => x.CategoryID).ToArray();
            // SuppressExceptions is set so token loading does not stop on single failing tokens.
            var tokenizer = new Tokenizer(TnData.ActiveRegistration.ID, ReferenceType.Teilnahme, null)
            {
                SuppressExceptions = true,
                CategoryIds = categoryIds
            };
            
            tokenizer.ContextIds.Add(ReferenceType.Person, TnData.ID);
            tokenizer.ContextIds.Add(ReferenceType.Auftrag, AuftragContainer.AktivAuftragID);
            tokenizer.ContextIds.Add(ReferenceType.Benutzer, IdentityManager.User.UserId);
            if (reportSettings.ProfilingId.HasValue)
                tokenizer.ContextIds.Add(ReferenceType.ProfilingTnFormulare, reportSettings.ProfilingId.Value);
            if (reportSettings.SozialanalyseId.HasValue)
                tokenizer.ContextIds.Add(ReferenceType.SozialanalyseTn, reportSettings.SozialanalyseId.Value);

            tokenizer.SetReferenceDate(reportSettings.ReferenceDate);

            tokenizer.SetReferencePeriod(reportSettings.Period.Von, reportSettings.Period.Bis);

            // The birthday is set only when known; without it the tokenizer keeps whatever default
            // it has.
            if (TnData.Data?.Geburtsdatum != null)
            {
                var date = TnData.Data.Geburtsdatum.GetValueOrDefault();
                tokenizer.SetReferenceBirthday(date);
            }


            // Cases and participants both use TeilnahmeToken, staff uses MitarbeiterToken and
            // members use MitgliedToken; any other data type throws, which the caller's catch
            // reports.
            TokenBase token = TnData.Data switch
            {
                Fälle f => new TeilnahmeToken(tokenizer),
                Teilnehmer t => new TeilnahmeToken(tokenizer),
                Mitarbeiter m => new MitarbeiterToken(tokenizer),
                Mitglieder m => new MitgliedToken(tokenizer),
                _ => throw new ArgumentOutOfRangeException()
            };
            var reportToken = new LeistungenRootToken(tokenizer);
            // An open period end becomes DateTime.MinValue or MaxValue: a period with no Von but
            // Bis set gives the report MinValue as start, so it reads as unbounded.
            var printVariables = new Dictionary<string, object>
            {
                {
                    "Berichtsparameter.Referenzdatum",
                    reportSettings.ReferenceDate
                },
                {
                    "Berichtsparameter.Zeitraum.Von",
                    reportSettings.Period.Von ?? DateTime.MinValue
                },
                {
                    "Berichtsparameter.Zeitraum.Bis",
                    reportSettings.Period.Bis ?? DateTime.MaxValue
                }
            };
            await LoadTokenData(tokenizer, printVariables, reportSettings, token, reportToken);
        }

        /// <summary>
        /// Loads the tokens one after another, in the order given, before the report is prepared.
        /// </summary>
        private async Task LoadTokenData(Tokenizer tokenizer, Dictionary<string, object> printVariables, ReportSettingsViewModel reportSettings, params TokenBase[] tokens)
        {
            foreach(var t in tokens)
            {
                await tokenizer.LoadTokenDataAsync(t);
            }

            PrepareReport(tokens, printVariables, reportSettings);
        }

        private void PrepareReport(TokenBase[] tokens, Dictionary<string, object> printVariables, ReportSettingsViewModel reportSettings)
        {
            // Runs StartReport through the application dispatcher, so the splash screen and Print
            // run on the dispatcher's thread wherever the token awaits resumed.
            App.Dispatcher.Invoke(StartReport, tokens, printVariables, reportSettings);
        }

        private void StartReport(TokenBase[] tokens, Dictionary<string, object> printVariables, ReportSettingsViewModel reportSettings)
        {
            MainModule.ActivateSplashScreen("Auswertung wird erstellt...");
            // The order-type enum of the active order is passed to Print as an int sub-id; the
            // alias text tells the definition dialog that this sub-id depends on the order type.
            var orderId = AufträgeManager.GetOrderTypeEnum(TnData.ActiveRegistration.Auftrag.Typ.Kuerzel);
            var settings = new PrintDefinitionSettings
            {
                ShowReportSubIdOption = true,
                ReportSubIdAlias =
                    "ist vom Auftragstyp \"" + TnData.ActiveRegistration.Auftrag.Typ.KürzelAnzeige + "\" abhängig"
            };
            var collection = new DataProviderCollection();
            // Every loaded token becomes its own TokenDataProvider in the collection the report
            // reads.
            foreach (var provider in tokens.Select(x => new TokenDataProvider(x)).ToArray())
            {
                collection.Add(provider);
            }

            // IsExport and LastReportSettings must be set before Print, because AfterPrintExecute
            // relies on both to store the exported document.
            IsExport = true;
            LastReportSettings = reportSettings;
            Print(Raldero.Types.Enums.PrintDocument.Auswertungsediteur_Export, (int)orderId, collection, printVariables, true, IsDesignMode, DefinitionSettings: settings);
            MainModule.DeactivateSplashScreen();
        }

        /// <summary>
        /// Stores an export only while IsExport is set and no exception occurred. The flag is reset
        /// first, so later print runs on this page don't save again. The splash screen is hidden in
        /// every case.
        /// </summary>
        public override async void AfterPrintExecute(object sender, AfterPrintEventArgs e)
        {
            if (IsExport && !e.HasException)
            {
                IsExport = false;
                // The export stream becomes the entry's document before saving, just as the
                // template flow attaches its file.
                LastReportSettings.ResultEntry.Document = e.ExportStream;
                MainModule.ActivateSplashScreen("Dokument wird gespeichert...");
                await ViewModel.Save(LastReportSettings.ResultEntry);
                LastReportSettings = null;
            }
            MainModule.DeactivateSplashScreen();
        }

        private void EditEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        private void EditEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ViewModel.StartEdit(ViewModel.SelectedItem);
        }

        private void DeleteEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// Copies the selection first, so the loop works on a fixed array while entries are being
        /// deleted.
        /// </summary>
        private async void DeleteEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            BerichtEntryViewModel[] selected = ViewModel.SelectedItems.ToArray();
            foreach (var item in selected)
            {
                // Entries with an assessment are deleted only if BeforeRemoveBeurteilung(false)
                // returns true; entries without one are deleted directly.
                bool cancel = item.Beurteilung != null && !await item.BeforeRemoveBeurteilung(false);

                if (!cancel)
                {
                    ViewModel.LöscheBericht(item);
                }
            }
        }

        #endregion

        #region Data_Load/Save_Methods

        /// <summary>
        /// Loading happens entirely in the view model: this raises the AdminMode change, passes the
        /// read-only state and starts a reload for the active registration ids. The
        /// background-worker overloads below therefore do nothing.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.Changed(nameof(ViewModel.AdminMode));
            ViewModel.IsReadOnly = IsReadOnly;
            ViewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.Reload, ActiveRegistrationIDs));
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;

        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }


        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // After a load error, Ignore clears the busy state and goes on, and Cancel returns
            // false. Retry, the default, falls through to true.
            if (Exception != null)
            {
                switch (Raldero.Components.Dialogs.Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryIgnoreCancel,
                    MsgIcons.DatabaseError, MsgResult.Retry, Exception))
                {
                    case MsgResult.Ignore:
                        ViewModel.ClearBusy();
                        break;
                    case MsgResult.Cancel:
                        return false;
                }
            }
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            bool Result;
            // The try body sets Result to true and leaves the loop. In the catch, Ignore returns
            // true, Cancel returns false and any other answer loops again.
            while (true)
            {
                try
                {
                    Result = true;
                    break;
                }
                catch (Exception e)
                {
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.DatabaseError, MsgResult.Retry, e))
                    {
                        case MsgResult.Ignore:
                            Result = true;
                            break;
                        case MsgResult.Cancel:
                            Result = false;
                            break;
                        default:
                            continue;
                    }
                    break;
                }
            }
            return Result;
        }

        #endregion

        public override string InEditModeText
        {
            get
            {
                return "Bericht wird noch bearbeitet";
            }
        }

        /// <summary>
        /// With entries selected, each document is fetched from the library by DokumentId and
        /// printed directly after a Yes. Without a selection, the grid's filtered rows are printed
        /// as a list.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            if (ViewModel.SelectedItems.Any())
            {
                var ids = ViewModel.SelectedItems.Select(DataItem =>
                {
                    return DataItem.DokumentId;
                }).ToList();
                if (Msg.Show("Report", "Dokument-Direktdruck",
                        "Berichte werden mit der Standard-App geöffnet und direkt gedruckt.\n\nWollen Sie fortfahren?",
                        MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                {
                    foreach (var id in ids)
                    {
                        var instance = Library.GetFileByID(id);
                        instance.Print();
                    }
                }
            }
            else
            {
                var printModels = new List<PrintModel>();
                foreach (var model in Grid.GetFilteredRows<BerichtEntryViewModel>())
                {
                    // Art and Status are printed as their enum descriptions, not their raw values.
                    var printModel = new PrintModel()
                    {
                        Datum = model.Datum,
                        Art = EnumFunctions.GetEnumDescription(model.Art, true),
                        Bemerkungen = model.Bemerkungen,
                        Bezeichnung = model.Bezeichnung,
                        Status = EnumFunctions.GetEnumDescription(model.Status, true)
                    };
                    printModels.Add(printModel);

                }
                // The list report uses navigation properties of "Berichte" and no extra print
                // variables.
                var navProperties = new EntityDataProvider.NavigationProperties("Berichte");
                var printVariables = new Dictionary<string, object>();
                Print(Raldero.Types.Enums.PrintDocument.Entity_Berichte, printModels, navProperties, printVariables, Preview, Design);
            }
        }
    }
}
