// Gaps: members of the older data model that PriletraKonto.SetAppointments reads and that 050's model lacks.
// TechDaten carried the Outlook link fields; on 050's TechDatenType they are never set.
using System.Reflection;

namespace Priletra.life.data.ValueTypeClasses
{
    internal class TechDaten : TechDatenType
    {
        public int? OutlookCalendarIndex { get; set; }
        public string? OutlookCalendarLink { get; set; }
    }
}

namespace Priletra.life.data.EntityClasses
{
    internal static class SchedulerAppointmentsGaps
    {
        extension(SchedulerAppointments)
        {
            /// <summary>The TechDaten property of the entity, read by reflection.</summary>
            public static PropertyInfo TechDatenProperty => typeof(SchedulerAppointments).GetProperty(nameof(SchedulerAppointments.TechDaten))!;
        }
    }
}
