/*
 * Cache contract returning persons in a dictionary keyed by acronym.
 */
using Priletra.life.data.EntityClasses;
using System.Collections.Generic;

namespace Priletra.life.data
{
    public interface ICacheManager
    {
        Dictionary<string, PersonenBase> GetPersonenByAcronym();
    }
}
