/*
 * Defines a serializable record tied to one Teilnahmeverlauf and one Datum. It holds primary and
 * secondary variants of the Anwesenheitsschluessel and Planungsschluessel references, actual,
 * missing and planned minute counts, the source (Herkunft, HerkunftID) and last-change stamps.
 * AnwesenheitTnLetzteÄnderung converts implicitly into this type, and IsReference on the contract
 * lets shared objects such as the four schluessel references serialize once.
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
  /// AnwesenheitTn
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitTn : CommonEntityBase
  {
    #region Konstruktoren

    /// <summary>
    /// Texte starts as an empty list so that callers can add entries without a null check; the
    /// implicit conversion from AnwesenheitTnLetzteÄnderung replaces this list with the source's
    /// own list.
    /// </summary>
    public AnwesenheitTn()
    {
      this.Texte = new List<AnwesenheitTnTexte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public DateTime Datum { get; set; }
    [DataMember] public int Herkunft { get; set; }
    [DataMember] public int? AnwesenheitsschluesselID { get; set; }
    [DataMember] public int? AnwesenheitsschluesselSekundärID { get; set; }
    /// <summary>
    /// The minute counts are nullable, so a missing value stays distinct from zero minutes.
    /// </summary>
    [DataMember] public int? AwMinuten { get; set; }
    [DataMember] public int? AwMinutenSekundär { get; set; }
    [DataMember] public int? FehlMinuten { get; set; }
    [DataMember] public int? FehlMinutenSekundär { get; set; }
    [DataMember] public long? HerkunftID { get; set; }
    [DataMember] public DateTime LetzteAenderung { get; set; }
    [DataMember] public int LetzteAenderungUser { get; set; }
    [DataMember] public int? PlanAwMinuten { get; set; }
    [DataMember] public int? PlanAwMinutenSekundär { get; set; }
    [DataMember] public int? PlanungsschluesselID { get; set; }
    [DataMember] public int? PlanungsschluesselSekundärID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Four navigation properties share the Anwesenheitsschluessel type; by name each pairs with
    /// one of the nullable ID properties above.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Anwesenheitsschluessel { get; set; }
    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel AnwesenheitsschluesselSekundär { get; set; }
    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Planungsschluessel { get; set; }
    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel PlanungsschluesselSekundär { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    /// <summary>
    /// Texte is not hidden with Browsable(false), unlike the other navigation properties.
    /// </summary>
    [DataMember] public virtual List<AnwesenheitTnTexte> Texte { get; set; }
    #endregion
  }
}
