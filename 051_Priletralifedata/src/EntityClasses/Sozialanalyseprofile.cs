/*
 * A social-analysis profile template with a name, a description and extra properties in
 * Eigenschaften, optionally tied to a client through the nullable MandantID and Mandant. It lists
 * the participant profiles built from it in SozialanalyseTnProfile and its areas in Bereiche. The
 * constructor starts both lists empty so a new template can take entries at once.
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
  /// Sozialanalyseprofile
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Sozialanalyseprofile : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Sozialanalyseprofile()
    {
      // DataContractSerializer bypasses constructors, so a deserialized template has these lists
      // only if the data held them.
      this.SozialanalyseTnProfile = new List<SozialanalyseTnProfile>();
      this.Bereiche = new List<SozialanalyseprofileBereiche>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<SozialanalyseTnProfile> SozialanalyseTnProfile { get; set; }
    [DataMember] public virtual List<SozialanalyseprofileBereiche> Bereiche { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
