/*
 * Serializable row holding the text value one Filterfelder field has for one Vorgänge record.
 * VorgangID and FilterfeldID identify the pair while Vorgang and Filterfeld hold the objects;
 * these are independent properties, and no member carries the Key attribute.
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
  /// FilterfelderVorgänge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderVorgänge : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderVorgänge()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public int VorgangID { get; set; }
    /// <summary>
    /// Unbounded text, unlike the 50-character limit on the step-level value in
    /// FilterfelderVorgängeArbeitsschritte.
    /// </summary>
    [DataMember] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    [DataMember, Browsable(false)] public virtual Vorgänge Vorgang { get; set; }
    #endregion
  }
}
