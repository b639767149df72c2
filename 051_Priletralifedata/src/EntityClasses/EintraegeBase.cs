/*
 * Shared base of the documentation entry types. Each row has a long ID, belongs to one
 * Teilnahmeverlauf, may sit under a parent EntryBase, and carries a date, text, topic, effort and
 * visibility. Subclasses add their own fields on top. Categories are assigned through
 * EntryBaseCategoryLinks rows whose EintraegeBaseID points here.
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
  /// EintraegeBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EintraegeBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public EintraegeBase()
    {
      // Empty list up front, so categories can be added without a null check.
      this.Categories = new List<EntryBaseCategoryLinks>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public long ID { get; set; }
    /// <summary>
    /// Effort is nullable but its unit is not, so a unit value exists even when no effort is
    /// recorded.
    /// </summary>
    [DataMember] public int? Aufwand { get; set; }
    [DataMember] public int AufwandEinheit { get; set; }
    [DataMember] public DateTime Datum { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Eintrag { get; set; }
    [DataMember] public int? LeistungID { get; set; }
    [DataMember] public long? ParentEntryID { get; set; }
    [DataMember] public int? Sichtbarkeit { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember, StringLength(500)] public string Thema { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Typed as EntryBase, not EintraegeBase: the parent is an EntryBase item, whose
    /// Dokumentationseinträge list holds its child entries.
    /// </summary>
    [DataMember, Browsable(false)] public virtual EntryBase ParentEntry { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    [DataMember] public virtual List<EntryBaseCategoryLinks> Categories { get; set; }
    [DataMember, Browsable(false)] public virtual HandlungsbedarfType Handlungsbedarf { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    #endregion
  }
}
