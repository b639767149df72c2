/*
 * Holds one VitaCheck filled in for a Teilnahmeverlauf from a VitaCheckVorlagen template, with a
 * title and a list of its categories. It derives from EntryBase and declares no key of its own.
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
  /// VitaCheckTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckTn : EntryBase
  {
    #region Konstruktoren

    public VitaCheckTn()
    {
      // Kategorien starts empty so categories can be added before saving.
      this.Kategorien = new List<VitaCheckTnKategorien>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    /// <summary>
    /// VorlageID is required, so every VitaCheckTn refers to a template.
    /// </summary>
    [DataMember] public int VorlageID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckVorlagen Vorlage { get; set; }
    [DataMember] public virtual List<VitaCheckTnKategorien> Kategorien { get; set; }
    #endregion
  }
}
