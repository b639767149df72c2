/*
 * Base-less atomic type whose Pattern facet is set to the given pattern.
 */
namespace Raldero.emaw.dyn.xsdSchema.Types
{
	internal class StdType<T> : AtomicType<T>
	{
		public StdType(string name, string pattern) : base(name, null)
		{
			Pattern.SetFixableConstraint(new[] { pattern });
		}
	}
}
