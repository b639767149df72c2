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
  /// Zeiterfassungskonten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Zeiterfassungskonten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Zeiterfassungskonten()
    {
      this.Buchungen = new List<ZeiterfassungskontoBuchungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Both owner keys are nullable ints; the class itself requires neither of them to be set.
    /// </summary>
    [DataMember] public int? PersonID { get; set; }
    [DataMember] public string StartwertBemerkungen { get; set; }
    [DataMember] public double StartwertHaben { get; set; }
    [DataMember] public double StartwertSoll { get; set; }
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    /// <summary>
    /// These are stored values only; nothing in this class computes them from the start values or
    /// from the bookings.
    /// </summary>
    [DataMember] public double Wert { get; set; }
    [DataMember] public DateTime WertDatum { get; set; }
    [DataMember] public double WertHaben { get; set; }
    [DataMember] public double WertSoll { get; set; }
    [DataMember] public ZeitraumType Periode { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<ZeiterfassungskontoBuchungen> Buchungen { get; set; }
    #endregion
  }
}
