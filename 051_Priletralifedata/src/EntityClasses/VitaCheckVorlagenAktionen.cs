/*
 * Describes one template action under a template category, with action text, a place, period text,
 * an optional status and an optional reminder date.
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
  /// VitaCheckVorlagenAktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckVorlagenAktionen : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public VitaCheckVorlagenAktionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Aktion { get; set; }
    /// <summary>
    /// Erinnerung is DateTime?, so an action without a reminder holds null.
    /// </summary>
    [DataMember] public DateTime? Erinnerung { get; set; }
    [DataMember] public int KategorieID { get; set; }
    [DataMember, StringLength(200)] public string Ort { get; set; }
    /// <summary>
    /// StatusID is nullable while KategorieID is a required int, so every template action belongs
    /// to a category but may lack a status.
    /// </summary>
    [DataMember] public int? StatusID { get; set; }
    /// <summary>
    /// Ort (200) and Zeitraum (100) are length-capped strings. Zeitraum is text here, not a
    /// ZeitraumType.
    /// </summary>
    [DataMember, StringLength(100)] public string Zeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual VitaCheckVorlagenKategorien Kategorie { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckVorlagenStatus Status { get; set; }
    #endregion
  }
}
