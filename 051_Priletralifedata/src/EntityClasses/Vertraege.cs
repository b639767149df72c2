/*
 * Data classes for rows that belong to one contract version: conditions, persons, sites and
 * responsibilities. Each row stores the contract number and version as plain ints next to a
 * Vertrag navigation property. All of them are DataContracts with IsReference = true, so a
 * serializer writes a shared object once and can follow the cycles between a contract and its
 * rows. Browsable(false) hides the navigation properties from property grids.
 */
using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;


namespace Priletra.life.data.EntityClasses;

/// <summary>
/// Conditions for one contract version, with their own validity period.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VerträgeBedingungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    public VerträgeBedingungen() : base() { }

    /// <summary>
    /// Surrogate key; VertragsNr is not the key, so several rows may carry the same contract
    /// number.
    /// </summary>
    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VertragsNr { get; set; }
    [DataMember]
    public string? Beschreibung { get; set; }
    [DataMember]
    public ZeitraumType Gültigkeitszeitraum { get; set; }
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int VertragVersion { get; set; }
    /// <summary>
    /// Free-form property text; it is nullable, so a row may have none.
    /// </summary>
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Verträge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Verträge? Vertrag { get; set; }
}

/// <summary>
/// Links one person to one contract version, with an int Art and remarks.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VerträgePersonen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    public VerträgePersonen() : base() { }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VertragsNr { get; set; }
    [DataMember]
    public int PersonID { get; set; }
    [DataMember]
    public int Art { get; set; }
    /// <summary>
    /// Non-nullable but initialised to null!, so a new object holds null here until the value is
    /// set or loaded.
    /// </summary>
    [DataMember]
    public string Bemerkungen { get; set; } = null!;
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public int VertragVersion { get; set; }
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.PersonenBase"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual PersonenBase? Person { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Verträge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Verträge? Vertrag { get; set; } = null!;
}

/// <summary>
/// Ties a company address to a contract version for a period.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VerträgeStandorte : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
{
    public VerträgeStandorte() : base() { }

    [DataMember]
    [Key]
    public int ID { get; set; }
    [DataMember]
    public int VertragsNr { get; set; }
    [DataMember]
    public int FirmenAdressenID { get; set; }
    [DataMember]
    public int VertragVersion { get; set; }
    [DataMember]
    public ZeitraumType Gültigkeitszeitraum { get; set; }
    /// <summary>
    /// Factor and price are both optional; the price is a decimal, which keeps exact decimal
    /// values, and the factor is a double.
    /// </summary>
    [DataMember]
    public double? Berechnungsfaktor { get; set; }
    [DataMember]
    public decimal? AbweichenderPreis { get; set; }
    [DataMember]
    public string Bemerkungen { get; set; } = null!;
    [DataMember]
    public TechDatenType TechDaten { get; set; }
    [DataMember]
    public string? Eigenschaften { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.FirmenAdressen"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual FirmenAdressen? FirmenAdressen { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Verträge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Verträge? Vertrag { get; set; } = null!;
}

/// <summary>
/// Declares no key of its own, unlike the other classes in this file.
/// </summary>
[Serializable]
[DataContract(IsReference = true)]
public class VerträgeZuständigkeiten : ZustaendigkeitenBase
{
    public VerträgeZuständigkeiten() : base() { }

    /// <summary>
    /// Named VertragVertragsNr, not VertragsNr as in the other classes here.
    /// </summary>
    [DataMember]
    public int VertragVertragsNr { get; set; }
    [DataMember]
    public int VertragVersion { get; set; }
    /// <summary>
    /// Nullable here, unlike in VerträgePersonen, so a responsibility may have no person.
    /// </summary>
    [DataMember]
    public int? PersonID { get; set; }
    [DataMember]
    public bool Vertragsbestandteil { get; set; }
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.PersonenBase"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual PersonenBase? Person { get; set; } = null!;
    /// <summary>
    /// [Primär] Referenz auf den <see cref="Priletra.life.data.EntityClasses.Verträge"/>.
    /// </summary>
    [DataMember, Browsable(false)]
    public virtual Verträge Vertrag { get; set; } = null!;
}
