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
  /// Zielvereinbarungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Zielvereinbarungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Zielvereinbarungen()
    {
      // All four child lists start empty on new instances; deserialized instances hold only what
      // the stream carried.
      this.Beurteilungen = new List<Beurteilungen>();
      this.Aufgaben = new List<ZielvereinbarungenAufgaben>();
      this.Foerderbedarfe = new List<ZielvereinbarungenFoerderbedarf>();
      this.Inhalte = new List<ZielvereinbarungenInhalte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? LuVTyp { get; set; }
    [DataMember] public string LuvAnlass { get; set; }
    /// <summary>
    /// Nullable bool, so null, false and true are three distinct stored states.
    /// </summary>
    [DataMember] public bool? LuvEinwilligungTn { get; set; }
    [DataMember] public string LuvEntscheidungsvorschlag { get; set; }
    [DataMember] public string LuvSettings { get; set; }
    /// <summary>
    /// Nullable int key of a preceding entry; this class has no navigation property for it.
    /// </summary>
    [DataMember] public int? LuvVorgängerID { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Beurteilungen> Beurteilungen { get; set; }
    [DataMember] public virtual List<ZielvereinbarungenAufgaben> Aufgaben { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<ZielvereinbarungenFoerderbedarf> Foerderbedarfe { get; set; }
    [DataMember] public virtual List<ZielvereinbarungenInhalte> Inhalte { get; set; }
    #endregion
  }
}
