/*
 * Holds one Indikator inside a SozialanalyseprofileBereiche, plus the
 * SozialanalyseTnProfileAntworten recorded against it. Indikator, Bereich and Antworten refer to
 * each other, and IsReference lets DataContractSerializer write those back-references as
 * references instead of nested copies. The constructor only ensures the Antworten list exists, and
 * every other member is a plain property.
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
  /// SozialanalyseprofileIndikatoren
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SozialanalyseprofileIndikatoren : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public SozialanalyseprofileIndikatoren()
    {
      // Gives a new Indikator an empty answer list so Add works at once; deserialization does not
      // call this constructor.
      this.SozialanalyseTnProfileAntworten = new List<SozialanalyseTnProfileAntworten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// A plain int, so it is 0 until set, never null; an Indikator always claims some BereichID.
    /// </summary>
    [DataMember] public int BereichID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Defaults to false for a new instance and for any payload that leaves the member out.
    /// </summary>
    [DataMember] public bool Intern { get; set; }
    [DataMember] public int? Reihenfolge { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten { get; set; }
    [DataMember, Browsable(false)] public virtual SozialanalyseprofileBereiche Bereich { get; set; }
    #endregion
  }
}
