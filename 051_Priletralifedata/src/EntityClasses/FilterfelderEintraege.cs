/*
 * Serializable row for one entry of a Filterfelder field, reached from the field's Eintraege list
 * and pointing back through Filterfeld. Reihenfolge is a plain integer for ordering the entries of
 * a field.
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
  /// FilterfelderEintraege
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderEintraege : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderEintraege()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Capped at 100 characters by validation, shorter than the unbounded Eintrag text of the value
    /// rows.
    /// </summary>
    [DataMember, StringLength(100)] public string Eintrag { get; set; }
    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public int Reihenfolge { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    #endregion
  }
}
