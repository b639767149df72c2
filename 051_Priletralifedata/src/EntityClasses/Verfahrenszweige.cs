/*
 * Describes a procedure branch with a two-character Nummer, names, an official short code, a
 * legal-area code and a validity period. Lists of AuftraegeEmawNummern and TeilnehmerEmawDaten
 * refer to it.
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
  /// Verfahrenszweige
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Verfahrenszweige : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Verfahrenszweige()
    {
      this.AuftraegeEmawNummern = new List<AuftraegeEmawNummern>();
      this.TeilnehmerEmawDaten = new List<TeilnehmerEmawDaten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Nummer is a string of at most 2 characters, so a leading zero is kept. No property in this
    /// class carries [Key].
    /// </summary>
    [DataMember, StringLength(2)] public string Nummer { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(20)] public string Kuerzel { get; set; }
    /// <summary>
    /// Kuerzel allows 20 characters and KürzelOffiziell 30, so the official code may be longer than
    /// the internal one.
    /// </summary>
    [DataMember, StringLength(30)] public string KürzelOffiziell { get; set; }
    [DataMember, StringLength(20)] public string Rechtskreis { get; set; }
    [DataMember, StringLength(10)] public string coSachVersion { get; set; }
    [DataMember] public ZeitraumType Gültigkeit { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AuftraegeEmawNummern> AuftraegeEmawNummern { get; set; }
    [DataMember] public virtual List<TeilnehmerEmawDaten> TeilnehmerEmawDaten { get; set; }
    #endregion
  }
}
