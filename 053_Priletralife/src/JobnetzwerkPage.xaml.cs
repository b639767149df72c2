/*
 * Shows and edits one participant's job-portal release record, loading it on a background worker
 * together with its transfer log, and lets the user activate, deactivate, schedule automatic
 * deactivation or copy the release to other participants. Every state change writes a
 * JobnetzwerkLog entry both into the entity's Log collection and at the top of the view model's
 * Übertragungsprotokoll, so the newest-first list on screen matches what will be saved. Nothing is
 * written to the database until SaveData calls SaveChanges. The one exception is the COPY
 * operation, which triggers that save itself. The page only adds the freshly created record to the
 * context on the first save, by way of the AddMode flag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;
using Priletra.emaw.Core;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Extensions;
using Priletra.life.Reporting.DataProviders;
using Priletra.life.Reporting.JasperReports;
using Priletra.life.Resources;
using Strings = Priletra.life.Resources.Strings;
using Priletra.Navigator;

namespace Priletra.life;

public partial class JobnetzwerkPage : BasePage
{
    /// <summary>
    /// Set by LoadDataAsync when the participant has no stored record yet. SaveData reads it to add
    /// the new entity to the context exactly once.
    /// </summary>
    private bool AddMode;

    /// <summary>
    /// A single routed command serves all four menu operations. The command parameter string
    /// (ACTIVATE, DEACTIVATE, AUTO, COPY) selects the branch in both the CanExecute and the
    /// Executed handler.
    /// </summary>
    public static RoutedCommand OperationCommand = new RoutedCommand("JobNet_Operation", typeof(JobnetzwerkPage));

    private readonly JobportalPageViewModel ViewModel;

    public JobnetzwerkPage()
    {
        InitializeComponent();
        // The view model is the instance declared as a resource in the page markup, so bindings
        // and code-behind share the same object.
        ViewModel = (JobportalPageViewModel)FindResource("ViewModel");
    }

    /// <summary>
    /// Both overloads ignore their arguments and report the module-role responsibility type.
    /// </summary>
    public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard) => PageRightZuständigkeitart.ModulRolle;
    public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) => PageRightZuständigkeitart.ModulRolle;

    public static string GetTitle(params object[] Params)
    {
        // The title depends only on the client database setting. Any value other than the two
        // known interface keys yields the "unknown" title.
        return App.ClientDbSettings.JobPortalInterface switch
        {
            "jnw" => "Jobportal: Jobnetzwerk",
            "renvaren" => "Jobportal: RenvaRen",
            _ => "Jobportal: unbekannt"
        };
    }

    /// <summary>
    /// ACTIVATE is only offered while the release is inactive; the other three operations are only
    /// offered while it is active. An unrecognised parameter leaves CanExecute at its default of
    /// false.
    /// </summary>
    private void OperationCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
        // Before loading has delivered a record, every operation is disabled.
        if (e.Parameter is not null && ViewModel.JobnetzwerkData is not null)
        {
            var d = ViewModel.JobnetzwerkData;
            switch (e.Parameter.ToString())
            {
                case "ACTIVATE":
                    e.CanExecute = !d.JnwAktiv;
                    break;
                case "DEACTIVATE":
                case "AUTO":
                case "COPY":
                    e.CanExecute = d.JnwAktiv;
                    break;
            }
        }
        else
        {
            e.CanExecute = false;
        }
    }

    private void OperationCommandExecuted(object sender, ExecutedRoutedEventArgs e)
    {
        var data = ViewModel.JobnetzwerkData;
        switch (e.Parameter.ToString())
        {
            case "ACTIVATE":
                data.JnwAktiv = true;
                data.OnlineStatus = 0;
                data.Aktivierungsdatum = System.DateTime.Now;
                data.AktiviertDurch = MainModule.ActUser.Acronym;
                data.Deaktivierungsdatum = null;
                data.DeaktiviertDurch = null;
                // Looks up a non-deleted responsibility entry for the active registration whose
                // responsibility type has InternArt 1, with staff member and user eagerly loaded.
                // Loading them eagerly means the dialog text and the ExternalUserID below can be
                // read without further queries.
                var mitarbeiter = db.TeilnehmerZustaendigkeiten
                        .Include(x => x.Mitarbeiter)
                        .Include(x => x.Mitarbeiter.User).FirstOrDefault(z => z.TeilnahmeverlaufID == ActiveRegistration.ID && z.TechDaten.Geloescht == false && (z.Zustaendigkeit.InternArt == 1) == true);
                if (mitarbeiter is not null)
                {
                    if (mitarbeiter.MitarbeiterID != MainModule.ActUser.UserId)
                    {
                        // The first custom button maps to MsgResult.Ok and picks the caretaker.
                        // The second button, and any other way of closing the dialog, falls
                        // through to the current user.
                        if (Msg.Show("Vermittler", "Wer soll der Vermittler sein?", $"Sie sind nicht als Betreuer des Tn in den Teilnahmedaten eingetragen.<br/>Standardmäßig ist der primäre Betreuer auch der Vermittler im Jobportal.<br/>Soll der primäre Betreuer ({mitarbeiter.Mitarbeiter.User.Kürzel}) als Vermittler eingetragen werden oder Sie selbst ({MainModule.ActUser.Acronym})?", new MsgCustomButtons {Button1Content = "Betreuer", Button2Content = "Aktueller Benutzer", MsgButtons = MsgButtons.OKCancel}, MsgIcons.Question) == MsgResult.Ok)
                        {
                            data.UserID = mitarbeiter.MitarbeiterID;
                            data.VermittlerID = mitarbeiter.Mitarbeiter.User.ExternalUserID;
                        }
                        else
                        {
                            data.UserID = MainModule.ActUser.UserId;
                            data.VermittlerID = MainModule.ActUser.ExternalUserId;
                        }
                    }
                    else
                    {
                        data.UserID = MainModule.ActUser.UserId;
                        data.VermittlerID = MainModule.ActUser.ExternalUserId;
                    }
                }
                else
                {
                    data.UserID = MainModule.ActUser.UserId;
                    data.VermittlerID = MainModule.ActUser.ExternalUserId;
                }
                // The activation log carries the chosen broker ID. An empty or null BewerberID is
                // recorded as "unbekannt", as in every log entry on this page.
                var log = new JobnetzwerkLog
                {
                    Aktion = "Aktivierung",
                    Datum = System.DateTime.Now,
                    Zusatzinfos = "durch " + MainModule.ActUser.Acronym,
                    VermittlerID = data.VermittlerID,
                    BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                };
                data.Log.Add(log);
                // Inserting at index 0 keeps the on-screen protocol newest-first, matching the
                // descending order in which LoadDataAsync delivers stored entries.
                ViewModel.Übertragungsprotokoll.Insert(0, log);
                break;
            case "DEACTIVATE":
                // Deactivation needs confirmation. On cancel nothing changes and no log entry is
                // written.
                if (Msg.Show("Freigabe aufheben", "Wollen Sie die Freigabe aufheben?", "Durch das Bestätigen dieser Meldung wird die Freigabe aufgehoben.", MsgButtons.OKCancel, MsgIcons.Help) == MsgResult.Ok)
                {
                    data.JnwAktiv = false;
                    data.Deaktivierungsdatum = System.DateTime.Now;
                    data.DeaktiviertDurch = MainModule.ActUser.Acronym;
                    var log2 = new JobnetzwerkLog
                    {
                        Aktion = "Deaktivierung",
                        Datum = System.DateTime.Now,
                        Zusatzinfos = "durch " + MainModule.ActUser.Acronym,
                        BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                    };
                    data.Log.Add(log2);
                    ViewModel.Übertragungsprotokoll.Insert(0, log2);
                }
                break;
            case "AUTO":
                // AUTO toggles. If automatic deactivation is already on, a confirmed prompt
                // switches it off and clears its date. Otherwise the date dialog is opened, and
                // EditWindow_OkButtonClicked completes the switch.
                if (data.AutoDeaktivierung)
                {
                    if (Msg.Show("Automatische Aufhebung deaktivieren", "Wollen Sie die automatische Aufhebung deaktivieren?", "Durch das Bestätigen dieser Meldung wird die automatische Aufhebung deaktiviert.", MsgButtons.OKCancel, MsgIcons.Help) == MsgResult.Ok)
                    {
                        data.AutoDeaktivierung = false;
                        data.AutoDeaktivierungsdatum = null;
                        var log3 = new JobnetzwerkLog
                        {
                            Aktion = "Automatik",
                            Datum = System.DateTime.Now,
                            Zusatzinfos = "Automatische Freigabeaufhebung deaktiviert durch " + MainModule.ActUser.Acronym,
                            BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                        };
                        data.Log.Add(log3);
                        ViewModel.Übertragungsprotokoll.Insert(0, log3);
                    }
                }
                else
                {
                    // Pre-fills the date editor from the current combo choice before the dialog
                    // becomes visible.
                    SetFreigabeDatum();
                    EditWindow.DataContext = new object();
                    EditWindow.Show(seltania.controlsWPF.EditDialogWindow.EditModes.Created);
                }
                break;
            case "COPY":
                // Lets the user pick other participant registrations. A null result means the
                // dialog was cancelled, and nothing is copied.
                var tnv = Dialog.ShowSelectDialog<IEnumerable<TeilnehmerPage.TeilnehmerAnschrift>>(typeof(TeilnehmerPage), "Dokumentationen auswählen", 0, TnData.GetActiveRegistrationIDs());
                if (tnv is not null)
                {
                    // Selections without a registration ID are dropped. With picks carrying IDs 7
                    // and 9 plus one without an ID, the loop runs for 7 and 9 only.
                    var TnvTargetIDs = tnv
                        .Where(x => x.TvID.HasValue)
                        .Select(x => x.TvID.Value)
                        .ToList();

                    // Fetches all existing target records in one query, so each loop pass only
                    // searches this in-memory array.
                    var NWTargets = db.Jobnetzwerk.Where(j => TnvTargetIDs.Contains(j.TeilnahmeverlaufID)).ToArray();
                    foreach (var TnvTargetID in TnvTargetIDs)
                    {
                        // A target that has no record yet gets a new one added to the context. It
                        // is saved together with the updates to existing targets.
                        var nw = NWTargets.Where(d => d.TeilnahmeverlaufID == TnvTargetID).SingleOrDefault();
                        if (nw is null)
                        {
                            nw = new Jobnetzwerk { TeilnahmeverlaufID = TnvTargetID };
                            db.Jobnetzwerk.Add(nw);
                        }

                        // Copies every release field except BewerberID and the log history. The
                        // copied log entry still names the source record's BewerberID.
                        nw.JnwAktiv = data.JnwAktiv;
                        nw.OnlineStatus = data.OnlineStatus;
                        nw.Aktivierungsdatum = data.Aktivierungsdatum;
                        nw.AktiviertDurch = data.AktiviertDurch;
                        nw.Deaktivierungsdatum = data.Deaktivierungsdatum;
                        nw.DeaktiviertDurch = data.DeaktiviertDurch;
                        nw.UserID = data.UserID;
                        nw.VermittlerID = data.VermittlerID;
                        nw.AutoDeaktivierung = data.AutoDeaktivierung;
                        nw.AutoDeaktivierungsdatum = data.AutoDeaktivierungsdatum;

                        var log4 = new JobnetzwerkLog
                        {
                            Aktion = "Kopiervorgang",
                            Datum = System.DateTime.Now,
                            Zusatzinfos = "Freigabe wurde kopiert durch " + MainModule.ActUser.Acronym,
                            BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                        };
                        // The copy log goes to each target's own collection, not to the visible
                        // protocol, which belongs to the source participant only.
                        nw.Log.Add(log4);
                    }

                    Log.Info($"Jobnetzwerk: Kopieren auf TnV-IDs {string.Join(",", TnvTargetIDs)}");
                    // SaveData(false) commits the targets and also any pending changes on the
                    // current record. The success message is shown only when SaveData returns
                    // true, which includes the case where the user chose to ignore a save error.
                    if (SaveData(false)) Msg.Show($"{ViewModel.Portalname} kopieren", "Erfolgreich", $"Die Daten wurde erfolgreich auf {TnvTargetIDs.Count} Personen übertragen.", MsgIcons.Information);
                }
                break;
        }
    }

    /// <summary>
    /// Besides save and cancel, one menu entry is registered per command parameter. Their enabled
    /// state comes from OperationCommandCanExecute.
    /// </summary>
    protected override void ActivateActionMenu()
    {
        AddMenuItem(CloseAndSaveActionMenu, "Speichern & schließen", BasePageCore.Icons.Checked_1_16x24, true);
        AddMenuItem(CancelActionMenu, "Abbrechen", BasePageCore.Icons.Close_1_16x24, true, BasePageCore.IconColors.Red);

        AddMenuItem(OperationCommand, "ACTIVATE", $"Für {ViewModel.PortalnameWithArtikel} freigeben", BasePageCore.Icons.Checked_4_16x24, true);
        AddMenuItem(OperationCommand, "DEACTIVATE", "Freigabe aufheben", BasePageCore.Icons.Close_2_16x24);
        AddMenuItem(OperationCommand, "AUTO", "(De-)Aktivierung der Freigabeautomatik", BasePageCore.Icons.GenAsistent_16x24, true, BasePageCore.IconColors.Gold);
        AddMenuItem(OperationCommand, "COPY", "Freigabe auf andere Tn übertragen", BasePageCore.Icons.Copy_16x24, true, BasePageCore.IconColors.Turquoise);
    }

    /// <summary>
    /// Runs before the worker starts. It shows the busy overlay and empties the protocol so a
    /// reload does not append to the old entries.
    /// </summary>
    protected override bool LoadDataAsyncBegin(object Argument)
    {
        GetViewModel().SetBusy("Portaldaten werden initialisiert...");
        GetViewModel().Übertragungsprotokoll.Clear();
        return true;
    }

    private JobportalPageViewModel GetViewModel()
    {
        return ViewModel;
    }

    /// <summary>
    /// Runs on the background worker. Data reaches the UI only through ReportProgress, which
    /// BackgroundWorker raises on the thread that started it, where LoadDataAsyncPartial stores it.
    /// The method itself returns null in every path.
    /// </summary>
    protected override object? LoadDataAsync(BackgroundWorker worker, object? Argument, ref bool Close)
    {
        RenewContext(worker);

        var TnvID = ActiveRegistration.ID;
        Jobnetzwerk JobData;
        // Database queries here are wrapped in dbLock, as is the lookup in
        // Vermittler_SelectedValueHasChanged. Cancellation is checked before each query and before
        // each report.
        lock (dbLock)
        {
            if (worker.CancellationPending) return null;
            JobData = db.Jobnetzwerk.Where(j => j.TeilnahmeverlaufID == TnvID).FirstOrDefault();
        }

        if (JobData is null)
        {
            // With no stored record, an inactive one is created in memory only. AddMode defers
            // adding it to the context until the first save.
            JobData = new Jobnetzwerk { TeilnahmeverlaufID = TnvID, JnwAktiv = false };
            AddMode = true;
            if (worker.CancellationPending) return null;
            worker.ReportProgress(0, JobData);
        }
        else
        {
            //Laden der Einträge
            if (worker.CancellationPending) return null;
            worker.ReportProgress(0, JobData);

            // The page size doubles before each query while it is below 1000, giving pages of 100,
            // 200, 400, 800 and then 1600 repeatedly. With 250 stored entries, the first query
            // returns 100 (a full page). The second skips 100, asks for 200 and gets 150, which
            // ends the loop.
            var MaxLogentries = 50;
            var LoadedLogs = 0;
            var SkipEntries = 0;
            do
            {
                if (MaxLogentries < 1000) MaxLogentries *= 2;
                IEnumerable<JobnetzwerkLog> Log;
                lock (dbLock)
                {
                    if (worker.CancellationPending) return null;
                    // Descending by date, so entries are reported newest first.
                    Log = db.JobnetzwerkLog.Where(j => j.JobnetzwerkTeilnehmerID == JobData.ID).OrderByDescending(j => j.Datum).Skip(SkipEntries).Take(MaxLogentries).ToArray();
                }

                foreach (var l in Log)
                {
                    if (worker.CancellationPending) return null;
                    worker.ReportProgress(0, l);
                }

                // A page shorter than requested means the end was reached. A count that exactly
                // equals the page size costs one extra query, which returns an empty page.
                LoadedLogs = Log.Count();
                SkipEntries += LoadedLogs;
            } while (LoadedLogs == MaxLogentries);
        }
        return null;
    }

    /// <summary>
    /// Dispatches on the type of the reported object. The record replaces JobnetzwerkData, and log
    /// entries are appended in the order they arrive.
    /// </summary>
    protected override void LoadDataAsyncPartial(BackgroundWorker worker, object? PartialLoadedData, int PercentageLoaded)
    {
        if (PartialLoadedData is Jobnetzwerk)
        {
            ViewModel.JobnetzwerkData = (Jobnetzwerk)PartialLoadedData;
        }
        else if (PartialLoadedData is JobnetzwerkLog)
        {
            ViewModel.Übertragungsprotokoll.Add((JobnetzwerkLog)PartialLoadedData);
        }
    }

    /// <summary>
    /// After a load error, Retry returns false, while Cancel clears the busy state and returns
    /// true. A successful, uncancelled load also clears the busy state. A cancelled load leaves the
    /// busy state as it is.
    /// </summary>
    protected override bool LoadDataAsyncComplete(BackgroundWorker? worker, object? Argument, object? LoadedData, Exception? Exception, bool Canceled)
    {
        if (Exception is not null)
        {
            // MsgResult.Cancel is passed as the dialog's default result.
            switch (Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, Exception))
            {
                case MsgResult.Cancel:
                    ViewModel.ClearBusy();
                    break;
                case MsgResult.Retry:
                    return false;
            }
        }
        else
        {
            if (!Canceled) ViewModel.ClearBusy();
        }
        return true;
    }

    /// <summary>
    /// With Cancel true, nothing is saved and true is returned. Otherwise the loop repeats
    /// SaveChanges until it succeeds, or until the user ignores the error (Yes, returns true) or
    /// cancels it (Cancel, returns false). Retry, and any other result, loops again.
    /// </summary>
    protected override bool SaveData(bool Cancel, bool Closing = false)
    {
        while (true)
        {
            try
            {
                if (!Cancel)
                {
                    // The flag is cleared before SaveChanges. If that save throws and the user
                    // retries, the entity is already in the context and is not added a second
                    // time.
                    if (AddMode)
                    {
                        AddMode = false;
                        db.Jobnetzwerk.Add(ViewModel.JobnetzwerkData);
                    }
                    db.SaveChanges();
                }
                return true;
            }
            catch (Exception ex)
            {
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.YesCancelRetry, MsgIcons.Error, MsgResult.Cancel, ex))
                {
                    case MsgResult.Yes: return true;
                    case MsgResult.Cancel: return false;
                }
            }
        }
    }

    /// <summary>
    /// Updates the broker ID when the user picks another broker in the box. Changes made while the
    /// page is loading are ignored.
    /// </summary>
    private void Vermittler_SelectedValueHasChanged(object sender, SelectedValueChangedEventArgs e)
    {
        if (!IsLoading)
        {
            if (ViewModel is not null)
            {
                if (db is not null)
                {
                    // The selected value is a user ID. Convert.ToInt32 turns a null selection into
                    // 0. The matching user's ExternalUserID becomes the broker ID, and if no user
                    // matches, the lookup yields the type's default.
                    var ID = System.Convert.ToInt32(((TextboxWithChoosing)sender).SelectedValue);
                    var data = ViewModel.JobnetzwerkData;
                    if (data is not null)
                    {
                        var OldVermittler = data.VermittlerID;
                        lock (dbLock)
                        {
                            data.VermittlerID = db.User.Where(u => u.ID == ID)
                                .Select(u => u.ExternalUserID)
                                .FirstOrDefault();
                        }

                        // Values are compared as strings, so a log entry with old and new ID is
                        // written only when the ID actually changed.
                        if (OldVermittler.ToString() != data.VermittlerID.ToString())
                        {
                            var log = new JobnetzwerkLog
                            {
                                Aktion = "Änderung Vermittler",
                                Datum = System.DateTime.Now,
                                Zusatzinfos = "Neue Vermittler-ID: " + data.VermittlerID + ", vorherige Vermittler-ID:" + OldVermittler,
                                BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                            };
                            data.Log.Add(log);
                            ViewModel.Übertragungsprotokoll.Insert(0, log);
                        }
                    }
                }
            }
        }
    }

    private void DateComboEditor_SelectedItemChanged(object sender, System.Windows.RoutedPropertyChangedEventArgs<object> e)
    {
        SetFreigabeDatum();
    }

    /// <summary>
    /// Computes a proposed end-of-release date from the combo index and writes it into the date
    /// editor. The method does nothing while that editor field is null.
    /// </summary>
    private void SetFreigabeDatum()
    {
        if (FreigabeDateTimeEditor is not null)
        {
            var NewDate = System.DateTime.Now;
            var FreigabeVariante = System.Convert.ToInt32(FreigabeComboEditor.EditValue);
            // An index outside 0–8 leaves the proposal at the current time.
            switch (FreigabeVariante)
            {
                // Index 0 takes the end of the registration's funding period. If the registration
                // is deleted, or has no end date, the current time is used.
                case 0:
                    var FbVonBis = db.Teilnahmeverlauf.Where(t => t.ID == ActiveRegistration.ID && t.TechDaten.Geloescht == false).Select(t => t.FoerderZeitraum.Bis).FirstOrDefault();
                    NewDate = FbVonBis ?? System.DateTime.Now;
                    break;
                case 1:
                    NewDate = System.DateTime.Now.AddDays(14);
                    break;
                case 2:
                    NewDate = System.DateTime.Now.AddDays(21);
                    break;
                case 3:
                    // AddMonths clamps to the target month's length, so from day 31 of a month
                    // followed by a 30-day month the result is day 30.
                    NewDate = System.DateTime.Now.AddMonths(1);
                    break;
                case 4:
                    NewDate = System.DateTime.Now.AddMonths(3);
                    break;
                case 5:
                    NewDate = System.DateTime.Now.AddMonths(6);
                    break;
                case 6:
                    NewDate = System.DateTime.Now.AddMonths(9);
                    break;
                case 7:
                    NewDate = System.DateTime.Now.AddYears(1);
                    break;
                case 8:
                    NewDate = System.DateTime.Now.AddYears(2);
                    break;
            }
            FreigabeDateTimeEditor.EditValue = NewDate;
        }
    }

    /// <summary>
    /// Accepts the chosen date only if an activation date exists and the chosen date is later than
    /// it. In that case automatic deactivation is enabled and logged, and the dialog closes. In
    /// every other case, including an empty date, the error text is shown and the dialog stays
    /// open.
    /// </summary>
    private void EditWindow_OkButtonClicked(object sender, seltania.controlsWPF.EditDialogWindow e)
    {
        if (FreigabeDateTimeEditor.EditValue is not null)
        {
            var dt = ViewModel.JobnetzwerkData.Aktivierungsdatum;
            var enteredDateTime = (System.DateTime)FreigabeDateTimeEditor.EditValue;
            // Activated at 10:00 and an entered date of the same day at 00:00 is rejected, because
            // that midnight is earlier than the activation time.
            if (dt.HasValue && dt.Value < enteredDateTime)
            {
                var data = ViewModel.JobnetzwerkData;
                data.AutoDeaktivierung = true;
                data.AutoDeaktivierungsdatum = (System.DateTime?)FreigabeDateTimeEditor.EditValue;
                var log = new JobnetzwerkLog
                {
                    Aktion = "Automatik",
                    Datum = System.DateTime.Now,
                    Zusatzinfos = "Automatische Freigabeaufhebung für den " + ((System.DateTime)FreigabeDateTimeEditor.EditValue).ToShortDateString() + " aktiviert durch " + MainModule.ActUser.Acronym,
                    BewerberID = string.IsNullOrEmpty(data.BewerberID) ? "unbekannt" : data.BewerberID
                };

                data.Log.Add(log);
                ViewModel.Übertragungsprotokoll.Insert(0, log);

                EditWindow.Close();
                ErrorTextBlock.Visibility = System.Windows.Visibility.Collapsed;
                return;
            }
        }
        ErrorTextBlock.Visibility = System.Windows.Visibility.Visible;
    }

    /// <summary>
    /// Builds a report from the record and the protocol as currently shown, including entries not
    /// yet saved. Each log row is flattened into a print row with the broker ID rendered as text.
    /// </summary>
    public override void Print(bool Preview, bool Design)
    {
        // The navigation property list tells the entity data provider which members of the print
        // object to expose to the report.
        var NavigationProperties = new EntityDataProvider.NavigationProperties("Netzwerk");
        NavigationProperties.Add("Übertragungsprotokoll");
        NavigationProperties.Add("Netzwerk", "", "", false);

        var vm = ViewModel;
        var PrintData = new PrintJobCenterData
        {
            Netzwerk = ViewModel.JobnetzwerkData,
            Übertragungsprotokoll = vm.Übertragungsprotokoll.Select(j => new PrintJobnetzwerklog
            {
                Aktion = j.Aktion,
                Bewerber = j.BewerberID,
                Datum = j.Datum,
                Vermittler = j.VermittlerID.ToString(),
                Zusatzinfos = j.Zusatzinfos
            }).ToList()
        };
        // Report parameters pass the portal naming flags. The provider's company name and address
        // literals are chosen by IsJnw alone, so any non-JNW portal gets the second pair.
        var Parameters = new Dictionary<string, object>
        {
            {"Provider.Kurzname", ViewModel.Portalname },
            {"Provider.KurznameMitArtikel", ViewModel.PortalnameWithArtikel },
            {"Provider.IstJnw", ViewModel.IsJnw },
            {"Provider.IstRenvaren", ViewModel.IsRenvaren },
            {"Provider.Firmenname", (ViewModel.IsJnw) ? "Jobnetzwerk GmbH" : "RenvaRen Software KG" },
            {"Provider.Adresse", (ViewModel.IsJnw) ? "Harkortstr. 5, 04107 Leipzig" : "Süntelstraße 10-12, 31785 Hameln" },
            {"Vermittler", Vermittlerbox.EditValue?.ToString() },
            {"VermittlerID", vm.JobnetzwerkData.VermittlerID },
            {"BewerberID", vm.JobnetzwerkData.BewerberID },
            {"Status", EnumFunctions.GetEnumDescription((JobnetzwerkOnlineStatus)(vm.JobnetzwerkData.OnlineStatus ?? 0), true) }
        };
        Print(PrintDocument.TNV_Jobnetzwerk, PrintData, NavigationProperties, Parameters, Preview, Design);
    }

    /// <summary>
    /// Root object handed to the report: the entity plus the flattened protocol rows.
    /// </summary>
    private class PrintJobCenterData
    {
        public Jobnetzwerk Netzwerk { get; set; }
        public List<PrintJobnetzwerklog> Übertragungsprotokoll { get; set; }
    }

    /// <summary>
    /// Flat, string-based shape of a protocol row, so the report does not need to follow entity
    /// relations.
    /// </summary>
    private class PrintJobnetzwerklog
    {
        public string Aktion { get; set; }
        public string Bewerber { get; set; }
        public System.DateTime Datum { get; set; }
        public string Zusatzinfos { get; set; }
        public string Vermittler { get; set; }
    }
}
