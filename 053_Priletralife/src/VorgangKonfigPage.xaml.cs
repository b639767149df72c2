/*
 * Lets the user maintain one of three lookup lists for cases (statuses, contact kinds or
 * status-change reasons), chosen by the mode passed to the constructor. Records are loaded on the
 * base page's background worker in pages of 20 and streamed into an observable collection that
 * backs the SiteData view source. In reason mode the full status list is also published to the
 * StatusVS resource. Statuses and contact kinds are added through a text prompt and go straight
 * into the shared db context, while reasons go through the edit dialog, whose OK handler saves the
 * page at once. SaveData writes all pending context changes and then clears the listing caches
 * touched by the save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Data;
using System.Windows.Input;
using seltania.controlsWPF;
using Raldero.Components.UI;
using Raldero.Components.Dialogs;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;

namespace Priletra.life
{
    public partial class VorgangKonfigPage : BasePage
    {
        /// <summary>
        /// The three commands are static, so one instance is shared by every page of this type; the
        /// toolbar entries created in ActivateActionMenu invoke them.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("Entry_ADD|Konfiguration hinzufügen|Ermöglicht es eine Konfiguration hinzuzufügen.", typeof(VorgangKonfigPage));
        public static RoutedCommand EditCommand = new RoutedCommand("Entry_EDIT|Konfiguration bearbeiten|Ermöglicht es eine Konfiguration zu bearbeiten.", typeof(VorgangKonfigPage));
        public static RoutedCommand DelCommand = new RoutedCommand("Entry_DEL|Konfiguration löschen|Ermöglicht es eine Konfiguration zu löschen.", typeof(VorgangKonfigPage));

        /// <summary>
        /// Looked up from the page resources in the constructor; its Source is DataCollection, so
        /// entries added to that collection appear in whatever binds to SiteData.
        /// </summary>
        private readonly CollectionViewSource SiteData;

        /// <summary>
        /// Selects which lookup list the page edits; it drives the button captions, the add prompt,
        /// the load query and the entity type that the edit dialog adds.
        /// </summary>
        public enum PageKonfigMode
        {
            Status,
            Kontaktart,
            StatusWechselGründe
        }

        #region Private Variablen

        /// <summary>
        /// Holds entities of whichever type the mode selects, hence object items; it is filled by
        /// LoadDataAsyncPartial and by the add paths.
        /// </summary>
        private readonly ObservableCollection<object> DataCollection = new ObservableCollection<object>();

        #endregion Private Variablen

        #region Konstruktoren

        public VorgangKonfigPage(PageKonfigMode PageKonfigMode)
        {
            InitializeComponent();
            // Attached before anything else so that the edit dialog used in reason mode reports
            // its close and OK clicks to this page.
            EditWindow.CloseButtonClicked += new EditDialogWindow.CloseButtonClickedEventHandler(EditWindow_CloseButtonClicked);
            EditWindow.OkButtonClicked += new EditDialogWindow.OkButtonClickedEventHandler(EditWindow_OkButtonClicked);

            // The mode is read later by the menu, loading and add code, so it has to be set here
            // before any of those run.
            this.PageMode = PageKonfigMode;
            // FindResource throws if the key is missing, so the page's XAML must define a
            // CollectionViewSource named SiteData.
            this.SiteData = (CollectionViewSource)FindResource("SiteData");
            this.SiteData.Source = DataCollection;
        }

        #endregion Konstruktoren

        public PageKonfigMode PageMode { get; set; }

        /// <summary>
        /// Statische Methode für Privilegien-Abfrage
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both overloads ignore their arguments and always return Standard.
            return PageRightZuständigkeitart.Standard;
        }

        /// <summary>
        /// Klassen-Methode für Privilegien-Abfrage
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Standard;
        }

        /// <summary>
        /// Puts the mode's noun before the given verb; for example, Status mode with "hinzufügen"
        /// gives "Status hinzufügen". A mode value outside the three defined ones yields an empty
        /// string.
        /// </summary>
        private string GetButtonText(string Zusatz)
        {
            switch (PageMode)
            {
                case PageKonfigMode.Kontaktart: return "Kontaktart " + Zusatz;
                case PageKonfigMode.Status: return "Status " + Zusatz;
                case PageKonfigMode.StatusWechselGründe: return "Wechselgrund " + Zusatz;

                default: return String.Empty;
            }
        }

        /// <summary>
        /// Actions für die Toolbar
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // Save-and-close and cancel use menu commands from the base page; the three entries
            // below use this page's routed commands with mode-specific captions.
            base.AddMenuItem(this.CloseAndSaveActionMenu, "Speichern & schließen", Icons.Save, false, IconColors.Black, IconColors.White);
            base.AddMenuItem(this.CancelActionMenu, "Abbrechen", Icons.Cross2, false, IconColors.Red, IconColors.White);

            base.AddMenuItem(AddCommand, GetButtonText("hinzufügen"), Icons.PlusCircled, true);
            base.AddMenuItem(EditCommand, GetButtonText("bearbeiten"), Icons.Edit, false, IconColors.Blue, IconColors.White);
            base.AddMenuItem(DelCommand, GetButtonText("löschen"), Icons.Trash, false, IconColors.Red, IconColors.White);
        }

        #region AddCommand Handlers

        /// <summary>
        /// Statuses and contact kinds only need a name, so one input prompt suffices: on confirm
        /// the new entity is added to the db context and shown in the list at once, but it is
        /// written only when the page is saved. Reasons open the edit dialog in adding mode on a
        /// new blank entity, which is added to the context only in EditWindow_OkButtonClicked.
        /// </summary>
        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Passed by ref to the prompt; its value is used only when the prompt returns true.
            String Text = null;

            switch (PageMode)
            {
                case PageKonfigMode.Status:
                    if (Input.Show("Status hinzufügen", "Geben Sie eine Bezeichnung für den Status ein:", ref Text))
                    {
                        VorgängeStatus NewEntry = new VorgängeStatus() { Bezeichnung = Text };
                        db.VorgängeStatus.Add(NewEntry);
                        DataCollection.Add(NewEntry);
                    }
                    break;
                case PageKonfigMode.Kontaktart:
                    if (Input.Show("Kontaktart hinzufügen", "Geben Sie eine Bezeichnung für die Kontaktart ein:", ref Text))
                    {
                        VorgängeKontaktarten NewEntry = new VorgängeKontaktarten() { Bezeichnung = Text };
                        db.VorgängeKontaktarten.Add(NewEntry);
                        DataCollection.Add(NewEntry);
                    }
                    break;

                case PageKonfigMode.StatusWechselGründe:
                    this.EditWindow.DataContext = new VorgängeStatuswechselGründe();
                    this.EditWindow.Show(EditDialogWindow.EditModes.Adding);
                    break;
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Adding is allowed in every mode and regardless of any selection.
            e.CanExecute = true;
        }

        #endregion AddCommand Handlers

        #region EditCommand Handlers

        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        #endregion EditCommand Handlers

        #region DelCommand Handlers

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
        }

        #endregion DelCommand Handlers

        /// <summary>
        /// Startet das Laden der Daten
        /// </summary>
        /// <returns>
        /// true wenn die Daten geladen werden sollen
        /// false wenn das Laden der Daten unterdrückt werden soll
        /// </returns>
        protected override Boolean LoadDataAsyncBegin(object Argument)
        {
            // Loading is never suppressed.
            return true;
        }

        /// <summary>
        /// Laden der Datensätze
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // Called first, before any query touches db.
            RenewContext(worker);

            // NrRead is the size of the page just read; MaxRecs counts the records read so far and
            // serves as the skip offset.
            Int32 NrRead;
            Int32 MaxRecs = 0;
            // Reads in pages of 20 ordered by ID until a page comes back short. With 45 undeleted
            // records the pages hold 20, 20 and 5, MaxRecs goes 20, 40, 45 and the loop ends; with
            // exactly 40, a third, empty page is needed to stop. Ordering by ID keeps the Skip
            // offsets consistent between pages.
            do
            {
                // Cancellation is checked before each page and before each record; returning null
                // ends the load early.
                if (worker.CancellationPending == true)
                    return null;

                switch (PageMode)
                {
                    case PageKonfigMode.Status:
                        // Only records whose TechDaten.Geloescht flag is false are listed.
                        VorgängeStatus[] Stati =
                            (from s in db.VorgängeStatus where s.TechDaten.Geloescht == false orderby s.ID select s).Skip (MaxRecs).Take(20).ToArray();

                        foreach (VorgängeStatus VS in Stati)
                        {
                            if (worker.CancellationPending)
                                return null;

                            // The progress value 0 is a tag, not a percentage: it tells
                            // LoadDataAsyncPartial that the payload is one entity to append to the
                            // list.
                            worker.ReportProgress(0, VS);
                        }

                        NrRead = Stati.Length;
                        break;
                    case PageKonfigMode.Kontaktart:
                        VorgängeKontaktarten[] Kontaktarten =
                            (from s in db.VorgängeKontaktarten where s.TechDaten.Geloescht == false orderby s.ID select s).Skip (MaxRecs).Take(20).ToArray();

                        foreach (VorgängeKontaktarten VK in Kontaktarten)
                        {
                            if (worker.CancellationPending)
                                return null;

                            worker.ReportProgress(0, VK);
                        }

                        NrRead = Kontaktarten.Length;
                        break;

                    case PageKonfigMode.StatusWechselGründe:
                        VorgängeStatuswechselGründe[] Wechselgründe =
                            (from s in db.VorgängeStatuswechselGründe where s.TechDaten.Geloescht == false orderby s.ID select s).Skip (MaxRecs).Take(20).ToArray();

                        foreach (VorgängeStatuswechselGründe WG in Wechselgründe)
                        {
                            if (worker.CancellationPending)
                                return null;

                            worker.ReportProgress(0, WG);
                        }

                        NrRead = Wechselgründe.Length;
                        break;

                    // Not reached for the three defined modes; any other value ends the load with
                    // nothing read.
                    default: 
                        return null;
                }

                // Advances the offset by what was read; the loop repeats only when a full page of
                // 20 came back.
                MaxRecs += NrRead;
            } while (NrRead == 20);

            // Read in a single query without paging, after all reasons have been reported.
            if (PageMode == PageKonfigMode.StatusWechselGründe)
            {
                // beim ersten Mal alle Stati, damit man nachher die filtern kann
                VorgängeStatus[] Stati = (from s in db.VorgängeStatus where s.TechDaten.Geloescht == false orderby s.ID select s).ToArray();
                // Tag 1 marks the whole status array, which LoadDataAsyncPartial assigns to the
                // StatusVS view source instead of adding it to the list.
                worker.ReportProgress(1, Stati);
            }

            // Results travel only through ReportProgress, so nothing is returned as loaded data.
            return null;
        }

        /// <summary>
        /// Teilweise geladene Daten dem Fenster zuweisen
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, Int32 PercentageLoaded)
        {
            // Dispatches on the tag set by LoadDataAsync: 0 appends one entity, 1 replaces the
            // StatusVS source, and any other value is ignored.
            if (PercentageLoaded == 0)
                DataCollection.Add(PartialLoadedData);
            else if (PercentageLoaded == 1)
                ((CollectionViewSource)this.FindResource("StatusVS")).Source = PartialLoadedData;
        }

        /// <summary>
        /// Daten-Laden abgeschlossen -> Daten dem die Komponenten zuweisen,
        /// die asynchron nachgeladen wurden.
        /// </summary>
        /// <returns>Wenn false dann BusyIndicator nicht ausschalten</returns>
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // On a load error the user chooses between retry and cancel, with cancel preselected.
            // Cancel turns the busy indicator off and returns true; Retry returns false, which per
            // the contract above keeps the indicator on.
            if (Exception != null)
            {
                MsgResult Result = Msg.Show(Priletra.life.Resources.Strings.TopError,
                    Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, MsgButtons.RetryCancel, MsgIcons.Technical, MsgResult.Cancel, Exception);

                switch (Result)
                {
                    case MsgResult.Cancel:
                        BusyIndicator.IsBusy = false;
                        break;

                    case MsgResult.Retry:
                        return false;
                }
            }
            else if (Canceled == false)
            {
                // alles ausgeführt  -> BusyIndicator ausschalten
                BusyIndicator.IsBusy = false;
            }

            // True is returned in every case except Retry. After a cancelled load without error,
            // the busy indicator is left unchanged.
            return true;
        }

        /// <summary>
        /// Speichern der Daten
        /// </summary>
        protected override Boolean SaveData(Boolean Cancel, Boolean Closing = false)
        {
            // Repeats the whole save while the user picks Retry after an error; the loop is left
            // only through a return.
            while (true)
            {
                this.BusyIndicator.BusyContent = Priletra.life.Resources.Strings.BusySaveData;
                this.BusyIndicator.IsBusy = true;

                try
                {
                    // With Cancel set, nothing is written, yet the method still reports success
                    // and clears the busy indicator.
                    if (!Cancel)
                    {
                        // auszuführende Folge-Aktionen erstellen
                        List<CachedListToClear> ClearCachedLists = new List<CachedListToClear>();

                        // The cache entries are gathered from the modified entities before
                        // SaveChanges is called. Each value is added at most once, so every cache
                        // is cleared only once.
                        foreach (var entry in db.GetModifiedEntityEntries())
                        {
                            if (entry.Entity is VorgängeStatus)
                            {
                                if (!ClearCachedLists.Contains(CachedListToClear.VorgängeStatus))
                                    ClearCachedLists.Add(CachedListToClear.VorgängeStatus);
                            }
                            else if (entry.Entity is VorgängeKontaktarten)
                            {
                                if (!ClearCachedLists.Contains(CachedListToClear.VorgängeStatus))
                                    ClearCachedLists.Add(CachedListToClear.VorgängeStatus);
                            }
                            else if (entry.Entity is VorgängeStatuswechselGründe)
                            {
                                if (!ClearCachedLists.Contains(CachedListToClear.VorgängeStatus))
                                    ClearCachedLists.Add(CachedListToClear.VorgängeStatus);
                            }
                        }

                        // Caches are cleared only after SaveChanges returns; if it throws, control
                        // goes to the catch block and no cache is cleared.
                        db.SaveChanges();

                        foreach (CachedListToClear CachedList in ClearCachedLists)
                        {
                            Listings.ClearCache(CachedList);
                        }
                    }

                    this.BusyIndicator.IsBusy = false;
                    return true;
                }
                catch (Exception E)
                {
                    // The indicator goes off before the dialog. Ignore then reports success
                    // without saving, Cancel reports failure, and Retry restarts the loop, which
                    // turns the indicator on again.
                    this.BusyIndicator.IsBusy = false;

                    MsgResult Result = Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte,
                        Priletra.life.Resources.Strings.SaveErrorMessageTitle,
                        Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.IgnoreRetryCancel, MsgIcons.Technical, MsgResult.Cancel, E);

                    switch (Result)
                    {
                        case MsgResult.Ignore:
                            return true;

                        case MsgResult.Cancel:
                            return false;

                        case MsgResult.Retry:
                            continue;
                    }
                }
            }
        }

        public override void Print(Boolean Preview, Boolean Design)
        {
        }

        #region EditWindow Handlers

        /// <summary>
        /// Changes are rejected only in editing mode; in adding mode the dialog's entity is left as
        /// it is.
        /// </summary>
        private void EditWindow_CloseButtonClicked(object sender, EditDialogWindow e)
        {
            if (this.EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Editing)
                db.RejectChanges((CommonEntityBase)this.EditWindow.DataContext);
        }

        /// <summary>
        /// In adding mode the dialog's entity is first attached to the reasons set, and then the
        /// page is saved at once. On success the entity is shown in the list, detached from the
        /// dialog and the dialog closed. On failure the dialog stays open and the entity remains in
        /// the context.
        /// </summary>
        private void EditWindow_OkButtonClicked(object sender, EditDialogWindow e)
        {
            if (this.EditWindow.EditMode == seltania.controlsWPF.EditDialogWindow.EditModes.Adding)
                db.VorgängeStatuswechselGründe.Add((VorgängeStatuswechselGründe)e.DataContext);

            if (base.SavePage(false, false, null, 0, false, false) == true)
            {
                DataCollection.Add(e.DataContext);
                e.DataContext = null;
                e.Close();
            }
        }

        #endregion EditWindow Handlers
    }
}
