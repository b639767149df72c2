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
  /// ZielvereinbarungenInhalte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZielvereinbarungenInhalte : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public ZielvereinbarungenInhalte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Raw int; its meaning is decided by the code that reads it.
    /// </summary>
    [DataMember] public int Art { get; set; }
    [DataMember] public string Wert { get; set; }
    [DataMember] public int ZielvereinbarungID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Zielvereinbarungen Zielvereinbarung { get; set; }
    #endregion
  }
}
