/*
 * Describes how a lesson was carried out for one Teilnahmeverlauf: topic, content, methods and
 * note text. It also holds optional references to a Kursbuch id, a teacher, a lesson and a
 * lesson-content item. It derives from EntryBase and declares no [Key] of its own.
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
  /// Unterrichtsdurchführung
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Unterrichtsdurchführung : EntryBase
  {
    #region Konstruktoren

    public Unterrichtsdurchführung()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bemerkung { get; set; }
    [DataMember] public int? KursbuchID { get; set; }
    [DataMember] public int? LehrkraftID { get; set; }
    /// <summary>
    /// LehrkraftQL5 is a free-text teacher field capped at 100 characters by StringLength. It is
    /// kept beside the optional LehrkraftID reference and is not derived from it.
    /// </summary>
    [DataMember, StringLength(100)] public string LehrkraftQL5 { get; set; }
    [DataMember] public string Lerninhalte { get; set; }
    [DataMember] public string Methoden { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public string Thema { get; set; }
    /// <summary>
    /// UnterrichtID and UnterrichteInhaltID are nullable here, while TeilnahmeverlaufID is
    /// required, so every record belongs to a Teilnahmeverlauf.
    /// </summary>
    [DataMember] public int? UnterrichtID { get; set; }
    [DataMember] public int? UnterrichteInhaltID { get; set; }
    /// <summary>
    /// UE uses UnterrichtszeitType here, whereas UnterrichteKlassenbuch stores UE as double?, so
    /// values moved between the two need conversion.
    /// </summary>
    [DataMember] public UnterrichtszeitType UE { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual PersonenBase Lehrkraft { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember, Browsable(false)] public virtual Unterrichte Unterricht { get; set; }
    [DataMember, Browsable(false)] public virtual UnterrichteInhalte UnterrichteInhalt { get; set; }
    #endregion
  }
}
