/*
 * Links one Vereinsdaten record to one Sportarten entry over a ZeitraumType period. Nothing in
 * this class stops the same pair from appearing in several rows, each with its own period.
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
  /// VereinsdatenSportarten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VereinsdatenSportarten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public VereinsdatenSportarten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// SportartID and VereinsdatenID are plain ints, so each link row always names both sides. The
    /// navigation objects below are set separately.
    /// </summary>
    [DataMember] public int SportartID { get; set; }
    [DataMember] public int VereinsdatenID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Sportarten Sportart { get; set; }
    [DataMember, Browsable(false)] public virtual Vereinsdaten Vereinsdaten { get; set; }
    #endregion
  }
}
