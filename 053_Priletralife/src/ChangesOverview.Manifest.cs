/*
 * Shows the qualification entries created or changed within a chosen period, either for an order
 * or for a single participant, and opens the selected entry for editing. The page takes its view
 * model from resources and links itself back into it. Period choices and the participant filter in
 * the view model call RefreshData, which hands the period to the background load. LoadDataAsync
 * gathers the registrations and queries each entry kind under dbLock. It reports the categories
 * and then the sorted entries as progress, and LoadDataAsyncPartial puts both on the view model.
 * Double-clicking a row either navigates by link or opens an edit controller, depending on the
 * entry kind's page type.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.Attributes;
using Priletra.life.data.EntityClasses;
using Priletra.life.Navigation;
using Priletra.life.Resources;
using Raldero.Components.Dialogs;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raldero.Types.Enums;
using Priletra.life.Content.ViewModels;
using Priletra.life.Enumerations;
using System.Collections.ObjectModel;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Priletra.life.Content.SdKontakt;
using DevExpress.Mvvm;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Praktika.Controller;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Feinziele.Controller;

namespace Priletra.life;

public partial class ChangesOverviewPage : BasePage
{
    /// <summary>
    /// Set from the "VM" resource by the parameterless constructor, to which every other
    /// constructor chains.
    /// </summary>
    internal ChangesViewModel ViewModel;

    /// <summary>
    /// Non-zero only when the page is built through the order-ID constructor; LoadDataAsync then
    /// uses it instead of the active order.
    /// </summary>
    private readonly int IntialAuftragID;

    #region Life-Cycle

    public ChangesOverviewPage() {
        InitializeComponent();
        ViewModel = (ChangesViewModel)FindResource("VM");
        // The view model calls back into the page (RefreshData, CancelLoad) from its period and
        // filter setters, so this back reference must be in place before those setters run.
        ViewModel.Page = this;
        // Puts the page's edit dialog service into the view model's service container, from which
        // the Tätigkeiten and Feinziele controllers fetch it when an entry is opened.
        ViewModel.RegisterDialogService(EditDialogService);

        // Subscribed for the page's lifetime; Clear removes the handler again.
        TeilnehmerFilter.TnFilterListe.ListLoadedComplete += Filterchanged;
    }

    protected override void Clear()
    {
        if (TeilnehmerFilter.TnFilterListe != null)
        {
            TeilnehmerFilter.TnFilterListe.ListLoadedComplete -= Filterchanged;
        }
    }

    private void Filterchanged(object sender, TnFilterListe.ListLoadedEventArgs e)
    {
        // Reloads only while the filter is in use and the loaded list changed its participants. A
        // null argument makes RefreshData fall back to the selected period.
        if (ViewModel.UseTnFilter && e.TeilnehmerChanged)
        {
            RefreshData(null, true);
        }
    }

    public ChangesOverviewPage(bool ActivateAuftragsmode)
        : this()
    {
        ViewModel.IsAuftragModus = ActivateAuftragsmode;

        // The active-order constructor requires the ActiveAuftragID status, while the ID
        // constructor below requires AuftragID.
        if (ViewModel.IsAuftragModus) NeededTnStatus = NeededTnTeilnahmestatus.ActiveAuftragID;
    }

    /// <summary>
    /// Instances a new instance of this page (used by navigation manager)
    /// </summary>
    /// <param name="AuftragID"></param>
    public ChangesOverviewPage(int AuftragID)
        : this()
    {
        ViewModel.IsAuftragModus = true;
        IntialAuftragID = AuftragID;

        if (ViewModel.IsAuftragModus) NeededTnStatus = NeededTnTeilnahmestatus.AuftragID;
    }

    #endregion

    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        // The scope is decided from the page name alone: a name ending in "[Teilnehmer]" is
        // participant-scoped, and any other name is order-scoped.
        if (Pagename.EndsWith("[Teilnehmer]"))
            return PageRightZuständigkeitart.Teilnehmer;


        return PageRightZuständigkeitart.Maßnahme;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        // Order mode maps to the Maßnahme scope, otherwise Teilnehmer, matching RightsTitle and
        // RightsDescription.
        if (ViewModel.IsAuftragModus)
            return PageRightZuständigkeitart.Maßnahme;

        return PageRightZuständigkeitart.Teilnehmer;
    }

    #region Strings
    public static string GetTitle(params object[] Params)
    {
        // The first parameter, if any, is cast to bool: true gives the order title, while false or
        // no parameters give the participant title.
        if (Params.Any())
        {
            if ((bool)Params[0]) return "Qualifizierungslogbuch Auftrag";
            return "Qualifizierungslogbuch Tn";
        }
        return "Qualifizierungslogbuch Tn";
    }

    public override string RightsTitle
    {
        get
        {
            return ViewModel.IsAuftragModus ? "Qualifizierungslogbuch Maßnahme" : "Qualifizierungslogbuch Teilnehmer";
        }
        // Assignments are ignored; the text follows IsAuftragModus.
        set
        {
        }
    }

    public override string RightsDescription
    {
        get
        {
            return ViewModel.IsAuftragModus ? "Dieser Programmbereich bietet eine Übersicht über die im Bereich Qualifizierung durchgeführten Änderungen bei den Tn in der aktiven Maßnahme." : "Dieser Programmbereich bietet eine Übersicht über die im Bereich Qualifizierung durchgeführten Änderungen zum aktiven Teilnehmer.";
        }
        set
        {
        }
    }

    #endregion

    #region ActionMenu
    protected override void ActivateActionMenu()
    {
        base.AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Andere_16x, false, IconColors.Error);
    }
    #endregion

    #region DataManagement
    /// <summary>
    /// Loads asynchronous.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // Only a ZeitraumTypeViewModel is accepted as the period. Anything else, including null,
        // clears the busy indicator and stops the load by returning false.
        if (Argument == null || Argument is not ZeitraumTypeViewModel)
        {
            ViewModel.LoadingCanceled(true);
            return false;
        }

        ViewModel.StartLoading();
        return true;
    }

    /// <summary>
    /// The client's markings, then the qualification entries (journal entries, fine goals,
    /// practical activities, exam and test results, sick notes, lessons held) made or last
    /// changed in the period given as argument: of the registrations of the order (the filtered
    /// ones only, when the filter is used) or, for a participant, of the person. Newest change
    /// first, each with its text set for its kind.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        RenewContext(worker);
        var Zeitraum = (ZeitraumTypeViewModel)Argument;
        DateTime? Von = Zeitraum.Von?.Date;
        // Bis moves to the start of the following day and is compared with <, so the whole last
        // day counts: a period ending on day D admits changes up to 23:59:59 on D. A null bound
        // drops that side of the filter, which is how "Alle Einträge" covers everything.
        DateTime? Bis = Zeitraum.Bis?.Date.AddDays(1);
        int ClientId = Identity.IdentityManager.ClientId;
        List<ChangedObjectViewModel> Entries = [];

        // All database reads of this load happen while dbLock is held. Results collect in Entries
        // and are reported only after the lock is released.
        using (dbLock.EnterScope())
        {
            int[] TvIDs;
            if (ViewModel.IsAuftragModus)
            {
                // For example, a page opened with order 42 keeps using 42 even if the active order
                // changes; a page built without an ID uses whatever order is active at load time.
                int AuftragID = IntialAuftragID != 0 ? IntialAuftragID : AuftragContainer.AktivAuftragID;
                var Verläufe = db.Teilnahmeverlauf.Where(t => t.AuftragID == AuftragID && t.TechDaten.Geloescht == false);
                if (ViewModel.UseTnFilter)
                {
                    int[] Gefiltert = TeilnehmerFilter.GetFilteredTvIDs();
                    // With the filter on, only registrations whose IDs the participant filter
                    // returns are kept. An empty filter result therefore yields no entries at all.
                    Verläufe = Verläufe.Where(t => Gefiltert.Contains(t.ID));
                }
                TvIDs = Verläufe.Select(t => t.ID).ToArray();
            }
            else
            {
                int PersonID = TnData.ID;
                // Participant mode takes every non-deleted registration of the person in TnData.
                TvIDs = db.Teilnahmeverlauf.Where(t => t.TeilnehmerID == PersonID && t.TechDaten.Geloescht == false).Select(t => t.ID).ToArray();
            }

            // Progress code 1 carries the client's non-deleted categories, which
            // LoadDataAsyncPartial turns into AvailableTags before the entries arrive.
            worker.ReportProgress(1, db.EntryCategories.AsNoTracking().Where(c => c.MandantID == ClientId && c.TechDaten.Geloescht == false).ToArray());

            // Keeps non-deleted entries whose last change falls in [Von, Bis). The creation date
            // stands in when the entry was never changed. Callers add the registration filter
            // themselves.
            IQueryable<T> Geändert<T>(IQueryable<T> Einträge) where T : EntryBase =>
                Einträge.AsNoTracking().Where(e => e.TechDaten.Geloescht == false &&
                    (Von == null || (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) >= Von) &&
                    (Bis == null || (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) < Bis));
            // Same period test as Geändert, but for journal entries and with the registration
            // filter built in.
            IQueryable<T> JournalGeändert<T>(IQueryable<T> Einträge) where T : EintraegeBase =>
                Einträge.AsNoTracking().Where(e => e.TechDaten.Geloescht == false && TvIDs.Contains(e.TeilnahmeverlaufID) &&
                    (Von == null || (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) >= Von) &&
                    (Bis == null || (e.TechDaten.GeaendertDatum ?? e.TechDaten.ErstelltDatum) < Bis));
            // Runs one query and adds its rows through ChangedObjectViewModel.Initialize. Once
            // cancellation is pending, the later calls still happen but no longer execute their
            // queries.
            void Add(IQueryable<ChangedObjectViewModel> Query)
            {
                if (!worker.CancellationPending)
                    Entries.AddRange(ChangedObjectViewModel.Initialize(Query.ToArray()));
            }
            // Shared projection for the journal kinds: Datum becomes Von, Thema the title and
            // Eintrag the content.
            IQueryable<ChangedObjectViewModel> Journal<T>(IQueryable<T> Einträge, DokuTyp Typ) where T : EintraegeBase =>
                JournalGeändert(Einträge).Select(e => new ChangedObjectViewModel
                {
                    ID = e.ID, Typ = Typ, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                    _Handlungsbedarf = e.Handlungsbedarf, Von = e.Datum, Bezeichnung = e.Thema, Inhalt = e.Eintrag
                });

            Add(Journal(db.EintraegeAusbildungsdoku, DokuTyp.EintraegeAusbildungsdoku));
            // Conversation notes use their own projection because they also carry Dauer, placed in
            // Bemerkungen.
            Add(JournalGeändert(db.EintraegeGespraechsnotizen).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.EintraegeGespraechsnotizen, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Datum, Bezeichnung = e.Thema, Inhalt = e.Eintrag, Bemerkungen = e.Dauer
            }));
            Add(Journal(db.EintraegeNotizen, DokuTyp.EintraegeNotizen));
            Add(Journal(db.EintraegeSozpaedBetreuung, DokuTyp.EintraegeSozpaedBetreuung));
            Add(Journal(db.EintraegeVerlaufsErfolgskontrolle, DokuTyp.EintraegeVerlaufsErfolgskontrolle));
            // Non-journal kinds map their own fields onto the common view model. Kinds with a
            // Zeitraum fill both Von and Bis; single-date kinds fill only Von.
            Add(Geändert(db.Feinziele).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.Feinziele, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Zeitraum.Von, Bis = e.Zeitraum.Bis, Bezeichnung = e.Ziel, Inhalt = e.Ergebnis, Bemerkungen = e.Kontrolle
            }));
            Add(Geändert(db.Praktika).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.Praktika, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Zeitraum.Von, Bis = e.Zeitraum.Bis, Bezeichnung = e.Bezeichnung, Inhalt = e.Inhalte, Bemerkungen = e.Bemerkungen
            }));
            // Exam results fill the dedicated Prüfungsart and Prüfungsstatus fields instead of
            // title and content.
            Add(Geändert(db.Pruefungsergebnisse).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.Pruefungsergebnisse, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Datum, Prüfungsart = e.Pruefungsart, Prüfungsstatus = e.Status, Bemerkungen = e.Bemerkungen
            }));
            Add(Geändert(db.Testergebnisse).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.Testergebnisse, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Datum, Bezeichnung = e.Bezeichnung, Inhalt = e.Testurteil, Bemerkungen = e.Kategorie
            }));
            // Sick notes put the issuer in the title and use Inhalt1 and Inhalt2. Comparing
            // KindKrank with true yields a plain bool for the view model.
            Add(Geändert(db.AnwesenheitAUB).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.AnwesenheitAUB, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.Zeitraum.Von, Bis = e.Zeitraum.Bis, Bezeichnung = e.Aussteller, Inhalt1 = e.Bemerkungen,
                Inhalt2 = e.KindName, KindKrank = e.KindKrank == true
            }));
            // Lessons take their period from the related UE record rather than from the entry
            // itself.
            Add(Geändert(db.Unterrichtsdurchführung).Where(e => TvIDs.Contains(e.TeilnahmeverlaufID)).Select(e => new ChangedObjectViewModel
            {
                ID = e.ID, Typ = DokuTyp.Unterrichtsdurchführung, TVID = e.TeilnahmeverlaufID, TnName = e.Teilnahmeverlauf.Teilnehmer.Name, _Techdaten = e.TechDaten,
                _Handlungsbedarf = e.Handlungsbedarf, Von = e.UE.Zeitraum.Von, Bis = e.UE.Zeitraum.Bis, Bezeichnung = e.Thema, Inhalt = e.Lerninhalte, Bemerkungen = e.Bemerkung
            }));
        }
        // A cancelled load reports nothing, so the grid keeps its previous entries.
        if (worker.CancellationPending) return null;

        // Progress code 0 delivers the final list, newest Änderung first. The method returns null
        // on both paths, so the entries reach the page only through this report.
        worker.ReportProgress(0, Entries.OrderByDescending(e => e.Änderung).ToArray());
        return null;
    }

    /// <summary>
    /// Loads the asynchronous, background part.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // The progress percentage is used as a channel code: 0 replaces Entries with a new
        // collection, 1 sets AvailableTags, and any other value is ignored.
        if (PercentageLoaded == 0)
        {
            IEnumerable<ChangedObjectViewModel> changedObjectViewModels = (IEnumerable<ChangedObjectViewModel>)PartialLoadedData;
            ViewModel.Entries = new ObservableCollection<ChangedObjectViewModel>(changedObjectViewModels);
        }

        if (PercentageLoaded == 1)
        {
            ViewModel.AvailableTags = ((EntryCategories[])PartialLoadedData).Select(x => new CategoryDisplayViewModel(x)).ToArray();
        }
    }

    /// <summary>
    /// Loads the asynchronous complete and main thread part.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // After an error the dialog decides. Reply01 clears the busy indicator and returns true,
        // Retry returns false, and any other answer returns true with the indicator left as it
        // was.
        if (Exception != null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.Custom_00, MsgIcons.Error, MsgResult.Reply01, Exception))
            {
                case MsgResult.Reply01: ViewModel.LoadingCanceled(true); break;
                case MsgResult.Retry: return false;
            }
        }
        else if (Canceled)
        {
            // Within the view model, CancelLoad is always followed by starting a delayed reload. A
            // cancelled load therefore keeps the busy indicator, now showing the period-change
            // text.
            ViewModel.LoadingCanceled(false);
        }
        else
        {
            ViewModel.LoadingComplete();
        }

        return true;
    }

    /// <summary>
    /// Saves the data. Set Cancel = true if the please have been canceled.
    /// <para>You can block the canceling and make the method return false, if the data cannot be canceled.</para>
    /// </summary>
    /// <param name="Cancel">If set to <c>true</c> it means that the data should be canceled otherwise it must be saved.</param>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        ViewModel.StartSaving();
        // Loops until an outcome is reached; with Cancel set, nothing is written. On a save error,
        // the dialog's Cancel returns true as if saved, Reply01 returns false, and any other
        // answer tries SaveChanges again.
        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    db.SaveChanges();
                }
                ViewModel.StopSaving();
                return true;
            }
            catch (Exception ex)
            {
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.CancelRetry, MsgIcons.Error, MsgResult.Reply01, ex))
                {
                    case MsgResult.Cancel:
                        ViewModel.StopSaving();
                        return true;
                    case MsgResult.Reply01:
                        ViewModel.StopSaving();
                        return false;
                }
            }
        }
    }

    #endregion

    #region Printing
    /// <summary>
    ///     Prints the specified Preview and Design
    /// </summary>
    /// <param name="Preview">if set to <c>true</c> [preview].</param>
    /// <param name="Design">if set to <c>true</c> [design].</param>
    public override void Print(bool Preview = false, bool Design = false)
    {
        NavigationProperties navigationProperties = new NavigationProperties("Einträge", "", null);
        // Only the rows left by the grid's current filter are printed.
        IEnumerable<ChangedObjectViewModel> viewModels = DataListGrid.GetFilteredRows<ChangedObjectViewModel>();
        Dictionary<string, object> parameters = new Dictionary<string, object>();
        // For a fixed period this is the label, and for the custom period it is the date range,
        // following ChangeTimeSpan.ToString.
        parameters.Add("Terminfilter", ViewModel.Zeit.ToString());
        parameters.Add("Titel", "Qualifizierungslogbuch");

        // Order mode prints the order overview; otherwise the participant overview is printed.
        if (ViewModel.IsAuftragModus)
        {
            Print(PrintDocument.Übersicht_Eintraege_Maßnahme, viewModels, navigationProperties, parameters, Preview, Design);
        }
        else
        {
            Print(PrintDocument.Übersicht_Eintraege_TeilnehmerMulti, viewModels, navigationProperties, parameters, Preview, Design);
        }
    }
    #endregion

    #region Daten

    public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {
        // A null argument becomes the selected period, so the filter handler and UseTnFilter can
        // refresh without passing it. With no view model the argument stays null, and
        // LoadDataAsyncBegin rejects it.
        if (Argument == null && ViewModel != null)
        {
            Argument = ViewModel.Zeit.Zeitraum;
        }
        return base.RefreshData(Argument, ForceRefresh);
    }


    #endregion

    private void TableView_RowDoubleClick(object sender, DevExpress.Xpf.Grid.RowDoubleClickEventArgs e)
    {
        NavigateToSelectedEntry();
    }

    private async void NavigateToSelectedEntry()
    {
        // Does nothing when no row is selected.
        if (ViewModel.SelectedEntry != null)
        {
            NavigationProvider provider = new NavigationProvider();

            string entryLink = null;

            DokuTypAttribute entryType = DokuTypAttribute.GetAttribute(ViewModel.SelectedEntry.Typ);

            // Loads the entry's registration with its order and order type. Single throws unless
            // exactly one registration has that TVID.
            Teilnahmeverlauf tnVerlauf = db.Teilnahmeverlauf.Include(x => x.Auftrag).Include(x => x.Auftrag.Typ).Single(x => x.ID == ViewModel.SelectedEntry.TVID);

            // The entry kind's DokuTyp attribute names the page that edits it. That page decides
            // between navigating by link and editing in place.
            var linkType = entryType.EntryPageType;
            if (linkType == typeof(EintraegePage))
            {
                string pageType = NavigationProvider.PageTypeNameMapping[typeof(EintraegePage)];
                // Opens the journal page for this registration, passing Eintragstypen.All and the
                // entry ID as parameters.
                entryLink = provider.CreateLink(PageName: pageType,
                                    SubPageName: null,
                                    IsDataLink: true,
                                    NeededTnStatus: NeededTnTeilnahmestatus.ActiveRegistrationsID,
                                    ID: null,
                                    TnvID: ViewModel.SelectedEntry.TVID,
                                    Title: "Doku-Logbuch",
                                    Parameter: new object[] { Eintragstypen.All, (int)ViewModel.SelectedEntry.ID });
            }
            else if (linkType == typeof(TätigkeitenPage))
            {
                // Practical activities and fine goals are edited in place through a controller.
                // The controller gets the dialog service registered in the constructor, and
                // entryLink stays null, so no navigation follows.
                TätigkeitenDataController controller = new TätigkeitenDataController(tnVerlauf, () => ViewModel.ServiceContainer.GetService<IDialogService>());
                controller.StartEdit(ViewModel.SelectedEntry.ID);
            }
            else if (linkType == typeof(FeinzielePage))
            {
                FeinzieleDataController controller = new FeinzieleDataController(tnVerlauf, () => ViewModel.ServiceContainer.GetService<IDialogService>());
                controller.StartEdit(ViewModel.SelectedEntry.ID);
            }
            else if (linkType == typeof(SdKontaktPage))
            {
                string pageType = NavigationProvider.PageTypeNameMapping[typeof(SdKontaktPage)];
                // Contact entries are linked by their own ID, with no registration and no required
                // participant status.
                entryLink = provider.CreateLink(PageName: pageType, SubPageName: null,
                    IsDataLink: true,
                    NeededTnStatus: NeededTnTeilnahmestatus.None,
                    ID: null,
                    TnvID: null,
                    Title: null,
                    Parameter: new object[] { (int)ViewModel.SelectedEntry.ID });
            }
            else
            {
                // Any other page type only gets a message naming its page, and the method returns
                // without navigating.
                Msg.Show(NavigationProvider.PageTypeNameMapping[entryType.EntryPageType], "Navigation nicht möglich", $"Zu diesem Eintrag kann nicht automatisiert navigiert werden. Diese Funktion wird in einem späteren Softwareupdate nachgeliefert.<br /><br />Navigieren Sie zum Programmbereich \"{NavigationProvider.PageTypeNameMapping[entryType.EntryPageType]}\", um diesen Eintrag zu finden.", MsgButtons.OK);
                return;
            }
            // Only the two link branches set entryLink, so navigation happens for journal and
            // contact entries alone.
            if (entryLink != null)
            {
                NavigationProvider.NavigateLink(entryLink, true);
            }
        }

    }
}
