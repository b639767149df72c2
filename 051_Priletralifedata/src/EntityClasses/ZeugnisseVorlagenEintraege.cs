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
  /// ZeugnisseVorlagenEintraege
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZeugnisseVorlagenEintraege : CommonEntityBase
  {
    #region Konstruktoren

    public ZeugnisseVorlagenEintraege()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int FachID { get; set; }
    [DataMember] public int ZeugnisvorlageID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual ZeugnisseFaecher Fach { get; set; }
    [DataMember, Browsable(false)] public virtual ZeugnisseVorlagen Zeugnisvorlage { get; set; }
    #endregion
  }
}
