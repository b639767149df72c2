/*
 * Entity for a deadline rule that is checked against a set of assignments. Zuordnungen holds
 * FristenregelZuordnung rows, each linked back by FristenregelID and naming an entity by Typ and
 * EntityID. ValiderTyp selects which assignment types must be present for a check to count as a
 * hit. Status and the optional Mandant set the rule's state and scope, and extra settings come
 * from the Eigenschaften string through the cached EnhancedProps.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

public class Fristenregel : CommonEntityBase, ISupportTechDaten, ISupportOptionalClientReference, ISupportsEnhancedProperties<FristenregelnEnhancedProperties>, IImportable
{
    public TechDatenType TechDaten { get; set; }

    [ForeignKey("Mandant")]
    [DataMember]
    public int? MandantID { get; set; }

    [DataMember] 
    [Browsable(false)]
    public Mandanten? Mandant { get; set; }
    

    [NotMapped]
    public string ImportName => "Fristenregeln";
    [NotMapped] public string ImportCategory => "Fristen";

    [NotMapped]private int lastPropsStringHash = 0;
    [NotMapped]private FristenregelnEnhancedProperties? enhPropsCache = null;
    [NotMapped]
    public FristenregelnEnhancedProperties EnhancedProps
    {
        get
        {
            // This uses the same cache check as the other entities. A changed Eigenschaften hash,
            // with null counted as -1, forces a new call to PropertyManager, and the hash is
            // stored right after that call.
            if (lastPropsStringHash != (Eigenschaften?.GetHashCode()??-1))
            {
                enhPropsCache = PropertyManager.GetEnhancedProperties<FristenregelnEnhancedProperties>(this, false);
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

    /// <summary>
    /// MaxLength(255) sets the same length limit that StringLength(255) sets in the sibling
    /// entities.
    /// </summary>
    [DataMember] 
    [Required, MaxLength(255)]
    public string Bezeichnung { get; set; }

    [DataMember]
    public string? Beschreibung { get; set; }
    
    [DataMember]
    public FristenregelStatus Status { get; set; }
    
    /// <summary>
    /// Definiert, WELCHE Zuordnungen im "Zuordnungen" bei der Prüfung vorhanden sein müssen, um als Treffer gewertet zu werden. 
    /// </summary>
    [DataMember]
    public FristenregelZuordnungTypen ValiderTyp { get; set; }

    /// <summary>
    /// Akteure, FristenArten<br/>
    /// Jede Zuordnung hat einen eigenen Gültigkeitstyp (and/or)
    /// </summary>
    public List<FristenregelZuordnung> Zuordnungen { get; set; } = [];
}
