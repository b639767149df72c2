/*
 * Holds one day entry of an Arbeitszeiten row, which it requires through ArbeitszeitID. It carries
 * two time spans, Zeit and AusnahmeZeit, beside a nullable Wochentag, a nullable Ausnahmedatum and
 * the IstAusnahme flag. Which of these are filled is not enforced here.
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
  /// ArbeitszeitenTage
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ArbeitszeitenTage : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public ArbeitszeitenTage()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int ArbeitszeitID { get; set; }
    [DataMember] public DateTime? Ausnahmedatum { get; set; }
    [DataMember] public string Bemerkung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public bool IstAusnahme { get; set; }
    /// <summary>
    /// PauseBuchungsart is a required int code while PauseDauer is nullable, so a row can have a
    /// code without a duration.
    /// </summary>
    [DataMember] public int PauseBuchungsart { get; set; }
    [DataMember] public double? PauseDauer { get; set; }
    /// <summary>
    /// Nullable int with no range check here, so any integer or null can be stored.
    /// </summary>
    [DataMember] public int? Wochentag { get; set; }
    [DataMember] public int? ZeitMin { get; set; }
    [DataMember] public ZeitraumType AusnahmeZeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeit { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Arbeitszeiten Arbeitszeit { get; set; }
    #endregion
  }
}
