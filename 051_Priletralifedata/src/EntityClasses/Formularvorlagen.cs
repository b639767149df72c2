/*
 * Describes a form template that Formulare records point back to through FormularvorlageID,
 * together with a validity period, a version label and a help link. MandantID is nullable,
 * matching ISupportOptionalClientReference. A template is either bound to one client, whose
 * Formularvorlagen list then holds it, or left unbound.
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
  /// Formularvorlagen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Formularvorlagen : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Formularvorlagen()
    {
      this.Formulare = new List<Formulare>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public int DokumentID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public string Hilfelink { get; set; }
    /// <summary>
    /// IstIntern and Modus default to false and 0 on a new template.
    /// </summary>
    [DataMember] public bool IstIntern { get; set; }
    [DataMember] public int? MandantID { get; set; }
    [DataMember] public int Modus { get; set; }
    /// <summary>
    /// The version is text of up to 50 characters, so a string comparison puts "10" before "9".
    /// </summary>
    [DataMember, StringLength(50)] public string Versionsnummer { get; set; }
    [DataMember] public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<Formulare> Formulare { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    #endregion
  }
}
