/*
 * View model behind the password page, holding the form input for two areas: the user's login
 * password and the credentials for the delegated user administration (DeBeV).
 * PasswordActionCommand passes a string parameter to PasswordActionExecuted, which starts one of
 * four async actions: saving a new password, saving or removing DeBeV credentials, checking a
 * password through PasswordController, or generating a suggestion. The ChangePassword and
 * ChangeDebev flags open and close the two edit areas and clear their input fields when closed.
 * IsSuggestedSec hides the confirmation field, which also relaxes the checks in
 * StartChangePassword. Each database action opens its own data context through ConnectionManager
 * and disposes it when done.
 */
using Priletra.life.Components.Passwordview;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.life.Types.Enums;
using Priletra.Security;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.Components.UI;
using System.Security;
using System.Windows;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für PasswordView.xaml
    /// </summary>
    public class PasswordViewModel : ViewModelBase
    {

        #region Felder der Instanz

        /// <summary>
        /// Backing fields for the bindable properties below; each setter raises its own change
        /// notification.
        /// </summary>
        private bool _changePassword;
        private string _currentPassword;
        private bool _isSuggestedSec;
        private string _newPassword;
        private string _confirmPassword;
        private bool _changeDebev;
        private string _debevUsername;
        private string _debevSec;
        private bool _hasDeBeVUser;

        #endregion Felder der Instanz

        #region Konstruktor

        public PasswordViewModel()
        {
            // Every button on the page shares this one command and tells the actions apart by its
            // string parameter.
            PasswordActionCommand = new(PasswordActionExecuted);
        }

        #endregion Konstruktor

        #region Ereignishandler

        /// <summary>
        /// Unknown parameter values fall through the switch and do nothing. Being async void, the
        /// handler hands control back to the command at the first await of the chosen action.
        /// </summary>
        private async void PasswordActionExecuted(string Parameter)
        {
            switch (Parameter)
            {
                case "SAVESEC":
                    await StartChangePassword();
                    break;
                case "SAVEDEBEV":
                    await StartChangeDeBeV();
                    break;
                case "CHECKSEC":
                    await CheckCompromising();
                    break;
                case "SUGGESTSEC":
                    await SuggestSec();
                    break;
            }
        }

        private async Task StartChangeDeBeV()
        {
            // The context is disposed in the finally block below, so the early return after the
            // warning releases it too.
            QlDataContext db = ConnectionManager.NewDataContext("StartChangeDeBeV");
            try
            {
                // Loads the current user's record, skipping entries marked deleted.
                // SingleOrDefaultAsync returns null when there is none and throws when there is
                // more than one.
                DeBeVUsers D = await db.DeBeVUsers.WhereNotDeleted().SingleOrDefaultAsync(d => d.UserID == IdentityManager.User.UserId);
                // HasDeBeVUser chooses the path: true stores the entered credentials, false
                // removes an existing record.
                if (HasDeBeVUser)
                {
                    // Username and password are both required; if either is missing, a warning is
                    // shown and nothing is written.
                    if (string.IsNullOrEmpty(DebevUsername) || string.IsNullOrEmpty(DebevSec))
                    {
                        Msg.Show("DeBeV", "Fehlende Angaben", "Wenn Sie über ein Konto in der Delegierten Benutzerverwaltung des BAMF verfügen, sind der Benutzername <u>und</u> das Kennwort erforderlich. Vervollständigen Sie die Daten oder deaktivieren Sie den Zugang, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                        return;
                    }
                    else
                    {
                        if (D is null)
                        {
                            // With no stored record yet, a new one is created for the user and
                            // added to the context before the fields are filled.
                            D = new() { UserID = MainModule.ActUser.UserId };
                            db.DeBeVUsers.Add(D);
                        }
                        D.Username = DebevUsername;
                        // Only the password is encrypted with Crypto.Encrypt; the username is
                        // stored as entered.
                        D.Password = Crypto.Encrypt(DebevSec);
                        await db.SaveChangesAsync();
                        // Closes the DeBeV edit area through the ChangeDebev setter, which also
                        // clears the entered username and password.
                        ChangeDebev = false;
                    }
                }
                else
                {
                    // Without an existing record there is nothing to remove, so neither a save nor
                    // a reset of ChangeDebev happens on this path.
                    if (D is not null)
                    {
                        if (!string.IsNullOrEmpty(DebevUsername) || !string.IsNullOrEmpty(DebevSec))
                        {
                            // The fields still hold data, so deletion needs a confirmation.
                            // Answering No keeps the record, yet the save and the reset of
                            // ChangeDebev below still run.
                            if (Msg.Show("Benutzer bearbeiten", "Löschen der Zugangsdaten", "Wollen Sie die Zugangsdaten zur Delegierten Benutzerverwaltung wirklich löschen?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes)
                            {
                                db.Remove(D);
                            }
                        }
                        else
                        {
                            // When both fields are empty, the record is removed without asking,
                            // and this is logged.
                            Log.Info("DeBeV-Zugangsdaten automatisch gelöscht, weil Benutzername und Kennwort leer waren.");
                            db.DeBeVUsers.Remove(D);
                        }

                        await db.SaveChangesAsync();
                        ChangeDebev = false;
                    }
                }
                // Seiten, in der das betroffene Modul dargestellt wird, zum Refresh zwingen
                BasePage.MustReload(typeof(KursmeldungenPage));
            }
            finally
            {
                // Runs on every exit, including the early return and any exception from the query
                // or the save.
                if (db is not null)
                    await db.DisposeAsync();
            }
        }


        /// <summary>
        /// Prüft das Formular, schreibt das Kennwort in die Datenbank und aktiviert es selbst.
        /// </summary>
        /// <returns></returns>
        async Task StartChangePassword()
        {
            // zuerst allgemein prüfen
            if (string.IsNullOrEmpty(CurrentPassword) || string.IsNullOrEmpty(NewPassword) || ConfirmPasswordVisibility == Visibility.Visible && string.IsNullOrEmpty(ConfirmPassword))
            {
                // Requires the current and the new password. The confirmation is only required
                // while its field is visible, which stops being the case once a suggested password
                // has been taken.
                Msg.Show("Kennwort ändern", "Fehlende Angaben", "Es wurden nicht alle Angaben für eine Kennwortänderung gemacht. <br/> Geben Sie für die Kennwortänderung die erforderlichen Informationen ein und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Information, MsgResult.None);
                return; // ---------------------------------------------------------------------------------------------> ENDE
            }

            // sicherstellen, dass die die beiden Felder für das Neue Kennwort passen
            if (ConfirmPasswordVisibility == Visibility.Visible && NewPassword != ConfirmPassword)
            {
                // The comparison is skipped for suggested passwords, because SuggestSec fills both
                // fields with the same value.
                Msg.Show("Kennwort ändern", "Fehlerhafte Angaben", "Das neue Kennwort und dessen Bestätigung stimmen nicht überein.<br/>Korrigieren Sie die Eingabe.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                return; // ---------------------------------------------------------------------------------------------> ENDE
            }

            // sicherstellen, dass das neue Kennwort lang genug ist
            if (NewPassword!.Length < App.DbSettings.MinimalPasswordLenght)
            {
                // The minimum comes from the database settings. For example, with a minimum of 10,
                // a new password of 9 characters stops here.
                Msg.Show("Kennwort ändern", "Fehlerhafte Angaben", $"Das neue Kennwort muss eine Länge von mindestens {App.DbSettings.MinimalPasswordLenght} Zeichen haben.", MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
                return; // ---------------------------------------------------------------------------------------------> ENDE
            }

            // sicherstellen, dass das neue Kennwort sich nicht in der Liste der kompromittierten Kennwörter befindet
            if (App.DbSettings.PasswordCheckCompromising)
            {
                // This check runs only when the settings enable it. The result's Description
                // becomes the message text.
                PasswordCheckResult Compr = await PasswordController.CheckAsync(NewPassword!);
                if (!Compr.IsValid)
                {
                    Msg.Show("Kennwort ändern", "Neues Kennwort ist unsicher", Compr.Description, MsgButtons.OK, MsgIcons.Stop, MsgResult.OK);
                    return; // -------------------------------------------------------------------------------------> ENDE
                }
            }

            // OK, anschließend die Datenbank öffnen und prüfen ob das Kennwort korrekt ist
            ChangePassword = true;
            // "await using" disposes the context asynchronously at the end of the block, before
            // the success message is shown.
            await using (QlDataContext db = ConnectionManager.NewDataContext("StartChangePassword"))
            {
                // SingleAsync throws if the logged-in user's row is missing.
                User U = await db.User.SingleAsync(d => d.ID == IdentityManager.User.UserId);
                // Both passwords are copied character by character into SecureString instances,
                // because the Password API takes them in that form.
                SecureString Old = new();
                foreach (char c in CurrentPassword!)
                    Old.AppendChar(c);

                SecureString New = new();
                foreach (char c in NewPassword!)
                    New.AppendChar(c);

                // Verifies the entered current password against the stored hash, using the user's
                // stored mode and salt.
                if (Priletra.Security.Password.CheckPassword(U.PasswordMode, Old, U.UserSecSalt, U.UserSec))
                {
                    // OK, Kennwort ändern
                    var result = Priletra.Security.Password.EncodePassword((Priletra.Security.Password.PasswortModus)U.PasswordMode, New);

                    // Ein Konto mit vorläufigem Kennwort wird nach der Änderung zu einem normalen Login.
                    if (U.PasswordMode == (int)Priletra.Security.Password.PasswortModus.UTF16_Temp)
                    {
                        // The new hash above was computed with the mode read before this switch,
                        // so a temporary account encodes with UTF16_Temp and is then marked UTF16.
                        U.PasswordMode = (int)Priletra.Security.Password.PasswortModus.UTF16;
                    }
                    // Item1 of the encoding result is stored as the hash and Item2 as its salt.
                    U.UserSec = result.Item1;
                    U.UserSecSalt = result.Item2;
                    // DateTime.Now records the change in local time.
                    U.LastPasswordChangeDate = DateTime.Now;
                    await db.SaveChangesAsync();

                    Log.Info("MyAccount: Neues Kennwort wurde festgelegt!");
                }
                else
                {
                    // das eingegebene Kennwort war falsch
                    ChangePassword = false;
                    // A wrong current password clears all three fields, closes the application
                    // menu and logs the user out before the message appears.
                    Log.Warn("MyAccount: Kennwort wurde nicht geändert, weil das aktuelle Kennwort falsch ist. Logout gestartet.");
                    MainWindow.CloseApplicationMenu();
                    IdentityManager.Logout(Managers.Session.LockReason.UserInitiated);
                    Msg.Show("Kennwort ändern", "Fehlerhafte Anmeldung", "Da aktuelle Kennwort ist nicht korrekt.<br/>Sie wurden aus Sicherheitsgründen abgemeldet.", MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    return; // -------------------------------------------------------------------------------------> ENDE
                }

                // Closing the edit area clears the three password fields once the new password is
                // saved.
                ChangePassword = false;
            }

            // Reached only when the current password matched and the save completed.
            Msg.Show("Kennwort ändern", "Kennwortänderung war erfolgreich", "Das neue Kennwort ist ab sofort wirksam.", MsgButtons.OK, MsgIcons.OK, MsgResult.OK);
        }

        #endregion Ereignishandler

        #region Methoden

        public async Task CheckCompromising()
        {
            // Only the new password is needed for this check; the current password and the
            // confirmation are not read.
            if (string.IsNullOrEmpty(NewPassword))
            {
                Msg.Show("Kennwort prüfen", "Fehlende Angaben", "Die Prüfung kann nicht durchgeführt werden, da die Angaben zum Kennwort fehlen. <br/> Vervollständigen Sie beide Kenntwortfelder und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.Information, MsgResult.OK);
                return; // -------------------------------------------------------------------------------------> ENDE
            }

            // Unlike StartChangePassword, this runs regardless of the PasswordCheckCompromising
            // setting.
            PasswordCheckResult Compr = await PasswordController.CheckAsync(NewPassword!);
            if (Compr.IsValid)
            {
                Msg.Show("Kennwort prüfen", "Erfolgreich", "Das Kennwort scheint nicht kompromittiert zu sein.", MsgButtons.OK, MsgIcons.Success, MsgResult.OK);
            }
            else
            {
                Msg.Show("Kennwort prüfen", "Kennwort kompromittiert", Compr.Description, MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
            }
        }

        public async Task SuggestSec()
        {
            // The generated password fills both the new and the confirmation field. Setting
            // IsSuggestedSec hides the confirmation field, so the form does not ask the user to
            // retype it.
            string NewSec = await PasswordController.GenerateAsync();
            NewPassword = NewSec;
            ConfirmPassword = NewSec;
            IsSuggestedSec = true;
        }

        #endregion Methoden

        #region Eigenschaften

        public RelayCommand<string> PasswordActionCommand { get; private set; }
        /// <summary>
        /// Switching off clears the current, new and confirmation passwords, so no entered text
        /// stays in the view model. ChangePasswordVisibility is notified here because it is derived
        /// from this flag.
        /// </summary>
        public bool ChangePassword
        {
            get { return _changePassword; }
            set
            {
                _changePassword = value;
                if (!_changePassword)
                {
                    CurrentPassword = null;
                    NewPassword = null;
                    ConfirmPassword = null;
                }
                Changed(nameof(ChangePassword));
                Changed(nameof(ChangePasswordVisibility));
            }
        }

        /// <summary>
        /// Derived from ChangePassword via ToVisibility, with no field of its own.
        /// </summary>
        public Visibility ChangePasswordVisibility { get => ChangePassword.ToVisibility(); }

        public string CurrentPassword
        {
            get { return _currentPassword; }
            set
            {
                _currentPassword = value;
                Changed(nameof(CurrentPassword));
            }
        }

        public bool IsSuggestedSec
        {
            get
            {
                return _isSuggestedSec;
            }
            set
            {
                _isSuggestedSec = value;
                Changed(nameof(IsSuggestedSec));
                Changed(nameof(ConfirmPasswordVisibility));
            }
        }

        public string NewPassword
        {
            get { return _newPassword; }
            set
            {
                _newPassword = value;
                Changed(nameof(NewPassword));
            }
        }

        /// <summary>
        /// Shown only while the password is not a suggested one. The IsSuggestedSec setter raises
        /// this property's notification.
        /// </summary>
        public Visibility ConfirmPasswordVisibility
        {
            get
            {
                return (!IsSuggestedSec).ToVisibility();
            }
        }

        public string ConfirmPassword
        {
            get { return _confirmPassword; }
            set
            {
                _confirmPassword = value;
                Changed(nameof(ConfirmPassword));
            }
        }

        /// <summary>
        /// Opening and closing the DeBeV edit area, as a toggle.
        /// </summary>
        public bool ChangeDebev
        {
            get { return _changeDebev; }
            set
            {
                // The assigned value is not read: each set inverts the current state, so assigning
                // false while the area is closed opens it.
                _changeDebev = !_changeDebev;
                if (_changeDebev)
                {
                    using QlDataContext Db = ConnectionManager.NewDataContext("ChangeDebev");
                    // Opening queries the database synchronously for the username of the user's
                    // non-deleted record. SingleOrDefault throws when there are several such
                    // records, and a null result covers both no record and a record without a
                    // username.
                    string? userName = Db.DeBeVUsers
                        .Where(d => d.UserID == MainModule.ActUser.UserId && d.TechDaten.Geloescht == false)
                        .Select(d => d.Username).SingleOrDefault();
                    // HasDeBeVUser starts as true only when a username was found. The stored
                    // password is not loaded, so it has to be re-entered before saving.
                    HasDeBeVUser = userName is not null;
                    DebevUsername = userName;
                }
                if (!_changeDebev)
                {
                    // Closing clears both credential fields, so reopening starts again from the
                    // stored username.
                    DebevUsername = null;
                    DebevSec = null;
                }
                Changed(nameof(ChangeDebev));
                Changed(nameof(ChangeDebevVisibility));
            }
        }

        public Visibility ChangeDebevVisibility { get => ChangeDebev.ToVisibility(); }

        public string DebevUsername
        {
            get { return _debevUsername; }
            set
            {
                _debevUsername = value;
                Changed(nameof(DebevUsername));
            }
        }

        public string DebevSec
        {
            get { return _debevSec; }
            set
            {
                _debevSec = value;
                Changed(nameof(DebevSec));
            }
        }

        /// <summary>
        /// Read by StartChangeDeBeV to decide between storing and removing the credentials.
        /// </summary>
        public bool HasDeBeVUser
        {
            get { return _hasDeBeVUser; }
            set
            {
                _hasDeBeVUser = value;
                Changed(nameof(HasDeBeVUser));
            }
        }

        #endregion Eigenschaften

        protected override bool ChangeTrackingEnabled => false;

    }
}
