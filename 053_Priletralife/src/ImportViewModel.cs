/*
 * Drives the import screen. It holds the import sources, the ordered list of import targets, and
 * the selected source and target, and offers commands to run the import and to save and load its
 * setup. Running the import builds the entities of every target in a new data context off the UI
 * thread, logs statistics, then saves the changes. Save and Load write and read all targets to a
 * fixed file as a single line, in a two-part layout that LoadCommandExecute depends on.
 */
namespace Priletra.life
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using Microsoft.EntityFrameworkCore;
    using Raldero.Components.Commands;
    using Raldero.Components.Threading;
    using Raldero.Components.UI;
    using Priletra.life.data;
    using Priletra.life.data.EntityClasses;
    using Priletra.life.Resources;

    public class ImportViewModel : ViewModelBase
    {
        public IEnumerable<ImportSource> Sources { get; set; } = Array.Empty<ImportSource>();

        public ObservableCollection<ImportTarget> Targets { get; set; } = new ObservableCollection<ImportTarget>();

        public ImportViewModel()
        {
            // Import and save can always run; LoadCommandCanExecute decides when load is
            // available.
            this.ImportCommand = new RelayCommand(this.ImportCommandExecute);
            this.SaveCommand = new RelayCommand(this.SaveCommandExecute);
            this.LoadCommand = new RelayCommand(this.LoadCommandExecute, this.LoadCommandCanExecute);
        }

        public RelayCommand ImportCommand { get; set; }
        private void ImportCommandExecute(object obj)
        {
			this.BusyContent = "Importiere...";
            this.IsBusy = true;

            // The first delegate does the database work and returns null on success or the caught
            // exception; the second delegate tests that value.
            ThreadHelper.BeginAsyncThenDispatcher(o => 
            {

                using (QlDataContext db = ConnectionManager.NewDataContext())
                {
                    try
                    {
                        this.Import(db);
                        // Changes are detected before the state entries are read, so the Added
                        // entries below include everything Import attached.
                        db.DetectChanges();

                        // Counts the added entities per CLR type; for example, three new entities
                        // of one type log as that type's name followed by ": 3".
                        foreach (var g in db.ObjectStateManager.GetObjectStateEntries(EntityState.Added)
                            .Select(x => x.Entity.GetType())
                            .GroupBy(x => x, t => t)
                            .Select(c => new { Name = c.Key.Name, Count = c.Count() }).ToArray())
                        {
                            Log.Debug(g.Name + ": " + g.Count);
                        }
                        Log.Debug("");
                        Log.Debug("max. String Längen:");
                        // strDict and dateDict are static members of ImportTarget, and here they
                        // are read only for logging.
                        foreach (var e in ImportTarget.strDict)
                        {
                            Log.Debug(e.Key + ": " + e.Value);
                        }
                        // The date range is only logged when at least one date was collected.
                        if (ImportTarget.dateDict.Any())
                        {
                            Log.Debug("min. Datum:" + ImportTarget.dateDict.OrderBy(x => x).First().ToShortDateString());
                            Log.Debug("max. Datum:" + ImportTarget.dateDict.OrderByDescending(x => x).First().ToShortDateString());
                        }
                        // SaveChanges comes last, so an exception while importing or logging means
                        // the context is disposed without saving.
                        db.SaveChanges();
                    }
                    catch (Exception ex)
                    {
                        // Handed to the dispatcher step below, which rethrows it there.
                        return ex;
                    }
                }
                return null;
            }, o =>
            {
                // Runs on the dispatcher after the worker finishes, whether or not the import
                // succeeded; a failed import is rethrown there for the app's error handler.
                this.IsBusy = false;
                if (o is Exception ex) System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(ex).Throw();
            }, null);
        }

        public RelayCommand SaveCommand { get; set; }
        private void SaveCommandExecute(object obj)
        {
            string st = "";
            foreach (var t in this.Targets)
            {
                // The first loop writes each target's Save followed by the 0x1C separator; the
                // second puts the separator before each ContinueSave. For targets A and B the line
                // is A, sep, B, sep, sep, a, sep, b. The doubled separator leaves an empty piece,
                // which Load uses to switch phases.
                st = st + t.Save() + ((char)0x1C);
            }

            foreach (var t in this.Targets)
            {
                st = st + ((char)0x1C) + t.ContinueSave();
            }

            // StreamWriter replaces any existing file. The whole setup goes out in one WriteLine,
            // so LoadCommandExecute can read it back with a single ReadLine.
            using (System.IO.StreamWriter w = new System.IO.StreamWriter(@"C:\Users\importuser\Documents\test.save"))
            {
                w.WriteLine(st);
            }
        }

        public RelayCommand LoadCommand { get; set; }
        private void LoadCommandExecute(object obj)
        {
            this.BusyContent = "Lade...";
            this.IsBusy = true;
            string st;
            try
            {
                using (System.IO.StreamReader w = new System.IO.StreamReader(@"C:\Users\importuser\Documents\test.save"))
                {
                    st = w.ReadLine();
                }
            }
            catch
            {
                // Clears the busy flag before rethrowing, so the screen does not stay blocked when
                // the file cannot be read.
                IsBusy = false;
                throw;
            }
            // Existing targets are dropped and rebuilt from the file.
            Targets.Clear();

            System.Collections.Generic.IEnumerator<ImportTarget> enu = null;
            // Pieces before the first blank one create new targets; after it, each piece goes to
            // the next target in order. For example, A, B, "", a, b creates A and B, then calls
            // A.ContinueLoad(a) and B.ContinueLoad(b).
            foreach (string s in st.Split((char)0x1C))
            {
                if (string.IsNullOrWhiteSpace(s))
                {
                    enu = Targets.GetEnumerator();
                    continue;
                }
                if (enu == null)
                {
                    Targets.Add(ImportTarget.Load(s, this));
                }
                else
                {
                    enu.MoveNext();
                    enu.Current.ContinueLoad(s);
                }
            }

            IsBusy = false;
        }

        private bool LoadCommandCanExecute(object obj)
        {
            // Load is offered only when a source is set, reports that it is ready, and has tables.
            return this.Source != null && this.Source.IsReady && this.Source.Tables != null;
        }

        private ImportSource _Source;
        public ImportSource Source
        {
            get
            {
                return this._Source;
            }
            set
            {
                this._Source = value;
                this.Changed("Source");
            }
        }

        private ImportTarget _SelectedTarget;
        public ImportTarget SelectedTarget
        {
            get
            {
                return this._SelectedTarget;
            }
            set
            {
                this._SelectedTarget = value;
                this.Changed("SelectedTarget");
            }
        }

        public void Import(QlDataContext db)
        {
            // Every target creates its objects before any target fills relations, so FillRelations
            // runs only after all objects exist.
            foreach (var t in this.Targets)
            {
                t.CreateObjects(db);
            }

            foreach (var t in this.Targets)
            {
                t.FillRelations();
            }
        }

        public ObservableCollection<ImportZuordnung> Zuordnungen { get; set; }

        protected override bool ChangeTrackingEnabled
        {
            get
            {
                return false;
            }
        }
    }
}
