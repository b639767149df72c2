/*
 * Holds one report for a participant's Teilnahmeverlauf, tied to a stored Dokumente record. It
 * carries kind, status, date, validity period, tags and a send lock, plus optional event ids for
 * the report and for its Rm data. Both parent ids are required. EnhancedProps caches the
 * BerichteEnhancedProperties parsed from Eigenschaften and rebuilds them only when the text's hash
 * changes.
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
using Priletra.life.data.EnhancedProperties;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// Berichte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Berichte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<BerichteEnhancedProperties>
  {
    #region Konstruktoren

    public Berichte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int Art { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    /// <summary>
    /// Non-nullable, so a new instance holds DateTime.MinValue until it is set.
    /// </summary>
    [DataMember] public DateTime Datum { get; set; }
    [DataMember] public int DokumentID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// EreignisID and RmEreignisID are independent nullable Guids; RmArt and RmBegruendung beside
    /// them are likewise optional.
    /// </summary>
    [DataMember] public Guid? EreignisID { get; set; }
    [DataMember] public int? RmArt { get; set; }
    [DataMember] public string RmBegruendung { get; set; }
    [DataMember] public Guid? RmEreignisID { get; set; }
    /// <summary>
    /// Sendesperre defaults to false on a new instance.
    /// </summary>
    [DataMember] public bool Sendesperre { get; set; }
    [DataMember] public int Status { get; set; }
    [DataMember] public string Tags { get; set; }
    [DataMember] public int TeilnahmeverlaufID { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }

    [NotMapped] int lastPropsStringHash = 0;
    [NotMapped] BerichteEnhancedProperties enhPropsCache = null;

    [NotMapped]
    public BerichteEnhancedProperties EnhancedProps
    {
      get
      {
        // Example: reading EnhancedProps twice without touching Eigenschaften calls
        // PropertyManager once and returns the same object both times.
        if (lastPropsStringHash != (Eigenschaften?.GetHashCode() ?? -1))
        {
          enhPropsCache = PropertyManager.GetEnhancedProperties<BerichteEnhancedProperties>(this);
          lastPropsStringHash = Eigenschaften?.GetHashCode() ?? -1;
        }
        return enhPropsCache;
      }
    }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Dokumente Dokument { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
