/*
 * Holds contact, address, bank and communication details for a person who has no registered
 * account, plus the LostFoundObjects linked to that person. Unlike most classes here it carries no
 * TechDaten or Eigenschaften, and it contains no behaviour beyond starting the collection empty.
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
  /// UnregisteredUsers
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class UnregisteredUsers : CommonEntityBase
  {
    #region Konstruktoren

    public UnregisteredUsers()
    {
      // Starts empty so objects can be attached to a new record at once; deserialization bypasses
      // this, leaving null if the payload lacks the list.
      this.LostFoundObjects = new List<LostFoundObjects>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string City { get; set; }
    [DataMember] public string Country { get; set; }
    /// <summary>
    /// Most text fields here carry no StringLength, so only IBAN is bounded by validation.
    /// </summary>
    [DataMember] public string Email { get; set; }
    [DataMember] public string Firstname { get; set; }
    /// <summary>
    /// StringLength(40) limits IBAN to 40 characters; the class does no further format or checksum
    /// check.
    /// </summary>
    [DataMember, StringLength(40)] public string IBAN { get; set; }
    [DataMember] public string Language { get; set; }
    [DataMember] public string Lastname { get; set; }
    [DataMember] public string Mobilephone { get; set; }
    [DataMember] public string Phone { get; set; }
    [DataMember] public string PostalCode { get; set; }
    /// <summary>
    /// Required int that reads 0 when unset, while SecondaryCommunicationType is nullable and can
    /// be left empty.
    /// </summary>
    [DataMember] public int PrimaryCommunicationType { get; set; }
    [DataMember] public int? SecondaryCommunicationType { get; set; }
    /// <summary>
    /// Stored as a plain int with no range check in this class.
    /// </summary>
    [DataMember] public int Sex { get; set; }
    [DataMember] public string State { get; set; }
    [DataMember] public string Street { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<LostFoundObjects> LostFoundObjects { get; set; }
    #endregion
  }
}
