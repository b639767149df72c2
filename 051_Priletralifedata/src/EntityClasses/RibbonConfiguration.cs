/*
 * Stores a named ribbon profile whose layout lives in ConfigXML, together with the user who
 * created it, the app version that last saved it and its own created and modified stamps. A
 * nullable MandantID lets a profile exist without a client. When it is set, it pairs with the
 * Mandant navigation.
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
  /// RibbonConfiguration
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class RibbonConfiguration : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference
  {
    #region Konstruktoren

    public RibbonConfiguration()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string AvailableFormula { get; set; }
    /// <summary>
    /// CaseSensitive is an int rather than a bool, so the type allows any value, not just 0 and 1.
    /// </summary>
    [DataMember] public int CaseSensitive { get; set; }
    /// <summary>
    /// StringLength caps ConfigXML at 128 characters for validation and column mapping, so a longer
    /// layout text fails validation.
    /// </summary>
    [DataMember, StringLength(128)] public string ConfigXML { get; set; }
    [DataMember, StringLength(64)] public string CreateUID { get; set; }
    [DataMember, StringLength(30)] public string LastSaveAppVersion { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public string ProfileDescription { get; set; }
    [DataMember, StringLength(255)] public string Profilname { get; set; }
    [DataMember, StringLength(4)] public string QBASE { get; set; }
    [DataMember] public DateTime? QCREATED { get; set; }
    [DataMember] public DateTime? QMODIFIED { get; set; }
    [DataMember] public int State { get; set; }
    [DataMember, StringLength(128)] public string UserDefinedName { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
