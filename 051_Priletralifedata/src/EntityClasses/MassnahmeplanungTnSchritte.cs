/*
 * Stores one step of a MassnahmeplanungTn plan, with its own topic, content, methods, status and
 * period, plus a LinkArt/LinkID pair and a back reference to the parent plan.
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
  /// MassnahmeplanungTnSchritte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class MassnahmeplanungTnSchritte : EntryBase
  {
    #region Konstruktoren

    public MassnahmeplanungTnSchritte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public string Inhalt { get; set; }
    [DataMember] public int LinkArt { get; set; }
    [DataMember] public int LinkID { get; set; }
    /// <summary>
    /// Declared as long, a 64-bit key; it is held apart from the Massnahmeplanung navigation and is
    /// not synchronised with it in this class.
    /// </summary>
    [DataMember] public long MassnahmeplanungID { get; set; }
    [DataMember] public string Methoden { get; set; }
    [DataMember] public int? Status { get; set; }
    [DataMember, StringLength(100)] public string Thema { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual MassnahmeplanungTn Massnahmeplanung { get; set; }
    #endregion
  }
}
