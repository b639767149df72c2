/*
 * Declares the numeric range and digit-count facets an atomic schema type may carry, on top of the
 * list facets.
 */
namespace Raldero.emaw.dyn.xsdSchema.Types.Constrains
{
    public interface IAtomicConstrains : IListConstrains
    {
        Constraint<decimal> MaxInclusive { get; }
        Constraint<decimal> MaxExclusive { get; }
        Constraint<decimal> MinInclusive { get; }
        Constraint<decimal> MinExclusive { get; }
        Constraint<ulong> FractionDigits { get; }
        Constraint<ulong> TotalDigits { get; }
    }
}
