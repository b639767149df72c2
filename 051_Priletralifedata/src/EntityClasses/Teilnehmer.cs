using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  ///  Objektklasse Personen_Stamm
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public class Teilnehmer : PersonenBase, IImportable, ISupportsEnhancedProperties
  {

    #region Konstruktoren

    /// <summary>
    /// Nothing to create: this type declares no collections of its own.
    /// </summary>
    public Teilnehmer()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften
    [NotMapped] public string ImportName => "Teilnehmer";
    /// <summary>
    /// Shares the "Personen" import category with TeilnehmerEmawDaten.
    /// </summary>
    [NotMapped] public string ImportCategory => "Personen";
    /// <summary>
    /// Not nullable, so every Teilnehmer belongs to one Mandant.
    /// </summary>
    [DataMember] public int MandantenID { get; set; }

    /// <summary>
    /// The flag is separate from the nullable date and the user string, so either of those can be
    /// null whatever the flag says.
    /// </summary>
    [DataMember] public bool Geschreddert { get; set; }
    [DataMember] public DateTime? GeschreddertDatum { get; set; }
    [DataMember] public string GeschreddertUser { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Beziehung "Mandanten2" zu Mandanten
    /// </summary>
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    /// <summary>
    /// Beziehung "IstPerson" zu PersonenBase
    /// </summary>
    [DataMember, Browsable(false)] public virtual TeilnehmerInfos Zusatzinfos { get; set; }
    #endregion
  }
}
