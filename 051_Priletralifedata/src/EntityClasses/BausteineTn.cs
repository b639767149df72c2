/*
 * Holds one module assigned to a participant's Teilnahmeverlauf. It can be based on a Lehrplan,
 * has three flags for which parties take part, and has an ordered list of Abschnitte. The module
 * and its BausteineTnAbschnitte rows refer to each other through BausteinTnID and the Baustein
 * navigation.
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
  /// BausteineTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BausteineTn : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Creates the Abschnitte list empty, so a new module can take sections at once.
    /// </summary>
    public BausteineTn()
    {
      this.Abschnitte = new List<BausteineTnAbschnitte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// Three independent flags; any combination, including none set, can be stored.
    /// </summary>
    [DataMember] public bool BeteiligtBetrieb { get; set; }
    [DataMember] public bool BeteiligtSchule { get; set; }
    [DataMember] public bool BeteiligtTraeger { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? LehrplanID { get; set; }
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// Required, so every module belongs to one Teilnahmeverlauf, while LehrplanID may stay null.
    /// </summary>
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember, StringLength(20)] public string TnNr { get; set; }
    [DataMember] public string Wertung { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<BausteineTnAbschnitte> Abschnitte { get; set; }
    [DataMember, Browsable(false)] public virtual Lehrpläne Lehrplan { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
