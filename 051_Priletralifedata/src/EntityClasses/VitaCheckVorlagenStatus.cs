/*
 * Holds one status row of a VitaCheck template: a label of at most 50 characters, the key of its
 * template (VorlageID, with Vorlage as the object reference) and TechDaten, plus the template and
 * participant action lists that refer to this status. DataContract with IsReference keeps shared
 * and circular object references intact when such a graph is serialized.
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
  /// VitaCheckVorlagenStatus
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckVorlagenStatus : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public VitaCheckVorlagenStatus()
    {
      // DataContract deserialization does not run constructors, so these empty lists exist only on
      // instances created with new.
      this.VitaCheckTnAktionen = new List<VitaCheckTnAktionen>();
      this.VitaCheckVorlagenAktionen = new List<VitaCheckVorlagenAktionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(50)] public string Bezeichnung { get; set; }
    [DataMember] public int VorlageID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<VitaCheckTnAktionen> VitaCheckTnAktionen { get; set; }
    [DataMember] public virtual List<VitaCheckVorlagenAktionen> VitaCheckVorlagenAktionen { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckVorlagen Vorlage { get; set; }
    #endregion
  }
}
