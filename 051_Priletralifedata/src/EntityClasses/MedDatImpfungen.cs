/*
 * Records one vaccination in a MedDat record with its name, administration date, protection-end
 * date, remarks and an optional Mitarbeiter. This makes the type reachable both from MedDat and
 * from Mitarbeiter.MedDatImpfungen.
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
  /// MedDatImpfungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MedDatImpfungen : EntryBase
  {
    #region Konstruktoren

    public MedDatImpfungen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int MedDatTeilnehmerID { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    /// <summary>
    /// Both dates are optional and unrelated in code, so a SchutzBis earlier than VerabreichtAm is
    /// not rejected here.
    /// </summary>
    [DataMember] public DateTime? SchutzBis { get; set; }
    [DataMember] public DateTime? VerabreichtAm { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// A null MitarbeiterID means no staff member is linked.
    /// </summary>
    [DataMember] public int? MitarbeiterID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mitarbeiter Mitarbeiter { get; set; }
    [DataMember, Browsable(false)] public virtual MedDat MedDat { get; set; }
    #endregion
  }
}
