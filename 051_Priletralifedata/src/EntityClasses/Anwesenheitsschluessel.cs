/*
 * Defines an Anwesenheitsschluessel: a Bezeichnung, a two-character Symbol, foreground and
 * background colour strings, a Reihenfolge, a set of Ist flags, emaw names and an optional
 * SummenID grouping. Many other rows refer to a key, so the constructor seeds each inverse
 * collection with an empty list. AnwesenheitsschluesselMandanten and
 * AnwesenheitsschluesselMassnahmen derive from this class. They inherit all these columns and
 * collections, and each can also point at a base key through its own AnwesenheitsschluesselID.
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
  /// Anwesenheitsschluessel
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Anwesenheitsschluessel : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Anwesenheitsschluessel()
    {
      // AnwesenheitTn is reached through four separate navigations: AnwesenheitTn,
      // AnwesenheitTnSek, AnwesenheitTnPlanung and PlanungTnSek. AnwesenheitTnLetzteÄnderung is
      // reached through four more. Each is its own relationship, so one row can show up in several
      // lists of the same key.
      this.AnwesenheitTn = new List<AnwesenheitTn>();
      this.AnwesenheitTnSek = new List<AnwesenheitTn>();
      this.AnwesenheitTnPlanung = new List<AnwesenheitTn>();
      this.PlanungTnSek = new List<AnwesenheitTn>();
      this.AnwesenheitTnLÄ = new List<AnwesenheitTnLetzteÄnderung>();
      this.AnwesenheitTnSekLÄ = new List<AnwesenheitTnLetzteÄnderung>();
      this.AnwesenheitTnPlanungLÄ = new List<AnwesenheitTnLetzteÄnderung>();
      this.PlanungTnSekLÄ = new List<AnwesenheitTnLetzteÄnderung>();
      // These lists hold derived-type rows that point back at this key; those rows are themselves
      // Anwesenheitsschluessel instances.
      this.AnwesenheitsschluesselMandanten = new List<AnwesenheitsschluesselMandanten>();
      this.AnwesenheitsschluesselMassnahmen = new List<AnwesenheitsschluesselMassnahmen>();
      this.AnwesenheitsschluesselVorlagen = new List<AnwesenheitsschluesselVorlagen>();
      this.Zeiterfassungsarten = new List<Zeiterfassungsarten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Colours are plain strings of at most 20 characters; no format is checked here.
    /// </summary>
    [DataMember, StringLength(20)] public string FarbeHintergrund { get; set; }
    [DataMember, StringLength(20)] public string FarbeVordergrund { get; set; }
    [DataMember] public bool IstBamfParagraph14 { get; set; }
    [DataMember] public bool IstEmawRelevant { get; set; }
    /// <summary>
    /// The IstFk flags are independent booleans, so several may be true at once.
    /// </summary>
    [DataMember] public bool IstFkEntschuldigt { get; set; }
    [DataMember] public bool IstFkKrank { get; set; }
    [DataMember] public bool IstFkSonstige { get; set; }
    [DataMember] public bool IstFkUnentschuldigt { get; set; }
    [DataMember] public bool IstFkUrlaub { get; set; }
    [DataMember] public bool IstPlanung { get; set; }
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// Nullable; when set, it names the AnwesenheitsschluesselSummen row reached through Summen,
    /// whose own list holds every key that points at it.
    /// </summary>
    [DataMember] public Nullable<int> SummenID { get; set; }
    /// <summary>
    /// At most two characters under StringLength.
    /// </summary>
    [DataMember, StringLength(2)] public string Symbol { get; set; }
    [DataMember, StringLength(128)] public string emawName { get; set; }
    [DataMember, StringLength(128)] public string emawNamePlanung { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AnwesenheitTn> AnwesenheitTn { get; set; }
    [DataMember] public virtual List<AnwesenheitTn> AnwesenheitTnSek { get; set; }
    [DataMember] public virtual List<AnwesenheitTn> AnwesenheitTnPlanung { get; set; }
    [DataMember] public virtual List<AnwesenheitTn> PlanungTnSek { get; set; }
    [DataMember] public virtual List<AnwesenheitTnLetzteÄnderung> AnwesenheitTnLÄ { get; set; }
    [DataMember] public virtual List<AnwesenheitTnLetzteÄnderung> AnwesenheitTnSekLÄ { get; set; }
    [DataMember] public virtual List<AnwesenheitTnLetzteÄnderung> AnwesenheitTnPlanungLÄ { get; set; }
    [DataMember] public virtual List<AnwesenheitTnLetzteÄnderung> PlanungTnSekLÄ { get; set; }
    [DataMember, Browsable(false)] public virtual AnwesenheitsschluesselSummen Summen { get; set; }
    [DataMember] public virtual List<AnwesenheitsschluesselMandanten> AnwesenheitsschluesselMandanten { get; set; }
    [DataMember] public virtual List<AnwesenheitsschluesselMassnahmen> AnwesenheitsschluesselMassnahmen { get; set; }
    [DataMember] public virtual List<AnwesenheitsschluesselVorlagen> AnwesenheitsschluesselVorlagen { get; set; }
    [DataMember] public virtual List<Zeiterfassungsarten> Zeiterfassungsarten { get; set; }
    #endregion
  }
}
