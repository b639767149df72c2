/*
 * A send job with a name, extra properties in Eigenschaften, start and end times and a client,
 * holding its individual send positions in Positionen. The constructor starts Positionen empty so
 * positions can be added to a new job at once. Each position points back through SendeauftragID
 * and its Sendeauftrag navigation.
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
  /// Sendeaufträge
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Sendeaufträge : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Sendeaufträge()
    {
      this.Positionen = new List<SendeaufträgePositionen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public DateTime? BeendetZeit { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember] public DateTime? GestartetZeit { get; set; }
    /// <summary>
    /// A non-nullable int, so a job always carries a client id, which is 0 if it was never set.
    /// </summary>
    [DataMember] public int MandantID { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<SendeaufträgePositionen> Positionen { get; set; }
    #endregion
  }
}
