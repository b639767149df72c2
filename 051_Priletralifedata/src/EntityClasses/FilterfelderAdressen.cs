/*
 * Serializable row holding the text value that one Filterfelder field has for one address, keyed
 * by its own ID. AdresseID and FilterfeldID carry the keys, Adresse and Filterfeld the objects;
 * both kinds are plain properties, so changing one never changes the other.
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
  /// FilterfelderAdressen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class FilterfelderAdressen : CommonEntityBase
  {
    #region Konstruktoren

    public FilterfelderAdressen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int AdresseID { get; set; }
    /// <summary>
    /// Unbounded text; no length limit is declared here.
    /// </summary>
    [DataMember] public string Eintrag { get; set; }
    [DataMember] public int FilterfeldID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual AdressenBase Adresse { get; set; }
    [DataMember, Browsable(false)] public virtual Filterfelder Filterfeld { get; set; }
    #endregion
  }
}
