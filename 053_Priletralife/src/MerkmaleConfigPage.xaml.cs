/*
 * Lists the attribute definitions (Filterfelder) of the current client, lets the user add,
 * duplicate, edit or soft-delete them, and saves through the page's shared data context. Loading
 * runs in stages. LoadDataAsyncBegin clears the list and sets the busy state. LoadDataAsync
 * queries on the background worker and fills in missing sort numbers. LoadDataAsyncPartial wraps
 * each entity in an AttributeItemViewModel, and LoadDataAsyncComplete clears the busy state or
 * reports an error. After a successful commit, SaveData marks related pages for reload and clears
 * cached attribute lists.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Net.Security;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using Microsoft.EntityFrameworkCore;
using Priletra.Navigator;
using Priletra.life.data.EntityClasses;
using Raldero.Types.Enums;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for MerkmaleConfigPage.xaml
    /// </summary>
    public partial class MerkmaleConfigPage : BasePage
    {
        /// <summary>
        /// The commands are static and therefore shared by all instances of the page. Each one is
        /// offered as a menu item in ActivateActionMenu and handled by the matching Executed and
        /// CanExecute methods below.
        /// </summary>
        public static RoutedCommand AddCommand = new RoutedCommand("FilterFeld_ADD|Merkmal hinzufügen|erlaubt es ein weiteres Merkmal hinzuzufügen", typeof(MerkmaleConfigPage));
        public static RoutedCommand EditCommand = new RoutedCommand("FilterFeld_EDIT|Merkmal bearbeiten|erlaubt es ein Merkmal zu bearbeiten", typeof(MerkmaleConfigPage));
        public static RoutedCommand DelCommand = new RoutedCommand("FilterFeld_DEL|Merkmal entfernen|erlaubt es ein Merkmal zu entfernen", typeof(MerkmaleConfigPage));
        private readonly MerkmaleConfigPageViewModel ViewModel;

        public MerkmaleConfigPage(Type PageType)
        {
            // The view model is created and set as DataContext before InitializeComponent, so it
            // already exists when the page's controls are built.
            ViewModel = new MerkmaleConfigPageViewModel() { PageType = PageType };
            DataContext = ViewModel;
            InitializeComponent();
        }

        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both overloads return KeinBearbeitungsrecht whatever their arguments are.
            return PageRightZuständigkeitart.KeinBearbeitungsrecht;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.KeinBearbeitungsrecht;
        }

        public override void NavigatedTo(object[] Params)
        {
            // Params[0] must be a Type: an empty array throws IndexOutOfRangeException, and any
            // other object throws InvalidCastException.
            ViewModel.PageType = (Type)Params[0];
        }

        protected override void ActivateActionMenu()
        {
            // Schließen
            this.AddMenuItem(this.CloseAndSaveActionMenu, "Schließen", Icons.Close, false);

            // Neu
            this.AddMenuItem(AddCommand, "Neues Merkmal anlegen", Icons.Plus, true);

            // Bearbeiten
            this.AddMenuItem(EditCommand, "Gewähltes Merkmal bearbeiten", Icons.Edit, false, IconColors.Blue);

            // Löschen
            this.AddMenuItem(DelCommand, "Gewähltes Merkmal entfernen", Icons.Remove, true, IconColors.Red);

            // The extra toggle for internal attributes is added only for support or dev-database
            // users.
            if (Identity.IdentityManager.User.IsSeltaniaSupport || Identity.IdentityManager.User.IsSeltaniaDevDb)
            {
                this.AddMenuItem(SwitchInternalFieldView, "Interne Merkmale ein/ausblenden", Icons.View, true, IconColors.Red);
            }
        }
        private void SwitchInternalFieldView(object sender, RoutedEventArgs e)
        {
            // A reload is needed because the load query reads IsInternalFieldsVisible to decide
            // whether archived attributes are included.
            ViewModel.IsInternalFieldsVisible = !ViewModel.IsInternalFieldsVisible;
            RefreshData(null, true);
        }

        #region AddCommand

        private void AddCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            Filterfelder _DummyFeld;

            // The "DUPLICATE" parameter copies the selected attribute; any other parameter, or
            // none, creates a blank attribute with defaults derived from the page type.
            if (e.Parameter?.ToString() == "DUPLICATE")
            {
                Filterfelder originalAttribut = ViewModel.SelectedItem.OriginalItem;

                // ID, TechDaten and the two sort numbers are not copied. The copy is therefore a
                // separate row with sort values of 0, which LoadDataAsync fills in on the next
                // load, and Typ is forced to 1.
                _DummyFeld = new Filterfelder
                {
                    Bezeichnung = originalAttribut.Bezeichnung,
                    DatentypIsLink = originalAttribut.DatentypIsLink,
                    Gruppierung = originalAttribut.Gruppierung,
                    InterneBemerkungen = originalAttribut.InterneBemerkungen,
                    IstAnsprechpartnerfilter = originalAttribut.IstAnsprechpartnerfilter,
                    IstFallfilter = originalAttribut.IstFallfilter,
                    IstFirmenAdressfilter = originalAttribut.IstFirmenAdressfilter,
                    IstMitarbeiterfilter = originalAttribut.IstMitarbeiterfilter,
                    IstMitgliederfilter = originalAttribut.IstMitgliederfilter,
                    IstPersonenAdressfilter = originalAttribut.IstPersonenAdressfilter,
                    IstTeilnehmerfilter = originalAttribut.IstTeilnehmerfilter,
                    IstVerträgefilter = originalAttribut.IstVerträgefilter,
                    Kurzname = originalAttribut.Kurzname,
                    Nutzungshinweis = originalAttribut.Nutzungshinweis,
                    Standardwert = originalAttribut.Standardwert,
                    InFilterSichtbar = originalAttribut.InFilterSichtbar,
                    InListenSichtbar = originalAttribut.InListenSichtbar,
                    IstPersonenfilter = originalAttribut.IstPersonenfilter,
                    IstKontaktefilter = originalAttribut.IstKontaktefilter,
                    IstGruppenfilter = originalAttribut.IstGruppenfilter,
                    IstAuftragsfilter = originalAttribut.IstAuftragsfilter,
                    IstUnterrichtsfilter = originalAttribut.IstUnterrichtsfilter,
                    IstMitgliedschaftsfilter = originalAttribut.IstMitgliedschaftsfilter,
                    IstVorgängefilter = originalAttribut.IstVorgängefilter,
                    IstVorgängeArbeitsschrittefilter = originalAttribut.IstVorgängeArbeitsschrittefilter,
                    IstRessourcenartFilter = originalAttribut.IstRessourcenartFilter,
                    MandantID = originalAttribut.MandantID,
                    FreieEingabe = originalAttribut.FreieEingabe,
                    Datentyp = originalAttribut.Datentyp,
                    Typ = 1, // Immer eigenes Merkmal
                };

                // The entries are snapshotted with ToArray and rebuilt as new objects that carry
                // only the Eintrag text, so the copy shares no entry rows with the original.
                foreach (FilterfelderEintraege fe in originalAttribut.Eintraege.ToArray())
                {
                    _DummyFeld.Eintraege.Add(new FilterfelderEintraege
                    {
                        Eintrag = fe.Eintrag
                    });
                }
            }
            else
            {
                // The Ist…filter flags are set from the page that opened this one. For example,
                // VorgangBearbeitenPage sets both the Vorgänge and Arbeitsschritte flags, and the
                // order flag is set either for the order edit page or when PageType is the
                // Auftraege entity type.
                _DummyFeld = new Filterfelder
                {
                    InFilterSichtbar = true,
                    InListenSichtbar = false,
                    IstPersonenfilter = ViewModel.PageType == typeof(Priletra.life.Content.Gruppenzuordnung.TnGruppenzuordnungPage),
                    IstKontaktefilter = ViewModel.PageType == typeof(Priletra.life.Content.SdKontakt.SdKontaktPage),
                    IstGruppenfilter = ViewModel.PageType == typeof(GruppeBearbeitenPage),
                    IstAuftragsfilter = ViewModel.PageType == typeof(Priletra.life.Content.Auftrag.Stammdaten.AuftraegeBearbeitenPage) || ViewModel.PageType == typeof(Priletra.life.data.EntityClasses.Auftraege),
                    IstUnterrichtsfilter = ViewModel.PageType == typeof(KurseUnterrichtePage),
                    IstMitgliedschaftsfilter = ViewModel.PageType == typeof(MitgliedschaftenPage),
                    IstVorgängefilter = ViewModel.PageType == typeof(VorgangBearbeitenPage),
                    IstVorgängeArbeitsschrittefilter = ViewModel.PageType == typeof(VorgangBearbeitenPage),
                    IstRessourcenartFilter = ViewModel.PageType == typeof(Priletra.life.Content.Orga.Ressourcen.Views.ResourcesPage),
                    MandantID = Identity.IdentityManager.ClientId,
                    FreieEingabe = true,
                    Datentyp = 1,
                    Typ = 1,
                };
            }

            // Anzeige des Dialogfensters
            ViewModel.AttributeEditDialog(new AttributeItemEditViewModel(ViewModel, _DummyFeld));
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }
        #endregion

        #region EditCommand

        /// <summary>
        /// Führt die Edit-Funktion aus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // A double-click while the page is modal returns the selection to the caller instead
            // of opening the edit dialog.
            if (e.Parameter != null && e.Parameter.ToString() == "DbClick" && IsModal)
            {
                ModalReturnValue = GetReturnValue();
                return;
            }

            // The dialog receives the entity that the list item wraps, not a copy.
            ViewModel.AttributeEditDialog(new AttributeItemEditViewModel(ViewModel, ViewModel.SelectedItem.OriginalItem));

        }

        /// <summary>
        /// Prüft, ob der Edit-Befehl ausführbar ist.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void EditCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = ViewModel.SelectedItem != null;
        }

        #endregion

        #region DelCommand

        /// <summary>
        /// False when a resource already holds an entry of one of the attributes.
        /// </summary>
        private bool CanDelete(AttributeItemViewModel[] Items)
        {
            // A new, separate data context is used for the check, so it reads what is stored in
            // the database rather than unsaved changes in the page context. For example, with IDs
            // {5, 7}, one resource entry that points to 7 makes the result false.
            var ids = Items.Select(x => x.ID).ToArray();
            using (var context = ConnectionManager.NewDataContext(nameof(CanDelete)))
            {
                return !context.FilterfelderRessourcenEinträge.Any(x => ids.Contains(x.RessourcenartEintragFilterfeldID));
            }
        }

        private void DelCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The selection is snapshotted because items are removed from the list inside the loop
            // below.
            var SelectedItems = ViewModel.SelectedItems.ToArray();

            foreach (var item in SelectedItems)
            {
                // A single read-only item cancels the whole deletion before the resource check or
                // the confirmation prompt.
                if (item.GetIsReadOnly())
                {
                    Raldero.Components.Dialogs.Msg.Show("Merkmale", "Löschen nicht möglich", "Es ist nicht möglich, die ausgewählten Merkmale zu löschen. Mindestens ein Merkmal ist schreibgeschützt und kann daher nicht gelöscht werden.<br/><br/>Ändern Sie ihre Auswahl entsprechend ab.");
                    return;
                }
            }

            if (CanDelete(SelectedItems) == false)
            {
                Raldero.Components.Dialogs.Msg.Show("Merkmale", "Löschen nicht möglich", "Es ist nicht möglich, die ausgewählten Merkmale zu löschen. Mindestens ein Merkmal wird bereits in Ressourcen verwendet. Um die Merkmale dennoch zu löschen, müssen die entsprechenden Ressourcen vorher gelöscht werden.");
                return;
            }

            // The wording switches between singular and plural based on the count, and No is the
            // default answer.
            var result = Raldero.Components.Dialogs.Msg.Show("Merkmale", SelectedItems.Count() == 1 ? "Merkmal entfernen" : "Merkmale entfernen", "Möchten Sie " + (SelectedItems.Count() == 1 ? "dieses Merkmal" : "diese Merkmale") + " wirklich entfernen?<br/>Durch die Bestätigung dieser Meldung werden " + (SelectedItems.Count() == 1 ? "das Merkmal" : "die Merkmale") + " und alle eingetragenen Werte entfernt.", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Question, Raldero.Components.Dialogs.MsgResult.No);

            if (result == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                foreach (AttributeItemViewModel item in SelectedItems)
                {
                    // This is a soft delete: the TechDaten are marked deleted with a timestamp and
                    // the user's acronym. WriteValues then pushes the change into the entity, and
                    // the row stays in the database but is excluded by the load query's Geloescht
                    // filter.
                    var dummyTechDaten = item.TechDaten;
                    dummyTechDaten.Geloescht = true;
                    dummyTechDaten.GeloeschtDatum = DateTime.Now;
                    dummyTechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
                    
                    item.WriteValues(item.OriginalItem);
                    ViewModel.Items.Remove(item);
                }

                // SavePage runs once, after all items are marked, so every deletion is committed
                // together.
                SavePage();
            }

        }

        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // A null selection compares as null == true, which is false, so the command is
            // disabled.
            e.CanExecute = ViewModel.SelectedItems?.Any() == true;
        }
        #endregion

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            // The page context is renewed before querying, so the query does not read entities
            // cached from an earlier load.
            RenewContext(worker);

            string gruppierung = null;

            // Sorterinfo vorbereiten
            int GruppenSortierungNr = 0;
            int FeldsortierungInGruppeNr = 0;

            IEnumerable<Filterfelder> AttributeDerAnzeigeseite;
            using (dbLock.EnterScope())
            {
                // The query runs under dbLock because db is shared with SaveData. It keeps the
                // current client's rows that are not deleted, includes archived rows only while
                // internal attributes are visible, and orders by group, then field, sort number.
                AttributeDerAnzeigeseite = (from Feld in db.Filterfelder.Include("Eintraege")
                                            where Feld.MandantID == Identity.IdentityManager.ClientId == true &&
                                            Feld.TechDaten.Geloescht == false &&
                                            (ViewModel.IsInternalFieldsVisible || Feld.TechDaten.Archiviert == false)
                                            orderby Feld.Gruppensortierung, Feld.Feldsortierung
                                            select Feld).ToArray();
            }

            foreach (Filterfelder dummyFeld in AttributeDerAnzeigeseite)
            {
                if (worker.CancellationPending == true)
                {
                    // On cancellation, nothing is handed to the partial-load step.
                    return null;
                }

                // Überprüfung Sortierungswerte ohne Gruppenoffset
                if (dummyFeld.Feldsortierung == 0 || dummyFeld.Gruppensortierung == 0)
                {
                    if (gruppierung == null || gruppierung != (dummyFeld.Gruppierung ?? string.Empty))
                    {
                        gruppierung = dummyFeld.Gruppierung ?? string.Empty;
                        GruppenSortierungNr = GruppenSortierungNr + 2;
                        FeldsortierungInGruppeNr = 0;
                    }
                    FeldsortierungInGruppeNr++;
                    dummyFeld.Gruppensortierung = GruppenSortierungNr;
                    dummyFeld.Feldsortierung = FeldsortierungInGruppeNr;
                }

            }
            // The whole result is handed over as a single chunk with a progress value of 0.
            PartialdataLoaded(AttributeDerAnzeigeseite, 0);
            return null;
        }

        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Merkmale werden abgerufen...");
            ViewModel.Items?.Clear();
            ViewModel.SelectedItem = null;
            return true;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, Int32 PercentageLoaded)
        {
            // PartialLoadedData is cast back to the sequence passed to PartialdataLoaded above.
            // Each entity is wrapped in its own AttributeItemViewModel.
            AttributeItemViewModel[] AttributeViewModels = ((IEnumerable<Filterfelder>)PartialLoadedData).Select(x => new AttributeItemViewModel(x)).ToArray();
            foreach (AttributeItemViewModel vm in AttributeViewModels)
            {
                ViewModel.Items.Add(vm);
            }
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, Boolean Canceled)
        {
            if (Exception != null)
            {
                switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, Priletra.life.Resources.Strings.TopFehlerLaden, Priletra.life.Resources.Strings.TextFehlerLaden, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, Exception))
                {
                    case Raldero.Components.Dialogs.MsgResult.Abort:
                        // On Abort, false is returned and the busy state is not cleared here.
                        return false;
                    // Retry and Ignore clear the busy state and return true.
                    case Raldero.Components.Dialogs.MsgResult.Retry:
                        ViewModel.ClearBusy();
                        return true;
                    default:
                        ViewModel.ClearBusy();
                        return true;
                }
            }

            ViewModel.ClearBusy();

            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // dbLock is held for the whole save, including any error dialog, so a load cannot use
            // db while a save is retrying.
            using (dbLock.EnterScope())
            {
                // The loop only repeats when the error dialog returns something other than Abort
                // or Ignore; Abort returns false to the caller.
                while (true)
                {
                    try
                    {
                        // When Cancel is set or there are no changes, nothing is written and the
                        // method still reports success.
                        if (Cancel == false && db.HasChanges(true))
                        {
                            db.SaveChanges();
                            // After a commit, pages and lists that show attributes are marked for
                            // reload or refresh, and the cached Filterfelder listing is cleared,
                            // so they pick up the new definitions.
                            BasePage.MustReload(typeof(Priletra.life.Content.Stammdaten.SdPersonPage));
                            BasePage.MustReload(typeof(Priletra.life.Content.SdKontakt.SdKontaktPage));
                            BasePage.MustReload(typeof(Priletra.life.Content.Gruppenzuordnung.TnGruppenzuordnungPage));
                            BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.Stammdaten.AuftraegeBearbeitenPage));
                            BasePage.MustReload(typeof(AuftraegePage));
                            BasePage.MustReload(typeof(VertragBearbeitenPage));
                            TeilnehmerFilter.TnFilterListe.Changed("FilterSet");
                            Enumerations.Listings.ClearCache(Enumerations.CachedListToClear.Filterfelder);
                            WeitereZuordnungenControl.RefreshFilter = true;
                        }

                        return true;
                    }
                    catch (Exception ex)
                    {
                        switch (Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.SaveErrorMessageDialogTilte, Priletra.life.Resources.Strings.SaveErrorMessageTitle, Priletra.life.Resources.Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.AbortRetryIgnore, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.Retry, ex))
                        {
                            case Raldero.Components.Dialogs.MsgResult.Abort:
                                return false;
                            case Raldero.Components.Dialogs.MsgResult.Ignore:
                                return true;
                            // Retry, the default, falls through to the loop and calls SaveChanges
                            // again with the same pending changes.
                            default:
                                break;
                        }
                    }
                }
            }
        }

        public override object GetReturnValue()
        {
            // The selected items are filtered to AttributeItemViewModel and returned as a lazily
            // evaluated sequence.
            return ViewModel.SelectedItems.OfType<AttributeItemViewModel>();
        }

        private void GridDragDropSorting_SortOrderChanged(object sender, EventArgs e)
        {
            // A new order from drag-and-drop is saved at once through SavePage.
            SavePage();
        }
    }
}
