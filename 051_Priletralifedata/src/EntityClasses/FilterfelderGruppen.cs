/*
 * Serializable link row joining a Filterfelder field to a FilterCategoriesBase category, which is
 * reached through the Gruppe member and keyed by GruppeID. Its type is the element type of the
 * FilterfelderGruppen lists on both ends, Eintrag holds a text value for the pairing, and no
 * member carries the Key attribute.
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
  /// FilterfelderGruppen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderGruppen : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderGruppen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int FilterfeldID { get; set; }
    [DataMember] public int GruppeID { get; set; }
    [DataMember] public string Eintrag { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    [DataMember, Browsable(false)] public virtual FilterCategoriesBase Gruppe { get; set; }
    #endregion
  }
}
