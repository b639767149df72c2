/*
 * Shows and edits which company addresses a person is assigned to, kept as entries in the person's
 * PersonenFirmenadressenReg collection. When the DataContext changes, PersonChanged picks the
 * company whose addresses apply, based on the person's type. LoadStandorte then reads that
 * company's undeleted addresses from the hosting page's context and caches them until the company
 * or the context changes. FreieStandorte receives the addresses not yet assigned to the person,
 * and StandorteList exposes the undeleted registrations. Four routed commands add a registration,
 * edit it, mark it as the correspondence address and remove it; their bindings move to the
 * enclosing BasePage once layout finds it.
 */
using Priletra.life.data.EntityClasses;
using Raldero.Components.Dialogs;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Priletra.life.data;
using Microsoft.EntityFrameworkCore;


namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for StandortControl.xaml
    /// </summary>
    public partial class StandortControl : UserControl, INotifyPropertyChanged, IDisposable
    {
        /// <summary>
        /// Set on the first layout pass that finds a BasePage ancestor; its db is the context used
        /// for every query here.
        /// </summary>
        private BasePage? page;
        /// <summary>
        /// Holds the registration currently open for editing; EditCommand switches it between that
        /// object and an empty string.
        /// </summary>
        private ObjectDataProvider? inBearbeitung;
        private CollectionViewSource? FreieStandorte;

        /// <summary>
        /// Context the cached Standorte were read from; when page.db is another instance,
        /// LoadStandorte reloads.
        /// </summary>
        private QlDataContext? olddb;
        /// <summary>
        /// Cached undeleted addresses of FirmaID, sorted by Anzeigename; null means they must be
        /// reloaded.
        /// </summary>
        private IEnumerable<FirmenAdressen>? Standorte;
        /// <summary>
        /// Company whose addresses are offered; null when DataContext is not a PersonenBase.
        /// </summary>
        private int? FirmaID;
        private PersonenBase? Person;

        /// <summary>
        /// Recomputed on every read, so bindings see changes only when PropertyChanged is raised,
        /// which LoadStandorte and the soft delete do.
        /// </summary>
        public IEnumerable? StandorteList =>
            Person?.PersonenFirmenadressenReg
            .Where(x => x.TechDaten.Geloescht == false).ToArray();

        #region Init
        public StandortControl()
        {
            InitializeComponent();
            // LayoutUpdated fires repeatedly; ControlLoaded does its work only while page is still
            // null and the control is not disposed.
            LayoutUpdated += ControlLoaded;
            DataContextChanged += PersonChanged;

            // Both resources come from the control's XAML; FindResource throws if either is
            // missing.
            inBearbeitung = (ObjectDataProvider)FindResource("InBearbeitung");
            FreieStandorte = (CollectionViewSource)FindResource("FreieStandorte");
        }

        private void ControlLoaded(object? sender, EventArgs e)
        {
            if (page == null && !disposedValue)
            {
                DependencyObject? parent = Parent;
                // Starts at the logical parent and climbs the visual tree until a BasePage is
                // found or the root is passed.
                while (parent != null && !(parent is BasePage))
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }

                if (parent is BasePage pge)
                {
                    page = pge;
                    // The list is copied first because bindings are removed during the loop;
                    // afterwards the page, not this control, holds the handlers.
                    foreach (CommandBinding cbi in CommandBindings.OfType<CommandBinding>().ToList())
                    {
                        CommandBindings.Remove(cbi);
                        ((BasePage)parent).CommandBindings.Add(cbi);
                    }

                    if (Person != null &&
                        Person.PersonenFirmenadressenReg.Any() == false &&
                        page.db!=null)
                    {
                        var info =
                        page.db.PersonenFirmenadressenReg
                        .Include("Firmenadresse")
                        .Where(r => r.TechDaten.Geloescht == false && r.PersonID == Person.ID)
                        .ToArray();
                    }

                    // A DataContext set before the page was known could not load addresses,
                    // because LoadStandorte needs page.db, so the load happens here.
                    if (FirmaID != null)
                        LoadStandorte();
                }
            }
        }

        private void LoadStandorte()
        {
            // Reloads when nothing is cached or when the page's context is no longer the instance
            // used last time.
            if (Standorte == null || page?.db != olddb)
            {
                if (FirmaID.HasValue)
                {
                    if (page?.db != null)
                    {
                        olddb = page.db;
                        // Serializes this query with other code that locks the same context
                        // object.
                        lock (olddb)
                        {
                            Standorte =
                            olddb.FirmenAdressen
                                .Where(s => s.FirmaId == FirmaID &&
                                                s.TechDaten.Geloescht == false)
                                .OrderBy(s => s.Anzeigename)
                                .ToArray();
                        }
                    }
                }
            }

            if (FreieStandorte != null)
            {
                if (Person != null && Standorte != null)
                {
                    // Free addresses are those with no undeleted registration of this person; with
                    // addresses A, B, C, a live registration for B and a deleted one for C, the
                    // list is A and C.
                    FreieStandorte.Source =
                    Standorte
                        .Where(s => Person.PersonenFirmenadressenReg.Where(sreg => sreg.FirmenadresseID == s.ID && sreg.TechDaten.Geloescht == false).Any() == false)
                        .ToList();
                }
                else
                {
                    FreieStandorte.Source = null;
                }

                // Raised through the dispatcher, so bindings reread StandorteList after the
                // current call has finished.
                Dispatcher.BeginInvoke(delegate ()
                {
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StandorteList)));
                });
            }
        }

        private void PersonChanged()
        {
            // Previous person, used to tell whether the DataContext really changed.
            var person = this.Person;
            if (DataContext == null ||
                !(DataContext is PersonenBase))
            {
                FirmaID = null;
                Standorte = null;
                this.Person = null;
            }
            else if (person == null || DataContext != person)
            {
                person = (PersonenBase)DataContext;
                this.Person = person;
                // A contact person uses KontakteId, an employee MandantID, any other person the
                // logged-in client's ID; Standorte is cleared only when that ID changes, so two
                // people of the same company share the cache.
                if (person is KontakteAnsprechpartner ansprechpartner)
                {
                    if (FirmaID == null ||
                        FirmaID != ansprechpartner.KontakteId)
                    {
                        FirmaID = ansprechpartner.KontakteId;
                        Standorte = null;
                    }
                }
                else if (person is Mitarbeiter mitarbeiter)
                {
                    if (FirmaID == null ||
                        FirmaID != mitarbeiter.MandantID)
                    {
                        FirmaID = mitarbeiter.MandantID;
                        Standorte = null;
                    }
                }
                else
                {
                    if (FirmaID == null ||
                        FirmaID != Identity.IdentityManager.ClientId)
                    {
                        FirmaID = Identity.IdentityManager.ClientId;
                        Standorte = null;
                    }
                }

                var db = page?.db;
                if (person.PersonenFirmenadressenReg.Any() == false && db != null)
                {
                    lock (db)
                    {
                        var info =
                        db.PersonenFirmenadressenReg
                        .Where(r => r.TechDaten.Geloescht == false && r.PersonID == person.ID)
                        .Select(r => new { r, r.Firmenadresse, r.Firmenadresse.Firma })
                        .ToArray();
                    }
                }
            }

            // Runs on every DataContext change, even an unchanged one, so FreieStandorte is always
            // rebuilt.
            LoadStandorte();
        }

        private void PersonChanged(object? sender, DependencyPropertyChangedEventArgs e)
        {
            PersonChanged();
        }
        #endregion

        #region AddCommand
        /// <summary>
        /// The name string packs an identifier, a caption and a description separated by '|'.
        /// </summary>
        public static RoutedCommand AddCommand = new("Standort_ADD|Standortzugehörigkeit hinzufügen|fügt der Person eine neue Standortzugehörigkeit hinzu", typeof(StandortControl));
        private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var firma = (FirmenAdressen)e.Parameter;
            // Only the first undeleted registration becomes the correspondence address on its own;
            // later ones start without the flag.
            var reg = new PersonenFirmenadressenReg()
            {
                IstKorrespondenzanschrift = Person.PersonenFirmenadressenReg.Any(x => x.TechDaten.Geloescht == false) == false,
                FirmenadresseID = firma.ID
            };

            Person.PersonenFirmenadressenReg.Add(reg);

            page?.db.DetectChanges();

            // Rebuilds FreieStandorte, so the address just added drops out of the choices.
            LoadStandorte();
        }

        private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Person != null && e.Parameter is FirmenAdressen;
        }
        #endregion

        #region EditCommand
        public static RoutedCommand EditCommand = new("Standort_EDIT|Standortzugehörigkeit bearbeiten|ermöglicht es die Bemerkung einer Standortzugehörigkeit zu bearbeiten", typeof(StandortControl));
        private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var reg = (PersonenFirmenadressenReg)e.Parameter;
            // Running the command on the registration already being edited ends editing; any other
            // registration takes its place.
            if (inBearbeitung.ObjectInstance == reg)
                inBearbeitung.ObjectInstance = "";
            else
                inBearbeitung.ObjectInstance = reg;
        }

        private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Person != null;
        }
        #endregion

        #region SetKaCommand
        public static RoutedCommand SetKaCommand = new("Standort_SET|Standortzugehörigkeit als Korrespondenzstandort Setzen|ermöglicht es einer Standortzugehörigkeit den Status Korrespondenzstandort zu geben", typeof(StandortControl));
        private void SetKaCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var reg = (PersonenFirmenadressenReg)e.Parameter;
            // Sets the flag on the chosen registration only and clears it on all others,
            // soft-deleted ones included, so at most one stays flagged.
            foreach (var item in Person.PersonenFirmenadressenReg)
                if (item == reg)
                {
                    item.IstKorrespondenzanschrift = true;
                }
                else
                {
                    item.IstKorrespondenzanschrift = false;
                }
        }

        private void SetKaCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled for the registration that already is the correspondence address.
            e.CanExecute = Person != null && e.Parameter != null && ((PersonenFirmenadressenReg)e.Parameter).IstKorrespondenzanschrift == false;
        }
        #endregion

        #region DelCommand
        public event PropertyChangedEventHandler? PropertyChanged;

        public static RoutedCommand DelCommand = new("Standort_DEL|Standortzugehörigkeit entfernen|entfernt eine Standortzugehörigkeit der Person", typeof(StandortControl));
        private void DelCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            var reg = (PersonenFirmenadressenReg)e.Parameter;
            if (Msg.Show("Standortzugehörigkeit entfernen", "Standortzugehörigkeit entfernen", "Wollen Sie die Standortzugehörigkeit '" + reg.Firmenadresse.Anzeigename + "' wirklich entfernen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // Removing the correspondence address passes the flag to the first other undeleted
                // registration, if there is one.
                if (reg.IstKorrespondenzanschrift == true)
                {
                    reg.IstKorrespondenzanschrift = false;
                    var reg2 = Person.PersonenFirmenadressenReg
                                     .Where(x => x.TechDaten.Geloescht == false && x != reg)
                                     .FirstOrDefault();
                    if (reg2 != null)
                        reg2.IstKorrespondenzanschrift = true;
                }

                // A registration with ID 0, as AddCommand creates it, is unlinked from both sides
                // and detached; one with an ID is soft-deleted by stamping TechDaten with time and
                // user.
                if (reg.ID == 0)
                {
                    if (reg.Firmenadresse != null)
                        reg.Firmenadresse.PersonenFirmenadressenReg.Remove(reg);
                    reg.Person.PersonenFirmenadressenReg.Remove(reg);
                    page?.db.Detach(reg);
                }
                else
                {
                    var techData = reg.TechDaten;
                    techData.Geloescht = true;
                    techData.GeloeschtDatum = DateTime.Now;
                    techData.GeloeschtUser = MainModule.ActUser.Acronym;
                    // Needed because a soft delete changes no collection, only what the
                    // StandorteList filter returns.
                    PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(StandorteList)));
                }

                LoadStandorte();
            }
        }

        private void DelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = Person != null;
        }
        #endregion


        #region Dispose
        private bool disposedValue;

        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                // Set first, so later layout events reaching ControlLoaded do nothing.
                disposedValue = true;

                if (disposing)
                {
                    page = null;
                    if (inBearbeitung!.ObjectInstance != null)
                        inBearbeitung.ObjectInstance = null;
                    inBearbeitung = null;
                    if (FreieStandorte!.Source != null)
                        FreieStandorte.Source = null;
                    FreieStandorte = null;
                    if (olddb != null)
                        olddb.Dispose();
                    olddb = null;
                    Standorte = null;

                    Person = null;
                }
            }

        }

        public void Dispose()
        {
            Dispose(disposing: true);
        }
        #endregion
    }
}
