/*
 * Serializable entity describing a unit within a FirmenBase company, with a name, type flags and
 * optional references to a superior unit and a superior person, plus the list of PersonenBase
 * entries under it.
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
  /// FirmenAbteilungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FirmenAbteilungen : CommonEntityBase
  {
    #region Konstruktoren

    public FirmenAbteilungen()
    {
      // Empty for new instances; deserialization skips this constructor.
      this.UntergeordnetePersonen = new List<PersonenBase>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public int FirmaID { get; set; }
    /// <summary>
    /// IstAbteilung and IstPosition are separate flags, so a row may be marked as both or as
    /// neither.
    /// </summary>
    [DataMember] public bool IstAbteilung { get; set; }
    [DataMember] public bool IstPosition { get; set; }
    /// <summary>
    /// VorgesetzteAbteilungID and VorgesetztePersonID are nullable keys with no navigation member
    /// in this class, so resolving them takes a separate lookup.
    /// </summary>
    [DataMember] public int? VorgesetzteAbteilungID { get; set; }
    [DataMember] public int? VorgesetztePersonID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual FirmenBase Firma { get; set; }
    [DataMember] public virtual List<PersonenBase> UntergeordnetePersonen { get; set; }
    #endregion
  }
}
