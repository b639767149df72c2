/*
 * Links two parties under one Beziehungsart. The parties can be two firms (Firma1 and Firma2) or
 * two people (Person1 and Person2), each stored as a nullable key plus a navigation, and the link
 * can optionally belong to a Fall. Only BeziehungsartID is required. Nothing in this class decides
 * which pair of sides is filled in. Mitgliedschaften that use this link are collected in
 * MitgliedschaftenAbrechnung.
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
  /// Beziehungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Beziehungen : CommonEntityBase
  {
    #region Konstruktoren

    public Beziehungen()
    {
      // Starts empty for new objects. Deserialization skips this constructor, so the list is set
      // only if it was serialized.
      this.MitgliedschaftenAbrechnung = new List<Mitgliedschaften>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// Required; every link belongs to one Beziehungsarten row and appears in that row's
    /// Beziehungen list.
    /// </summary>
    [DataMember] public int BeziehungsartID { get; set; }
    [DataMember] public int? FallID { get; set; }
    /// <summary>
    /// Firma and Person keys are all nullable, so any mix, including none at all, can be stored.
    /// </summary>
    [DataMember] public int? Firma1ID { get; set; }
    [DataMember] public int? Firma2ID { get; set; }
    [DataMember] public int? Person1ID { get; set; }
    [DataMember] public int? Person2ID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Beziehungsarten Beziehungsart { get; set; }
    [DataMember, Browsable(false)] public virtual Fälle Fall { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Firma1 { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Firma2 { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person1 { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person2 { get; set; }
    /// <summary>
    /// Not marked Browsable(false), unlike the single-valued navigations above, so property grids
    /// show it.
    /// </summary>
    [DataMember] public virtual List<Mitgliedschaften> MitgliedschaftenAbrechnung { get; set; }
    #endregion
  }
}
