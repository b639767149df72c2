/*
 * Holds one Arbeitszeiten row, which can hang off an Auftrag, a Firma or a Teilnahmeverlauf
 * through three optional keys. With IstVorlage and a Vorlagenname it can also act as a named
 * template. It carries Wochenstunden, ArbeitszeitForm and Zeitverteilung codes, and two
 * ZeitraumType values, Gültigkeitszeitraum and RegelmäßigeArbeitszeit. Its Tage list holds the
 * ArbeitszeitenTage rows that point back through ArbeitszeitID.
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
  /// Arbeitszeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Arbeitszeiten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Arbeitszeiten()
    {
      this.Tage = new List<ArbeitszeitenTage>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? ArbeitszeitForm { get; set; }
    /// <summary>
    /// AuftragID, FirmaID and TeilnahmeverlaufID are all nullable and independent; nothing in this
    /// class requires exactly one of them to be set.
    /// </summary>
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? FirmaID { get; set; }
    [DataMember] public bool HatRegelarbeitszeit { get; set; }
    [DataMember] public bool IstRegelmäßigeArbeitszeit { get; set; }
    [DataMember] public bool IstVorlage { get; set; }
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    /// <summary>
    /// At most 100 characters under StringLength.
    /// </summary>
    [DataMember, StringLength(100)] public string Vorlagenname { get; set; }
    /// <summary>
    /// Nullable double, so an unset value stays distinct from zero hours.
    /// </summary>
    [DataMember] public double? Wochenstunden { get; set; }
    [DataMember] public int? Zeitverteilung { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember] public ZeitraumType RegelmäßigeArbeitszeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Firma { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<ArbeitszeitenTage> Tage { get; set; }
    #endregion
  }
}
