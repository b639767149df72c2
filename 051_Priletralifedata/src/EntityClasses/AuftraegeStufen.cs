/*
 * Holds one stage of an Auftrag, with its own Zeitraum, Kuerzel, BAMF status and optional
 * team-teaching figures. It owns the lists Beendigungsgründe, Kontingente, TeilnahmeverlaufStufen,
 * Transaktionen and Verbleibsgründe. It implements the typed
 * ISupportsEnhancedProperties<AuftraegeStufenEnhancedProperties>. Its EnhancedProps result is
 * cached and rebuilt only when the hash of Eigenschaften changes.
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
  /// AuftraegeStufen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AuftraegeStufen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<AuftraegeStufenEnhancedProperties>
  {
    #region Konstruktoren

    /// <summary>
    /// Creates all five lists empty, so a new stage can collect children without null checks.
    /// </summary>
    public AuftraegeStufen()
    {
      this.Beendigungsgründe = new List<Beendigungsgruende>();
      this.Kontingente = new List<Kontingente>();
      this.TeilnahmeverlaufStufen = new List<TeilnahmeverlaufsStufen>();
      this.Transaktionen = new List<Transaktionen>();
      this.Verbleibsgründe = new List<Verbleibsgruende>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public decimal? AnzahlUETeamteaching { get; set; }
    [DataMember] public decimal? AnzahlUETeamteachingPraxisphase { get; set; }
    [DataMember] public int AuftraegeID { get; set; }
    [DataMember] public int? BamfZulassungsstatus { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public bool? ErgebnisErfassen { get; set; }
    [DataMember] public int? IntKAbschnitt { get; set; }
    [DataMember, StringLength(20)] public string Kuerzel { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }

    /// <summary>
    /// Hash of the Eigenschaften text the cache was last built from, with -1 standing for null
    /// text. It starts at 0, so a first read with null text still triggers a parse. Both cache
    /// fields are NotMapped and have no DataMember, so they stay out of the data contract.
    /// </summary>
    [NotMapped] int lastPropsStringHash = 0;
    [NotMapped] AuftraegeStufenEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public AuftraegeStufenEnhancedProperties EnhancedProps
    {
      get
      {
        // Rebuilds only when the current hash differs from the stored one. Example: with
        // Eigenschaften null, the hash is -1, which differs from the initial 0. The first read
        // therefore parses and stores -1, and later reads, while the text stays null, return the
        // same cached object. Assigning new text normally gives a different hash, so the next read
        // parses again.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<AuftraegeStufenEnhancedProperties>(this);
          // The hash is stored only after the parse returns, so if PropertyManager throws, the old
          // hash stays and the next read tries again.
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember] public virtual List<Beendigungsgruende> Beendigungsgründe { get; set; }
    [DataMember] public virtual List<Kontingente> Kontingente { get; set; }
    [DataMember] public virtual List<TeilnahmeverlaufsStufen> TeilnahmeverlaufStufen { get; set; }
    [DataMember] public virtual List<Transaktionen> Transaktionen { get; set; }
    [DataMember] public virtual List<Verbleibsgruende> Verbleibsgründe { get; set; }
    #endregion
  }
}
