/*
 * Configures the categories of one filter type, which is either global or belongs to the current
 * client. The constructor checks the type, builds a FilterConfigViewModel as DataContext and sets
 * the title, closing the page when no title is known. NavigatedTo rebuilds the view model when it
 * is given a different type or global flag. Loading follows the BasePage sequence: Begin marks
 * busy and clears the entries, Partial appends each reported entry, Complete selects the first
 * entry. SaveData retries until the save succeeds or the user ignores or cancels, then clears
 * caches or marks pages for reload depending on the type.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.Editors;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Resources;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using static Raldero.Types.Enums;
using Enumerable = System.Linq.Enumerable;

namespace Priletra.life
{
    /// <summary>
    /// Interaction logic for FilterConfigPage.xaml
    /// </summary>
    public partial class FilterConfigPage : BasePage
    {
        public static RoutedCommand AddCommand = new RoutedCommand("Filter_ADD|Kategorie hinzufügen|fügt einen Eintrag hinzu", typeof(FilterConfigPage));
        public static RoutedCommand DelCommand = new RoutedCommand("Filter_DEL|Kategorie löschen|löscht einen Eintrag", typeof(FilterConfigPage));

        private FilterConfigViewModel ViewModel;

        public FilterConfigPage(Type FilterType, bool GlobalFilter)
        {
            InitializeComponent();

            // Only strict subclasses of FilterCategoriesBase, or exactly EntryCategories, pass;
            // FilterCategoriesBase itself and any other type throw before a view model exists.
            if (!FilterType.IsSubclassOf(typeof(FilterCategoriesBase)) && FilterType != typeof(EntryCategories))
            {
                throw new ArgumentException("The Filtertype must inherits from FilterCatogeriesBase", nameof(FilterType));
            }

            this.ViewModel = new FilterConfigViewModel(FilterType, GlobalFilter);
            this.DataContext = this.ViewModel;
            // GetTitle yields null for a valid subclass that is not one of its five known types,
            // and the page then closes at once.
            this.Title = GetTitle(FilterType);

            if (Title == null)
            {
                ClosePage(true);
                return;
            }
        }

        // Bei der initialisierung durch den PageManager wird diese Property aufgerufen um die Art der Zuständigkeit der Seite zu bestimmen.
        public static new PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Rechte normal
            return PageRightZuständigkeitart.Rechte_Normal;
        }

        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            // Der Zugriffsschutz
            return PageRightZuständigkeitart.Rechte_Normal;
        }

        /// <summary>
        /// Maps each of the five known filter types to its title and returns null for any other
        /// type, which the constructor treats as reason to close the page.
        /// </summary>
        public static string GetTitle(Type FilterType)
        {
            if (FilterType == typeof(Kontaktefilter))
            {
                return "Adressbücher konfigurieren";
            }

            if (FilterType == typeof(Teilnehmerfilter))
            {
                return "Teilnehmergruppen konfigurieren";
            }

            if (FilterType == typeof(Vorgangsfilter))
            {
                return "Vorgangskategorien konfigurieren";
            }

            if (FilterType == typeof(Bausteinfilter))
            {
                return "Berichtsmodulkategorien konfigurieren";
            }

            if (FilterType == typeof(EntryCategories))
            {
                return "Markierungen konfigurieren";
            }
            return null;
        }

        /// <summary>
        /// Derived from the current view model's type, so it follows any rebuild in NavigatedTo;
        /// assigned values are ignored.
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                if (ViewModel != null)
                {
                    return GetTitle(ViewModel._FilterType);
                }
                return null;
            }
            set // den Setter muss ich hier leer lassen um den String nicht zu überschreiben
            { }
        }
        /// <summary>
        /// Returns an empty string, never null, when there is no view model or the type is unknown.
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                if (ViewModel == null)
                {
                    return "";
                }

                if (ViewModel._FilterType == typeof(Kontaktefilter))
                {
                    return "Dieser Programmbereich dient zum konfigurieren der Adressbücher";
                }
                if (ViewModel._FilterType == typeof(Teilnehmerfilter))
                {
                    return "Dieser Programmbereich dient zum konfigurieren der Gruppen";
                }
                if (ViewModel._FilterType == typeof(Vorgangsfilter))
                {
                    return "Dieser Programmbereich dient zum konfigurieren der Vorgangskategorien";
                }
                if (ViewModel._FilterType == typeof(EntryCategories))
                {
                    return "Dieser Programmbereich dient zum konfigurieren der Markierungen";
                }
                if (ViewModel._FilterType == typeof(Bausteinfilter))
                {
                    return "Dieser Programmbereich dient zum konfigurieren der Kategorien für Berichtsmodule";
                }
                return "";
            }
            set // den Setter muss ich hier leer lassen um den String nicht zu überschreiben
            { }
        }

        /// <summary>
        /// Only a two-element parameter array is used, as a Type then a bool; each value of the
        /// right kind that differs from the current one replaces it and requests a rebuild.
        /// Example: showing global Kontaktefilter and receiving { typeof(Teilnehmerfilter), true }
        /// changes only the type, and a new view model is built for group categories.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            if (Params.Length == 2)
            {
                Type FilterType = ViewModel._FilterType;
                bool GlobalFilter = ViewModel._IsGlobalFilter;

                if (Params[0] is Type && ViewModel._FilterType != (Type)Params[0])
                {
                    FilterType = (Type)Params[0];
                    Init = true;
                }
                if (Params[1] is bool && ViewModel._IsGlobalFilter != (bool)Params[1])
                {
                    GlobalFilter = (bool)Params[1];
                    Init = true;
                }

                // Wenn notwendig, wird die Seitenoberlfäche neu initialisiert
                if (Init)
                {
                    // Both the DataContext and the ObjectDataProvider resource get the new
                    // instance, so bindings through either path see it.
                    ViewModel = new FilterConfigViewModel(FilterType, GlobalFilter);
                    this.DataContext = ViewModel;
                    ((ObjectDataProvider)FindResource("ViewModel")).ObjectInstance = ViewModel;
                }
            }
        }

        private void AddCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }


        private void DelCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Delete needs a view model and a selected category.
            e.CanExecute = ViewModel != null && ViewModel.SelectedEntry != null;
        }

        #region Datenbänken Implementations
        /// <summary>
        ///  Hier werden die Daten zur Anzeige vorbereitet
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // Hier kann das Laden noch verhindert werden.
            ViewModel.SetBusy("Kategorien werden abgerufen...");
            // Cleared first because each partial report appends to this list.
            ViewModel.Einträge.Clear();
            return true;
        }

        // Diese Methode macht einen Zwischenbericht und erlaubt während des Ladens ein anzeigen der Daten. Die Tabelle muss dafür aber in der PageBase
        // deaktiviert worden sein
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            // Einen neuen Eintrag anfügen
            ViewModel.Einträge.Add((CommonEntityBase)PartialLoadedData);
        }

        // Wenn es Fehler beim Laden gab, dann wird hier darauf reagiert
        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            if (Exception != null)
            {
                // Continue hides the busy indicator and keeps the page with what was loaded; Exit
                // returns false so the page ends.
                var res = Msg.Show(Strings.TopError, Strings.TopFehlerLaden, Strings.TextFehlerLaden,
                    MsgButtons.Continue_Exit, MsgIcons.Critical_Advanced, MsgResult.Continue, Exception);
                if (res == MsgResult.Continue)
                {
                    ViewModel.ClearBusy();

                }
                else if (res == MsgResult.Exit)
                {
                    // Seite soll beendet werden
                    return false;
                }
            }
            else
            {
                // After a load without error the first category is selected, or null when the list
                // is empty.
                ViewModel.SelectedEntry = ViewModel.Einträge.FirstOrDefault();
                ViewModel.ClearBusy();
            }

            return true;
        }

        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Any argument the caller passes is replaced by the current type and global flag, so a
            // refresh always reloads the same kind of categories.
            Argument = new object[] { ViewModel._FilterType, ViewModel._IsGlobalFilter };
            return base.RefreshData(Argument, ForceRefresh);
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // Es wird solange versucht zu speichern bis keine Exceptions mehr kommen
            while (true)
            {
                try
                {
                    // Wenn der Benutzer Abbrechen will, werden die Daten nicht gespeichert
                    if (!Cancel)
                    {
                        // Alles speichern und wenn es Probleme gibt, dann wird wieder eine Exception ausgelöst und der Speichervorgang
                        // kann wiederholt werden
                        db.DetectChanges();
                        // The save and the follow-up steps below run only when the change
                        // detection found something.
                        if (db.HasChanges(true))
                        {
                            db.SaveData();

                            // Im Fall einer Inhaltsänderung wird um zu vermeiden, dass der Button nicht mehr
                            // gedrückt werden kann, der Inhalt Updatesafe neu geladen
                            switch (ViewModel._FilterType)
                            {
                                // After a save, process categories clear the cached category list
                                // and address-book categories mark KontaktePage for reload; other
                                // types need no follow-up.
                                case Type t when t == typeof(Vorgangsfilter):
                                    Listings.ClearCache(CachedListToClear.VorgängeKategorien);
                                    break;
                                case Type t when t == typeof(Kontaktefilter):
                                    MustReload(typeof(KontaktePage));
                                    break;
                            }
                        }
                    }
                    // Also reached when Cancel is true: nothing is saved, yet the result is still
                    // true.
                    return true;
                }
                catch (Exception e)
                {
                    // Hier wird der Dialog ausgegeben, der für die Entscheidung sorgt, was geschehen soll
                    var res = Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle,
                        Strings.SaveErrorMessageIgnoreCancelRetry, MsgButtons.Retry_Cancel_Ignore,
                        MsgIcons.Critical_Advanced, MsgResult.Retry, e);
                    // Ignore reports success although nothing was saved, Cancel reports failure,
                    // and Retry, the dialog's default, or any other result loops back for another
                    // attempt.
                    switch (res)
                    {
                        case MsgResult.Ignore:
                            return true;
                        case MsgResult.Cancel:
                            return false;
                        case MsgResult.Retry:
                        default:
                            continue;
                    }
                }
            }
        }

        public override void MandantClosed()
        {
            // A client-specific configuration closes its page when the client is closed, while a
            // global one stays open; the base handling runs in both cases.
            if (!ViewModel._IsGlobalFilter) ClosePage(false);
            base.MandantClosed();
        }

        #endregion BasePage Implementations

        /// <summary>
        /// Printing does nothing on this page.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
        }

        private void DataChangedItem(object sender, DependencyPropertyChangedEventArgs e)
        {
            var cb = (ComboBoxEdit)sender;

            // Only address-book categories are checked; for every other type the combo box keeps
            // its state.
            if (cb.DataContext != null && ViewModel._FilterType == typeof(Kontaktefilter) && cb.DataContext is Kontaktefilter kat)
            {
                int KatID = kat.ID;
                // The combo box is disabled when any KontaktefilterReg row refers to this
                // category; for example, a category with ID 7 and one registration gives InUse
                // true and IsEnabled false, so the value of a category in use stays unchanged.
                bool InUse = db.KontaktefilterReg.OfType<KontaktefilterReg>().Where(kreg => kreg.KategorieID == KatID).AnySafe();
                cb.IsEnabled = InUse != true;
            }

        }
    }
}
