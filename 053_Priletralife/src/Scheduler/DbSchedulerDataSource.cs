/*
 * Loads and saves scheduler appointments through a new database context per call, converting
 * between SchedulerAppointments entities and AppointmentModel. Add, update and delete all go
 * through UpdateAppointmentCore, which loads or creates the entity, lets the model write its
 * values, saves, and reads the stored state back so a new appointment picks up its assigned ID.
 * Deletion is a soft delete made by setting stamps on the model before it is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DevExpress.Mvvm;
using DevExpress.Utils;
using DevExpress.XtraScheduler;
using DevExpress.XtraScheduler.Outlook;
using DevExpress.XtraScheduler.Services;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using Raldero.Components;
using Raldero.Components.Converters;

namespace Priletra.life.Scheduler;

public class DbSchedulerDataSource : ISchedulerDataSource
{
  public readonly List<AppointmentErrorModel> ExceptionCollection = new();

  public void Initialize()
  {
  }

  /// <summary>
  /// Reads the not deleted appointments of the given calendars that overlap one of the ranges;
  /// recurring ones are read whatever their dates, the scheduler expands them.
  /// </summary>
  public IEnumerable<AppointmentModel> GetAppointments(int[] ResourceIds, DateTimeRange[] DateRanges)
  {
    using QlDataContext db = ConnectionManager.NewDataContext(nameof (GetAppointments));
    // Calendar and deletion filters run in the database; rows with a null ResourceID are never
    // returned.
    var rows = db.SchedulerAppointments.AsNoTracking().Include("Participants")
      .Where(x => !x.TechDaten.Geloescht && x.ResourceID != null && ResourceIds.Contains(x.ResourceID.Value)).ToList();
    // The overlap test runs in memory with strict comparisons, so an appointment from 12:00 to
    // 13:00 misses a range ending at 12:00, and a non-recurring row with a null date never
    // matches.
    return rows.Where(x => x.RecurrenceInfo != null || DateRanges.Any(r => x.StartDate < r.End && x.EndDate > r.Start))
      .Select(x => new AppointmentModel(x)).ToList();
  }

  public void DeleteAppointment(AppointmentModel Appointment)
  {
    this.UpdateAppointmentCore(Appointment, () =>
    {
      Appointment.TechDaten.Geloescht = true;
      Appointment.TechDaten.GeloeschtUser = MainModule.ActUser.Acronym;
      Appointment.TechDaten.GeloeschtDatum = DateTime.Now;
    });
    Log.Info($"DeleteAppointment: ID={Appointment.ID} deleted");
  }

  public void AddAppointment(AppointmentModel Appointment)
  {
    this.UpdateAppointmentCore(Appointment);
    Log.Info($"AddAppointment: Added with ID={Appointment.ID}");
  }

  public void UpdateAppointment(AppointmentModel Appointment)
  {
    this.UpdateAppointmentCore(Appointment);
    Log.Info($"UpdateAppointment: ID={Appointment.ID} updated");
  }

  public void UpdateAppointmentCore(AppointmentModel Appointment, Action UpdateAction = null)
  {
    if (Appointment == null)
      throw new ArgumentNullException(nameof (Appointment));
    // Type 2 appointments are never written; the call returns without error and the model keeps
    // its values.
    if (Appointment.Type == 2)
      return;
    using (QlDataContext notDisposeContext = ConnectionManager.NewDataContext(nameof (UpdateAppointmentCore)))
    {
      SchedulerAppointments schedulerAppointments;
      // The new entity only joins the context here; its key exists after SaveChanges and reaches
      // ID through the final read-back.
      if (Appointment.IsNewItem)
      {
        schedulerAppointments = new SchedulerAppointments();
        Log.Info("AddObject: Subject=" + Appointment.Subject + " Ort: " + Appointment.Location);
        notDisposeContext.SchedulerAppointments.Add(schedulerAppointments);
      }
      else
        schedulerAppointments = notDisposeContext.SchedulerAppointments.Include("Participants").Single(x => x.UniqueID == Appointment.ID);
      // For Type 4 the action is skipped, so DeleteAppointment then saves without its delete
      // stamps.
      if (Appointment.Type != 4 && UpdateAction != null)
        UpdateAction();
      Appointment.WriteCurrentValues(schedulerAppointments);
      notDisposeContext.SaveChanges();
      // Reading back refreshes ID and the participant list from the saved entity, dropping
      // soft-deleted participants from the model.
      Appointment.ReadCurrentValues(schedulerAppointments);
    }
  }
}
