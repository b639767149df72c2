/*
 * Holds one line of a StandardkontenrahmenBWA: its number, caption, function code, a
 * single-character SH flag and optional account and entry ranges. It is a flat record whose only
 * reference points back to the owning BWA.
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
  /// StandardkontenrahmenBWAEintraege
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class StandardkontenrahmenBWAEintraege : CommonEntityBase
  {
    #region Konstruktoren

    public StandardkontenrahmenBWAEintraege()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Non-nullable, so every Eintrag belongs to some BWAID; 0 until set.
    /// </summary>
    [DataMember] public int BWAID { get; set; }
    [DataMember] public string Beschriftung { get; set; }
    /// <summary>
    /// EintragVon and EintragBis are both nullable, so an Eintrag may name no entry range or only
    /// one end of it; nothing in this class ties the two together.
    /// </summary>
    [DataMember] public int? EintragBis { get; set; }
    [DataMember] public int EintragNr { get; set; }
    [DataMember] public int? EintragVon { get; set; }
    [DataMember] public int Funktion { get; set; }
    /// <summary>
    /// KontoVon and KontoBis are likewise optional and independent, unlike the non-nullable ranges
    /// in StandardkontenrahmenFunktionen and StandardkontenrahmenKonten.
    /// </summary>
    [DataMember] public int? KontoBis { get; set; }
    [DataMember] public int? KontoVon { get; set; }
    /// <summary>
    /// StringLength(1) allows one character at most; null is also permitted because the property is
    /// an unannotated string.
    /// </summary>
    [DataMember, StringLength(1)] public string SH { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual StandardkontenrahmenBWA BWA { get; set; }
    #endregion
  }
}
