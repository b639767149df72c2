/*
 * Navigation parameter classes keyed by person id. Equals and GetHashCode use PersonId alone, so a
 * PageViewModelParams equals any other parameter object for the same person, whatever its flags.
 * PageViewModelParams adds the read-only flags, an optional TvId and the actual-participant flag,
 * all set once in the constructor through private setters.
 */
namespace Priletra.life.Content.Stammdaten;
using Priletra.life.data.ValueTypeClasses;

public class StammdatenViewParamsBase
{
    public StammdatenViewParamsBase(int personId)
    {
        PersonId = personId;
    }

    public int PersonId { get; private set; }

    public override bool Equals(object obj)
    {
        if (obj is not StammdatenViewParamsBase param)
            return false;
        return param.PersonId == PersonId;
    }

    public override int GetHashCode()
    {
        return PersonId.GetHashCode();
    }
}

public class PageViewModelParams : StammdatenViewParamsBase
{
    public PageViewModelParams(bool isReadOnly, bool readonlyTvStatus, int? tvId, int personId, bool isActualTeilnehmer) : base(personId)
    {
        IsReadOnly = isReadOnly;
        ReadonlyTvStatus = readonlyTvStatus;
        TvId = tvId;
        IsActualTeilnehmer = isActualTeilnehmer;
    }

    public bool IsReadOnly { get; private set; }

    public bool ReadonlyTvStatus { get; private set; }

    public int? TvId { get; private set; }

    public bool IsActualTeilnehmer { get; private set; }
}
