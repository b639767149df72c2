/*
 * A lookup of named functions, linked to members through the MitgliederFunktionen entries in
 * Mitglieder. Haushalt refers to such MitgliederFunktionen entries for its VorstandBericht and
 * VorstandVorschlag links.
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
  /// Funktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Funktionen : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Funktionen()
    {
      this.Mitglieder = new List<MitgliederFunktionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// The name is capped at 500 characters by StringLength.
    /// </summary>
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// LsbNr is nullable, so null means no number is set, which is distinct from 0.
    /// </summary>
    [DataMember] public int? LsbNr { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<MitgliederFunktionen> Mitglieder { get; set; }
    #endregion
  }
}
