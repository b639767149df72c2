/*
 * Atomic type derived from another atomic type with the same value type T.
 */
namespace Raldero.emaw.dyn.xsdSchema.Types
{
    internal class SubType<T> : AtomicType<T>
    {
        public SubType(string name, AtomicType<T> baseType) : base(name, baseType)
        {
        }
    }
}
