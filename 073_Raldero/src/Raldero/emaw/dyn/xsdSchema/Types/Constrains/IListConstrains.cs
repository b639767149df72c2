/*
 * Declares the length, pattern, enumeration and whitespace facets a schema type may carry, each
 * wrapped in a Constraint.
 */
namespace Raldero.emaw.dyn.xsdSchema.Types.Constrains
{
    public interface IListConstrains
    {
        Constraint<ulong> Length { get; }
        Constraint<ulong> MinLength { get; }
        Constraint<ulong> MaxLength { get; }
        Constraint<string[]> Pattern { get; }
        Constraint<string[]> Enumeration { get; }
        Constraint<SimpleType.WhiteSpaceEnum> WhiteSpace { get; }
    }
}
