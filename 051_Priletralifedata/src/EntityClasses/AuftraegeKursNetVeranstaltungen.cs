/*
 * Holds one scheduled date of a course, with its costs, participant limits, teaching form and time
 * frame. It links back to its AuftraegeKursNet parent, to a venue address and to a list of
 * ZustaendigkeitenBase contacts. Like its parent, it carries TechDaten, and it also carries
 * Zeitraum as a value-type property. Unlike AuftraegeStufen, its EnhancedProps getter keeps no
 * cache. Every read calls PropertyManager.GetEnhancedProperties and passes this entity, so the
 * result reflects the Eigenschaften text as it stands at that moment.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Enums;
using Raldero.Types.Enums;

#nullable disable

namespace Priletra.life.data.EntityClasses
{
  /// <summary>
  /// AuftraegeKursNetVeranstaltungen
  /// </summary>
  [Serializable]
  [DataContract(IsReference = true)]
  public partial class AuftraegeKursNetVeranstaltungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
  {
    #region Konstruktoren

    /// <summary>
    /// Gives each new date an empty Ansprechpartner list; instances built by deserialization skip
    /// this constructor.
    /// </summary>
    public AuftraegeKursNetVeranstaltungen()
    {
      this.Ansprechpartner = new List<ZustaendigkeitenBase>();
    }
    #endregion

    #region Datenelement-Eigenschaften

    [DataMember, Key] public int ID { get; set; }
    [DataMember] public Nullable<DateTime> Ablaufdatum { get; set; }
    [DataMember] public Nullable<DateTime> Anmeldeschluss { get; set; }
    /// <summary>
    /// Required link to the owning course and the value behind the AuftragKursNet navigation;
    /// AuftraegeKursNet.Veranstaltungen is the list on the other end.
    /// </summary>
    [DataMember] public int AuftragKursNetID { get; set; }
    [DataMember] public string Bemerkungen { get; set; }
    [DataMember, StringLength(255)] public string BestellnummerIntern { get; set; }
    /// <summary>
    /// Raw text that EnhancedProps parses. Since that getter calls PropertyManager on every access,
    /// reading it in a loop repeats the parse each time. The getter itself never writes changes to
    /// the returned object back into this text.
    /// </summary>
    [DataMember] public string Eigenschaften { get; set; }

    /// <summary>Gets the "user defined properties" of the course date, read from Eigenschaften</summary>
    [NotMapped] public KursnetVeranstaltungProperties EnhancedProps => PropertyManager.GetEnhancedProperties<KursnetVeranstaltungProperties>(this);
    [DataMember] public Nullable<DateTime> Freigabedatum { get; set; }
    [DataMember] public bool FürAzubisGeeignet { get; set; }
    [DataMember] public bool HatPraxisanteil { get; set; }
    [DataMember] public bool IndividuellerEinstieg { get; set; }
    [DataMember] public bool IstBerufsbegleitend { get; set; }
    [DataMember] public bool IstInhouse { get; set; }
    [DataMember] public string Kommentar { get; set; }
    [DataMember] public string KostenBemerkungen { get; set; }
    /// <summary>
    /// Nullable, so "no amount stored" stays distinct from an amount of zero; KostenWährung next to
    /// it is capped at 3 characters for validation.
    /// </summary>
    [DataMember] public Nullable<decimal> KostenBetrag { get; set; }
    [DataMember, StringLength(3)] public string KostenWährung { get; set; }
    [DataMember, StringLength(50)] public string KursNetID { get; set; }
    [DataMember, StringLength(255)] public string LinkInfomaterial { get; set; }
    [DataMember, StringLength(50)] public string Maßnahmenummer { get; set; }
    [DataMember] public string PrüfendeStelle { get; set; }
    [DataMember] public Nullable<int> QualiKurzarbeit { get; set; }
    /// <summary>
    /// TnMax and TnMin are each optional and can be null independently of the other.
    /// </summary>
    [DataMember] public Nullable<int> TnMax { get; set; }
    [DataMember] public Nullable<int> TnMin { get; set; }
    [DataMember] public string Umfang { get; set; }
    [DataMember] public string UnterrichtBemerkungen { get; set; }
    [DataMember] public int Unterrichtsform { get; set; }
    [DataMember, StringLength(50)] public string UnterrichtsformText { get; set; }
    [DataMember] public Nullable<int> Unterrichtszeit { get; set; }
    [DataMember] public string Unterrichtszeiten { get; set; }
    [DataMember] public string Veranstaltungsablauf { get; set; }
    /// <summary>
    /// Optional venue id; when it is null, the Veranstaltungsort navigation refers to no address.
    /// </summary>
    [DataMember] public Nullable<int> VeranstaltungsortID { get; set; }
    [DataMember] public int Zeitrahmen { get; set; }
    [DataMember] public Nullable<int> ZulassungFörderung { get; set; }
    [DataMember] public TechDatenType TechDaten { get; set; }
    [DataMember] public ZeitraumType Zeitraum { get; set; }
    #endregion

    #region Navigations-Eigenschaften

    [DataMember, Browsable(false)] public virtual AuftraegeKursNet AuftragKursNet { get; set; }
    [DataMember, Browsable(false)] public virtual AdressenBase Veranstaltungsort { get; set; }
    [DataMember] public virtual List<ZustaendigkeitenBase> Ansprechpartner { get; set; }
    #endregion
  }
}
