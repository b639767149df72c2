/*
 * Entry subtype that adds only a free-text Bemerkungen field to everything EintraegeBase holds,
 * including its key, date, text, categories and parent entry.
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
  /// EintraegeAusbildungsdoku
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EintraegeAusbildungsdoku : EintraegeBase
  {
    #region Konstruktoren

    public EintraegeAusbildungsdoku()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    /// <summary>
    /// Unlike Thema in the base class, this field has no StringLength limit, so data annotations do
    /// not check its length.
    /// </summary>
    [DataMember] public string Bemerkungen { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
