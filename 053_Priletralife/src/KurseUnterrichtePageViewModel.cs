/*
 * Backs a course page: a list of course categories, a toggle between active and archived courses,
 * and fields for the selected, copy-target or new category. Each category loads its courses
 * lazily. The first read of its course list starts a background query and returns an empty
 * collection that fills in batches on the UI thread. Switching the archive view relabels the
 * archive menu entries and clears every category's course list, so the next read loads again,
 * filtered by the new value. The parent page's busy flag is raised when a load starts and cleared
 * when it completes.
 */
using ViewModelBase = Raldero.Components.UI.ViewModelBase;
using DevExpress.Mvvm;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Commands;
using Raldero.Components.Controls;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.executor;
using Priletra.life.executor.module;
using Priletra.life.executor.request;
using Priletra.life.navigator;
using Priletra.life.Tasks;
using Priletra.life.ViewModels.HistorieViewModels;
using Priletra.Navigator;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life
{
    #region KurseUnterrichtePageViewModel

    /// <summary>
    /// Präsentationsklasse des K-Kurse Pages.
    /// </summary>
    public class KurseUnterrichtePageViewModel : ViewModelBase
    {
        #region [Pagetemplate]

        /// <summary>
        /// Menüeinträge für die Archivierung.
        /// </summary>
        public ActionMenuItem ArchivMenuItem;
        /// <summary>
        /// Its header flips between the two view labels when the archive view is toggled; it may
        /// stay null.
        /// </summary>
        public ActionMenuItem ArchiviertActionMenuItem;
        /// <summary>
        /// Alte Kategorie ID
        /// </summary>
        public int? LastSelectedKategorieID;

        /// <summary>
        /// Gibt an, ob archivierte Unterrichte angezeigt werden.
        /// </summary>
        private bool _showArchiviert;
        public bool ShowArchiviert
        {
            get
            {
                return _showArchiviert;
            }
            set
            {
                // Ignoring an unchanged value skips relabelling the menus and throwing away every
                // category's loaded course list.
                if(_showArchiviert == value)
                    return;
                _showArchiviert = value;
                Changed(nameof(ShowArchiviert));
                OnShowArchiviertChanged();
            }
        }


        /// <summary>
        /// Null menu items are skipped, so this can run before the menus exist.
        /// </summary>
        private void OnShowArchiviertChanged()
        {
            if (ArchiviertActionMenuItem != null)
                ArchiviertActionMenuItem.Header = _showArchiviert ? "Zurück zu den Unterrichten" : "Archivierte Unterrichte anzeigen";

            if (ArchivMenuItem != null)
            {
                ArchivMenuItem.Header = _showArchiviert ? "Archivierung aufheben" : "Unterricht(e) archivieren";
                ArchivMenuItem.Icon = _showArchiviert ? "archive-box-remove-small" : "archive-box-secure-small";
            }
            // Setting Kurse to null raises its change, so a bound view reads Kurse again and a new
            // load starts with the current ShowArchiviert filter.
            foreach (var kat in Kategorien)
                kat.Kurse = null;
        }

        #region [Zeige ausgewählt Kurskatefolie eigenschaften]

        private KurskategorieViewModel _selectedKategorie;

        /// <summary>
        /// Ausgewählte Kurskategorie.
        /// </summary>
        public KurskategorieViewModel SelectedKategorie
        {
            get
            {
                return _selectedKategorie;
            }
            set
            {
                _selectedKategorie = value;
                Changed(nameof(SelectedKategorie));
            }
        }


        /// <summary>
        /// Ruft die ausgewählte Kopierkategorie ab oder legt sie fest.
        /// </summary>
        private KurskategorieViewModel _SelectedCopyKategorie;
        public KurskategorieViewModel SelectedCopyKategorie { get { return _SelectedCopyKategorie; } set { _SelectedCopyKategorie = value; Changed(nameof(SelectedCopyKategorie)); } }

        private string _NewCategoryName;

        public string NewCategoryName
        {
            get
            {
                return _NewCategoryName;
            }
            set
            {
                _NewCategoryName = value;
                Changed(nameof(NewCategoryName));
            }
        }

        private bool _CreateNewCategory;

        public bool CreateNewCategory
        {
            get
            {
                return _CreateNewCategory;
            }
            set
            {
                _CreateNewCategory = value;
                Changed(nameof(CreateNewCategory));
            }
        }

        #endregion
        #endregion

        #region [ViewModel]

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region [Properties]

        /// <summary>
        /// Ruft die Liste der Kurskategorien ab oder legt sie fest.
        /// </summary>
        public ObservableCollection<KurskategorieViewModel> Kategorien { get; set; } = new ObservableCollection<KurskategorieViewModel>();

        #endregion

        #region [c'tor]

        public KurseUnterrichtePageViewModel() : base()
        {            
        }

        #endregion
    }
    #endregion
    #region KurskategorieViewModel

    /// <summary>
    /// Präsentationsklasse der Kurskategorie.
    /// </summary>
    public class KurskategorieViewModel : ViewModelBase
    {
        #region [Felder]
        /// <summary>
        /// Must be set before Kurse is first read, because the getter sets Parent.IsBusy and the
        /// query reads Parent.ShowArchiviert.
        /// </summary>
        public KurseUnterrichtePageViewModel Parent;
        #endregion

        #region [Eigenschaften]

        /// <summary>
        /// Ruft den Datenbankeintrag der Kategorie ab oder legt ihn fest.
        /// </summary>
        public UnterrichteKategorien DbEntry { get; set; }

        /// <summary>
        /// Ruft die ausgewählten gefilterten Kurse ab oder legt sie fest.
        /// </summary>
        public System.Collections.Generic.IEnumerable<object> SelectedFilteredKurse
        {
            get; set;
        }
        /// <summary>
        /// Ruft die Kursliste ab oder legt sie fest.
        /// </summary>
        private ObservableCollection<KursViewModel> _kurse = null;
        public ObservableCollection<KursViewModel> Kurse
        {
            get
            {
                // A new collection is created and returned at once, still empty. The same instance
                // is passed to the load, which fills it and uses it to tell whether Kurse has been
                // replaced since.
                if (_kurse == null)
                {
                    _kurse = new ObservableCollection<KursViewModel>();
                    Parent.IsBusy = true;
                    ThreadHelper.BeginAsyncThenDispatcher(LoadKurse, LoadKurseCompleted, _kurse);
                }
                return _kurse;
            }
            set
            {
                _kurse = value;
                Changed(nameof(Kurse));
            }
        }
        /// <summary>
        /// Ruft den ausgewählten Kurs ab oder legt ihn fest.
        /// </summary>
        private KursViewModel _selectedKurs;
        public KursViewModel SelectedKurs
        {
            get
            {
                return _selectedKurs;
            }
            set
            {
                _selectedKurs = value;
                Changed(nameof(SelectedKurs));
            }
        }
        #region [lädt kurse]
        private object LoadKurse(object Parameter)
        {
            var target = (ObservableCollection<KursViewModel>)Parameter;
            // The batch size doubles before each query while it is below 1000, giving batches of
            // 100, 200, 400, 800 and then 1600 from then on.
            int recordFetchLength = 50;
            int recordFetchCountLast = 0;
            int offset = 0;
            do
            {
                if (recordFetchLength < 1000)
                    recordFetchLength *= 2;
                // Each batch opens and disposes its own data context.
                using (var ql = ConnectionManager.NewDataContext(nameof(LoadKurse), null))
                {
                    // Only courses of this category that are not deleted and whose archive flag
                    // matches the page toggle are fetched. They are sorted by name so that
                    // Skip/Take paging stays consistent between batches.
                    var data = ql.Unterrichte
                        .Include(d => d.Lehrkraft)
                        .Include(u => u.Lehrkraft.User)
                        .Where(a =>
                                a.KategorieID == DbEntry.ID &&
                                a.TechDaten.Geloescht == false &&
                                a.TechDaten.Archiviert == Parent.ShowArchiviert
                                ).OrderBy(a => a.Bezeichnung).Skip(offset).Take(recordFetchLength).ToArray();
                    // Rows are added on the UI thread because the collection is bound to the view.
                    App.Dispatcher.BeginInvoke(() =>
                    {
                        // If Kurse was replaced while this batch was queued, for example by the
                        // archive toggle, the rows are dropped instead of being added to a list
                        // nobody shows.
                        if (_kurse != target)
                            return;
                        foreach (var kurs in data)
                            target.Add(new KursViewModel()
                            {
                                DbEntry = kurs
                            });
                    });

                    // The loop continues only while the last batch came back full. With 250
                    // matching rows, the first batch of 100 is full and moves the offset to 100.
                    // The next batch of 200 returns 150, so loading stops.
                    recordFetchCountLast = data.Count();
                    offset += recordFetchCountLast;
                }
            } while (recordFetchCountLast == recordFetchLength);
            return null;
        }

        /// <summary>
        /// Clears the busy state that the Kurse getter set on the parent page.
        /// </summary>
        private void LoadKurseCompleted(object Result)
        {
            Parent.ClearBusy();
        }
        #endregion

        #endregion

        #region [ViewModel]

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }

        #endregion

        #region [c'tor]

        public KurskategorieViewModel()
        {
        }

        #endregion
    }
    #endregion
}
