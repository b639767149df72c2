/*
 * Holds one Sportart with its optional LsbNr and the VereinsdatenSportarten rows that reference
 * it, as a serializable record with no behaviour. Unlike most neighbouring classes it carries no
 * TechDaten or Eigenschaften.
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
  /// Sportarten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Sportarten : CommonEntityBase
  {
    #region Konstruktoren

    public Sportarten()
    {
      // Starts empty so a new Sportart can collect VereinsdatenSportarten at once.
      this.VereinsdatenSportarten = new List<VereinsdatenSportarten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// StringLength(500) limits Bezeichnung to 500 characters wherever DataAnnotations validation
    /// runs.
    /// </summary>
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    /// <summary>
    /// Nullable: a Sportart without an LsbNr is valid here.
    /// </summary>
    [DataMember] public int? LsbNr { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<VereinsdatenSportarten> VereinsdatenSportarten { get; set; }
    #endregion
  }
}
