/*
 * Records a goal for a Teilnahmeverlauf, with a free-text need description, two three-state flags,
 * a Ziel text that validation limits to 255 characters, technical data and an Eigenschaften
 * string.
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
  /// Massnahmeziele
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Massnahmeziele : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Massnahmeziele()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Foerderbedarf { get; set; }
    /// <summary>
    /// bool? separates not answered (null) from an explicit false; readers must handle all three
    /// states, for example by testing == true.
    /// </summary>
    [DataMember] public bool? HSAvorgesehen { get; set; }
    [DataMember] public bool? KomplexerFoerderbedarf { get; set; }
    [DataMember, StringLength(255)] public string Ziel { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
