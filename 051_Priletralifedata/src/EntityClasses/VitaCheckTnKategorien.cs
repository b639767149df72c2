/*
 * Groups a participant VitaCheck's actions under one named category, with a back reference to its
 * VitaCheckTn.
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
  /// VitaCheckTnKategorien
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckTnKategorien : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public VitaCheckTnKategorien()
    {
      // Aktionen starts empty so actions can be added to a new category at once.
      this.Aktionen = new List<VitaCheckTnAktionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    /// <summary>
    /// VitaCheckTnID is a long, while the other ids in these classes are int. An int converts to it
    /// implicitly, but a long needs an explicit cast to int.
    /// </summary>
    [DataMember] public long VitaCheckTnID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<VitaCheckTnAktionen> Aktionen { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckTn VitaCheckTn { get; set; }
    #endregion
  }
}
