/*
 * A vocational school record that adds final class, group and teacher to the SchuldatenBase
 * fields. It is linked to its parent record by SchuldatenTeilnehmerID and the Schuldaten
 * navigation, and it sits in the parent's Beruflich list. It carries the same three text fields as
 * SchuldatenAllgemein, but no Klasse.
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
  /// SchuldatenBeruflich
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchuldatenBeruflich : SchuldatenBase
  {
    #region Konstruktoren

    public SchuldatenBeruflich()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, StringLength(50)] public string Abschlussklasse { get; set; }
    [DataMember, StringLength(200)] public string Gruppe { get; set; }
    [DataMember, StringLength(200)] public string Lehrer { get; set; }
    [DataMember] public int SchuldatenTeilnehmerID { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Schuldaten Schuldaten { get; set; }
    #endregion
  }
}
