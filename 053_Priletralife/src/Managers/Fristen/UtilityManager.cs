using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.Managers.Fristen;

/// <summary>Helpers of the deadline lists.</summary>
internal static class UtilityManager
{
    /// <summary>When set, listed deadlines are returned without their assigning and executing persons.</summary>
    internal static bool DisableDoubleFristenChecking { get; set; }

    /// <summary>The persons with the given IDs, read in one query.</summary>
    internal static Task<PersonenBase[]> GetPersonenAsync(int?[] Ids, QlDataContext Ctx) =>
        Ctx.PersonenBase.Where(x => Ids.Contains(x.ID)).ToArrayAsync();
}
