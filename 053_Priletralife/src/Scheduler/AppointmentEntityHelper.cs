/*
 * Declares a static helper that takes a source and a target scheduler appointment entity.
 */
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Scheduler
{
    public class AppointmentEntityHelper
    {
        public static void CopyProperties(SchedulerAppointments source, SchedulerAppointments target)
        {
        }
    }
}
