/*
 * Holds one teaching-material line of an Auftrag, with quantity, unit price, description and
 * manufacturer text. It has a required link to the Auftrag and an optional link to a Lehrmittel
 * record. It has no collection properties, so its constructor has nothing to set up.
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
  /// AuftraegeLehrmittel
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AuftraegeLehrmittel : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public AuftraegeLehrmittel()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Anzahl and Einzelpreis are nullable decimals, and either may be null; this class computes no
    /// total from them.
    /// </summary>
    [DataMember] public decimal? Anzahl { get; set; }
    [DataMember] public int Art { get; set; }
    [DataMember] public int AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(255)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public decimal? Einzelpreis { get; set; }
    [DataMember, StringLength(255)] public string Hersteller { get; set; }
    /// <summary>
    /// Optional. Bezeichnung and Hersteller are stored on the row itself, so the line keeps its own
    /// text whether or not a Lehrmittel is linked.
    /// </summary>
    [DataMember] public int? LehrmittelID { get; set; }
    [DataMember] public string Notiz { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual Lehrmittel Lehrmittel { get; set; }
    #endregion
  }
}
