/*
 * A WPF view model for editing one recorded lesson, the Unterrichtsdurchführung entity held in
 * DbEntry, whose bindable properties read from and write to that entity and raise Changed
 * notifications. A template, either a course or a planned lesson, is picked through
 * SelectedVorlage or SetVorlageAsync, and ApplySelectedVorlage copies its data into the entity.
 * For a course, LoadKursinhalte and KursinhalteLoaded fill KursInhalte through
 * ThreadHelper.BeginAsyncThenDispatcher. Changes to ZeitraumDatum, ZeitraumVon and ZeitraumBis
 * feed BerechneUE, which recomputes the teaching units. A linked service record is read by
 * LoadLeistung and created or edited through LinkLeistungCommand, which saves only when its dialog
 * is confirmed.
 */
using Microsoft.EntityFrameworkCore;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Raldero.Components.Commands;
using Raldero.Enums;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using System.Data;
using System.Windows;
using Priletra.life.data;
using DevExpress.Mvvm;
using Priletra.life.Content.Doku;
using Raldero.Components.Threading;
using System.Collections.ObjectModel;
using Priletra.life.Controls.Zielzuordnung;

namespace Priletra.life
{
    public class TnDurchgeführterUnterrichtViewModel: TnUnterrichteViewModelBase<TnDurchgeführterUnterrichtViewModel>
    {
        /// <summary>
        /// Passed to the service dialog in EditLeistung, whose returned command is compared by
        /// reference against this instance to decide whether to save.
        /// </summary>
        internal readonly UICommand OkDialogCommand;
        internal readonly UICommand CancelDialogCommand;

        private Unterrichtsdurchführung _DbEntry;
        private string _ParentZiele;
        private Visibility _AwAbgleichVisible;
        /// <summary>
        /// Starts Collapsed, while KategorieVisibility starts at the enum default, which is Visible
        /// in WPF, so template and category areas begin in opposite states as the VorlageVisibility
        /// setter keeps them.
        /// </summary>
        private Visibility _VorlageVisibility = Visibility.Collapsed;
        private TnUnterrichtVorlageViewModelBase _SelectedVorlage;
        private TnUnterrichteAnwesenheitViewModel _SelectedAnwesenheit;
        /// <summary>
        /// Backing store for the _KursInhalte property; assign through that property so the
        /// CollectionChanged handler that refreshes BezugVisibility is attached.
        /// </summary>
        private ObservableCollection<UnterichtsInhalt> __KursInhalte;
        private string _BezugAbschnittAblaufplan;
        private IEnumerable<ParentItemModel> _PreselectedParents;
        private LeistungViewModel _LinkedLeistung;
        private LeistungPersonBaseViewModel relatedLeistung;

        /// <summary>
        /// The base receives only the parent's categories that are EntryCategories. The contents
        /// collection is created before SetParent, so it already exists, with its handler attached,
        /// by the time SetParent runs.
        /// </summary>
        public TnDurchgeführterUnterrichtViewModel(TnUnterrichteViewModel Parent):base(Parent.Categories.OfType<EntryCategories>(), Parent.Responsibilities)
        {
            // The can-execute delegate always returns true, so the link button is never disabled
            // by the command itself.
            this.LinkLeistungCommand = new RelayCommand(this.EditLeistung,(o)=> { return true; });
            this.OkDialogCommand = new UICommand() { Id = MessageResult.OK, Caption = "_Speichern & schließen", IsCancel = false, IsDefault = true };
            this.CancelDialogCommand = new UICommand() { Id = MessageResult.Cancel, Caption = "Abbre_chen und Änderungen verwerfen", IsCancel = true, IsDefault = false };
            this._KursInhalte = new ObservableCollection<UnterichtsInhalt>();
            this.SetParent(Parent);
        }
        /// <summary>
        /// Setting this raises no change notification, so properties that read from the entity are
        /// not refreshed by this setter alone. Many setters below dereference it without a null
        /// check.
        /// </summary>
        public Priletra.life.data.EntityClasses.Unterrichtsdurchführung DbEntry
        {
            get 
            {
                return _DbEntry; 
            }
            set 
            { 
                _DbEntry = value;
            }
        }

        public string ParentZiele
        {
            get { return _ParentZiele; }
            set { _ParentZiele = value; Changed("ParentZiele"); }
        }

        /// <summary>
        /// Only raises the notification; it changes no data.
        /// </summary>
        public void LehrkraftChanged()
        {
            Changed("Lehrkraft");
            // Kurs ist an die Lehrkraft gebunden.
            // jedoch scheint es zu funktionieren auch ohne Aktion.
        }

        public void KursChanged()
        {
            Changed("KursKategorie");
            Changed("Kurs");
            // Lehrkraft ist an den Kurs gebunden.
            // jedoch scheint es zu funktionieren auch ohne Aktion.
        }

        public Visibility AwAbgleichVisible
        {
            get { return _AwAbgleichVisible; }
            set { _AwAbgleichVisible = value; Changed("AwAbgleichVisible"); }
        }

        /// <summary>
        /// Setting the same value returns early and raises nothing. Any change also flips
        /// KategorieVisibility to the opposite state and notifies both properties, since
        /// KategorieVisibility has no notification of its own.
        /// </summary>
        public Visibility VorlageVisibility
        {
            get
            {
                return _VorlageVisibility;
            }
            set
            {
                if (_VorlageVisibility == value)
                {
                    return;
                }
                _VorlageVisibility = value;
                KategorieVisibility = value == Visibility.Visible ? Visibility.Collapsed : Visibility.Visible;
                Changed("VorlageVisibility");
                Changed("KategorieVisibility");
            }
        }

        public Visibility KategorieVisibility { get; set; }

        /// <summary>
        /// Convenience overload that reads the template ID from the planned lesson's entity;
        /// Unterricht and its DbEntry must not be null.
        /// </summary>
        public void SetVorlageAsync(TnUnterrichtePageKategorieViewModel Kategorie, TnGeplanterUnterrichtViewModel Unterricht, bool ApplySelectedVorlage)
        {
            this.SetVorlageAsync(Kategorie, Unterricht.DbEntry.ID, ApplySelectedVorlage);
        }

        /// <summary>
        /// A null Kategorie does nothing. Otherwise a background delegate polls IsVorlagenLoaded
        /// every 200 ms, with no timeout, and the second delegate then picks the template whose ID
        /// matches UnterrichtID, looking among course templates first and among planned-lesson
        /// templates second.
        /// </summary>
        public void SetVorlageAsync(TnUnterrichtePageKategorieViewModel Kategorie, long UnterrichtID, bool ApplySelectedVorlage)
        {
            if (Kategorie != null)
            {
                // Kategorie muss sichtbar sein! (SelectedKategorie). 
                // Sonst wird loadert nicht lageladen! 
                Kategorie.LoadVorlagen();
                ThreadHelper.BeginAsyncThenDispatcher(
                (Parameter) =>
                {
                    // The category passed as the third argument to BeginAsyncThenDispatcher
                    // arrives here as Parameter and is handed on unchanged to the second delegate.
                    var geladeneKategorie = (TnUnterrichtePageKategorieViewModel)Parameter;
                    while (!geladeneKategorie.IsVorlagenLoaded)
                    {
                        System.Threading.Thread.Sleep(200);
                    }
                    return Parameter;
                },
                (obj) =>
                {
                    // Aktuelle Kategorie anzeigen umd Loader zu starten! 
                    this.Parent.SelectedKategorie = Kategorie;

                    // Kurs oder geplanten Unterricht anhand der EntryID (unterrID) holen
                    _SelectedVorlage = Kategorie.Vorlagen.OfType<TnUnterrichteKursVorlageViewModel>().SingleOrDefault(x => x.DbEntry.ID == UnterrichtID);

                    if (_SelectedVorlage == null)
                        _SelectedVorlage = Kategorie.Vorlagen.OfType<TnGeplanterUnterrichtVorlageViewModel>().SingleOrDefault(x => x.DbEntry.ID == UnterrichtID);

                    // Wenn ein Eintrag gefunden wurde -> parent nach V. übergeben
                    if (_SelectedVorlage != null)
                    {
                        // Daten vom Kurs (tnuntVorlageKursL) übernehmen
                        if (_SelectedVorlage is TnUnterrichteKursVorlageViewModel)
                        {
                            // Old contents are cleared first, because KursinhalteLoaded only
                            // appends to the collection.
                            this.KursInhalte.Clear();
                            ThreadHelper.BeginAsyncThenDispatcher(this.LoadKursinhalte, this.KursinhalteLoaded, ((TnUnterrichteKursVorlageViewModel)this._SelectedVorlage).DbEntry.ID);
                        }

                        // When true, ApplySelectedVorlage for a course template clears KursInhalte
                        // again and starts a further content load for the same course ID.
                        if (ApplySelectedVorlage)
                            this.ApplySelectedVorlage();
                    }
                }, Kategorie);

            }
        }

        public TnUnterrichtVorlageViewModelBase SelectedVorlage
        {
            get
            { 
                return _SelectedVorlage; 
            }
            // A non-null template is applied to the entity at once. Null only unlinks the course
            // ID and leaves the copied text fields as they are. Both branches need DbEntry to be
            // set.
            set 
            { 
                _SelectedVorlage = value; 
                if (value!=null)
                    this.ApplySelectedVorlage(); 
                else
                    this.DbEntry.UnterrichtID = null;
                Changed("SelectedVorlage");
            }
        }

        public int? KursID
        { 
            // Getter tolerates a missing entity; the setter below does not.
            get { return this.DbEntry == null ? null :this.DbEntry.UnterrichtID; }
            // Writes the course link directly and notifies Kurs and KursKategorie as well, because
            // both are derived from this ID.
            set 
            { 
                this.DbEntry.UnterrichtID = value;
                Changed("KursID");
                Changed("Kurs");
                Changed("KursKategorie");
                
            }
        }

        // Lehrkraft ist an den Kurs gebunden. 
        // Lehrkraft per Property gegen UnterrichtsdurchführungLehrkrafte holen. 
        // Setzt das PropertyChanged am Kurs!
        public string Lehrkraft
        {
            // With a LehrkraftID set but the navigation property not yet loaded, a placeholder is
            // shown. Without an ID, the free-text LehrkraftQL5 is shown instead, which may itself
            // be null.
            get 
            {
                if (this.DbEntry != null)
                {
                    if (this.DbEntry.LehrkraftID.HasValue)
                    {
                        if (this.DbEntry.Lehrkraft == null) return "wird geladen"; else return this.DbEntry.Lehrkraft.Name.ToString();
                    }
                    else
                        return this.DbEntry.LehrkraftQL5;
                }
                return string.Empty; 
            }
        }
          
        public int? LehrkraftID
        {
            get 
            { 
                return this.DbEntry == null ? null :this.DbEntry.LehrkraftID; 
            }
            // Raises LehrkraftWarnungVisibility, since that property depends on whether both an ID
            // and a free text are present.
            set 
            { 
                // Leerer Wert wird als Kennzeichen für QL4 Text verwendet.
                this.DbEntry.LehrkraftID = value;
                Changed("LehrkraftID");
                Changed("LehrkraftWarnungVisibility");
            }
        }
        public string LehrkraftQL5
        {
            get 
            {
                return this.DbEntry == null ? string.Empty :this.DbEntry.LehrkraftQL5; 
            }
            set 
            {
                this.DbEntry.LehrkraftQL5 = value;
                Changed("LehrkraftQL5");
                Changed("LehrkraftWarnungVisibility");
            }
        }
        public Visibility LehrkraftWarnungVisibility
        {
            get
            {
                // Visible only when a teacher ID and a non-empty free-text teacher are set at the
                // same time, meaning two teacher values coexist.
                if (this.DbEntry!=null && this.DbEntry.LehrkraftID.HasValue && !String.IsNullOrEmpty(this.DbEntry.LehrkraftQL5))
                {
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
        }

        public TnUnterrichteAnwesenheitViewModel SelectedAnwesenheit
        {
            get 
            { 
                return _SelectedAnwesenheit; 
            }
            set 
            { 
                _SelectedAnwesenheit = value; 
                Changed("SelectedAnwesenheit"); 
            }
        }

		    /// <summary>
		    /// Both accessors are marked Synchronized, so they lock on this instance. Replacing the
		    /// collection attaches a handler that raises BezugVisibility on every add, remove or
		    /// clear.
		    /// </summary>
		    private ObservableCollection<UnterichtsInhalt> _KursInhalte
        {
            [MethodImpl(MethodImplOptions.Synchronized)]
            get
            {
                return this.__KursInhalte; 
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            { 
                 if ((__KursInhalte != null))
                {
                    __KursInhalte.CollectionChanged -= (_, __) => this.KursInhalteCollectionChanged();
                }
                __KursInhalte = value;
                if ((__KursInhalte != null))
                {
                    __KursInhalte.CollectionChanged += (_, __) => this.KursInhalteCollectionChanged();
                }
            }
        }

        public ObservableCollection<UnterichtsInhalt> KursInhalte
        {
            get
            {
                return _KursInhalte;
            }
        }

        public Visibility BezugVisibility
        {
            get
            {
                // Collapsed while no course contents are loaded, for example after Clear and
                // before KursinhalteLoaded runs.
                if (KursInhalte.Any() == false)
                {
                    return Visibility.Collapsed;
                }
                return Visibility.Visible;
            }
        }

        private void KursInhalteCollectionChanged()
        {
            Changed("BezugVisibility");
        }

        public string BezugAbschnittAblaufplan
        {
            get { return _BezugAbschnittAblaufplan; }
            set { _BezugAbschnittAblaufplan = value; Changed("BezugAbschnittAblaufplan"); }
        }

        public IEnumerable<ParentItemModel> PreselectedParents
        {
            get { return _PreselectedParents; }
            set { _PreselectedParents = value; Changed("PreselectedParents"); }
        }

        /// <summary>
        /// Requires SelectedVorlage and DbEntry to be set. An entity with ID 0 is treated as new
        /// and takes Thema, Bemerkung and Lerninhalte from the template, while an existing entity
        /// keeps them. A course template always sets UnterrichtID and reloads the course contents.
        /// </summary>
        public void ApplySelectedVorlage()
        {
            Unterrichtsdurchführung DurchgFlex = this.DbEntry;
            //Wenn eine Vorlage selektiert wird → die betroffenen Werte von Thema bis Bezug überschreiben

            // Bezeichung, Bemerkungen, Lehrkraft von kurs oder geplanter Unterricht übernehmen, wenn noch neuer, sonst nur vom Kurs.
            if (this.DbEntry.ID == 0)
            {
                DurchgFlex.Thema = this.SelectedVorlage.Bezeichnung;
                // Remarks are passed through TrimString with a limit of 500 before being stored.
                DurchgFlex.Bemerkung = this.SelectedVorlage.Bemerkungen.TrimString(500);
                // A template without a teacher leaves the entity's current teacher in place.
                if (this.SelectedVorlage.LehrkraftID != null)
                {
                    DurchgFlex.LehrkraftID = this.SelectedVorlage.LehrkraftID;
                }
            }
            if (!this.SelectedVorlage.IsGeplanterUnterrichtVorlage)
            {
                // Lernziel, Kurs-ID übernehmen
                if (this.DbEntry.ID == 0)
                {
                    DurchgFlex.Lerninhalte = ((TnUnterrichteKursVorlageViewModel)this.SelectedVorlage).Lernziel;
                }
                // Set for both new and existing entries, so choosing another course relinks an
                // existing lesson as well.
                DurchgFlex.UnterrichtID = ((TnUnterrichteKursVorlageViewModel)this.SelectedVorlage).DbEntry.ID;
                // Inhalt des Kurses 
                this.KursInhalte.Clear();
                 ThreadHelper.BeginAsyncThenDispatcher(this.LoadKursinhalte, this.KursinhalteLoaded, ((TnUnterrichteKursVorlageViewModel)this.SelectedVorlage).DbEntry.ID);
            }
            else // ! IsKursViewmodel
            {
                // wenn der Eintrag kein Kurs ist, kann er nur ein geplanter Unterricht sein. 
                // Von den geplanten Untericht werden Lernziele, Methoden, Zuordnungen, Zielzuordnungen übernommen. 

                if (this.DbEntry.ID == 0)
                {
                    // For an existing entry a planned-lesson template changes nothing, since this
                    // whole block runs only for ID 0.
                    DurchgFlex.UnterrichtID = null;
                    var PlanungVorlage = ((TnGeplanterUnterrichtVorlageViewModel)this.SelectedVorlage).DbEntry;

                    DurchgFlex.Lerninhalte = PlanungVorlage.Lerninhalte;
                    DurchgFlex.Methoden = PlanungVorlage.Methoden;

                    // Kategorien (Zuordnungen) übernehmen
                    foreach (var categ in PlanungVorlage.Categories)
                    {
                        // Categories are appended to those already on the entity, not replacing
                        // them, so applying twice adds duplicates.
                        DurchgFlex.Categories.Add(new EntryBaseCategoryLinks() { CategoryID = categ.CategoryID });
                    }

                    // Zielzuordnungen übernehmen
                    PreselectedParents = ParentItemModel.LoadEntryParents(PlanungVorlage.TeilnahmeverlaufID,PlanungVorlage.ID,EntryType.Geplanter_Unterricht).ToArray();

                    // Zeitraum aus den geplanten Unterricht nehmen: der letzte Wochentag bis heute mit geplanter Zeit
                    Dictionary<DayOfWeek, ZeitraumType> geplantZeiten = new Dictionary<DayOfWeek,ZeitraumType>();

                    // Maps each weekday to the planned time window for that day, so the lookup
                    // below can go by DateTime.DayOfWeek.
                    geplantZeiten.Add(DayOfWeek.Monday,PlanungVorlage.Mo.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Tuesday, PlanungVorlage.Di.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Wednesday, PlanungVorlage.Mi.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Thursday,PlanungVorlage.Do.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Friday,PlanungVorlage.Fr.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Saturday,PlanungVorlage.Sa.Zeitraum);
                    geplantZeiten.Add(DayOfWeek.Sunday, PlanungVorlage.So.Zeitraum);

                    DateTime day = DateTime.Now;
                    // Walks back from today through today and the six previous days. The first day
                    // whose planned window has both Von and Bis set becomes the lesson's date and
                    // time, and the method returns. For example, run on a Wednesday with only
                    // Monday planned at 08:00 to 09:30, it checks Wednesday and Tuesday, then sets
                    // Monday 08:00 to 09:30. If no day matches, the time and UE stay unchanged and
                    // Refresh is not called.
                    do //7 Tage ab jetzt zurück
                    {
                        if (geplantZeiten[day.DayOfWeek].Von != null && geplantZeiten[day.DayOfWeek].Bis != null)
                        {
                            DateTime von = geplantZeiten[day.DayOfWeek].Von.Value;
                            DateTime bis = geplantZeiten[day.DayOfWeek].Bis.Value;
                            // Only hour and minute are taken from the planned times; their date is
                            // replaced by the matched day and seconds are set to zero.
                            DurchgFlex.UE.Zeitraum = new ZeitraumType(
                                new DateTime(day.Year, day.Month, day.Day, von.Hour, von.Minute, 0), 
                                new DateTime(day.Year, day.Month, day.Day, bis.Hour, bis.Minute, 0));
                            BerechneUE();
                            Refresh();
                            return;
                        }
                        day = day.AddDays(-1);
                    }
                    while (day.Date != DateTime.Now.Date.AddDays(-7));
                }
            }
        }

        /// <summary>
        /// Arg is the course ID and passes through Convert.ToInt32. The query locks the shared
        /// context Parent.Parent.db, returning the course's contents that are neither deleted nor
        /// archived, sorted by Reihenfolge, as an array.
        /// </summary>
        private object LoadKursinhalte(object Arg)
        {
            var KursID = Convert.ToInt32(Arg);
            lock (this.Parent.Parent.db)
            {
                return this.Parent.Parent.db.UnterrichteInhalte.Where(x => x.UnterrichtID == KursID && x.TechDaten.Geloescht == false && x.TechDaten.Archiviert == false).OrderBy(x => x.Reihenfolge).ToArraySafe();
            }
        }
        
        /// <summary>
        /// An Exception handed in as the result is rethrown here. Otherwise Obj must be an
        /// UnterrichteInhalte array. Each row is wrapped and appended, so callers clear the
        /// collection before starting a load.
        /// </summary>
        private void KursinhalteLoaded(Object Obj)
        {
            if (Obj is Exception)
            {
                throw (Exception)Obj;
            }
            foreach (UnterrichteInhalte oUI in (UnterrichteInhalte[])Obj)
            {
                this.KursInhalte.Add(new UnterichtsInhalt(oUI));
            }
            // Abgleich LB14995
            Refresh();
        }

        public DokuHierarchieBox DokuHierarchieBox { get; set; }

        public string Thema
        {
            get { return this.DbEntry==null ? null : this.DbEntry.Thema; }
            set { this.DbEntry.Thema = value; Changed("Thema"); }
        }

        public string Methoden
        {
            get { return this.DbEntry==null ? null : this.DbEntry.Methoden; }
            set { this.DbEntry.Methoden = value; Changed("Methoden"); }
        }

        public int? UnterrichteInhaltID
        {
            get { return this.DbEntry == null ? null : this.DbEntry.UnterrichteInhaltID; }
            // Selecting a content entry fills only the empty Thema and Methoden from that entry
            // and never overwrites text already entered. Clearing it to null copies nothing.
            set 
            {
                this.DbEntry.UnterrichteInhaltID = value; 
                Changed("UnterrichteInhaltID");
                // Wenn der ausgewählt wird, dann und nur dann, wenn Thema und Methoden nicht belegt sind, müssen Thema und Metoden aus 
                // dem Eintrag übernommen, nicht etwa der Inhalt des Eintrags in Thema und Methode geschrieben werden.
                if (this.UnterrichteInhaltID != null) 
                    this.OnUnterrichteInhaltIDChanged();
            }
        }

        /// <summary>
        /// Single throws unless exactly one loaded content has the selected ID, so KursInhalte must
        /// already contain it. Assigning through the Thema and Methoden properties raises their
        /// notifications.
        /// </summary>
        private void OnUnterrichteInhaltIDChanged()
        {
            if (String.IsNullOrEmpty(this.Thema) || String.IsNullOrEmpty(this.Methoden))
            {
                var zInhalt = KursInhalte.Where(d => (d.ID == this.UnterrichteInhaltID.Value)).Single();
                if (String.IsNullOrEmpty(Thema)) Thema = zInhalt.DbEntry.Thema;
                if (String.IsNullOrEmpty(Methoden)) Methoden = zInhalt.DbEntry.Methode;
            }
        }

        /// <summary>
        /// The getter returns null when no entity is set. Setting the date also notifies
        /// ZeitraumVon, because Von carries the date too, and recomputes UE.
        /// </summary>
        public DateTime? ZeitraumDatum
        {
            get 
            {
                return this.DbEntry == null?null:this.DbEntry.UE.Zeitraum.Date; 
            }
            set 
            { 
                if(this.DbEntry!=null)
                {
                    this.DbEntry.UE.Zeitraum.Date = value;
                    Changed("ZeitraumDatum");
                    Changed("ZeitraumVon");
                    BerechneUE();
                }
            }
        }
        public DateTime? ZeitraumVon
        {
            get 
            { 
                return this.DbEntry == null?null:this.DbEntry.UE.Zeitraum.Von; 
            }
            // Changing Von does not move Bis onto Von's date; ValidateZeitraumTime runs only from
            // the ZeitraumBis setter.
            set 
            {
                if (this.DbEntry != null)
                {
                    this.DbEntry.UE.Zeitraum.Von = value;
                    Changed("ZeitraumVon");
                    Changed("ZeitraumDatum");
                    Changed("ZeitraumVonNormalized");
                    BerechneUE();
                }
            }
        }
        public DateTime? ZeitraumVonNormalized
        {
            get
            {
                // The time of day of Von shown on today's date, for example 08:30 on any day
                // becomes today at 08:30.
                return this.ZeitraumVon == null ? null : GetNormalizedDateTime(this.ZeitraumVon.Value);
            }
        }

        public DateTime? ZeitraumBis
        {
            get 
            { 
                return this.DbEntry == null?null:this.DbEntry.UE.Zeitraum.Bis; 
            }
            set 
            {
                if (this.DbEntry != null)
                {
                    // Bis is first forced onto Von's date by ValidateZeitraumTime, so the
                    // notifications and UE calculation below already see the corrected value.
                    this.DbEntry.UE.Zeitraum.Bis = value;
                    ValidateZeitraumTime();
                    Changed("ZeitraumBis");
                    Changed("ZeitraumBisNormalized");
                    BerechneUE();
                }
            }
        }
        public DateTime? ZeitraumBisNormalized
        {
            get
            {
                return this.ZeitraumBis == null ? null : GetNormalizedDateTime(this.ZeitraumBis.Value);
            }
        }

        /// <summary>
        /// Keeps hour and minute, drops seconds, and takes year, month and day from the current
        /// local date.
        /// </summary>
        private DateTime GetNormalizedDateTime(DateTime DateToNormalize)
        {
            return new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, DateToNormalize.Hour, DateToNormalize.Minute, 0);
        }

        private void ValidateZeitraumTime()
        {
            // Korrigieren der Uhrzeit Bis
            // Datum Bis ist immer das Datum vom Datum Von

            //ist Bis ausgefüllt und Von auch dann muss das Datum gleich sein -> Datum von Bis = Datum Von, da durch das Datumsteletprompt zwei unterschiedliche Tage möglich waren.
            if (this.DbEntry.UE.Zeitraum.Bis != null && this.DbEntry.UE.Zeitraum.Von != null)
            {
                DateTime bisDate = this.DbEntry.UE.Zeitraum.Bis.Value;
                // Keeps Bis's hour and minute on Von's date, with seconds dropped. For example,
                // Von on one day and Bis at 10:15 on the next becomes 10:15 on Von's day. Nothing
                // changes if either value is null.
                this.DbEntry.UE.Zeitraum.Bis = this.DbEntry.UE.Zeitraum.Von.Value.Date.AddHours(bisDate.Hour).AddMinutes(bisDate.Minute);
            }
        }

        public bool IsAutoEntry
        {
            get
            {
                // True when the entity carries a KursbuchID; false when there is no entity.
                return this.DbEntry == null ? false : this.DbEntry.KursbuchID.HasValue;
            }
        }
       
		/// <summary>
		/// Does nothing unless both Von and Bis are set. UE is the difference in time of day
		/// divided by the parent's UEMinutes. For example, 08:00 to 09:30 with a 45-minute basis
		/// gives 90 / 45 = 2. Dates are ignored, so a Bis earlier in the day than Von gives a
		/// negative value.
		/// </summary>
		public void BerechneUE()
        {
            //UE Berechnet neu den UE Wert. Basis = UE Basismode, bennut auch Property DbEntry
            if (this.DbEntry.UE.Zeitraum.Von != null && this.DbEntry.UE.Zeitraum.Bis != null)
            {
                this.DbEntry.UE.UeBasis = this.Parent.UEMinutes;
                this.DbEntry.UE.UE = (this.DbEntry.UE.Zeitraum.Bis.Value.TimeOfDay.Subtract(this.DbEntry.UE.Zeitraum.Von.Value.TimeOfDay).TotalMinutes) / this.DbEntry.UE.UeBasis; 
                this.DbEntry.UE.IstBerechnet = true;
            }
        }

        public LeistungViewModel LinkedLeistung
        {
            get { return this._LinkedLeistung; }
            // Raises HasLinkedLeistung and LinkLeistungDisplayText so the button caption switches
            // between capture and edit.
            set
            {
                this._LinkedLeistung = value;
                this.OnLinkedLeistungChanged();
            }
        }

        /// <summary>
        /// Loads the service that the lesson sync created for this lesson (source school lesson
        /// documentation, source ID = this lesson).
        /// </summary>
        public void LoadLeistung()
        {
            // Uses its own short-lived context with AsNoTracking, so the loaded record is detached
            // from any context; EditLeistung later saves it through a new context with Update.
            using var db = ConnectionManager.NewDataContext(nameof(LoadLeistung));
            var leistung = db.Leistungen.AsNoTracking().FirstOrDefault(x => x.Quelle == (int)Raldero.Types.Enums.LeistungserfassungQuellen.UnterrichtsdokuSchule && x.QuelleID == DbEntry.ID && !x.TechDaten.Geloescht);
            // The LBR flag falls back to false when there is no active order or configuration. No
            // match clears LinkedLeistung.
            LinkedLeistung = leistung == null ? null : new LeistungViewModel(leistung, AuftragContainer.AktivAuftrag?.Konfig?.IsLbrActive ?? false);
        }

        /// <summary>
        /// Counts towards HasLinkedLeistung just like LinkedLeistung, but EditLeistung opens the
        /// dialog only with LinkedLeistung.
        /// </summary>
        public LeistungPersonBaseViewModel RelatedLeistung
        {
            get {return this.relatedLeistung; }
            set 
            { 
                this.relatedLeistung = value;
                this.OnLinkedLeistungChanged();
            }
        }

        private void OnLinkedLeistungChanged()
        {
            this.Changed("HasLinkedLeistung");
            this.Changed("LinkLeistungDisplayText");
        }

        public String LinkLeistungDisplayText
        {
            get
            {
                // The button reads "Leistung erfassen" while neither a linked nor a related record
                // exists, and "Leistung bearbeiten" otherwise.
                if (! this.HasLinkedLeistung)
                {
                    return "Leistung erfassen";
                }
                else
                {
                    return "Leistung bearbeiten";
                }
            }
        }

        public Boolean HasLinkedLeistung
        {
            get
            {
                return this.RelatedLeistung != null || this.LinkedLeistung != null;
            }
        }

        public RelayCommand LinkLeistungCommand { get; set; }

        /// <summary>
        /// The method is async void, so exceptions thrown after the await are not returned to the
        /// caller of the command. If no record exists yet, a new one is prefilled from the lesson
        /// before the dialog opens.
        /// </summary>
        private async void EditLeistung(object parameter)
        {
            if (!this.HasLinkedLeistung)
            {
                // The record's source is the school lesson documentation with this lesson's id,
                // as LoadLeistung reads it back.
                var newLeistung = new LeistungViewModel(new Leistungen { Quelle = (int)Raldero.Types.Enums.LeistungserfassungQuellen.UnterrichtsdokuSchule, Art = (int)Raldero.Types.Enums.Leistungsart.Leistung, TechDaten = new TechDatenType(), Dauer = new RelativerZeitraumType() },
                    AuftragContainer.AktivAuftrag?.Konfig?.IsLbrActive ?? false);

                // Built from the lesson's Lerninhalte and Methoden; it is null when both are
                // empty.
                newLeistung.Bemerkungen = this.GenerateLeistungsbemerkung();
                newLeistung.Bezeichnung = this.GenerateLeistungsbezeichnung();

                // Von, Bis wird weitergegeben!
                newLeistung.Zeitraum = new ZeitraumType(this.DbEntry.UE.Zeitraum);
                // The lesson's teaching units are the service's duration (unit UE).
                newLeistung.DauerWert = this.DbEntry.UE.UE;

                // The service belongs to the same participation record as the lesson.
                newLeistung.DbEntry.TeilnahmeverlaufID = this.DbEntry.TeilnahmeverlaufID;
                // The teacher of the lesson provides the service.
                newLeistung.LeistungserbringerID = this.DbEntry.LehrkraftID;

                // Assigning through the property updates the caption, so the dialog title below
                // already reads the edit text.
                this.LinkedLeistung = newLeistung;
            }

            // edit linked leistung
            var dialog = this.Parent.ServiceContainer.GetService<IDialogService>("LeistungEditDialog");

            // The dialog is resolved from the parent's service container by the key
            // LeistungEditDialog. Its title is the current display text, and the record view model
            // is the dialog's content.
            if (dialog.ShowDialog(new[] { this.OkDialogCommand, this.CancelDialogCommand }, this.LinkLeistungDisplayText, this.LinkedLeistung) == this.OkDialogCommand)
            {
                // Nothing is written until the dialog is confirmed; a new record is added, an
                // existing one updated.
                await using var db = ConnectionManager.NewDataContext(nameof(EditLeistung));
                // The source ID is set only at save time, converted to int from the lesson's ID.
                this.LinkedLeistung.DbEntry.QuelleID = (int)this.DbEntry.ID;
                // Copies the view model's extra values onto the entity before Update, so the saved
                // row includes them.
                this.LinkedLeistung.WriteAdditionalProperties(this.LinkedLeistung.DbEntry);
                db.Leistungen.Update(this.LinkedLeistung.DbEntry);
                await db.SaveChangesAsync();

                this.OnLinkedLeistungChanged();
            }
        }

        private String GenerateLeistungsbezeichnung()
        {
            // Wraps the topic in quotes, for example Unterricht "Bruchrechnung"; a null topic
            // gives Unterricht "".
            return $"Unterricht \"{this.DbEntry.Thema}\"";
        }

        private String GenerateLeistungsbemerkung()
        {
            // Starts as null and stays null when neither part has text. With both present, for
            // example, it reads "Lerninhalte: X", a line break, then "Methoden: Y".
            String builder = null;

            if(!String.IsNullOrEmpty(this.DbEntry.Lerninhalte))
            {
                builder = "Lerninhalte: " + this.DbEntry.Lerninhalte;
            }

            if(!String.IsNullOrEmpty(this.DbEntry.Methoden))
            {
                if(!String.IsNullOrEmpty(builder))
                {
                    builder += Environment.NewLine;
                }
                builder += "Methoden: " + this.DbEntry.Methoden;
            }

            return builder;
        }

        /// <summary>
        /// Wraps one course content row for the selection list: ID reads from the entity and
        /// Bezeichnung builds the display label.
        /// </summary>
        public class UnterichtsInhalt
        {
            public UnterrichteInhalte DbEntry { get; set; }

            public int ID { get { return this.DbEntry.ID; } }
            public string Bezeichnung 
            { 
                get 
                {
                    string bezeichnung;
                    // Without section number and name, the label is the topic. A number that does
                    // not end in a dot gets one, for example "3" with "Grundlagen" becomes "3.
                    // Grundlagen", while "3." with "Grundlagen" is joined by a space into the same
                    // text. Labels longer than 93 characters are passed to TrimString with 90 and
                    // an ellipsis.
                    if ((String.IsNullOrWhiteSpace(DbEntry.Abschnitt) && String.IsNullOrWhiteSpace(DbEntry.Abschnittsname) && !String.IsNullOrEmpty(DbEntry.Thema)))
                    {
                        bezeichnung = DbEntry.Thema;
                    }
                    else if ((!String.IsNullOrWhiteSpace(DbEntry.Abschnitt) && !DbEntry.Abschnitt.Trim().EndsWith(".")))
                    {
                        bezeichnung = (DbEntry.Abschnitt + ". " + DbEntry.Abschnittsname).Trim();
                    }
                    else
                    {
                        bezeichnung = (DbEntry.Abschnitt + " " + DbEntry.Abschnittsname).Trim();
                    }
                    if (bezeichnung.Length > 93) { bezeichnung = bezeichnung.TrimString(90, "…"); }
                    return bezeichnung;
                }
            }

            public UnterichtsInhalt(UnterrichteInhalte dbEntry)
            {
                this.DbEntry = dbEntry;
            }
        }
    }
}
