// Stand-in for the DevExpress scheduler core (DevExpress.XtraScheduler), which is not served here: the appointment
// model, the RecurrenceInfo/Reminders XML and the occurrence calculation, with only the members Priletra.OutlookSync
// calls. Own code.
using System.Globalization;
using System.Xml.Linq;

namespace DevExpress.XtraScheduler
{
    public enum AppointmentType { Normal, Pattern, Occurrence, ChangedOccurrence, DeletedOccurrence }
    public enum RecurrenceType { Daily, Weekly, Monthly, Yearly, Minutely, Hourly }
    public enum RecurrenceRange { NoEndDate, OccurrenceCount, EndByDate }
    public enum WeekOfMonth { None = 0, First = 1, Second = 2, Third = 3, Fourth = 4, Last = 5 }
    // How a scheduler view groups its appointments (the DevExpress.Xpf scheduler stand-in and 053's settings).
    public enum SchedulerGroupType { None, Date, Resource }
    [Flags]
    public enum WeekDays
    {
        Sunday = 1, Monday = 2, Tuesday = 4, Wednesday = 8, Thursday = 16, Friday = 32, Saturday = 64,
        WeekendDays = Sunday | Saturday, WorkDays = Monday | Tuesday | Wednesday | Thursday | Friday, EveryDay = 127
    }

    /// <summary>The id of "no resource": one object, compared by reference.</summary>
    public sealed class EmptyResourceId
    {
        public static object Id { get; } = new EmptyResourceId();
        public override string ToString() => "(Empty)";
    }

    public class TimeInterval
    {
        public TimeInterval(DateTime start, TimeSpan duration) : this(start, start + duration) { }
        public TimeInterval(DateTime start, DateTime end) { Start = start; End = end; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }

        /// <summary>A new empty interval on each call; intervals compare by start and end.</summary>
        public static TimeInterval Empty => new TimeInterval(DateTime.MinValue, DateTime.MinValue);
        public override bool Equals(object obj) => obj is TimeInterval other && other.Start == Start && other.End == End;
        public override int GetHashCode() => HashCode.Combine(Start, End);
        public static bool operator ==(TimeInterval a, TimeInterval b) => a is null ? b is null : a.Equals(b);
        public static bool operator !=(TimeInterval a, TimeInterval b) => !(a == b);
    }

    public class Reminder
    {
        public TimeSpan TimeBeforeStart { get; set; } = TimeSpan.FromMinutes(15);
    }

    public interface IRecurrenceInfo : System.ComponentModel.INotifyPropertyChanged
    {
        Guid Id { get; }
        DateTime Start { get; set; }
        DateTime End { get; set; }
        TimeSpan Duration { get; set; }
        RecurrenceRange Range { get; set; }
        int OccurrenceCount { get; set; }
        RecurrenceType Type { get; set; }
        int Periodicity { get; set; }
        WeekDays WeekDays { get; set; }
        WeekOfMonth WeekOfMonth { get; set; }
        int DayNumber { get; set; }
        int Month { get; set; }
        bool AllDay { get; set; }
        DayOfWeek FirstDayOfWeek { get; set; }
        void FromXml(string xml);
        string ToXml();
    }

    public class RecurrenceInfo : IRecurrenceInfo
    {
        const string DateFormat = "MM/dd/yyyy HH:mm:ss";

        /// <summary>Raised for each recurrence property that changes (the attendance block form follows it).</summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        private void Set<T>(ref T field, T value, [System.Runtime.CompilerServices.CallerMemberName] string name = null)
        {
            if (Equals(field, value)) return;
            field = value;
            PropertyChanged?.Invoke(this, new System.ComponentModel.PropertyChangedEventArgs(name));
        }

        public Guid Id { get; private set; } = Guid.NewGuid();
        DateTime _start;
        public DateTime Start { get => _start; set => Set(ref _start, value); }
        DateTime _end;
        public DateTime End { get => _end; set => Set(ref _end, value); }
        TimeSpan _duration = TimeSpan.FromDays(1);
        public TimeSpan Duration { get => _duration; set => Set(ref _duration, value); }
        RecurrenceRange _range;
        public RecurrenceRange Range { get => _range; set => Set(ref _range, value); }
        int _occurrenceCount = 1;
        public int OccurrenceCount { get => _occurrenceCount; set => Set(ref _occurrenceCount, value); }
        RecurrenceType _type;
        public RecurrenceType Type { get => _type; set => Set(ref _type, value); }
        int _periodicity = 1;
        public int Periodicity { get => _periodicity; set => Set(ref _periodicity, value); }
        WeekDays _weekDays = WeekDays.EveryDay;
        public WeekDays WeekDays { get => _weekDays; set => Set(ref _weekDays, value); }
        WeekOfMonth _weekOfMonth;
        public WeekOfMonth WeekOfMonth { get => _weekOfMonth; set => Set(ref _weekOfMonth, value); }
        int _dayNumber = 1;
        public int DayNumber { get => _dayNumber; set => Set(ref _dayNumber, value); }
        int _month = 1;
        public int Month { get => _month; set => Set(ref _month, value); }
        bool _allDay;
        public bool AllDay { get => _allDay; set => Set(ref _allDay, value); }
        /// <summary>The day a week starts on, for weekly recurrences every n weeks.</summary>
        DayOfWeek _firstDayOfWeek = DayOfWeek.Sunday;
        public DayOfWeek FirstDayOfWeek { get => _firstDayOfWeek; set => Set(ref _firstDayOfWeek, value); }

        public string ToXml()
            => new XElement("RecurrenceInfo",
                new XAttribute("Id", Id.ToString()),
                new XAttribute("Start", Start.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XAttribute("End", End.ToString(DateFormat, CultureInfo.InvariantCulture)),
                new XAttribute("Type", (int)Type),
                new XAttribute("Range", (int)Range),
                new XAttribute("OccurrenceCount", OccurrenceCount),
                new XAttribute("Periodicity", Periodicity),
                new XAttribute("WeekDays", (int)WeekDays),
                new XAttribute("WeekOfMonth", (int)WeekOfMonth),
                new XAttribute("DayNumber", DayNumber),
                new XAttribute("Month", Month),
                new XAttribute("Version", 1)).ToString(SaveOptions.DisableFormatting);

        public void FromXml(string xml)
        {
            XElement e = XElement.Parse(xml);
            string A(string name) => e.Attribute(name)?.Value;
            int I(string name, int fallback) => int.TryParse(A(name), out int v) ? v : fallback;
            DateTime D(string name) => A(name) is string s ? DateTime.ParseExact(s, DateFormat, CultureInfo.InvariantCulture) : default;

            if (Guid.TryParse(A("Id"), out Guid id)) Id = id;
            Start = D("Start");
            End = D("End");
            Type = (RecurrenceType)I("Type", 0);
            Range = (RecurrenceRange)I("Range", 0);
            OccurrenceCount = I("OccurrenceCount", 1);
            Periodicity = I("Periodicity", 1);
            WeekDays = (WeekDays)I("WeekDays", (int)WeekDays.EveryDay);
            WeekOfMonth = (WeekOfMonth)I("WeekOfMonth", 0);
            DayNumber = I("DayNumber", 1);
            Month = I("Month", 1);
        }

        internal RecurrenceInfo Share() => (RecurrenceInfo)MemberwiseClone();
    }

    public class Appointment
    {
        private bool hasReminder;

        internal Appointment(AppointmentType type)
        {
            Type = type;
            if (type == AppointmentType.Pattern) RecurrenceInfo = new RecurrenceInfo();
        }

        public AppointmentType Type { get; }
        public DateTime Start { get; set; }
        public DateTime End { get; set; }
        public TimeSpan Duration { get => End - Start; set => End = Start + value; }
        public bool AllDay { get; set; }
        public string Subject { get; set; }
        public string Location { get; set; }
        public string Description { get; set; }
        public object LabelKey { get; set; }
        public object StatusKey { get; set; }
        public string TimeZoneId { get; set; } = TimeZoneInfo.Local.Id;
        public IRecurrenceInfo RecurrenceInfo { get; private set; }
        public int RecurrenceIndex { get; private set; } = -1;
        public Reminder Reminder { get; private set; }
        public bool HasReminder
        {
            get => hasReminder;
            set { hasReminder = value; Reminder = value ? Reminder ?? new Reminder() : null; }
        }

        internal static Appointment Occurrence(Appointment pattern, int recurrenceIndex, DateTime start) => new Appointment(AppointmentType.Occurrence)
        {
            RecurrenceInfo = pattern.RecurrenceInfo, RecurrenceIndex = recurrenceIndex, Start = start, End = start + pattern.Duration,
            AllDay = pattern.AllDay, Subject = pattern.Subject, Location = pattern.Location, Description = pattern.Description,
            LabelKey = pattern.LabelKey, StatusKey = pattern.StatusKey, TimeZoneId = pattern.TimeZoneId
        };

        /// <summary>A changed or deleted occurrence of this series at the given index, starting as the occurrence would.</summary>
        public Appointment CreateException(AppointmentType type, int recurrenceIndex)
        {
            if (Type != AppointmentType.Pattern) throw new InvalidOperationException("Only a pattern has exceptions.");
            DateTime start = OccurrenceCalculator.CreateInstance(RecurrenceInfo).CalcOccurrenceStartTime(recurrenceIndex);
            return new Appointment(type)
            {
                RecurrenceInfo = ((RecurrenceInfo)RecurrenceInfo).Share(),
                RecurrenceIndex = recurrenceIndex,
                Start = start,
                End = start + Duration,
                AllDay = AllDay, Subject = Subject, Location = Location, Description = Description,
                LabelKey = LabelKey, StatusKey = StatusKey, TimeZoneId = TimeZoneId, HasReminder = HasReminder
            };
        }
    }

    public class OccurrenceCalculator
    {
        const int Limit = 100000;
        private readonly IRecurrenceInfo info;

        private OccurrenceCalculator(IRecurrenceInfo info) { this.info = info; }

        public static OccurrenceCalculator CreateInstance(IRecurrenceInfo info) => new OccurrenceCalculator(info);

        public DateTime CalcOccurrenceStartTime(int index)
            => index >= 0 ? Occurrences().Skip(index).Select(d => (DateTime?)d).FirstOrDefault() ?? throw new ArgumentOutOfRangeException(nameof(index)) : throw new ArgumentOutOfRangeException(nameof(index));

        /// <summary>Index of the occurrence that starts at date, or -1.</summary>
        public int FindOccurrenceIndex(DateTime date, Appointment pattern)
        {
            int i = 0;
            foreach (DateTime d in Occurrences())
            {
                if (d == date) return i;
                if (d > date) break;
                i++;
            }
            return -1;
        }

        /// <summary>Index of the first occurrence that overlaps the interval, or -1.</summary>
        public int FindFirstOccurrenceIndex(TimeInterval interval, Appointment pattern)
        {
            int i = 0;
            foreach (DateTime d in Occurrences())
            {
                if (d >= interval.End) break;
                if (d + info.Duration > interval.Start || d >= interval.Start) return i;
                i++;
            }
            return -1;
        }

        /// <summary>The occurrences of the pattern that overlap the interval, in order.</summary>
        public List<Appointment> CalcOccurrences(TimeInterval interval, Appointment pattern)
        {
            var result = new List<Appointment>();
            int i = 0;
            foreach (DateTime d in Occurrences())
            {
                if (d >= interval.End) break;
                if (d + pattern.Duration > interval.Start || d >= interval.Start)
                    result.Add(Appointment.Occurrence(pattern, i, d));
                i++;
            }
            return result;
        }

        private IEnumerable<DateTime> Occurrences()
        {
            int count = 0;
            foreach (DateTime d in Candidates().Where(d => d >= info.Start).Take(Limit))
            {
                if (info.Range == RecurrenceRange.OccurrenceCount && count >= info.OccurrenceCount) yield break;
                if (info.Range == RecurrenceRange.EndByDate && d.Date > info.End.Date) yield break;
                count++;
                yield return d;
            }
        }

        private static bool Has(WeekDays days, DayOfWeek day) => ((int)days & (1 << (int)day)) != 0;

        private static DateTime? DayInMonth(int year, int month, int dayNumber, WeekOfMonth week, WeekDays days)
        {
            int last = DateTime.DaysInMonth(year, month);
            if (week == WeekOfMonth.None)
                return dayNumber <= last ? new DateTime(year, month, Math.Max(1, dayNumber)) : null;
            var matching = Enumerable.Range(1, last).Select(d => new DateTime(year, month, d)).Where(d => Has(days, d.DayOfWeek)).ToArray();
            if (matching.Length == 0) return null;
            return week == WeekOfMonth.Last ? matching[^1] : (int)week <= matching.Length ? matching[(int)week - 1] : null;
        }

        private IEnumerable<DateTime> Candidates()
        {
            DateTime start = info.Start;
            TimeSpan time = start.TimeOfDay;
            int period = Math.Max(1, info.Periodicity);
            switch (info.Type)
            {
                case RecurrenceType.Minutely:
                case RecurrenceType.Hourly:
                    for (DateTime d = start; ; d = info.Type == RecurrenceType.Minutely ? d.AddMinutes(period) : d.AddHours(period))
                        yield return d;
                case RecurrenceType.Daily:
                    for (DateTime d = start.Date; ; d = d.AddDays(info.WeekDays == WeekDays.EveryDay ? period : 1))
                        if (info.WeekDays == WeekDays.EveryDay || Has(info.WeekDays, d.DayOfWeek))
                            yield return d + time;
                case RecurrenceType.Weekly:
                    for (DateTime week = start.Date.AddDays(-(((int)start.DayOfWeek - (int)info.FirstDayOfWeek + 7) % 7)); ; week = week.AddDays(7 * period))
                        for (int i = 0; i < 7; i++)
                            if (Has(info.WeekDays, week.AddDays(i).DayOfWeek))
                                yield return week.AddDays(i) + time;
                case RecurrenceType.Monthly:
                    for (DateTime month = new DateTime(start.Year, start.Month, 1); ; month = month.AddMonths(period))
                        if (DayInMonth(month.Year, month.Month, info.DayNumber, info.WeekOfMonth, info.WeekDays) is DateTime m)
                            yield return m + time;
                case RecurrenceType.Yearly:
                    for (int year = start.Year; year < 9999; year += period)
                        if (DayInMonth(year, info.Month, info.DayNumber, info.WeekOfMonth, info.WeekDays) is DateTime y)
                            yield return y + time;
                    yield break;
            }
        }
    }
}

namespace DevExpress.XtraScheduler.Compatibility
{
    public static class StaticAppointmentFactory
    {
        public static Appointment CreateAppointment(AppointmentType type) => new Appointment(type);
    }
}

namespace DevExpress.XtraScheduler.Native
{
    public static class TimeZoneEngine
    {
        public static DateTime ConvertTime(DateTime dateTime, TimeZoneInfo sourceTimeZone, TimeZoneInfo destinationTimeZone)
            => TimeZoneInfo.ConvertTime(DateTime.SpecifyKind(dateTime, DateTimeKind.Unspecified), sourceTimeZone, destinationTimeZone);
    }

    // 053 passes the scheduler control's time zone, typed object by the DevExpress.Xpf stand-in.
    public static class TimeZoneEngineBase
    {
        public static DateTime ConvertTime(DateTime dateTime, TimeZoneInfo sourceTimeZone, object destinationTimeZone)
            => TimeZoneEngine.ConvertTime(dateTime, sourceTimeZone, (TimeZoneInfo)destinationTimeZone ?? TimeZoneInfo.Local);
    }
}

namespace DevExpress.XtraScheduler.Outlook
{
    // An Outlook calendar as 053's calendar model holds it.
    public class OutlookCalendarFolder
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}

// Namespaces the parts import that hold nothing they use.
namespace DevExpress.XtraScheduler.Drawing { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Services { internal static class NamespaceMarker { } }
namespace DevExpress.XtraScheduler.Texts { internal static class NamespaceMarker { } }

namespace DevExpress.XtraScheduler.Xml
{
    /// <summary>Writes and reads the reminders of an appointment as &lt;Reminders&gt; XML.</summary>
    public class ReminderCollectionXmlPersistenceHelper
    {
        private readonly Appointment appointment;
        private ReminderCollectionXmlPersistenceHelper(Appointment appointment) { this.appointment = appointment; }

        public static ReminderCollectionXmlPersistenceHelper CreateSaveInstance(Appointment appointment) => new ReminderCollectionXmlPersistenceHelper(appointment);

        public string ToXml()
            => appointment.HasReminder
                ? new XElement("Reminders", new XElement("Reminder",
                    new XAttribute("AlertTime", (appointment.Start - appointment.Reminder.TimeBeforeStart).ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture)),
                    new XAttribute("TimeBeforeStart", appointment.Reminder.TimeBeforeStart.ToString("c", CultureInfo.InvariantCulture)))).ToString(SaveOptions.DisableFormatting)
                : null;

        public static void ObjectFromXml(Appointment appointment, string xml)
        {
            XElement reminder = XElement.Parse(xml).Element("Reminder");
            appointment.HasReminder = reminder != null;
            if (reminder != null)
                appointment.Reminder.TimeBeforeStart = TimeSpan.Parse(reminder.Attribute("TimeBeforeStart").Value, CultureInfo.InvariantCulture);
        }
    }
}

namespace DevExpress.Xpf.Core.Native
{
    /// <summary>Reads a stream's text from its current position (029 reads the converted appointment bodies with it).</summary>
    public static class StreamExtension
    {
        public static string ReadToString(this Stream stream)
        {
            using var reader = new StreamReader(stream, leaveOpen: true);
            return reader.ReadToEnd();
        }

        public static string ReadString(this Stream stream) => ReadToString(stream);
    }
}
