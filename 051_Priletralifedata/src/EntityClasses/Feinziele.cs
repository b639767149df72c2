/*
 * Serializable entity built on EntryBase that records a goal with its check, result, status and
 * time span, optionally tied to a Kompetenzen entry and always carrying a Teilnahmeverlauf key.
 * Its Aufgaben list holds FeinzieleAufgaben rows, each of which points back through its Feinziel
 * member.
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
  /// Feinziele
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Feinziele : EntryBase
  {
    #region Konstruktoren

    public Feinziele()
    {
      // Empty list for a new instance; deserialization skips this constructor, so the list can be
      // null there.
      this.Aufgaben = new List<FeinzieleAufgaben>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Ergebnis { get; set; }
    /// <summary>
    /// Nullable, unlike TeilnahmeverlaufID, so only the Kompetenz link is optional.
    /// </summary>
    [DataMember] public int? KompetenzID { get; set; }
    [DataMember] public string Kontrolle { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public string StatusGrund { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public string Ziel { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FeinzieleAufgaben> Aufgaben { get; set; }
    [DataMember, Browsable(false)] public virtual Kompetenzen Kompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
