/*
 * One position of a send job: recipient address and name, subject, text, send mode, error text,
 * transfer start and end, and an int transfer status. SendeauftragID is nullable, so a position
 * can exist without a parent job. When it is set, it pairs with the Sendeauftrag navigation, which
 * IsReference serializes as a reference to the same job object.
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
  /// SendeaufträgePositionen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class SendeaufträgePositionen : CommonEntityBase, ISupportTechDaten
  {
    #region Konstruktoren

    public SendeaufträgePositionen()
    {
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public string Betreff { get; set; }
    [DataMember, StringLength(500)] public string Empfängeradresse { get; set; }
    [DataMember, StringLength(200)] public string Empfängername { get; set; }
    [DataMember] public string Fehlertext { get; set; }
    [DataMember] public int? SendeauftragID { get; set; }
    [DataMember] public string Sendemodus { get; set; }
    [DataMember] public string Text { get; set; }
    /// <summary>
    /// Both transfer times are nullable, so an unsent position can leave them empty, while
    /// Übermittlungsstatus, a plain int, always holds a value.
    /// </summary>
    [DataMember] public DateTime? Übermittlungsbeginn { get; set; }
    [DataMember] public DateTime? Übermittlungsende { get; set; }
    [DataMember] public int Übermittlungsstatus { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Sendeaufträge Sendeauftrag { get; set; }
    #endregion
  }
}
