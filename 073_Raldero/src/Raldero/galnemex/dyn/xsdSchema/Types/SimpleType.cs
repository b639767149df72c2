/*
 * Base for simple types, with two facet implementations. FixableConstraint copies an inherited
 * value and fixed flag from a parent constraint, records whether the value was inherited or set
 * locally, and runs a consistency callback before accepting a change. NonFixableConstraint has no
 * fixed flag and hands storage to get and set callbacks supplied by the owning type.
 */
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;
using System;
using Raldero.emaw.dyn.xsdSchema.Parser;

namespace Raldero.emaw.dyn.xsdSchema.Types
{
	public class SimpleType : ElementType
	{
		public enum WhiteSpaceEnum
		{
			Preserve, Replace, Collapse
		}

		protected SimpleType(string name, ElementType baseType) : base(name, baseType)
		{
		}

#pragma warning disable 693
		/// <summary>
		/// T must be comparable so that a fixed value can be checked for equality.
		/// </summary>
		protected class FixableConstraint<T> : Constraint<T> where T : IComparable
		{

			readonly Action<bool, T, T> CheckConsistency;

			private enum Herkunft
			{
				Undefined,
				Inherited,
				SetLocally
			}

			private Herkunft IsSet = Herkunft.Undefined;
			private bool IsFixed;


			private T Value;

			public FixableConstraint(Constraint<T> parent, Action<bool, T, T> CheckConsistency = null)
			{
				this.CheckConsistency = CheckConsistency;
				if (parent != null)
				{
					// The parent must be a FixableConstraint<T>, or the cast throws; an unset
					// parent leaves this constraint Undefined.
					var constraint = (FixableConstraint<T>)parent;
					if (constraint.IsSet != Herkunft.Undefined)
					{
						Value = constraint.Value;
						IsSet = Herkunft.Inherited;
						IsFixed = constraint.IsFixed;
					}
				}
			}

			public void set_value(T value, bool isFixed = false)
			{
				// Setting a fixed constraint to an equal value passes without running the
				// callback; a different value throws.
				if (IsFixed)
				{
					if (value.CompareTo(Value) != 0)
					{
						throw new Exception($"Es wurde versucht ein fixed Constraint zu überschreiben!");
					}
				}
				else
				{
					// The callback sees whether any value existed, including an inherited one, and
					// can throw before the old value is overwritten.
					CheckConsistency?.Invoke(IsSet != Herkunft.Undefined, Value, value);
					Value = value;
				}
				IsSet = Herkunft.SetLocally;
				// The fixed flag can only be switched on, never cleared.
				IsFixed |= isFixed;
			}

			public override bool TryGetValue(out T value)
			{
				value = Value;
				return IsSet != Herkunft.Undefined;
			}

			public override bool IsSetLocal() => (IsSet == Herkunft.SetLocally);

			public override void SetFixableConstraint(T value, bool isFixable = false)
			{
				set_value(value, isFixable);
			}

			public override void SetFixableConstraint(string value, string isFixable, Func<string, T> converter)
			{
				// A blank value is ignored. A blank fixed flag means false; otherwise bool.Parse
				// accepts only "true" or "false", ignoring case, and throws on any other text.
				if (!string.IsNullOrWhiteSpace(value))
				{
					set_value(converter(value), !string.IsNullOrWhiteSpace(isFixable) && bool.Parse(isFixable));
				}
			}
		}

		protected class NonFixableConstraint<T> : Constraint<T>
		{
			readonly Action<T> Set;
			readonly Func<T> Get;

			public NonFixableConstraint(Action<T> set, Func<T> get)
			{
				Set = set;
				Get = get;
			}


			private bool IsSet;

			public override bool IsSetLocal() => IsSet;
			public override bool TryGetValue(out T value)
			{
				// Always reports a value; it may be null when the owner's getter returns null.
				value = Get();
				return true;
			}

			public override void SetFixableConstraint(T value, bool isFixable = false)
			{
				Set(value);
				IsSet = true;
			}

			public override void SetFixableConstraint(string value, string isFixable, Func<string, T> converter)
			{
				// Unlike FixableConstraint, a blank string still reaches the converter.
				Set(converter(value));
				IsSet = true;
			}
		}
	}
}
