/*
 * Models an address row with a display name, main and correspondence flags, optional Bundesland
 * and Land keys, invoice interface settings and a free-text Eigenschaften field, plus many child
 * collections whose rows refer back to it. The constructor gives every list property an empty
 * list, so callers can add at once. The value-type parts Anschrift, Kommunikation, TechDaten and
 * Gueltigkeit are left null. Referenznummern is exposed a second time through
 * ISupportReferenceNumbers, so shared code can reach the numbers without knowing this class.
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
  /// AdressenBase
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AdressenBase : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportReferenceNumbers
  {
    #region Konstruktoren

    public AdressenBase()
    {
      // Lists start empty rather than null, so code that adds children to a new address needs no
      // null checks.
      this.TelefonIndex = new List<AdressenTelefonIndex>();
      this.AuftragKursNetVeranstaltung = new List<AuftraegeKursNetVeranstaltungen>();
      // Start and Ziel are two separate navigations of the same type, so one address can be the
      // start of some positions and the target of others; the ReisezieleStart and ReisezieleZiel
      // lists follow the same pattern.
      this.FahrkostenPositionenStart = new List<FahrkostenlistenTnPositionen>();
      this.FahrkostenPositionenZiel = new List<FahrkostenlistenTnPositionen>();
      this.FilterfelderAdressen = new List<FilterfelderAdressen>();
      this.RechnungenAdr = new List<Rechnungen>();
      this.Referenznummern = new List<Referenznummern>();
      this.ReisezieleStart = new List<Reiseziele>();
      this.ReisezieleZiel = new List<Reiseziele>();
      this.Unterrichtsplanung = new List<Unterrichtsplanung>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    /// <summary>
    /// At most 255 characters under StringLength validation; RechnungSchnittstellenVersion below
    /// allows 50.
    /// </summary>
    [DataMember, StringLength(255)] public string Anzeigename { get; set; }
    [DataMember] public int? BundeslandID { get; set; }
    [DataMember] public string Eigenschaften { get; set; }
    /// <summary>
    /// The two flags are independent booleans; nothing in this class stops an address being both
    /// main and correspondence address, or neither.
    /// </summary>
    [DataMember] public bool IstHauptanschrift { get; set; }
    [DataMember] public bool IstKorrespondenzanschrift { get; set; }
    [DataMember] public int? LandID { get; set; }
    [DataMember] public int? RechnungSchnittstellenArt { get; set; }
    [DataMember, StringLength(50)] public string RechnungSchnittstellenVersion { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual Bundeslaender Bundesland { get; set; }
    [DataMember, Browsable(false)] public virtual Laender Land { get; set; }
    [DataMember] public virtual List<AdressenTelefonIndex> TelefonIndex { get; set; }
    [DataMember, Browsable(false)] public virtual AdressenType Anschrift { get; set; }
    [DataMember] public virtual List<AuftraegeKursNetVeranstaltungen> AuftragKursNetVeranstaltung { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTnPositionen> FahrkostenPositionenStart { get; set; }
    [DataMember] public virtual List<FahrkostenlistenTnPositionen> FahrkostenPositionenZiel { get; set; }
    [DataMember] public virtual List<FilterfelderAdressen> FilterfelderAdressen { get; set; }
    [DataMember, Browsable(false)] public virtual KommunikationType Kommunikation { get; set; }
    [DataMember] public virtual List<Rechnungen> RechnungenAdr { get; set; }
    [DataMember] public virtual List<Referenznummern> Referenznummern { get; set; }
    /// <summary>
    /// Explicit interface member that returns the very list instance held in Referenznummern, so
    /// additions through either path land in the same list. NotMapped keeps it from being treated
    /// as a second relationship.
    /// </summary>
    [NotMapped] List<Referenznummern> ISupportReferenceNumbers.Numbers => this.Referenznummern;
    [DataMember] public virtual List<Reiseziele> ReisezieleStart { get; set; }
    [DataMember] public virtual List<Reiseziele> ReisezieleZiel { get; set; }
    [DataMember, Browsable(false)] public virtual TechDatenType TechDaten { get; set; }
    [DataMember] public virtual List<Unterrichtsplanung> Unterrichtsplanung { get; set; }
    [DataMember, Browsable(false)] public virtual ZeitraumType Gueltigkeit { get; set; }
    #endregion
  }
}
