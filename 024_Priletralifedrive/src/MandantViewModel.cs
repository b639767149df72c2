/*
 * View model for one configured drive entry: it keeps the saved settings (name, mount point,
 * database, mandant, libraries, flags) beside a parallel set of New* edit values. Save validates
 * the edits, copies them over, unmounts and remounts when needed, and persists the list through
 * the parent window view model. The dialog-level Login overload reuses a current session, then
 * tries a silent login from stored logins, then falls back to a login window; another overload
 * logs in with explicit credentials. A successful token login sets dbAccess, which starts a
 * background loop that rechecks the token and logs out when it is no longer valid. Mounting is
 * asynchronous: the IsMounted setter only starts the file system operation, and Mounted or
 * UnMounted must be called back to set the real state.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Input;
using Priletra.life.data;
using Priletra.life.data.Persistence;
using Priletra.sdk.DataAccess;
using Priletra.sdk.DataAccess.Models.Common;
using Priletra.sdk.DataAccess.Models.ResponseModels;
using Priletra.Security;
using MsgResult = Raldero.Components.Dialogs.DialogResult;
using Raldero.InterCom;
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using Raldero.InterCom.Client;
using seltania.controlsWPF;
using UICommand = DevExpress.Mvvm.UICommand;
using Microsoft.VisualBasic.CompilerServices;
using System.Windows;
using Microsoft.VisualBasic;
using System.Windows.Threading;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using System.Windows.Controls;
using System.Text.RegularExpressions;
using System.Data.SqlTypes;
using System.Xml.Linq;

namespace Priletra.life.drive
{
    /// <summary>
    /// Instances are created with the parent window view model, whose Dispatcher is used for
    /// mount-state notifications and whose Mandanten list decides whether this entry counts as new.
    /// </summary>
    public class MandantViewModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Replaced by SetLog and by Save whenever the label from MandantLogBezeichnung changes;
        /// Login and the mount code write to it, so it must be set before either of them runs.
        /// </summary>
        public FastLogger Log;
        /// <summary>
        /// Libraries of the saved configuration; Save rewrites it from NewBibliotheken through
        /// ChangeLib.
        /// </summary>
        public ObservableCollection<BibliothekViewModel> Bibliotheken { get; set; } = new ObservableCollection<BibliothekViewModel>();
        /// <summary>
        /// Edit buffer for the library selection, cleared and refilled whenever NewMandantId is
        /// set; entries are matched to Bibliotheken by ID, and entries with a null ID are never
        /// copied over.
        /// </summary>
        public ObservableCollection<BibliothekViewModel> NewBibliotheken { get; set; } = new ObservableCollection<BibliothekViewModel>();
        public ObservableCollection<BibliothekViewModel> SpecialBibliotheken { get; set; } = new ObservableCollection<BibliothekViewModel>();
        public ObservableCollection<BibliothekViewModel> NewSpecialBibliotheken { get; set; } = new ObservableCollection<BibliothekViewModel>();
        /// <summary>
        /// Label used to name the logger. With libraries and a name it is the name, the mandant ID
        /// and a hex hash, e.g. name Akten with ID 5 gives Akten[#5_&lt;hex&gt;]; the hash sums the
        /// string hashes of name plus ID of each library as doubles, so library order does not
        /// matter but a changed set changes the label. Without libraries or name it falls back to a
        /// label built from this object's hash code.
        /// </summary>
        string MandantLogBezeichnung
        {
            get
            {
                return Bibliotheken.Any() && !string.IsNullOrWhiteSpace(Bezeichnung) ? Bezeichnung + "[#" + MandantId.ToString() + "_" + Bibliotheken.Sum(x => (double)(x.Bezeichnung + x.ID.ToString()).GetHashCode()).GetHashCode().ToString("X") + "]" : "Mandantenanlegen_" + this.GetHashCode().ToString();
            }
        }
        /// <summary>
        /// Call this once the saved values are set, since the label depends on name, mandant ID and
        /// libraries; Save creates its loggers itself.
        /// </summary>
        public void SetLog()
        {
            Log = new FastLogger(MandantLogBezeichnung, IsLogging);
        }
        /// <summary>
        /// Null unless a user ID and DbInfo are set and DbInfo is registered in the static
        /// QLDbInterface.Datenbanken; otherwise the name of the matching active user, or null when
        /// none matches.
        /// </summary>
        public string UserName
        {
            get
            {
                return userID == null || DbInfo == null || !QLDbInterface.Datenbanken.ContainsKey(DbInfo) ? null : QLDbInterface.Datenbanken[DbInfo].ActiveUsers.Where(x => x.UserID == userID.Value).Select(x => x.Name).FirstOrDefault();
            }
        }
        int? _userID = null;
        public int? userID
        {
            get { return _userID; }
            // Changing the user drops both cached library lists, because they are queried per
            // user, and raises change events for every property derived from the user.
            set
            {
                _userID = value;
                _MandantBibliotheken = null;
                _MandantSpecialBibliotheken = null;
                Changed(nameof(LeftBibliothek));
                Changed(nameof(IsLoggedIn));
                Changed(nameof(UserName));
                Changed(nameof(userID));
            }
        }
        public ICommand ToggleStatusCommand { get; set; }
        public ICommand LoginCommand { get; set; }
        /// <summary>
        /// Static, so one connector is shared by all drive entries.
        /// </summary>
        static public Connector priletraApiConnector = new Connector();
        private DatenbankAccess _dbAccess;
        public DatenbankAccess dbAccess
        {
            get { return _dbAccess; }
            set
            {
                _dbAccess = value;
                CheckToken();
            }
        }
        // alle 6 Minuten wird der Token geprüft:
        object CheckTokenSync = new object();
        /// <summary>
        /// Guarded by CheckTokenSync so only one check task runs per instance; _CheckToken sets it
        /// back to false just before it re-arms.
        /// </summary>
        bool CheckTokenActive = false;
        DateTime CheckTokenWaitTill;
        DateTime CheckTokenWaitTillMax;
        /// <summary>
        /// Starts at most one background task that sleeps and then runs _CheckToken; does nothing
        /// while dbAccess is null, which is how the loop ends after a logout.
        /// </summary>
        private void CheckToken()
        {
            if (dbAccess != null)
            {
                lock (CheckTokenSync)
                {
                    if (!CheckTokenActive)
                    {
                        CheckTokenActive = true;
                        Task.Run(() =>
                        {
                            try
                            {
                                System.Threading.Thread.Sleep(360000);
                                _CheckToken();
                            }
                            catch (TaskCanceledException e)
                            {
                                // Only task cancellation is caught here; it is recorded and
                                // cleared through the Visual Basic ProjectData helpers.
                                ProjectData.SetProjectError(e);
                                TaskCanceledException d = e;
                                ProjectData.ClearProjectError();
                            }
                        });
                    }
                }
            }
        }
        private void _CheckToken()
        {
            // Takes a local copy so the test and the logout below refer to the same access object
            // even if the property changes meanwhile.
            var da = dbAccess;
            if (da != null)
            {
                if (!da.IsLoggedIn().OK)
                {
                    // Only logs out when no new login replaced the access object during the sleep;
                    // a newer session keeps running.
                    if (ReferenceEquals(da, dbAccess))
                    {
                        userID = null;
                        // Setting null calls CheckToken while CheckTokenActive is still true, so
                        // no second task starts here.
                        dbAccess = null;
                    }
                }
            }
            CheckTokenActive = false;
            // Re-arms the loop: with a live dbAccess a new wait begins; after a logout dbAccess is
            // null and the loop stops.
            CheckToken();
        }
        /// <summary>
        /// Login with explicit credentials against the database named by db. Returns the logged-in
        /// user, or null when the database list could not be fetched from the API; unknown
        /// credentials, refused logins and other error codes throw with a German message meant for
        /// the user.
        /// </summary>
        public QLDbInterface.DbUser Login(QLDbInterface db, string Username, string Passwort)
        {
            QLDbInterface.DbUser ret = null;
            Raldero.InterCom.Client.LoginShare.LoginData11[] logins;
            // The activation number and secret are kept encrypted in the settings and decrypted
            // for each call.
            Priletra.sdk.DataAccess.Models.ResponseModels.MultiResponseModel<DatenbankAccess> allDb = priletraApiConnector.GetDatenbanken(Crypto.Decrypt(MySettings.Default.ActivationNo), Crypto.Decrypt(MySettings.Default.ActivationSec));
            DatenbankAccess dbAccess = null;
            if (allDb.OK)
            {
                // Database names are compared trimmed and lower-cased, so " Archiv" matches
                // "archiv".
                dbAccess = allDb.FirstOrDefault(x => x.DbName.Trim().ToLower() == db.dbName.Trim().ToLower());
                if (MySettings.Default.AllowAutoLogin)
                {
                    // Only stored logins for this mandant that carry a token and the same user
                    // name, compared case-insensitively, are tried; the first token the server
                    // accepts wins.
                    logins = Raldero.InterCom.Client.LoginShare.GetAllLogins(db.dbName, MandantId).Where(x => !string.IsNullOrWhiteSpace(x.Token) && x.Username.ToUpper().Equals(Username.ToUpper())).ToArray();
                    foreach (var otherUser in logins)
                    {
                        if (dbAccess.InitializeByToken(otherUser.Token).OK)
                        {
                            ret = db.LogIn(otherUser.ID);
                            Log.AddLogEntry($"Auto Login as {ret.Name}. Source: {otherUser.Quelle}");
                            break;
                        }
                    }
                }
                if (ret == null)
                {
                    // Here stored logins of all mandants are searched, and the token of the first
                    // one with the same user name is sent along with the password.
                    var lastLogin = Raldero.InterCom.Client.LoginShare.GetAllLogins(db.dbName)?.Where(otherUser => otherUser.Username.ToUpper().Equals(Username.ToUpper()))?.FirstOrDefault();
                    var resp = dbAccess.Login(Username, Passwort, lastLogin?.Token);
                    if (resp.OK)
                    {
                        ret = db.LogIn(Username);
                        Log.AddLogEntry($"Login as {ret.Name} ({ret.Kürzel})");
                    }
                    else
                    {
                        // ErrorCode is tested with HasFlag, so it may carry several flags; the
                        // credential flags are checked first and decide the message.
                        if (resp.ErrorCode.HasFlag(ErrorCodes.UserNotFound) || resp.ErrorCode.HasFlag(ErrorCodes.InvalidPassword))
                            throw new Exception("Benutzername und/oder Kennwort sind nicht bekannt. Überprüfen Sie die Schreibweise und beachten Sie die Groß- und Kleinschreibung beim Kennwort.");
                        else if (resp.ErrorCode.HasFlag(ErrorCodes.LoginNotAllowed))
                            throw new Exception("Die Anmeldung ist für diesen Benutzer nicht gestattet.");
                        else
                            throw new Exception($"Fehler bei der Überprüfung von Benutzername und/oder Kennwort. Kontaktieren Sie ggfs. Ihren Administrator. Fehlercode: {resp.ErrorCode}");
                    }
                }
                if (ret != null)
                {
                    // The token is stored on the user, which joins the active users only once per
                    // UserID; assigning dbAccess starts the token check, assigning userID clears
                    // the library caches and raises the login notifications.
                    ret.Token = dbAccess.Token;
                    if (!db.currentdb.ActiveUsers.Any(x => x.UserID == ret.UserID))
                        db.currentdb.ActiveUsers.Add(ret);
                    this.dbAccess = dbAccess;
                    userID = ret.UserID;
                }
            }
            return ret;
        }
        /// <summary>
        /// Silent login from stored logins without asking for credentials. On success it sets
        /// userID, fills Kürzel with the user's short name and returns the user; when no stored
        /// login works it returns null and leaves Kürzel and userID unchanged.
        /// </summary>
        public QLDbInterface.DbUser Login(DbInfoDatabases DbInfo, string Datenbank, ref string Kürzel)
        {
            QLDbInterface.DbUser dbUser = null;
            QLDbInterface db = new QLDbInterface(DbInfo, this);
            var logins = Raldero.InterCom.Client.LoginShare.GetAllLogins(Datenbank, MandantId).Where(x => x != null).ToArray();
            DatenbankAccess dbAccess = null;
            var allDb = priletraApiConnector.GetDatenbanken(Crypto.Decrypt(MySettings.Default.ActivationNo), Crypto.Decrypt(MySettings.Default.ActivationSec));
            if (allDb.OK)
            {
                dbAccess = allDb.FirstOrDefault(x => x.DbName.Trim().ToLower() == Datenbank.Trim().ToLower());
            }
            // Sorting by token descending puts logins with a non-empty token first and those with
            // an empty or null token last, since null and empty sort lowest among strings.
            foreach (var otherUser in logins.OrderByDescending(x => x.Token))
            {
                // Without an access object or a token the stored login is checked directly by
                // db.LogIn; its user is only kept when that check returns true.
                bool withoutToken = dbAccess == null || string.IsNullOrWhiteSpace(otherUser.Token);
                if (withoutToken)
                {
                    // Prüfen, ob die gespeicherte Anmeldung noch gültig ist
                    var test = db.LogIn(otherUser.ID, ref dbUser);
                    if (!test)
                        dbUser = null;
                }
                else
                {
                    if (dbAccess.InitializeByToken(otherUser.Token).OK)
                    {
                        dbUser = db.LogIn(otherUser.ID);
                    }
                }
                if (dbUser != null)
                {
                    // Only a token login attaches the token and sets dbAccess, which starts the
                    // token check; a login checked without token leaves dbAccess as it was.
                    if (!withoutToken)
                    {
                        dbUser.Token = otherUser.Token;
                        this.dbAccess = dbAccess;
                    }
                    if (!db.currentdb.ActiveUsers.Any(x => x.UserID == dbUser.UserID))
                        db.currentdb.ActiveUsers.Add(dbUser);
                    userID = dbUser.UserID;
                    Kürzel = dbUser.Kürzel;
                    Log.AddLogEntry($"Auto Login as {dbUser.Name}. Source: {otherUser.Quelle}");
                    break;
                }
            }
            return dbUser;
        }
        /// <summary>
        /// Makes sure a user with rights for MandantID is logged in and returns that user's short
        /// name, or null when the login window is cancelled. Reason is logged and passed to the
        /// window; ForceLoginWindow skips both the reuse of the current login and the silent login.
        /// </summary>
        public string Login(DbInfoDatabases DbInfo, int MandantID, string Datenbank, string Reason, bool ForceLoginWindow, string Processname = null)
        {
            string ret = null;
            // The wait cursor is cleared here only on the reuse and silent-login paths.
            Mouse.OverrideCursor = Cursors.Wait;
            QLDbInterface db = new QLDbInterface(DbInfo, this);
            QLDbInterface.DbUser[] LoggedIn;
            // Locks on db.currentdb, so callers locking the same object wait for each other.
            lock (db.currentdb)
            {
                LoggedIn = db.currentdb.ActiveUsers.Where(x => x.HasRightMandant(MandantID)).ToArray();
                // Reuse case: e.g. userID 12 is among the active users with rights for this
                // mandant, so its stored short name is returned without a new login and without
                // renewing the menu.
                if (userID != null && !ForceLoginWindow && LoggedIn.Any(x => x.UserID == userID.Value))
                {
                    ret = LoggedIn.Where(x => x.UserID == userID.Value).Select(x => x.Kürzel).FirstOrDefault();
                    Mouse.OverrideCursor = null;
                    return ret;
                }
                // Cleared before trying again so the test below tells whether the silent login or
                // the window logged someone in.
                userID = null;
                if (!ForceLoginWindow && MySettings.Default.AllowAutoLogin)
                {
                    Login(DbInfo, Datenbank, ref ret);
                }
                if (userID == null)
                {
                    var LoginEntry = Log.AddLogEntry($"Show Login. Reason: {Reason}");
                    LoginWindow loginWindow = new LoginWindow(db, Reason, Datenbank, this, Processname);
                    if (loginWindow.ShowDialog(false).GetValueOrDefault())
                    {
                        ret = loginWindow.ViewModel.user.Kürzel;
                    }
                    else
                    {
                        Log.AddLogEntry(LoginEntry, "Cancel Login");
                    }
                }
                else
                {
                    Mouse.OverrideCursor = null;
                }
            }
            // The menu is renewed only when this call ends with a logged-in user; the early return
            // above skips it.
            if (userID != null)
                WindowViewModel.renewMenu();
            return ret;
        }

        /// <summary>
        /// Lazily loaded libraries the current user may use in the mandant chosen for editing;
        /// empty while user, edit database or edit mandant is missing. The cache is dropped
        /// whenever userID or NewMandantId changes, so the next read queries again.
        /// </summary>
        public IEnumerable<QLDbInterface.DbUserMandantLib> MandantBibliotheken
        {
            get
            {
                if (userID == null || NewDbInfo == null || NewMandantId == null)
                    return new QLDbInterface.DbUserMandantLib[0];
                if (_MandantBibliotheken == null)
                {
                    _MandantBibliotheken = QLDbInterface.GetBibliotheken(NewDbInfo, NewMandantId.Value, userID.Value);
                    // After a reload, each entry in NewBibliotheken raises a change notification
                    // for IsGlobal.
                    foreach (var b in NewBibliotheken)
                        b.Changed(x => x.IsGlobal);
                    Changed(nameof(MandantBibliotheken));
                }
                return _MandantBibliotheken;
            }
        }
        IEnumerable<QLDbInterface.DbUserMandantLib> _MandantBibliotheken = null;
        /// <summary>
        /// Same lazy cache as MandantBibliotheken, for the special libraries, dropped at the same
        /// points.
        /// </summary>
        public IEnumerable<QLDbInterface.DbUserMandantLib> MandantSpecialBibliotheken
        {
            get
            {
                if (userID == null || NewDbInfo == null || NewMandantId == null)
                    return new QLDbInterface.DbUserMandantLib[0];
                if (_MandantSpecialBibliotheken == null)
                {
                    _MandantSpecialBibliotheken = QLDbInterface.GetSpecialBibliotheken(NewDbInfo, NewMandantId.Value, userID.Value);
                    foreach (var b in NewBibliotheken)
                        b.Changed(x => x.IsGlobal);
                }
                return _MandantSpecialBibliotheken;
            }
        }
        IEnumerable<QLDbInterface.DbUserMandantLib> _MandantSpecialBibliotheken = null;

        public IEnumerable<QLDbInterface.DbUserMandantLib> LeftBibliothek
        {
            get
            {
                // Libraries still offered for adding: those allowed for the user whose ID is not
                // yet in NewBibliotheken, recomputed into a fresh array on each read.
                return MandantBibliotheken.Where(x => !NewBibliotheken.Any(y => y.ID == x.ID)).ToArray();
            }
        }
        public IEnumerable<QLDbInterface.DbUserMandantLib> LeftSpecialBibliothek
        {
            get
            {
                // The filter is built on MandantSpecialBibliotheken.
                return MandantSpecialBibliotheken.Where(x => !NewSpecialBibliotheken.Any(y => y.ID == x.ID)).ToArray();
            }
        }

        bool _IsSelected = false;
        public bool IsSelected
        {
            get
            {
                return _IsSelected;
            }
            set
            {
                _IsSelected = value;
                Changed(nameof(IsSelected));
            }
        }
        static Regex PathRegEx = new Regex("^[A-z]\\:(?:\\\\[^<>:\"\\/\\\\|?*\\x00-\\x1F]*)+$", RegexOptions.Compiled);

        /// <summary>
        /// Wires the commands; WindowViewModel and Dispatcher are assigned at the end, which works
        /// because the command lambdas read them only when executed.
        /// </summary>
        public MandantViewModel(MainWindowViewModel ParentViewModel)
        {
            // The toggle is disabled while a mount or unmount is in progress.
            ToggleStatusCommand = new ConditionCommand(Parameter => ToggleMount()).AddCondition(new BooleanCondition<MandantViewModel>(this, (VM, Parameter) => !VM.IsMounting));
            LoginCommand = new ConditionCommand(Parameter => ToggleLogin());
            EditMandantCommand = new ConditionCommand(Parameter =>
            {
                // A new entry without a database opens without login; an existing one needs a
                // successful login for its mandant first.
                if (DbInfo == null || Login(DbInfo, MandantId, DbInfo.Databasename, "Aufruf der Konfigurationsseite des Laufwerks.", false) != null)
                {
                    // Copies saved values into the edit values. NewMandantId is set before
                    // NewDbInfo; the NewDbInfo setter then sets NewMandantId once more, to
                    // MandantId when the edit database is the same object as DbInfo, which refills
                    // NewBibliotheken from Bibliotheken.
                    NewBezeichnung = Bezeichnung;
                    NewMountPoint = MountPoint;
                    NewMandantId = MandantId;
                    NewDbInfo = DbInfo;
                    WindowViewModel.SelectedMandant = this;
                    WindowViewModel.Editmode = DbInfo != null ? MainWindowViewModel.EditModes.Edit : MainWindowViewModel.EditModes.Add;
                    // Raises a change of the parent's PossibleDriveLetter list for the edit form.
                    WindowViewModel.Changed(x => (object)x.PossibleDriveLetter);
                }
            });
            DelMandantCommand = new ConditionCommand(Parameter =>
            {
                // Removes the entry and saves the list at once, then clears the selection.
                WindowViewModel.Mandanten.Remove(this);
                WindowViewModel.SaveMandanten();
                WindowViewModel.SelectedMandant = null;
            });
            CancelCommand = new ConditionCommand(Parameter =>
            {
                // Only name and mount point are reset; the other edit values keep their changes
                // until EditMandantCommand copies the saved values again.
                NewBezeichnung = Bezeichnung;
                NewMountPoint = MountPoint;
                WindowViewModel.Editmode = MainWindowViewModel.EditModes.None;
            });
            OpenCommand = new ConditionCommand(Parameter =>
            {
                try
                {
                    // Opens the mount point through the shell; any failure is swallowed.
                    Process.Start(new ProcessStartInfo(MountPoint) { UseShellExecute = true });
                }
                catch (Exception)
                {
                }
            }).AddCondition(new BooleanCondition<MandantViewModel>(this, (vm, parameter) => vm.IsMounted));
            EditCommand = new ConditionCommand(Parameter =>
            {
                IsInEditMode = !IsInEditMode;
            }).AddCondition(new BooleanCondition<MandantViewModel>(this, (vm, parameter) => vm.IsSelected));
            MountCommand = new ConditionCommand(Parameter =>
            {
                IsMounted = true;
            }).AddCondition(new BooleanCondition<MandantViewModel>(this, (vm, parameter) => !vm.IsMounted));
            UnMountCommand = new ConditionCommand(Parameter =>
            {
                IsMounted = false;
            }).AddCondition(new BooleanCondition<MandantViewModel>(this, (vm, parameter) => vm.IsMounted));
            AddLibCommand = new ConditionCommand(Parameter =>
            {
                // Parameter must be a DbUserMandantLib, such as an item of LeftBibliothek; the
                // cast throws otherwise. The new entry carries only ID and name.
                var lib = (QLDbInterface.DbUserMandantLib)Parameter;
                NewBibliotheken.Add(new BibliothekViewModel(this) { ID = lib.ID, Bezeichnung = lib.Bezeichnung });
                Changed(nameof(LeftBibliothek));
            });
            WindowViewModel = ParentViewModel;
            Dispatcher = ParentViewModel.Dispatcher;
        }
        private void ToggleMount()
        {
            IsMounted = !IsMounted;
        }
        /// <summary>
        /// Without a user the login window is forced; with one, clearing userID and dbAccess logs
        /// out, and the null dbAccess keeps the token check from re-arming.
        /// </summary>
        private void ToggleLogin()
        {
            if (userID == null)
            {
                Login(DbInfo, MandantId, DbInfo.Databasename, "Sie haben die Benutzeranmeldung durch Aufrufen der entsprechenden Funktion gestartet.", true);
                return;
            }
            userID = null;
            dbAccess = null;
        }
        public class DbMandant
        {
            public int ID { get; set; } = default;
            public string Name { get; set; } = default;
            /// <summary>
            /// Example: ID 7 and name Muster give "(#7) Muster".
            /// </summary>
            public string DisplayName
            {
                get { return "(#" + ID.ToString() + ") " + Name; }
            }
        }
        /// <summary>
        /// Parent view model; it holds the list of all drive entries, the database list and the
        /// menu.
        /// </summary>
        readonly MainWindowViewModel WindowViewModel;

        string _Bezeichnung = null;
        public string Bezeichnung
        {
            get
            {
                return _Bezeichnung;
            }
            set
            {
                _Bezeichnung = value;
                Changed(nameof(Bezeichnung));
            }
        }
        string _MountPoint = null;
        public string MountPoint
        {
            get
            {
                // Returned upper-cased, so a stored "m:" reads as "M:"; HasChanges and Save
                // compare NewMountPoint with this upper-cased value.
                return _MountPoint?.ToUpper();
            }
            set
            {
                _MountPoint = value;
                Changed(nameof(MountPoint));
            }
        }

        DbInfoDatabases _DbInfo = null;
        public DbInfoDatabases DbInfo
        {
            get
            {
                return _DbInfo;
            }
            set
            {
                _DbInfo = value;
                Changed(nameof(DbInfo));
            }
        }

        DbInfoDatabases _NewDbInfo = null;
        public DbInfoDatabases NewDbInfo
        {
            get
            {
                return _NewDbInfo;
            }
            set
            {
                // Only a first database or a different database name triggers a login and a reload
                // of the mandant list; setting null, or another object with the same name, leaves
                // the stored value unchanged.
                if (value != null && (NewDbInfo == null || NewDbInfo.Databasename != value.Databasename))
                {
                    // Login clears userID before trying, so the previous user is kept to restore
                    // it when this login fails.
                    var oldid = userID;
                    if (Login(value, NewMandantId ?? MandantId, value.Databasename, "Login zum Auslesen der Bibliotheken", false) != null)
                    {
                        try
                        {
                            _NewDbInfo = value;
                            // Global admins get every mandant not marked deleted; other users only
                            // those where they are an employee or have an access entry whose
                            // validity window includes now, a missing start or end counting as
                            // open. Results are sorted by ID.
                            using (var dc = QLDbInterface.NewDataContext("GetMandanten", value.ConnectionString, false))
                            {
                                // list all mandants
                                if (dc.User.Any(x => x.ID == userID.Value && x.IsGlobalAdmin))
                                    _Mandanten = dc.FirmenBase.OfType<Mandanten>().Where(x => x.TechDaten.Geloescht == false).OrderBy(x => x.ID).Select(x => new DbMandant() { ID = x.ID, Name = x.Anzeigename }).ToArray();
                                else
                                    _Mandanten = dc.FirmenBase.OfType<Mandanten>().Where(x => x.TechDaten.Geloescht == false && (x.Mitarbeiter.Any(y => y.ID == userID.Value) || x.MandantAccess.Any(y => y.UserID == userID.Value && (y.Gültigkeit.Von == null || y.Gültigkeit.Von < DateAndTime.Now) && (y.Gültigkeit.Bis == null || y.Gültigkeit.Bis > DateAndTime.Now)))).OrderBy(x => x.ID).Select(x => new DbMandant() { ID = x.ID, Name = x.Anzeigename }).ToArray();
                            }
                        }
                        catch (Exception ex)
                        {
                            // Any failure while reading leaves an empty mandant list instead of
                            // the previous one.
                            _Mandanten = new DbMandant[0];
                        }
                        Changed(nameof(Mandanten));
                    }
                    else
                        userID = oldid;
                }
                Changed(nameof(NewDbInfo));
                // Picks the mandant for editing: the saved MandantId when the edit database is the
                // saved object, otherwise the first listed ID; an empty list gives 0, since
                // FirstOrDefault of int yields 0, and Save rejects 0 as no mandant.
                NewMandantId = NewDbInfo == DbInfo ? MandantId : Mandanten?.Select(x => x.ID).FirstOrDefault();

            }
        }
        public IEnumerable<DbMandant> Mandanten
        {
            get
            {
                return _Mandanten;
            }
        }

        /// <summary>
        /// Starts empty; replaced only by the NewDbInfo setter.
        /// </summary>
        IEnumerable<DbMandant> _Mandanten = new DbMandant[0];
        public IEnumerable<DbInfoDatabases> Datenbanken => WindowViewModel.Datenbanken;

        int _MandantId = 0;
        public int MandantId
        {
            get
            {
                return _MandantId;
            }
            set
            {
                _MandantId = value;
                Changed(nameof(MandantId));
            }
        }
        string _MandantName = null;
        public string MandantName
        {
            get
            {
                return _MandantName;
            }
            set
            {
                _MandantName = value;
                Changed(nameof(MandantName));
            }
        }


        int? _NewMandantId = null;
        public int? NewMandantId
        {
            get
            {
                return _NewMandantId;
            }
            set
            {
                // Setting the edit mandant rebuilds the library selection: it is cleared, refilled
                // with the same Bibliotheken objects when the ID equals the saved MandantId, and
                // both library caches are dropped.
                _NewMandantId = value;
                Changed(nameof(NewMandantId));
                NewBibliotheken.Clear();
                if (value != null)
                {
                    if (_NewMandantId == MandantId)
                        foreach (var x in Bibliotheken)
                            NewBibliotheken.Add(x);
                    // For an entry without a saved name, the mandant's name from the loaded list
                    // is offered as the new name.
                    if (string.IsNullOrWhiteSpace(Bezeichnung))
                        NewBezeichnung = Mandanten.Where(x => x.ID == value.Value).Select(x => x.Name).FirstOrDefault();
                }
                _MandantBibliotheken = null;
                _MandantSpecialBibliotheken = null;
                Changed(nameof(LeftBibliothek));
            }
        }
        string _NewBezeichnung = null;
        public string NewBezeichnung
        {
            get
            {
                return _NewBezeichnung;
            }
            set
            {
                _NewBezeichnung = value;
                Changed(nameof(NewBezeichnung));
            }
        }

        string _NewMountPoint = null;
        public string NewMountPoint
        {
            get
            {
                return _NewMountPoint;
            }
            set
            {
                _NewMountPoint = value;
                Changed(nameof(NewMountPoint));
            }
        }

        bool _IsAutoMount = false;
        public bool IsAutoMount
        {
            get
            {
                return _IsAutoMount;
            }
            set
            {
                // Setting the saved value also resets the edit value, so assigning a saved value
                // discards a pending edit of it; IsNetworkDrive and IsLogging work the same way.
                _IsAutoMount = value;
                NewIsAutoMount = value;
                Changed(nameof(IsAutoMount));
            }
        }

        /// <summary>
        /// The edit value starts as true while the saved value starts as false.
        /// </summary>
        bool _NewIsAutoMount = true;
        public bool NewIsAutoMount
        {
            get
            {
                return _NewIsAutoMount;
            }
            set
            {
                _NewIsAutoMount = value;
                Changed(nameof(NewIsAutoMount));
            }
        }

        bool _IsNetworkDrive = false;
        public bool IsNetworkDrive
        {
            get
            {
                return _IsNetworkDrive;
            }
            set
            {
                _IsNetworkDrive = value;
                NewIsNetworkDrive = value;
                Changed(nameof(IsNetworkDrive));
            }
        }

        bool _NewIsNetworkDrive = true;
        public bool NewIsNetworkDrive
        {
            get
            {
                return _NewIsNetworkDrive;
            }
            set
            {
                _NewIsNetworkDrive = value;
                Changed(nameof(NewIsNetworkDrive));
            }
        }


        bool _IsLogging = false;
        public bool IsLogging
        {
            get
            {
                return _IsLogging;
            }
            set
            {
                _IsLogging = value;
                NewIsLogging = value;
                Changed(nameof(IsLogging));
            }
        }

        bool _NewIsLogging = false;
        public bool NewIsLogging
        {
            get
            {
                return _NewIsLogging;
            }
            set
            {
                _NewIsLogging = value;
                Changed(nameof(NewIsLogging));
            }
        }

        public string ToggleText
        {
            get
            {
                // Status text from the two flags: while IsMounting it describes the change in
                // progress, e.g. mounted and mounting gives the text for being deactivated.
                if (IsMounted)
                {
                    if (IsMounting)
                    {
                        return "wird deaktiviert";
                    }
                    else
                    {
                        return "aktiviert";
                    }
                }
                else
                {
                    if (IsMounting)
                    {
                        return "wird aktiviert";
                    }
                    else
                    {
                        return "deaktiviert";
                    }
                }
            }
        }

        public string ToggleToolTip
        {
            get
            {
                if (IsMounted)
                {
                    if (IsMounting)
                    {
                        return "Laufwerk wird gerade deaktiviert";
                    }
                    else
                    {
                        return "Klicken, um das Laufwerk zu deaktivieren.";
                    }
                }
                else
                {
                    if (IsMounting)
                    {
                        return "Laufwerk wird gerade aktiviert";
                    }
                    else
                    {
                        return "Klicken, um das Laufwerk zu aktivieren.";
                    }
                }
            }
        }
        /// <summary>
        /// True exactly when userID is set; dbAccess is not looked at.
        /// </summary>
        public bool IsLoggedIn
        {
            get
            {
                if (userID == null)
                    return false;
                return true;
            }
        }

        bool _IsMounted = false;

        public bool IsMounted
        {
            get
            {
                return _IsMounted;
            }
            set
            {
                // The setter only starts a change: mounting calls QLCBFileSystem.MountMandant and
                // unmounting Root.UnMountDrive, while the backing field is set by the Mounted and
                // UnMounted callbacks, so reading IsMounted right after assigning can still return
                // the old value.
                if (_IsMounted != value)
                {
                    if (value)
                    {
                        if (!string.IsNullOrWhiteSpace(MountPoint) && !string.IsNullOrWhiteSpace(Bezeichnung))
                        {
                            Log.AddLogEntry($"Mounting Drive {MountPoint}");
                            IsMounting = true;
                            QLCBFileSystem.MountMandant(this);
                        }
                        else
                        {
                            // Without a mount point or name nothing is mounted; the state is reset
                            // and the menu renewed so the UI shows the drive as off.
                            _IsMounted = false;
                            IsMounting = false;
                            WindowViewModel.renewMenu();
                            Changed(nameof(IsMounted));
                        }
                    }
                    else
                    {
                        // Unmounting goes through Root, which has to be set by then; with an empty
                        // mount point nothing happens.
                        if (!string.IsNullOrWhiteSpace(MountPoint))
                        {
                            Log.AddLogEntry($"Unmounting Drive {MountPoint}");
                            IsMounting = true;
                            Root.UnMountDrive(MountPoint);
                            Changed(nameof(IsMounted));
                        }
                    }
                }
            }
        }

        QLCBFileSystem _Root = null;
        /// <summary>
        /// Set from outside; the setter raises no notification.
        /// </summary>
        public QLCBFileSystem Root
        {

            get
            {
                return _Root;
            }
            set
            {
                _Root = value;
            }
        }

        /// <summary>
        /// Applies the edit selection: drops saved libraries whose ID is no longer selected, then
        /// adds selected ones with an ID not yet saved. Example: saved {1,2}, selected {2,3} gives
        /// {2,3}.
        /// </summary>
        void ChangeLib()
        {
            foreach (var lib in Bibliotheken.Where(x => !NewBibliotheken.Any(y => y.ID == x.ID)).ToArray())
            {
                Bibliotheken.Remove(lib);
            }
            foreach (var lib in NewBibliotheken.Where(x => x.ID != null && !Bibliotheken.Any(y => y.ID == x.ID)).ToArray())
            {
                Bibliotheken.Add(lib);
            }
        }
        /// <summary>
        /// Same two tests as ChangeLib without changing anything; true when any saved library would
        /// be removed or any selected one added.
        /// </summary>
        bool LibChanged()
        {
            bool del = Bibliotheken.Where(x => !NewBibliotheken.Any(y => y.ID == x.ID)).ToArray().Any();
            bool add = NewBibliotheken.Where(x => x.ID != null && !Bibliotheken.Any(y => y.ID == x.ID)).ToArray().Any();
            return del || add;
        }

        /// <summary>
        /// Save the changes to the mount. <see cref="HasChanges"/> returns <see langword="true"/> if an Save Option will have an result. Don't offer an Save-Button with <see langword="false"/> <see cref="HasChanges"/>.
        /// </summary>
        public bool Save()
        {
            // Normalises a drive letter: "m" becomes "m:" and "m:\Daten" becomes "m:"; a
            // two-character value such as "m:" is left as it is, case included.
            if (!string.IsNullOrEmpty(NewMountPoint) && (NewMountPoint.Length == 1 || (NewMountPoint.Length > 2 && NewMountPoint[1] == ':')))
            {
                if (char.IsLetter(NewMountPoint[0]))
                {
                    NewMountPoint = NewMountPoint.Substring(0, 1) + ":";
                }
            }
            Msg.DbName = DbInfo?.Databasename ?? "keine";
            Msg.Username = Crypto.Encrypt(UserName);
            Msg.LoginName = Crypto.Encrypt(UserName);
            // Each failed check shows one warning and ends in return false; checks run in the
            // order path, database, mandant, name, unique name, and the uniqueness test ignores
            // case and surrounding spaces.
            if (string.IsNullOrWhiteSpace(NewMountPoint))
                DialogModern.Message($"Priletra.drive - {(MountPoint ?? NewMountPoint)}", "Keine Pfad ausgewählt", "Es muss ein freier Laufwerksbuchstabe (z.B. M:) für den Mandanten ausgewählt werden.", new[] { new UICommand(MsgResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true) }, DialogIcons.Warning);
            else if (NewDbInfo == null)
                DialogModern.Message($"Priletra.drive - {(MountPoint ?? NewMountPoint)}", "Keine Datenbank ausgewählt", "Es muss eine Datenbank für den Mandanten ausgewählt werden.", new[] { new UICommand(MsgResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true) }, DialogIcons.Warning);
            else if (NewMandantId == null || NewMandantId == 0)
                DialogModern.Message($"Priletra.drive - {(MountPoint ?? NewMountPoint)}", "Keine Mandant ausgewählt", "Es muss ein Mandant ausgewählt werden.", new[] { new UICommand(MsgResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true) }, DialogIcons.Warning);
            else if (string.IsNullOrWhiteSpace(NewBezeichnung))
                DialogModern.Message($"Priletra.drive - {(MountPoint ?? NewMountPoint)}", "Keine Bezeichnung eingetragen", "Es muss eine eindeutige Bezeichnung für den Mandanten eingetragen werden.", new[] { new UICommand(MsgResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true) }, DialogIcons.Warning);
            else if (WindowViewModel.Mandanten.Any(x => x != this && x.Bezeichnung.Trim().ToLower() == NewBezeichnung.Trim().ToLower()))
                DialogModern.Message($"Priletra.drive - {(MountPoint ?? NewMountPoint)}", "Doppelte Bezeichnung", "Es muss eine eindeutige Bezeichnung für den Mandanten eingetragen werden.", new[] { new UICommand(MsgResult.Ok, "Ok", (ICommand<CancelEventArgs>)null, true, true) }, DialogIcons.Warning);
            else
            {
                // With no changes nothing is touched and Save still returns true.
                if (HasChanges)
                {
                    // IsUp remembers whether the drive was mounted, and oldLibPath the library
                    // hash before ChangeLib, to decide whether the drive must be unmounted.
                    var IsUp = IsMounted;
                    var oldLibPath = Bibliotheken.Sum(x => (double)(x.Bezeichnung + x.ID.ToString()).GetHashCode()).GetHashCode().ToString("X");
                    ChangeLib();
                    // Unmounting is only needed when name, mount point, mandant, database object
                    // or library set changed; flag changes alone keep the drive mounted.
                    if (Bezeichnung == NewBezeichnung && MountPoint == NewMountPoint && MandantId == NewMandantId.Value && ReferenceEquals(DbInfo, NewDbInfo) && oldLibPath == Bibliotheken.Sum(x => (double)(x.Bezeichnung + x.ID.ToString()).GetHashCode()).GetHashCode().ToString("X"))
                    {
                        // no fs changes and no lib changes
                    }
                    else
                    {
                        // Blocks this thread in 100 ms steps until the UnMounted callback clears
                        // the flag, since the setter only starts the unmount.
                        IsMounted = false;
                        while (IsMounted)
                            System.Threading.Thread.Sleep(100);
                    }
                    // Copying through the setters also resets the New flags to the saved values.
                    Bezeichnung = NewBezeichnung;
                    MountPoint = NewMountPoint;
                    MandantId = NewMandantId.Value;
                    DbInfo = NewDbInfo;
                    IsAutoMount = NewIsAutoMount;
                    IsNetworkDrive = NewIsNetworkDrive;
                    IsLogging = NewIsLogging;
                    // New entries get their first logger and join the parent's list; existing ones
                    // get a new logger when the label changed through name, ID or libraries, the
                    // old one being closed, otherwise only the logging switch is updated.
                    if (IsNewMandant)
                    {
                        Log = new FastLogger(MandantLogBezeichnung, IsLogging);
                        WindowViewModel.Mandanten.Add(this);
                    }
                    else if (Log.Bezeichnung != MandantLogBezeichnung)
                    {
                        var oldmanLog = Log;
                        Log = new FastLogger(MandantLogBezeichnung, IsLogging);
                        if (oldmanLog != null)
                            oldmanLog.Close();
                    }
                    else
                    {
                        Log.LogAktiv = IsLogging;
                    }
                    // Mounts again if it was mounted before or auto-mount is on; if the drive is
                    // still mounted, the setter sees no change and does nothing.
                    IsMounted = IsUp || IsAutoMount;
                    WindowViewModel.SaveMandanten();
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checked with Contains on the parent's list, so an entry stays new until Save adds it.
        /// </summary>
        public bool IsNewMandant => !WindowViewModel.Mandanten.Contains(this);

        public ConditionCommand EditMandantCommand { get; set; }
        public ConditionCommand DelMandantCommand { get; set; }
        public ConditionCommand CancelCommand { get; set; }
        public ConditionCommand OpenCommand { get; set; }
        bool _IsInEditMode = false;
        public bool IsInEditMode
        {
            get
            {
                return _IsInEditMode;
            }
            set
            {
                _IsInEditMode = value;
                Changed(nameof(IsInEditMode));
            }
        }
        public ConditionCommand EditCommand { get; set; }
        public ConditionCommand MountCommand { get; set; }
        public ConditionCommand UnMountCommand { get; set; }
        public ConditionCommand AddLibCommand { get; set; }
        /// <summary>
        /// Backing delegate for PropertyChanged, changed only through the lock-free add and remove
        /// accessors.
        /// </summary>
        PropertyChangedEventHandler PropertyChangedEvent;
        #region Logik
        /// <summary>
        /// User für Klassen Properties wo der Getter nichts anderes tut als das die Property auszulesen.
        /// </summary>
        /// <param name="Propname">Name der geänderten Property</param>
        public void Changed(string Propname = null)
        {
            // A null name is rejected with an exception instead of raising a notification for all
            // properties.
            if (Propname == null)
                throw new InvalidOperationException("Changed benötigt einen Property namen oder eine einfache Funktion mit Object.Property");
            PropertyChangedEvent?.Invoke(this, new PropertyChangedEventArgs(Propname));
        }

        /// <summary>
        /// Generic INotify User für Klassen Properties wo der Getter nichts anderes tut als das die Property auszulesen.<br></br> 
        /// Im Getter "() => Changed(()=x.[PropertyName])" angeben.
        /// </summary>
        /// <param name="Expression">Name der geänderten Property</param>
        public void Changed(Expression<Func<MandantViewModel, object>> Expression)
        {
            // Only accepts a lambda whose body is a conversion to object around a property read on
            // the parameter, as produced for value-type properties; any other shape throws. The
            // property name is then passed to Changed(string).
            if (Expression.Body is UnaryExpression && ((UnaryExpression)Expression.Body).Operand is MemberExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Expression is ParameterExpression && ((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member is PropertyInfo)
                Changed(((MemberExpression)((UnaryExpression)Expression.Body).Operand).Member.Name);
            else
                throw new InvalidOperationException("Changed benötigt einen Property namen, eine einfache Funktion mit Object.Property oder muss aus der gewünschten Property aus aufgerufen werden");
        }

        /// <summary>
        /// nötig um die Events der Klasse weiterzuleiten. <b>Nicht manuell aufrufen</b>
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                // Lock-free update: combines the handler with the value read and retries with the
                // current value whenever another thread replaced the field between the read and
                // CompareExchange.
                var newEvent = PropertyChangedEvent;
                PropertyChangedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    newEvent = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, (PropertyChangedEventHandler)System.Delegate.Combine(oldEvent, value), oldEvent);
                }
                while ((object)newEvent != (object)oldEvent);
            }
            remove
            {
                // Same retry loop as add, using Delegate.Remove.
                var newEvent = PropertyChangedEvent;
                PropertyChangedEventHandler oldEvent;
                do
                {
                    oldEvent = newEvent;
                    newEvent = System.Threading.Interlocked.CompareExchange(ref PropertyChangedEvent, (PropertyChangedEventHandler)System.Delegate.Remove(oldEvent, value), oldEvent);
                }
                while ((object)newEvent != (object)oldEvent);
            }
        }
        #endregion

        bool _IsMounting = false;
        /// <summary>
        /// Taken from the parent in the constructor; mount-state notifications are posted through
        /// it, so the mount setters and callbacks may run on other threads.
        /// </summary>
        public Dispatcher Dispatcher;
        public bool IsMounting
        {
            get
            {
                return _IsMounting;
            }
            set
            {
                // The field changes at once, but the cursor change and notifications are queued on
                // the dispatcher, so bound controls update after this returns.
                _IsMounting = value;
                if (value)
                    Dispatcher.BeginInvoke((Action)(() =>
                        {
                            Mouse.OverrideCursor = Cursors.Wait;
                            Changed(nameof(IsMounting));
                            Changed(nameof(ToggleText));
                            Changed(nameof(ToggleToolTip));
                        }));
                else
                    Dispatcher.BeginInvoke((Action)(() =>
                        {
                            Mouse.OverrideCursor = null;
                            Changed(nameof(IsMounting));
                            Changed(nameof(ToggleText));
                            Changed(nameof(ToggleToolTip));
                        }));
            }
        }
        /// <summary>
        /// Callback for a finished mount: sets the backing field directly, because the IsMounted
        /// setter would start another mount, then posts the notifications and a menu renewal to the
        /// UI thread.
        /// </summary>
        public void Mounted()
        {
            _IsMounted = true;
            IsMounting = false;
            Dispatcher.BeginInvoke((Action)(() =>
                {
                    Changed(nameof(IsMounted));
                    Changed(nameof(ToggleText));
                    Changed(nameof(ToggleToolTip));
                    WindowViewModel.renewMenu();
                }));
        }
        /// <summary>
        /// Counterpart for a finished unmount; clearing the field here is what ends the wait loop
        /// in Save.
        /// </summary>
        public void UnMounted()
        {
            _IsMounted = false;
            IsMounting = false;
            Dispatcher.BeginInvoke((Action)(() =>
                {
                    Changed(nameof(IsMounted));
                    Changed(nameof(ToggleText));
                    Changed(nameof(ToggleToolTip));
                    WindowViewModel.renewMenu();
                }));
        }
        double _SpeicherBelegt = 0;
        public double SpeicherBelegt
        {
            get
            {
                return _SpeicherBelegt;
            }
            set
            {
                _SpeicherBelegt = value;
                Changed(nameof(SpeicherBelegt));
                Changed(nameof(SpeicherBelegung));
            }
        }
        double _SpeicherGesamt = 0;
        public double SpeicherGesamt
        {
            get
            {
                return _SpeicherGesamt;
            }
            set
            {
                _SpeicherGesamt = value;
                Changed(nameof(SpeicherGesamt));
                Changed(nameof(SpeicherBelegung));
            }
        }
        public double SpeicherBelegung
        {
            get
            {
                // Used share of the total, e.g. 25 of 100 gives 0.25; NaN when the total is 0.
                return (double)SpeicherGesamt != 0 ? SpeicherBelegt / SpeicherGesamt : double.NaN;
            }
        }
        public bool HasChanges
        {
            get
            {
                // True when Save would change anything; a null NewMandantId is compared as -1, so
                // it counts as a change for MandantId 0 or any positive value, and the database is
                // compared by reference, not by name.
                return LibChanged() || IsNewMandant || Bezeichnung != NewBezeichnung || MountPoint != NewMountPoint || !ReferenceEquals(DbInfo, NewDbInfo) || MandantId != (NewMandantId ?? -1) || IsAutoMount != NewIsAutoMount || IsNetworkDrive != NewIsNetworkDrive || IsLogging != NewIsLogging;
            }
        }
    }
}
