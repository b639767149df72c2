/*
 * Adds an Auswertung text and a Zeitraum string of at most 50 characters to the fields inherited
 * from EintraegeBase; it has no navigations of its own.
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
  /// MedDatPBetreuung
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MedDatPBetreuung : EintraegeBase
  {
    #region Konstruktoren

    public MedDatPBetreuung()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Auswertung { get; set; }
    /// <summary>
    /// Zeitraum is a string here, not the ZeitraumType that the sibling entities use, so it is not
    /// handled as a structured period.
    /// </summary>
    [DataMember, StringLength(50)] public string Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
