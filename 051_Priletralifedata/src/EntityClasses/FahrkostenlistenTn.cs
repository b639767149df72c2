/*
 * One person's row in a Fahrkostenlisten. It ties to a PersonenBase through PersonID and
 * optionally to a Teilnahmeverlauf. It stores working days, remarks, an absence reason and total
 * costs, and owns its Fehlzeiten and Positionen rows, which point back through
 * FahrkostenlistenTnID.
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
  /// FahrkostenlistenTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FahrkostenlistenTn : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public FahrkostenlistenTn()
    {
      // Both child lists start empty, so rows can be added right after construction.
      this.Fehlzeiten = new List<FahrkostenlistenTnFehlzeiten>();
      this.Positionen = new List<FahrkostenlistenTnPositionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int AnzahlArbeitstage { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int FahrkostenlisteID { get; set; }
    [DataMember] public string FehlzeitBegründung { get; set; }
    /// <summary>
    /// The three totals are nullable, so null stays distinct from 0; nothing in this class fills
    /// them from Positionen.
    /// </summary>
    [DataMember] public decimal? GesamtFahrkosten { get; set; }
    [DataMember] public decimal? GesamtVerpflKosten { get; set; }
    [DataMember] public decimal? Gesamtsumme { get; set; }
    [DataMember] public int PersonID { get; set; }
    /// <summary>
    /// Nullable, unlike PersonID, so a row can exist without a Teilnahmeverlauf link.
    /// </summary>
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    /// <summary>
    /// This row's own period, separate from the Zeitraum of the parent list.
    /// </summary>
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Fahrkostenlisten Fahrkostenliste { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTnFehlzeiten> Fehlzeiten { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTnPositionen> Positionen { get; set; }
    #endregion
  }
}
