/*
 * Describes one batch edit for printing: the new value, the edited property and the affected
 * entries, all taken from the primary constructor.
 */
using System.Collections.Generic;

namespace Priletra.life.Managers.Data.Models.PrintModels.Teilnahmen;

public class BatchEditProtocol<T>(string newValue, string property, params T[] entries)
{
    public string NewValue { get; init; } = newValue;
    public string Property { get; init; } = property;
    public IReadOnlyList<T> Entries { get; init; } = entries;
}
