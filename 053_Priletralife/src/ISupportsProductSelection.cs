/*
 * Supplies an optional preset reference date for product selection, or null when none is set.
 */
using System;
namespace Priletra.life
{
    public interface ISupportsProductSelection
    {
        DateTime? PredefinedReferenceDate { get; }
    }
}
