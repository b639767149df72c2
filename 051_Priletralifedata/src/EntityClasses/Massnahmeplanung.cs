/*
 * Describes one planning entry tied to an Auftraege row by AuftragID and optionally to a
 * Kompetenzen row, with a topic, content, a relative or absolute period and technical data. The
 * scalar IDs and the navigation properties are independent auto-properties, so code that changes
 * one must set the matching other one itself.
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
  /// Massnahmeplanung
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Massnahmeplanung : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Massnahmeplanung()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(500)] public string Inhalt { get; set; }
    /// <summary>
    /// KompetenzID is int?, so null is a separate state from 0; a stored 0 is a set key, not an
    /// absent one.
    /// </summary>
    [DataMember] public int? KompetenzID { get; set; }
    [DataMember] public int? RelativerZeitraum { get; set; }
    [DataMember, StringLength(100)] public string Thema { get; set; }
    [DataMember] public ZeitraumType AbsoluterZeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual Kompetenzen Kompetenz { get; set; }
    #endregion
  }
}
