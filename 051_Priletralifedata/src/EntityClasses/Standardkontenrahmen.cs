/*
 * Holds the root of a Standardkontenrahmen: name, short code and validity period, plus four child
 * collections. The Funktionen, BWA, Konten and Wirtschaftsjahre classes each refer back to this
 * root, so the root owns the lists and the children carry the parent reference.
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
  /// Standardkontenrahmen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Standardkontenrahmen : CommonEntityBase
  {
    #region Konstruktoren

    public Standardkontenrahmen()
    {
      // All four lists are created here so a new Kontenrahmen never starts with a null collection.
      // Deserialization bypasses the constructor, so a payload that omits a list leaves it null.
      this.Funktionen = new List<StandardkontenrahmenFunktionen>();
      this.Bilanzposten = new List<StandardkontenrahmenBWA>();
      this.Konten = new List<StandardkontenrahmenKonten>();
      this.Wirtschaftsjahre = new List<Wirtschaftsjahre>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bezeichnung { get; set; }
    /// <summary>
    /// StringLength(50) bounds Kuerzel to 50 characters under DataAnnotations validation.
    /// </summary>
    [DataMember, StringLength(50)] public string Kuerzel { get; set; }
    [DataMember] public ZeitraumType Gültigkeit { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<StandardkontenrahmenFunktionen> Funktionen { get; set; }
    /// <summary>
    /// The member name differs from its element type: Bilanzposten holds StandardkontenrahmenBWA
    /// objects.
    /// </summary>
    [DataMember] public virtual List<StandardkontenrahmenBWA> Bilanzposten { get; set; }
    [DataMember] public virtual List<StandardkontenrahmenKonten> Konten { get; set; }
    [DataMember] public virtual List<Wirtschaftsjahre> Wirtschaftsjahre { get; set; }
    #endregion
  }
}
