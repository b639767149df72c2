/*
 * Parent item for documentation entries: a named record with a long key, a visibility value, an
 * optional completion percentage and a property string. It holds the EintraegeBase rows whose
 * ParentEntryID points to it, along with its own category links.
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
  /// EntryBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EntryBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public EntryBase()
    {
      // Both lists start empty, so children and categories can be added without null checks.
      this.Dokumentationseinträge = new List<EintraegeBase>();
      this.Categories = new List<EntryBaseCategoryLinks>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public long ID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Nullable: null means no completion value is recorded, and this class applies no range check.
    /// </summary>
    [DataMember] public double? ErledigungProzent { get; set; }
    [DataMember, StringLength(500)] public string Name { get; set; }
    [DataMember] public int? Sichtbarkeit { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<EintraegeBase> Dokumentationseinträge { get; set; }
    [DataMember] public virtual List<EntryBaseCategoryLinks> Categories { get; set; }
    [DataMember, Browsable(false)] public virtual HandlungsbedarfType Handlungsbedarf { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    #endregion
  }
}
