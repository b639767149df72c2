/*
 * DokumentPfade entity: a named path entry that belongs to one Dokumentkategorien row through
 * DokumentkategorienId and lists the Dokumente attached to it. Reference-tracking DataContract
 * serialization lets the category, the path and its documents point at each other without being
 * duplicated.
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
  /// DokumentPfade
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class DokumentPfade : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public DokumentPfade()
    {
      this.Dokumente = new List<Dokumente>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(255)] public string Bezeichnung { get; set; }
    [DataMember] public int DokumentkategorienId { get; set; }
    [DataMember] public int L { get; set; }
    /// <summary>
    /// Nullable, so a missing value stays distinct from 0.
    /// </summary>
    [DataMember] public long? LinkArt { get; set; }
    [DataMember] public int R { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Browsable(false) hides this navigation from property grids; DokumentkategorienId above holds
    /// the same link as a plain value.
    /// </summary>
    [DataMember, Browsable(false)] public virtual Dokumentkategorien Dokumentkategorien { get; set; }
    [DataMember] public virtual List<Dokumente> Dokumente { get; set; }
    #endregion
  }
}
