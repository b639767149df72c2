/*
 * Loads one person by ID in the background and exposes the result as bindable properties. The
 * constructor starts LoadDataAsync on the thread pool. It runs the load stages in a fixed order on
 * one shared data context and writes each stage's result to Status. The Status setter moves every
 * change onto the UI dispatcher and raises StatusChanged. OnStatusChanged, subscribed in the
 * constructor, turns chosen stages into PropertyChanged notifications. The loaded Data drives the
 * type texts, addresses, active registration and registration chain. If loading fails, the user
 * can retry; otherwise the person is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Il;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Helpers;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Managers.Permissions;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.Dialogs.Interfaces;
using Ql.Tasks.Persistence;
using Raldero.Types.Enums;
using Msg = Raldero.Components.Dialogs.Msg;

namespace Priletra.life
{
    public class AutoLoadPerson : INotifyPropertyChanged
    {
        /// <summary>
        /// Set to true at the start of each load pass and back to false in its finally block.
        /// StartLoadData throws and Refresh returns early while it is true.
        /// </summary>
        public bool IsLoading { get; private set; }

        /// <summary>
        /// Starts at Created. HasStatus and the ToDispose check in the Status setter compare
        /// TnOpenStatus values by order, so the order in which the enum declares its members
        /// matters.
        /// </summary>
        private TnOpenStatus _Status = TnOpenStatus.Created;
        /// <summary>
        /// Milliseconds; Refresh compares the time since LastLoadTime against this value.
        /// </summary>
        private const double MinRefreshPauseTime = 5000;
        /// <summary>
        /// A new source is created by StartLoadData and by every retry pass, so CancelLoading
        /// always cancels the attempt that is running.
        /// </summary>
        private System.Threading.CancellationTokenSource CancelTokenSource;
        /// <summary>
        /// Stays null until the first load pass has begun; until then Refresh ignores every call.
        /// </summary>
        private DateTime? LastLoadTime;

        /// <summary>
        /// Carries the old and new value of one Status change; it is raised only when the value
        /// actually differs.
        /// </summary>
        public class StatusChangedEventArgs : EventArgs
        {
            public TnOpenStatus OldStatus;
            public TnOpenStatus NewStatus;
            public StatusChangedEventArgs(TnOpenStatus OldStatus, TnOpenStatus NewStatus)
            {
                this.OldStatus = OldStatus;
                this.NewStatus = NewStatus;
            }
        }

        public delegate void StatusChangedEventHandler(Object sender, StatusChangedEventArgs e);

        /// <summary>
        /// The handler is subscribed before loading starts, so no stage change is missed.
        /// </summary>
        public AutoLoadPerson(int PersonId)
        {
            ID = PersonId;
            StatusChanged += OnStatusChanged;
            StartLoadData();
        }

        private void StartLoadData()
        {
            // Stops a second load from running over the same fields while the first is still
            // going.
            if (IsLoading) { throw new InvalidOperationException("Eine Person wird gerade geladen. Warten Sie bis zum Abbruch des Vorgangs."); }
            // A fresh token source means an earlier cancellation does not affect this load.
            CancelTokenSource = new System.Threading.CancellationTokenSource();
            // Returns at once; the load continues on the thread pool, and LoadDataAsync handles
            // its own failures.
            Task.Run(LoadDataAsync);
        }

        /// <summary>
        /// Each stage returns the status it reached. If cancellation was requested before it
        /// started, it returns the current Status, so the setter sees no change and raises no
        /// event.
        /// </summary>
        private async Task<TnOpenStatus> LoadPersonenStammdaten(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }
            // SingleOrDefaultAsync gives null when no row matches. It throws if the query yields
            // more than one row.
            Data = await MainModule.Queries.QueryPerson(db, ID).SingleOrDefaultAsync(CancelToken);
            // LoadDataAsync catches this, shows the not-found message and closes the person.
            if (Data == null) { throw new EntityNotFoundException(ID); }
            if (Data.TechDaten.Geloescht && !IdentityManager.User.IsSeltaniaSupport) { throw new EntityDeletedException(ID, Data.TechDaten, Data.GetType().Name); }
            if (Data.TechDaten.Geloescht && IdentityManager.User.IsSeltaniaSupport) { Log.Warn($"Eine gelöschte Person ({ID:D5}) wurde von Seltania Supporter abgerufen."); }
            return TnOpenStatus.TnLoaded;
        }

        private async Task<TnOpenStatus> LoadTeilnahmedaten(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }

            Teilnahmeverlauf[] LoadedTnv;
            // Members take a separate query. All other types fill AlleTeilnahmen and load
            // participation rows chosen by the user's rights.
            if (IsMitglied)
            {
                await db.Mitgliedschaften.Where(Mg => (Mg.MitgliedPersonID == ID) && (Mg.TechDaten.Geloescht == false)).ToArrayAsync(CancelToken);
            }
            else
            {
                // Untracked list of all non-deleted participation rows for this person.
                // GetRegistrationOrder uses it to follow predecessor chains.
                AlleTeilnahmen = await db.Teilnahmeverlauf.OfType<Teilnahmeverlauf>().AsNoTracking().Where(Tn => (Tn.TeilnehmerID == ID) && (Tn.TechDaten.Geloescht == false)).ToArrayAsync(CancelToken);

                // Client admins, and every user when security is off, get the unfiltered
                // participation query.
                if (IdentityManager.User.IsClientAdmin || !App.ClientDbSettings.EnableSecurity)
                {
                    LoadedTnv = await MainModule.Queries.QueryTeilnahmeverlauf(db, ID).ToArrayAsync(CancelToken);
                }
                else
                {
                    // Die Zuständigkeit kann sich je Bearbeitungssitzung einmal ändern
                    var Zuständigkeitenliste = ((RightsGuard)MainWindow.PageManager.RightManager).GetTnFilterZuständigkeitenIDs();
                    if (Zuständigkeitenliste.Contains(null)) // nicht gesetzte Zuständigkeit in der Liste muss auch berücksichtigt werden
                    {
                        LoadedTnv = await MainModule.Queries.QueryTeilnahmeverlauf(db, ID).ToArrayAsync(CancelToken);
                    }
                    else
                    {
                        // The responsibility window is the server's current day, e.g. a server
                        // time of 14:30 gives that day 00:00 up to the next day 00:00.
                        var DateToday = db.ServerTime.Date;
                        var DateTomorrow = DateToday.AddDays(1);
                        // Turns the nullable IDs into plain ints for the query. No entry is null
                        // here, because a null entry takes the branch above.
                        var Zuständigkeitsarr = Zuständigkeitenliste.Where(x => x.HasValue).Select(x => x.Value).ToArray();
                        // A client setting chooses whether responsibility is checked through
                        // groups or directly.
                        if (App.ClientDbSettings.UseGroupResponsibilities)
                        {
                            LoadedTnv = await MainModule.Queries.QueryTnvZuständigkeitGroup(db, ID, DateToday, DateTomorrow, Zuständigkeitsarr).ToArrayAsync(CancelToken);
                        }
                        else
                        {
                            LoadedTnv = await MainModule.Queries.QueryTnvZuständigkeit(db, ID, DateToday, DateTomorrow, Zuständigkeitsarr).ToArrayAsync(CancelToken);
                        }
                    }
                }
            }
            // Data can still be null when the first stage ended early because of cancellation. In
            // that case the status stays as it is.
            if (Data == null) { return Status; }

            var TeilnahmeIDs = Data.Registrierungen.Select(x => x.ID).ToArray();
            var TnvStages = await MainModule.Queries.QueryTeilnahmeverlaufAbschnitte(db, TeilnahmeIDs).ToArrayAsync(CancelToken);

            return TnOpenStatus.RegistrationsLoaded;
        }

        private async Task<TnOpenStatus> LoadEmawDaten(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }
            if (Data == null) { return Status; }

            // Only registrations with EmawAktiv set are queried, and the query is skipped when
            // there are none.
            var EmawTeilnahme = Data.Registrierungen.Where(x => x.EmawAktiv).Select(x => x.ID).ToArray();
            if(EmawTeilnahme.Any()) { var EmawDaten = await MainModule.Queries.QueryTeilnehmerEmawDaten(db, EmawTeilnahme).ToArrayAsync(CancelToken); }
            return TnOpenStatus.EmawDataLoaded;
        }

        private async Task<TnOpenStatus> LoadReferenznummern(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }

            var Referenznummern = await MainModule.Queries.QueryReferenznummern(db, ID).ToArrayAsync(CancelToken);
            return TnOpenStatus.ReferenceNumbersLoaded;
        }

        private async Task<TnOpenStatus> LoadAufträge(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }

            var Aufträge = await MainModule.Queries.QueryAufträge(db, ID).ToArrayAsync(CancelToken);
            return TnOpenStatus.AufträgeLoaded;
        }

        private async Task<TnOpenStatus> LoadAdressen(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }

            var Adressen = await MainModule.Queries.QueryAdressen(db, ID).ToArrayAsync(CancelToken);
            return TnOpenStatus.AdressenLoaded;
        }

        private async Task<TnOpenStatus> LoadFoto(QlDataContext db, System.Threading.CancellationToken CancelToken)
        {
            if (CancelToken.IsCancellationRequested) { return Status; }

            var Teilnehmerfotos = await MainModule.Queries.QueryFoto(db, ID).ToArrayAsync(CancelToken);
            return TnOpenStatus.PhotoLoaded;
        }

        /// <summary>
        /// Stays null for members and until the participation stage has run; GetRegistrationOrder
        /// then falls back to Data.Registrierungen.
        /// </summary>
        internal Teilnahmeverlauf[] AlleTeilnahmen;

        /// <summary>
        /// Each pass opens its own data context and disposes it in finally. The stages must keep
        /// this order, because later stages read Data from the first one. Each Status assignment
        /// lets the UI react to the data loaded so far.
        /// </summary>
        private async void LoadDataAsync()
        {
            bool Retry = false;
            do
            {
                IsLoading = true;
                LastLoadTime = DateTime.Now;
                QlDataContext LoadContext = ConnectionManager.NewDataContext("LoadDataAsync");
                try
                {
                    // The first pass uses the token from StartLoadData. A retry needs a new source
                    // so that CancelLoading reaches the new attempt.
                    if (Retry) { CancelTokenSource = new System.Threading.CancellationTokenSource(); }
                    var CancelToken = CancelTokenSource.Token;
                    Status = await LoadPersonenStammdaten(LoadContext, CancelToken);
                    Status = await LoadTeilnahmedaten(LoadContext, CancelToken);
                    Status = await LoadReferenznummern(LoadContext, CancelToken);
                    Status = await LoadEmawDaten(LoadContext, CancelToken);
                    Status = await LoadAufträge(LoadContext, CancelToken);
                    Status = await LoadAdressen(LoadContext, CancelToken);
                    Status = await LoadFoto(LoadContext, CancelToken);
                    // After a cancellation the stages returned early. Throwing here leads to the
                    // silent TaskCanceledException handler, and since Retry stays false the person
                    // is closed below.
                    if (CancelToken.IsCancellationRequested) { throw new TaskCanceledException(); }
                    IsLoading = false;
                    Status = TnOpenStatus.Completed;
                    return;
                }
                catch (TaskCanceledException) { }
                catch (EntityNotFoundException ex) { DisplayNotFoundMessage(ex); }
                catch (EntityDeletedException ex) { DisplayDeletedMessage(ex); }
                catch (AggregateException ee)
                {
                    // Not-found and deleted errors show their messages. Any other inner exception
                    // is rethrown out of the loop, so the closing steps below are skipped.
                    foreach (var ie in ee.InnerExceptions)
                    {
                        switch (ie)
                        {
                            case EntityNotFoundException ex: DisplayNotFoundMessage(ex); break;
                            case EntityDeletedException ex: DisplayDeletedMessage(ex); break;
                            default: throw ie;
                        }
                    }
                }
                catch (Exception ex) { Retry = Msg.Show("Bestandsmanager", Priletra.life.Resources.Strings.TopFehlerLaden, "Beim Laden der Person ist ein Fehler aufgetreten.<br/>Weitere Angaben finden Sie in der Fehleranalyse.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry, ex) == MsgResult.Retry; }
                finally { IsLoading = false; if (LoadContext != null) { await LoadContext.DisposeAsync(); } }
            } while (Retry);
            // Reached only when loading did not complete. Data is cleared, ToDispose is set (which
            // calls GroupsChanging through the setter), the person is closed by ID and the filter
            // is refreshed.
            Data = null;
            Status = TnOpenStatus.ToDispose;
            MainModule.TeilnehmerOperations.Close(ID);
            TeilnehmerFilter.Refresh();
        }

        public void CancelLoading()
        {
            // Each stage checks the token when it starts, and the EF queries receive it as well.
            CancelTokenSource.Cancel();
        }

        private void DisplayDeletedMessage(EntityDeletedException e)
        {
            // Shows the deletion moment as short date and short time, with the user stored in
            // TechDaten.
            Msg.Show("Bestandsmanager", e.TypeName + " gelöscht", $"Die Person wurde am {e.TechDaten.GeloeschtDatum:d} um {e.TechDaten.GeloeschtDatum:t} Uhr von Benutzer {e.TechDaten.GeloeschtUser} gelöscht.<br/>Daher kann die Person nicht mehr geöffnet werden.<br/><br/>Wenden Sie sich ggfs. an Ihren Administrator.");
        }

        private void DisplayNotFoundMessage(EntityNotFoundException e)
        {
            Msg.Show("Bestandsmanager", "Person nicht vorhanden", $"Eine Person mit der Id {e.Id} wurde nicht im Datenbestand gefunden. Evtl. wurde sie bereits gelöscht und die Aufbewahrungsfrist ist bereits verstrichen.<br/>Daher kann die Person nicht geöffnet werden.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK, e);
        }

        private void OnStatusChanged(object sender, StatusChangedEventArgs e)
        {
            // This runs on the UI thread because the Status setter marshals there. Any
            // TnOpenStatus value not listed throws, so a new enum member needs a case here.
            switch (e.NewStatus)
            {
                // Only employees get the membership notification at this stage.
                case TnOpenStatus.RegistrationsLoaded: if (!IsMitarbeiter) { break; } Changed(nameof(AktuelleMandantMitgliedschaften)); break;
                // Refreshes the registrations, posts the ActiveRegistration change and notifies
                // Registrierungen.
                case TnOpenStatus.AufträgeLoaded: MainModule.TeilnehmerOperations.RefreshRegistrations(this); ActivateRegistration(); Changed(nameof(Registrierungen)); break;
                case TnOpenStatus.AdressenLoaded: Changed(nameof(KorrespondenzAdresse)); Changed(nameof(HauptAdresse)); break;
                case TnOpenStatus.Completed: Log.Info($"PERSON: {ID} - LOADED"); break;
                case TnOpenStatus.TnLoaded:
                case TnOpenStatus.EmawDataLoaded:
                case TnOpenStatus.ReferenceNumbersLoaded:
                case TnOpenStatus.PhotoLoaded:
                case TnOpenStatus.Disposed:
                case TnOpenStatus.ToDispose:
                case TnOpenStatus.Created:
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        public event StatusChangedEventHandler StatusChanged;

        public TnOpenStatus Status
        {
            get => _Status;
            private set
            {
                // Off the UI thread, the setter re-enters itself through a synchronous Invoke. The
                // loading thread therefore waits until every StatusChanged handler has run.
                if (!Application.Current.Dispatcher.CheckAccess())
                {
                    Application.Current.Dispatcher.Invoke(() => Status = value);
                }
                else if (value != _Status)
                {
                    var OldStatus = _Status;
                    _Status = value;
                    // GroupsChanging fires only when crossing into ToDispose or above, e.g.
                    // Completed to ToDispose calls it, but ToDispose to Disposed does not.
                    if (OldStatus < TnOpenStatus.ToDispose && _Status >= TnOpenStatus.ToDispose) { PageFrame.GroupsChanging(); }
                    StatusChanged?.Invoke(this, new StatusChangedEventArgs(OldStatus, _Status));
                    // The handler is removed only after the Disposed event has been delivered.
                    if (value == TnOpenStatus.Disposed) { MainModule.TeilnehmerOperations.RemoveStatusHandler(this); }
                }
            }
        }

        public bool HasStatus(TnOpenStatus StatusToCheck)
        {
            // True for the given stage and for every status with a higher enum value.
            return (Status >= StatusToCheck);
        }

        /// <summary>
        /// Maps each requirement to the registration statuses that satisfy it. The ID and Full
        /// variants with the same suffix accept the same statuses.
        /// </summary>
        private static readonly Dictionary<BasePage.NeededTnTeilnahmestatus, Teilnahmestatus[]> TnStatusValues = new()
        {
            [BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivBeendet] = [Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet, Teilnahmestatus.Beendet],
            [BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_AktivWartet] = [Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet],
            [BasePage.NeededTnTeilnahmestatus.ActiveRegistrationsID_Aktiv] = [Teilnahmestatus.Aktiv],
            [BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivBeendet] = [Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet, Teilnahmestatus.Beendet],
            [BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_AktivWartet] = [Teilnahmestatus.Aktiv, Teilnahmestatus.Wartet],
            [BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations_Aktiv] = [Teilnahmestatus.Aktiv],
        };

        internal bool HasTnStatus(BasePage.NeededTnTeilnahmestatus NeededTnStatus)
        {
            // False when there is no active registration or the requirement has no entry in the
            // map.
            if (ActiveRegistration == null) { return false; }
            var TnStatus = (Teilnahmestatus)ActiveRegistration.Status;
            return TnStatusValues.TryGetValue(NeededTnStatus, out var enumerable) && enumerable.Contains(TnStatus);
        }

        public int ID { get; }
        public IEnumerable<Staatsangehörigkeiten> Staatsangehörigkeiten
        {
            get
            {
                // Opens a new context and queries on every read; the result is not cached.
                using var db = ConnectionManager.NewDataContext("Staatsangehörigkeiten");
                return db.Staatsangehörigkeiten.AsNoTracking().Include(x => x.Land).Where(x => !x.TechDaten.Geloescht && x.PersonID == ID).ToArray();
            }
        }

        public PersonenBase Data
        {
            get => _Data;
            private set
            {
                // Raises change events only for Data and Geschlecht. The derived type properties
                // are not notified one by one.
                if (_Data != value)
                {
                    _Data = value;
                    Changed(nameof(Data));
                    Changed(nameof(Geschlecht));
                }
            }
        }

        /// <summary>
        /// These as-casts give null when Data is null or of another person type.
        /// </summary>
        public Teilnehmer TeilnehmerData => Data as Teilnehmer;
        public Mitarbeiter MitarbeiterData => Data as Mitarbeiter;
        public Mitglieder MitgliedData => Data as Mitglieder;
        public Fälle FallData => Data as Fälle;

        public bool IsTeilnehmer => (Data is Teilnehmer);
        public bool IsMitarbeiter => (Data is Mitarbeiter);
        public bool IsMitglied => (Data is Mitglieder);
        public bool IsFall => (Data is Fälle);

        public string PersonTypeText
        {
            get
            {
                return Data switch
                {
                    Teilnehmer => "Teilnehmer",
                    Mitarbeiter => "Mitarbeiter",
                    Mitglieder => "Mitglied",
                    Fälle => "Fall",
                   _ => "Person",
                };
            }
        }

        /// <summary>
        /// Wird für die Textausgabe verwendet. Bei Datumsangabe bitte PersonTypeText verwenden
        /// </summary>
        public string PersonTypeTextGenus
        {
            // A null gender is replaced by EinTeil, and any value other than male or female gives
            // the neutral form.
            get
            {
                return Data switch
                {
                    Teilnehmer => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Teilnehmer",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Teilnehmerin",
                        _ => "Teilnehmende",
                    },
                    Mitarbeiter => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Mitarbeiter",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Mitarbeiterin",
                        _ => "Mitarbeitende",
                    },
                    Mitglieder  => "Mitglied",
                    Fälle => "Fall",
                    _ => "Person",
                };
            }

        }

        /// <summary>
        /// Wird für die Textausgabe verwendet. Bei Datumsangabe bitte PersonTypeText verwenden
        /// </summary>
        public string PersonTypeTextArticleGenusUpper
        {
            get
            {
                // Same choice as PersonTypeTextGenus, with a capitalised article in front.
                return Data switch
                {
                    Teilnehmer => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Der Teilnehmer",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Die Teilnehmerin",
                        _ => "Der/die Teilnehmende",
                    },
                    Mitarbeiter => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Der Mitarbeiter",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Die Mitarbeiterin",
                        _ => "Der/die Mitarbeitende",
                    },
                    Mitglieder => "Das Mitglied",
                    Fälle => "Der Fall",
                    _ => "Die Person",
                };
            }

        }

        /// <summary>
        /// Wird für die Textausgabe verwendet. Bei Datumsangabe bitte PersonTypeText verwenden
        /// </summary>
        public string PersonTypeTextArticleGenusLower
        {
            get
            {
                // Same as the upper variant, with a lowercase article.
                return Data switch
                {
                    Teilnehmer => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "der Teilnehmer",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "die Teilnehmerin",
                        _ => "der/die Teilnehmende",
                    },
                    Mitarbeiter => (Geschlecht ?? Raldero.Types.Enums.Geschlecht.EinTeil) switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "der Mitarbeiter",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "die Mitarbeiterin",
                        _ => "der/die Mitarbeitende",
                    },
                    Mitglieder => "das Mitglied",
                    Fälle => "der Fall",
                    _ => "die Person",
                };
            }

        }

        public PersonenAdressen KorrespondenzAdresse
        {
            get
            {
                // The first non-deleted address with the correspondence flag; the main-address
                // flag is not checked.
                return GetAdresse(false, true);
            }
        }

        public PersonenAdressen HauptAdresse
        {
            get
            {
                return GetAdresse(true, false);
            }
        }

        public PersonenAdressen GetAdresse(bool IstHauptanschrift, bool IstKorrespondenzanschrift)
        {
            // Throws while Data is null, so reading either address property before loading has
            // finished fails.
            if (Data == null) { throw new ArgumentNullException(); }
            // An address matches if it carries every requested flag, and the first non-deleted
            // match wins.
            return Data.Adressen.FirstOrDefault(Adr => !Adr.TechDaten.Geloescht && (!IstKorrespondenzanschrift || Adr.IstKorrespondenzanschrift) && (!IstHauptanschrift || Adr.IstHauptanschrift));
        }

        public Geschlecht? Geschlecht
        {
            get
            {
                // Null when Data is null or carries no gender; otherwise the stored value is cast
                // to the enum.
                var Ret = Data?.Geschlecht;
                return Ret == null? null:(Geschlecht)Ret;  
            }
        }

        public string Anrede
        {
            // Gives an empty string for anything other than male or female, including null.
            get => Geschlecht == Raldero.Types.Enums.Geschlecht.Männlich ? "Herr" : Geschlecht == Raldero.Types.Enums.Geschlecht.Weiblich ? "Frau" : string.Empty;
        }

        public string AnredePersontyp
        {
            get
            {
                // Unlike PersonTypeTextGenus, cases and unknown types give an empty string.
                if (IsTeilnehmer)
                {
                    return Geschlecht switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Teilnehmer",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Teilnehmerin",
                        _ => "Teilnehmende",
                    };
                }
                else if (IsMitarbeiter)
                {
                    return Geschlecht switch
                    {
                        Raldero.Types.Enums.Geschlecht.Männlich => "Mitarbeiter",
                        Raldero.Types.Enums.Geschlecht.Weiblich => "Mitarbeiterin",
                        _ => "Mitarbeitende",
                    };
                }
                else if (IsMitglied)
                {
                    return "Mitglied";
                }

                return string.Empty;
            }
        }

        public string ArtikelPersontyp
        {
            get
            {
                if (IsTeilnehmer)
                {
                    // Male and unset gender both give "der".
                    return Geschlecht == Raldero.Types.Enums.Geschlecht.Weiblich ? "die" : "der";
                }
                else if (IsMitarbeiter)
                {
                    return Geschlecht == Raldero.Types.Enums.Geschlecht.Weiblich ? "die" : "der";
                }
                else if (IsMitglied)
                {
                    return "das";
                }

                return string.Empty;
            }
        }

        public string ArtikelGrossPersonentyp
        {
            // Capitalises only the first letter, e.g. "die" becomes "Die"; an empty article stays
            // empty.
            get => string.IsNullOrEmpty(ArtikelPersontyp) ? string.Empty : ArtikelPersontyp.First().ToString().ToUpper() + ArtikelPersontyp.Substring(1);
        }

        /// <summary>
        /// Builds a new array on every read; null when Data or its collection is null.
        /// </summary>
        public IEnumerable<Teilnahmeverlauf> Registrierungen => Data?.Registrierungen?.ToArray();

        private PersonenBase _Data;

        /// <summary>
        /// From the current client's memberships, active ones come first, then the latest start
        /// date.
        /// </summary>
        public Mitgliedschaften AktuelleMandantMitgliedschaften =>
            Data?.Mitgliedschaften?.Where(M => M.MandantKontaktID == IdentityManager.ClientId).OrderByDescending(M => M.IstAktiv).ThenByDescending(M => M.Zeitraum.Von).FirstOrDefault();

        /// <summary>
        /// A missing active group is passed as group 0.
        /// </summary>
        public Teilnahmeverlauf ActiveRegistration => ActiveRegistrationByGroup(MainModule.ActiveGroupId ?? 0);

        public Teilnahmeverlauf ActiveRegistrationByGroup(int GroupId) => MainModule.TeilnehmerOperations.GetActiveRegistration(this, GroupId);

        public int[] GetActiveRegistrationIDs()
        {
            return ActiveRegistration is not null ? GetRegistrationOrder(ActiveRegistration) : [];
        }

        public void ActivateRegistration()
        {
            /* Activate Registration */
            Application.Current.Dispatcher.BeginInvoke(() => { PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(ActiveRegistration))); });
        }

        /// <summary>
        /// Builds the chain ending in Tn by following FolgeVonID back and prepending each
        /// predecessor, e.g. 30 follows 20 and 20 follows 10 gives [10, 20, 30]. A predecessor
        /// missing from the lookup list ends the walk. If Tn has no DokuID, its Doku children from
        /// Data.Registrierungen are then prepended, e.g. child 40 gives [40, 10, 20, 30].
        /// </summary>
        public int[] GetRegistrationOrder(Teilnahmeverlauf Tn)
        {
            if (Tn == null || Data?.Registrierungen == null) { return []; }

            var Regs = Data.Registrierungen.ToArray();
            var ComplRegister = AlleTeilnahmen ?? Regs;
            var FollowingOrder = new LinkedList<int>();
            FollowingOrder.AddFirst(Tn.ID);

            // vorigen Teilnahmen sammeln
            var FolgeVonID = Tn.FolgeVonID;
            while (FolgeVonID != null)
            {
                // Stops a loop such as 10 following 20 while 20 follows 10, which would otherwise
                // never end.
                if (FollowingOrder.Contains(FolgeVonID.Value))
                {
                    throw new Exception("Die Reihenfolge der Teilnahmen bildet einen Zirkelbezug. Dies ist ein Fehler. Korrigieren Sie die Teilnahmen des Tn oder wenden Sie sich an den Support.");
                }
                // SingleOrDefault throws if two entries share the same ID.
                var NextTn = ComplRegister.SingleOrDefault(x => x.ID == FolgeVonID.Value);
                if (NextTn != null) { FollowingOrder.AddFirst(FolgeVonID.GetValueOrDefault()); }
                FolgeVonID = NextTn?.FolgeVonID;
            }

            // Doku-Teilnahmen sammeln
            if (Tn.DokuID == null)
            {
                foreach (var ChildTn in Regs.Where(x => x.DokuID.HasValue && x.DokuID.Value == Tn.ID))
                {
                    if (!FollowingOrder.Contains(ChildTn.ID)) { FollowingOrder.AddFirst(ChildTn.ID); }
                }
            }

            return FollowingOrder.ToArray();
        }

        public void Dispose()
        {
            // Status is set first, so GroupsChanging and StatusChanged run while Data is still
            // set. This method does not set Disposed.
            Status = TnOpenStatus.ToDispose;
            Data = null;
        }

        public void Refresh()
        {
            // Refresh does nothing before the first load has started, while a load is running, or
            // within 5000 ms of the last load start. For example, a call 3 s after loading began is
            // ignored, and one 6 s after starts a reload.
            if (IsLoading || LastLoadTime is null || (DateTime.Now - LastLoadTime.Value).TotalMilliseconds <= MinRefreshPauseTime) { return; }
            // Resetting to Created makes each stage a real change again, so every stage event
            // fires on the reload and HasStatus drops back to false.
            Status = TnOpenStatus.Created;
            StartLoadData();
        }

        private void Changed(string PropertyName) => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(PropertyName));

        public event PropertyChangedEventHandler PropertyChanged;

        public void UnDelete()
        {
            // Uses its own short-lived context, separate from the loading context.
            using var db = ConnectionManager.NewDataContext("UnDelete");
            // Single throws when no person with this ID exists.
            var Person = db.PersonenBase.Single(x => x.ID == ID);
            Person.TechDaten.Geloescht = false;
            Person.TechDaten.GeaendertDatum = DateTime.Now;
            Person.TechDaten.GeaendertUser = IdentityManager.User.Acronym;
            // Afterwards StartLoadData reloads the person, and it throws if a load is still
            // running.
            db.SaveChanges();
            // Neu laden
            StartLoadData();
        }
    }
}
