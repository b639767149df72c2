/*
 * Lists contact persons from two tables: first the KontakteAnsprechpartner rows, then the
 * Mitarbeiter rows, leaving out rows flagged as deleted. A KontaktID may be set through the
 * constructor or NavigatedTo; when it is null, both tables are listed unfiltered. A background
 * worker runs LoadDataAsync, which reads each table in growing pages and reports every row
 * separately. LoadDataAsyncPartial then appends that row to the view model's collection, between
 * LoadDataAsyncBegin, which clears the list, and LoadDataAsyncComplete. SaveData persists pending
 * changes, with a retry dialog on failure, and GetReturnValue hands the selected row's ID back to
 * the caller.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using System.Linq;
using Raldero.Types.Enums;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using Raldero.Components.Dialogs;
using Priletra.life.Resources;
using Microsoft.EntityFrameworkCore.ChangeTracking.Internal;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Update.Internal;
using Priletra.Navigator;

namespace Priletra.life
{
    public partial class AnsprechpartnerPage : BasePage
    {
        #region Class variables

        /// <summary>
        /// Taken from the page resources in the constructor, so the XAML must define a resource
        /// keyed "ViewModel" of this type, or FindResource throws.
        /// </summary>
        private readonly AnsprechpartnerPageViewModel ViewModel;

        /// <summary>
        /// Null means no filter, so every non-deleted row of both tables is loaded.
        /// </summary>
        private int? KontaktID;

        public static RoutedCommand AddAnsprechpartnerCommand = new RoutedCommand();

        #endregion Class variables

        #region Constructors, Destructors

        public AnsprechpartnerPage()
        {
            InitializeComponent();
            ViewModel = (AnsprechpartnerPageViewModel)FindResource("ViewModel");
        }

        /// <summary>
        /// Returns Keine whatever page name or flag is passed.
        /// </summary>
        public static PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            return PageRightZuständigkeitart.Keine;
        }

        /// <summary>
        /// Returns the Zuständigkeitart
        /// </summary>
        public override PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return PageRightZuständigkeitart.Keine;
        }

        #endregion Constructors, Destructors

        #region Public functions

        public AnsprechpartnerPage(int KontaktID) : this()
        {
            this.KontaktID = KontaktID;
        }

        /// <summary>
        /// Init is set only when the filter really changes, so navigating back with the same
        /// KontaktID keeps the loaded list; Params[0] must be a boxed int or the cast throws.
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
            // Params[0] = KontaktID
            if (Params.Any())
            {
                int _KontaktID = (int)Params[0];
                if (KontaktID != _KontaktID)
                {
                    KontaktID = _KontaktID;
                    Init = true;
                }
            }
            else if (KontaktID != null)
            {
                KontaktID = null;
                Init = true;
            }
        }

        #endregion Public functions

        #region Protected functions

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, Strings.Close, BasePageCore.Icons.Core_SaveAndReturn, false, BasePageCore.IconColors.Core, BasePageCore.IconColors.UiIcons, false);
            AddMenuItem(AddAnsprechpartnerCommand, null, Strings.AddAnsprechpartner, BasePageCore.Icons.Core_Add, true, BasePageCore.IconColors.Gruen, BasePageCore.IconColors.UiIcons, true);
        }

        /// <summary>
        /// Without a command parameter, the command needs a KontaktID to attach to; with a
        /// parameter, it needs a selected row instead.
        /// </summary>
        private void AddAnsprechpartnerCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (e.Parameter == null)
                e.CanExecute = KontaktID != null;
            else
                e.CanExecute = ViewModel?.SelectedItem != null;
        }

        /// <summary>
        /// Emptying the collection here keeps rows from an earlier load from mixing with the rows
        /// reported by the new run.
        /// </summary>
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            ViewModel.SetBusy("Ansprechpartner werden abgerufen...");
            ViewModel.Ansprechpartner.Clear();

            return true;
        }

        /// <summary>
        /// Returns null in all cases; every row reaches the UI through ReportProgress instead of a
        /// return value.
        /// </summary>
        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            RenewContext(worker);

            // Doubled before each query, so pages are 100, 200, 400, 800, then 1600 rows, and stay
            // at 1600 once the size reaches 1000 or more.
            int PackageSize = 50;
            int LoadedPackage = 0;
            int LoadedCount = 0;

            do
            {
                if (PackageSize < 1000)
                    PackageSize *= 2;

                // The lock is taken per page, not for the whole load, so other users of db can run
                // between pages.
                using (dbLock.EnterScope())
                {
                    if (worker.CancellationPending)
                        return null;

                    // Ordering by ID keeps Skip/Take paging stable, so no row is skipped or read
                    // twice between pages.
                    var Daten = db.KontakteAnsprechpartner
                        .AsNoTracking()
                        .Where(Ansprechpartner => !Ansprechpartner.TechDaten.Geloescht && (KontaktID == null || Ansprechpartner.KontakteId == KontaktID))
                        .OrderBy(Ansprechpartner => Ansprechpartner.ID)
                        .Select(Ansprechpartner => new
                        {
                            Ansprechpartner.ID,
                            Ansprechpartner.Name,
                            Ansprechpartner.TechDaten,
                            Standorte = Ansprechpartner.PersonenFirmenadressenReg
                                .Where(x => !x.TechDaten.Geloescht && !x.Firmenadresse.TechDaten.Geloescht)
                                .Select(x => x.Firmenadresse.Anzeigename).ToList(),
                            Korrespondenzanschrift = Ansprechpartner.Adressen
                                .Where(a => a.IstKorrespondenzanschrift && !a.TechDaten.Geloescht)
                                .FirstOrDefault()
                        })
                        .Skip(LoadedCount)
                        .Take(PackageSize)
                        .ToArray();

                    foreach (var Ansprechpartner in Daten)
                    {
                        // A cancel here only ends this page; the check at the top of the next
                        // iteration then returns.
                        if (worker.CancellationPending)
                            break;

                        worker.ReportProgress(0, new AnsprechpartnerViewModel
                        {
                            ID = Ansprechpartner.ID,
                            Name = Ansprechpartner.Name,
                            Korrespondenzanschrift = Ansprechpartner.Korrespondenzanschrift,
                            TechDaten = Ansprechpartner.TechDaten,
                            _Standorte = Ansprechpartner.Standorte.ToArray()
                        });
                    }

                    LoadedPackage = Daten.Length;
                }
                // A page shorter than PackageSize means the table is exhausted, which ends the
                // loop; an empty table gives 0 against 100 and stops after one query.
                LoadedCount += LoadedPackage;
            } while (LoadedPackage == PackageSize);

            // Only the counters are reset; PackageSize keeps its grown value, so the second table
            // starts with at least the size the first one reached.
            LoadedPackage = 0;
            LoadedCount = 0;

            do
            {
                if (PackageSize < 1000)
                    PackageSize *= 2;

                using (dbLock.EnterScope())
                {
                    if (worker.CancellationPending)
                        return null;

                    // Mitarbeiter rows are matched on MandantID against the same KontaktID, and
                    // they end up in the same collection as the first table's rows.
                    var Daten = db.Mitarbeiter
                        .Where(Ansprechpartner => !Ansprechpartner.TechDaten.Geloescht && (KontaktID == null || Ansprechpartner.MandantID == KontaktID))
                        .OrderBy(Ansprechpartner => Ansprechpartner.ID)
                        .Select(Ansprechpartner => new
                        {
                            Ansprechpartner.ID,
                            Ansprechpartner.Name,
                            Ansprechpartner.TechDaten,
                            Standorte = Ansprechpartner.PersonenFirmenadressenReg
                                .Where(x => !x.TechDaten.Geloescht && !x.Firmenadresse.TechDaten.Geloescht)
                                .Select(x => x.Firmenadresse.Anzeigename),
                            Korrespondenzanschrift = Ansprechpartner.Adressen
                                .Where(a => a.IstKorrespondenzanschrift && !a.TechDaten.Geloescht)
                                .FirstOrDefault()
                        })
                        .Skip(LoadedCount)
                        .Take(PackageSize)
                        .ToArray();

                    foreach (var Ansprechpartner in Daten)
                    {
                        if (worker.CancellationPending)
                            break;

                        worker.ReportProgress(0, new AnsprechpartnerViewModel
                        {
                            ID = Ansprechpartner.ID,
                            Name = Ansprechpartner.Name,
                            Korrespondenzanschrift = Ansprechpartner.Korrespondenzanschrift,
                            TechDaten = Ansprechpartner.TechDaten,
                            _Standorte = Ansprechpartner.Standorte.ToArray()
                        });
                    }

                    LoadedPackage = Daten.Length;

                }
                LoadedCount += LoadedPackage;
            } while (LoadedPackage == PackageSize);
            return null;
        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, System.Exception Exception, bool Canceled)
        {
            ViewModel.ClearBusy();
            return true;
        }

        /// <summary>
        /// Runs for each row reported by the worker; PercentageLoaded is always 0 here and is not
        /// used.
        /// </summary>
        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {
            ViewModel.Ansprechpartner.Add((AnsprechpartnerViewModel)PartialLoadedData);
        }

        /// <summary>
        /// The loop exists only for the retry choice in the error dialog; every other path returns.
        /// When Cancel is true, nothing is saved, yet the method still returns true.
        /// </summary>
        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            while (true)
            {
                ViewModel.SetBusy("Daten werden gespeichert...");
                try
                {
                    if (!Cancel)
                    {
                        // Change detection must run first, so that edits made to tracked entities
                        // show up in the modified entries checked below.
                        db.DetectChanges();
                        foreach (var ent in db.GetModifiedEntityEntries())
                        {
                            // FilterfelderTn rows whose Eintrag is empty or whitespace are not
                            // stored. A newly added row is detached so it is never inserted, while
                            // an existing row is marked for deletion.
                            if (ent.Entity is FilterfelderTn f && string.IsNullOrWhiteSpace(f.Eintrag))
                            {
                                if (ent.State == EntityState.Added)
                                    db.Detach(f);
                                else
                                    db.FilterfelderTn.Remove(f);
                            }
                        }
                        db.SaveChanges();

                    }
                    ViewModel.ClearBusy();
                    return true;
                }
                catch (System.Exception ex)
                {
                    ViewModel.ClearBusy();
                    // Cancel is the dialog's default result. Any result other than cancel or
                    // ignore falls out of the switch and goes through the loop again.
                    switch (Msg.Show(Strings.SaveErrorMessageDialogTilte, Strings.SaveErrorMessageTitle, Strings.SaveErrorMessageIgnoreCancelRetry, Raldero.Components.Dialogs.MsgButtons.ignorecancelretry, Raldero.Components.Dialogs.MsgIcons.warning, Raldero.Components.Dialogs.MsgResult.cancel, ex))
                    {
                        case Raldero.Components.Dialogs.MsgResult.retry:
                            break;
                        case Raldero.Components.Dialogs.MsgResult.cancel:
                            return false;
                        case Raldero.Components.Dialogs.MsgResult.ignore:
                            return true;
                    }
                }
            }
        }

        /// <summary>
        /// Printing and preview do nothing on this page.
        /// </summary>
        public override void Print(bool Preview, bool Design)
        {
            return;
        }

        /// <summary>
        /// Returns the selected row's ID as a boxed int, or null when nothing is selected or the
        /// view model is missing.
        /// </summary>
        public override object GetReturnValue()
        {
            if (ViewModel?.SelectedItem != null)
                return ViewModel.SelectedItem.ID;
            else
                return null;
        }

        #endregion Protected functions
    }
}
