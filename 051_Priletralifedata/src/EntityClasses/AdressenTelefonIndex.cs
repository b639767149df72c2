/*
 * Holds one indexed number belonging to an address: Nummer, at most 50 characters, filed under a
 * KommunikationFeldType in Feld. It is tied to a required AdresseID and, optionally, to a Firma
 * and a Person.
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
  /// AdressenTelefonIndex
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AdressenTelefonIndex : CommonEntityBase
  {
    #region Konstruktoren

    public AdressenTelefonIndex()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Required key to AdressenBase; the matching list on the address side is TelefonIndex.
    /// </summary>
    [DataMember] public int AdresseID { get; set; }
    [DataMember] public Raldero.Enums.KommunikationFeldType Feld { get; set; }
    /// <summary>
    /// FirmaID and PersonID are both nullable and independent, so either, both or neither may be
    /// set.
    /// </summary>
    [DataMember] public int? FirmaID { get; set; }
    [DataMember, StringLength(50)] public string Nummer { get; set; }
    [DataMember] public int? PersonID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual AdressenBase Adresse { get; set; }
    [DataMember, Browsable(false)] public virtual FirmenBase Firma { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    #endregion
  }
}
