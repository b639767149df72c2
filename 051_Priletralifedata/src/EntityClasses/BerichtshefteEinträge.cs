/*
 * Holds one entry of a Berichtshefte book for a Zeitraum with an Anwesenheitstyp, and owns the
 * BerichtshefteEinträgeTexte rows under it. The required BerichtsheftID backs the Berichtsheft
 * navigation, whose Einträge list is the other end.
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
  /// BerichtshefteEinträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BerichtshefteEinträge : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public BerichtshefteEinträge()
    {
      // Starts with an empty Texte list.
      this.Texte = new List<BerichtshefteEinträgeTexte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Non-nullable int, so a new entry holds 0 until it is set.
    /// </summary>
    [DataMember] public int Anwesenheitstyp { get; set; }
    [DataMember] public int BerichtsheftID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Berichtshefte Berichtsheft { get; set; }
    [DataMember] public virtual List<BerichtshefteEinträgeTexte> Texte { get; set; }
    #endregion
  }
}
