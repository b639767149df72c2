/*
 * Describes one medication entry in a MedDat record: drug, active substance, strength, dosage
 * split into four dose strings, prescription and discontinuation dates with optional doctor
 * address IDs, and its own created and modified stamps. Several short texts are capped at 20
 * characters by StringLength; DataAnnotations validation checks that limit, but the setters do
 * not.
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
  /// MedDatMedikation
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MedDatMedikation : EntryBase
  {
    #region Konstruktoren

    public MedDatMedikation()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// A null AbsetzungAm leaves the discontinuation date open; no check ties it to VerordnetAm.
    /// </summary>
    [DataMember] public DateTime? AbsetzungAm { get; set; }
    [DataMember] public int? AbsetzungArztAdressID { get; set; }
    [DataMember, StringLength(20)] public string BTM { get; set; }
    [DataMember] public bool Bedarfsmedikation { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// These audit fields are plain nullable members that whoever writes the entity must set;
    /// nothing in this class fills them.
    /// </summary>
    [DataMember] public DateTime? CreatedDom { get; set; }
    [DataMember] public int? CreatedUser { get; set; }
    [DataMember] public string DM { get; set; }
    [DataMember, StringLength(20)] public string Darreichungs_Formtyp { get; set; }
    [DataMember] public string Darreichungsform { get; set; }
    [DataMember] public bool Depotpraeparat { get; set; }
    [DataMember, StringLength(20)] public string Dosierung { get; set; }
    /// <summary>
    /// Dose values are strings, so an amount such as 0.5 is stored as text and is not parsed here.
    /// </summary>
    [DataMember] public string DosisA { get; set; }
    [DataMember] public string DosisF { get; set; }
    [DataMember] public string DosisM { get; set; }
    [DataMember] public string DosisN { get; set; }
    [DataMember, StringLength(20)] public string Einheitentyp { get; set; }
    [DataMember] public int MedDatTeilnehmerID { get; set; }
    [DataMember] public string Medikament { get; set; }
    [DataMember] public DateTime? ModifiedDom { get; set; }
    [DataMember] public int? ModifiedUser { get; set; }
    [DataMember] public string PZN { get; set; }
    [DataMember, StringLength(20)] public string Staerke { get; set; }
    [DataMember] public DateTime? VerordnetAm { get; set; }
    [DataMember] public int? VerordnungArztAdressID { get; set; }
    /// <summary>
    /// WarningSet is a plain bool, so a new entry starts as false.
    /// </summary>
    [DataMember] public bool WarningSet { get; set; }
    [DataMember, StringLength(100)] public string Wirkstoff { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual MedDat MedDat { get; set; }
    #endregion
  }
}
