/*
 * Specialises Anwesenheitsschluessel per Auftrag, inheriting all base columns and collections.
 * Like the Mandanten variant, it can point at another base key through a nullable
 * AnwesenheitsschluesselID. The owning AuftragID is required, and the class adds Tätigkeit and
 * Unterricht flags next to the AUB and Urlaub flags.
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
  /// AnwesenheitsschluesselMassnahmen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitsschluesselMassnahmen : Anwesenheitsschluessel
  {
    #region Konstruktoren

    public AnwesenheitsschluesselMassnahmen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int? AnwesenheitsschluesselID { get; set; }
    /// <summary>
    /// Non-nullable, so each row is tied to exactly one Auftraege row through Auftrag.
    /// </summary>
    [DataMember] public int AuftragID { get; set; }
    /// <summary>
    /// The AUB, Kindkrank, Tätigkeit, Unterricht and Urlaub flags are independent booleans; nothing
    /// here keeps them mutually exclusive.
    /// </summary>
    [DataMember] public bool IstAUBFolgeSchlüssel { get; set; }
    [DataMember] public bool IstAUBKindkrankSchlüssel { get; set; }
    [DataMember] public bool IstAUBSchlüssel { get; set; }
    [DataMember] public bool IstTätigkeitSchlüssel { get; set; }
    [DataMember] public bool IstUnterrichtSchlüssel { get; set; }
    [DataMember] public bool IstUrlaubSchlüssel { get; set; }
    [DataMember] public bool Untermenue { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Anwesenheitsschluessel { get; set; }
    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    #endregion
  }
}
