/*
 * Generic link between two entries, stored as a parent ID and a child ID, each paired with a type
 * code, plus a status and remarks. There are no navigation properties, so callers must resolve
 * each end from its type code and ID themselves.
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
  /// EntryLinks
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EntryLinks : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public EntryLinks()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int Id { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// The child and parent IDs are nullable but their type codes are not, so a link end can have a
    /// type with no ID.
    /// </summary>
    [DataMember] public int? ChildEntryId { get; set; }
    [DataMember] public int ChildEntryType { get; set; }
    [DataMember] public int? ParentEntryId { get; set; }
    [DataMember] public int ParentEntryType { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    #endregion
  }
}
