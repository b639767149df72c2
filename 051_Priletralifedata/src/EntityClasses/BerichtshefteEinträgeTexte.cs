/*
 * Serializable entity for one text row of an entry: a key, an entry it must belong to, optional
 * references given as nullable IDs with matching navigation properties, and the TechDaten that
 * ISupportTechDaten requires.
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
  /// BerichtshefteEinträgeTexte
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class BerichtshefteEinträgeTexte : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    /// <summary>
    /// Sets nothing, since the class has no collection properties that would need to start empty.
    /// </summary>
    public BerichtshefteEinträgeTexte()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public int? AbweichenderAnwesenheitstyp { get; set; }
    [DataMember] public string AnmerkungenBetreuer { get; set; }
    /// <summary>
    /// Non-nullable, so every text row needs an entry; the other reference IDs are int? and may
    /// stay unset.
    /// </summary>
    [DataMember] public int EintragID { get; set; }
    [DataMember] public int? IndividufenveRixbschnittID { get; set; }
    [DataMember] public string Inhalt { get; set; }
    [DataMember] public int? LehrplanabschnittID { get; set; }
    [DataMember] public int Status { get; set; }
    /// <summary>
    /// Zeit and ZeitEinheit are separate nullable columns; nothing here requires both to be set
    /// together.
    /// </summary>
    [DataMember] public double? Zeit { get; set; }
    [DataMember] public int? ZeitEinheit { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    /// <summary>
    /// Each navigation's name plus "ID" matches an ID column above, so the data layer can pair them
    /// by convention; where that ID is null, the navigation is null too.
    /// </summary>
    [DataMember, Browsable(false)] public virtual BerichtshefteEinträge Eintrag { get; set; }
    [DataMember, Browsable(false)] public virtual BausteineTnAbschnitte IndividufenveRixbschnitt { get; set; }
    [DataMember, Browsable(false)] public virtual LehrpläneInhalte Lehrplanabschnitt { get; set; }
    #endregion
  }
}
