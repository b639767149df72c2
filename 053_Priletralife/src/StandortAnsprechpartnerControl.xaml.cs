using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;

namespace Priletra.life {
    /// <summary>
    /// Zeigt die Liste der Standorte des zugeordneten Kunden an und
    /// ermöglicht das Entfernen bzw. setzen des Hauptstandorts für einen
    /// Ansprechpartner
    /// </summary>
    public partial class StandortAnsprechpartnerControl : UserControl {

        /// <summary>
        /// Routed Command zum Hinzufügen einer neuen Standortzugehörigkeit
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Standort_ADD|Standortzugehörigkeit hinzufügen|fügt der Person eine neue Standortzugehörigkeit hinzu", typeof(StandortAnsprechpartnerControl));
        /// <summary>
        /// Routed Command zum anzeigen eines Edit Dialoges zur Bearbeitung einer Standortzugehörigkeit
        /// </summary>
        public static RoutedCommand EditCommand = new RoutedCommand("Standort_EDIT|Standortzugehörigkeit bearbeiten|ermöglicht es die Bemerkung einer Standortzugehörigkeit zu bearbeiten", typeof(StandortAnsprechpartnerControl));
        /// <summary>
        /// Routed Command zum markieren einer Standortzgehörigkeit als Korrespondenzadresse
        /// </summary>
        public static RoutedCommand SetKaCommand = new RoutedCommand("Standort_SET|Standortzugehörigkeit als Korrespondenzstandort Setzen|ermöglicht es einer Standortzugehörigkeit den Status Korrespondenzstandort zu geben", typeof(StandortAnsprechpartnerControl));
        /// <summary>
        /// Routed Command zum Entfernen einer Standortzgehörigkeit
        /// </summary>
        public static RoutedCommand DelCommand = new RoutedCommand("Standort_DEL|Standortzugehörigkeit entfernen|entfernt eine Standortzugehörigkeit der Person", typeof(StandortAnsprechpartnerControl));

        /// <summary>
        /// DerDatenadapter
        /// </summary>
        public QlDataContext db = null;
        /// <summary>
        /// Die DatenApterViewQuelle für des aktuellen Firmen Standortes
        /// </summary>
        private readonly ObjectDataProvider inBearbeitung = null;
        /// <summary>
        /// Die DatenApterViewQuelle für der Firmen Standorte die noch keiner Person zugeordnet wurden
        /// </summary>
        private readonly CollectionViewSource FreieStandorte = null;
        /// <summary>
        /// Die DatenApterViewQuelle für der Firmen Standorte die noch zugeordneten Standorte
        /// der Person zugeordnet wurden
        /// </summary>
        private readonly CollectionViewSource RegistrierungenVS = null;

        /// <summary>
        /// Der Container zur Anzeige der zugeordneten Standorte
        /// </summary>
        private readonly ObservableCollection<AdresseViewModel> RegistrierungenListe = new ObservableCollection<AdresseViewModel>();
        /// <summary>
        /// samtliche Firmenadressen der aktuell geladenen Firma
        /// </summary>
        private IEnumerable<FirmenAdressen> Standorte = null;
        /// <summary>
        /// Die FirmenId der Firma des in Person angezeigten Kunden
        /// wird verwendet um die Standortliste zu laden
        /// </summary>
        public int? FirmaID;
        /// <summary>
        /// Der aktuell angezeigte Person
        /// </summary>
        public PersonenBase Person = null;

        /// <summary>
        /// Der Konstruktor setzt sich den Loaded Handler für das Control
        /// führt InitializeComponent aus und holt sich die Datenquellen aus den Ressourcen
        /// </summary>
        public StandortAnsprechpartnerControl() {
            InitializeComponent();
            this.Loaded += ControlLoaded;
            // InBearbeitung wird benutzt um Commands zu ermöglichen die keine expliziten
            // Parameter haben aber auf Informationen des aktuell gewählten Items operieren müssen
            this.inBearbeitung = (ObjectDataProvider)this.FindResource("InBearbeitung");
            this.FreieStandorte = (CollectionViewSource)this.FindResource("FreieStandorte");
            this.RegistrierungenVS = (CollectionViewSource)this.FindResource("RegistrierungenVS");
            // The displayed list is the in-memory collection, so adds and removes show up without
            // requerying.
            this.RegistrierungenVS.Source = this.RegistrierungenListe;
        }

        /// <summary>
        /// Prüft ob FirmaId gesetzt ist und lädt die Standortliste wenn ja
        /// Lädt die PersonenFirmenadressenReg falls noch nicht geschehen  
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ControlLoaded(object sender, EventArgs e) {
            // Sites are loaded only when a company is known; without one, the free list stays
            // unset.
            if (this.FirmaID != null) {
                LoadStandorte();
            }
            // When the person's collection is empty, the undeleted memberships are queried with
            // their site so the context can fill that collection; the query result itself is
            // discarded.
            if (this.Person != null && (!this.Person.PersonenFirmenadressenReg.Any()) && (this.db!=null)) {
                this.db.PersonenFirmenadressenReg.Include("Firmenadresse").Where(r=>r.TechDaten.Geloescht==false && r.PersonID==this.Person.ID).ToArray();
            }            
            // Existing undeleted memberships are shown once the list is still empty.
            if (this.Person != null && !this.RegistrierungenListe.Any()) {
                foreach (var vorhanden in this.Person.PersonenFirmenadressenReg.Where(x => !x.TechDaten.Geloescht)) {
                    this.RegistrierungenListe.Add(new AdresseViewModel() { FirmenAdresse = vorhanden.Firmenadresse, Reg = vorhanden });
                }
            }
        }
        /// <summary>
        /// Holt die noch nicht zugeordneten und alle Firmenadressen aus dem Datenadapter und filtert diese 
        /// in den Datenquellen FreieStandorte und Standorte.
        /// führt Initialisierungen aus falls noch nicht geschehen
        /// </summary>
        private void LoadStandorte() {            
            // The site list is queried only once per control instance; later calls reuse it and
            // only re-filter. A changed FirmaID is therefore not picked up.
            if (Standorte == null && this.FirmaID!=null && this.db != null) {
                Standorte = this.db.FirmenAdressen.Where(s => s.FirmaId == this.FirmaID && s.TechDaten.Geloescht == false).
                                                   OrderBy(s => s.Anzeigename).ToArray();
            }
            // Filter zum ermitteln der noch nicht der Person zugeordneten Standorte der Firma
            if (this.Person != null  && Standorte!=null) { 
                    // A site counts as free only when no undeleted membership of this person
                    // points to it. For example, with sites 1, 2 and 3, a live membership on 2 and
                    // a deleted one on 3, the list is 1 and 3.
                    FreieStandorte.Source = this.Standorte.Where(s => !this.Person.PersonenFirmenadressenReg.Where(sreg => sreg.FirmenadresseID == s.ID && (!sreg.TechDaten.Geloescht)).Any()).ToList();                                                     
            } else {
                // Without a person or loaded sites, the free list is cleared rather than showing
                // stale data.
                FreieStandorte.Source = null;
            }
        }

        /// <summary>
        /// Fügt der Person einen neuen Standort hinzu
        /// es wird für den Firmenstandort ein PersonenFirmenadressenReg erzeugt
        /// dieses wird als Member zu der Perso hinzugefügt
        /// sowie der Itemsource der ansicht RegistrierungenVS (Liste der Standotre) hinzugefügt
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            FirmenAdressen fa = (FirmenAdressen)e.Parameter;
            PersonenFirmenadressenReg reg = new PersonenFirmenadressenReg() {
                IstKorrespondenzanschrift = !this.Person.PersonenFirmenadressenReg.Any(x => x.TechDaten?.Geloescht != true),
                FirmenadresseID = fa.ID
            };
            this.Person.PersonenFirmenadressenReg.Add(reg);
            this.RegistrierungenListe.Add(new AdresseViewModel() { FirmenAdresse = fa, Reg = reg });
            // The site just added now has an undeleted membership and drops out of the free-site
            // list.
            LoadStandorte();
        }

        private void AddCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // The non-short-circuit & is harmless here because both operands are plain bool checks
            // without side effects.
            e.CanExecute = (Person != null & e.Parameter is FirmenAdressen);
        }

        /// <summary>
        /// Setzt den Edit Parameter auf die parameter des anzuzeigenden Contextmenüs
        /// ein zweiter Ausführen sertzt den Parameter auf null und setzt damit den
        /// Dialog auf inaktiv
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            PersonenFirmenadressenReg reg = (PersonenFirmenadressenReg)e.Parameter;
            // die gleiche Adresse => Dialog schliessen
            if (this.inBearbeitung.ObjectInstance == reg) {
                this.inBearbeitung.ObjectInstance = "";
            } else {
                // inBearbeitung setzen
                this.inBearbeitung.ObjectInstance = reg;
            }
        }
        /// <summary>
        /// Sicherstellen das ein Auswahl getroffen wurde und die aktuelle Person
        /// nicht null ist (IA)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = (this.Person != null && e.Parameter is PersonenFirmenadressenReg);
        }
        /// <summary>
        /// Markiert die übergebene Standortzugehörigkeit als Korrespondenzanschrift
        /// und nimmt die Markierung bei allen anderen Standortzugehörigkeiten der Person zurück
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetKaCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            PersonenFirmenadressenReg reg = (PersonenFirmenadressenReg)e.Parameter;
            // All memberships of the person, including soft-deleted ones, are reset, so exactly
            // the passed entry keeps the flag, provided it is in the collection.
            foreach (var setka in this.Person.PersonenFirmenadressenReg) {
                if (setka == reg) {
                    setka.IstKorrespondenzanschrift = true;
                } else {
                    setka.IstKorrespondenzanschrift = false;
                }
            }
        }
        /// <summary>
        /// ist die gewählte Standortzugehörigkeit bereits Korrespondenzanschrift wird das Command
        /// nicht ausführbar
        /// (IA)
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SetKaCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            // Executing is disabled for the entry that is already the correspondence address, so
            // it is never set twice.
            e.CanExecute = (this.Person != null && e.Parameter is PersonenFirmenadressenReg && !((PersonenFirmenadressenReg)e.Parameter).IstKorrespondenzanschrift);
        }
        /// <summary>
        /// Entfernt eine Standortzugehörigkeit nach abfrage und entfernt diese auch 
        /// von der PErson entweder hat sie keinen Selbst aus der Person entfernt oder sie
        /// hat noch keine Id und kann somit noch nicht im Datenbacken eingetragen sein oder
        /// wir setzen sie auf geloescht auch vom Entfernen am Container wenn sie angezeigt wird
        /// </summary>.
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelCommand_Executed(object sender, ExecutedRoutedEventArgs e) {
            AdresseViewModel avw = (AdresseViewModel)e.Parameter;
            PersonenFirmenadressenReg reg = avw.Reg;
            // No is the default button, so confirming a removal takes an explicit choice.
            var result = Raldero.Components.Dialogs.Msg.Show("Standortzugehörigkeit entfernen", "Standortzugehörigkeit entfernen", "Wollen Sie die Standortzugehörigkeit '" + avw.FirmenAdresse.Anzeigename + "' wirklich entfernen?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No, null);
            if (result == Raldero.Components.Dialogs.MsgResult.Yes) {
                // Only a membership with ID 0 is dropped outright, since an unsaved one has no row
                // to flag. Saved memberships are kept and marked deleted so the deletion reaches
                // the database on save.
                if (reg.ID == 0) {
                    // A new membership created by AddCommand sets only FirmenadresseID, so the
                    // navigation to the site can be null and is unlinked only when it is set.
                    if(reg.Firmenadresse!=null) {
                        reg.Firmenadresse.PersonenFirmenadressenReg.Remove(reg);
                    }
                    reg.Person.PersonenFirmenadressenReg.Remove(reg);
                    // After being removed from both collections, the entry is detached so the
                    // context no longer tracks it as an addition and never inserts it.
                    this.db.Detach(reg);
                } else {
                    // The soft delete records who deleted the entry and when; the entry stays in
                    // the person's collection, so later filters must skip flagged entries.
                    TechDatenType tdt = reg.TechDaten;
                    tdt.Geloescht = true;
                    tdt.GeloeschtDatum = DateTime.Now;
                    tdt.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                // The view model is removed in both branches, so a soft-deleted entry disappears
                // from the list even though it is still in the collection.
                this.RegistrierungenListe.Remove(avw);
                // The free-site list is rebuilt so the removed site can be offered again; the
                // filter ignores deleted memberships.
                LoadStandorte();                
            }
        }
        /// <summary>
        /// IA nur wenn ein explizite Standortzugehörigkeit ausgewählt wurde
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DelCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e) {
            e.CanExecute = (Person != null && e.Parameter is AdresseViewModel);
        }
    }


    /// <summary>
    /// Da der PersonenFirmenadressenReg nur die ID der Standortadresse speichert wird für die Ansicht die Klasse AddressViewModele verwendet
    /// die beide Adressen Zusammenhält und die Navigation in der Ansicht Ermöglicht da
    /// Firmenadressen das einheitliche Adressenelement des Clienten ist und es wird damit nicht erforderlich
    /// die PersonenFirmenadressenReg Klasse an die Clientinfrastruktur anzupssen (Notify Property Changed oder DependenyProperty)
    /// </summary>
    internal class AdresseViewModel : Raldero.Components.UI.ViewModelBase {
        /// <summary>
        /// Die Standortzugehörigkeit
        /// </summary>
        public PersonenFirmenadressenReg Reg { get; set; }
        /// <summary>
        /// Der Standort
        /// </summary>
        public FirmenAdressen FirmenAdresse { get; set; }

        /// <summary>
        /// Das Änderungstracking wird nicht benötigt weil wir immer mit Entitäten arbeiten alle regestrierten 
        /// Änderungen des Prozesses werden an die Entitäten weitergegeben und an den Supervisor verteilt. Es gilt indirekt does Änderungstracking des Dataadapters
        /// </summary>
        protected override bool ChangeTrackingEnabled {
            // The properties carry no change notification; edits go straight to the entities and
            // are tracked by the data context.
            get {
                return false;
            }
        }

    }
}
