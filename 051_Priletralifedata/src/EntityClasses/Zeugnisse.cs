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
  /// Zeugnisse
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Zeugnisse : EntryBase
  {
    #region Konstruktoren

    public Zeugnisse()
    {
      // Both child lists start empty on new instances only.
      this.Pruefungsergebnis = new List<Pruefungsergebnisse>();
      this.Eintraege = new List<ZeugnisseEintraege>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Null until a date is stored; TeilnahmeverlaufID, in contrast, is a required int.
    /// </summary>
    [DataMember] public DateTime? Ausstellungsdatum { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int? InstitutID { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember, StringLength(100)] public string Zeugnisname { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Pruefungsergebnisse> Pruefungsergebnis { get; set; }
    [DataMember] public virtual List<ZeugnisseEintraege> Eintraege { get; set; }
    [DataMember, Browsable(false)] public virtual Kontakte Institut { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
