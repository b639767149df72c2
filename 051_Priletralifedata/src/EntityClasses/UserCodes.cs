/*
 * Holds a user code with display text, a label count, notes and an optional provider. It is linked
 * through UserId to an AspNetUsers record and to a FirmenBase, and it collects lost-and-found
 * objects and a history of state changes for the code.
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
  /// UserCodes
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UserCodes : CommonEntityBase
  {
    #region Konstruktoren

    public UserCodes()
    {
      this.LostFoundObjects = new List<LostFoundObjects>();
      this.UserCodesStateChanges = new List<UserCodesStateChanges>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Code is capped at 12 characters, the same limit UserCodesStateChanges.Code carries, so a
    /// code value fits in both.
    /// </summary>
    [DataMember, StringLength(12)] public string Code { get; set; }
    [DataMember] public DateTime CreationDate { get; set; }
    [DataMember, StringLength(500)] public string DisplayText { get; set; }
    [DataMember] public int LabelCount { get; set; }
    [DataMember] public string Notes { get; set; }
    [DataMember] public int? ProviderID { get; set; }
    [DataMember] public int? ProviderState { get; set; }
    /// <summary>
    /// UserId is a string of up to 128 characters, unlike the int ids elsewhere. ProviderID and
    /// ProviderState are nullable, so a code may have no provider.
    /// </summary>
    [DataMember, StringLength(128)] public string UserId { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<LostFoundObjects> LostFoundObjects { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase FirmenBase { get; set; }
    [DataMember, Browsable(false)] public virtual AspNetUsers AspNetUsers { get; set; }
    [DataMember] public virtual List<UserCodesStateChanges> UserCodesStateChanges { get; set; }
    #endregion
  }
}
