/*
 * Extends PersonenBase with an optional LsbId, the owning Mandanten ID, a pass number of up to 50
 * characters, and a list of MitgliederFunktionen whose Mitglied property points back here.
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
  /// Mitglieder
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Mitglieder : PersonenBase
  {
    #region Konstruktoren

    public Mitglieder()
    {
      // The base constructor has already created the PersonenBase lists; only Funktionen is added
      // here, and it starts empty.
      this.Funktionen = new List<MitgliederFunktionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int? LsbId { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember, StringLength(50)] public string SpielerpassNr { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<MitgliederFunktionen> Funktionen { get; set; }
    #endregion
  }
}
