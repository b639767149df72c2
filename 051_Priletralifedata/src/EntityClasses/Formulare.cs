/*
 * Records one filled-in form that points to a document through DokumentID. It can optionally be
 * tied to an order, an event, a template, a person and a participation history, each through a
 * nullable key paired with a navigation property. AghBerichte lists the reports attached to the
 * form.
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
  /// Formulare
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Formulare : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Formulare()
    {
      this.AghBerichte = new List<AghBerichte>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Each nullable key makes its link optional, and a null key leaves the matching navigation
    /// empty. DokumentID, by contrast, is a required int with no navigation in this class.
    /// </summary>
    [DataMember] public int? AuftragID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(255)] public string Bezeichnung { get; set; }
    [DataMember] public int DokumentID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public Guid? EreignisID { get; set; }
    [DataMember] public int? FormularvorlageID { get; set; }
    [DataMember] public int? PersonID { get; set; }
    /// <summary>
    /// Status is a plain int and no enum for it appears in this class. A new form starts at 0.
    /// </summary>
    [DataMember] public int Status { get; set; }
    [DataMember] public int? TeilnahmeverlaufID { get; set; }
    /// <summary>
    /// Referenzzeitraum is the period the form refers to. It is stored next to TechDaten as an
    /// ordinary data member.
    /// </summary>
    [DataMember] public ZeitraumType Referenzzeitraum { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember] public virtual List<AghBerichte> AghBerichte { get; set; }
    [DataMember, Browsable(false)] public virtual Auftraege Auftrag { get; set; }
    [DataMember, Browsable(false)] public virtual Ereignisse Ereignis { get; set; }
    [DataMember, Browsable(false)] public virtual Formularvorlagen Formularvorlage { get; set; }
    [DataMember, Browsable(false)] public virtual PersonenBase Person { get; set; }
    [DataMember, Browsable(false)] public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
    #endregion
  }
}
