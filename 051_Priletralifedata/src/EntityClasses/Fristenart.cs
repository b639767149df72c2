/*
 * Entity for a kind of deadline. Per Mandant it stores the offsets of both pre-deadlines, the
 * shifting rule and which of the three dates are shown, and each Frist points at one through
 * ArtID. Further settings live in the free-form Eigenschaften string and are read through
 * EnhancedProps, which parses it again only when that string changes.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Priletra.life.data.EnhancedProperties;


using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

public class Fristenart : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties<FristenartEnhancedProperties>, IImportable
{
    [NotMapped] 
    public string ImportName => "Fristenart";
    [NotMapped] public string ImportCategory => "Fristen";

    [NotMapped]private int lastPropsStringHash = 0;
    [NotMapped]private FristenartEnhancedProperties? enhPropsCache = null;
    [NotMapped]public FristenartEnhancedProperties EnhancedProps
    {
        get
        {
            // A new parse happens only when the hash of Eigenschaften differs from the hash stored
            // at the last parse. Null maps to -1 and the stored value starts at 0, so even a first
            // read with null calls PropertyManager. The new hash is saved after the call, so later
            // reads reuse enhPropsCache.
            if (lastPropsStringHash != (Eigenschaften?.GetHashCode()??-1))
            {
                enhPropsCache = PropertyManager.GetEnhancedProperties<FristenartEnhancedProperties>(this, false);
                lastPropsStringHash = Eigenschaften?.GetHashCode()??-1;
            }
            
            return enhPropsCache;
        }
    }
    
    [DataMember] 
    public string? Eigenschaften { get; set; }
    
    [DataMember]
    [Key]
    public int ID { get; set; }
    
    [DataMember]
    [Required,StringLength(255)] 
    public string Bezeichnung { get; set; }

    [DataMember] 
    public string? Bemerkungen { get; set; }
    
    [DataMember]
    public RelativerZeitraumType AbstandVorfrist1 { get; set; }

    [DataMember]
    public RelativerZeitraumType AbstandVorfrist2 { get; set; }
    
    [DataMember]
    public FristVerschiebungsarten Verschiebung { get; set; }
    
    [DataMember]
    public bool FristdatumSichtbar { get; set; }
    
    [DataMember]
    public bool Vorfrist1Sichtbar { get; set; }
    
    [DataMember]
    public bool Vorfrist2Sichtbar { get; set; }

    [DataMember] 
    public List<Frist> Fristen { get; set; } = [];

    /// <summary>
    /// It is nullable, so a Fristenart may belong to no Mandant.
    /// </summary>
    [ForeignKey("Mandant")]
    [DataMember]
    public int? MandantID { get; set; }

    [DataMember] 
    [Browsable(false)]
    public Mandanten? Mandant { get; set; }
    
    public TechDatenType TechDaten { get; set; }
}
