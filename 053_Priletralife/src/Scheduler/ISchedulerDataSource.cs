/*
 * Declares the appointment store a scheduler uses: an Initialize step, a query by resource ids and
 * date ranges, and adding, updating and deleting single appointments.
 */
using DevExpress.Mvvm;

namespace Priletra.life.Scheduler;

public interface ISchedulerDataSource
{
    void Initialize();
    IEnumerable<AppointmentModel> GetAppointments(int[] ResourceIds, DateTimeRange[] DateRanges);
    void AddAppointment(AppointmentModel Appointment);
    void UpdateAppointment(AppointmentModel Appointment);
    void DeleteAppointment(AppointmentModel Appointment);
}
