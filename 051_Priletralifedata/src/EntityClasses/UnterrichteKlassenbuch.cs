/*
 * Holds one class-register entry for a lesson as a serializable data object: a key, text fields,
 * optional links to a content item and a teacher, a required lesson reference and time data.
 * DataContract with IsReference set writes an object once and refers to it afterwards. That lets
 * cyclic graphs round-trip, such as an entry whose attendance items point back at it through
 * Klassenbuch.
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
  /// UnterrichteKlassenbuch
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UnterrichteKlassenbuch : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public UnterrichteKlassenbuch()
    {
      // Both collections start empty so code can add to them at once. DataContractSerializer does
      // not run this constructor, so a deserialized entry holds whatever lists the payload
      // carried.
      this.Fehlzeiten = new List<UnterrichteFehlzeiten>();
      this.Anwesenheiten = new List<UnterrichteKlassenbuchAnwesenheiten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Eintrag { get; set; }
    /// <summary>
    /// These two ids are nullable, so an entry may have no content reference and no teacher.
    /// UnterrichtID below is a plain int and always has a value, 0 when unset.
    /// </summary>
    [DataMember] public int? InhalteBezugID { get; set; }
    [DataMember] public int? LehrkraftID { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public string Thema { get; set; }
    [DataMember] public double? UE { get; set; }
    [DataMember] public int UnterrichtID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<UnterrichteFehlzeiten> Fehlzeiten { get; set; }
    [DataMember] public virtual List<UnterrichteKlassenbuchAnwesenheiten> Anwesenheiten { get; set; }
    /// <summary>
    /// Browsable(false) hides these single references from designers and property grids, while the
    /// two lists above stay visible.
    /// </summary>
    [DataMember, Browsable(false)] public virtual UnterrichteInhalte InhalteBezug { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Lehrkraft { get; set; }
    [DataMember, Browsable(false)] public virtual Unterrichte Unterricht { get; set; }
    #endregion
  }
}
