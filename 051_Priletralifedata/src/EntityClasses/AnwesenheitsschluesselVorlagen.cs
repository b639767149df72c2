/*
 * Links one Anwesenheitsschluessel to one AuftraegeTypen row, with a Reihenfolge, an Untermenue
 * flag and an Eigenschaften text. Both keys are required ints, so every row names a key and an
 * Auftragstyp.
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
  /// AnwesenheitsschluesselVorlagen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitsschluesselVorlagen : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public AnwesenheitsschluesselVorlagen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Required key; the referenced key lists this row in its AnwesenheitsschluesselVorlagen
    /// collection.
    /// </summary>
    [DataMember] public int AnwesenheitsschluesselID { get; set; }
    [DataMember] public int AuftragstypID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Separate from Anwesenheitsschluessel.Reihenfolge, so the same key can sit at a different
    /// position for each Auftragstyp.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    [DataMember] public bool Untermenue { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Anwesenheitsschluessel { get; set; }
    [DataMember, Browsable(false)] public virtual AuftraegeTypen Auftragstyp { get; set; }
    #endregion
  }
}
