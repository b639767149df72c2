/*
 * Code-behind for a WPF page that edits an order's KURSNET offer. Routed commands add, edit and
 * delete event dates, classifications, disability suitabilities and certifiers. Each command
 * either hands the work to a view-model dialog method or deletes after a Yes/No prompt and then
 * saves at once. Loading runs through the base page's hooks in this order: RefreshData picks the
 * order ID, LoadDataAsyncBegin marks the page busy and empties the collections, LoadDataAsync
 * queries and reports results by tag, LoadDataAsyncPartial routes each tag into the view model,
 * and LoadDataAsyncComplete clears the busy state. SaveData copies the view model into the offer
 * entity and commits it.
 */
using Priletra.life.Ziele;
using Priletra.openQcat.Enumerations;

using System.ComponentModel;
using Microsoft.EntityFrameworkCore;
using System.Windows.Input;

using EntityClasses = Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Resx = Priletra.life.Resources.Strings;

namespace Priletra.life;

public partial class AuftraegeKursnetPage : BasePage
{
    /// <summary>
    /// Each command name holds three '|'-separated parts: a key, a caption and a description. Every
    /// command registers this page type as its owner.
    /// </summary>
    public static RoutedCommand AddTerminCommand = new RoutedCommand("Termin_ADD|Veranstaltungstermin hinzufügen|Ermöglicht es einen Veranstaltungstermin hinzuzufügen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand EditTerminCommand = new RoutedCommand("Termin_EDIT|Veranstaltungstermin bearbeiten|Ermöglicht es einen Veranstaltungstermin zu bearbeiten.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand DelTerminCommand = new RoutedCommand("Termin_DEL|Veranstaltungstermin löschen|Ermöglicht es einen Veranstaltungstermin zu löschen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand AddSystematikCommand = new RoutedCommand("Systematik_ADD|Systematik hinzufügen|Ermöglicht es eine Systematik hinzuzufügen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand DelSystematikCommand = new RoutedCommand("Systematik_DEL|Systematik löschen|Ermöglicht es eine Systematik zu löschen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand AddEignungCommand = new RoutedCommand("Eignung_ADD|Behinderung hinzufügen|Ermöglicht es eine Behinderung hinzuzufügen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand EditEignungCommand = new RoutedCommand("Eignung_EDIT|Behinderung bearbeiten|Ermöglicht es eine Behinderung zu bearbeiten.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand DelEignungCommand = new RoutedCommand("Eignung_DEL|Behinderung löschen|Ermöglicht es eine Behinderung zu löschen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand AddZertCommand = new RoutedCommand("Zert_ADD|Zertifizierer hinzufügen|Ermöglicht es einen Zertifizierer hinzuzufügen.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand EditZertCommand = new RoutedCommand("Zert_EDIT|Zertifizierer bearbeiten|Ermöglicht es einen Zertifizierer zu bearbeiten.", typeof(AuftraegeKursnetPage));
    public static RoutedCommand DelZertCommand = new RoutedCommand("Zert_DEL|Zertifizierer löschen|Ermöglicht es einen Zertifizierer zu löschen.", typeof(AuftraegeKursnetPage));

    /// <summary>
    /// This is also the DataContext, and it is assigned before InitializeComponent so that bindings
    /// created from the XAML resolve against it.
    /// </summary>
    readonly AuftraegeKursnetPageViewModel ViewModel;
    /// <summary>
    /// Only the ID constructor sets this. While it is null, RefreshData loads
    /// AuftragContainer.AktivAuftragID instead.
    /// </summary>
    int? InitialAuftragId;

    public AuftraegeKursnetPage() :
        base()
    {
        DataContext = ViewModel = new AuftraegeKursnetPageViewModel();
        InitializeComponent();
    }

    public AuftraegeKursnetPage(int AuftragId) :
      this()
    {
        // The ID constructor sets NeededTnStatus to None. The parameterless constructor leaves it
        // as the base page set it.
        NeededTnStatus = NeededTnTeilnahmestatus.None;
        InitialAuftragId = AuftragId;
    }

    /// <summary>
    /// Both overloads return the same fixed value and ignore all of their arguments.
    /// </summary>
    public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.ZuAuftragKursnetListeWithAusbilder;
    }

    public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return Raldero.Types.Enums.PageRightZuständigkeitart.ZuAuftragKursnetListeWithAusbilder;
    }

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.arrow_circle_left);
    }

    private void AddTerminCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.AddTerminByDialog();
    }

    private void AddTerminCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Adding a date is enabled unconditionally, without regard to selection or read-only
        // state.
        e.CanExecute = true;
    }

    private void EditTerminCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.EditTerminByDialog(ViewModel.SelectedTermin);
    }

    private void EditTerminCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedTermin != null;
    }

    private void DelTerminCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Deletion is soft. When the offer's status is MeldungAbgeschlossen, the date's TechDaten
        // is marked archived; otherwise it is marked deleted. Either way the mark carries the
        // current user's acronym and the current time, and the load query skips rows with either
        // flag.
        var termin = ViewModel.SelectedTermin;

        if (Msg.Show("KURSNET", "Termin löschen", "Wollen Sie den ausgewählten Termin wirklich löschen?",
            MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
        {
            if (ViewModel.Status == Übermittlungsstatus.MeldungAbgeschlossen)
            {
                var t = termin.TechDaten;
                t.Archiviert = true;
                t.ArchiviertUser = MainModule.ActUser.Acronym;
                t.ArchiviertDatum = DateTime.Now;
            }
            else
            {
                var t = termin.TechDaten;
                t.Geloescht = true;
                t.GeloeschtUser = MainModule.ActUser.Acronym;
                t.GeloeschtDatum = DateTime.Now;
            }

            // The date leaves the list only when the save returns true. Both visibility properties
            // are then raised because the list may have become empty.
            if (SaveData(false))
            {
                ViewModel.Veranstaltungen.Remove(termin);
                ViewModel.Changed(nameof(ViewModel.HasNotTermineVisibility));
                ViewModel.Changed(nameof(ViewModel.HasTermineVisibility));
            }
        }
    }

    private void DelTerminCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedTermin != null;
    }

    private void AddSystematikCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.AddSystematik();
    }

    private void AddSystematikCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel != null && !ViewModel.IsReadOnly;
    }

    private void DelSystematikCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // e.Parameter is cast directly. The CanExecute handler guarantees only that it is
        // non-null, so it must be a SystematikViewModel.
        SystematikViewModel svm = (SystematikViewModel)e.Parameter;
        if (Msg.Show("Systematik löschen", "Systematik löschen", "Wollen Sie die Systematik '" + svm.SystematikNr + "' wirklich löschen?",
            MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
        {
            // The removal goes through the view model and is saved immediately rather than when
            // the page closes.
            ViewModel.RemoveSystematik(svm);
            SaveData(false);
        }
    }

    private void DelSystematikCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = e.Parameter != null && !ViewModel.IsReadOnly;
    }

    // Eignungen

    private void AddEignungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The selection is cleared first. The first entry still in SelectableBehinderungen then
        // seeds the add dialog with its Behinderung, and an empty list shows a message instead of
        // the dialog.
        ViewModel.SelectedBehinderung = null;

        var newBeh = ViewModel.SelectableBehinderungen.FirstOrDefault();
        if (newBeh != null)
        {
            ViewModel.AddBehinderungByDialog(newBeh.Behinderung);
        }
        else
        {
            Msg.Show("Behinderung bearbeiten", "Vorgang nicht möglich", "Es stehen keine Behinderungen mehr zu Verfügung. Ändern Sie Ihre vorhandenen Einträge bei Bedarf ab.");
        }
    }

    private void AddEignungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel != null && !ViewModel.IsReadOnly;
    }

    private void EditEignungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.EditBehinderungByDialog(ViewModel.SelectedBehinderung);
    }

    private void EditEignungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedBehinderung != null && !ViewModel.IsReadOnly;
    }

    private void DelEignungCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (Msg.Show("Eignung löschen", "Eignung löschen", "Wollen Sie die ausgewählte Eignung wirklich löschen?",
            MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
        {
            // The item is removed straight from the collection. The page therefore raises the
            // notifications for the selectable list and both visibility flags itself, before
            // saving.
            ViewModel.Behinderungen.Remove(ViewModel.SelectedBehinderung);
            ViewModel.Changed(nameof(ViewModel.SelectableBehinderungen));
            ViewModel.Changed(nameof(ViewModel.HasBehinderungenVisibility));
            ViewModel.Changed(nameof(ViewModel.NotHasBehinderungenVisibility));
            SaveData(false);
        }
    }

    private void DelEignungCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedBehinderung != null && !ViewModel.IsReadOnly;
    }

    // Zertifizierer

    private void AddZertCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // This follows the same pattern as disabilities, except that the selectable entry is
        // passed to the dialog whole instead of being unwrapped.
        ViewModel.SelectedZertifizierer = null;

        var newZert = ViewModel.SelectableZertifizierer.FirstOrDefault();
        if (newZert != null)
        {
            ViewModel.AddZertifiziererByDialog(newZert);
        }
        else
        {
            Msg.Show("Zertifizerer bearbeiten", "Vorgang nicht möglich", "Es stehen keine Zertifizerer mehr zu Verfügung. Ändern Sie Ihre vorhandenen Einträge bei Bedarf ab.");
        }
    }

    private void AddZertCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel != null && !ViewModel.IsReadOnly;
    }

    private void EditZertCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.EditZertifiziererByDialog(ViewModel.SelectedZertifizierer);
    }

    private void EditZertCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedZertifizierer != null && !ViewModel.IsReadOnly;
    }

    private void DelZertCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (Msg.Show("Zertifizierer löschen", "Zertifizierer löschen", "Wollen Sie die ausgewählte Zertifizierer wirklich löschen?",
            MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
        {
            // The notifications are raised by hand here because the collection is changed
            // directly. The save then follows immediately.
            ViewModel.Zertifizierer.Remove(ViewModel.SelectedZertifizierer);
            ViewModel.Changed(nameof(ViewModel.SelectableZertifizierer));
            ViewModel.Changed(nameof(ViewModel.HasZertifiziererVisibility));
            ViewModel.Changed(nameof(ViewModel.NotHasZertifiziererVisibility));
            SaveData(false);
        }
    }

    private void DelZertCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel?.SelectedZertifizierer != null && !ViewModel.IsReadOnly;
    }

    #region Daten asynchron laden

    public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
    {
        // Any argument the caller passes is replaced. For example, a page built with AuftragId 42
        // always reloads order 42, while a parameterless page follows the currently active order.
        Argument = InitialAuftragId ?? AuftragContainer.AktivAuftragID;

        return base.RefreshData(Argument, ForceRefresh);
    }

    protected override bool LoadDataAsyncBegin(object Argument)
    {
        // The collections are cleared so that a refresh does not append rows to those of the
        // previous load. Returning true lets the load continue.
        ViewModel.SetBusy("KURSNET-Daten werden abgerufen...");

        ViewModel.ClearCollections();

        return true;
    }

    /// <summary>
    /// The order's current KURSNET offer (made and saved on first opening), tracked in the page's
    /// context, which the view model saves new versions through. The steps the partial load tags
    /// go out in the order the view model reads them: venues (the client's sites) and the order's
    /// responsibilities first, then the order type, then the offer, then its dates.
    /// </summary>
    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // ViewModel.PageDbContext receives the same db instance that the queries below and
        // SaveData use.
        RenewContext(worker);
        ViewModel.PageDbContext = db;
        int AuftragID = (int)Argument;
        // Every query in the load runs while dbLock is held.
        using (dbLock.EnterScope())
        {
            // Single throws if the order ID does not exist, which ends the load with an exception
            // that LoadDataAsyncComplete then reports.
            var Auftrag = db.Auftraege.Include(x => x.Typ).Single(x => x.ID == AuftragID);
            var Orte = db.FirmenAdressen.Where(x => x.FirmaId == Auftrag.MandantenID && x.TechDaten.Geloescht == false).OrderBy(x => x.Anzeigename).ToArray();
            var Zuständigkeiten = db.AuftraegeZustaendigkeiten.Include(x => x.Mitarbeiter).Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false).ToArray();

            // Only the newest live version counts. For example, if versions 1 and 2 are neither
            // deleted nor archived, version 2 is loaded.
            var Kurs = db.AuftraegeKursNet.Where(x => x.AuftragID == AuftragID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false)
                         .OrderByDescending(x => x.Version).FirstOrDefault();
            // With no live offer, version 1 is created with the order's display name as the course
            // title. It is saved before its ID filters the dates query.
            if (Kurs == null)
            {
                Kurs = new EntityClasses.AuftraegeKursNet { AuftragID = AuftragID, Version = 1, Kurstitel = Auftrag.Anzeigename, TechDaten = new data.ValueTypeClasses.TechDatenType() };
                db.AuftraegeKursNet.Add(Kurs);
                db.SaveChanges();
            }
            var Termine = db.AuftraegeKursNetVeranstaltungen.Include(x => x.Veranstaltungsort).Include(x => x.Ansprechpartner).ThenInclude(x => x.Mitarbeiter)
                            .Where(x => x.AuftragKursNetID == Kurs.ID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false)
                            .OrderBy(x => x.Zeitraum.Von).ToArray();

            // A cancellation requested during the queries stops the load before anything reaches
            // the UI.
            if (worker.CancellationPending) return null;
            // The numbers are tags that LoadDataAsyncPartial switches on; they are not
            // percentages. Tag 5 is skipped when the order has no type, so Auftragstyp is left
            // unchanged.
            worker.ReportProgress(2, Orte);
            worker.ReportProgress(3, Zuständigkeiten);
            if (Auftrag.Typ != null)
                worker.ReportProgress(5, Auftrag.Typ);
            worker.ReportProgress(4, Kurs);
            worker.ReportProgress(1, Termine);
        }
        return null;
    }

    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // Each case casts PartialLoadedData to the type that the matching ReportProgress call
        // sent. A tag paired with a different type would throw InvalidCastException.
        switch(PercentageLoaded)
        {
            case 1:
                foreach(var termin in (IEnumerable<EntityClasses.AuftraegeKursNetVeranstaltungen>)PartialLoadedData)
                {
                    ViewModel.Veranstaltungen.Add(new VeranstaltungViewModel(ViewModel, termin));
                }

                // The visibility properties are raised once, after all the dates have been added.
                ViewModel.Changed(nameof(ViewModel.HasNotTermineVisibility));
                ViewModel.Changed(nameof(ViewModel.HasTermineVisibility));
                break;

            case 2:
                foreach(var vo in (IEnumerable<EntityClasses.FirmenAdressen>)PartialLoadedData)
                {
                    ViewModel.Veranstaltungsorte.Add(vo);
                }
                break;

            case 3:
                foreach(var vo in (IEnumerable<EntityClasses.ZustaendigkeitenBase>)PartialLoadedData)
                {
                    ViewModel.Zuständigkeiten.Add(vo);
                }
                break;

            case 4:
                ViewModel.Initialize((EntityClasses.AuftraegeKursNet)PartialLoadedData);
                break;

            case 5:
                // The entity type is converted by ZieleKompetenzenPage.GetAuftragTyp before it is
                // stored.
                ViewModel.Auftragstyp = ZieleKompetenzenPage.GetAuftragTyp((EntityClasses.AuftraegeTypen)PartialLoadedData);
                break;
        }
    }

    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // On failure the dialog decides the result. Cancel clears the busy state and returns true,
        // Retry returns false, and any other answer returns true with the busy state still set.
        if(Exception != null)
        {
            switch(Msg.Show(Resx.TopError, Resx.TopFehlerLaden, Resx.TextFehlerLaden,
                MsgButtons.ExceptionCancel,
                MsgIcons.Error, MsgResult.Cancel, Exception))
            {
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    return true;

                case MsgResult.Retry:
                    return false;

                default:
                    return true;
            }
        }

        // A successful or cancelled load ends here, with the busy state cleared and true returned.
        ViewModel.ClearBusy();

        return true;
    }

    #endregion

    #region Daten speichern

    /// <summary>
    /// The loop repeats the attempt until it succeeds or the error dialog is closed with Ignore,
    /// which returns true, or Cancel, which returns false. Any other answer, such as Retry, runs
    /// the attempt again. When Cancel is true, nothing is written and true is returned.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    // The view model's edits are copied into OriginalItem first, so the change
                    // check below sees them.
                    ViewModel.WriteCurrentValues(ViewModel.OriginalItem);

                    if (db.HasChanges(true))
                    {
                        // The change stamps are set only when something changed, and they are set
                        // on the offer itself even when the change came from a child row.
                        var t = ViewModel.OriginalItem.TechDaten;
                        t.GeaendertDatum = DateTime.Now;
                        t.GeaendertUser = MainModule.ActUser.Acronym;

                        db.SaveChanges();

                        // MustReload is called for KursnetPage only after a commit that succeeded.
                        MustReload(typeof(KursnetPage));
                    }
                }

                return true;
            }
            catch (Exception exc)
            {
                switch (Msg.Show(Resx.SaveErrorMessageDialogTilte, Resx.SaveErrorMessageTitle, Resx.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, exc))
                {
                    case MsgResult.Ignore:
                        return true;

                    case MsgResult.Cancel:
                        return false;
                }
            }
        }
    }

    #endregion
}
