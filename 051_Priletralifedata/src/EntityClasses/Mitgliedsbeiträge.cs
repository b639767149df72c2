/*
 * Records one fee charged against a Mitgliedschaften membership: fee type, amount, status, a
 * Beitragszeitraum and a separate Zeitraum. The Sollstellung keys can optionally name a FirmenBase
 * or PersonenBase row. Unlike most of its neighbours, it implements only ISupportTechDaten.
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
  /// Mitgliedsbeiträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Mitgliedsbeiträge : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public Mitgliedsbeiträge()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int BeitragsartID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// Betrag is decimal, so sums stay exact in base ten: 0.10m + 0.20m equals 0.30m, whereas the
    /// same sum in double gives 0.30000000000000004.
    /// </summary>
    [DataMember] public decimal Betrag { get; set; }
    [DataMember] public int MitgliedschaftID { get; set; }
    /// <summary>
    /// Both Sollstellung IDs are nullable and independent; nothing here requires exactly one of
    /// them to be set.
    /// </summary>
    [DataMember] public int? SollstellungFirmaID { get; set; }
    [DataMember] public int? SollstellungPersonID { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public ZeitraumType Beitragszeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Beiträge Beitragsart { get; set; }
    [DataMember, Browsable(false)] public virtual Mitgliedschaften Mitgliedschaft { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase SollstellungFirma { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase SollstellungPerson { get; set; }
    #endregion
  }
}
