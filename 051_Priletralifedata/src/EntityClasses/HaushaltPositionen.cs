/*
 * One line of a Haushalt budget, tied to it by HaushaltID. It has separate amounts and inclusion
 * flags for the proposal and the report, so a line can appear in one stage and not the other.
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
  /// HaushaltPositionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class HaushaltPositionen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public HaushaltPositionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// A null amount means no figure was entered for that stage, which is distinct from 0.
    /// </summary>
    [DataMember] public decimal? BetragBericht { get; set; }
    [DataMember] public decimal? BetragVorschlag { get; set; }
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public int HaushaltID { get; set; }
    /// <summary>
    /// IstBeginnGruppierung marks a line that opens a group. All three flags default to false, so a
    /// new line is in neither stage until it is set.
    /// </summary>
    [DataMember] public bool IstBeginnGruppierung { get; set; }
    [DataMember] public bool IstImBericht { get; set; }
    [DataMember] public bool IstImVorschlag { get; set; }
    /// <summary>
    /// Reihenfolge is a sort key. This class does not keep Haushalt.Positionen in that order, so
    /// sort by it wherever order matters.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Haushalt Haushalt { get; set; }
    #endregion
  }
}
