/*
 * A language record with its ISO 639-1 and ISO 639-2 codes and its English, French and German
 * names, serialized as a data contract that keeps object references.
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
  /// Sprachen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Sprachen : CommonEntityBase
  {
    #region Konstruktoren

    public Sprachen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// StringLength sets only a maximum here, so validation rejects a three-letter code but lets an
    /// empty or one-letter code pass.
    /// </summary>
    [DataMember, StringLength(2)] public string CodeISO6391 { get; set; }
    [DataMember, StringLength(3)] public string CodeISO6392 { get; set; }
    [DataMember, StringLength(100)] public string NameEnglish { get; set; }
    [DataMember, StringLength(100)] public string NameFrench { get; set; }
    [DataMember, StringLength(100)] public string NameGerman { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
