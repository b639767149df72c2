/*
 * Logs one state change of a user code. It holds who checked it, a message, a lost specifier, the
 * new state as a raw int and the creation time, with a back reference to the owning UserCodes.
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
  /// UserCodesStateChanges
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UserCodesStateChanges : CommonEntityBase
  {
    #region Konstruktoren

    public UserCodesStateChanges()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string CheckedByUsername { get; set; }
    /// <summary>
    /// Code repeats the owning code's value within the same 12-character limit. It is separate from
    /// the UserCodes navigation, and this class does not keep the two in step.
    /// </summary>
    [DataMember, StringLength(12)] public string Code { get; set; }
    [DataMember] public DateTime CreationDate { get; set; }
    [DataMember] public string LostSpecifier { get; set; }
    [DataMember] public string Message { get; set; }
    /// <summary>
    /// State is a required int, so a change record always carries a state, 0 when unset.
    /// </summary>
    [DataMember] public int State { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual UserCodes UserCodes { get; set; }
    #endregion
  }
}
