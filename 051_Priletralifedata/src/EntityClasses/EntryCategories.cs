/*
 * Category definition owned by one Mandanten row through a required MandantID, with a name,
 * description, colour text and property string. Its Links list holds the EntryBaseCategoryLinks
 * rows that attach it to entries. The Programm properties are independent booleans, one per flag.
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
  /// EntryCategories
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class EntryCategories : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference
  {
    #region Konstruktoren

    public EntryCategories()
    {
      // Starts empty, so links can be added without a null check.
      this.Links = new List<EntryBaseCategoryLinks>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember, StringLength(100)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(50)] public string Farbe { get; set; }
    [DataMember] public int MandantID { get; set; }
    /// <summary>
    /// Nullable long, so an unset value differs from 0.
    /// </summary>
    [DataMember] public long? Nutzung { get; set; }
    [DataMember] public bool ProgrammAce { get; set; }
    [DataMember] public bool ProgrammDokumente { get; set; }
    [DataMember] public bool ProgrammFinanzen { get; set; }
    [DataMember] public bool ProgrammNote { get; set; }
    [DataMember] public bool ProgrammOrganisation { get; set; }
    [DataMember] public bool ProgrammQualifizierung { get; set; }
    [DataMember] public bool ProgrammWorx { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<EntryBaseCategoryLinks> Links { get; set; }
    /// <summary>
    /// Browsable(false) hides this navigation from property grids; MandantID above holds the same
    /// link as a plain value.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
