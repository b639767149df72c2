/*
 * Describes one activity a Betrieb offers, with the same requirement fields as
 * BetriebeAusbildungsberufe plus a Tätigkeit text and TechDaten. It belongs to the Tätigkeiten
 * list of its Betriebe through BetriebID.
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
  /// BetriebeTätigkeiten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BetriebeTätigkeiten : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public BetriebeTätigkeiten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int BetriebID { get; set; }
    [DataMember, StringLength(20)] public string DKZ { get; set; }
    /// <summary>
    /// Spelled with ü here but as Fuehrerscheinklassen in BetriebeAusbildungsberufe. Code that
    /// handles both classes must use each class's own property name.
    /// </summary>
    [DataMember, StringLength(50)] public string Führerscheinklassen { get; set; }
    [DataMember] public int? MinAlter { get; set; }
    [DataMember] public int? MinSchulabschluss { get; set; }
    /// <summary>
    /// Capped at 200 characters, the same as Tätigkeit in BerufsdatenWerdegang.
    /// </summary>
    [DataMember, StringLength(200)] public string Tätigkeit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Betriebe Betrieb { get; set; }
    #endregion
  }
}
