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
  /// Zeiterfassungsarten
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class Zeiterfassungsarten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    public Zeiterfassungsarten()
    {
      // New instances start with an empty booking list so bookings can be added at once;
      // deserialized instances do not pass through here.
      this.Buchungen = new List<ZeiterfassungskontoBuchungen>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// Null means no Anwesenheitsschlüssel key is stored for this kind.
    /// </summary>
    [DataMember] public Nullable<int> AnwesenheitsschlüsselID { get; set; }
    [DataMember] public int Berechnungsart { get; set; }
    [DataMember] public string Beschreibung { get; set; }
    [DataMember, StringLength(200)] public string Bezeichnung { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    [DataMember, StringLength(50)] public string Kennzeichen { get; set; }
    [DataMember, StringLength(10)] public string Kürzel { get; set; }
    [DataMember] public int MandantID { get; set; }
    [DataMember] public int Zeitberechnungsart { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Anwesenheitsschluessel Anwesenheitsschlüssel { get; set; }
    [DataMember, Browsable(false)] public virtual Mandanten Mandant { get; set; }
    [DataMember] public virtual List<ZeiterfassungskontoBuchungen> Buchungen { get; set; }
    #endregion
  }
}
