/*
 * A case record that extends PersonenBase with a label of up to 200 characters and a required
 * owning client. Mandanten.Fälle is the reverse list.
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
  /// Fälle
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Fälle : PersonenBase
  {
    #region Konstruktoren

    public Fälle()
    {
      this.PersonenBeziehungen = new List<Beziehungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, StringLength(200)] public string Fallbezeichnung { get; set; }
    /// <summary>
    /// MandantID is non-nullable, so every case must name a client. A new instance holds 0 until it
    /// is assigned.
    /// </summary>
    [DataMember] public int MandantID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// PersonenBeziehungen is created empty by the constructor, so relationships can be added right
    /// away.
    /// </summary>
    [DataMember] public virtual List<Beziehungen> PersonenBeziehungen { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
