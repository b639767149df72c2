/*
 * Links one PersonenBase to one Laender entry as a nationality held over a Zeitraum. It carries
 * only the two keys, the period, free-form Eigenschaften and TechDaten, so it acts as a dated join
 * record between person and country.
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
  /// Staatsangehörigkeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Staatsangehörigkeiten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Staatsangehörigkeiten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Both keys are non-nullable ints, so a record always names a country and a person; each is 0
    /// until assigned.
    /// </summary>
    [DataMember] public int LandID { get; set; }
    [DataMember] public int PersonID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    /// <summary>
    /// The validity period uses ZeitraumType, so one person can hold several Staatsangehörigkeiten
    /// rows that differ only in their period.
    /// </summary>
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Laender Land { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    #endregion
  }
}
