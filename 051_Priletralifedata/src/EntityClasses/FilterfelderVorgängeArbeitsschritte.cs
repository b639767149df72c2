/*
 * Serializable row holding the value one Filterfelder field has for one VorgängeArbeitsschritte
 * record, reached from the field's FilterfelderVorgängeArbeitsschritte list. ArbeitsschrittID and
 * FilterfeldID identify the pair, while Arbeitsschritt and Filterfeld hold the objects.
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
  /// FilterfelderVorgängeArbeitsschritte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderVorgängeArbeitsschritte : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderVorgängeArbeitsschritte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public int ArbeitsschrittID { get; set; }
    /// <summary>
    /// Validation limits this value to 50 characters, so a 51-character entry is rejected.
    /// </summary>
    [DataMember, StringLength(50)] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual VorgängeArbeitsschritte Arbeitsschritt { get; set; }
    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    #endregion
  }
}
