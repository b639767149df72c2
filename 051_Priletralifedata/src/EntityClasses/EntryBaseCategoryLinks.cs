/*
 * Join row between an EntryCategories row and one entry. CategoryID is required, while
 * EintraegeBaseID and EntryBaseID are both nullable, so the same table can link a category to
 * either an EintraegeBase or an EntryBase.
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
  /// EntryBaseCategoryLinks
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EntryBaseCategoryLinks : CommonEntityBase
  {
    #region Konstruktoren

    public EntryBaseCategoryLinks()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public long ID { get; set; }
    [DataMember] public int CategoryID { get; set; }
    /// <summary>
    /// Nothing in this class makes the two IDs exclusive, so a row with both or neither set is not
    /// rejected here.
    /// </summary>
    [DataMember] public long? EintraegeBaseID { get; set; }
    [DataMember] public long? EntryBaseID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual EntryCategories Category { get; set; }
    [DataMember, Browsable(false)] public virtual EintraegeBase EintraegeBase { get; set; }
    [DataMember, Browsable(false)] public virtual EntryBase EntryBase { get; set; }
    #endregion
  }
}
