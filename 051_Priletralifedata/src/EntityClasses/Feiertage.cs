/*
 * Defines a serializable data entity for a dated entry with a name, a country and a client
 * reference, plus a list of FeiertageBundesländer rows that tie it to Bundeslaender. Each of those
 * rows points back through its Feiertag member, and DataContract IsReference keeps that cycle
 * serializable by writing shared objects once and referring to them afterwards.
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
  /// Feiertage
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Feiertage : CommonEntityBase, ISupportTechDaten, ISupportClientReference
  {
    #region Konstruktoren

    public Feiertage()
    {
      // Starts the collection empty so new instances can take rows at once; DataContractSerializer
      // does not run constructors, so a deserialized instance has only what the payload carried.
      this.Bundesländer = new List<FeiertageBundesländer>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public bool AwAutomatik { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Gültigkeit { get; set; }
    [DataMember] public int LandID { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember] public DateTime Tag { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<FeiertageBundesländer> Bundesländer { get; set; }
    [DataMember, Browsable(false)] public virtual Laender Land { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
