/*
 * Serializable category entity that groups Filterfelder through FilterfelderGruppen link rows,
 * each of which points back here through its Gruppe member. It carries display data such as name,
 * colours and order, stored filter conditions and property text, and flags for dynamic and default
 * categories. The client reference is optional, so MandantID may be null.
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
  /// FilterCategoriesBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterCategoriesBase : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public FilterCategoriesBase()
    {
      // Empty for new instances; after DataContractSerializer deserialization it holds only what
      // the payload contained, or null.
      this.FilterfelderGruppen = new List<FilterfelderGruppen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Farbe and Schriftfarbe are each capped at 20 characters by validation.
    /// </summary>
    [DataMember, StringLength(20)] public string Farbe { get; set; }
    [DataMember] public string Filterbedingungen { get; set; }
    [DataMember] public bool IstDynamischerFilter { get; set; }
    [DataMember] public bool IstStandard { get; set; }
    [DataMember] public int KategorieArt { get; set; }
    [DataMember] public int? MandantID { get; set; }
    /// <summary>
    /// Nullable, so sorting must handle categories with no value; LINQ OrderBy places nulls first.
    /// </summary>
    [DataMember] public int? Reihenfolge { get; set; }
    [DataMember, StringLength(20)] public string Schriftfarbe { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<FilterfelderGruppen> FilterfelderGruppen { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    #endregion
  }
}
