/*
 * Serializable row holding the text value of one Filterfelder field for one Auftraege record. None
 * of its members carries the Key attribute, unlike the rows that have their own ID; AuftragID and
 * FilterfeldID are its only identifiers.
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
  /// FilterfelderAufträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderAufträge : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderAufträge()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int AuftragID { get; set; }
    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    /// <summary>
    /// Back-reference to the Filterfelder that lists this row in FilterfelderAufträge.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    #endregion
  }
}
