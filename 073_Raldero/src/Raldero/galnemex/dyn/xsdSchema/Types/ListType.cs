/*
 * List simple type placed under AnyType, with an item type and its own facets. The length facets
 * are FixableConstraints whose callbacks throw ArgumentException when a new value widens an
 * earlier one or contradicts another length facet. Each pattern call adds a group of alternative
 * patterns. WhiteSpace accepts only Collapse.
 */
using System;
using System.Linq;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;

namespace Raldero.emaw.dyn.xsdSchema.Types
{

	public class ListType : SimpleType, IListConstrains
	{
		public SimpleType ItemType;

		public  Constraint<ulong> Length { get; }
		public  Constraint<ulong> MinLength { get; }
		public  Constraint<ulong> MaxLength { get; }
		protected string[][] PatternList;
		protected string[] EnumerationList;
		public Constraint<string[]> Pattern { get; }
		public Constraint<string[]> Enumeration { get; }
		public  Constraint<WhiteSpaceEnum> WhiteSpace { get; }

		internal ListType(string name, SimpleType ItemType) : base(name, AnyType)
		{
			this.ItemType = ItemType;
			// The minimum may only rise and may not exceed a set maximum. For example, after min
			// 3, setting 2 throws, and with max 5, setting min 6 throws.
			MinLength = new FixableConstraint<ulong>(null, CheckConsistency: (wasSet, oldMinlength, newMinlength) =>
			{
				if (wasSet && oldMinlength > newMinlength)
				{
					throw new ArgumentException($"Die min. Länge von {Name} darf nicht verringert werden");
				}

				if (MaxLength != null && MaxLength.TryGetValue(out ulong maxlength) && maxlength < newMinlength)
				{
					throw new ArgumentException($"Die min. Länge von {Name} darf nicht größer sein als die max. Länge erlaubt");
				}
			});

			// The maximum may only fall and may not drop below a set minimum.
			MaxLength = new FixableConstraint<ulong>(null, CheckConsistency: (wasSet, oldMaxlength, newMaxlength) =>
			{
				if (wasSet && oldMaxlength < newMaxlength)
				{
					throw new ArgumentException($"Die max. Länge von {Name} darf nicht erhöht werden");
				}

				if (MinLength.TryGetValue(out ulong minlength) && minlength > newMaxlength)
				{
					throw new ArgumentException($"Die max. Länge von {Name} darf nicht kleiner sein als die min. Länge erlaubt");
				}
			});

			// Once set, the length cannot change, and it must lie within any set minimum and
			// maximum.
			Length = new FixableConstraint<ulong>(null, CheckConsistency: (wasSet, oldLength, newLength) =>
			{
				if (wasSet && oldLength != newLength)
				{
					throw new ArgumentException($"Die Länge von {Name} darf sich nicht ändern");
				}
				if (MinLength.TryGetValue(out ulong minlength) && minlength > newLength)
				{
					throw new ArgumentException($"Die Länge von {Name} darf nicht kleiner sein als vorherige angaben von min_length");
				}
				if (MaxLength.TryGetValue(out ulong maxlength) && maxlength < newLength)
				{
					throw new ArgumentException($"Die Länge von {Name} darf nicht größer sein als vorherige angaben von max_length");
				}
			});

			Pattern = new NonFixableConstraint<string[]>(PatternConstrain =>
			{
				if (PatternConstrain != null && PatternConstrain.Any())
				{

					// Duplicates inside one group are removed.
					PatternConstrain = PatternConstrain.Distinct().ToArray();


					if (PatternList == null)
					{
						PatternList = new[] { PatternConstrain };
					}
					else
					{
						// A new group is kept only if no existing group is a subset of it; any
						// existing superset is then replaced by it. With [{a,b}] and new {a}, the
						// result is [{a}]; with [{a}] and new {a,b}, nothing changes.
						if (PatternList.All(p => p.Except(PatternConstrain).Any()))
						{
							PatternList = PatternList.Concat(new[] { PatternConstrain })
								.Select(p => !PatternConstrain.Except(p).Any() ? PatternConstrain : p)
								.Distinct()
								.ToArray();
						}
					}
				}
			}, () =>
			{
				// Each group becomes one regex of alternatives, so ["x","y"] becomes
				// "(?:x)|(?:y)"; the result is null while no pattern is set.
				return PatternList?.Select(p => $@"(?:{string.Join(")|(?:", p)})").ToArray();
			});

			Enumeration = new NonFixableConstraint<string[]>(Enum => {
				// Replaces any earlier list instead of merging with it.
				EnumerationList = Enum;
			}, () => EnumerationList);

			WhiteSpace = new FixableConstraint<WhiteSpaceEnum>(null, CheckConsistency: (_, _, newWhiteSpace) =>
			{
				if (newWhiteSpace != WhiteSpaceEnum.Collapse)
				{
					throw new Exception("der Typ " + name + " ist erlaubt List nur mit whiteSpace=collapsed.");
				}
			});
		}
	}
}
