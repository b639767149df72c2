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
  /// ZielvereinbarungenFoerderbedarf
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZielvereinbarungenFoerderbedarf : CommonEntityBase
  {
    #region Konstruktoren

    public ZielvereinbarungenFoerderbedarf()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Nullable&lt;int&gt; is the same type as int? used in the other classes.
    /// </summary>
    [DataMember] public Nullable<int> AlternativeID { get; set; }
    [DataMember] public Nullable<int> BasiskompetenzID { get; set; }
    [DataMember] public string Inhalt { get; set; }
    [DataMember] public int Inhaltstyp { get; set; }
    /// <summary>
    /// Required int, so every row carries its parent's key.
    /// </summary>
    [DataMember] public int ZielvereinbarungID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Kompetenzen Basiskompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual Zielvereinbarungen Zielvereinbarung { get; set; }
    #endregion
  }
}
