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
  /// ZeugnisseEintraege
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZeugnisseEintraege : EntryBase
  {
    #region Konstruktoren

    public ZeugnisseEintraege()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(50)] public string Eintrag { get; set; }
    [DataMember] public int FachID { get; set; }
    /// <summary>
    /// Nullable, so an entry may carry only its text without a Wertung.
    /// </summary>
    [DataMember] public double? Wertung { get; set; }
    [DataMember] public long ZeugnisID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual ZeugnisseFaecher Fach { get; set; }
    [DataMember, Browsable(false)] public virtual Zeugnisse Zeugnis { get; set; }
    #endregion
  }
}
