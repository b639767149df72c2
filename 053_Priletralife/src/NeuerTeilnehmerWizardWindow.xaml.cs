/*
 * Drives a multi-page wizard that creates one new person record (participant, case, employee or
 * member, chosen by the type passed in) inside a database context owned by the window. The
 * constructor builds the entity with type-specific defaults, adds it to the context and binds it
 * to the wizard pages and the view model. Page-change handlers copy view-model values into the
 * entity, check names and login data, and send each person type to its own pages. Finishing
 * attaches reference numbers, saves with a retry, ignore or cancel prompt, and flags the affected
 * list pages for reload. A global event handler is registered in the constructor and removed on
 * close, so other code can ask this context to detect changes while the window is open.
 */
using DevExpress.Xpf.Editors;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Content.Stammdaten.ViewModels;
using Priletra.life.Content.ViewModels.Items;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using static Priletra.life.Enumerations.Listings;
using Priletra.life.Identity;
using Priletra.life.Managers;
using Priletra.Security;
using Priletra.life.Resources;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Microsoft.EntityFrameworkCore;

namespace Priletra.life;

public partial class NeuerTeilnehmerWizardWindow : ThemedWindow
{
    /// <summary>
    /// One context shared by every handler. The entity is added in the constructor and only written
    /// by SaveData during finish, so edits from all pages build up as tracked changes until then.
    /// </summary>
    private readonly QlDataContext db = ConnectionManager.NewDataContext();

    /// <summary>
    /// Taken from the window resources in the constructor rather than created here. Its Person is
    /// set to the same instance as NewTn.
    /// </summary>
    internal readonly NewPersonWizardViewModel ViewModel;

    /// <summary>
    /// Set once in the constructor to an entity of the chosen type. Every later handler treats it
    /// as non-null.
    /// </summary>
    public PersonenBase? NewTn;
    /// <summary>
    /// Compared with exact type equality throughout, so a derived type passed in would reach the
    /// constructor's else branch and throw.
    /// </summary>
    public Type PersonType;

    /// <summary>
    /// Reference number entities attached by the last finish attempt. If saving fails and the user
    /// finishes again, they are detached and removed first, so the same numbers are not added
    /// twice.
    /// </summary>
    private readonly List<Referenznummern> addedReferenznummern = new();

    /// <summary>
    /// templateTnItem is only used for Teilnehmer. It is changed in place (Zusatzinfos and
    /// MandantenID) before it is cloned, so the caller's object carries those changes too.
    /// </summary>
    public NeuerTeilnehmerWizardWindow(System.Type PersonType, Teilnehmer? templateTnItem = null)
    {
        InitializeComponent();

        Owner = MainModule.GetMainWindow();

        ((CollectionViewSource)FindResource("Standorte")).Source = ((FirmenBase)MainModule.ActMandant).Adressen.Where(x => !x.TechDaten.Geloescht).ToArray();

        // Subscribed here and removed again when the window closes.
        MainModule.GlobalEvent += new MainModule.GlobalEventEventHandler(GlobalEventExecuted);
        // Closing may veto the close, and Closed removes the global event subscription made above.
        this.Closing += new System.ComponentModel.CancelEventHandler(WizardWindow_Closing);
        this.Closed += new EventHandler(WizardWindow_Closed);

        // Finish saves the record. SelectedPageChanging validates input and redirects navigation.
        // The Merkmale page handler may skip that page.
        this.wizard.Finish += wizard_Finish;
        this.wizard.SelectedPageChanging += new Wizard.SelectedPageChangingEventHandler(wizard_SelectedPageChanging);
        this.DeBeVCheck.EditValueChanged += DeBeVCheck_ValueChanged;
        this.BenutzerCheckEditor.EditValueChanged += BenutzerCheckEditor_ValueChanged;
        this.manuellPathPageMerkmale.Selecting += manuellPathPageMerkmale_Selecting;

        this.PersonType = PersonType;
        // Each branch creates the entity and sets per-type defaults, title and booking checkbox.
        // The booking box starts ticked only for participants.
        if (PersonType == typeof(Teilnehmer))
        {
            if (templateTnItem != null)
            {
                // ??= keeps existing additional info on the template and only fills it in when it
                // is missing.
                templateTnItem.Zusatzinfos ??= new TeilnehmerInfos();
                templateTnItem.MandantenID = IdentityManager.ClientId;
                // The clone, not the template, is what is added to the context below.
                NewTn = templateTnItem.DeepClone();
            }
            else
                NewTn = new Teilnehmer() { MandantenID = IdentityManager.ClientId, 
                    Zusatzinfos = new TeilnehmerInfos()};
            BuchenCheckBox.EditValue = true;
        }
        else if (PersonType == typeof(Fälle))
        {
            // Cases keep the default title and checkbox state. Note the property is MandantID here
            // but MandantenID on Teilnehmer.
            NewTn = new Fälle() { MandantID = IdentityManager.ClientId };
            Title = "Assistent: Fall anlegen";
            wizard.WindowTitleBaseText = "Neuer Fall";
        }
        else if (PersonType == typeof(Mitarbeiter))
        {
            NewTn = new Mitarbeiter() { MandantID = IdentityManager.ClientId };
            // Employees start with one registration holding one stage with status 0 and a start
            // date of today. Its site is the first non-deleted address of the current client, or
            // null if there is none. wizard_Finish reads this first registration and first stage,
            // so both must exist.
            Teilnahmeverlauf verlauf = TeilnahmeManager.CreateNewTeilnahmeverlauf();
            verlauf.Status = 0;
            verlauf.StatusSeit = DateTime.Now;
            verlauf.Qualifizierungsstufen.Add(
                new TeilnahmeverlaufsStufen() { Status = 0, RealerZeitraum = new ZeitraumType() { Von = DateTime.Now.Date }, GrundKeineStufe = "Beschäftigung", StandortID = MainModule.ActMandant!.Adressen.Where(x => !x.TechDaten.Geloescht).Select(x => (int?)x.ID).FirstOrDefault() });
            ((Mitarbeiter)NewTn).Registrierungen.Add(verlauf);
            Title = "Assistent: Mitarbeiter anlegen";
            wizard.WindowTitleBaseText = "Neuer Mitarbeiter";
            BuchenCheckBox.EditValue = false;
        }
        else if (PersonType == typeof(Mitglieder))
        {
            // Members start with one active membership of type 0 beginning today. Page 2 for
            // members later binds to this first membership.
            NewTn = new Mitglieder() { MandantID = IdentityManager.ClientId };
            ((Mitglieder)NewTn).Mitgliedschaften.Add(new Mitgliedschaften() { IstAktiv = true, MandantKontaktID = IdentityManager.ClientId, Mitgliedschaftsart = 0, Zeitraum = new ZeitraumType() { Von = DateTime.Now.Date } });
            Title = "Assistent: Mitglied anlegen";
            wizard.WindowTitleBaseText = "Neues Mitglied";
            BuchenCheckBox.EditValue = false;
        }
        else
            throw new Exception("PersonType must derived from Teilnehmer, Mitarbeiter or Mitglieder");

        // Added before any page binds to it, so every edit, and the DeBeV and reference number
        // additions, are tracked by this context.
        db.PersonenBase.Add(NewTn);
        // Infos is always replaced, even on a cloned template.
        NewTn!.Infos = new PersonenInfos();

        // Ensures at least one address and one bank account exist. Pages bind to the first
        // element, and the next data-context assignment calls First() on the bank accounts.
        if (NewTn.Adressen.Any() == false)
            NewTn.Adressen.Add(new PersonenAdressen() { Anzeigename = "Wohnort", IstHauptanschrift = true, IstKorrespondenzanschrift = true });

        if (NewTn.Bankverbindungen.Any() == false)
            NewTn.Bankverbindungen.Add(new Bankverbindungen { Bezeichnung = "Girokonto", NutzungsartID = 1, Konto = new BankkontoType() { Kontoklasse = (int)Bankkonto_Klasse.IBAN } });

        // The bank details page edits only the first bank account.
        manuellPathPage41.DataContext = NewTn.Bankverbindungen.First();
        ViewModel = (NewPersonWizardViewModel)FindResource("ViewModel");
        wizard.DataContext = NewTn;
        ViewModel.Person = NewTn;
        // The first nationality defaults to the country whose Code2 is "DE". If no such country
        // exists, FirstOrDefault gives 0. PersonVm must already hold at least one nationality
        // entry, or First() throws.
        ViewModel.PersonVm.Staatsangehörigkeiten.First().LandID = Länder.Where(x => x.Code2 == "DE").Select(x => x.ID).FirstOrDefault();

        // Cases jump straight to the case page, bound to the entity, instead of starting on the
        // usual first page.
        if (PersonType == typeof(Fälle))
        {
            manuellPathPage2Fall.DataContext = NewTn;
            wizard.NavigationController.GoToPage(manuellPathPage2Fall, WizardPageSelectionFlags.Next);
        }

        Log.Info("Personen-Assistent wird aufgerufen");
    }

    /// <summary>
    /// The close is blocked only while no DialogResult has been set and the cancel button is
    /// disabled. Setting a DialogResult or enabling cancel lets the window close.
    /// </summary>
    private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
    {
        e.Cancel = DialogResult.HasValue == false && wizard.CancelButtonEnabled == false;
    }

    private void WizardWindow_Closed(object sender, EventArgs e)
    {
        // Removing a newly built delegate works because delegates compare equal when target and
        // method match.
        MainModule.GlobalEvent -= new MainModule.GlobalEventEventHandler(GlobalEventExecuted);
        Log.Info("Personen-Assistent geschlossen!");
    }

    /// <summary>
    /// Only DbContextMustDetectChanges is handled. ContinueNavigate and Parameter are left
    /// untouched.
    /// </summary>
    private void GlobalEventExecuted(MainModule.PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, object Parameter)
    {
        switch (Eventtype)
        {
            case MainModule.PossibleGlobalEvents.DbContextMustDetectChanges:
                this.db.DetectChanges();
                break;
        }
    }

    /// <summary>
    /// Setting e.Cancel on a failed save or an exception keeps the wizard open, so the user can
    /// correct input and finish again.
    /// </summary>
    private void wizard_Finish(object? sender, System.ComponentModel.CancelEventArgs e)
    {
        try
        {
            Log.Info("Personen-Assistent wird fertig gestellt: " + NewTn!.Name.ToString());
            // Undoes the previous attempt. Detaching stops the context from inserting the old
            // entities, and removing them clears them from the person's collection.
            foreach (Referenznummern r in addedReferenznummern)
            {
                db.Entry(r).State = EntityState.Detached;
                NewTn.Referenznummern.Remove(r);
            }
            addedReferenznummern.Clear();
            // Guards against an emptied address list. The first address is then forced to be the
            // main and correspondence address named "Wohnort".
            if (NewTn.Adressen.Any() == false)
                NewTn.Adressen.Add(new PersonenAdressen());

            // Im Wizard gab es keine ausdrückliche Angabe zu Adressentypen, daher legen wir die Wohnanschrift als normale Anschrift fest 
            NewTn.Adressen[0].IstHauptanschrift = true;
            NewTn.Adressen[0].IstKorrespondenzanschrift = true;
            NewTn.Adressen[0].Anzeigename = "Wohnort";

            if (PersonType == typeof(Teilnehmer))
            {
                ((Teilnehmer)NewTn).Zusatzinfos ??= new TeilnehmerInfos();
                ((Teilnehmer)NewTn).Zusatzinfos.TechDaten ??= new TechDatenType();
                // Only entries with a non-empty value become Referenznummern. Each one is also
                // recorded so a repeated finish can undo it.
                foreach (ReferenznummerViewModel vm in ViewModel.TnReferenznummern.Where(x => string.IsNullOrEmpty(x.Value) == false))
                {
                    Referenznummern r = new();
                    vm.WriteValues(r);
                    NewTn.Referenznummern.Add(r);
                    addedReferenznummern.Add(r);
                }
            }
            else if (PersonType == typeof(Mitarbeiter))
            {
                // Relies on the registration and stage created in the constructor. The stage's
                // planned start is copied from its real start, and the registration's period is
                // then taken from the stage's planned period.
                Teilnahmeverlauf reg = ((Mitarbeiter)NewTn!).Registrierungen.FirstOrDefault()!;

                TeilnahmeverlaufsStufen tvs = reg!.Qualifizierungsstufen.FirstOrDefault()!;
                tvs.GeplanterZeitraum.Von = tvs.RealerZeitraum.Von;
                reg.Zeitraum = tvs.GeplanterZeitraum;

                foreach (ReferenznummerViewModel vm in ViewModel.MaReferenznummern.Where(x => string.IsNullOrEmpty(x.Value) == false))
                {
                    Referenznummern r = new();
                    vm.WriteValues(r);
                    NewTn.Referenznummern.Add(r);
                    addedReferenznummern.Add(r);
                }

                // Employees and members are never booked, whatever the checkbox showed.
                BuchenCheckBox.IsChecked = false;
            }
            else if (PersonType == typeof(Fälle))
            {
                foreach (ReferenznummerViewModel vm in ViewModel.FallReferenznummern.Where(x => string.IsNullOrEmpty(x.Value) == false))
                {
                    Referenznummern r = new();
                    vm.WriteValues(r);
                    NewTn.Referenznummern.Add(r);
                    addedReferenznummern.Add(r);
                }
            }
            else if (PersonType == typeof(Mitglieder))
            {
                BuchenCheckBox.IsChecked = false;
            }

            // SaveData returns false only when the user picks Cancel in the error dialog. The
            // reload flags below are set only after a successful or ignored save.
            if (this.SaveData() == true)
            {
                if (PersonType == typeof(Teilnehmer))
                {
                    // TeilnehmerPage is flagged for every type. The shared filter is refreshed
                    // only when it currently shows the matching kind of person.
                    BasePage.MustReload(typeof(TeilnehmerPage));
                    if (TeilnehmerFilter.IsTeilnehmer())
                        TeilnehmerFilter.Refresh();
                }
                else if (PersonType == typeof(Mitarbeiter))
                {
                    BasePage.MustReload(typeof(MitarbeiterPage));
                    BasePage.MustReload(typeof(TeilnehmerPage));
                    if (TeilnehmerFilter.IsMitarbeiter())
                        TeilnehmerFilter.Refresh();
                }
                else if (PersonType == typeof(Fälle))
                {
                    BasePage.MustReload(typeof(FällePage));
                    BasePage.MustReload(typeof(TeilnehmerPage));
                    if (TeilnehmerFilter.IsFälle())
                        TeilnehmerFilter.Refresh();
                }
                else if (PersonType == typeof(Mitglieder))
                {
                    BasePage.MustReload(typeof(MitgliederPage));
                    BasePage.MustReload(typeof(MitgliedschaftenPage));
                    BasePage.MustReload(typeof(TeilnehmerPage));
                    if (TeilnehmerFilter.IsMitglieder())
                        TeilnehmerFilter.Refresh();
                }
                Log.Info("Personen-Assistent fertig gestellt: Erfolgreich ID=" + NewTn.ID.ToString());
            }
            else
            {
                // The attached reference numbers stay tracked here and are cleaned up at the start
                // of the next finish attempt.
                e.Cancel = true;
                Log.Info("Personen-Assistent abgebrochen: Probleme beim Speichern");
            }
        }
        catch (Exception ex)
        {
            Log.Error(ex, "Fehler beim Speichern der neuen Person");
            e.Cancel = true;
        }
    }

    /// <summary>
    /// Casts NewTn to Mitarbeiter and reads its User, so it assumes an employee with a User exists.
    /// </summary>
    private void DeBeVCheck_ValueChanged(object? sender, EditValueChangedEventArgs e)
    {
        if (NewTn == null)
            return;

        User user = ((Mitarbeiter)NewTn).User;

        if (DeBeVCheck.IsChecked == true)
        {
            // Ticking again while a record already exists does not create a second one.
            if (user.DeBeVUser == null)
            {
                user.DeBeVUser = new DeBeVUsers();
                db.DeBeVUsers.Add(user.DeBeVUser);
            }
        }
        else
        {
            // Unticking removes the record from the context and clears user.DeBeVUser.
            if (user.DeBeVUser != null)
            {
                db.DeBeVUsers.Remove(user.DeBeVUser);
                user.DeBeVUser = null;
            }
        }
    }

    /// <summary>
    /// Loops until SaveChanges succeeds or the user decides. Retry saves again, Ignore ends the
    /// loop and reports success even though the save threw, and Cancel returns false. Any other
    /// dialog result has no case, so it loops like Retry.
    /// </summary>
    private bool SaveData()
    {
        bool b_Saved = false;

        while (b_Saved == false)
        {
            try
            {
                db.SaveChanges();
                b_Saved = true;
            }
            catch (Exception ex)
            {
                switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry,
                    MsgButtons.CancelRetryIgnore, MsgIcons.Warning, MsgResult.Cancel, ex))
                {
                    case MsgResult.Ignore:
                        b_Saved = true;
                        break;

                    case MsgResult.Cancel:
                        return false;

                    case MsgResult.Retry:
                        break;
                }
            }
        }
        return b_Saved;
    }

    /// <summary>
    /// The checks below run in sequence. The last-name check does not return after cancelling, so
    /// the later blocks still run in the same call.
    /// </summary>
    private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardPageSelectionFlags.Next) == WizardPageSelectionFlags.Next && e.OldSelectedPage == manuellPath)
        {
            // Moving forward off the first data page writes the view-model fields into the entity
            // and resets all three reference number lists to empty each time.
            this.ViewModel.PersonVm.WriteValues(this.NewTn!);

            this.ViewModel.TnReferenznummern = [];
            this.ViewModel.MaReferenznummern = [];
            this.ViewModel.FallReferenznummern = [];

            // A last name is required for everyone except cases. A case's name is built from its
            // description when it reaches page 3.
            if (NewTn.Name == null || string.IsNullOrWhiteSpace(NewTn.Name.Nachname))
            {
                if ((NewTn is Fälle) == false)
                {
                    var x = Msg.Show("Personassistent", "Vorgehensweise nicht möglich", "Der Nachname wurde nicht eingetragen.<br/><br/>Diese Angabe ist obligatorisch.<br/><br/>Tragen Sie mindestens den Nachnamen ein, um fortzufahren.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                }
            }
        }

        // Runs whenever the login page is left, in either direction. Checks run in this order:
        // initials unique, initials present, username unique, username present, then the password.
        if (e.OldSelectedPage == this.manuellPathPageMA5)
        {
            var MA = this.NewTn!;
            if (MA.User != null)
            {
                // Uniqueness is checked case-insensitively against other users by excluding this
                // user's own ID. For example, "ab" clashes with an existing "AB".
                if (!string.IsNullOrEmpty(MA.User.Kürzel) && db.User.Where(x => x.ID != MA.User.ID && x.Kürzel.ToLower() == MA.User.Kürzel.ToLower()).Any())
                {
                    var x = Msg.Show("Personassistent", "Kürzel bereits vorhanden", "Das Kürzel \"" + MA.User.Kürzel + "\" wird bereits von einem anderen Mitarbeiter verwendet. Jedes Kürzel kann nur einmal verwendet werden. Bitte wählen Sie ein anderes Kürzel.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                    return;
                }
                if (string.IsNullOrEmpty(MA.User.Kürzel))
                {
                    var x = Msg.Show("Personassistent", "Kürzel fehlt", "Sie müssen ein Kürzel eingeben um diesen Vorgang abzuschließen.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                    return;
                }
                if (!string.IsNullOrEmpty(MA.User.Username) && db.User.Where(x => x.ID != MA.User.ID && x.Username.ToLower() == MA.User.Username.ToLower()).Any())
                {
                    var x = Msg.Show("Personassistent", "Benutzer bereits vorhanden", "Der Benutzername \"" + MA.User.Username + "\" wird bereits verwendet. Jeder Benutzername kann nur einmal angelegt werden. Bitte wählen Sie einen anderen Benutzernamen.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                    return;
                }
                if (string.IsNullOrEmpty(MA.User.Username))
                {
                    var x = Msg.Show("Personassistent", "Benutzername fehlt", "Sie müssen ein Benutzernamen eingeben um diesen Vorgang abzuschließen.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                    return;
                }
                // When a password is entered, it must match the repeat field and meet the
                // configured minimum length. It is then salted and encoded, and the mode becomes 3
                // if a change is required at next login, otherwise 2.
                if (this.Pass.EditValue?.ToString()!.Length > 0)
                {
                    if (this.Pass.EditValue?.ToString() != this.PassAgain.EditValue?.ToString())
                    {
                        var x = Msg.Show("Personassistent", "Kennwörter stimmen nicht überein", "Die Kennwörter stimmen nicht überein, bitte wiederholen Sie die Eingabe.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.Cancel = true;
                        return;
                    }
                    if (this.Pass.EditValue?.ToString()!.Length < App.DbSettings.MinimalPasswordLenght)
                    {
                        var x = Msg.Show("Personassistent", "Kennwort ist zu kurz", "Das Kennwort muss eine Länge von mindestens " + App.DbSettings.MinimalPasswordLenght.ToString() + " Zeichen haben.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                        e.Cancel = true;
                        return;
                    }

                    string salt = Password.GenerateSalt();
                    string pass = Password.EncodePassword(Password.PasswortModus.UTF16, this.Pass.EditValue?.ToString()!, salt);

                    MA.User.PasswordMode = Convert.ToBoolean(this.PassChange.EditValue) ? 3 : 2;
                    MA.User.UserSec = pass;
                    MA.User.UserSecSalt = salt;
                    MA.User.LastPasswordChangeDate = DateTime.Now;
                }
                else if (Convert.ToBoolean(this.PassChange.EditValue))
                {
                    MA.User.PasswordMode = 3;
                }

                // An empty or whitespace-only password is rejected. Because both password boxes
                // are cleared below after passing, leaving this page again means entering the
                // password again.
                if (string.IsNullOrEmpty(this.Pass.EditValue?.ToString()) | string.IsNullOrWhiteSpace(this.Pass.EditValue?.ToString()))
                {
                    var x = Msg.Show("Personassistent", "Kennwort fehlt", "Sie müssen ein Kennwort eingeben um diesen Vorgang abzuschließen.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                    e.Cancel = true;
                    return;
                }

                // Creation date and lock reason 0 are set only after every check has passed.
                MA.User.CreateDate = DateTime.Now;
                MA.User.LockReason = 0;
                this.Pass.EditValue = null;
                this.PassAgain.EditValue = null;
            }

        }

        // Employees and members are sent to the login page instead of page 5.
        if (e.NewSelectedPage == this.manuellPathPage5)
        {
            if ((PersonType == typeof(Mitarbeiter)) || (PersonType == typeof(Mitglieder)))
                e.NewSelectedPage = this.manuellPathPageMA5;
        }

        // Page 2 differs by type. Employees get their own page bound to the entity, members get a
        // page bound to their first membership, and participants and cases use the default page
        // bound to the entity.
        if (e.NewSelectedPage == this.manuellPathPage2Tn)
        {
            if (PersonType == typeof(Mitarbeiter))
            {
                e.NewSelectedPage = this.manuellPathPage2MA;
                manuellPathPage2MA.DataContext = NewTn;
            }
            else if (PersonType == typeof(Mitglieder))
            {
                e.NewSelectedPage = this.manuellPathPage2Mgl;
                manuellPathPage2Mgl.DataContext = ((Mitglieder)NewTn!).Mitgliedschaften.First();
            }
            else
                manuellPathPage2Tn.DataContext = NewTn;
        }

        // Cases need a description before reaching page 3. If any name part is missing, the name
        // is rebuilt with Titel "Fall" and Nachname from TrimString(100). When the description is
        // longer than 100 characters, Vorname holds the part from index 100 on; for 130 characters
        // that is the last 30.
        if (e.NewSelectedPage == this.manuellPathPage3 && PersonType == typeof(Fälle))
        {
            if (string.IsNullOrWhiteSpace(((Fälle)NewTn).Fallbezeichnung))
            {
                var x = Msg.Show("Fehlende Angaben", "Die Bezeichnung fehlt oder ist unvollständig", "Geben Sie bitte eine Bezeichnung für den Fall ein, bevor Sie fortfahren.",
                    MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                e.Cancel = true;
                return;
            }
            if (NewTn.Name == null || string.IsNullOrWhiteSpace(NewTn.Name.Vorname) || string.IsNullOrWhiteSpace(NewTn.Name.Nachname))
            {
                NewTn.Name = new NameType()
                {
                    Titel = "Fall",
                    Vorname = ((Fälle)NewTn).Fallbezeichnung.Length > 100 ? ((Fälle)NewTn).Fallbezeichnung.Substring(100) : "",
                    Nachname = ((Fälle)NewTn).Fallbezeichnung.TrimString(100)
                };
            }
        }
    }

    /// <summary>
    /// Ticking the user box creates a User on the view model if none exists, with the last name as
    /// username and a new external GUID, and gives it access to the current client. Unticking sets
    /// the view model's User to null.
    /// </summary>
    private void BenutzerCheckEditor_ValueChanged(object? sender, EditValueChangedEventArgs e)
    {
        var neuerTn = this.NewTn;
        if ((bool)e.NewValue)
        {
            if (this.ViewModel.User == null)
            {
                User newUser = new User()
                {
                    PrivacyPermissionLevel = 0,
                    Username = neuerTn!.Name.Nachname,
                    ExternalUserID = Guid.NewGuid()
                };

                if (string.IsNullOrWhiteSpace(newUser.Kürzel))
                {
                    // Initials are the first letter of the first name plus the first letter of the
                    // last name, uppercased: "anna schulz" gives "AS". If that is taken
                    // (case-insensitive), two letters of the last name are used, giving "ASC".
                    // Without a first name the results are "S" and then "SC". The last name must
                    // not be empty, or First() throws.
                    newUser.Kürzel = (string.IsNullOrEmpty(neuerTn.Name.Vorname) ? string.Empty : neuerTn.Name.Vorname.ToUpper().First().ToString()) + neuerTn.Name.Nachname!.ToUpper().First();
                    if (db.User.Where(x => x.Kürzel.ToLower() == newUser.Kürzel.ToLower()).Any())
                    {
                        var nachnameZeichen = neuerTn.Name.Nachname.ToUpper().Take(2);
                        newUser.Kürzel = (string.IsNullOrEmpty(neuerTn.Name.Vorname) ? string.Empty : neuerTn.Name.Vorname.ToUpper().First().ToString()) + nachnameZeichen.ElementAtOrDefault(0) + nachnameZeichen.ElementAtOrDefault(1);
                    }
                }
                this.ViewModel.User = newUser;
                this.ViewModel.User.MandantAccess.Add(new MandantAccess
                {
                    MandantID = IdentityManager.ClientId
                });
            }
        }
        else
        {
            if (this.ViewModel.User != null)
            {
                this.ViewModel.User = null;
            }
        }
    }

    /// <summary>
    /// Going forward onto the Merkmale page is redirected to page 2 when no filter field is defined
    /// for the entity's kind of person.
    /// </summary>
    private void manuellPathPageMerkmale_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
    {
        if ((e.SelectionFlags & WizardPageSelectionFlags.Next) == WizardPageSelectionFlags.Next)
        {
            if (NewTn! is Teilnehmer)
            {
                if (Priletra.life.Enumerations.Listings.Filterfelder.Where(x => x.IstTeilnehmerfilter == true)!.Any() == false)
                {
                    // Falls keine Merkmale als Filter definiert sind überspringe diesen Schritt, wenn vorher anders gewählt wurde!
                    e.NewSelectedPage = this.manuellPathPage2Tn;
                }
            }
            else if (NewTn! is Fälle)
            {
                if (Priletra.life.Enumerations.Listings.Filterfelder.Where(x => x.IstFallfilter == true).Any() == false)
                {
                    // Falls keine Merkmale als Filter definiert sind überspringe diesen Schritt, wenn vorher anders gewählt wurde!
                    e.NewSelectedPage = this.manuellPathPage2Tn;
                }
            }
            else if (NewTn! is Mitarbeiter)
            {
                if (Priletra.life.Enumerations.Listings.Filterfelder.Where(x => x.IstMitarbeiterfilter == true).Any() == false)
                {
                    // Falls keine Merkmale als Filter definiert sind überspringe diesen Schritt, wenn vorher anders gewählt wurde!
                    e.NewSelectedPage = this.manuellPathPage2Tn;
                }
            }
            else if (NewTn! is Mitglieder)
            {
                if (Priletra.life.Enumerations.Listings.Filterfelder.Where(x => x.IstMitgliederfilter == true).Any() == false)
                {
                    // Falls keine Merkmale als Filter definiert sind überspringe diesen Schritt, wenn vorher anders gewählt wurde!
                    e.NewSelectedPage = this.manuellPathPage2Tn;
                }
            }
            else if (NewTn! is KontakteAnsprechpartner)
            {
                if (Priletra.life.Enumerations.Listings.Filterfelder.Where(x => x.IstAnsprechpartnerfilter == true).Any() == false)
                {
                    // Falls keine Merkmale als Filter definiert sind überspringe diesen Schritt, wenn vorher anders gewählt wurde!
                    e.NewSelectedPage = this.manuellPathPage2Tn;
                }
            }
        }
    }

    /// <summary>
    /// Pushes the owning editor's current value to its binding source at once. Clicks outside any
    /// editor do nothing.
    /// </summary>
    private void CheckInfo_Click(object sender, RoutedEventArgs e)
    {
        var owner = BaseEdit.GetOwnerEdit((DependencyObject)sender);
        if (owner == null)
            return;
        var eb = owner.GetBindingExpression(BaseEdit.EditValueProperty);
        eb?.UpdateSource();
    }
}
