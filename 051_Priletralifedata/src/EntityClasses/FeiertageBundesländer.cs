/*
 * Serializable link row that ties one Feiertage to one Bundeslaender, with free-text Bemerkungen
 * and technical data. FeiertagID and BundeslandID carry the keys while Feiertag and Bundesland
 * carry the objects; all are plain properties, so setting one never updates the other.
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
  /// FeiertageBundesländer
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FeiertageBundesländer : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public FeiertageBundesländer()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int BundeslandID { get; set; }
    [DataMember] public int FeiertagID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Bundeslaender Bundesland { get; set; }
    /// <summary>
    /// Back-reference to the Feiertage whose Bundesländer list holds this row.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Feiertage Feiertag { get; set; }
    #endregion
  }
}
