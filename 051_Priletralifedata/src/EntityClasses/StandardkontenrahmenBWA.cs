/*
 * Holds one BWA grouping under a Standardkontenrahmen and its ordered
 * StandardkontenrahmenBWAEintraege lines. Each Eintrag refers back to its BWA, which closes a
 * reference cycle that IsReference serializes as references.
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
  /// StandardkontenrahmenBWA
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class StandardkontenrahmenBWA : CommonEntityBase
  {
    #region Konstruktoren

    public StandardkontenrahmenBWA()
    {
      // Starts empty so Eintraege can be added to a new BWA at once.
      this.Eintraege = new List<StandardkontenrahmenBWAEintraege>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    /// <summary>
    /// Nullable here, unlike KontenrahmenID in StandardkontenrahmenFunktionen, so a BWA may exist
    /// without any Kontenrahmen.
    /// </summary>
    [DataMember] public int? KontenrahmenID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<StandardkontenrahmenBWAEintraege> Eintraege { get; set; }
    [DataMember, Browsable(false)] public virtual Standardkontenrahmen Kontenrahmen { get; set; }
    #endregion
  }
}
