/*
 * Exposes the current selection both as one nullable item and as a sequence.
 */
using System.Collections.Generic;

namespace Raldero.Components.Interfaces
{
    public interface ISupportsItemSelection
    {
        object? SelectedItem { get; }
        IEnumerable<object> SelectedItems { get; }
    }
}
