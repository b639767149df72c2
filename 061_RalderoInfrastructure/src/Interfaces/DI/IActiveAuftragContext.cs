using Raldero.Types;
using System;

namespace Raldero.Infrastructure.Interfaces.DI;

/// <summary>
/// Can be used to get informations  for acive surbroker from userpresentation.
/// </summary>
/// <remarks>Cannot use in ActiveTnContext or ActiveAuftragContext it is self is needed for it.</remarks>
public interface IActiveAuftragContext
{
    bool HasActive { get; }
    int Id { get; }
    IDateRangeEditValue Zeitraum { get; }

    /// <summary>
    /// Carries no arguments; handlers re-read HasActive, Id and Zeitraum after it fires.
    /// </summary>
    event Action ContextChangedCallback;
}
