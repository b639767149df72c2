/*
 * Groups Anwesenheitsschluessel rows under a sum entry with a Bezeichnung, a Summe code of at most
 * four characters and an Eigenschaften text. A key joins a group by setting its nullable SummenID,
 * and the constructor starts the list of member keys empty.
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
  /// AnwesenheitsschluesselSummen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitsschluesselSummen : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public AnwesenheitsschluesselSummen()
    {
      this.Anwesenheitsschluessel = new List<Anwesenheitsschluessel>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(4)] public string Summe { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Inverse of Anwesenheitsschluessel.Summen: every key whose SummenID names this row.
    /// </summary>
    [DataMember] public virtual List<Anwesenheitsschluessel> Anwesenheitsschluessel { get; set; }
    #endregion
  }
}
