/*
 * Holds one AghAbrechnungen row for a required Auftrag in a given Monat and Jahr, with an int
 * Status, nullable sum fields, an optional VorgängerID and the child lists Ereignisse and
 * Teilnehmer. EnhancedProps turns the Eigenschaften text into an AghAbrechnungEnhancedProperties
 * object through PropertyManager. It caches that object and rebuilds it only when the hash of the
 * text changes.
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
using Priletra.life.data.EnhancedProperties;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// AghAbrechnungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AghAbrechnungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<AghAbrechnungEnhancedProperties>
  {
    #region Konstruktoren

    public AghAbrechnungen()
    {
      this.Ereignisse = new List<AghAbrechnungenEreignisse>();
      this.Teilnehmer = new List<AghAbrechnungenTn>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public bool IsEmawAbrechnung { get; set; }
    [DataMember] public int Jahr { get; set; }
    /// <summary>
    /// Sums are nullable, so an unset total stays distinct from zero.
    /// </summary>
    [DataMember] public decimal? MKP { get; set; }
    [DataMember] public int Monat { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public decimal? SummeFK { get; set; }
    [DataMember] public decimal? SummeGesamt { get; set; }
    [DataMember] public decimal? SummeMAE { get; set; }
    [DataMember] public decimal? SummeMKP { get; set; }
    [DataMember] public int? SummeTNT { get; set; }
    [DataMember] public double? SummeTnStunden { get; set; }
    [DataMember] public int? VorgängerID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// Hash of the Eigenschaften string the cache was built from. 0 means nothing is built yet, and
    /// -1 marks a null string. Neither field is a DataMember, so data-contract serialization skips
    /// both.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    [NotMapped] AghAbrechnungEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public AghAbrechnungEnhancedProperties EnhancedProps
    {
      get
      {
        // Example: on the first read with Eigenschaften null, -1 differs from 0, so the object is
        // built and -1 is stored. The next read finds -1 equal to -1 and returns the cache.
        // Assigning new text changes the hash and forces a rebuild.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<AghAbrechnungEnhancedProperties>(this);
          // The hash is stored only after the call returns, so if GetEnhancedProperties throws,
          // the old hash stays and the next read tries again.
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember] public virtual List<AghAbrechnungenEreignisse> Ereignisse { get; set; }
    [DataMember] public virtual List<AghAbrechnungenTn> Teilnehmer { get; set; }
    #endregion
  }
}
