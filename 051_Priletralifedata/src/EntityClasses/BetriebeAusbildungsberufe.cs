/*
 * Describes one apprenticeship occupation a Betrieb offers, together with its entry requirements.
 * These are a minimum age, a minimum school-leaving level and driving licence classes. BetriebID
 * and the Betrieb navigation tie it to the owning Betriebe row and its Ausbildungsberufe list.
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
  /// BetriebeAusbildungsberufe
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BetriebeAusbildungsberufe : CommonEntityBase
  {
    #region Konstruktoren

    public BetriebeAusbildungsberufe()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(255)] public string Berufsbezeichnung { get; set; }
    /// <summary>
    /// Required, so an occupation can't exist without its Betrieb.
    /// </summary>
    [DataMember] public int BetriebID { get; set; }
    [DataMember, StringLength(20)] public string DKZ { get; set; }
    /// <summary>
    /// All licence classes fit into one string of at most 50 characters; nothing here splits or
    /// checks them.
    /// </summary>
    [DataMember, StringLength(50)] public string Fuehrerscheinklassen { get; set; }
    /// <summary>
    /// Null means no minimum is recorded, which is different from 0.
    /// </summary>
    [DataMember] public int? MinAlter { get; set; }
    [DataMember] public int? MinSchulabschluss { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Betriebe Betrieb { get; set; }
    #endregion
  }
}
