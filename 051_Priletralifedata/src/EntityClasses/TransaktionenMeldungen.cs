/*
 * Holds one message attached to a Transaktionen row: its identifier, a short text, an optional
 * long description, a sequence number and a visibility flag. It is a flat child record whose
 * single reference leads back to the owning Transaktion.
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
  /// TransaktionenMeldungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class TransaktionenMeldungen : CommonEntityBase
  {
    #region Konstruktoren

    public TransaktionenMeldungen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember, StringLength(100)] public string Kennung { get; set; }
    /// <summary>
    /// Meldung is capped at 250 characters under validation, while Beschreibung has no limit and
    /// suits longer text.
    /// </summary>
    [DataMember, StringLength(250)] public string Meldung { get; set; }
    /// <summary>
    /// A long rather than an int, so sequence values beyond the int range fit.
    /// </summary>
    [DataMember] public long Sequenz { get; set; }
    /// <summary>
    /// A plain bool, so a new or incompletely deserialized Meldung reads false until set.
    /// </summary>
    [DataMember] public bool Sichtbar { get; set; }
    [DataMember] public int TransaktionID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Transaktionen Transaktion { get; set; }
    #endregion
  }
}
