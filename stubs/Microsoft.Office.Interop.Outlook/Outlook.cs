// Stand-in for Microsoft.Office.Interop.Outlook (the Outlook object model), which is not served here and needs a
// running Outlook. Plain objects that keep the stores, folders and calendar items in memory, with only the members
// that Priletra.OutlookSync calls (plus Store/Folders.Add to lay out a profile). Not COM objects.
using System.Collections;
using System.Runtime.InteropServices;

namespace Microsoft.Office.Interop.Outlook
{
    public enum OlDefaultFolders { olFolderCalendar = 9 }
    public enum OlItemType { olAppointmentItem = 1 }
    public enum OlSensitivity { olNormal = 0, olPersonal = 1, olPrivate = 2, olConfidential = 3 }
    public enum OlBusyStatus { olFree = 0, olTentative = 1, olBusy = 2, olOutOfOffice = 3, olWorkingElsewhere = 4 }
    public enum OlRecurrenceType { olRecursDaily = 0, olRecursWeekly = 1, olRecursMonthly = 2, olRecursMonthNth = 3, olRecursYearly = 5, olRecursYearNth = 6 }
    [Flags]
    public enum OlDaysOfWeek { olSunday = 1, olMonday = 2, olTuesday = 4, olWednesday = 8, olThursday = 16, olFriday = 32, olSaturday = 64 }

    public class _Application
    {
        /// <summary>
        /// The version is fixed here, whereas Outlook reports the version of the installed
        /// application.
        /// </summary>
        public string Version => "16.0.0.0";
        public Application Application => (Application)this;
        public NameSpace GetNamespace(string Type) => Type == "MAPI" ? new NameSpace() : throw new COMException("Unbekannter Namensraum " + Type);
        public void RefreshFormRegionDefinition(string RegionName) { }
    }
    public class Application : _Application { }
    public class ApplicationClass : Application { }

    public class _NameSpace
    {
        /// <summary>The stores of the one mail profile of this process; like every profile it has its default store.</summary>
        public static readonly Stores Profile = new Stores();

        static _NameSpace() => Profile.Add("Persönliche Ordner");

        public Stores Stores => Profile;

        public MAPIFolder GetFolderFromID(string EntryIDFolder)
            => Profile.OfType<Store>().SelectMany(s => s.GetRootFolder().Tree()).FirstOrDefault(f => f.EntryID == EntryIDFolder)
               ?? throw new COMException("Der Ordner " + EntryIDFolder + " wurde nicht gefunden.");

        /// <summary>
        /// This does nothing here, whereas in Outlook it ends the MAPI session.
        /// </summary>
        public void Logoff() { }
    }
    public class NameSpace : _NameSpace { }

    public class Stores : IEnumerable
    {
        private readonly List<Store> stores = new List<Store>();
        public int Count => stores.Count;
        public Store Add(string DisplayName) { var s = new Store(DisplayName); stores.Add(s); return s; }
        public IEnumerator GetEnumerator() => stores.ToArray().GetEnumerator();
    }

    public class _Store
    {
        private readonly MAPIFolder root;
        private readonly MAPIFolder calendar;

        internal _Store(string DisplayName)
        {
            this.DisplayName = DisplayName;
            root = new MAPIFolder(DisplayName, @"\\" + DisplayName);
            // The default folders of a store, the calendar among them.
            foreach (var Name in new[] { "Posteingang", "Postausgang", "Gesendete Elemente", "Gelöschte Elemente", "Entwürfe" })
                root.Folders.Add(Name);
            calendar = root.Folders.Add("Kalender");
            foreach (var Name in new[] { "Kontakte", "Aufgaben", "Notizen" })
                root.Folders.Add(Name);
        }

        public string DisplayName { get; }
        public MAPIFolder GetRootFolder() => root;
        public MAPIFolder GetDefaultFolder(OlDefaultFolders FolderType) => FolderType == OlDefaultFolders.olFolderCalendar ? calendar : throw new COMException("Ordner nicht vorhanden");
    }
    public class Store : _Store { internal Store(string DisplayName) : base(DisplayName) { } }

    public class MAPIFolder
    {
        private static int nextId;

        internal MAPIFolder(string Name, string FullFolderPath)
        {
            this.Name = Name;
            this.FullFolderPath = FullFolderPath;
            EntryID = "0000" + Interlocked.Increment(ref nextId).ToString("X8");
            Folders = new Folders(this);
            Items = new Items(this);
        }

        public string EntryID { get; }
        public string Name { get; }
        public string FullFolderPath { get; }
        public Folders Folders { get; }
        public Items Items { get; }

        internal IEnumerable<MAPIFolder> Tree() => new[] { this }.Concat(Folders.OfType<MAPIFolder>().SelectMany(f => f.Tree()));
    }
    public class Folder : MAPIFolder { internal Folder(string Name, string FullFolderPath) : base(Name, FullFolderPath) { } }

    public class Folders : IEnumerable
    {
        private readonly MAPIFolder parent;
        private readonly List<MAPIFolder> folders = new List<MAPIFolder>();
        internal Folders(MAPIFolder parent) { this.parent = parent; }
        public int Count => folders.Count;
        public MAPIFolder Add(string Name) { var f = new Folder(Name, parent.FullFolderPath + @"\" + Name); folders.Add(f); return f; }
        public IEnumerator GetEnumerator() => folders.ToArray().GetEnumerator();
    }

    public class Items : IEnumerable
    {
        private readonly MAPIFolder folder;
        internal readonly List<AppointmentItem> items = new List<AppointmentItem>();
        internal Items(MAPIFolder folder) { this.folder = folder; }
        public int Count => items.Count;
        /// <summary>The new item joins the folder when it is saved.</summary>
        public object Add(object Type) => (OlItemType)Type == OlItemType.olAppointmentItem ? new AppointmentItem(this) : throw new COMException("Elementtyp nicht unterstützt");
        public IEnumerator GetEnumerator() => items.ToArray().GetEnumerator();
    }

    public class TimeZone
    {
        internal TimeZone(string ID) { this.ID = ID; }
        public string ID { get; }
    }

    public class AppointmentItem
    {
        private static int nextId;
        private readonly Items parent;
        private RecurrencePattern pattern;
        internal RecurrencePattern occurrenceOf;
        internal DateTime originalDate;

        internal AppointmentItem(Items parent)
        {
            this.parent = parent;
            Start = DateTime.Today.AddHours(DateTime.Now.Hour + 1);
            End = Start.AddMinutes(30);
            CreationTime = DateTime.Now;
        }

        public string EntryID { get; private set; }
        public string Subject { get; set; }
        public string Location { get; set; }
        public string Body { get; set; }
        public object RTFBody { get; set; } = Array.Empty<byte>();
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public bool AllDayEvent { get; set; }
        public string Categories { get; set; }
        public bool ReminderSet { get; set; }
        public int ReminderMinutesBeforeStart { get; set; } = 15;
        public OlBusyStatus BusyStatus { get; set; } = OlBusyStatus.olBusy;
        public OlSensitivity Sensitivity { get; set; }
        public DateTime CreationTime { get; }
        public DateTime LastModificationTime { get; private set; }
        public TimeZone StartTimeZone { get; set; } = new TimeZone(TimeZoneInfo.Local.Id);
        public TimeZone EndTimeZone { get; set; } = new TimeZone(TimeZoneInfo.Local.Id);
        public bool IsRecurring => pattern != null || occurrenceOf != null;

        /// <summary>As in Outlook, asking for the pattern makes the item a series.</summary>
        public RecurrencePattern GetRecurrencePattern()
            => occurrenceOf ?? (pattern ??= new RecurrencePattern(this));

        public void Save()
        {
            LastModificationTime = DateTime.Now;
            if (occurrenceOf != null)
            {
                occurrenceOf.Exceptions.Set(originalDate, false, this);
                occurrenceOf.Master.LastModificationTime = LastModificationTime;
                return;
            }
            EntryID ??= "00000000" + Interlocked.Increment(ref nextId).ToString("X16");
            if (!parent.items.Contains(this)) parent.items.Add(this);
        }

        public void Delete()
        {
            if (occurrenceOf != null)
            {
                occurrenceOf.Exceptions.Set(originalDate, true, null);
                occurrenceOf.Master.LastModificationTime = DateTime.Now;
                return;
            }
            parent.items.Remove(this);
        }

        internal AppointmentItem Copy(DateTime start, RecurrencePattern of)
            => new AppointmentItem(parent)
            {
                EntryID = EntryID, Subject = Subject, Location = Location, Body = Body, RTFBody = RTFBody, AllDayEvent = AllDayEvent,
                Categories = Categories, ReminderSet = ReminderSet, ReminderMinutesBeforeStart = ReminderMinutesBeforeStart,
                BusyStatus = BusyStatus, Sensitivity = Sensitivity, StartTimeZone = StartTimeZone, EndTimeZone = EndTimeZone,
                Start = start, End = start + (End - Start), occurrenceOf = of, originalDate = start, LastModificationTime = LastModificationTime
            };
    }

    public class RecurrencePattern
    {
        internal readonly AppointmentItem Master;
        internal RecurrencePattern(AppointmentItem Master)
        {
            this.Master = Master;
            Exceptions = new Exceptions();
            PatternStartDate = Master.Start.Date;
            StartTime = Master.Start;
            EndTime = Master.End;
        }

        public OlRecurrenceType RecurrenceType { get; set; }
        public int Interval { get; set; } = 1;
        public OlDaysOfWeek DayOfWeekMask { get; set; }
        public int DayOfMonth { get; set; }
        public int MonthOfYear { get; set; }
        public int Instance { get; set; }
        public DateTime PatternStartDate { get; set; }
        public DateTime PatternEndDate { get; set; } = new DateTime(4501, 1, 1);
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
        /// <summary>
        /// Duration is worked out from the two times of day and is read-only here, so a series that
        /// runs past midnight gives a negative count; Outlook lets Duration be set.
        /// </summary>
        public int Duration => (int)(EndTime.TimeOfDay - StartTime.TimeOfDay).TotalMinutes;
        public bool NoEndDate { get; set; } = true;
        private int occurrences;
        /// <summary>
        /// Only NoEndDate changes here, whereas Outlook also works out PatternEndDate from the
        /// count; likewise, setting PatternEndDate here leaves Occurrences and NoEndDate as they
        /// were.
        /// </summary>
        public int Occurrences { get => occurrences; set { occurrences = value; NoEndDate = false; } }
        public Exceptions Exceptions { get; }

        /// <summary>The occurrence that starts at StartDate (the original start of a changed one); a deleted one is gone.</summary>
        public AppointmentItem GetOccurrence(DateTime StartDate)
        {
            var e = Exceptions.OfType<Exception>().FirstOrDefault(x => x.OriginalDate == StartDate);
            if (e != null)
                return e.Deleted ? throw new COMException("Sie haben versucht, auf ein Element zuzugreifen, aber diese Instanz ist nicht mehr vorhanden.") : e.AppointmentItem;
            // Only the time of day and the pattern start are checked here, so a date the pattern
            // skips (a wrong weekday, a date past PatternEndDate or beyond Occurrences) still
            // gives an occurrence; Outlook throws for such a date.
            if (StartDate.TimeOfDay != StartTime.TimeOfDay || StartDate.Date < PatternStartDate)
                throw new COMException("Outlook kann kein Objekt finden, das dieser Serie zu diesem Datum entspricht.");
            return Master.Copy(StartDate, this);
        }
    }

    public class Exceptions : IEnumerable
    {
        private readonly List<Exception> list = new List<Exception>();
        public int Count => list.Count;
        internal void Set(DateTime originalDate, bool deleted, AppointmentItem item)
        {
            list.RemoveAll(x => x.OriginalDate == originalDate);
            list.Add(new Exception(originalDate, deleted, item));
        }
        public IEnumerator GetEnumerator() => list.ToArray().GetEnumerator();
    }

    public class Exception
    {
        internal Exception(DateTime OriginalDate, bool Deleted, AppointmentItem AppointmentItem)
        {
            this.OriginalDate = OriginalDate;
            this.Deleted = Deleted;
            item = AppointmentItem;
        }
        public DateTime OriginalDate { get; }
        public bool Deleted { get; }
        /// <summary>Outlook refuses the item of a deleted occurrence.</summary>
        public AppointmentItem AppointmentItem => Deleted ? throw new COMException("Sie haben versucht, auf ein Element zuzugreifen, aber diese Instanz ist nicht mehr vorhanden.") : item;
        private readonly AppointmentItem item;
    }
}
