using System.Collections;
using System.Collections.Generic;

namespace Raldero.Infrastructure.PhoneNumbers;

/// <summary>
/// Represents a simple set for the types that need it.
/// </summary>
internal interface ISet<TValue> : ICollection<TValue>, IEnumerable
{
    /// <summary>
    /// Returns whether the item was added; a set reports false when an equal item is already
    /// present.
    /// </summary>
    bool Add(TValue item);
}
