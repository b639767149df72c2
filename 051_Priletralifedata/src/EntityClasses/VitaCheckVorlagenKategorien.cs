/*
 * Names one category of a VitaCheck template, tied to it by the required VorlageID, and holds the
 * template actions filed under it.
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
  /// VitaCheckVorlagenKategorien
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckVorlagenKategorien : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public VitaCheckVorlagenKategorien()
    {
      // Aktionen starts empty so actions can be added to a new category before saving.
      this.Aktionen = new List<VitaCheckVorlagenAktionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Bezeichnung is capped at 100 characters here, whereas VitaCheckTnKategorien.Bezeichnung has
    /// no StringLength, so text copied from there may exceed this limit.
    /// </summary>
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public int VorlageID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<VitaCheckVorlagenAktionen> Aktionen { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckVorlagen Vorlage { get; set; }
    #endregion
  }
}
