/*
 * Scheduler message kinds; loading resources and loading appointments each have a start and an
 * Ended member.
 */
namespace Priletra.life
{
    public enum SchedulerMessageAction
    {
        LoadResources,
        LoadResourcesEnded,
        LoadAppointments,
        LoadAppointmentsEnded,
        VisibleResourcesChanged,
        AppointmentChanged
    }
}
