/*
 * A dated registration entry for one client, with its whole content held in the single Data
 * string. Mandanten.GästeReg lists the entries of a client.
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
  /// GästeReg
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class GästeReg : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public GästeReg()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int Id { get; set; }
    [DataMember] public string Data { get; set; }
    /// <summary>
    /// Date is a non-nullable DateTime, so an entry that is never given a date carries
    /// DateTime.MinValue.
    /// </summary>
    [DataMember] public DateTime Date { get; set; }
    /// <summary>
    /// The client key is required. A new instance holds 0 until it is set.
    /// </summary>
    [DataMember] public int MandantID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
