/*
 * One answer within a participant's social-analysis profile: the answer text, the indicator it
 * answers and an optional int Sichtbarkeit2. IndikatorID pairs with the Indikator navigation, and
 * ProfilID pairs with Profil. Profil leads back to the owning SozialanalyseTnProfile, whose answer
 * list holds this row.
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
  /// SozialanalyseTnProfileAntworten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SozialanalyseTnProfileAntworten : EntryBase
  {
    #region Konstruktoren

    public SozialanalyseTnProfileAntworten()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Antwort { get; set; }
    [DataMember] public int IndikatorID { get; set; }
    [DataMember] public long ProfilID { get; set; }
    /// <summary>
    /// Nullable, so an answer can leave Sichtbarkeit2 unset.
    /// </summary>
    [DataMember] public int? Sichtbarkeit2 { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual SozialanalyseprofileIndikatoren Indikator { get; set; }
    [DataMember, Browsable(false)] public virtual SozialanalyseTnProfile Profil { get; set; }
    #endregion
  }
}
