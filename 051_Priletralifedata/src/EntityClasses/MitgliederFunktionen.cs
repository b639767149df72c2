/*
 * Assigns one Funktionen role to a Mitglieder record for a Zeitraum, with optional entry and exit
 * reason codes, a rank and a name of up to 500 characters. Two separate Haushalt lists hang off
 * each assignment. The FunktionID and MitgliedID keys are stored beside their navigations and are
 * not kept in sync with them.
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
  /// MitgliederFunktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MitgliederFunktionen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public MitgliederFunktionen()
    {
      // Both Haushalt lists start empty and are distinct instances, so adding to HaushalteBericht
      // never changes HaushalteVorschlag.
      this.HaushalteBericht = new List<Haushalt>();
      this.HaushalteVorschlag = new List<Haushalt>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? Aufgabegrund { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int? Einstiegsgrund { get; set; }
    [DataMember] public int FunktionID { get; set; }
    [DataMember, StringLength(500)] public string Funktionsname { get; set; }
    [DataMember] public int MitgliedID { get; set; }
    /// <summary>
    /// A null Rang means no rank is set; Comparer&lt;int?&gt;.Default orders null before every
    /// value, including negative ones.
    /// </summary>
    [DataMember] public int? Rang { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Haushalt> HaushalteBericht { get; set; }
    [DataMember] public virtual List<Haushalt> HaushalteVorschlag { get; set; }
    [DataMember, Browsable(false)] public virtual Funktionen Funktion { get; set; }
    [DataMember, Browsable(false)] public virtual Mitglieder Mitglied { get; set; }
    #endregion
  }
}
