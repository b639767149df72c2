/*
 * Links a person to one participant filter category, with an optional participation, a running
 * number, remarks and a period. Teilnehmerfilter.Teilnehmer and Teilnahmeverlauf.Teilnehmergruppen
 * both list these rows, and each row points back through Kategorie and Teilnahmeverlauf.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.ValueTypeClasses;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse TN_FM_Teilnehmerfilter_Stamm
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class TeilnehmerfilterReg : CommonEntityBase
  {

    #region Konstruktoren

    public TeilnehmerfilterReg()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] [Key] public int ID { get; set; }

    /// <summary>
    /// Both this ID and PersonID are not nullable, so every row needs a category and a person.
    /// </summary>
    [DataMember] public int KategorieID { get; set; }

    [DataMember] public int PersonID { get; set; }

    /// <summary>
    /// Nullable, so a person can be in a category without a tie to any single participation;
    /// Teilnahmeverlauf then stays null.
    /// </summary>
    [DataMember] public int? TeilnahmeverlaufID { get; set; }

    /// <summary>
    /// Nullable, and nothing in this class assigns or checks the number.
    /// </summary>
    [DataMember] public int? LfdNr { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    /// <summary>
    /// Uses the same ZeitraumType that Teilnahmeverlauf uses for its own Zeitraum.
    /// </summary>
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Teilnehmerfilterkategorie" zu Teilnehmerfilter
    /// </summary>
    [DataMember, Browsable(false)] public virtual Teilnehmerfilter Kategorie { get; set; }
    /// <summary>
    /// Beziehung "TeilnehmerFilter" zu PersonenBase
    /// </summary>
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    /// <summary>
    /// Beziehung "Teilnehmerregistrierung" zu Teilnahmeverlauf
    /// </summary>
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
