/*
 * Defines a VitaCheck template with a title, a date, a flag for status use and an optional
 * Mandant. It owns categories and statuses, and it lists the participant VitaChecks created from
 * it.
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
  /// VitaCheckVorlagen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckVorlagen : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference
  {
    #region Konstruktoren

    public VitaCheckVorlagen()
    {
      // All three lists start empty, so a new template can take categories and statuses before
      // saving.
      this.VitaCheckTn = new List<VitaCheckTn>();
      this.Kategorien = new List<VitaCheckVorlagenKategorien>();
      this.Status = new List<VitaCheckVorlagenStatus>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public DateTime Datum { get; set; }
    /// <summary>
    /// HatStatus is a plain bool and is false on a new template. The Status list below exists
    /// whether or not the flag is set.
    /// </summary>
    [DataMember] public bool HatStatus { get; set; }
    /// <summary>
    /// Nullable&lt;int&gt; is the same type as int?, so a template may belong to no Mandant.
    /// </summary>
    [DataMember] public Nullable<int> MandantID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<VitaCheckTn> VitaCheckTn { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<VitaCheckVorlagenKategorien> Kategorien { get; set; }
    [DataMember] public virtual List<VitaCheckVorlagenStatus> Status { get; set; }
    #endregion
  }
}
