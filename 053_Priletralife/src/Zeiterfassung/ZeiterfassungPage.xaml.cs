/*
 * Shows the time-tracking accounts of the persons the view model selects and lets the user switch
 * between an account overview and a monthly evaluation. Routed commands in the action menu add,
 * edit and soft-delete accounts, exchange time data and edit recording types, each guarded by a
 * CanExecute handler that reads the shared view model. Loading runs in the base page's background
 * cycle: LoadDataAsyncBegin empties the lists, LoadDataAsync reads accounts page by page and hands
 * each result to LoadDataAsyncPartial under a numeric code, and LoadDataAsyncComplete builds the
 * month view. SaveData stamps changed entities before writing them, and Print picks a report by
 * the current view mode.
 */
using System;
using static Priletra.common.MainClass;
using System.Windows;
using System.Windows.Input;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Raldero.Types.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Aw;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using Raldero.Components.Dialogs;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using static Raldero.Reporting.DataProviders.EntityDataProvider.EntityDataProvider;
using Priletra.life.Printing;
using Raldero.Components;
using Priletra.life.Resources;
using Microsoft.EntityFrameworkCore;
using static Priletra.life.Aw.Anwesenheiten;
using Priletra.life.Identity;

namespace Priletra.life.Zeiterfassung;

public partial class ZeiterfassungPage : BasePage
{
    /// <summary>
    /// The ACCOUNTS and MONTH parameters given in ActivateActionMenu, and KeyF9, are the values
    /// this command's handlers switch on.
    /// </summary>
    public static readonly RoutedCommand ViewCommand = new("ViewZeiterfassung|Ansicht ändern|Erlaubt das Ändern der Kontenansicht", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand AddCommand = new("AddZeiterfassung|Arbeitszeitkonto hinzufügen|Erlaubt das Hinzufügen eines neuen Arbeitszeitkontos", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand EditCommand = new("EditZeiterfassung|Arbeitszeitkonto bearbeiten|Erlaubt das Bearbeiten eines Arbeitszeitkontos", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand DelCommand = new("DelZeiterfassung|Arbeitszeitkonto löschen|Erlaubt das Löschen eines oder mehrerer Arbeitszeitkonten", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand ExchangeCommand = new("ExchangeZeiterfassung|Zeiterfassungsdaten austauschen|Erlaubt das Importieren bzw. Exportieren von Zeiterfassungsdaten", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand AddArtCommand = new("AddZeiterfassungArt|Zeiterfassungsart bearbeiten|Erlaubt das Hinzufügen, Löschen und Bearbeiten der Erfassungsarten", typeof(ZeiterfassungPage));
    public static readonly RoutedCommand EditArtenCommand = new("EditZeiterfassungArten|Zeiterfassungsarten anzeigen|Erlaubt das Öffnen der Erfassungsarten", typeof(ZeiterfassungPage));

    /// <summary>
    /// Taken from the XAML resources in the constructor, so the bindings in the XAML and this code
    /// share one view model instance.
    /// </summary>
    internal readonly ZeiterfassungPageViewModel ViewModel;

    public ZeiterfassungPage()
    {
        InitializeComponent();
        // FindResource throws if the XAML defines no resource with this key, and the cast throws
        // if it has another type.
        ViewModel = (ZeiterfassungPageViewModel)FindResource("ViewModel");
        // Setting Parent lets the view model reach back to this page.
        ViewModel.Parent = this;
    }

    #region Rights
    /// <summary>
    /// Both overloads ignore their arguments and return EigeneDaten, so the rights scope depends
    /// neither on the page name, the guard flag nor ChangeRights.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
    {
        return PageRightZuständigkeitart.EigeneDaten;
    }

    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
    {
        return PageRightZuständigkeitart.EigeneDaten;
    }
    #endregion

    public static string getTitle()
    {
        return Strings.TitleZeiterfassungPage;
    }

    /// <summary>
    /// Params are ignored; the title is the same as from the parameterless overload.
    /// </summary>
    public static string getTitle(params object[] Params)
    {
        return Strings.TitleZeiterfassungPage;
    }

    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false, IconColors.Red, IconColors.Silver);
        AddMenuItem(AddCommand, "Arbeitszeitkonto hinzufügen", Icons.UserAdd, true, IconColors.Green, IconColors.Silver);
        AddMenuItem(EditCommand, "Arbeitszeitkonto bearbeiten", Icons.Pencil, false, IconColors.Green, IconColors.Silver);
        AddMenuItem(DelCommand, "Arbeitszeitkonten löschen", Icons.Trash, false, IconColors.Red, IconColors.Silver);
        // Both view entries share ViewCommand and differ only by the NamedParameter, whose string
        // form the ViewCommand handlers match against ACCOUNTS and MONTH.
        AddMenuItem(ViewCommand, new NamedParameter("ACCOUNTS"), "Kontoübersicht", Icons.Dashboard, true, IconColors.Black, IconColors.Silver, false);
        AddMenuItem(ViewCommand, new NamedParameter("MONTH"), "Monatsauswertung", Icons.Calendar, false, IconColors.Black, IconColors.Silver, false);
        AddMenuItem(ExchangeCommand, "Zeiterfassungsdaten austauschen", Icons.Upload, true, IconColors.Red, IconColors.Silver);
        AddMenuItem(EditArtenCommand, "Zeiterfassungsarten bearbeiten", Icons.Cog, true, IconColors.Orange, IconColors.Silver);
    }

    #region Commands

    private void ViewCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // A null parameter disables the command; an unmatched parameter string leaves it enabled,
        // because no case below changes the value.
        e.CanExecute = ViewModel != null && e.Parameter != null;
        if (e.CanExecute)
            switch (e.Parameter.ToString())
            {
                case "ACCOUNTS":
                    // The entry for the view already shown is disabled, so only the other view can
                    // be chosen.
                    e.CanExecute = ViewModel.ViewMode != ZeiterfassungViewModes.Accounts;
                    break;
                case "MONTH":
                    e.CanExecute = ViewModel.ViewMode != ZeiterfassungViewModes.Month;
                    break;
                // KeyF9 is always enabled, and ViewCommandExecuted does nothing for it.
                case "KeyF9":
                    e.CanExecute = true;
                    break;
            }
    }

    private void ViewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // CanExecute has already ensured a non-null parameter; this handler only sets ViewMode.
        switch (e.Parameter.ToString())
        {
            case "ACCOUNTS":
                ViewModel.ViewMode = ZeiterfassungViewModes.Accounts;
                break;
            case "MONTH":
                ViewModel.ViewMode = ZeiterfassungViewModes.Month;
                break;
            case "KeyF9":
                break;
        }
    }

    private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel != null;
    }

    /// <summary>
    /// Callback of the employee select dialog. r is a single Mitarbeiter, a single
    /// SimpleMitarbeiter or else cast to a list of SimpleMitarbeiter, a cast that throws for any
    /// other type. Each chosen person gets one new account row with the ID of its first
    /// registration and no order, and the new-accounts dialog is started afterwards even if nothing
    /// was added.
    /// </summary>
    private void OnMitarbeiterSelected(object r) 
    {
        if (r is Mitarbeiter m)
        {
            // Registrations are loaded under the database lock when the navigation is null or
            // empty; First below still throws if the person has none at all.
            if ((m.Registrierungen == null) || (!m.Registrierungen.Any()))
            {
                using var lck = dbLock.EnterScope();
                db.LoadProperty(m, x => x.Registrierungen);
            }
            ViewModel.NewKonten.Konten.Add(new ZeiterfassungNewKontoViewModel(m.ID, m.Registrierungen.First().ID, null, m.Name));
        }
        else if (r is MitarbeiterPage.SimpleMitarbeiter sm)
        {
            int MaID = sm.ID;
            // An ID that is not found yields null, and then no row is added for it.
            Mitarbeiter ma = db.Mitarbeiter.Include(x => x.Registrierungen).FirstOrDefault(y => y.ID == MaID);
            if (ma != null)
            {
                if ((ma.Registrierungen == null) || (!ma.Registrierungen.Any()))
                {
                    using var lck = dbLock.EnterScope();
                    db.LoadProperty(ma, x => x.Registrierungen);
                }
                ViewModel.NewKonten.Konten.Add(new ZeiterfassungNewKontoViewModel(ma.ID, ma.Registrierungen.First().ID, null, ma.Name));
            }
        }
        else
        {
            var TMAs = (IEnumerable<MitarbeiterPage.SimpleMitarbeiter>)r;
            List<int> IDs = TMAs.Select(y => y.ID).ToList();
            // Registrations come with the same query through Include; rows follow the query's
            // result order, not the selection order, and an ID selected twice still yields one
            // row.
            foreach (Mitarbeiter ma in db.Mitarbeiter.Include(x => x.Registrierungen).Where(y => IDs.Contains(y.ID)).ToArray())
            {
                ViewModel.NewKonten.Konten.Add(new ZeiterfassungNewKontoViewModel(ma.ID, ma.Registrierungen.First().ID, null, ma.Name));
            };
        }
        ViewModel.StartNewKontenDialog();
    }

    /// <summary>
    /// Accounts can only be made for the kind of person the filter shows. The new-accounts model
    /// gets a period starting today with no end, then a select dialog opens whose callback fills
    /// the rows; if the filter reports both kinds, the employee dialog is used because it is
    /// checked first.
    /// </summary>
    private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        if (TeilnehmerFilter.IsTeilnehmer() || TeilnehmerFilter.IsMitarbeiter())
        {
            ViewModel.NewKonten = new NewKontenDialogViewModel();
            ViewModel.NewKonten.Periode = new ZeitraumType(DateTime.Now.Date, null);
            if (TeilnehmerFilter.IsMitarbeiter())
            {
                Dialog.ShowSelectDialog<object>(typeof(MitarbeiterPage), "Mitarbeiter auswählen (Liste gem. Personenfilter)", OnMitarbeiterSelected, new List<int>(), false);
            }
            else if (TeilnehmerFilter.IsTeilnehmer())
            {
                Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Tn auswählen (Liste gem. Personenfilter)", OnTeilnehmerSelected, 0);
            }
        }
        else
        {
            Msg.Show("Arbeitszeitkonto", "Personenfilter korrigieren", "Arbeitszeitkonten können für Teilnehmer und Mitarbeiter angelegt werden. Stellen Sie den Personenfilter so ein, dass die Tn oder Mitarbeiter zu sehen sind, für die Sie ein Arbeitszeitkonto anlegen möchten. Der Vorgang wird abgebrochen.");
        }
    }

    /// <summary>
    /// Callback of the participant select dialog: one row per chosen participant, built from its
    /// person ID, Teilnahmeverlauf ID and order ID, with the name made from first and last name.
    /// </summary>
    private void OnTeilnehmerSelected(IEnumerable<TeilnehmerPage.TeilnehmerAnschrift> Temp)
    {
        List<int?> TvIDs = Temp.Select(y => y.TvID).ToList();
        db.Teilnahmeverlauf.Include(x => x.Teilnehmer).Where(y => TvIDs.Contains(y.ID)).Select(y => new { y.ID, y.Teilnehmer.Name, y.Auftrag.Anzeigename, AdressID = y.Teilnehmer.Adressen.Where(x => (x.TechDaten.Geloescht == false) && x.IstKorrespondenzanschrift).Select(x => x.ID).FirstOrDefault() }).ToArray();
        foreach (var Tn in Temp)
        {
            ViewModel.NewKonten.Konten.Add(new ZeiterfassungNewKontoViewModel(Tn.ID, Tn.TvID, Tn.AuftragID, new NameType { Vorname = Tn.Vorname, Nachname = Tn.Nachname }));
        }
        ViewModel.StartNewKontenDialog();
    }

    private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // In the month view the selection is a month entry, otherwise an account, so the check
        // follows the active view.
        if (ViewModel.ViewMode == ZeiterfassungViewModes.Month)
            e.CanExecute = ViewModel?.MonthViewEntry != null;
        else
            e.CanExecute = ViewModel?.SelectedKonto != null;
    }

    private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The month entry's account is copied into SelectedKonto so StartEdit and later commands
        // act on the same account.
        if (ViewModel.ViewMode == ZeiterfassungViewModes.Month)
            ViewModel.SelectedKonto = ViewModel.MonthViewEntry.Konto;
        ViewModel.StartEdit(ViewModel.SelectedKonto);
    }

    private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Enabled by SelectedKonto, while the deletion itself acts on the whole
        // SelectedZeiterfassungskonten list.
        e.CanExecute = (ViewModel is not null) && (ViewModel.SelectedKonto is not null);
    }
    private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // The confirmation defaults to No; SelectCase picks the wording from the number of
        // selected accounts.
        if (Msg.Show("Zeiterfassung", $"{ViewModel.SelectedZeiterfassungskonten.Count.SelectCase("", "Zeiterfassungskonto", "Zeiterfassungskonten")} löschen", $"Möchten Sie wirklich {ViewModel.SelectedZeiterfassungskonten.Count.SelectCase("", "das gewählte Zeiterfassungskonto", "die {} gewählten Zeiterfassungskonten")} löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
        {
            // The selection is copied with ToList because removing items from Zeiterfassung inside
            // the loop can change the list being iterated. Accounts are only flagged as deleted;
            // the load query skips flagged rows, so they stay out of later loads.
            foreach (ZeiterfassungskontoViewModel z in ViewModel.SelectedZeiterfassungskonten.OfType<ZeiterfassungskontoViewModel>().ToList())
            {
                z.TechDaten.Geloescht = true;
                // Attendance entries stored with origin Zeiterfassung and this account's ID are
                // removed for its Teilnahmeverlauf; accounts without one are only flagged.
                if (z.TeilnahmeverlaufID != null)
                    RemoveAnwesenheit(db, (int)z.TeilnahmeverlaufID, null, (int)AwHerkunft.Zeiterfassung, z.ID, null);
                ViewModel.Zeiterfassung.Remove(z);
            }
            // All flags and removals are written in one save after the loop.
            SavePage();
        }
    }

    private void ExchangeCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = ViewModel != null;
    }
    private void ExchangeCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        // Opened modally; this handler reloads nothing after the wizard closes.
        new ZeitenAustauschWizard().ShowDialog();
    }

    private void EditArtenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        e.CanExecute = (ViewModel is not null) && (ViewModel.Zeiterfassungsarten is not null);
    }
    private void EditArtenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        ViewModel.StartEditArtenByDialog();
    }

    #endregion

    #region Data

    /// <summary>
    /// Prepares the background load: shows the busy state and empties accounts and bookings, so the
    /// partial results are added to empty lists, while the recording types are kept and reconciled
    /// in case 1 of LoadDataAsyncPartial.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        ViewModel.SetBusy("Zeiterfassungskonten werden abgerufen...");
        ViewModel.Zeiterfassung.Clear();
        // Called before LoadDataAsync reads ViewModel.TnVerlaufIDs.
        ViewModel.UpdatePersonenIds();
        ViewModel.Buchungen.Clear();
        return true;
    }

    protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
    {
        // Accounts come in pages sorted by last and first name. step doubles before each query
        // while below 1000, so pages hold 200, 400, 800 and then 1600 rows from there on; sub is
        // the running offset. The loop ends when a page returns fewer rows than step, so a last
        // page of exactly step rows costs one more, empty query. Cancellation is checked before
        // each page and each account and returns null.
        RenewContext(worker);
        int ActMandantID = IdentityManager.ClientId;
        // Copied into a local list so the query takes its values from it.
        List<int> TnVerlaufIDs = ViewModel.TnVerlaufIDs.ToList();
        int step, sub, sub2;
        step = 100;
        sub = 0;
        sub2 = 0;
        List<int> AuftragIDs = new List<int>();
        List<int> KontenIDs = new List<int>();
        List<int> PersonIds = new List<int>();
        using (var dm = dbLock.EnterScope())
        {
            // Only non-deleted types of the current client are read, passed on under code 1.
            var Arten = db.Zeiterfassungsarten.Where(x => (x.MandantID == ActMandantID) && (x.TechDaten.Geloescht == false)).ToArray();
            PartialdataLoaded(Arten, 1);
            do
            {
                if (step < 1000)
                    step *= 2;
                if (worker.CancellationPending)
                    return null;
                // Only accounts whose own row, Teilnahmeverlauf and participant are all not
                // flagged deleted are read.
                var Konten = db.Zeiterfassungskonten.Include(x => x.Teilnahmeverlauf).ThenInclude(x => x.Teilnehmer).Where(x => x.TeilnahmeverlaufID != null && TnVerlaufIDs.Contains((int)x.TeilnahmeverlaufID) && x.TechDaten.Geloescht == false && x.Teilnahmeverlauf.TechDaten.Geloescht == false && x.Teilnahmeverlauf.Teilnehmer.TechDaten.Geloescht == false).OrderBy(x => x.Teilnahmeverlauf.Teilnehmer.Name.Nachname).ThenBy(x => x.Teilnahmeverlauf.Teilnehmer.Name.Vorname).Skip(sub).Take(step).ToList();
                foreach (var Konto in Konten)
                {
                    if (worker.CancellationPending)
                        return null;
                    if (Konto.Teilnahmeverlauf is Teilnahmeverlauf tv)
                    {
                        // Order IDs are collected without duplicates for the order query after
                        // this lock.
                        if (tv.AuftragID != null)
                            if (!AuftragIDs.Contains((int)tv.AuftragID))
                                AuftragIDs.Add((int)tv.AuftragID);
                    }
                    // A single account is what case 0 of LoadDataAsyncPartial expects.
                    PartialdataLoaded(Konto);
                    KontenIDs.Add(Konto.ID);
                    // The cast requires each account read here to have a PersonID.
                    PersonIds.Add((int)Konto.PersonID);
                }
                sub2 = Konten.Count;
                sub += sub2;
            } while (sub2 == step);
            // Bookings are read only in the month view. The window runs one month from MonthDate,
            // and a booking is taken only if it lies wholly inside: Von at or after the start and
            // Bis before the end, so one ending at or after the first instant of the next month is
            // left out.
            if (ViewModel.ViewMode == ZeiterfassungViewModes.Month)
            {
                DateTime StartDate = ViewModel.MonthDate;
                DateTime Enddate = StartDate.AddMonths(1);
                var Buchungen = db.ZeiterfassungskontoBuchungen.Where(x => KontenIDs.Contains(x.KontoID) && x.TechDaten.Geloescht == false && x.Zeitraum.Von >= StartDate && x.Zeitraum.Bis < Enddate).ToArray();
                PartialdataLoaded(Buchungen, 2);
            }
            db.Referenznummern.Where(x => (x.PersonID != null) && PersonIds.Contains((int)x.PersonID) && (x.TechDaten.Geloescht == false)).ToArray();
        }
        // Orders are read only when some account has one, in a second lock scope; code 3 carries
        // no data and makes every account raise PersonName and Auftragname changes so their bound
        // texts are read again.
        if (AuftragIDs.Any())
        {
            using (var dm = dbLock.EnterScope())
            {
                db.Auftraege.Where(x => AuftragIDs.Contains(x.ID)).ToArray();
                PartialdataLoaded(null, 3);
            }
        }
        return null;
    }


    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
    {
        // The numeric code picks the branch: 0 one account, 1 the recording types, 2 the month's
        // bookings, 3 a name refresh after the orders are read.
        switch (PercentageLoaded)
        {
            case 0:
                ViewModel.Zeiterfassung.Add(new ZeiterfassungskontoViewModel((Zeiterfassungskonten)PartialLoadedData)
                {
                    Parent = ViewModel
                });
                break;
            case 1: // Zeiterfassungsarten
                // The type list is reconciled by ID rather than rebuilt: new types are added,
                // types absent from the load are removed, and existing view models are left as
                // they are.
                var Temp = (IEnumerable<Zeiterfassungsarten>)PartialLoadedData;
                foreach (Zeiterfassungsarten Art in Temp)
                {
                    if (!(ViewModel.Zeiterfassungsarten).Any(x => x.ID == Art.ID))
                        ViewModel.Zeiterfassungsarten.Add(new ZeiterfassungsartViewModel(Art));
                }
                // ToArray takes a copy because the list is changed inside the loop.
                foreach (var Art in ViewModel.Zeiterfassungsarten.ToArray())
                {
                    if (!Temp.Any(x => x.ID == Art.ID))
                        ViewModel.Zeiterfassungsarten.Remove(ViewModel.Zeiterfassungsarten.Single(x => x.ID == Art.ID));
                }
                break;
            case 2:
                ViewModel.Buchungen.AddRange((IEnumerable<ZeiterfassungskontoBuchungen>)PartialLoadedData);
                break;
            case 3:
                foreach (var Konto in ViewModel.Zeiterfassung)
                {
                    Konto.RaisePropertyChanged("PersonName");
                    Konto.RaisePropertyChanged("Auftragname");
                }
                break;
        }
    }


    protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
    {
        // After a load error, Retry returns false and Cancel clears the busy state and returns
        // true; a canceled load without error returns true without building the month view.
        if (Exception is not null)
        {
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
            {
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    return true;
                case MsgResult.Retry:
                    return false;
            }
        }
        else if (!Canceled)
        {
            // The month view is computed only after all accounts and bookings have arrived.
            ViewModel.CalculateMonthView();
            ViewModel.ClearBusy();
        }
        return true;
    }


    #endregion

    #region Save

    /// <summary>
    /// The loop repeats the whole save when the error dialog answers Retry; Ignore returns true and
    /// Cancel returns false. With Cancel set nothing is written, but the method still returns true.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            // Set at the start of each pass because the error path clears it before showing the
            // dialog.
            ViewModel.SetBusy(Strings.BusySaveData);
            try
            {
                if (!Cancel)
                {
                    using (var _dm = dbLock.EnterScope())
                    {
                        // DetectChanges runs first so changes made through bound properties are
                        // among the modified entries listed next.
                        db.DetectChanges();
                        foreach (var Entity in db.GetModifiedEntityEntries())
                        {
                            // Stempelung setzen
                            if (Entity.Entity is Zeiterfassungskonten k)
                            {
                                k.TechDaten.GeaendertDatum = DateTime.Now;
                                k.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                            }
                            else if (Entity.Entity is ZeiterfassungskontoBuchungen z)
                            {
                                z.TechDaten.GeaendertDatum = DateTime.Now;
                                z.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                                BasePage.MustReload(typeof(AnwesenheitListPage));
                            }
                            else if (Entity.Entity is Zeiterfassungsarten a)
                            {
                                a.TechDaten.GeaendertDatum = DateTime.Now;
                                a.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                                BasePage.MustReload(typeof(AnwesenheitListPage));
                            }
                        }
                        db.SaveChanges();
                    }
                }
                ViewModel.ClearBusy();
                return true;
            }
            catch (Exception ex)
            {
                ViewModel.ClearBusy();
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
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

    #region Print

    public override void Print(bool Preview, bool Design)
    {
        // The print model wraps the view model; the view mode picks the monthly evaluation or the
        // per-person report, which gets an empty parameter dictionary.
        ZeiterfassungPagePrintModel m = new ZeiterfassungPagePrintModel(ViewModel);
        NavigationProperties np = NavigationProperties.GetAllProperties("Daten", m.GetType(), 6);
        Dictionary<string, object> fp = new Dictionary<string, object>();
        if (ViewModel.ViewMode == ZeiterfassungViewModes.Month)
            Print(PrintDocument.Zeiterfassung_Monatsauswertung, m, np, fp, Preview, Design, false, false, false, null);
        else
            Print(PrintDocument.Zeiterfassung_Personenansicht, m, np, fp, Preview, Design, false, false, false, null);
    }

    #endregion
}
