/*
 * Holds one function entry of a Standardkontenrahmen: an account range KontoVon to KontoBis,
 * function codes and labels. It is a flat record that refers back to its Kontenrahmen and owns no
 * children.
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
  /// StandardkontenrahmenFunktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class StandardkontenrahmenFunktionen : CommonEntityBase
  {
    #region Konstruktoren

    public StandardkontenrahmenFunktionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Funktion and HF are nullable, while Funktionsergaenzung and ZF are plain ints that read 0
    /// when unset.
    /// </summary>
    [DataMember] public int? Funktion { get; set; }
    [DataMember, StringLength(50)] public string Funktionsbezeichnung { get; set; }
    [DataMember] public int Funktionsergaenzung { get; set; }
    [DataMember] public int? HF { get; set; }
    /// <summary>
    /// Non-nullable here, so each Funktion always names a Kontenrahmen.
    /// </summary>
    [DataMember] public int KontenrahmenID { get; set; }
    /// <summary>
    /// Both bounds are required ints, so every entry carries a full range; this class does not
    /// enforce any ordering between them.
    /// </summary>
    [DataMember] public int KontoBis { get; set; }
    [DataMember] public int KontoVon { get; set; }
    /// <summary>
    /// StringLength(5) caps SKIFunktion at five characters under validation.
    /// </summary>
    [DataMember, StringLength(5)] public string SKIFunktion { get; set; }
    [DataMember] public int ZF { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Standardkontenrahmen Kontenrahmen { get; set; }
    #endregion
  }
}
