/*
 * Holds one team with its name, display colours and owning Mandant, plus the TeamZuordnung rows
 * that attach persons to it. Each Zuordnung points back to its team, so IsReference keeps the
 * cycle from expanding during serialization.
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
  /// Teams
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Teams : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Teams()
    {
      // Starts empty so persons can be assigned to a new team without a null check.
      this.Zuordnungen = new List<TeamZuordnung>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Both colours are stored as strings of up to 50 characters; the class does not check their
    /// format.
    /// </summary>
    [DataMember, StringLength(50)] public string FarbeHintergrund { get; set; }
    [DataMember, StringLength(50)] public string FarbeVordergrund { get; set; }
    /// <summary>
    /// Non-nullable, so every team belongs to a Mandant; note the spelling MandantenID, while other
    /// classes here use MandantID.
    /// </summary>
    [DataMember] public int MandantenID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<TeamZuordnung> Zuordnungen { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
