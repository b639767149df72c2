/*
 * A participant's instance of a social-analysis profile, built on EntryBase. It links to its
 * template through ProfilID and Profil, and to a participation history through TeilnahmeverlaufID
 * and Teilnahmeverlauf. Its answers sit in SozialanalyseTnProfileAntworten, which the constructor
 * starts empty. With IsReference, each answer's back-reference serializes as a reference to this
 * same object.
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
  /// SozialanalyseTnProfile
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SozialanalyseTnProfile : EntryBase
  {
    #region Konstruktoren

    public SozialanalyseTnProfile()
    {
      this.SozialanalyseTnProfileAntworten = new List<SozialanalyseTnProfileAntworten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Art and ProfilID are required ints, so both read 0 when never set.
    /// </summary>
    [DataMember] public int Art { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    [DataMember] public int ProfilID { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<SozialanalyseTnProfileAntworten> SozialanalyseTnProfileAntworten { get; set; }
    [DataMember, Browsable(false)] public virtual Sozialanalyseprofile Profil { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
