/*
 * Filter categories for Vorgänge, plus the join rows that assign a Vorgang to a filter.
 * Vorgangsfilter uses the same hash-checked EnhancedProps cache as Vorgänge, keyed on its own
 * Eigenschaften.
 */
using Priletra.life.data.EnhancedProperties;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Builds on FilterCategoriesBase and adds property text plus its link rows.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class Vorgangsfilter : FilterCategoriesBase, ISupportsEnhancedProperties<VorgangsFilterEnhancedProperties>, ISupportsEnhancedProperties
{
    public Vorgangsfilter() : base()
    {
        this.VorgangsfilterReg = [];
    }

    /// <summary>
    /// Starts at 0 while a null Eigenschaften hashes to -1, so the first read always loads; later
    /// reads reload only when the hash changes.
    /// </summary>
    [NotMapped]
    private int lastPropsStringHash = 0;
    [NotMapped]
    private VorgangsFilterEnhancedProperties? enhPropsCache = null;
    [NotMapped]
    public VorgangsFilterEnhancedProperties? EnhancedProps
    {
        get
        {
            if (this.lastPropsStringHash != (this.Eigenschaften?.GetHashCode() ?? -1))
            {
                // If this call throws, the hash below is not updated and the next read tries
                // again.
                this.enhPropsCache = PropertyManager.GetEnhancedProperties(this);
                this.lastPropsStringHash = this.Eigenschaften?.GetHashCode() ?? -1;
            }

            return this.enhPropsCache;
        }
    }

    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.VorgangsfilterReg"/>.
    /// </summary>
    [DataMember]
    public virtual List<VorgangsfilterReg> VorgangsfilterReg { get; set; } = null!;
}

/// <summary>
/// Join row between one Vorgangsfilter and one Vorgang; both navigation properties are
/// non-nullable.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VorgangsfilterReg : CommonEntityBase
{
    public VorgangsfilterReg() : base() { }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VorgangsfilterID { get; set; }
    [DataMember]
    public int VorgängeID { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Vorgangsfilter"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Vorgangsfilter Vorgangsfilter { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Vorgänge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Vorgänge Vorgänge { get; set; } = null!;
}
