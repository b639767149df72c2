/*
 * Defines a kind of relationship for Beziehungen. It has a Name, an optional InternArt code and
 * four labels: sides 1 and 2, each in a Männlich and a Weiblich form. The Beziehungen list
 * collects every link of this kind, and IsReference keeps that two-way link from repeating when
 * serialized.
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
  /// Beziehungsarten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Beziehungsarten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Beziehungsarten()
    {
      // Initialized so new instances can add links right away; a deserialized instance gets the
      // list only from the data.
      this.Beziehungen = new List<Beziehungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Four labels of up to 200 characters each. Nothing in this class chooses one; the caller
    /// picks the side and form.
    /// </summary>
    [DataMember, StringLength(200)] public string Bezeichnung1Männlich { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung1Weiblich { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung2Männlich { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung2Weiblich { get; set; }
    /// <summary>
    /// Nullable code; null means no internal kind is assigned.
    /// </summary>
    [DataMember] public int? InternArt { get; set; }
    [DataMember, StringLength(200)] public string Name { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Inverse of Beziehungen.Beziehungsart; adding an item here does not set its BeziehungsartID.
    /// </summary>
    [DataMember] public virtual List<Beziehungen> Beziehungen { get; set; }
    #endregion
  }
}
