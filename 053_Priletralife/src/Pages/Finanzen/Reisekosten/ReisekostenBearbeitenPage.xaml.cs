/*
 * Edits one participant's travel-cost record: a background load reads the record, its meal and
 * travel positions, the cost list, the absence keys and the absences, and hands each piece to
 * LoadDataAsyncPartial with a numeric code that picks the view-model collection it lands in.
 * Routed commands open shared edit dialogs or soft-delete selected entries. Each change is first
 * saved through SavePage and only then mirrored into the view model, after which Calculate
 * recomputes the capped totals on the record. The trip dialog cuts a period around free and
 * absence days and generates travel and, optionally, meal positions per piece. The entity context
 * db is shared by the loader and the handlers, and every query runs inside lock(db).
 */
using Raldero.Components.Dialogs;
using Raldero.Enums;
using Raldero.Reporting.DataProviders.EntityDataProvider;
using Raldero.Types.Enums;

using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Pages;
using Priletra.life.Pages.Finanzen.Reisekosten;
using Priletra.life.Printing;
using Priletra.life.Resources;

using seltania.controlsWPF;

using Microsoft.EntityFrameworkCore;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Priletra.Navigator;

namespace Priletra.life.Pages.Finanzen.Reisekosten
{
    public partial class ReisekostenBearbeitenPage : BasePage
    {
        #region Commands
        /// <summary>
        /// Each command name packs an identifier, a label and a description separated by '|'. The
        /// owner type ties the command to this page.
        /// </summary>
        public static RoutedCommand AddFahrtkostenCommand = new RoutedCommand("Fahrtkosten_ADD|Fahrtkosten hinzufügen|Ermöglicht es Fahrtkosten hinzuzufügen.", typeof(ReisekostenBearbeitenPage));
        /// <summary>
        /// Unlike the other commands this one has no name or owner and is not put into the action
        /// menu. It only switches tabs.
        /// </summary>
        public static RoutedCommand FlipPageCommand = new RoutedCommand();
        public static RoutedCommand EditFahrtkostenCommand = new RoutedCommand("Fahrtkosten_EDIT|Fahrtkosten bearbeiten|Ermöglicht es Fahrtkosten zu bearbeiten.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand DelFahrtkostenCommand = new RoutedCommand("Fahrtkosten_DEL|Fahrtkosten löschen|Ermöglicht es Fahrtkosten zu löschen.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand AddFehlzeitCommand = new RoutedCommand("Fehlzeit_ADD|Fehlzeit hinzufügen|Ermöglicht es Fehlzeiten hinzuzufügen.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand EditFehlzeitCommand = new RoutedCommand("Fehlzeit_EDIT|Fehlzeit bearbeiten|Ermöglicht es Fehlzeiten zu bearbeiten.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand DelFehlzeitCommand = new RoutedCommand("Fehlzeit_DEL|Fehlzeit löschen|Ermöglicht es Fehlzeiten zu löschen.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand AddVerpflegungskostenCommand = new RoutedCommand("Verpflegungskosten_ADD|Verpflegungskosten hinzufügen|Ermöglicht es Verpflegungskosten hinzuzufügen.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand EditVerpflegungskostenCommand = new RoutedCommand("Verpflegungskosten_EDIT|Verpflegungskosten bearbeiten|Ermöglicht es Verpflegungskosten zu bearbeiten.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand DelVerpflegungskostenCommand = new RoutedCommand("Verpflegungskosten_DEL|Verpflegungskosten löschen|Ermöglicht es Verpflegungskosten zu löschen.", typeof(ReisekostenBearbeitenPage));
        public static RoutedCommand CalcTripCommand = new RoutedCommand("Fahrt_CALC|Fahrt eintragen|Erstellt anhand der Fehltage und einiger zusätzlicher Daten die Fahrt-/Verpflegungskosten automatisch.", typeof(ReisekostenBearbeitenPage));
        #endregion

        #region Enums

        /// <summary>
        /// Passed in through the constructor or NavigatedTo and stored on the view model.
        /// </summary>
        public enum PageEditModes
        {
            Add = 0,
            Edit = 1
        }
        #endregion

        #region Fields

        /// <summary>
        /// Taken from the page resources in the constructor, so it is the instance declared in the
        /// page markup, not one created here.
        /// </summary>
        private readonly ReisekostenBearbeitenPageViewModel ViewModel;
        #endregion

        #region Constructors

        /// <summary>
        /// Handlers are attached after InitializeComponent because the three dialogs are created by
        /// it. TnKostenID and the mode only go into the view model here. LoadDataAsync later reads
        /// TnKostenID to pick the record.
        /// </summary>
        public ReisekostenBearbeitenPage(int TnKostenID, PageEditModes EditMode)
        {
            InitializeComponent();
            EditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);
            EditWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(EditWindow_CloseButtonClicked);
            CalcTripWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(CalcTripWindow_CloseButtonClicked);
            CalcTripWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(CalcTripWindow_OkButtonClicked);
            EditFehlzeitWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(EditFehlzeitWindow_CloseButtonClicked);
            EditFehlzeitWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditFehlzeitWindow_OkButtonClicked);

            this.ViewModel = (ReisekostenBearbeitenPageViewModel)FindResource("ViewModel");
            // Lets the view model hand absences it generates to this page, which adds them to the
            // context and saves them.
            this.ViewModel.AddAutoFehlzeiten += AddAutoFehlzeiten;

            this.ViewModel.TnKostenID = TnKostenID;
            this.ViewModel.PageEditMode = EditMode;
        }

        #endregion

        #region Properties

        #region Base

        /// <summary>
        /// Hides the static base member. Both overloads ignore their arguments and always report
        /// mandant scope.
        /// </summary>
        public new static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Mandant;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Mandant;
        }

        #endregion

        #endregion

        #region Events

        #region Base

        /// <summary>
        /// Only an argument array of exactly two elements replaces the values given to the
        /// constructor. Any other length keeps them.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 2)
            {
                // Convert.ToInt32 accepts a boxed number or a numeric string. The mode, by
                // contrast, is cast directly rather than converted.
                ViewModel.TnKostenID = Convert.ToInt32(Params[0]);
                ViewModel.PageEditMode = (PageEditModes)Params[1];
            }
        }

        #endregion

        /// <summary>
        /// Opens the shared cost dialog with a new travel position. See AddFahrtkostenEntry.
        /// </summary>
        private void AddFahrtkostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            AddFahrtkostenEntry();
        }

        private void AddFahrtkostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void FlipPageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The parameter string selects the tab. An unknown string changes nothing. CanExecute
            // rules out null, so ToString never runs on null.
            switch (((object)e.Parameter).ToString())
            {
                case "FEHLZEITEN":
                    FehlzeitenPageItem.IsSelected = true;
                    break;
                case "VERPFLEGUNGSKOSTEN":
                    VerpflegungskostenPageItem.IsSelected = true;
                    break;
                case "FAHRTKOSTEN":
                    FahrtkostenPageItem.IsSelected = true;
                    break;
            }
        }

        private void FlipPageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only when a parameter is given.
            e.CanExecute = e.Parameter != null;
        }

        /// <summary>
        /// The travel and meal edit commands share EditWindow. Its DataContext is the object
        /// EditWindow_OkButtonClicked reads back, so it must be set before Show.
        /// </summary>
        private void EditFahrtkostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            EditWindow.DataContext = ViewModel.SelectedFahrtkosten;
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditFahrtkostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Also guards against a call before the view model is assigned in the constructor.
            e.CanExecute = ViewModel != null && ViewModel.SelectedFahrtkosten != null;
        }

        /// <summary>
        /// Deletion is soft: each selected entry only gets its deleted flag, time and user set, and
        /// LoadDataAsync filters such rows out on the next load.
        /// </summary>
        private void DelFahrtkostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Fahrtkosten löschen", "Fahrtkosten löschen", "Wollen Sie die ausgewählten Fahrtkosten wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                // Every entry in the multi-selection is flagged, not only SelectedFahrtkosten.
                foreach (ReisekostenBearbeitenPageKostenViewModel Item in ViewModel.SelectedFahrtkostenList)
                {
                    TechDatenType tech = Item.DbEntry.TechDaten;
                    tech.Geloescht = true;
                    tech.GeloeschtDatum = DateTime.Now;
                    tech.GeloeschtUser = MainModule.ActUser.Acronym;
                };
                // Entries leave the visible list only after the save reports success.
                if (SavePage(false))
                {
                    // Iterates a copy of the selection, so the loop is unaffected if removing
                    // items changes the selection list.
                    foreach (ReisekostenBearbeitenPageKostenViewModel item in ViewModel.SelectedFahrtkostenList.ToArray())
                    {
                        ViewModel.Fahrtkosten.Remove(item);
                    }
                    // Recomputes the totals without the removed entries.
                    Calculate();
                };
            }
        }

        private void DelFahrtkostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while at least one travel entry is selected.
            e.CanExecute = ViewModel.SelectedFahrtkostenList.Any();
        }

        /// <summary>
        /// Switches to the absences tab first, so the dialog opens over the list it will change.
        /// </summary>
        private void AddFehlzeitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            FehlzeitenPageItem.IsSelected = true;
            // With no absence types loaded, no new absence can get a key, so the command stops
            // here.
            if (ViewModel.FehlzeitArten.Count <= 0)
            {
                Msg.Show("Fehlzeit hinzufügen", "Fehlende Schlüsselbezüge",
                    "Die entsprechenden Anwesenheitsschlüssel wurden noch nicht gesetzt. Daher stehen keine Fehlzeitarten zu Verfügung." +
                    " Der Vorgang wird abgebrochen, setzen Sie die entsprechenden Schlüssel und wiederholen Sie den Vorgang.", MsgButtons.OK, MsgIcons.None,
                    MsgResult.OK);
                return;
            }
            // A count below four only warns. The absence is still created with the types that are
            // there.
            if (ViewModel.FehlzeitArten.Count < 4)
            {
                Msg.Show("Fehlzeit hinzufügen", "Fehlende Schlüsselbezüge",
                    "Die entsprechenden Anwesenheitsschlüssel wurden nur teilweise gesetzt. Daher stehen nicht alle Fehlzeitarten zu Verfügung.", MsgButtons.OK, MsgIcons.None,
                    MsgResult.OK);
            }

            // The new absence is dated today and linked to the record, but it is not in the
            // context yet. EditFehlzeitWindow_OkButtonClicked adds it on confirmation, and the
            // close handler drops it.
            ViewModel.SelectedFehlzeit = new ReisekostenBearbeitenPageFehlzeitViewModel()
            {
                Parent = ViewModel,
                DbEntry = new FahrkostenlistenTnFehlzeiten()
                {
                    Tag = DateTime.Now.Date,
                    FahrkostenlistenTnID = ViewModel.TnKostenID
                }
            };
            EditFehlzeitWindow.Show(EditDialogWindow.EditModes.Add);
        }

        private void AddFehlzeitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditFehlzeitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Editing is refused when the absence's key is not among the loaded absence types.
            if (!ViewModel.FehlzeitArten.Where((x) => ViewModel.SelectedFehlzeit.DbEntry.Schlüssel == x.Schlüssel).Any())
            {
                Msg.Show("Fehlzeit bearbeiten", "Schlüsselbezug fehlt",
                    "Der Anwesenheitsschlüssel dieser Fehlzeit konnte nicht gefunden werden." +
                    " Das kann dadurch kommen, dass die Konfiguration der Anwesenheitsschlüssel im nachhinein geändert wurde. Der Bearbeitungsvorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.None,
                    MsgResult.OK);
                return;
            }
            EditFehlzeitWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditFehlzeitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only with a selected absence.
            e.CanExecute = ViewModel != null && ViewModel.SelectedFehlzeit != null;
        }

        /// <summary>
        /// Same soft-delete pattern as the travel costs: flag every selected absence, save, and
        /// only then remove them from the list.
        /// </summary>
        private void DelFehlzeitCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Fehlzeit löschen", "Fehlzeiten löschen", "Wollen Sie die ausgewählten Fehlzeiten wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                foreach (ReisekostenBearbeitenPageFehlzeitViewModel Item in ViewModel.SelectedFehlzeiten)
                {
                    TechDatenType tech = Item.DbEntry.TechDaten;
                    tech.Geloescht = true;
                    tech.GeloeschtDatum = DateTime.Now;
                    tech.GeloeschtUser = MainModule.ActUser.Acronym;
                };
                if (SavePage(false))
                {
                    foreach (ReisekostenBearbeitenPageFehlzeitViewModel item in ViewModel.SelectedFehlzeiten.ToArray())
                    {
                        ViewModel.Fehlzeiten.Remove(item);
                    }
                    // Recomputes the absence days derived from the remaining list.
                    ViewModel.UpdateFehltage();
                };
            }
        }

        private void DelFehlzeitCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while at least one absence is selected.
            e.CanExecute = ViewModel.SelectedFehlzeiten.Any();
        }

        private void AddVerpflegungskostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Opens the shared cost dialog with a new meal position. See
            // AddVerpflegungskostenEntry.
            AddVerpflegungskostenEntry();
        }

        private void AddVerpflegungskostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void EditVerpflegungskostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Reuses EditWindow. The OK handler tells meal from travel entries by the Art of the
            // bound view model.
            EditWindow.DataContext = ViewModel.SelectedVerpflegungskosten;
            EditWindow.Show(EditDialogWindow.EditModes.Edit);
        }

        private void EditVerpflegungskostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only with a selected meal entry.
            e.CanExecute = ViewModel != null && ViewModel.SelectedVerpflegungskosten != null;
        }

        /// <summary>
        /// Same soft-delete and save-first sequence as the other two delete commands.
        /// </summary>
        private void DelVerpflegungskostenCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (Msg.Show("Verpflegungskosten löschen", "Verpflegungskosten löschen", "Wollen Sie die ausgewählten Verpflegungskosten wirklich löschen?", MsgButtons.YesNo, MsgIcons.Question, MsgResult.No) == MsgResult.Yes)
            {
                foreach (ReisekostenBearbeitenPageKostenViewModel Item in ViewModel.SelectedVerpflegungskostenList)
                {
                    TechDatenType tech = Item.DbEntry.TechDaten;
                    tech.Geloescht = true;
                    tech.GeloeschtDatum = DateTime.Now;
                    tech.GeloeschtUser = MainModule.ActUser.Acronym;
                };
                if (SavePage(false))
                {
                    foreach (ReisekostenBearbeitenPageKostenViewModel item in ViewModel.SelectedVerpflegungskostenList.ToArray())
                    {
                        ViewModel.Verpflegungskosten.Remove(item);
                    }
                    // Meal totals change, so the capped sums are recomputed.
                    Calculate();
                };
            }
        }

        private void DelVerpflegungskostenCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled only while at least one meal entry is selected.
            e.CanExecute = ViewModel.SelectedVerpflegungskostenList.Any();
        }

        private void CalcTripCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Disabled while loading or saving marks the view model busy.
            e.CanExecute = ViewModel != null && !ViewModel.IsBusy;
        }

        /// <summary>
        /// Opens the trip window over the list's period; its OK handler builds the trip and meal
        /// entries.
        /// </summary>
        private void CalcTripCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The dialog starts with a new period built from the record's period and can narrow it
            // from there.
            CalcTripWindow.DataContext = new ReisekostenTripViewModel { Zeitraum = new ZeitraumType(ViewModel.DbEntry.Zeitraum) };
            CalcTripWindow.Show(EditDialogWindow.EditModes.Add);
        }

        #endregion

        #region Base

        /// <summary>
        /// Registers the action menu entries. FlipPageCommand is not among them.
        /// </summary>
        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.ArrowLeft, false, IconColors.Black, IconColors.None, false);
            AddMenuItem(CalcTripCommand, "Fahrt-/Verpflegungskosten automatisch hinzufügen", Icons._new, true, IconColors.Black, IconColors.None, false);
            AddMenuItem(AddFehlzeitCommand, "Fehlzeit hinzufügen", Icons._new, true, IconColors.Black, IconColors.None, false);
            AddMenuItem(EditFehlzeitCommand, "Fehlzeit bearbeiten", Icons.Pencil, false, IconColors.Blue, IconColors.None, false);
            AddMenuItem(DelFehlzeitCommand, "Fehlzeit löschen", Icons.Cross, true, IconColors.Red, IconColors.None, false);

            AddMenuItem(AddFahrtkostenCommand, "Fahrtkosten hinzufügen", Icons._new, true, IconColors.Black, IconColors.None, false);
            AddMenuItem(EditFahrtkostenCommand, "Fahrtkosten bearbeiten", Icons.Pencil, false, IconColors.Blue, IconColors.None, false);
            AddMenuItem(DelFahrtkostenCommand, "Fahrtkosten löschen", Icons.Cross, true, IconColors.Red, IconColors.None, false);

            AddMenuItem(AddVerpflegungskostenCommand, "Verpflegungskosten hinzufügen", Icons._new, true, IconColors.Black, IconColors.None, false);
            AddMenuItem(EditVerpflegungskostenCommand, "Verpflegungskosten bearbeiten", Icons.Pencil, false, IconColors.Blue, IconColors.None, false);
            AddMenuItem(DelVerpflegungskostenCommand, "Verpflegungskosten löschen", Icons.Cross, true, IconColors.Red, IconColors.None, false);
        }

        /// <summary>
        /// Clears the four collections before each load, so a reload does not append to the
        /// previous contents. It always returns true.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Daten werden vom Server abgerufen...");
            ViewModel.Fehlzeiten.Clear();
            ViewModel.Fahrtkosten.Clear();
            ViewModel.Verpflegungskosten.Clear();
            ViewModel.FehlzeitArten.Clear();
            return true;
        }

        /// <summary>
        /// Runs on the BackgroundWorker and always returns null. All results travel through
        /// PartialdataLoaded, whose second argument is the case LoadDataAsyncPartial uses to store
        /// the item.
        /// </summary>
        protected override object LoadDataAsync(System.ComponentModel.BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Called before the first query of every load.
            RenewContext(worker);
            FahrkostenlistenTn data;
            // Every query is wrapped in lock(db), because the same context is used by the save and
            // dialog handlers.
            lock (db)
            {
                // Single throws when the ID matches no row or several rows. The Include loads the
                // cost list that the meal-price calculation later reads through
                // DbEntry.Fahrkostenliste.
                data = db.FahrkostenlistenTn.Include("Fahrkostenliste").Where((x) => x.ID == ViewModel.TnKostenID).Single();
            }
            int? AuftragID = null;
            // Cancellation is checked between the steps. A cancelled load stops with whatever has
            // already been delivered.
            if (worker.CancellationPending)
            {
                return null;
            }
            else
            {
                PartialdataLoaded(data, 0);
            }

            FahrkostenlistenTnPositionen[] VerpflegungPositionen;
            lock (db)
            {
                // Only meal positions of this record that are not flagged deleted are read.
                VerpflegungPositionen = db.FahrkostenlistenTnPositionen.Where((x) => x.FahrkostenlistenTnID == ViewModel.TnKostenID && x.Art == (int)Reisekostenarten.Verpflegungskosten && !x.TechDaten.Geloescht).ToArray();
            }
            foreach (FahrkostenlistenTnPositionen Item in VerpflegungPositionen)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }
                else
                {
                    PartialdataLoaded(Item, 1);
                }
            }
            FahrkostenlistenTnPositionen[] FahrkostenPositionen;
            lock (db)
            {
                // The same filter for travel positions, delivered with code 2.
                FahrkostenPositionen = db.FahrkostenlistenTnPositionen.Where((x) => x.FahrkostenlistenTnID == ViewModel.TnKostenID && x.Art == (int)Reisekostenarten.Fahrtkosten && !x.TechDaten.Geloescht).ToArray();
            }
            foreach (FahrkostenlistenTnPositionen Item in FahrkostenPositionen)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }
                else
                {
                    PartialdataLoaded(Item, 2);
                }
            }
            Fahrkostenlisten KostenListe;
            lock (db)
            {
                // The cost list row is read again here and delivered as KostenListe, which
                // Calculate relies on.
                KostenListe = db.Fahrkostenlisten.Where((x) => x.ID == data.FahrkostenlisteID).Single();
            }
            if (worker.CancellationPending)
            {
                return null;
            }
            else
            {
                PartialdataLoaded(KostenListe, 3);
            }

            IEnumerable<Anwesenheitsschluessel> Schluessels;
            lock (db)
            {
                // A record linked to a participation takes the order from it. Without that link
                // AuftragID stays null.
                if (data.TeilnahmeverlaufID != null)
                {
                    AuftragID = db.Teilnahmeverlauf.Where(x => x.ID == data.TeilnahmeverlaufID).Select(x => x.AuftragID.Value).SingleOrDefault();
                }
                // With an order, the absence keys come from the order-specific table. Otherwise
                // they come from the cost list's mandant. Either way only keys with at least one
                // Fk flag are read, ordered by name.
                if (AuftragID != null)
                {
                    Schluessels = db.AnwesenheitsschluesselMassnahmen.Where(x => x.AuftragID == AuftragID && (x.IstFkUrlaub || x.IstFkEntschuldigt || x.IstFkKrank || x.IstFkSonstige || x.IstFkUnentschuldigt)).OrderBy(x => x.Bezeichnung).ToArray();
                }
                else
                {
                    Schluessels = db.AnwesenheitsschluesselMandanten.Where(x => x.MandantID == KostenListe.MandantID && (x.IstFkUrlaub || x.IstFkEntschuldigt || x.IstFkKrank || x.IstFkSonstige || x.IstFkUnentschuldigt)).OrderBy(x => x.Bezeichnung).ToArray();
                }
            }
            List<ReisekostenBearbeitenPageFehlzeitArtViewModel> EnhancedSchluessels = new List<ReisekostenBearbeitenPageFehlzeitArtViewModel>();
            foreach (Anwesenheitsschluessel Schluessel in Schluessels)
            {
                if (worker.CancellationPending)
                {
                    return null;
                }
                else
                {
                    // Later checks overwrite earlier ones, so for a key with several flags the
                    // last match wins, in the order Sonstige, Urlaub, Unentschuldigt,
                    // Entschuldigt, Krank. For example, a key flagged both Krank and Urlaub
                    // becomes UrlaubFerien. The default only remains when no flag is set, which
                    // the query already rules out.
                    Fehlzeitenarten NewArt = Fehlzeitenarten.NichtUnterstützt;
                    if (Schluessel.IstFkKrank)
                    {
                        NewArt = Fehlzeitenarten.Krank;
                    }
                    if (Schluessel.IstFkEntschuldigt)
                    {
                        NewArt = Fehlzeitenarten.Entschuldigt;
                    }
                    if (Schluessel.IstFkUnentschuldigt)
                    {
                        NewArt = Fehlzeitenarten.Unentschuldigt;
                    }
                    if (Schluessel.IstFkUrlaub)
                    {
                        NewArt = Fehlzeitenarten.UrlaubFerien;
                    }
                    if (Schluessel.IstFkSonstige)
                    {
                        NewArt = Fehlzeitenarten.Sonstige;
                    }
                    // The key's ID is kept as Schlüssel so that absences can be matched to their
                    // type.
                    ReisekostenBearbeitenPageFehlzeitArtViewModel tmpViewModel = new ReisekostenBearbeitenPageFehlzeitArtViewModel()
                    {
                        Bezeichnung = Schluessel.Bezeichnung,
                        Schlüssel = Schluessel.ID,
                        Art = NewArt
                    };
                    EnhancedSchluessels.Add(tmpViewModel);
                    PartialdataLoaded(tmpViewModel, 4);
                }
            }
            // Non-deleted absences in day order, wrapped into view models inside the query.
            ReisekostenBearbeitenPageFehlzeitViewModel[] Fehlzeiten;
            lock (db)
            {
                Fehlzeiten = db.FahrkostenlistenTnFehlzeiten.Where((x) => x.FahrkostenlistenTnID == ViewModel.TnKostenID && x.TechDaten.Geloescht == false).OrderBy((x) => x.Tag).Select((x) => new ReisekostenBearbeitenPageFehlzeitViewModel() { DbEntry = x }).ToArray();
            }
            foreach (ReisekostenBearbeitenPageFehlzeitViewModel fehlzeit in Fehlzeiten)
            {
                // An absence whose key is not among the loaded types gets a placeholder type.
                // Because the placeholder joins EnhancedSchluessels, a second absence with the
                // same key finds it and adds none. This also keeps SingleOrDefault from ever
                // seeing duplicates.
                if (EnhancedSchluessels.SingleOrDefault((x) => x.Schlüssel == fehlzeit.DbEntry.Schlüssel) == null)
                {
                    Anwesenheitsschluessel AddedSchluessel;
                    lock (db)
                    {
                        // The order-specific table is searched first, then the mandant table. The
                        // cast on the first operand gives both operands of ?? the common base
                        // type.
                        AddedSchluessel = (Anwesenheitsschluessel)db.AnwesenheitsschluesselMassnahmen.Where((x) => x.ID == fehlzeit.DbEntry.Schlüssel).SingleOrDefault()
                            ?? db.AnwesenheitsschluesselMandanten.Where((x) => x.ID == fehlzeit.DbEntry.Schlüssel).SingleOrDefault();
                    }
                    // If the key is found in neither table, AddedSchluessel is null and the label
                    // is only the suffix " (Schlüssel wurde entfernt)". Placeholders are always
                    // typed Sonstige.
                    ReisekostenBearbeitenPageFehlzeitArtViewModel NewVM = new ReisekostenBearbeitenPageFehlzeitArtViewModel()
                    {
                        Bezeichnung = AddedSchluessel?.Bezeichnung + " (Schlüssel wurde entfernt)",
                        Schlüssel = fehlzeit.DbEntry.Schlüssel,
                        Art = Fehlzeitenarten.Sonstige
                    };
                    EnhancedSchluessels.Add(NewVM);
                    PartialdataLoaded(NewVM, 4);
                }

                // Parent is set before the absence is delivered.
                fehlzeit.Parent = ViewModel;
                if (worker.CancellationPending)
                {
                    return null;
                }
                else
                {
                    PartialdataLoaded(fehlzeit, 5);
                }
            }
            return null;
        }

        protected override void LoadDataAsyncPartial(System.ComponentModel.BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // The progress value is used as a kind code, not a percentage: 0 is the record, 1 a
            // meal position, 2 a travel position, 3 the cost list, 4 an absence type and 5 an
            // absence.
            switch (PercentageLoaded)
            {
                //Entspricht Daten zu KostenEintrag
                case 0:
                    // The record arrives first, before any position is wrapped with the view model
                    // as parent.
                    ViewModel.DbEntry = (FahrkostenlistenTn)PartialLoadedData;
                    break;
                case 1:
                    ViewModel.Verpflegungskosten.Add(new ReisekostenBearbeitenPageKostenViewModel(ViewModel, (FahrkostenlistenTnPositionen)PartialLoadedData));
                    break;
                case 2:
                    ViewModel.Fahrtkosten.Add(new ReisekostenBearbeitenPageKostenViewModel(ViewModel, (FahrkostenlistenTnPositionen)PartialLoadedData));
                    break;
                case 3:
                    ViewModel.KostenListe = (Fahrkostenlisten)PartialLoadedData;
                    break;
                case 4:
                    ViewModel.FehlzeitArten.Add((ReisekostenBearbeitenPageFehlzeitArtViewModel)PartialLoadedData);
                    break;
                case 5:
                    ViewModel.Fehlzeiten.Add((ReisekostenBearbeitenPageFehlzeitViewModel)PartialLoadedData);
                    break;
            }
        }

        /// <summary>
        /// Returning false on Retry starts the load again. Every other path returns true.
        /// </summary>
        protected override bool LoadDataAsyncComplete(System.ComponentModel.BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                MsgResult Result = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden, MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Cancel, Exception);
                // Cancel and Ignore clear the busy state. Retry returns false, which reloads.
                if (Result == MsgResult.Cancel || Result == MsgResult.Ignore)
                {
                    ViewModel.ClearBusy();
                }
                else if (Result == MsgResult.Retry)
                {
                    return false;
                }
            }
            else if (Canceled)
            {
                // A cancelled load only clears the busy state and leaves the partial collections
                // as they are.
                ViewModel.ClearBusy();
            }
            else
            {
                ViewModel.ClearBusy();
                // The summary is refreshed only after a complete, error-free load.
                ViewModel.UpdateSummaryPage();
            }
            return true;
        }

        /// <summary>
        /// Each pass marks the page busy and saves under the context lock. With Cancel set, nothing
        /// is written but the result is still true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy(Strings.BusySaveData);
                try
                {
                    if (!Cancel)
                    {
                        lock (db)
                        {
                            db.SaveChanges();
                        }
                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (Exception e)
                {
                    // The busy state is cleared before the error dialog and set again at the top
                    // of the next pass.
                    ViewModel.ClearBusy();
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.RetryCancelIgnore, MsgIcons.Error, MsgResult.Cancel, e))
                    {
                        // Ignore reports success although SaveChanges failed, so the changes stay
                        // pending in the context.
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        // Retry and any other answer run the save again.
                        default:
                            continue;
                    }
                }
            }
        }

        #endregion

        #region DataCreation

        /// <summary>
        /// Switches to the travel tab. The new position is not in the context until
        /// EditWindow_OkButtonClicked adds it in Add mode.
        /// </summary>
        private void AddFahrtkostenEntry()
        {
            FahrtkostenPageItem.IsSelected = true;
            ReisekostenBearbeitenPageKostenViewModel NewVM = new ReisekostenBearbeitenPageKostenViewModel(ViewModel, new FahrkostenlistenTnPositionen()
            {
                Art = (int)Reisekostenarten.Fahrtkosten,
                Zeitraum = new ZeitraumType(ViewModel.DbEntry.Zeitraum),
                FahrkostenlistenTnID = ViewModel.TnKostenID
            });
            // Derived values are computed before the dialog shows the entry.
            NewVM.CalculateValues();
            EditWindow.DataContext = NewVM;
            EditWindow.Show(EditDialogWindow.EditModes.Add);
        }

        /// <summary>
        /// Same as AddFahrtkostenEntry, but with the meal type and tab.
        /// </summary>
        private void AddVerpflegungskostenEntry()
        {
            VerpflegungskostenPageItem.IsSelected = true;
            ReisekostenBearbeitenPageKostenViewModel NewVM = new ReisekostenBearbeitenPageKostenViewModel(ViewModel, new FahrkostenlistenTnPositionen()
            {
                Art = (int)Reisekostenarten.Verpflegungskosten,
                Zeitraum = new ZeitraumType(ViewModel.DbEntry.Zeitraum),
                FahrkostenlistenTnID = ViewModel.TnKostenID
            });
            NewVM.CalculateValues();
            EditWindow.DataContext = NewVM;
            EditWindow.Show(EditDialogWindow.EditModes.Add);
        }
        #endregion

        #region Comands
        private void EditWindow_CloseButtonClicked(Object sender, EditDialogWindow e)
        {
            e.Close();
        }

        /// <summary>
        /// Handles both travel and meal entries for both modes. Add mode puts the entity into the
        /// context and appends and selects the view model in the list matching its Art.
        /// </summary>
        private void EditWindow_OkButtonClicked(Object sender, EditDialogWindow e)
        {
            ReisekostenBearbeitenPageKostenViewModel NewVM = (ReisekostenBearbeitenPageKostenViewModel)EditWindow.DataContext;
            if (e.EditMode == EditDialogWindow.EditModes.Add)
            {
                db.FahrkostenlistenTnPositionen.Add(NewVM.DbEntry);
            }
            if (EditWindow.EditMode == EditDialogWindow.EditModes.Add)
            {
                // Anything that is not a travel position goes to the meal list.
                if (NewVM.Art == Reisekostenarten.Fahrtkosten)
                {
                    ViewModel.SelectedFahrtkosten = NewVM;
                    ViewModel.Fahrtkosten.Add(ViewModel.SelectedFahrtkosten);
                }
                else
                {
                    ViewModel.SelectedVerpflegungskosten = NewVM;
                    ViewModel.Verpflegungskosten.Add(ViewModel.SelectedVerpflegungskosten);
                }
            }
            // Totals are recomputed before SavePage, so the new sums on the record are pending
            // when it saves.
            Calculate();
            // On success the selected entries refresh and the dialog closes. On failure the dialog
            // stays open.
            if (SavePage(false))
            {
                ViewModel.SelectedVerpflegungskosten?.Refresh();
                ViewModel.SelectedFahrtkosten?.Refresh();
                e.Close();
            }
            else if (e.EditMode == EditDialogWindow.EditModes.Add)
            {
                if (NewVM.Art == Reisekostenarten.Fahrtkosten)
                {
                    ViewModel.Fahrtkosten.Remove(ViewModel.SelectedFahrtkosten);
                }
                else
                {
                    ViewModel.Verpflegungskosten.Remove(ViewModel.SelectedVerpflegungskosten);
                }
                Calculate();
            }
        }

        private void CalcTripWindow_CloseButtonClicked(Object sender, EditDialogWindow e)
        {

        }
        /// <summary>
        /// The Von/Bis check runs first. An invalid period shows a message and leaves the dialog
        /// open.
        /// </summary>
        private void CalcTripWindow_OkButtonClicked(Object sender, EditDialogWindow e)
        {
            ReisekostenTripViewModel NewVM = (ReisekostenTripViewModel)CalcTripWindow.DataContext;
            List<ZeitraumType> BaseZeiträume = new List<ZeitraumType>();
            if (NewVM.Zeitraum.Von == null || NewVM.Zeitraum.Bis == null || NewVM.Zeitraum.Bis < NewVM.Zeitraum.Von)
            {
                Msg.Show("Fahrt eintragen", "ungültiger Zeitraum", "Bitte geben sie einen gültigen Zeitraum ein.", MsgButtons.OK);
                return;
            }
            // Only a business trip with home trips on free or absence days is split. Every other
            // case uses the whole period as one piece.
            if (NewVM.IstDienstreise && (NewVM.HeimfahrtFürFreieTage || NewVM.HeimfahrtFürFehltage))
            {
                ZeitraumType ActZeitraum = new ZeitraumType(NewVM.Zeitraum);
                // Free days and absence dates merged, without duplicates and in ascending order.
                // The sort is what makes the break below correct.
                DateTime[] FehlDays = ViewModel.FreieTage.Concat(ViewModel.Fehlzeiten.Select(x => x.DbEntry.Tag.Date)).Distinct().OrderBy(x => x).ToArray();
                for (int i = 0; i < FehlDays.Length; i++)
                {
                    DateTime FDay = FehlDays[i];
                    // A day cuts the period only if its kind is selected: free days with
                    // HeimfahrtFürFreieTage, absence days with HeimfahrtFürFehltage.
                    if ((NewVM.HeimfahrtFürFreieTage && ViewModel.FreieTage.Contains(FDay)) || (NewVM.HeimfahrtFürFehltage && ViewModel.Fehlzeiten.Any(x => x.DbEntry.Tag.Date == FDay)))
                    {
                        // The days are sorted, so once one lies past the end, so do all later
                        // ones.
                        if (ActZeitraum.Bis.Value < FDay)
                        {
                            break;
                        }
                        else if (ActZeitraum.Von.Value.Date <= FDay)
                        {
                            if (ActZeitraum.Von.Value.Date < FDay)
                            {
                                // The piece ends at midnight of the previous day, so the time of
                                // day of the original start is kept but no end time is.
                                BaseZeiträume.Add(new ZeitraumType(ActZeitraum.Von, FDay.AddDays(-1)));
                            }
                            ActZeitraum.Von = FDay.AddDays(1);
                        }
                    }
                }
                // The remaining tail is added only when its end does not lie before its start. A
                // tail of exactly one day is kept.
                if (ActZeitraum.Bis >= ActZeitraum.Von)
                {
                    BaseZeiträume.Add(ActZeitraum);
                }
            }
            else
            {
                BaseZeiträume.Add(new ZeitraumType(NewVM.Zeitraum));
            }

            List<ReisekostenBearbeitenPageKostenViewModel> NewVMs = new List<ReisekostenBearbeitenPageKostenViewModel>();
            foreach (ZeitraumType BaseZeitraum in BaseZeiträume)
            {
                ZeitraumType Zeitraum = BaseZeitraum;
                ReisekostenBearbeitenPageKostenViewModel NewTrip = new ReisekostenBearbeitenPageKostenViewModel(ViewModel, new FahrkostenlistenTnPositionen()
                {
                    Bezeichnung = NewVM.IstDienstreise ? "Hin- und Rückfahrt" : "Fahrtkostenerstattung",
                    Art = (int)Reisekostenarten.Fahrtkosten,
                    Beförderungsmittel = (int)NewVM.Beförderungsmittel,
                    Zeitraum = new ZeitraumType(Zeitraum),
                    FahrkostenlistenTnID = ViewModel.TnKostenID
                });
                NewTrip.Lastkm = NewVM.GesamtStrecke;
                // Bicycle and motorbike are billed per kilometre at KmPreis. Every other means
                // uses the dialog's count and price.
                switch (NewVM.Beförderungsmittel)
                {
                    case Fahrtkostenarten.Fahrrad:
                    case Fahrtkostenarten.Kraftrad:
                        if (NewVM.IstDienstreise)
                        {
                            // For a business trip: two trips of half the total distance each. For
                            // example, 60 km gives 2 and 30.
                            NewTrip.Anzahl1 = 2;
                            NewTrip.Anzahl2 = NewVM.GesamtStrecke / 2;
                        }
                        else
                        {
                            TimeSpan GesamtZeitraum = Zeitraum.Bis.Value.Date - Zeitraum.Von.Value.Date;
                            // Excluded days are counted from the start date up to and including
                            // the end date. The upper bound is exclusive of the day after, so no
                            // day past the range is counted.
                            int FehltageWährenddessen = ViewModel.FreieTage.Concat(ViewModel.Fehlzeiten.Select(x => x.DbEntry.Tag)).Where(x => x >= Zeitraum.Von.Value.Date && x < Zeitraum.Bis.Value.Date.AddDays(1)).Distinct().Count();
                            // Daily commuting: calendar days in the piece minus excluded days, but
                            // at least 1. Example: days 1 to 10 with two excluded days gives 9 + 1
                            // − 2 = 8 days at the full distance.
                            NewTrip.Anzahl1 = Math.Max(1, GesamtZeitraum.TotalDays + 1 - FehltageWährenddessen);
                            NewTrip.Anzahl2 = NewVM.GesamtStrecke;
                        }
                        NewTrip.Anzahl3 = 0;
                        NewTrip.Anzahl4 = 0;
                        NewTrip.Einzelpreis = NewVM.KmPreis;
                        break;
                    default:
                        NewTrip.Anzahl1 = NewVM.Anzahl;
                        NewTrip.Anzahl2 = 0;
                        NewTrip.Anzahl3 = 0;
                        NewTrip.Anzahl4 = 0;
                        NewTrip.Einzelpreis = NewVM.Preis;
                        break;
                }
                // Derived values are computed after counts and price are set.
                NewTrip.CalculateValues();
                NewVMs.Add(NewTrip);

                // The meal entry uses the period stored on the travel position just built.
                Zeitraum = NewTrip.DbEntry.Zeitraum;
                //Addiere zum Fahrkosteneintrag den Verpflegungskosteneintrag, wenn dies gewünscht ist.
                if (NewVM.IstDienstreise && NewVM.MitVerpflegungskosten)
                {
                    ReisekostenBearbeitenPageKostenViewModel NewVerpfl = new ReisekostenBearbeitenPageKostenViewModel(ViewModel, new FahrkostenlistenTnPositionen()
                    {
                        Bezeichnung = NewVM.BezeichnungVerpflegung,
                        Art = (int)Reisekostenarten.Verpflegungskosten,
                        Zeitraum = Zeitraum,
                        FahrkostenlistenTnID = ViewModel.TnKostenID
                    });
                    // Includes times of day. The D1/D2 and same-day A rules below measure hours
                    // with it.
                    TimeSpan GesamtZeitraum = Zeitraum.Bis.Value - Zeitraum.Von.Value;
                    switch (NewVM.VerpflAbrechnungsart)
                    {
                        case AbrechnungsartenVerpflegung.Pauschal:
                            int Fehltage = ViewModel.FreieTage.Concat(ViewModel.Fehlzeiten.Select(x => x.DbEntry.Tag)).Where(x => x >= Zeitraum.Von.Value.Date && x < Zeitraum.Bis.Value.Date.AddDays(1)).Distinct().Count();
                            // Flat rate: calendar days minus excluded days, not below 0. Example:
                            // days 1 to 5 with one excluded day gives 4 + 1 − 1 = 4.
                            NewVerpfl.Anzahl1 = Math.Max(0, (Zeitraum.Bis.Value.Date - Zeitraum.Von.Value.Date).TotalDays + 1 - Fehltage);
                            NewVerpfl.Anzahl2 = 0;
                            NewVerpfl.Anzahl3 = 0;
                            NewVerpfl.Anzahl4 = 0;
                            break;
                        case AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA:
                            DateTime[] FehlTage = ViewModel.FreieTage.Concat(ViewModel.Fehlzeiten.Select(x => x.DbEntry.Tag)).Where(x => x >= Zeitraum.Von.Value.Date && x < Zeitraum.Bis.Value.Date.AddDays(1)).Distinct().ToArray();
                            // Here the count is the date difference without +1, minus excluded
                            // days. It drops by one more when the start has a time of day and its
                            // day is not excluded. Example: day 1 08:00 to day 3 18:00 with no
                            // exclusions gives 2, then 1.
                            NewVerpfl.Anzahl1 = (Zeitraum.Bis.Value.Date - Zeitraum.Von.Value.Date).TotalDays - FehlTage.Length;
                            if (NewVerpfl.Anzahl1 > 0 && Zeitraum.Von.Value > Zeitraum.Von.Value.Date && !FehlTage.Contains(Zeitraum.Von.Value.Date))
                            {
                                NewVerpfl.Anzahl1--;
                            }

                            // On a single day, 14 to under 24 hours counts one unit in Anzahl2.
                            if (Zeitraum.Von.Value.Date == Zeitraum.Bis.Value.Date)
                            {
                                if (GesamtZeitraum.TotalHours < 24 && GesamtZeitraum.TotalHours >= 14)
                                {
                                    NewVerpfl.Anzahl2 = 1;
                                }
                                else
                                {
                                    NewVerpfl.Anzahl2 = 0;
                                }
                            }
                            else
                            {
                                // Over several days, the hours from the start to the earlier of
                                // the end and the next midnight form SubBy12. The hours from the
                                // later of the start and the end day's midnight up to the end form
                                // SubBonus.
                                TimeSpan HoursFrom13To12 = (Zeitraum.Bis.Value < Zeitraum.Von.Value.AddDays(1).Date ? Zeitraum.Bis.Value : Zeitraum.Von.Value.AddDays(1).Date) - Zeitraum.Von.Value;
                                Double SubBy12 = HoursFrom13To12.TotalHours;
                                Double SubBonus = (Zeitraum.Bis.Value - (Zeitraum.Von.Value < Zeitraum.Bis.Value.Date ? Zeitraum.Bis.Value.Date : Zeitraum.Von.Value)).TotalHours;
                                NewVerpfl.Anzahl2 = 0;
                                // Each edge day not excluded and lasting 14 to under 24 hours adds
                                // one. Example: day 1 08:00 to day 3 18:00 gives 16 and 18 hours,
                                // so Anzahl2 = 2.
                                if (!FehlTage.Contains(Zeitraum.Von.Value.Date) && SubBy12 < 24 && SubBy12 >= 14)
                                {
                                    NewVerpfl.Anzahl2++;
                                }
                                if (!FehlTage.Contains(Zeitraum.Bis.Value.Date) && SubBonus < 24 && SubBonus >= 14)
                                {
                                    NewVerpfl.Anzahl2++;
                                }
                            }

                            if (Zeitraum.Von.Value.Date == Zeitraum.Bis.Value.Date)
                            {
                                // A single day of 8 to under 14 hours gives one unit in Anzahl3.
                                if (GesamtZeitraum.TotalHours < 14 && GesamtZeitraum.TotalHours >= 8)
                                {
                                    NewVerpfl.Anzahl3 = 1;
                                }
                                else
                                {
                                    NewVerpfl.Anzahl3 = 0;
                                }
                            }
                            else
                            {
                                TimeSpan HoursFrom10To12 = (Zeitraum.Bis.Value < Zeitraum.Von.Value.AddDays(1).Date ? Zeitraum.Bis.Value : Zeitraum.Von.Value.AddDays(1).Date) - Zeitraum.Von.Value;
                                Double SubBy12 = HoursFrom10To12.TotalHours;

                                // For this count the end-day span is measured from the end day's
                                // midnight.
                                TimeSpan HoursFrom12To10 = Zeitraum.Bis.Value - Zeitraum.Bis.Value.Date;
                                Double SubBonus = HoursFrom12To10.TotalHours;

                                NewVerpfl.Anzahl3 = 0;

                                // Edge days not excluded with 8 to under 14 hours add one each. In
                                // the example above, 16 and 18 hours add nothing.
                                if (!FehlTage.Contains(Zeitraum.Von.Value.Date) && SubBy12 < 14 && SubBy12 >= 8)
                                {
                                    NewVerpfl.Anzahl3++;
                                }
                                if (!FehlTage.Contains(Zeitraum.Bis.Value.Date) && SubBonus < 14 && SubBonus >= 8)
                                {
                                    NewVerpfl.Anzahl3++;
                                }
                            }
                            NewVerpfl.Anzahl4 = 0;
                            break;
                        // D1 and D2 ignore free and absence days. Under 8 hours in total nothing
                        // is counted.
                        case AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD1:
                        case AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageD2:
                            if (GesamtZeitraum.TotalHours < 8)
                            {
                                NewVerpfl.Anzahl1 = 0;
                                NewVerpfl.Anzahl2 = 0;
                                NewVerpfl.Anzahl3 = 0;
                                NewVerpfl.Anzahl4 = 0;
                            }
                            else
                            {
                                // A single day of at least 8 hours gives one unit in Anzahl3.
                                if (Zeitraum.Von.Value.Date == Zeitraum.Bis.Value.Date)
                                {
                                    NewVerpfl.Anzahl1 = 0;
                                    NewVerpfl.Anzahl2 = 0;
                                    NewVerpfl.Anzahl3 = 1;
                                    NewVerpfl.Anzahl4 = 0;
                                }
                                else
                                {
                                    //Beförderung an einem Tag, Um 16 Uhr angefangen, nochmal am nächsten Tag um 8Uhr angefangen - Dann sind die Verpflegungskosten am zweiten Tag wieder am Anfang zu berechnen.
                                    if (GesamtZeitraum.TotalHours < 16)
                                    {
                                        // A span under 16 hours that starts at 16:00 or later and
                                        // ends before 08:00 counts one unit in Anzahl3. This break
                                        // leaves the switch, so the counts below are not applied.
                                        // Example: day 1 18:00 to day 2 06:00 is 12 hours and
                                        // gives Anzahl3 = 1.
                                        if (Zeitraum.Von.Value.Hour >= 16 && Zeitraum.Bis.Value.Hour < 8)
                                        {
                                            NewVerpfl.Anzahl1 = 0;
                                            NewVerpfl.Anzahl2 = 0;
                                            NewVerpfl.Anzahl3 = 1;
                                            NewVerpfl.Anzahl4 = 0;
                                            break;
                                        }
                                    }
                                    // Otherwise: the date difference, minus one if the start has a
                                    // time, plus one Anzahl2 unit for each edge with a time.
                                    // Example: day 1 08:00 to day 3 18:00 gives Anzahl1 = 1 and
                                    // Anzahl2 = 2.
                                    NewVerpfl.Anzahl1 = (Zeitraum.Bis.Value.Date - Zeitraum.Von.Value.Date).TotalDays;
                                    if (NewVerpfl.Anzahl1 > 0 && Zeitraum.Von.Value > Zeitraum.Von.Value.Date)
                                    {
                                        NewVerpfl.Anzahl1--;
                                    }
                                    NewVerpfl.Anzahl2 = 0;
                                    if (Zeitraum.Von.Value > Zeitraum.Von.Value.Date)
                                    {
                                        NewVerpfl.Anzahl2++;
                                    }
                                    if (Zeitraum.Bis.Value > Zeitraum.Bis.Value.Date)
                                    {
                                        NewVerpfl.Anzahl2++;
                                    }
                                    NewVerpfl.Anzahl3 = 0;
                                    NewVerpfl.Anzahl4 = 0;
                                };
                            }
                            break;
                    }
                    // The whole amount goes into Einzelpreis, with null counts and prices taken as
                    // 0. The counts follow the dialog's method, but whether Anzahl2 and Anzahl3
                    // are priced, and with price 3 or 4, depends on the cost list's own setting.
                    // Example: method A with counts 1, 2 and 0 and prices 28 and 14 gives 28 + 2 ×
                    // 14 = 56.
                    NewVerpfl.Einzelpreis = ((decimal)NewVerpfl.Anzahl1.GetValueOrDefault() * ViewModel.DbEntry.Fahrkostenliste.VerpflPreis1.GetValueOrDefault())
                        + (ViewModel.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.Pauschal ? 0 : ((decimal)NewVerpfl.Anzahl2.GetValueOrDefault() * ViewModel.DbEntry.Fahrkostenliste.VerpflPreis2.GetValueOrDefault()) + ((decimal)NewVerpfl.Anzahl3.GetValueOrDefault() * (ViewModel.DbEntry.Fahrkostenliste.VerpflAbrechnungsart == (int)AbrechnungsartenVerpflegung.PauschalDreigeteiltMitTageA ? ViewModel.DbEntry.Fahrkostenliste.VerpflPreis3.GetValueOrDefault() : ViewModel.DbEntry.Fahrkostenliste.VerpflPreis4.GetValueOrDefault())));
                    NewVerpfl.CalculateValues();
                    NewVMs.Add(NewVerpfl);
                }
            }
            // All generated positions go into the context and are saved together. Only after a
            // successful save do they appear in the lists and totals.
            lock (db)
            {
                foreach (ReisekostenBearbeitenPageKostenViewModel NewCostPoint in NewVMs)
                {
                    db.FahrkostenlistenTnPositionen.Add(NewCostPoint.DbEntry);
                }

                if (SavePage())
                {
                    foreach (ReisekostenBearbeitenPageKostenViewModel NewCostPoint in NewVMs)
                    {
                        if (NewCostPoint.Art == Reisekostenarten.Fahrtkosten)
                        {
                            ViewModel.Fahrtkosten.Add(NewCostPoint);
                        }
                        else if (NewCostPoint.Art == Reisekostenarten.Verpflegungskosten)
                        {
                            ViewModel.Verpflegungskosten.Add(NewCostPoint);
                        }
                    }
                    Calculate();
                }
            }
            // The dialog closes whether or not the save succeeded.
            CalcTripWindow.Close();
        }

        /// <summary>
        /// Edit mode undoes changes made in the dialog on the tracked entity. Add mode drops the
        /// new absence, which was never put into the context.
        /// </summary>
        private void EditFehlzeitWindow_CloseButtonClicked(Object sender, EditDialogWindow e)
        {
            if (EditFehlzeitWindow.EditMode == EditDialogWindow.EditModes.Edit)
            {
                db.RejectChanges(ViewModel.SelectedFehlzeit.DbEntry);
            }
            else
            {
                ViewModel.SelectedFehlzeit = null;
            }
        }

        private void EditFehlzeitWindow_OkButtonClicked(Object sender, EditDialogWindow e)
        {
            // Days outside the billing period, compared without time, ask for confirmation.
            // Cancel, also the default, returns with the dialog open, and any other answer
            // continues with the save.
            if (!ViewModel.Abrechnungszeitraum.WithoutTime().Contains(ViewModel.SelectedFehlzeit.DbEntry.Tag))
            {
                string title = "Fehlzeit";
                string message = "Fehlerhafte Fehlzeit";
                if (Msg.Show(title, message, $"Das Datum der Fehlzeit ({ViewModel.SelectedFehlzeit.DbEntry.Tag.ToShortDateString()}) liegt nicht im Abrechnungszeitraum ({ViewModel.DbEntry.Zeitraum.ToString()}). " +
                    "Dies ist normalerweise nicht sinnvoll. Korrigieren Sie das Datum oder ignorieren Sie diese Meldung, wenn die Fehlzeit in diesem Zeitraum mit abgerechnet werden soll.", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Cancel) == MsgResult.Cancel)
                {
                    return;
                }
            }
            // Only in Add mode does the absence enter the context, just before saving.
            if (EditFehlzeitWindow.EditMode == EditDialogWindow.EditModes.Add)
            {
                db.FahrkostenlistenTnFehlzeiten.Add(ViewModel.SelectedFehlzeit.DbEntry);
            }
            // On success a new absence is placed into the list by date, the dialog closes and the
            // absence days are recomputed. On failure the dialog stays open.
            if (SavePage())
            {
                if (EditFehlzeitWindow.EditMode == EditDialogWindow.EditModes.Add)
                {
                    ViewModel.InsertOrderedFehlzeit(ViewModel.SelectedFehlzeit);
                }
                ViewModel.SelectedFehlzeit.Refresh();
                EditFehlzeitWindow.Close();
                ViewModel.UpdateFehltage();
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Selected entries are recomputed first, so their Gesamtpreis is current before the sums.
        /// KostenListe must already be loaded.
        /// </summary>
        private void Calculate()
        {
            ViewModel.SelectedFahrtkosten?.CalculateValues();
            ViewModel.SelectedVerpflegungskosten?.CalculateValues();
            decimal GesamtVerpflegungskosten = ViewModel.Verpflegungskosten.Select((x) => x.DbEntry.Gesamtpreis ?? 0).Sum();
            // Without a meal cap, int.MaxValue is the bound, so nothing is cut. With one, the meal
            // sum is cut to it.
            if (GesamtVerpflegungskosten > (ViewModel.KostenListe.VerpflPreisMaxAbrechnung ?? int.MaxValue))
            {
                GesamtVerpflegungskosten = ViewModel.KostenListe.VerpflPreisMaxAbrechnung.Value;
            }
            decimal GesamtFahrtkosten;
            // The km cap applies only when set and above 0, and only to per-kilometre entries.
            // Other travel entries are added uncapped. Example: km entries of 120 with a cap of
            // 100 plus 30 others give 130.
            if (ViewModel.KostenListe.KmPreisMaxAbrechnung == null || ViewModel.KostenListe.KmPreisMaxAbrechnung <= 0)
            {
                GesamtFahrtkosten = ViewModel.Fahrtkosten.Where((x) => x.IsKMkosten).Select((x) => x.DbEntry.Gesamtpreis ?? 0).Sum();
            }
            else
            {
                GesamtFahrtkosten = Math.Min(ViewModel.KostenListe.KmPreisMaxAbrechnung.Value, ViewModel.Fahrtkosten.Where((x) => x.IsKMkosten).Select((x) => x.DbEntry.Gesamtpreis ?? 0).Sum());
            }
            GesamtFahrtkosten = GesamtFahrtkosten + (ViewModel.Fahrtkosten.Where((x) => !x.IsKMkosten).Select((x) => x.DbEntry.Gesamtpreis ?? 0).Sum());
            decimal GesamtKosten = GesamtVerpflegungskosten + GesamtFahrtkosten;
            // The record is written, and the participant overview page marked for reload, only
            // when a total actually changed. The summary is always refreshed.
            if (ViewModel.DbEntry.GesamtVerpflKosten != GesamtVerpflegungskosten || ViewModel.DbEntry.GesamtFahrkosten != GesamtFahrtkosten || ViewModel.DbEntry.Gesamtsumme != GesamtKosten)
            {
                ViewModel.DbEntry.GesamtVerpflKosten = GesamtVerpflegungskosten;
                ViewModel.DbEntry.GesamtFahrkosten = GesamtFahrtkosten;
                ViewModel.DbEntry.Gesamtsumme = GesamtKosten;
                BasePage.MustReload(typeof(ReisekostenTnPage), null);
            }
            ViewModel.UpdateSummaryPage();
        }

        public override void Print(bool Preview, bool Design)
        {
            Dictionary<string, object> Parameters = new Dictionary<string, object>();
            EntityDataProvider.NavigationProperties PrintData = EntityDataProvider.NavigationProperties.GetAllProperties("Reisekosten", ViewModel.GetType(), 6);
            // Single needs exactly one participation matching the record's TeilnahmeverlaufID.
            PersonenBase Tn = db.Teilnahmeverlauf.Where(x => x.ID == ViewModel.DbEntry.TeilnahmeverlaufID).Select(x => x.Teilnehmer).Single();
            Parameters.Add("Teilnehmer.Name", Tn.Name.ToString());
            Parameters.Add("Teilnehmer.Vorname", Tn.Name.Vorname);
            Parameters.Add("Teilnehmer.Nachname", Tn.Name.Nachname);
            Parameters.Add("Teilnehmer.Anrede", Tn.Name.Anrede);
            Parameters.Add("Teilnehmer.Geburtsdatum", Tn.Geburtsdatum);
            // The cast to a nullable enum lets a missing value fall to the empty string. Known
            // values map to M, W or X.
            Parameters.Add("Teilnehmer.Geschlecht", ((Geschlecht?)Tn.Geschlecht) switch
            {
                Geschlecht.Männlich => "M",
                Geschlecht.Weiblich => "W",
                Geschlecht.Sonstige => "X",
                _ => string.Empty
            });
            Print(PrintDocument.Reisekosten, ViewModel, PrintData, Parameters, Preview, Design);
        }

        /// <summary>
        /// Raised by the view model. The absences enter the context together and are placed into
        /// the list by date only if the save succeeds. The summary is refreshed either way.
        /// </summary>
        private void AddAutoFehlzeiten(IEnumerable<ReisekostenBearbeitenPageFehlzeitViewModel> FehlzeitenToAdd)
        {
            foreach (ReisekostenBearbeitenPageFehlzeitViewModel fehlzeit in FehlzeitenToAdd)
            {
                db.FahrkostenlistenTnFehlzeiten.Add(fehlzeit.DbEntry);
            }
            if (SavePage())
            {
                foreach (ReisekostenBearbeitenPageFehlzeitViewModel fehlzeit in FehlzeitenToAdd)
                {
                    ViewModel.InsertOrderedFehlzeit(fehlzeit);
                }
            }
            ViewModel.UpdateSummaryPage();
        }
        #endregion
    }
}
