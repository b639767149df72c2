/*
 * One participant of a scheduler appointment, with the participant's id and name, a note, and
 * int-coded status and type. AppointmentUniqueID is named to pair with the Appointment navigation.
 * With IsReference, an appointment and its participants serialize as one graph, and each
 * back-reference points to the same appointment object instead of looping.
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
  /// SchedulerAppointmentParticipants
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchedulerAppointmentParticipants : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public SchedulerAppointmentParticipants()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int AppointmentUniqueID { get; set; }
    [DataMember, StringLength(255)] public string Name { get; set; }
    [DataMember] public string Note { get; set; }
    [DataMember] public int ParticipantID { get; set; }
    /// <summary>
    /// Status and Type are raw ints with no enum attached, so the type allows any code value.
    /// </summary>
    [DataMember] public int Status { get; set; }
    [DataMember] public int Type { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual SchedulerAppointments Appointment { get; set; }
    #endregion
  }
}
