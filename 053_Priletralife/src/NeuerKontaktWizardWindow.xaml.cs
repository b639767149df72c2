/*
 * Drives a multi-page wizard that builds one new contact in memory and saves it through this
 * window's own data context when the wizard finishes. The constructor creates the contact with the
 * current client ID and a main address, binds it to the wizard and hands it to the view model.
 * Address-book categories load after the window is shown. Page-change handling checks the first
 * page, adds or removes a company record depending on the chosen category's kind, and pages
 * occupational fields in from the database in the background. Routed commands add and remove
 * contact persons, and a global event can force change detection on the context.
 */
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Raldero.Components.Wizard;
using Priletra.life.data;
using Priletra.life.Identity;
using Priletra.life.Types;
using Priletra.life.Windows.Wizards;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
using System.Windows.Threading;
using EntityClasses = Priletra.life.data.EntityClasses;

namespace Priletra.life
{
    /// <summary>
    /// Verwaltung der Einstellungen des Kontakt-Assistent (<see cref="WizardWindow"/>). Hier können die Felder angezeigt, verarbeitet und
    /// geprüft werden. 
    /// </summary>
    public partial class NeuerKontaktWizardWindow : Raldero.Components.Windows.ThemedWindow, INotifyPropertyChanged
    {

        /// <summary>
        /// Routed commands for adding and removing contact persons; their CanExecute handlers
        /// always allow execution.
        /// </summary>
        public static RoutedCommand AddAnCommand = new RoutedCommand();
        public static RoutedCommand DelAnCommand = new RoutedCommand();

        #region [Felder und Properties]


        /// <summary>
        /// Taken from the window resources in the constructor and initialized with NewKontakt, so
        /// it works on the same contact the wizard edits.
        /// </summary>
        public NeuerKontaktWizViewModel ViewModel;
        public EntityClasses.Kontakte NewKontakt;
        private List<KontakteFilterFeldViewModel> FilterFelder;
        /// <summary>
        /// Every query, the insert and the save in this window use this one context, so the new
        /// contact and everything attached to it are saved together by one SaveChanges call.
        /// </summary>
        readonly QlDataContext db = ConnectionManager.NewDataContext("db");
        /// <summary>
        /// Source of the occupational-field list; it is filled in batches on a background task once
        /// a category of kind 1 is chosen.
        /// </summary>
        readonly ObservableCollection<EntityClasses.Berufsfelder> BerufsfelderListe = new ObservableCollection<EntityClasses.Berufsfelder>();
        readonly ObservableCollection<SimpleKat> KategorieListe = new ObservableCollection<SimpleKat>();
        private int _KatID;

        /// <summary>
        /// Zero means no address book has been chosen; the first page cannot be left while it is
        /// zero.
        /// </summary>
        public int KatID
        {
            get
            {
                return _KatID;
            }
            set
            {
                _KatID = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(KatID)));
            }
        }

        /// <summary>
        /// Reads and writes the company record of NewKontakt; setting it to null is how the wizard
        /// drops the company part again.
        /// </summary>
        public EntityClasses.Betriebe Betrieb
        {
            get
            {
                return NewKontakt?.Betrieb;
            }
            set
            {
                NewKontakt.Betrieb = value;
                PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(nameof(Betrieb)));
            }
        }

        public class SimpleKat
        {
            public int ID { get; set; }
            public string Bezeichnung { get; set; }
            public int KatArt { get; set; }
        }

        #endregion

        /// <summary>
        /// Öffnet den Window "Kontakt neu Anlegen"
        /// </summary>
        /// <param name="KatID"></param>
        public NeuerKontaktWizardWindow(int? KatID = null)
        {
            // When KatID is null the field keeps its default of 0, which means "no address book
            // given" and makes LoadKategorien offer all address books.
            InitializeComponent();

            // Fenster neu ausrichten
            Owner = MainModule.GetMainWindow();

            // Wizards zuweisen
            Closing += WizardWindow_Closing;
            // Closed undoes the global event subscription made below, so both handlers must stay
            // attached together.
            Closed += WizardWindow_Closed;
            wizard.Finish += wizard_Finish;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;

            Loaded += NeuerKontaktWizardWindow_Loaded;

            // Benötigte Ereignisse zuweisen
            MainModule.GlobalEvent += GlobalEventExecuted;

            // Runs after the subscriptions but before the contact exists, which the KatID setter
            // does not need because it only raises PropertyChanged.
            if (KatID != null)
                this.KatID = (int)KatID;

            // Collections laden
            ((CollectionViewSource)FindResource("BerufsfelderVS")).Source = BerufsfelderListe;


            // Neues Blatt anlegen
            NewKontakt = new EntityClasses.Kontakte
            {
                MandantenId = IdentityManager.ClientId
            };

            // Each new contact starts with one address that is flagged as both main address and
            // correspondence address.
            NewKontakt.Adressen.Add(new EntityClasses.FirmenAdressen { IstKorrespondenzanschrift = true, Anzeigename = "Hauptanschrift", IstHauptanschrift = true });

            wizard.DataContext = NewKontakt;


            // Speicher übergabe für Filterkategorien
            ViewModel = (NeuerKontaktWizViewModel)FindResource("ViewModel");
            ViewModel.Initialize(NewKontakt);

            // Log
            Log.Info("Kontakt-Assistent wird aufgerufen");
        }

        private void WizardWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Blocks closing with the title bar only while no DialogResult is set and the wizard's
            // cancel button is disabled; once a result exists, the window always closes.
            e.Cancel = !DialogResult.HasValue && !wizard.CancelButtonEnabled;
        }

        private void WizardWindow_Closed(object sender, EventArgs e)
        {
            // Without this, the event would keep calling DetectChanges on this window's context
            // after the window has closed.
            MainModule.GlobalEvent -= GlobalEventExecuted;
            Log.Info($"Kontakt-Assistent geschlossen!");
        }


        private void AddAnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void AddAnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {

            // The child wizard gets the same contact object and adds the new person to it
            // directly; nothing is returned.
            var window = new NeuerKontakteAnsprechpartnerWizardWindow(NewKontakt, false);
            window.ShowDialog();
            // Ansprechpartner is a plain list: the finish page's list shows the new person only when
            // re-read.
            AnsprechpartnerItemsControl.Items.Refresh();


        }
        private void DelAnCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        private void DelAnCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The command parameter must be the contact person shown in the list row.
            var Ap = (EntityClasses.KontakteAnsprechpartner)e.Parameter;
            var result = Msg.Show("Ansprechpartner entfernen", $"Wollen Sie den Ansprechpartner '{Ap.Name}' wirklich entfernen?", $"Der Ansprechpartner '{Ap.Name}' wird entgültig entfernt. Wollen Sie fortfahren?", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No);

            if (result == MsgResult.Yes)
            {
                // First() throws InvalidOperationException if the person has no address
                // registration, so each person in the list is expected to have at least one.
                Ap.PersonenFirmenadressenReg.Remove(Ap.PersonenFirmenadressenReg.First());
                NewKontakt.Ansprechpartner.Remove(Ap);
                AnsprechpartnerItemsControl.Items.Refresh();
            }
        }

        private void GlobalEventExecuted(MainModule.PossibleGlobalEvents Eventtype, ref bool ContinueNavigate, dynamic Parameter)
        {
            switch (Eventtype)
            {
                case MainModule.PossibleGlobalEvents.DbContextMustDetectChanges:
                    // The lock keeps change detection from running at the same time as another
                    // section that locks the same context.
                    lock (db)
                    {
                        db.DetectChanges();
                    }
                    break;
            }
        }

        /// <summary>
        /// Runs when the wizard is finished; setting e.Cancel keeps the wizard open after a failed
        /// save so the user can retry or cancel.
        /// </summary>
        private void wizard_Finish(object sender, CancelEventArgs e)
        {
            // Log
            Log.Info($"Kontakt-Assistent wird Fertiggestellt: {NewKontakt.Anzeigename}");

            // Only reference numbers with a non-empty value are copied into new entities; empty
            // rows in the view model are dropped.
            foreach (var item in ViewModel.Kontakt.Referenznummern)
            {
                if (!string.IsNullOrEmpty(item.Value))
                {
                    var a = new EntityClasses.Referenznummern();
                    item.WriteValues(a);
                    NewKontakt.Referenznummern.Add(a);
                }

            }

            // Speichern
            NewKontakt.FilterkategorienReg.Add(new EntityClasses.KontaktefilterReg() { KategorieID = KatID });
            // Adding the contact to the context also tracks the addresses, reference numbers,
            // contact persons and category link attached to it, so one save stores all of them.
            db.FirmenBase.Add(NewKontakt);
            if (SaveData())
            {
                // Log
                Log.Info($"Kontakt-Assistent Fertiggestellt: Erfolgreich ID={NewKontakt.ID}");
            }
            else
            {
                // Log
                Log.Info($"-Assistent Abgebrochen: Probleme beim Speichern");
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Loops until the save succeeds or the user decides: Ignore returns true and leaves the
        /// data as it is, Cancel returns false, and any other answer, which is Retry, saves again.
        /// </summary>
        private bool SaveData()
        {
            // Speichern
            while (true)
            {
                try
                {
                    db.SaveChanges();
                    return true;
                }
                catch (Exception ex)
                {
                    var result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreCancelRetry, MsgIcons.Error, MsgResult.Cancel, LastException: ex);

                    switch (result)
                    {
                        case MsgResult.Ignore:
                            return true; // Daten bleiben unverändert, User trifft Entscheidung

                        case MsgResult.Cancel:
                            return false;
                    }

                    // Sonst erneut speichern
                }
            }
        }

        /// <summary>
        /// Checks forward moves only. Leaving the first page needs a display name plus either a
        /// company name or a surname: because &amp;&amp; binds tighter than ||, a contact with
        /// surname "Maier" but an empty display name is rejected, and so is one with a display name
        /// but neither name. An address book is then required, and its kind decides whether the
        /// company page follows.
        /// </summary>
        private void wizard_SelectedPageChanging(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Vorwärts
            if ((e.SelectionFlags & WizardPageSelectionFlags.Forward) == WizardPageSelectionFlags.Forward)
            {
                // Wenn von Wizardseite 1 weiter
                if (e.OldSelectedPage == KontaktPath)
                {

                    // Wenn Firmenname und Nachname nicht gefüllt sind
                    if (string.IsNullOrWhiteSpace(NewKontakt.Firmenname.Name1) && string.IsNullOrWhiteSpace(NewKontakt.Name.Nachname) || string.IsNullOrWhiteSpace(NewKontakt.Anzeigename))
                    {
                        // Unvollständige Eingabe
                        Msg.Show("Fehlende Angaben", "Unvollständiger Name", "Geben Sie den Firmennamen oder Nachnamen und den Anzeigename an, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Warning);

                        // Wechsel abbrechen
                        e.Cancel = true;

                        return;
                    }

                    // Wenn Adressbuch nicht gefüllt ist
                    if (KatID == 0)
                    {
                        // Angabe unvollständig
                        Msg.Show("Fehlende Angaben", "Adressbuch fehlt", "Geben Sie ein Adressbuch an, bevor Sie fortfahren.", MsgButtons.OK, MsgIcons.Warning);

                        // Wechsel abbrechen
                        e.Cancel = true;

                        return;
                    }


                    // Hat die Kategorie als KatArt "Kat-Zuordnung" (mit Kontakt-Verknüpfung)
                    if (KategorieListe.Where(x => x.ID == KatID).First().KatArt == 1)
                    {
                        // Es muss noch die Seite Kontaktart gefüllt werden
                        KontaktPathPageKom.NextPage = KontaktPathPageBetrieb.Name;

                        // Für den Fall, dass der Kontakt vorher kein Betrieb war
                        if (Betrieb == null)
                        {
                            // Betrieb erstellen
                            Betrieb = new EntityClasses.Betriebe
                            {
                                IstAusbildungsbetrieb = false,
                                IstPraktikumsbetrieb = false,
                                KontaktNurZustaendigerMitarbeiter = false,
                                RankingWert = 0,
                            };
                        }

                        // A category of kind 1 needs the company page, so the next page is
                        // redirected there and a company record with default values is created if
                        // none exists. The occupational fields are loaded only once, while the
                        // list is still empty.
                        if (BerufsfelderListe.Count == 0)
                            Task.Run(() =>
                            {
                                // Reads 20 rows per query ordered by ID and stops at the first
                                // batch with fewer than 20 rows: 45 rows give batches of 20, 20
                                // and 5; 40 rows need a fourth query that returns 0.
                                int count = 0;
                                int offset = 0;

                                do
                                {
                                    var d = (from Berufsfeld in db.Berufsfelder
                                             where Berufsfeld.TechDaten.Geloescht == false & Berufsfeld.MandantID == IdentityManager.ClientId
                                             orderby Berufsfeld.ID
                                             select Berufsfeld).Skip(offset).Take(20).ToArray();


                                    foreach (var item in d)
                                    {
                                        // The collection is bound to the UI, so each item is added
                                        // on the dispatcher thread at idle priority instead of on
                                        // this background task.
                                        this.Dispatcher.BeginInvoke(() =>
                                        {
                                            BerufsfelderListe.Add(item);
                                        }, DispatcherPriority.ApplicationIdle);
                                    }

                                    count = d.Count();

                                    offset += count;
                                }
                                while (count == 20);
                            });
                    }
                    else
                    {
                        // Betrieb entfernen
                        if (Betrieb != null)
                        {
                            Betrieb = null;

                            // Overwrite : Kontakt-Art überspringen
                            KontaktPathPageKom.NextPage = KontaktPathPageZuord.Name;
                        }
                    }
                }

                // Wenn 'Zuordnung' keine Filter hat, dann zur Abschlussseite
                if (e.NewSelectedPage == KontaktPathPageZuord)
                {
                    // Without filter fields the assignment page would be empty, so the wizard goes
                    // straight to the finish page.
                    if (FilterFelder == null || FilterFelder.Count == 0)
                    {
                        e.NewSelectedPage = finishPage;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the occupational-field selection dialog; if a value comes back, the list is read
        /// again in full, not in batches, so fields created in the dialog appear, and the chosen ID
        /// is then set on the combo box.
        /// </summary>
        private void Berufsfelder_EditSource(object sender, EventArgs e)
        {
            var a = Dialog.ShowSelectDialog<int?>(typeof(BerufsfelderPage), "Berufsfeld auswählen", new DialogSettings
            {
                LoadActionMenu = true
            });

            if (a != null)
            {
                BerufsfelderListe.Clear();
                foreach (var item in db.Berufsfelder.Where(b => IdentityManager.ClientId == b.MandantID && !b.TechDaten.Geloescht).ToArray())
                {
                    BerufsfelderListe.Add(item);
                }

                ((ComboBoxEdit)sender).EditValue = a;
            }
        }

        private void SetFilterFelderSource()
        {
            ((CollectionViewSource)FindResource("FilterFelderVS")).Source = FilterFelder;
        }

        /// <summary>
        /// Each rating rectangle stores its rank value in Tag and has the company record as
        /// DataContext; the handler writes that value, for example a Tag of 3 becomes 3.0, into
        /// RankingWert.
        /// </summary>
        public void RankingChanged(object sender, MouseEventArgs e)
        {
            var rec = (Rectangle)sender;

            var a = (EntityClasses.Betriebe)rec.DataContext;
            a.RankingWert = Convert.ToDouble(rec.Tag);
        }

        #region [INotifyPropertyChanged]
        public event PropertyChangedEventHandler? PropertyChanged;
        #endregion

        private void NeuerKontaktWizardWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on a worker thread, but the query is only built there; it runs on the UI thread
            // when it is enumerated inside Dispatcher.Invoke in LoadKategorien.
            Task.Run(() => { LoadKategorien(); });
        }

        /// <summary>
        /// With KatID 0 the filter returns all address books of this client that are not deleted;
        /// with a given KatID it returns at most that one, so the selection list has one entry.
        /// </summary>
        private void LoadKategorien()
        {
            // Only address books of kind (KategorieArt) 0 are loaded: the one given (KatID), or all of
            // them to choose from when the wizard starts without one (main menu).
            var Kat = from kten in db.FilterCategoriesBase
                      where kten.KategorieArt == 0
                      where kten.MandantID == IdentityManager.ClientId
                      where kten.TechDaten.Geloescht == false
                      where KatID == 0 || kten.ID == KatID
                      select new SimpleKat() { ID = kten.ID, Bezeichnung = kten.Bezeichnung, KatArt = kten.KategorieArt };

            // The query runs here, on the UI thread, because it is enumerated inside the delegate.
            // The view source gets a list copy, so later changes to KategorieListe do not update
            // the view.
            Dispatcher.Invoke(() =>
            {
                foreach (var item in Kat)
                {
                    this.KategorieListe.Add(item);
                }

                ((CollectionViewSource)FindResource("KategorieVS")).Source = KategorieListe.ToList();
            });
        }
    }

}
