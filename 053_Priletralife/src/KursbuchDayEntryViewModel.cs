/*
 * Loads one class-register entry (UnterrichteKlassenbuch) with its teacher, the teacher's user and
 * its non-deleted attendance rows. It also saves that entry back and exposes the day's fields as
 * bindable properties. LoadData and SaveData both hand the context and the payload to ThreadHelper
 * in an object array, run the database work on a worker and handle the result on the dispatcher.
 * The context opened by LoadData stays in db and is reused by SaveData, so edits made to DbEntry
 * are already tracked there. SaveData disposes that context, so the next save of the same entry
 * attaches the graph to a fresh context. UpdateValues copies an entity's values into the display
 * properties.
 */
using System;
using System.Linq;
using System.Windows;
using Microsoft.EntityFrameworkCore;
using Raldero.Components.Dialogs;
using Raldero.Components.Threading;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Resources;

namespace Priletra.life
{
    public class KursbuchDayEntryViewModel : ViewModelBase
    {
        #region Fields
        /// <summary>
        /// Key of the entry to load or save. Zero marks a new entry, and SaveDataAsync replaces it
        /// with the generated key after the insert.
        /// </summary>
        public int ID;

        private ZeitraumType _Zeitraum;
        private string _Titel;
        private string _Abschnitt;
        private string _Inhalt;
        private string _LehrkraftKürzel;
        private NameType _LehrkraftName;
        private string _Abschnittsname;
        private int _Status;
        private string _Bemerkungen;
        private double? _UE;

        /// <summary>
        /// Context shared by LoadData and SaveData. It is null after a save until the next load or
        /// save creates a new one.
        /// </summary>
        private QlDataContext db;
        /// <summary>
        /// Entity set by a successful load and sent to the worker by SaveData; its graph is what
        /// gets inserted or updated.
        /// </summary>
        public UnterrichteKlassenbuch DbEntry;
        #endregion
        #region Constructors
        public KursbuchDayEntryViewModel() : base()
        {
        }
        public KursbuchDayEntryViewModel(int ID) : this()
        {
            this.ID = ID;
        }
        #endregion
        #region Properties
        public ZeitraumType Zeitraum
        {
            get { return _Zeitraum; }
            set
            {
                _Zeitraum = value;
                Changed("Zeitraum");
            }
        }
        public string Titel
        {
            get { return _Titel; }
            set
            {
                _Titel = value;
                Changed("Titel");
            }
        }
        public string Abschnitt
        {
            get { return _Abschnitt; }
            set
            {
                _Abschnitt = value;
                Changed("Abschnitt");
            }
        }
        public string Inhalt
        {
            get { return _Inhalt; }
            set
            {
                _Inhalt = value;
                Changed("Inhalt");
            }
        }
        public string LehrkraftKürzel
        {
            get { return _LehrkraftKürzel; }
            set
            {
                _LehrkraftKürzel = value;
                Changed("LehrkraftKürzel");
            }
        }
        public NameType LehrkraftName
        {
            get { return _LehrkraftName; }
            set
            {
                _LehrkraftName = value;
                // Raises the change for Lehrkraft, because that text is derived from this name.
                Changed("Lehrkraft");
            }
        }
        public string Lehrkraft
        {
            // Formats the name as surname first, then first name, and yields null while no name is
            // set.
            get { return LehrkraftName?.ToString(NameType.NameFormat.NachnameVorname); }
        }
        public string Abschnittsname
        {
            get { return _Abschnittsname; }
            set
            {
                _Abschnittsname = value;
                Changed("Abschnittsname");
            }
        }
        public int Status
        {
            get { return _Status; }
            set
            {
                _Status = value;
                Changed("Status");
            }
        }
        public string Bemerkungen
        {
            get { return _Bemerkungen; }
            set
            {
                _Bemerkungen = value;
                Changed("Bemerkungen");
            }
        }
        public double? UE
        {
            get { return _UE; }
            set { _UE = value;Changed("UE"); }
        }

        public TechDatenType TechDaten
        {
            get
            {
                // Kept in the base class's value store rather than a backing field.
                return GetValue<TechDatenType>();
            }
            set
            {
                SetValue(value);
            }
        }
        #endregion
        #region Methods
        public void LoadData(Action<object> AfterLoadAction)
        {
            // Each load opens a new context, which the following SaveData for this entry also
            // uses.
            db = ConnectionManager.NewDataContext();
            ThreadHelper.BeginAsyncThenDispatcher(LoadDataAsync,
                Result =>
                {
                    // An exception result opens an error dialog naming the day's start date, and
                    // AfterLoadAction is then not called.
                    if (Result is Exception ex)
                        Msg.Show(Strings.TopError, Strings.TopFehlerLaden,
                            $"Beim Laden des Tages {Zeitraum.Von:d} ist ein Fehler aufgetreten. Die Fehleranalyse gibt evtl. Aufschluss über die Ursache.",
                            icon: MsgIcons.Error, exception: ex);
                    else
                    {
                        DbEntry = (UnterrichteKlassenbuch)Result;
                        AfterLoadAction((object)DbEntry);
                    }
                }, new object[] { db, ID });
        }

        private object LoadDataAsync(object Argument)
        {
            // Argument is the array built in LoadData: the context at index 0 and the key at index
            // 1.
            var Args = (object[])Argument;
            var ID = Convert.ToInt32(Args[1]);
            var db = (QlDataContext)Args[0];

            // Locking on the context keeps this query from overlapping other locked uses of the
            // same context.
            lock (db)
            {
                // Single throws when no entry, or more than one, has this key. Only attendance
                // rows whose TechDaten are not marked deleted are included.
                return db.UnterrichteKlassenbuch
                    .Include(x => x.Lehrkraft)
                    .ThenInclude(x => x.User)
                    .Include(x => x.Anwesenheiten.Where(a => a.TechDaten.Geloescht == false))
                    .Single(x => x.ID == ID);
            }
        }

        /// <summary>
        /// For a new entry (ID zero), or after an earlier save disposed the context, a context is
        /// created here. The context is disposed after the save and AfterSaveAction is called with
        /// true even when the save failed.
        /// </summary>
        public void SaveData(Action<object> AfterSaveAction)
        {
            if (ID == 0 || db == null)
                db = ConnectionManager.NewDataContext();
            ThreadHelper.BeginAsyncThenDispatcher(SaveDataAsync,
                Result =>
                {
                    try
                    {
                        if (Result is Exception ex)
                            throw ex;
                    }
                    catch (Exception)
                    {
                        throw;
                    }
                    finally
                    {
                        // After disposal DbEntry belongs to no live context, so the next save goes
                        // through the TrackGraph branch in SaveDataAsync.
                        db.Dispose();
                        db = null;
                        AfterSaveAction?.Invoke(true);
                    }
                }, new object[] { db, DbEntry });
        }

        private object SaveDataAsync(object Argument)
        {
            try
            {
                var Args = (object[])Argument;
                var db = (QlDataContext)Args[0];
                var ToInsert = (UnterrichteKlassenbuch)Args[1];
                lock (db)
                {
                    // If the entry is still tracked by the context that loaded it, neither branch
                    // runs, and the changes the tracker detects are saved. If ID is zero, the
                    // whole graph is added, so the entry and any attendance rows are inserted.
                    if (ID == 0)
                        db.UnterrichteKlassenbuch.Add(ToInsert);
                    else if (db.Entry(ToInsert).State == EntityState.Detached)
                        // Only the entry and its attendance rows are written again; the teacher,
                        // user and section loaded with it stay unchanged.
                        db.ChangeTracker.TrackGraph(ToInsert, n => n.Entry.State = !n.Entry.IsKeySet ? EntityState.Added
                            : n.Entry.Entity is UnterrichteKlassenbuch || n.Entry.Entity is UnterrichteKlassenbuchAnwesenheiten ? EntityState.Modified : EntityState.Unchanged);

                    // Each added or modified entry and attendance row is stamped with the current
                    // time and the logged-in user's acronym before saving. Other entity types are
                    // not stamped.
                    foreach (var item in db.ChangeTracker.Entries().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified).ToList())
                    {
                        if (item.Entity is UnterrichteKlassenbuch)
                        {
                            var ChangedItem = (UnterrichteKlassenbuch)item.Entity;
                            ChangedItem.TechDaten.GeaendertDatum = DateTime.Now;
                            ChangedItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        }
                        else if (item.Entity is UnterrichteKlassenbuchAnwesenheiten)
                        {
                            var ChangedItem = (UnterrichteKlassenbuchAnwesenheiten)item.Entity;
                            ChangedItem.TechDaten.GeaendertDatum = DateTime.Now;
                            ChangedItem.TechDaten.GeaendertUser = MainModule.ActUser.Acronym;
                        }
                    }

                    db.SaveChanges();
                    // The generated key is copied back so that a later save through this view
                    // model updates the row instead of inserting it again.
                    ID = ToInsert.ID;
                    // The queried person is not kept. Loading it with its user into the same
                    // context lets EF Core fill ToInsert.Lehrkraft, which UpdateValues reads.
                    if (ToInsert.LehrkraftID != null && ToInsert.Lehrkraft == null)
                    {
                        var LkID = ToInsert.LehrkraftID.Value;
                        var UserQuery = db.PersonenBase.Include(x => x.User).Single(x => x.ID == LkID);
                    }
                    // Loading the referenced content row into the context fills
                    // ToInsert.InhalteBezug, which UpdateValues uses for Abschnitt and
                    // Abschnittsname.
                    if (ToInsert.InhalteBezugID != null && ToInsert.InhalteBezug == null)
                    {
                        var LkID = ToInsert.InhalteBezugID.Value;
                        var AblaufplanQuery = db.UnterrichteInhalte.Single(x => x.ID == LkID);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Failures are returned instead of thrown, so SaveData can dispose the context
                // before rethrowing on the dispatcher.
                return ex;
            }
        }

        public void UpdateValues(UnterrichteKlassenbuch Entry)
        {
            if (Entry == null) throw new ArgumentNullException("Entry", "Entry is nothing.");

            // Each setter raises its own change notification. A missing InhalteBezug clears
            // Abschnitt and Abschnittsname, while the teacher fields keep their old values when
            // the entity has no teacher.
            Titel = Entry.Thema;
            Zeitraum = Entry.Zeitraum;
            Abschnitt = Entry.InhalteBezug?.Abschnitt;
            Abschnittsname = Entry.InhalteBezug?.Abschnittsname;
            Status = Entry.Status;
            Inhalt = Entry.Eintrag;
            if (Entry.Lehrkraft != null)
            {
                LehrkraftKürzel = Entry.Lehrkraft.User?.Kürzel;
                LehrkraftName = Entry.Lehrkraft.Name;
            }

        }
        #endregion
        protected override bool ChangeTrackingEnabled => false;
    }
}
