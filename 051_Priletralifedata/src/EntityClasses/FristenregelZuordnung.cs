/*
 * One assignment row of a Fristenregel. FristenregelID ties it to its rule, Typ states what kind
 * of entity it names, and EntityID holds that entity's key. Its own settings come from
 * Eigenschaften through the hash-checked EnhancedProps cache.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Raldero.Types.Enums;
using Priletra.life.data.EnhancedProperties;

using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

public class FristenregelZuordnung : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<FristenregelZuordnungEnhancedProperties>
{
    public TechDatenType TechDaten { get; set; }
    
    [NotMapped]private int lastPropsStringHash = 0;
    [NotMapped]private FristenregelZuordnungEnhancedProperties? enhPropsCache = null;
    [NotMapped]
    public FristenregelZuordnungEnhancedProperties EnhancedProps
    {
        get
        {
            // As in Fristenregel, a null Eigenschaften counts as -1 in this hash comparison.
            if (lastPropsStringHash != (Eigenschaften?.GetHashCode()??-1))
            {
                enhPropsCache = PropertyManager.GetEnhancedProperties<FristenregelZuordnungEnhancedProperties>(this, false);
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
    [ForeignKey("Fristenregel")]
    public int FristenregelID { get; set; }

    [DataMember]
    public FristenregelZuordnungTypen Typ { get; set; }

    /// <summary>
    /// EntityID has no ForeignKey attribute and no navigation property, so the database does not
    /// check that the ID exists.
    /// </summary>
    [DataMember]
    public int EntityID { get; set; }

}
