/*
 * Holds a scheduler appointment: subject, description, location, start and end, an all-day flag,
 * label, categories, recurrence and reminder data as strings, resource links and an Outlook
 * calendar id. Participants collects its participant rows. The constructor sets it to an empty
 * list so a new appointment can take participants straight away.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// SchedulerAppointments
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchedulerAppointments : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public SchedulerAppointments()
    {
      // DataContractSerializer does not run constructors, so after deserializing, this list is
      // non-null only if the data carried it.
      this.Participants = new List<SchedulerAppointmentParticipants>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int UniqueID { get; set; }
    [DataMember] public bool? AllDay { get; set; }
    [DataMember] public string Categories { get; set; }
    [DataMember] public string Description { get; set; }
    [DataMember] public DateTime? EndDate { get; set; }
    [DataMember] public int? Label { get; set; }
    [DataMember] public string Location { get; set; }
    [DataMember, StringLength(256)] public string OutlookCalendarId { get; set; }
    [DataMember] public string RecurrenceInfo { get; set; }
    [DataMember] public string ReminderInfo { get; set; }
    /// <summary>
    /// ResourceID holds a single nullable resource number, while ResourceIDs keeps resource ids as
    /// one string; the two fields sit side by side.
    /// </summary>
    [DataMember] public int? ResourceID { get; set; }
    [DataMember] public string ResourceIDs { get; set; }
    [DataMember] public DateTime? StartDate { get; set; }
    [DataMember] public int? Status { get; set; }
    [DataMember] public string Subject { get; set; }
    [DataMember, StringLength(100)] public string TimeZoneId { get; set; }
    [DataMember] public int? Type { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<SchedulerAppointmentParticipants> Participants { get; set; }
    #endregion
  }
}
