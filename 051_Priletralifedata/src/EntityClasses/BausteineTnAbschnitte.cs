/*
 * Holds one section of a participant module: topic, method, category, rating, status and timing.
 * It can be tied to a Kompetenz and to a Lehrplan section of type LehrpläneInhalte. It belongs to
 * exactly one BausteineTn through BausteinTnID. It owns a list of BerichtshefteEinträgeTexte, the
 * same entity type that BerichtshefteEinträge.Texte holds.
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
  /// BausteineTnAbschnitte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BausteineTnAbschnitte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Starts with an empty BerichtshefteEinträgeTexte list.
    /// </summary>
    public BausteineTnAbschnitte()
    {
      this.BerichtshefteEinträgeTexte = new List<BerichtshefteEinträgeTexte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(20)] public string Abschnitt { get; set; }
    [DataMember] public int? AbschnittID { get; set; }
    [DataMember, StringLength(200)] public string Abschnittsname { get; set; }
    /// <summary>
    /// Required parent link behind the Baustein navigation. AbschnittID, by contrast, is optional
    /// and has no navigation in this class.
    /// </summary>
    [DataMember] public int BausteinTnID { get; set; }
    [DataMember] public DateTime? Beginn { get; set; }
    [DataMember] public string Bewertung { get; set; }
    [DataMember, StringLength(100)] public string BezugARP { get; set; }
    [DataMember, StringLength(100)] public string BezugRLP { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(100)] public string Kategorie { get; set; }
    [DataMember] public int? KompetenzID { get; set; }
    [DataMember] public int? LehrplanabschnittID { get; set; }
    [DataMember, StringLength(500)] public string Methode { get; set; }
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// Non-nullable int, so a new section starts at 0 until it is set.
    /// </summary>
    [DataMember] public int Status { get; set; }
    [DataMember] public string Thema { get; set; }
    /// <summary>
    /// Timing can be held in three ways at once: Beginn, a relative period and an absolute
    /// Zeitraum. This class does not derive any of them from another.
    /// </summary>
    [DataMember] public RelativerZeitraumType RelativerZeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual BausteineTn Baustein { get; set; }
    [DataMember, Browsable(false)] public virtual Kompetenzen Kompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual LehrpläneInhalte Lehrplanabschnitt { get; set; }
    [DataMember] public virtual List<BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte { get; set; }
    #endregion
  }
}
