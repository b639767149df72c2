using Priletra.life.data.ValueTypeClasses;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Fiscal year of one client. Bookings, batches, accounts, BWA, cost centres, balance configs and
/// Haushalt rows all point back to it. IsReference keeps those cycles serializable.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class Wirtschaftsjahre : CommonEntityBase, ISupportTechDaten, ISupportClientReference, ISupportClientReference<int>
{
    /// <summary>
    /// All seven child lists start empty for new instances. Deserialization skips this constructor.
    /// </summary>
    public Wirtschaftsjahre() : base()
    {
        this.Buchungen = [];
        this.Buchungsstapel = [];
        this.Konten = [];
        this.BWA = [];
        this.Kostenstellen = [];
        this.SummenSaldenKonfigs = [];
        this.Haushalt = [];
    }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int MandantID { get; set; }
    [DataMember]
    public string Bezeichnung { get; set; } = null!;
    [DataMember]
    public ZeitraumType Zeitraum { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int KontenrahmenID { get; set; }
    /// <summary>
    /// The collective accounts are stored as plain ints with no navigation, so no account row is
    /// enforced here.
    /// </summary>
    [DataMember]
    public int SammelkontoDebitoren { get; set; }
    [DataMember]
    public int SammelkontoKreditoren { get; set; }
    /// <summary>
    /// Stored per fiscal year, so two years of the same client may use different account lengths
    /// and currencies.
    /// </summary>
    [DataMember]
    public int LängeSachkonten { get; set; }
    [DataMember]
    public string WKZ { get; set; } = null!;
    /// <summary>
    /// IntegerRange is a value type, so both ranges always hold a value and are never null.
    /// </summary>
    [DataMember]
    public IntegerRange KontobereichDebitoren { get; set; }
    [DataMember]
    public IntegerRange KontobereichKreditoren { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Mandanten"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Mandanten Mandant { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Buchungen"/>.
    /// </summary>
    [DataMember]
    public virtual List<Buchungen> Buchungen { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Buchungsstapel"/>.
    /// </summary>
    [DataMember]
    public virtual List<Buchungsstapel> Buchungsstapel { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Konten"/>.
    /// </summary>
    [DataMember]
    public virtual List<Konten> Konten { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.KontenBWA"/>.
    /// </summary>
    [DataMember]
    public virtual List<KontenBWA> BWA { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Kostenstellen"/>.
    /// </summary>
    [DataMember]
    public virtual List<Kostenstellen> Kostenstellen { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Standardkontenrahmen"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Standardkontenrahmen Kontenrahmen { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.SummenSaldenKonfig"/>.
    /// </summary>
    [DataMember]
    public virtual List<SummenSaldenKonfig> SummenSaldenKonfigs { get; set; } = null!;
    /// <summary>
    /// [Sekundär] Referenz auf die <see cref="Priletra.life.data.EntityClasses.Haushalt"/>.
    /// </summary>
    [DataMember]
    public virtual List<Haushalt> Haushalt { get; set; } = null!;
}
