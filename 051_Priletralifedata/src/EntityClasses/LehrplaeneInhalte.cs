/*
 * Holds one ordered content entry belonging to a Lehrplan and is persisted and serialized through
 * data contracts that keep object references. Typed extra settings are parsed from the
 * Eigenschaften string on demand and cached, and the parse is repeated only after that string's
 * hash changes. Fixed import name and category strings describe the entity to the importer.
 */
using System.Collections.Frozen;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses;

[Serializable]
[DataContract(IsReference = true)]
public class LehrpläneInhalte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<LehrpläneInhalteEnhancedProperties>, ISupportsEnhancedProperties, IImportable
{
    /// <summary>
    /// Hash of Eigenschaften at the time of the last parse, with -1 standing for a null string; it
    /// is compared on each EnhancedProps read to decide whether the cache is stale.
    /// </summary>
    [NotMapped]
    private int lastPropsStringHash;

    [NotMapped]
    private LehrpläneInhalteEnhancedProperties? enhPropsCache;

    /// <summary>
    /// The navigation lists start empty rather than null, so a newly created entry can be added to
    /// before it is ever loaded.
    /// </summary>
    public LehrpläneInhalte() {
        this.BausteineTnAbschnitte = new List<BausteineTnAbschnitte>();
        this.UnterrichteInhalte = new List<UnterrichteInhalte>();
        this.BerichtshefteEinträgeTexte = new List<BerichtshefteEinträgeTexte>();
    }

    [DataMember]
    public string? Eigenschaften { get; set; }

    [NotMapped]
    public string ImportName
        => "Ablaufpläne (Inhalte)";

    [NotMapped]
    public string? ImportCategory => "Organisation";

    [NotMapped]
    public LehrpläneInhalteEnhancedProperties EnhancedProps
    {
        get
        {
            // For example, after Eigenschaften is edited its hash no longer matches the stored
            // one, so the next read parses again, while unchanged text reuses enhPropsCache.
            if ( lastPropsStringHash != ( Eigenschaften?.GetHashCode() ?? -1 ) )
            {
                enhPropsCache = PropertyManager.GetEnhancedProperties<LehrpläneInhalteEnhancedProperties>( this, false );
                // The hash is stored only after the parse, so the cache and the hash always
                // describe the same string.
                lastPropsStringHash = this.Eigenschaften?.GetHashCode() ?? -1;

            }
            return enhPropsCache;
        }
    }

    [DataMember]
    [Key]
    public int ID { get; set; }

    [DataMember]
    public int LehrplanID { get; set; }

    [DataMember]
    public int Reihenfolge { get; set; }

    [DataMember]
    public string? Kategorie { get; set; }

    [DataMember]
    public RelativerZeitraumType? Zeitraum { get; set; }

    [DataMember]
    public string? Abschnitt { get; set; }

    [DataMember]
    public string? Thema { get; set; }

    [DataMember]
    public string? Methode { get; set; }

    [DataMember]
    public int? KompetenzID { get; set; }

    [DataMember]
    public string? BezugARP { get; set; }

    [DataMember]
    public string? BezugRLP { get; set; }

    [DataMember]
    public TechDatenType? TechDaten { get; set; }

    [DataMember]
    public string? Abschnittsname { get; set; }

    [DataMember]
    public virtual List<BausteineTnAbschnitte> BausteineTnAbschnitte { get; set; }

    [DataMember]
    [System.ComponentModel.Browsable(false)]
    public virtual Kompetenzen Kompetenz { get; set; }

    [DataMember]
    [System.ComponentModel.Browsable(false)]
    public virtual Lehrpläne Lehrplan { get; set; }

    [DataMember]
    public virtual List<UnterrichteInhalte> UnterrichteInhalte { get; set; }

    [DataMember]
    public virtual List<BerichtshefteEinträgeTexte> BerichtshefteEinträgeTexte { get; set; }
}
