/*
 * Holds one Beendigungsgruende entry that can be scoped to a Mandant, an Auftragstyp, an Auftrag
 * or a single AuftraegeStufen stage. Each scope has its own optional id, and all four may be null.
 * It implements ISupportOptionalClientReference alongside its nullable MandantID. It owns lists of
 * Massnahmeergebnisse and MaßnahmeergebnisseWeitereEntwicklung.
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
  /// Beendigungsgruende
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Beendigungsgruende : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Creates both result lists empty for new entries.
    /// </summary>
    public Beendigungsgruende()
    {
      this.MaßnahmeergebnisseWeitereEntwicklung = new List<MaßnahmeergebnisseWeitereEntwicklung>();
      this.Massnahmeergebnisse = new List<Massnahmeergebnisse>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Points to an AuftraegeStufen row exposed as Abschnitt; that stage's Beendigungsgründe list
    /// is the other end of this link.
    /// </summary>
    [DataMember] public int? AbschnittID { get; set; }
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public int? AuftragstypID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// IstUnbestimmt and Reihenfolge are non-nullable, so new rows start as false and 0.
    /// </summary>
    [DataMember] public bool IstUnbestimmt { get; set; }
    [DataMember, StringLength(20)] public string Kuerzel { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// TypEmaw is capped at 200 characters for validation, the same limit used by several text
    /// fields in these entities.
    /// </summary>
    [DataMember, StringLength(200)] public string TypEmaw { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual AuftraegeStufen Abschnitt { get; set; }
    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual AuftraegeTypen Auftragstyp { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<MaßnahmeergebnisseWeitereEntwicklung> MaßnahmeergebnisseWeitereEntwicklung { get; set; }
    [DataMember] public virtual List<Massnahmeergebnisse> Massnahmeergebnisse { get; set; }
    #endregion
  }
}
