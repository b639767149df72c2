/*
 * Serializable row holding one Filterfelder field's value for a Teilnahmeverlauf, optionally also
 * tied to a person. The value can be kept as text or in typed nullable columns in two families,
 * Eintrag and Wert, covering bool, date, double and decimal.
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
  /// FilterfelderTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderTn : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderTn()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    [DataMember] public bool? EintragBool { get; set; }
    [DataMember] public DateTime? EintragDate { get; set; }
    [DataMember] public double? EintragDbl { get; set; }
    [DataMember] public decimal? EintragDec { get; set; }
    /// <summary>
    /// FilterfeldID and PersonID are nullable while TeilnahmeverlaufID is not, so every row carries
    /// a Teilnahmeverlauf key but may lack a field or a person.
    /// </summary>
    [DataMember] public int? FilterfeldID { get; set; }
    [DataMember] public int? PersonID { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    /// <summary>
    /// Each typed column is nullable and independent; the class does not ensure that only one is
    /// set or that the two families agree.
    /// </summary>
    [DataMember] public bool? WertBool { get; set; }
    [DataMember] public DateTime? WertDatum { get; set; }
    [DataMember] public decimal? WertDezimal { get; set; }
    [DataMember] public string WertText { get; set; }
    [DataMember] public double? WertZahl { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
