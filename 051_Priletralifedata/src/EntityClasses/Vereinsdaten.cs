/*
 * Holds association data for one FirmenBase record: registration flags, dates, numbers and the
 * association year. Lists collect its contributions, its budget rows and the sports it offers.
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
  /// Vereinsdaten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Vereinsdaten : CommonEntityBase, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Vereinsdaten()
    {
      this.Beiträge = new List<Beiträge>();
      this.Haushalt = new List<Haushalt>();
      this.VereinsdatenSportarten = new List<VereinsdatenSportarten>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Beitragsjahr is stored as a string, not a number, while the association year itself is the
    /// ZeitraumType Vereinsjahr.
    /// </summary>
    [DataMember] public string Beitragsjahr { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// Gemeinnützig is bool?, so an unknown status stays null. IstEingetragen is a plain bool that
    /// defaults to false.
    /// </summary>
    [DataMember] public bool? Gemeinnützig { get; set; }
    [DataMember] public bool IstEingetragen { get; set; }
    [DataMember] public DateTime? Konstituierungsdatum { get; set; }
    /// <summary>
    /// LsbVereinsnummer and Steuernummer are both capped at 10 characters.
    /// </summary>
    [DataMember, StringLength(10)] public string LsbVereinsnummer { get; set; }
    /// <summary>
    /// MitgliedsnummerStart is a required int and is 0 on a new instance.
    /// </summary>
    [DataMember] public int MitgliedsnummerStart { get; set; }
    [DataMember] public DateTime? Organisationsdatum { get; set; }
    [DataMember, StringLength(10)] public string Steuernummer { get; set; }
    [DataMember] public int? VereinID { get; set; }
    [DataMember] public int? Vereinsart { get; set; }
    [DataMember] public ZeitraumType Vereinsjahr { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Beiträge> Beiträge { get; set; }
    [DataMember] public virtual List<Haushalt> Haushalt { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Verein { get; set; }
    [DataMember] public virtual List<VereinsdatenSportarten> VereinsdatenSportarten { get; set; }
    #endregion
  }
}
