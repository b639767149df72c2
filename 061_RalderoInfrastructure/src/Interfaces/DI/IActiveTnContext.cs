using Raldero.Types;
using System;

namespace Raldero.Infrastructure.Interfaces.DI;

/// <summary>
/// Can be used to get informations  for acive trainee from userpresentation.
/// </summary>
/// <remarks>Cannot use in ActiveTnContext or ActiveAuftragContext it is self is needed for it.</remarks>
public interface IActiveTnContext
{
    bool HasActive { get; }
    int Id { get; }
    IDateRangeEditValue Förderzeitraum { get; }
    IDateRangeEditValue TnZeitraum { get; }
    IDateRangeEditValue TnZeitraumGeplant { get; }
    IDateRangeEditValue AktufenveRixbschnittZeitraum { get; }
    /// <summary>
    /// Carries no arguments; handlers re-read HasActive, Id and the date ranges after it fires.
    /// </summary>
    event Action ContextChangedCallback;
}
