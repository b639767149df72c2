/*
 * Records one action within a participant's VitaCheck category. It holds action text, a result, a
 * place, period text and an optional status, and it derives from EntryBase.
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
  /// VitaCheckTnAktionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class VitaCheckTnAktionen : EntryBase
  {
    #region Konstruktoren

    public VitaCheckTnAktionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Aktion { get; set; }
    [DataMember] public string Ergebnis { get; set; }
    [DataMember, StringLength(200)] public string Ort { get; set; }
    /// <summary>
    /// StatusID is nullable, so an action may carry no status. VitaCheckTnKategorieID is required
    /// and ties each action to one category.
    /// </summary>
    [DataMember] public int? StatusID { get; set; }
    [DataMember] public int VitaCheckTnKategorieID { get; set; }
    /// <summary>
    /// Zeitraum here is a string of up to 100 characters, not a ZeitraumType as on other classes,
    /// so it holds free text.
    /// </summary>
    [DataMember, StringLength(100)] public string Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual VitaCheckVorlagenStatus Status { get; set; }
    [DataMember, Browsable(false)] public virtual VitaCheckTnKategorien Kategorie { get; set; }
    #endregion
  }
}
