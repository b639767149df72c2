/*
 * Holds one Berichtsprofile entry with two names, hint text, an internal flag and configuration
 * text. It can be bound to a Mandant and to a Massnahmetyp of type AuftraegeTypen. It implements
 * ISupportOptionalClientReference with a nullable MandantID. It has no collections, so its
 * constructor is empty.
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
  /// Berichtsprofile
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Berichtsprofile : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Berichtsprofile()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Berichtsbezeichnung { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Hinweistext { get; set; }
    [DataMember] public bool IstIntern { get; set; }
    /// <summary>
    /// KonfigDaten is unbounded text; this class does not parse it.
    /// </summary>
    [DataMember] public string KonfigDaten { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public int? MassnahmetypID { get; set; }
    /// <summary>
    /// StandardMassnahmetyp is a flag separate from MassnahmetypID; both are stored as given, and
    /// nothing here links them.
    /// </summary>
    [DataMember] public bool StandardMassnahmetyp { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember, Browsable(false)] public virtual AuftraegeTypen Massnahmetyp { get; set; }
    #endregion
  }
}
