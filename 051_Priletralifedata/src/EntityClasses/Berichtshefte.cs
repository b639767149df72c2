/*
 * Holds one Berichtsheft for a participant's Teilnahmeverlauf. It carries a validity period, an
 * entry Intervall, a welcome text, a responsible Mitarbeiter and a set of permission flags, and it
 * owns the list of BerichtshefteEinträge. It can point to a BerufsdatenAusbildungen row, whose
 * Berichtshefte list is the other end, and to a Lehrplan.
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
  /// Berichtshefte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Berichtshefte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Berichtshefte()
    {
      // Creates Einträge empty, so entries can be added to a new book right away.
      this.Einträge = new List<BerichtshefteEinträge>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AusbildungID { get; set; }
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int Intervall { get; set; }
    /// <summary>
    /// IstAktiv and the other Ist flags are plain bools, so a new book starts with every flag
    /// false.
    /// </summary>
    [DataMember] public bool IstAktiv { get; set; }
    [DataMember] public bool IstEMailÄnderungErlaubt { get; set; }
    [DataMember] public bool IstEinträgeÄnderungErlaubt { get; set; }
    [DataMember] public bool IstIndividuellerLehrplan { get; set; }
    [DataMember] public bool IstKennwortänderungErlaubt { get; set; }
    [DataMember] public bool IstNachrichtErlaubt { get; set; }
    /// <summary>
    /// LehrplanID, MitarbeiterID and AusbildungID are optional; only TeilnahmeverlaufID is
    /// required.
    /// </summary>
    [DataMember] public int? LehrplanID { get; set; }
    [DataMember] public int? MitarbeiterID { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public string Willkommenstext { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<BerichtshefteEinträge> Einträge { get; set; }
    [DataMember, Browsable(false)] public virtual BerufsdatenAusbildungen Ausbildung { get; set; }
    [DataMember, Browsable(false)] public virtual Lehrpläne Lehrplan { get; set; }
    [DataMember, Browsable(false)] public virtual Mitarbeiter Mitarbeiter { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
