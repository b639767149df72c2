/*
 * Runs a wizard that creates a new contact person (Ansprechpartner) for a contact, working on a
 * data context of its own. Both public constructors go through the private one, which wires the
 * window and wizard events, and then call Init. Init builds the new person with a default address
 * and nationality, and either links the contact's single address directly or hands the address
 * choice to StandortControl. While the user moves between pages, the page-change handler checks
 * the last name and skips pages with nothing to ask. On finish, entered reference numbers are
 * copied onto the person and it is added to the contact; closing without a positive result
 * detaches the new entities again.
 */
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Components.Wizard;
using Raldero.Components.Windows;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Windows.Wizards;
using System;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für NeuerKontakteAnsprechpartnerWizardWindow.xaml
    /// </summary>
    public partial class NeuerKontakteAnsprechpartnerWizardWindow : ThemedWindow
    {
        public NeuerKontaktApWizViewModel ViewModel;

        /// <summary>
        /// Data context for this window alone: StandortControl receives it in Init, RejectChanges
        /// detaches from it, SaveData commits it, and global DetectChanges events are applied to
        /// it.
        /// </summary>
        private readonly QlDataContext db = ConnectionManager.NewDataContext();

        public KontakteAnsprechpartner NewAnsprechpartner;
        private readonly Kontakte Kontakt;
        /// <summary>
        /// True when no address has to be chosen, which makes the page-change handler skip the
        /// address selection page 2.1.
        /// </summary>
        private readonly bool HasOnlyOneAddress = false;

        /// <summary>
        /// Shared setup for both public constructors: loads the view model declared as resource
        /// "ViewModel" and hooks the close and wizard events before Init runs.
        /// </summary>
        private NeuerKontakteAnsprechpartnerWizardWindow()
        {
            InitializeComponent();

            ViewModel = (NeuerKontaktApWizViewModel)FindResource("ViewModel");

            Closing += WizardWindow_Closing;
            Closed  += WizardWindow_Closed;
            wizard.Finish += wizard_Finish;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
        }

        public NeuerKontakteAnsprechpartnerWizardWindow(Kontakte Kontakt, bool KontaktExists) : this()
        {
            this.Kontakt = Kontakt;

            // With exactly one address the choice is made here; with zero or several addresses,
            // Init leaves the selection to StandortControl.
            HasOnlyOneAddress = Kontakt.Adressen.Count == 1;

            if (HasOnlyOneAddress)
            {
                // For a contact that does not exist yet, the address object itself is passed, so
                // the registration links the object rather than only its ID; for an existing
                // contact, only the ID is used.
                Init(Kontakt.ID, Kontakt.Adressen.First().ID, KontaktExists ? null : Kontakt.Adressen.First());
            }
            else
            {
                Init(Kontakt.ID);
            }
        }

        public NeuerKontakteAnsprechpartnerWizardWindow(int KontaktID, int? SingleAdressID) : this()
        {
            // A given address ID is treated as the only address, so the selection page is skipped.
            HasOnlyOneAddress = SingleAdressID.HasValue;
            Init(KontaktID, SingleAdressID);
        }

        /// <summary>
        /// Must run after the private constructor because it uses the wizard, StandortControl and
        /// ViewModel. The registration case is chosen in this order: address object, then address
        /// ID, then interactive selection.
        /// </summary>
        private void Init(int KontaktID, int? SingleAdressID = null, FirmenAdressen SingleAdresse = null)
        {
            Owner = MainModule.GetMainWindow();
            // Unsubscribed again in WizardWindow_Closed.
            MainModule.GlobalEvent += GlobalEventExecuted;

            NewAnsprechpartner = new KontakteAnsprechpartner { KontakteId = KontaktID };
            NewAnsprechpartner.Adressen.Add(new PersonenAdressen { IstHauptanschrift = true, IstKorrespondenzanschrift = true, Anzeigename = "Wohnort" });
            // The nationality defaults to the country with Code2 "DE"; if the listing holds no
            // such entry, FirstOrDefault yields 0 as LandID.
            NewAnsprechpartner.Staatsangehörigkeiten.Add(new Staatsangehörigkeiten
            {
                LandID = Enumerations.Listings.Länder.Where(x => x.Code2 == "DE").Select(x => x.ID).FirstOrDefault()
            });

            if (SingleAdresse != null)
            {
                // Kontakt wird direkt mit einer Adresse angegeben.
                PersonenFirmenadressenReg Adr = new PersonenFirmenadressenReg { IstKorrespondenzanschrift = true, Firmenadresse = SingleAdresse };
                NewAnsprechpartner.PersonenFirmenadressenReg.Add(Adr);
            }
            else if (SingleAdressID != null)
            {
                // Kontakt wird direkt mit einer Adresse angegeben.
                PersonenFirmenadressenReg Adr = new PersonenFirmenadressenReg { IstKorrespondenzanschrift = true, FirmenadresseID = SingleAdressID.Value};
                NewAnsprechpartner.PersonenFirmenadressenReg.Add(Adr);
            }
            else
            {
                // No fixed address: the location control gets the company ID, the new person and
                // the shared context, so the user registers addresses on the person there.
                StandortControl.FirmaID = KontaktID;
                StandortControl.Person = NewAnsprechpartner;
                StandortControl.db = db;
            }

            wizard.DataContext = NewAnsprechpartner;
            ViewModel.Initialize(NewAnsprechpartner);

            Log.Info("KontakteAnsprechpartner-Assistent wird aufgerufen");
        }


        private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // While DialogResult is unset, the window can only close if the wizard's cancel button
            // is enabled. Any close that goes through without DialogResult true discards the new
            // person via RejectChanges.
            e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;

            if (!e.Cancel && !DialogResult.GetValueOrDefault()) { RejectChanges(); }
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            MainModule.GlobalEvent -= GlobalEventExecuted;
            Log.Info("KontakteAnsprechpartner-Assistent geschlossen!");
        }

        /// <summary>
        /// Behandelt Globale Events die geworfen werden
        /// </summary>
        /// <param name="Eventtype"></param>
        /// <param name="ContinueNavigate"></param>
        private void GlobalEventExecuted(MainModule.PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, object Parameter)
        {
            switch (Eventtype)
            {
                case MainModule.PossibleGlobalEvents.DbContextMustDetectChanges:
                    // Locks the context so change detection does not run alongside other code that
                    // locks on db.
                    lock (db) { db.DetectChanges(); }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Retries SaveChanges until it succeeds or the user stops. Cancel returns false, Retry and
        /// any unlisted result go round the loop again, and Ignore leaves the loop and returns true
        /// without a successful save.
        /// </summary>
        public bool SaveData()
        {
            bool saved = false;

            while (!saved)
            {
                try
                {
                    db.SaveChanges();
                    saved = true;
                }
                catch (Exception Ex)
                {
                    MsgResult result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancel, MsgIcons.Critical, MsgResult.Cancel, Ex);

                    switch (result)
                    {
                        case MsgResult.Ignore:
                            // Speichern abbrechen
                            saved = true; // Schleife abbrechen, egal warum nicht gespeichert wurde.
                            break;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                            // Speichere einfach noch einmal...
                            break;
                        default:
                            break;
                    }
                }

            }

            return saved;
        }

        private void RejectChanges()
        {
            // Each registration is detached and loses its Firmenadresse reference before the
            // person itself is detached, so none of the new entities stay tracked by the context.
            foreach (PersonenFirmenadressenReg PFA in this.NewAnsprechpartner.PersonenFirmenadressenReg)
            {
                db.Detach(PFA);
                PFA.Firmenadresse = null;
            }

            db.Detach(this.NewAnsprechpartner);
            DialogResult = false;
        }

        private void wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                Log.Info("KontakteAnsprechpartner-Assistent wird Fertiggestellt: " + NewAnsprechpartner.Name);

                // Only reference number rows with a non-empty value become new Referenznummern
                // entities on the person.
                foreach (var RefNr in ViewModel.Person.Referenznummern)
                {
                    if (!String.IsNullOrEmpty(RefNr.Value))
                    {
                        // Neue Referenznummer - Angelegt
                        var NewReferenznummer = new Referenznummern();
                        RefNr.WriteValues(NewReferenznummer);
                        NewAnsprechpartner.Referenznummern.Add(NewReferenznummer);
                    }
                }

                // Kontakt is only set by the constructor that takes a Kontakte object; with the ID
                // constructor, the person is not added to any collection here.
                Kontakt?.Ansprechpartner?.Add(NewAnsprechpartner);

                Log.Info("KontakteAnsprechpartner-Assistent Fertiggestellt: Erfolgreich ID=" + NewAnsprechpartner.ID);
            }
            catch (Exception ex)
            {
                Log.Error(ex, "KontakteAnsprechpartner-Assistent: Fehler beim Speichern");
                // A failure keeps the wizard open instead of finishing.
                e.Cancel = true;
            }
        }

        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // The last-name check applies only when the user clicked to leave the manual entry
            // page, not to page changes made in code.
            if (((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked) && e.OldSelectedPage == manuellPath)
            {
                if (NewAnsprechpartner.Name == null || string.IsNullOrWhiteSpace(NewAnsprechpartner.Name.Nachname))
                {
                    Msg.Show("Fehlende Angaben", "Der Nachname fehlt", "Geben Sie den Nachnamen ein, bevor Sie fortfahren.", MsgButtons.NoButton, MsgIcons.Warning, MsgResult.NONE, null);
                    e.Cancel = true;
                }
            }

            // Start Ansprechpartner Wizard
            if (e.NewSelectedPage == WelcomePage)
            { e.NewSelectedPage = manuellPath; }

            // Ansprechpartner Seite 2.0 - Filter
            if (e.NewSelectedPage == manuellPath20)
            {
                // The redirects run in sequence, so they chain: with no filter field marked for
                // contact persons, a jump to 2.0 becomes 2.1, and with a single address the next
                // check turns that into 2.2.
                if (!Enumerations.Listings.Filterfelder.Any(x => x.IstAnsprechpartnerfilter))
                { e.NewSelectedPage = manuellPath21; }
            }

            // Ansprechpartner Seite 2.1 - Adresse auswählen
            if (e.NewSelectedPage == manuellPath21 && HasOnlyOneAddress)
            { e.NewSelectedPage = manuellPathPage22; }
        }
    }
}
