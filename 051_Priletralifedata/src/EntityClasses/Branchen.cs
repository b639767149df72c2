/*
 * Branchen entity: an ID-keyed record with a name, two short code strings and a validity period,
 * which holds the list of Betriebe linked to it. Serialization uses DataContract reference
 * tracking, so a Betriebe that points back to its Branchen is written only once.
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
  /// Branchen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Branchen : CommonEntityBase
  {
    #region Konstruktoren

    public Branchen()
    {
      // Starts with an empty list, so code can add Betriebe without a null check.
      this.Betriebe = new List<Betriebe>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember, StringLength(500)] public string Bezeichnung { get; set; }
    [DataMember, StringLength(10)] public string CodeNr { get; set; }
    [DataMember, StringLength(10)] public string IsicCode { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Betriebe> Betriebe { get; set; }
    #endregion
  }
}
