/*
 * Serializable row with its own ID holding the text value one Filterfelder field has for one
 * Verträge record, listed on the field as Vertragsmerkmale.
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
  /// FilterfelderVerträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderVerträge : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderVerträge()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    [DataMember] public int FilterfeldID { get; set; }
    /// <summary>
    /// The contract is identified by two integers, VertragVersion and VertragVertragsNr, beside the
    /// single Vertrag object; nothing here keeps the pair in step with that object.
    /// </summary>
    [DataMember] public int VertragVersion { get; set; }
    [DataMember] public int VertragVertragsNr { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    [DataMember, Browsable(false)] public virtual Verträge Vertrag { get; set; }
    #endregion
  }
}
