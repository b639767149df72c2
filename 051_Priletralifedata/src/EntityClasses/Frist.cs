using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// A deadline record of one tenant, pointing at a referenced entity and optionally at a child entry
/// of it; DataContract with IsReference keeps shared object references intact when serializing.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class Frist : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties<FristEnhancedProperties>, IImportable
{
    /// <summary>
    /// ImportName and ImportCategory are not mapped and only label this type for the import; all
    /// three deadline types share the category "Fristen".
    /// </summary>
    [NotMapped] 
    public string ImportName => "Fristen";
    [NotMapped] public string ImportCategory => "Fristen";

    [NotMapped]private int lastPropsStringHash = 0;
    [NotMapped]private FristEnhancedProperties? enhPropsCache = null;
    /// <summary>
    /// Parsed view of Eigenschaften, rebuilt only when the string's hash changes. A null string
    /// counts as -1, while the field starts at 0, so the first read always parses once. Two
    /// different strings with the same hash would keep the old cache.
    /// </summary>
    [NotMapped]
    public FristEnhancedProperties EnhancedProps
    {
        get
        {
            if (lastPropsStringHash != (Eigenschaften?.GetHashCode()??-1))
            {
                // Passing false is kept the same in all four entity types that use this cache.
                enhPropsCache = PropertyManager.GetEnhancedProperties<FristEnhancedProperties>(this, false);
                lastPropsStringHash = Eigenschaften?.GetHashCode()??-1;
            }
            
            return enhPropsCache;
        }
    }

    /// <summary>
    /// Raw stored text behind EnhancedProps; setting it invalidates the cache on the next read.
    /// </summary>
    [DataMember] 
    public string? Eigenschaften { get; set; }
    
    [DataMember]
    [Key]
    public int ID { get; set; }

    //---- Mandantenfähigkeit
    [DataMember]
    [ForeignKey("Mandant")]
    public int? MandantID { get; set; }

    /// <summary>
    /// Hidden from property grids through Browsable(false); the key is MandantID.
    /// </summary>
    [DataMember]
    [Browsable(false)]
    public virtual Mandanten? Mandant { get; set; }
    
    [DataMember]
    [ForeignKey("AusführendePerson")]
    public int? AusführendePersonID { get; set; }

    [DataMember]
    [Browsable(false)]
    public virtual PersonenBase? AusführendePerson { get; set; }
    
    [DataMember]
    [ForeignKey("ZuweisendePerson")]
    public int? ZuweisendePersonID { get; set; }

    [DataMember]
    [Browsable(false)]
    public virtual PersonenBase? ZuweisendePerson { get; set; }
    
    /// <summary>
    /// Stored independently of ZuweisendePersonID, so the code does not keep the two in step.
    /// </summary>
    [DataMember]
    public DateTime? ZuweisungDatum { get; set; }
    
    //referenzierte Entität (ringbuch-Entität, Frist, Vorgang, usw.)
    [DataMember]
    [Required, StringLength(36)]
    public string ReferenceEntityKey { get; set; }

    [DataMember]
    [Required]
    public FristenReferenceEntity ReferenceEntityType { get; set; }

    //eine weitere optionale KINDreferenz zur referenzierten Datei, wenn die Referenz primär aus einer Liste erfolgt. 
    //z.B. Ringbuch mit Eingang, Ausgang, Wiedervorlage, Frist, und darin im ATTLIST gibt es eine Mail, ein PDF, dann wäre die referenz Art.TYP.Eingang mit dem Eintrag im Ringbuch (Einzelsatz) 
    //i.D.R. sind diese referenzen interne FILENAMES
    [DataMember]
    [StringLength(36)]
    public string? SubReferenceEntityKey { get; set; }

    /// <summary>
    /// Nullable like SubReferenceEntityKey; both are meant to be set together or left empty.
    /// </summary>
    [DataMember]
    public FristenSubReferenceEntity? SubReferenceEntityType { get; set; }
    
    [DataMember]
    [Required, StringLength(255)] 
    public string Bezeichnung { get; set; }

    [DataMember]
    public string? Bemerkungen { get; set; }

    [DataMember]
    [Required]
    public FristAnlagearten Anlageart { get; set; }
    
    [DataMember]
    [Required, ForeignKey("Art")] 
    public int ArtID { get; set; }

    /// <summary>
    /// Required navigation to the deadline type, whose pre-warning intervals and shifting rule
    /// apply to this deadline; ArtID holds the key.
    /// </summary>
    [DataMember]
    [Required]
    public Fristenart Art { get; set; }

    [DataMember]
    [StringLength(2000)]
    public string? Grundlage { get; set; }
    
    [DataMember] 
    public DateOnly? FristDatum { get; set; }

    /// <summary>
    /// Optional and independent of FristDatum here; the entity does not derive it.
    /// </summary>
    [DataMember]
    public DateOnly? Vorfrist1Datum { get; set; }

    [DataMember]
    public DateOnly? Vorfrist2Datum { get; set; }

    /// <summary>
    /// nach Verschiebungs-Regel aller vorfristen verschobenes Datum. wenn am Wochenende, dann Montag. und umgekehrt Freitag bei manchen Terminen
    /// </summary>
    [DataMember] 
    public DateOnly FristendeDatum { get; set; }
    
    [DataMember] 
    public TimeOnly? FristendeZeit { get; set; }

    /// <summary>
    /// zu Verschiebungsberechnung nach einem Termin, ist bei abgelaufenen Terminen die Grundlage, nach der auf den letzten verschobenen Termin gerechnet wird
    /// </summary>
    public DateTime FristBerechnung { get; set; }
    
    [DataMember]
    [StringLength(36)]
    public string? DokumentID { get; set; }

    [DataMember]
    public FristDokumentarten Dokumentart { get; set; }

    [DataMember]
    public FristDokumentEingangsarten? Dokumenteingangsart { get; set; }

    [DataMember]
    public FristStatus Status { get; set; }
    
    [DataMember]
    [StringLength(1000)]
    public string? StatusDetails { get; set; }
    
    [DataMember] 
    public TechDatenType TechDaten { get; set; }

    /// <summary>
    /// Starts as an empty list, never null, on a new instance.
    /// </summary>
    [DataMember]
    public List<FristZustReferenz> ZustReferenzen { get; set; } = [];
}
