/*
 * Holds one fee definition for a Vereinsdaten record, with amount, interval, booking key, account
 * and validity period. It can also carry optional conditions: an age range, a group, a membership
 * kind, a Merkmal text and the additional-fee flag. VereinsdatenID is required, a Mandant is
 * optional, and it owns the Mitgliedsbeiträge list. EnhancedProps uses the same hash-keyed cache
 * as AuftraegeStufen, typed to BeiträgeEnhancedProperties.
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
  /// Beiträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Beiträge : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties<BeiträgeEnhancedProperties>
  {
    #region Konstruktoren

    public Beiträge()
    {
      // Starts with an empty Mitgliedsbeiträge list.
      this.Mitgliedsbeiträge = new List<Mitgliedsbeiträge>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AnteilIntervall { get; set; }
    /// <summary>
    /// The age bounds are separate nullable ints, and either can be null on its own; this class
    /// does not compare BedingungAlterVon with BedingungAlterBis.
    /// </summary>
    [DataMember] public int? BedingungAlterBis { get; set; }
    [DataMember] public int? BedingungAlterVon { get; set; }
    /// <summary>
    /// Optional; its navigation is Gruppe, which is typed as Teilnehmerfilter.
    /// </summary>
    [DataMember] public int? BedingungGruppeID { get; set; }
    [DataMember, StringLength(200)] public string BedingungMerkmal { get; set; }
    [DataMember] public int? BedingungMitgliedschaftsart { get; set; }
    [DataMember] public bool? BedingungZusatzbeitrag { get; set; }
    [DataMember] public decimal? Betrag { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public int? Buchungsschlüssel { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? Intervall { get; set; }
    [DataMember] public int? Konto { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public int VereinsdatenID { get; set; }
    [DataMember] public string Zweck { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// Starts at 0, while null text maps to -1, so a first read with null Eigenschaften still
    /// parses.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    [NotMapped] BeiträgeEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public BeiträgeEnhancedProperties EnhancedProps
    {
      get
      {
        // Parses again only when the Eigenschaften hash has changed since the last build. If
        // PropertyManager throws, the stored hash is left unchanged, so the next read retries.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<BeiträgeEnhancedProperties>(this);
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Teilnehmerfilter Gruppe { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember, Browsable(false)] public virtual Vereinsdaten Vereinsdaten { get; set; }
    [DataMember] public virtual List<Mitgliedsbeiträge> Mitgliedsbeiträge { get; set; }
    #endregion
  }
}
