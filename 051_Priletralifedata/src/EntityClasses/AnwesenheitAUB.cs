/*
 * Extends EntryBase with the fields of one AUB entry tied to a required Teilnahmeverlauf. These
 * are Aussteller (at most 200 characters), optional Datum and Eingereicht, Erstbescheinigung, the
 * nullable KindKrank with KindName (at most 32 characters), free Bemerkungen and a Zeitraum.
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
  /// AnwesenheitAUB
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitAUB : EntryBase
  {
    #region Konstruktoren

    public AnwesenheitAUB()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, StringLength(200)] public string Aussteller { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public DateTime? Datum { get; set; }
    [DataMember] public DateTime? Eingereicht { get; set; }
    [DataMember] public bool Erstbescheinigung { get; set; }
    /// <summary>
    /// Nullable bool, so null, false and true are three distinct states.
    /// </summary>
    [DataMember] public bool? KindKrank { get; set; }
    [DataMember, StringLength(32)] public string KindName { get; set; }
    /// <summary>
    /// Non-nullable, so every entry belongs to exactly one Teilnahmeverlauf, reached through the
    /// navigation below.
    /// </summary>
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
