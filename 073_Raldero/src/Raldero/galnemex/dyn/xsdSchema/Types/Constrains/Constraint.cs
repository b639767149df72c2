/*
 * Abstract facet: TryGetValue reads it, and the two setters assign it directly or from strings
 * through a converter.
 */
using System;

namespace Raldero.emaw.dyn.xsdSchema.Types.Constrains
{
	public abstract class Constraint<T>
	{
		public abstract bool TryGetValue(out T value);

		public abstract void SetFixableConstraint(T value, bool isFixable = false);

		public abstract void SetFixableConstraint(string value, string isFixable, Func<string, T> converter);

		public abstract bool IsSetLocal();
	}
}
