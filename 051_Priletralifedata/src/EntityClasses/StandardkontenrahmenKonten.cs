/*
 * Holds one account range of a Standardkontenrahmen with its caption, purpose, function codes and
 * short SKI labels. It is a flat record that refers back to its Kontenrahmen through a key and a
 * reference spelled Kontorahmen, unlike the Kontenrahmen spelling in the sibling classes.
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
  /// StandardkontenrahmenKonten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class StandardkontenrahmenKonten : CommonEntityBase
  {
    #region Konstruktoren

    public StandardkontenrahmenKonten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(300)] public string Beschriftung { get; set; }
    /// <summary>
    /// FE and Funktion are nullable and may be left empty; HFTyp is a plain int that reads 0 when
    /// unset.
    /// </summary>
    [DataMember] public int? FE { get; set; }
    [DataMember] public int? Funktion { get; set; }
    [DataMember] public int HFTyp { get; set; }
    [DataMember, StringLength(500)] public string Kontenzweck { get; set; }
    /// <summary>
    /// Both bounds are required ints, so every Konto entry has a complete range.
    /// </summary>
    [DataMember] public int KontoBis { get; set; }
    [DataMember] public int KontoVon { get; set; }
    /// <summary>
    /// Spelled KontorahmenID, not KontenrahmenID as in the sibling classes, so queries against this
    /// class must use this exact name.
    /// </summary>
    [DataMember] public int KontorahmenID { get; set; }
    /// <summary>
    /// SKIBeschriftung and SKIFunktion are each capped at five characters when validated.
    /// </summary>
    [DataMember, StringLength(5)] public string SKIBeschriftung { get; set; }
    [DataMember, StringLength(5)] public string SKIFunktion { get; set; }
    [DataMember, StringLength(200)] public string Zusatzfunktion { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Standardkontenrahmen Kontorahmen { get; set; }
    #endregion
  }
}
