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
  /// ZielvereinbarungenAufgaben
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class ZielvereinbarungenAufgaben : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public ZielvereinbarungenAufgaben()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AlternativeID { get; set; }
    [DataMember] public string Aufgabe { get; set; }
    [DataMember] public int Ausfuehrender { get; set; }
    [DataMember] public int? BasiskompetenzID { get; set; }
    [DataMember] public string Ergebnis { get; set; }
    /// <summary>
    /// Plain int; nothing here keeps it unique or gap-free within one Zielvereinbarung, so code
    /// that sorts by it has to cope with ties.
    /// </summary>
    [DataMember] public int Reihenfolge { get; set; }
    /// <summary>
    /// Nullable, so a task can exist without a Status value.
    /// </summary>
    [DataMember] public int? Status { get; set; }
    [DataMember] public int ZielvereinbarungID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Kompetenzen Basiskompetenz { get; set; }
    [DataMember, Browsable(false)] public virtual Zielvereinbarungen Zielvereinbarung { get; set; }
    #endregion
  }
}
