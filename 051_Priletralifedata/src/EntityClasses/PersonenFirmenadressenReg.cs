/*
 * Links a person to a company address as one registration row, holding both foreign keys, a
 * free-text note and a flag for whether that address is the person's correspondence address. The
 * Firmenadresse and Person navigations pair with FirmenadresseID and PersonID. IsReference on the
 * contract makes the serializer write a shared object once and refer to it afterwards, instead of
 * copying it.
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
  /// PersonenFirmenadressenReg
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class PersonenFirmenadressenReg : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public PersonenFirmenadressenReg()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember] public int FirmenadresseID { get; set; }
    /// <summary>
    /// This is a plain bool, so a row where it was never set reads as false rather than as unknown.
    /// </summary>
    [DataMember] public bool IstKorrespondenzanschrift { get; set; }
    [DataMember] public int PersonID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual FirmenAdressen Firmenadresse { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    #endregion
  }
}
