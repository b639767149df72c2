/*
 * Stores one diagnosis in a MedDat record with a name limited to 256 characters, remarks and an
 * integer Erkrankungsart. It links to its parent both through MedDatTeilnehmerID and through the
 * MedDat navigation.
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
  /// MedDatDiagnosen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MedDatDiagnosen : EntryBase
  {
    #region Konstruktoren

    public MedDatDiagnosen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(256)] public string Bezeichnung { get; set; }
    /// <summary>
    /// This is a plain int, so an unset Erkrankungsart reads as 0, and its range is not checked
    /// here.
    /// </summary>
    [DataMember] public int Erkrankungsart { get; set; }
    [DataMember] public int MedDatTeilnehmerID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual MedDat MedDat { get; set; }
    #endregion
  }
}
