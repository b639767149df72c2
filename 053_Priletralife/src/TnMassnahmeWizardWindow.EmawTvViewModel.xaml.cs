/*
 * Hosts the participant measure wizard window: an eMaw row view model, a correction holder, two
 * static helpers and the window's setup. The helpers `EmawRückmeldungKontakt` and
 * `EmawAnmeldungBVB` query a QlDataContext and change the loaded participation-history entities in
 * place, for stages and status. They never save, so the caller must persist the changes. The mode
 * setters jump the wizard straight to one page. The constructor wires page events.
 * DataContextChanged then switches to the batch start page for a new multi-participant edit and
 * links the edit model back into its NeueWerte.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Mvvm.Native;
using Raldero.Components.Editors;
using Raldero.Components.Enums;
using Raldero.Components.GridControl;
using Raldero.Components.ImageTexts;
using Raldero.Components.Messaging;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Entities;
using Priletra.life.Menus;
using Priletra.life.Model;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.Service;
using Priletra.life.ValueClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.emaw.Core.emaw218;
using DevExpress.Data.Filtering;
using NLog;
using System.Windows.Threading;
using System.Windows.Documents;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Qualifizierung;

namespace Priletra.life;

    public partial class TnMassnahmeWizardWindow : ThemedWindow
    {
        /// <summary>
        /// Row model for one participation record in eMaw handling. Only eStatus and eStatusError
        /// raise Changed, so bound views see updates to those two alone; all other properties are
        /// plain auto-properties.
        /// </summary>
        public class EmawTvViewModel : Raldero.Components.UI.ViewModelBase
        {
            private emawtvstatus _eStatus;
            public emawtvstatus eStatus
            {
                get {return _eStatus;}
                set
                {
                    _eStatus = value;
                    Changed(nameof(eStatus));
                }
            }
            private string _eStatusError;
            public string eStatusError
            {
                get { return _eStatusError; }
                set
                {
                    _eStatusError = value;
                    Changed(nameof(eStatusError));
                }
            }
            public int TnID { get; set; }
            public int TvID { get; set; }

            public int? AuftragID { get; set; }
            public int? AuftragTypID { get; set; }

            public bool AuftragAutoAw { get; set; }
            public string Auftrag { get; set; }
            
            public int Status { get; set; }
            public Raldero.Types.Enums.Teilnahmestatus StatusEnum
            {
                // Casts the raw Status integer directly. A value with no matching Teilnahmestatus
                // member still casts without error and just shows as the number.
                get { return (Raldero.Types.Enums.Teilnahmestatus)Status; }
            }
            public ZeitraumType Zeitraum { get; set; }
            public NameType Name { get; set; }
            public DateTime? Geburtsdatum { get; set; }
            /// <summary>
            /// Copies every data field but forces eStatus to Ignoriert and leaves eStatusError
            /// unset, so the copy starts with no error text.
            /// </summary>
            public EmawTvViewModel DeactivatedCopy()
            {
                return new EmawTvViewModel()
                {
                    Auftrag = this.Auftrag,
                    AuftragID = this.AuftragID,
                    AuftragTypID = this.AuftragTypID,
                    AuftragAutoAw = this.AuftragAutoAw,
                    eStatus = emawtvstatus.Ignoriert,
                    Geburtsdatum = this.Geburtsdatum,
                    Name = this.Name,
                    Status = this.Status,
                    TnID = this.TnID,
                    TvID = this.TvID,
                    Zeitraum = this.Zeitraum
                };
            }

            protected override bool ChangeTrackingEnabled => false;
        }

        public class AWKorekturObject
        {
            public IEnumerable<AnwesenheitTn> Aws;
            public bool IsPlanung { get; set; }
            public string Old { get; set; }
            public IEnumerable<Tuple<int, string>> NewKeys { get; set; }
            public int NewID { get; set; }
        }

        /// <summary>
        /// Closes open eMaw feedback stages on the history TV and moves TV to the eMaw contact
        /// status. Stages with no real start are soft-deleted, and stages with a start but no end
        /// are ended today.
        /// </summary>
        public static void EmawRückmeldungKontakt(QlDataContext db, Teilnahmeverlauf TV)
        {
            // Only non-deleted feedback-status stages of this history with a missing real start or
            // end qualify. The query runs first (ToArray), and the ordering by ID happens in
            // memory.
            foreach (TeilnahmeverlaufsStufen s in db.TeilnahmeverlaufsStufen.Where(s =>
                             s.TechDaten.Geloescht == false && s.TeilnahmeverlaufID == TV.ID &&
                             s.Status == (int)Teilnahmestatus.AktivEmawRuckmeldungEmaw &&
                             (s.RealerZeitraum.Von == null || s.RealerZeitraum.Bis == null)).ToArray()
                         .OrderBy(s => s.ID)
)
                
            {
                // Example: a stage with Von null is marked deleted with today's date and the
                // current user's acronym. A stage with Von set and Bis null gets Bis = today and
                // stays active.
                if (s.RealerZeitraum.Von == null)
                {
                    s.TechDaten.Geloescht = true;
                    s.TechDaten.GeloeschtDatum = DateTime.Now.Date;
                    s.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                }
                else
                {
                    if (s.RealerZeitraum.Bis == null)
                        s.RealerZeitraum.Bis = DateTime.Now.Date;
                }
            }
            // Set even when no stage matched, so calling this always switches the status and
            // resets StatusSeit to now.
            TV.Status = (int)Teilnahmestatus.AktivAsAEmawKontakt;
            TV.StatusSeit = DateTime.Now;
        }

        /// <summary>
        /// Links the history's entry stage to the order stage whose abbreviation matches
        /// EinstiegsstufeKürzel, with the planned period taken from Förderzeitraum. If no order
        /// stage matches, nothing changes. A null abbreviation throws at ToUpper.
        /// </summary>
        public static void EmawAnmeldungBVB(QlDataContext db, Teilnahmeverlauf TV,string EinstiegsstufeKürzel,ZeitraumType Förderzeitraum)
        {
            int Status = (int)Teilnahmestatus.AktivEmawRuckmeldungEmaw;
            // Example: "uq" becomes "UQ" after ToUpper and is then replaced by "ÜQ". The
            // comparison below upper-cases both sides.
            if (EinstiegsstufeKürzel.ToUpper() == "UQ")
            {
                EinstiegsstufeKürzel = "ÜQ";//Für einen besseren Abgleich mit den Auftragsstufen
            }
            // Among non-deleted stages of TV's order with a matching abbreviation, takes the one
            // with the earliest period start, then the lowest ID. The Cast to int? makes
            // FirstOrDefault yield null instead of 0 when none exists.
            int? AuftragsstufeID = db.AuftraegeStufen.Where(s => s.AuftraegeID == TV.AuftragID && s.TechDaten.Geloescht == false && s.Kuerzel.ToUpper() == EinstiegsstufeKürzel.ToUpper()).OrderBy(s=>s.Zeitraum.Von).ThenBy(s=>s.ID).Select(s=>s.ID).Cast<int?>().FirstOrDefault();

            if (AuftragsstufeID != null)
            {
                // The history's earliest non-deleted stage that is already tied to some order
                // stage, ordered by real start, then planned start.
                TeilnahmeverlaufsStufen tnvaltestufe =
                    db.TeilnahmeverlaufsStufen.Where(s => s.TechDaten.Geloescht == false && s.TeilnahmeverlaufID == TV.ID && s.AuftraegeStufenID!=null).OrderBy(s=>s.RealerZeitraum.Von).ThenBy(s=>s.GeplanterZeitraum.Von).FirstOrDefault();
                if (tnvaltestufe == null)
                {
                    // No linked stage yet: a new stage is added to TV's collection with the order
                    // stage, a planned period holding the Förderzeitraum dates, and the feedback
                    // status.
                    TV.Qualifizierungsstufen.Add(new TeilnahmeverlaufsStufen
                    {
                        AuftraegeStufenID = AuftragsstufeID,
                        GeplanterZeitraum = new ZeitraumType(){Von = Förderzeitraum.Von,Bis = Förderzeitraum.Bis},    
                        Status = Status
                    });
                }
                else
                {
                    //Falls User falsch klickt und erneut auf Eingelöst geht
                    tnvaltestufe.AuftraegeStufenID = AuftragsstufeID;
                    // An existing stage is overwritten rather than duplicated, so repeating the
                    // action leaves one stage with the latest values.
                    tnvaltestufe.GeplanterZeitraum.Von = Förderzeitraum.Von;
                    tnvaltestufe.GeplanterZeitraum.Bis = Förderzeitraum.Bis;
                    tnvaltestufe.Status = (int)Teilnahmestatus.AktivEmawRuckmeldungEmaw;
                }
            }
        }

        /// <summary>
        /// true opens FortsetzenPage with Back disabled so the user can't leave it backward; false
        /// opens OnlyBeendenPage, whose Back button is left as is.
        /// </summary>
        public void SetOnlyEintrittAustrittMode(bool OnlyEintrittAustritt)
        {
            if (OnlyEintrittAustritt == true)
            {
                FortsetzenPage.BackButtonEnabled = false;
                wizard.NavigationController.SetPage(FortsetzenPage);
            }
            else
            {
                wizard.NavigationController.SetPage(OnlyBeendenPage);
            }
        }

        /// <summary>
        /// Opens the stage-change page directly and disables Back so earlier pages can't be
        /// reached.
        /// </summary>
        public void SetAbschnittwechselMode()
        {
            StufenWechselPage.BackButtonEnabled = false;
            wizard.NavigationController.SetPage(StufenWechselPage);
        }

        private readonly Dictionary<int, EreignisTyp> MultiEmawObjectDict = new Dictionary<int, EreignisTyp>();
        private readonly List<DateTime> MultiEmawExtraAW = new List<DateTime>();
        private readonly List<int> CirclePossibilityList = new List<int>();

        /// <summary>
        /// Attaches the window to the main window and wires every page handler before any page is
        /// shown. DataContextChanged is hooked last, so a data context set after construction still
        /// triggers the mode setup.
        /// </summary>
        public TnMassnahmeWizardWindow()
        {
            InitializeComponent();
            this.Owner = MainModule.GetMainWindow();
            Log.Info("Maßnahme-Assistent wird aufgerufen");
            this.Loaded += wizard_Loaded;
            this.Closing += WizardWindow_Closing;
            this.Closed += TnMassnahmeWizardWindow_Closed;
            wizard.SelectedPageChanging += wizard_SelectedPageChanging;
            wizard.Finish += wizard_Finish;
            EinbuchenPage.Selected += EinbuchenPage_Selected;
            UmbuchenPage.Selected += UmbuchenPage_Selected;
            // The single and multi rebooking pages share one Selected handler.
            MultiUmbuchenPage.Selected += UmbuchenPage_Selected;
            FortsetzenPage.Selected += FortsetzenPage_Selected;
            // The entry-correction page reuses the continue page's Selected handler.
            KorrekturEintrittPage.Selected += FortsetzenPage_Selected;
            StufenWechselPage.Unselecting += StufenWechselPage_UnSelected;
            BeendenPage.Selected += BeendenPage_Selected;
            AustrittAbbruchPage.Selected += AustrittAbbruchPage_Selected;
            AustrittAbbruchPage.Unselecting += AustrittAbbruchPage_UnSelected;
            AustrittPage.Selected += AustrittPage_Selected;
            AustrittPage.Unselecting += AustrittPage_UnSelected;
            AustrittBeendenPage.Selected += AustrittBeendenPage_Selected;
            AustrittBeendenPage.Unselecting += AustrittBeendenPage_UnSelected;
            AussetzenPage.Selected += AussetzenPage_Selected;
            AussetzenPage.Unselecting += AussetzenPage_UnSelected;
            EinbuchenWartetSeitPage.Selecting += EinbuchenWartetSeitPage_Selecting;
            EinbuchenWartetSeitPage.Unselecting += EinbuchenWartetSeitPage_Unselecting;
            EinbuchenAktivDatenPage.Selecting += EinbuchenAktivDatenPage_Selecting;
            EinbuchenAktivDatenPage.Unselecting += EinbuchenAktivDatenPage_Unselecting;
            this.DataContextChanged += TnMassnahmeWizardWindow_DataContextChanged;
        }

        /// <summary>
        /// The page handlers have done the work by now; the wizard then closes with DialogResult true.
        /// </summary>
        private void wizard_Finish(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Only logs; e.Cancel is left untouched, so finishing is never blocked here.
            Priletra.life.Log.Info("Maßnahme-Assistent wird fertiggestellt");
        }
        /// <summary>
        /// True only for a MultiTnEditModel without an AlteTNV. Null, other types and multi models
        /// that do have an AlteTNV all give false.
        /// </summary>
        private bool IsMultiTnWizardEditObject(object obj)
        {
            if(obj is MultiTnEditModel multiTnEditModel)
            {
                return multiTnEditModel.AlteTNV == null;
            }
            return false;
        }
        private void TnMassnahmeWizardWindow_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // A new batch edit is sent to the batch start page, using the FromCancel selection
            // flag.
            if(IsMultiTnWizardEditObject(e.NewValue))
            {
                wizard.NavigationController.GoToPage(MultiStartPage, WizardPageSelectionFlags.FromCancel);
                // The result page edits the exit values for the whole batch: only the fields ticked
                // there are taken over (ErgebnisChanges), in the form of the batch's order.
                var multi = (MultiTnEditModel)e.NewValue;
                MErgebnis.IsInMultiMode = true;
                MErgebnis.NeedsReason = multi.NeedsReasonToExit;
                // A batch whose pseudo history has no order is passed on as order ID 0.
                MErgebnis.AuftragID = multi.PseudoMultiTNV.AuftragID ?? 0;
            }
            // Any non-null data context is cast to TnEditModel, and another type throws here. The
            // back-reference lets NeueWerte reach the edit model that owns it.
            if (e.NewValue != null)
            {
                ((TnEditModel)e.NewValue).NeueWerte.TnEditModel = (TnEditModel)e.NewValue;
            }
        }
    }
