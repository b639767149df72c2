/*
 * An academic school record that adds degree, academic title and study programme to the shared
 * SchuldatenBase fields such as key, dates and status. SchuldatenTeilnehmerID and the Schuldaten
 * navigation tie it to the parent record, whose Akademisch list holds it.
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
  /// SchuldatenAkademisch
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SchuldatenAkademisch : SchuldatenBase
  {
    #region Konstruktoren

    public SchuldatenAkademisch()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, StringLength(200)] public string Abschluss { get; set; }
    /// <summary>
    /// Capped at 100 characters, half the limit of Abschluss and Studiengang.
    /// </summary>
    [DataMember, StringLength(100)] public string AbschlussAkadGrad { get; set; }
    [DataMember] public int SchuldatenTeilnehmerID { get; set; }
    [DataMember, StringLength(200)] public string Studiengang { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Schuldaten Schuldaten { get; set; }
    #endregion
  }
}
