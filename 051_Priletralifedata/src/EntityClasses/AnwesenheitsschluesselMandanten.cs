/*
 * Specialises Anwesenheitsschluessel per Mandant, inheriting every base column and collection. It
 * adds an optional MandantID, an optional link to another base key through
 * AnwesenheitsschluesselID, AUB, AUB-Folge, AUB-Kindkrank and Urlaub flags, and Untermenue.
 * ISupportOptionalClientReference matches the nullable MandantID.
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
  /// AnwesenheitsschluesselMandanten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AnwesenheitsschluesselMandanten : Anwesenheitsschluessel, ISupportOptionalClientReference
  {
    #region Konstruktoren

    public AnwesenheitsschluesselMandanten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Nullable reference into the base type: a row of this class, itself an
    /// Anwesenheitsschluessel, can point at another key, which lists it in
    /// AnwesenheitsschluesselMandanten.
    /// </summary>
    [DataMember] public int? AnwesenheitsschluesselID { get; set; }
    [DataMember] public bool IstAUBFolgeSchlüssel { get; set; }
    [DataMember] public bool IstAUBKindkrankSchlüssel { get; set; }
    [DataMember] public bool IstAUBSchlüssel { get; set; }
    [DataMember] public bool IstUrlaubSchlüssel { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public bool Untermenue { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Anwesenheitsschluessel { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
