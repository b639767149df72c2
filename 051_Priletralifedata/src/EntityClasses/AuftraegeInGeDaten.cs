/*
 * Holds extra data for one required Auftrag: Bamf and Dtz fields, Kurs codes, Meldung date and
 * user, Prüfungstag, Vergabe settings, UeGesamt and a list of Unterrichtszeiten. It declares no ID
 * column; AuftragID ties it to its Auftrag. EnhancedProps parses Eigenschaften through
 * PropertyManager into AuftraegeInGeDatenEnhancedProperties. It caches the result until the hash
 * of that string changes, using the same scheme as AghAbrechnungen.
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
  /// AuftraegeInGeDaten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AuftraegeInGeDaten : CommonEntityBase, ISupportsEnhancedProperties<AuftraegeInGeDatenEnhancedProperties>
  {
    #region Konstruktoren

    public AuftraegeInGeDaten()
    {
      this.Unterrichtszeiten = new List<AuftraegeInGeDatenUnterrichtszeiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int AuftragID { get; set; }
    [DataMember] public int? BamfZulassungsstatus { get; set; }
    [DataMember, StringLength(50)] public string DtzAuftragsnummer { get; set; }
    [DataMember, StringLength(50)] public string DtzBogennummer { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public bool? IsDtz { get; set; }
    [DataMember] public bool KompAS { get; set; }
    [DataMember] public int? Kursabschnitt { get; set; }
    [DataMember] public int? Kursart { get; set; }
    [DataMember] public int? Kursausprägung { get; set; }
    [DataMember, StringLength(50)] public string Kurskennung { get; set; }
    [DataMember] public DateTime? Meldedatum { get; set; }
    [DataMember] public DateTime? MeldungDatum { get; set; }
    /// <summary>
    /// At most four characters under StringLength.
    /// </summary>
    [DataMember, StringLength(4)] public string MeldungUser { get; set; }
    [DataMember] public bool MinVergütung { get; set; }
    [DataMember] public int? ProduktTeamTeaching { get; set; }
    [DataMember] public int? ProduktTeamTeachingPraxis { get; set; }
    [DataMember] public DateTime? Prüfungstag { get; set; }
    [DataMember] public bool? TeilnahmeFahrtkostenmodell { get; set; }
    [DataMember] public double? UeGesamt { get; set; }
    [DataMember] public bool Vergabe { get; set; }
    /// <summary>
    /// Nullable decimal, so an unset rate stays distinct from zero.
    /// </summary>
    [DataMember] public decimal? VergabeErstattungssatz { get; set; }

    /// <summary>
    /// 0 means the cache was never built, -1 marks a null Eigenschaften, and any other value is the
    /// hash the cache was built from. Neither field is a DataMember, so data-contract serialization
    /// skips them.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    [NotMapped] AuftraegeInGeDatenEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public AuftraegeInGeDatenEnhancedProperties EnhancedProps
    {
      get
      {
        // Example: the first read with text A builds the cache and stores the hash of A. Later
        // reads return that same object until Eigenschaften holds text with a different hash.
        // Reassigning equal text gives an equal hash and causes no rebuild.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<AuftraegeInGeDatenEnhancedProperties>(this);
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        // Every caller gets the same cached instance until a rebuild, so changes made to it are
        // shared between callers.
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    /// <summary>
    /// Initialised empty by the constructor, so Add works on a newly created instance.
    /// </summary>
    [DataMember] public virtual List<AuftraegeInGeDatenUnterrichtszeiten> Unterrichtszeiten { get; set; }
    #endregion
  }
}
