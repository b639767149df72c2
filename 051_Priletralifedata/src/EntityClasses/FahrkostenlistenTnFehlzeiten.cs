/*
 * One absence entry of a FahrkostenlistenTn row: a day, an int Schlüssel code and technical data,
 * linked back to its parent through FahrkostenlistenTnID.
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
  /// FahrkostenlistenTnFehlzeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FahrkostenlistenTnFehlzeiten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public FahrkostenlistenTnFehlzeiten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int FahrkostenlistenTnID { get; set; }
    /// <summary>
    /// Stored as a plain int with no range check here.
    /// </summary>
    [DataMember] public int Schlüssel { get; set; }
    /// <summary>
    /// A full DateTime; nothing here strips the time part or prevents two rows for the same day.
    /// </summary>
    [DataMember] public DateTime Tag { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual FahrkostenlistenTn FahrkostenlistenTn { get; set; }
    #endregion
  }
}
