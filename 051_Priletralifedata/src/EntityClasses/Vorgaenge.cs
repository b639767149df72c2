/*
 * Data classes for Vorgänge and the records around them: work steps and their statuses, contact
 * types, linked Outlook conversation IDs, statuses, status-change reasons and reminders. Vorgänge
 * is the hub. Child classes carry a VorgangID plus a Vorgang navigation, and the lookup classes
 * keep back-lists of the Vorgänge that use them. Constructors fill each collection with an empty
 * list, so code can add to a new object without null checks. Vorgänge also exposes EnhancedProps,
 * a view built from its Eigenschaften text that is rebuilt only when that text's hash changes.
 */
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;


namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Its Kunde, Zuständigkeit, Kontaktart, Status and Statuswechselgrund navigations are
/// non-nullable, while the contact person, address and database links are optional.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class Vorgänge : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<VorgangEnhancedProperties>, ISupportsEnhancedProperties
{
    /// <summary>
    /// Runs after the property initializers, so the null! defaults never survive construction.
    /// Arbeitsschritte and OutlookConversations have no initializer and get their list only here.
    /// </summary>
    public Vorgänge() : base()
    {
        this.FilterfelderVorgänge = [];
        this.VorgangsfilterReg = [];
        this.KbDokumente = [];
        this.Arbeitsschritte = [];
        this.OutlookConversations = [];
        this.Wiedervorlagen = [];
    }

    /// <summary>
    /// Hash of Eigenschaften at the time enhPropsCache was filled. It starts at 0 and a null
    /// Eigenschaften counts as -1, so the first read still loads. It is neither mapped nor a
    /// DataMember.
    /// </summary>
    [NotMapped]
    private int lastPropsStringHash = 0;
    /// <summary>
    /// Last result of PropertyManager.GetEnhancedProperties; this result may itself be null.
    /// </summary>
    [NotMapped]
    private VorgangEnhancedProperties? enhPropsCache = null;
    [NotMapped]
    public VorgangEnhancedProperties? EnhancedProps
    {
        get
        {
            // Rebuilds only when the current hash differs from the stored one. Example: on a new
            // object with Eigenschaften null, -1 differs from 0, so the properties load and -1 is
            // stored. A second read finds -1 equal to -1 and returns the cache. Assigning a new
            // string changes the hash and forces a reload.
            if (this.lastPropsStringHash != (this.Eigenschaften?.GetHashCode() ?? -1))
            {
                this.enhPropsCache = PropertyManager.GetEnhancedProperties(this);
                // The hash is stored only after GetEnhancedProperties returns, so if that call
                // throws, the old hash remains and the next read tries again.
                this.lastPropsStringHash = this.Eigenschaften?.GetHashCode() ?? -1;
            }

            return this.enhPropsCache;
        }
    }

    /// <summary>
    /// Source text for EnhancedProps; replacing it is what triggers a rebuild on the next read.
    /// </summary>
    [DataMember]
    public string? Eigenschaften { get; set; } = null!;
    [DataMember]
    [Key]
    public int ID { get; set; }
    /// <summary>
    /// A plain int, so every Vorgang has a customer value, whereas the contact person and address
    /// ids below are nullable.
    /// </summary>
    [DataMember]
    public int KundeID { get; set; }
    [DataMember]
    public int? KundeAnsprechpartnerID { get; set; }
    [DataMember]
    public int? KundenadresseID { get; set; }
    /// <summary>
    /// Free-text contact name, kept next to the optional KundeAnsprechpartnerID link.
    /// </summary>
    [DataMember]
    public string Ansprechpartner { get; set; } = null!;
    [DataMember]
    public string Titel { get; set; } = null!;
    [DataMember]
    public int KontaktartID { get; set; }
    [DataMember]
    public string Beschreibung { get; set; } = null!;
    [DataMember]
    public int ZuständigkeitID { get; set; }
    [DataMember]
    public int StatusID { get; set; }
    [DataMember]
    public int StatuswechselgrundID { get; set; }
    /// <summary>
    /// GeschlossenZeit and GeschlossenDurchMaID are both nullable, and this class does not require
    /// them to be set together.
    /// </summary>
    [DataMember]
    public DateTime? GeschlossenZeit { get; set; }
    [DataMember]
    public int? GeschlossenDurchMaID { get; set; }
    [DataMember]
    public string Ergebnis { get; set; } = null!;
    [DataMember]
    public int Priorität { get; set; }
    [DataMember]
    public int? PriletraDatenbankID { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int? TicketTyp { get; set; }
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.FilterfelderVorgänge"/>.
    /// </summary>
    [DataMember]
    public virtual List<FilterfelderVorgänge> FilterfelderVorgänge { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgangsfilterReg"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgangsfilterReg> VorgangsfilterReg { get; set; } = null!;
    [DataMember]
    public int? Reaktionszeit { get; set; }
    /// <summary>
    /// VorgängerTicketID and NachfolgeTicketID are nullable ints with no navigation property here,
    /// so loading the neighbouring Vorgänge is left to the caller.
    /// </summary>
    [DataMember]
    public int? VorgängerTicketID { get; set; }
    [DataMember]
    public int? NachfolgeTicketID { get; set; }
    /// <summary>
    /// The three Zufriedenheit values are nullable ints, and no scale is enforced in this class.
    /// </summary>
    [DataMember]
    public int? ZufriedenheitTicketEröffnung { get; set; }
    [DataMember]
    public int? ZufriedenheitTicketAbschluss { get; set; }
    [DataMember]
    public int? ZufriedenheitLautKunde { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.PriletraVerträgeDatenbanken"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual PriletraVerträgeDatenbanken? PriletraDatenbank { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.FirmenAdressen"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual FirmenAdressen? Kundenadresse { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.FirmenBase"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual FirmenBase Kunde { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mitarbeiter"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mitarbeiter Zuständigkeit { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.PersonenBase"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual PersonenBase? KundeAnsprechpartner { get; set; }
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.KbDokumenteVorgänge"/>.
    /// </summary>
    [DataMember]
    public virtual List<KbDokumenteVorgänge> KbDokumente { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgängeArbeitsschritte"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgängeArbeitsschritte> Arbeitsschritte { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.VorgängeKontaktarten"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual VorgängeKontaktarten Kontaktart { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgängeOutlookConversations"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgängeOutlookConversations> OutlookConversations { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.VorgängeStatus"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual VorgängeStatus Status { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.VorgängeStatuswechselGründe"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual VorgängeStatuswechselGründe Statuswechselgrund { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgängeWiedervorlage"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgängeWiedervorlage> Wiedervorlagen { get; set; } = null!;
}

/// <summary>
/// Work step of a Vorgang, with its own responsible Mitarbeiter, status, time span and optional
/// feedback fields.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeArbeitsschritte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    /// <summary>
    /// Fills only the one collection; the navigation properties stay null until they are set or
    /// loaded.
    /// </summary>
    public VorgängeArbeitsschritte() : base()
    {
        this.FilterfelderVorgängeArbeitsschritte = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VorgangID { get; set; }
    [DataMember]
    public string Titel { get; set; } = null!;
    [DataMember]
    public string Beschreibung { get; set; } = null!;
    [DataMember]
    public int ZuständigkeitID { get; set; }
    /// <summary>
    /// Feedback is a bool, while FeedbackAm, FeedbackAP and FeedbackArt are nullable, so a step can
    /// be flagged without a date, contact or kind.
    /// </summary>
    [DataMember]
    public bool Feedback { get; set; }
    [DataMember]
    public DateTime? FeedbackAm { get; set; }
    [DataMember]
    public int? FeedbackAP { get; set; }
    [DataMember]
    public string FeedbackBemerkung { get; set; } = null!;
    [DataMember]
    public int StatusID { get; set; }
    [DataMember]
    public ZeitraumType Bearbeitungszeitraum { get; set; }
    /// <summary>
    /// A double, so fractions of a minute are possible; this class stores it separately and does
    /// not derive it from Bearbeitungszeitraum.
    /// </summary>
    [DataMember]
    public double? DauerMinuten { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int? FeedbackArt { get; set; }
    /// <summary>
    /// Filled with an empty list by the constructor, like the documented collections.
    /// </summary>
    [DataMember]
    public virtual List<FilterfelderVorgängeArbeitsschritte> FilterfelderVorgängeArbeitsschritte { get; set; } = null!;
    [DataMember]
    public string? Eigenschaften { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mitarbeiter"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mitarbeiter Zuständigkeit { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.PersonenBase"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual PersonenBase? FeedbackAnsprechpartner { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Vorgänge Vorgang { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.VorgängeArbeitsschritteStatus"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual VorgängeArbeitsschritteStatus Status { get; set; } = null!;
}

/// <summary>
/// Lookup of work-step statuses, each with a back-list of the steps that use it; it has no
/// TechDaten or MandantID.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeArbeitsschritteStatus : CommonEntityBase
{
    public VorgängeArbeitsschritteStatus() : base()
    {
        this.VorgängeArbeitsschritte = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgängeArbeitsschritte"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgängeArbeitsschritte> VorgängeArbeitsschritte { get; set; } = null!;
}

/// <summary>
/// Contact types, each tied to one Mandant through MandantID, with a back-list of the Vorgänge
/// using it.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeKontaktarten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int>
{
    public VorgängeKontaktarten() : base()
    {
        this.Vorgänge = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; } = null!;
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int MandantID { get; set; }
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mandanten"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mandanten Mandant { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember]
    public virtual List<Vorgänge> Vorgänge { get; set; } = null!;
}

/// <summary>
/// Links a conversation id string to a Vorgang; the key is ID, not VorgangID, so several rows may
/// point to the same Vorgang.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeOutlookConversations : CommonEntityBase, ISupportTechDaten
{
    public VorgängeOutlookConversations() : base() { }

    [DataMember]
    [Key]
    public int ID { get; set; }
    /// <summary>
    /// Non-nullable but initialised to null!, so it stays null until assigned.
    /// </summary>
    [DataMember]
    public string ConversationID { get; set; } = null!;
    [DataMember]
    public int VorgangID { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Vorgänge Vorgang { get; set; } = null!;
}

/// <summary>
/// Status lookup with the same shape as VorgängeKontaktarten.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeStatus : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int>
{
    public VorgängeStatus() : base()
    {
        this.Vorgänge = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; } = null!;
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int MandantID { get; set; }
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mandanten"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mandanten Mandant { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember]
    public virtual List<Vorgänge> Vorgänge { get; set; } = null!;
}

/// <summary>
/// Status-change reasons, with no MandantID of their own.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeStatuswechselGründe : CommonEntityBase, ISupportTechDaten
{
    public VorgängeStatuswechselGründe() : base()
    {
        this.Vorgänge = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public string Grund { get; set; } = null!;
    /// <summary>
    /// AlterStatus and NeuerStatus are nullable ints without navigation properties. A reason can
    /// leave either side open, and this class creates no link to VorgängeStatus.
    /// </summary>
    [DataMember]
    public int? AlterStatus { get; set; }
    [DataMember]
    public int? NeuerStatus { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember]
    public virtual List<Vorgänge> Vorgänge { get; set; } = null!;
}

/// <summary>
/// Reminder for one Mitarbeiter on one Vorgang at a set time.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgängeWiedervorlage : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    public VorgängeWiedervorlage() : base() { }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VorgangID { get; set; }
    [DataMember]
    public DateTime Zeit { get; set; }
    [DataMember]
    public int MitarbeiterID { get; set; }
    /// <summary>
    /// Nothing in this class clears the flag when Zeit has passed.
    /// </summary>
    [DataMember]
    public bool Aktiv { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public string Aufgabe { get; set; } = null!;
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mitarbeiter"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mitarbeiter Mitarbeiter { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Vorgänge Vorgang { get; set; } = null!;
}
