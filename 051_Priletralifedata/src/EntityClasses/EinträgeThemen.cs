/*
 * Topic catalog entry: a named theme with a description and one boolean flag per entry kind named
 * in the Ist properties. MandantID is nullable, so a theme may belong to one Mandanten row or to
 * none.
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
  /// EinträgeThemen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EinträgeThemen : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference
  {
    #region Konstruktoren

    public EinträgeThemen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    /// <summary>
    /// The flags are independent, so a theme can be enabled for several kinds at once, or for none.
    /// </summary>
    [DataMember] public bool IstAusbildungsdoku { get; set; }
    [DataMember] public bool IstGesprächsnotizen { get; set; }
    [DataMember] public bool IstNotizen { get; set; }
    [DataMember] public bool IstPBetreuung { get; set; }
    [DataMember] public bool IstSozPädBetreuung { get; set; }
    [DataMember] public bool IstTBetreuung { get; set; }
    [DataMember] public bool IstVerlausErfolgskontrolle { get; set; }
    /// <summary>
    /// Null here leaves Mandant unset; a value ties the theme to that Mandanten row.
    /// </summary>
    [DataMember] public int? MandantID { get; set; }
    [DataMember, StringLength(500)] public string Thema { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
