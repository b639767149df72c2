/*
 * Describes a season period: a name, a date range in Zeitraum, a price with its unit, a minimum
 * rental time and a recurrence pattern, optionally tied to a rental object and a client.
 * Eigenschaften holds extra properties as one string. MandantID and MietobjektRessourceID are both
 * nullable, so either link can be absent.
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
  /// Saisonzeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Saisonzeiten : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Saisonzeiten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public int? MietobjektRessourceID { get; set; }
    /// <summary>
    /// Whole minutes stored as an int, so 90 means one and a half hours and nothing shorter than a
    /// minute can be expressed.
    /// </summary>
    [DataMember] public int MinMietzeitMinuten { get; set; }
    /// <summary>
    /// Nullable, so a missing price stays distinct from a price of zero.
    /// </summary>
    [DataMember] public decimal? Preis { get; set; }
    [DataMember] public int PreisEinheit { get; set; }
    [DataMember] public string Wiederholungsmuster { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember, Browsable(false)] public virtual Mietobjekte Mietobjekt { get; set; }
    #endregion
  }
}
