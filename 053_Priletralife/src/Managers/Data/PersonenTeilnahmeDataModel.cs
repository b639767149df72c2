/*
 * Init-only models of a person and their participations: each PersonenTeilnahme points back to its
 * PersonModel, and each PersonModel lists its participations.
 */
using Raldero.Types.Enums;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.Managers.Data;

public class PersonenTeilnahme
{
    public int PersonId { get; init; }
    public int TeilnahmenNo { get; init; }
    public string Name { get; init; }
    public Teilnahmestatus? Status { get; init; }
    public DateTime? FoerderBeginn { get; init; }
    public DateTime? FoerderEnde { get; init; }
    public DateTime? EinstiegsDatum { get; init; }
    public DateTime? AusstiegsDatum { get; init; }
    /// <summary>
    /// The null! initializers only silence nullability warnings; TechDaten and Person stay null
    /// unless set in the object initializer.
    /// </summary>
    public TechDatenType TechDaten { get; init; } = null!;
    public int AuftragNo { get; init; }
    public PersonModel Person { get; init; } = null!;
}

public class PersonModel
{
    public PersonModel()
    {
    }

    public int Id { get; init; }
    public string Name { get; init; }
    public string Vorname { get; init; }
    /// <summary>
    /// Same rule: Teilnahmen is null, not an empty list, unless the creator assigns one.
    /// </summary>
    public List<PersonenTeilnahme> Teilnahmen { get; init; } = null!;
    public DateTime? Geburtsdatum { get; init; }
    public string RVNummer { get; init; }
    public string SVNummer { get; init; }
    public TechDatenType TechDaten { get; init; }
}
