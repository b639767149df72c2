/*
 * Represents a participant-level plan entry that belongs to a Teilnahmeverlauf, with an optional
 * Kompetenz and a list of MassnahmeplanungTnSchritte steps. Each step's Massnahmeplanung
 * navigation is typed back to this class, which makes the graph cyclic; DataContract IsReference
 * handles this by writing each object once.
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
  /// MassnahmeplanungTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MassnahmeplanungTn : EntryBase
  {
    #region Konstruktoren

    public MassnahmeplanungTn()
    {
      // Starts the step list empty so Add works on a freshly constructed object.
      // DataContractSerializer does not run constructors, so after deserialization the list holds
      // whatever the payload contained.
      this.Planungsschritte = new List<MassnahmeplanungTnSchritte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Inhalt { get; set; }
    [DataMember] public int? KompetenzID { get; set; }
    [DataMember] public bool LuvSichtbar { get; set; }
    [DataMember] public string Methoden { get; set; }
    [DataMember] public int? Status { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember, StringLength(100)] public string Thema { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Kompetenzen Kompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<MassnahmeplanungTnSchritte> Planungsschritte { get; set; }
    #endregion
  }
}
