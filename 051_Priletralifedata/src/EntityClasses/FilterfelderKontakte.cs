/*
 * Serializable row holding the text value one Filterfelder field has for one Kontakte record.
 * FilterfeldID and KontaktID identify the pair, while Filterfeld and Kontakt hold the objects; the
 * class keeps no link between a key and its object, and no member carries the Key attribute.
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
  /// FilterfelderKontakte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderKontakte : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderKontakte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public int KontaktID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    [DataMember, Browsable(false)] public virtual Kontakte Kontakt { get; set; }
    #endregion
  }
}
