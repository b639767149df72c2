/*
 * A general school record that adds final class, teacher, class and group to the shared
 * SchuldatenBase fields. It belongs to the parent record through SchuldatenTeilnehmerID and the
 * Schuldaten navigation, and it sits in that parent's Allgemein list.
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
  /// SchuldatenAllgemein
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchuldatenAllgemein : SchuldatenBase
  {
    #region Konstruktoren

    public SchuldatenAllgemein()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember] public int SchuldatenTeilnehmerID { get; set; }
    /// <summary>
    /// Abschlussklasse and Klasse allow 50 characters, and Lehrer and Gruppe allow 200; longer
    /// values fail StringLength validation.
    /// </summary>
    [DataMember, StringLength(50)] public string Abschlussklasse { get; set; }
    [DataMember, StringLength(200)] public string Lehrer { get; set; }
    [DataMember, StringLength(50)] public string Klasse { get; set; }
    [DataMember, StringLength(200)] public string Gruppe { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Schuldaten Schuldaten { get; set; }
    #endregion
  }
}
