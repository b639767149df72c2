/*
 * A budget for one association record and one business year, kept in two parallel stages: a
 * proposal (Vorschlag) and a report (Bericht). Each stage has its own expense and income totals,
 * date, approval date and board-member link. The line items in Positionen carry matching per-stage
 * amounts and inclusion flags. VereinsdatenID and WirtschaftsjahrID are required, while both
 * board-member keys are optional.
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
  /// Haushalt
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Haushalt : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Haushalt()
    {
      this.Positionen = new List<HaushaltPositionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// The amounts are decimal?, so null means not entered, which is distinct from 0. They are
    /// stored values, and this class does not add them up from Positionen.
    /// </summary>
    [DataMember] public decimal? AusgabenBericht { get; set; }
    [DataMember] public decimal? AusgabenVorschlag { get; set; }
    [DataMember] public DateTime? DatumBericht { get; set; }
    [DataMember] public DateTime? DatumVorschlag { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public decimal? EinnahmenBericht { get; set; }
    [DataMember] public decimal? EinnahmenVorschlag { get; set; }
    /// <summary>
    /// The approval dates are nullable, so null can stand for a stage that is not yet approved.
    /// Nothing here checks them against the matching Datum fields.
    /// </summary>
    [DataMember] public DateTime? GenehmigtBericht { get; set; }
    [DataMember] public DateTime? GenehmigtVorschlag { get; set; }
    [DataMember] public int Modus { get; set; }
    [DataMember] public string Revisionsbericht { get; set; }
    [DataMember] public int VereinsdatenID { get; set; }
    [DataMember] public int? VorstandBerichtID { get; set; }
    [DataMember] public int? VorstandVorschlagID { get; set; }
    [DataMember] public int WirtschaftsjahrID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Vereinsdaten Vereinsdaten { get; set; }
    /// <summary>
    /// Both board links point to MitgliederFunktionen entries through VorstandBerichtID and
    /// VorstandVorschlagID. A null key leaves its link empty.
    /// </summary>
    [DataMember, Browsable(false)] public virtual MitgliederFunktionen VorstandBericht { get; set; }
    [DataMember, Browsable(false)] public virtual MitgliederFunktionen VorstandVorschlag { get; set; }
    [DataMember, Browsable(false)] public virtual Wirtschaftsjahre Wirtschaftsjahr { get; set; }
    [DataMember] public virtual List<HaushaltPositionen> Positionen { get; set; }
    #endregion
  }
}
