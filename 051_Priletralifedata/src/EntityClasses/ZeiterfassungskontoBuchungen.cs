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
  /// ZeiterfassungskontoBuchungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZeiterfassungskontoBuchungen : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public ZeiterfassungskontoBuchungen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int ArtID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int KontoID { get; set; }
    [DataMember] public int Quelle { get; set; }
    /// <summary>
    /// Soll and Haben are two separate doubles, not one signed amount.
    /// </summary>
    [DataMember] public double WertHaben { get; set; }
    [DataMember] public double WertSoll { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Zeiterfassungsarten Art { get; set; }
    [DataMember, Browsable(false)] public virtual Zeiterfassungskonten Konto { get; set; }
    #endregion
  }
}
