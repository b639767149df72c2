/*
 * Tracks message state per user: the user id, an optional answer state and feed kind as raw ints,
 * and the time of the last message.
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
  /// UserMessageReg
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UserMessageReg : CommonEntityBase
  {
    #region Konstruktoren

    public UserMessageReg()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AnswerState { get; set; }
    [DataMember] public int? KindOfFeed { get; set; }
    /// <summary>
    /// LastMessageTime is nullable, so a user with no message yet holds null rather than
    /// DateTime.MinValue. UserID is required and is never null.
    /// </summary>
    [DataMember] public DateTime? LastMessageTime { get; set; }
    [DataMember] public int UserID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual User User { get; set; }
    #endregion
  }
}
