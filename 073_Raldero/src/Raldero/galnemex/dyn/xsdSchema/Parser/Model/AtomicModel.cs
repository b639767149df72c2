/*
 * Builds the parse model for an XSD simple-type restriction. The base type comes from the
 * restriction's "base" attribute. If that is missing, it comes from a single inline simpleType
 * child, and the models parsed from that child are returned together with the restriction's own
 * model. Each facet child is stored either as a value with its "fixed" flag kept as text, or, for
 * pattern and enumeration, as a string array. NeededBaseTypes then reports the base type name to
 * whatever resolves types after parsing.
 */
using System.Linq;
using System.Collections.Generic;
using Raldero.emaw.dyn.xsdSchema.Types;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model
{


	/// <summary>
	/// Parse result for a restriction of a base simple type; instances are created only through
	/// Parse_Atomic.
	/// </summary>
	internal class AtomicModel : SimpleTypeModel
	{
		/// <summary>
		/// Each facet field stays null when the restriction has no child of that name, because
		/// SingleOrDefault yields null on an empty sequence.
		/// </summary>
		public FixableConstraintParsedData FractionDigits;
		public FixableConstraintParsedData MaxInclusive;
		public FixableConstraintParsedData MaxExclusive;
		public FixableConstraintParsedData MinExclusive;
		public FixableConstraintParsedData MinInclusive;
		public FixableConstraintParsedData TotalDigits;
		public FixableConstraintParsedData WhiteSpace;

		public FixableConstraintParsedData MinLength;
		public FixableConstraintParsedData MaxLength;
		public FixableConstraintParsedData Length;

		/// <summary>
		/// Both arrays are empty, never null, when no such child exists; an entry is null when its
		/// child lacks a value attribute.
		/// </summary>
		public string[] EnumValues;
		public string[] Pattern;

		/// <summary>
		/// Yields exactly one entry, which is null when neither a base attribute nor an inline
		/// simpleType was found.
		/// </summary>
		public override IEnumerable<string> NeededBaseTypes { get { return new[] { BaseType }; } }

		/// <summary>
		/// Parst ein XSD element das aus einem Basistyp 
		/// mit zusätzlichen Restriktionen zusammengesetzt wird.
		/// </summary>
		/// <param name="name">Der Name des Typen</param>
		/// <param name="Restrictions">Restriktionen auf den zugrunde liegenden 
		/// Typen
		/// </param>
		/// <returns>Datensätze, die den Typ definieren, der definiert wird</returns>
		public static IEnumerable<ElementTypeModel> Parse_Atomic(string name, XElement Restrictions)
		{
			// Collects the restriction's model plus any models of an inline base type.
			var types = new List<ElementTypeModel>();
			// Casting a missing XAttribute to string gives null, which falls into the inline-type
			// branch below.
			var BaseType = (string)Restrictions?.Attribute("base");
			if (string.IsNullOrWhiteSpace(BaseType))
			{
				// The Parent check keeps only direct children.
				// DefaultIfEmpty(null).SingleOrDefault gives null when there is none and throws
				// when there are two or more.
				var inlineType = Restrictions.Descendants("{http://www.w3.org/2001/XMLSchema}simpleType")
						.Where(t => t.Parent == Restrictions).DefaultIfEmpty((XElement)null).SingleOrDefault();
				if (inlineType != null)
				{
					types.AddRange(SimpleTypeModel.Parse_SimpleType(inlineType));
					// The inline type has no name of its own in the schema, so the first model
					// Parse_SimpleType returns supplies the name used as the base.
					BaseType = types.First().Name;
				}
			}
			// The restriction itself goes first, before the models of its inline base type.
			// Only direct children are read, so facets of an inline base stay with its own model.
			// A facet that occurs twice makes SingleOrDefault throw. A missing fixed
			// attribute reads as "false". Patterns and enumerations keep every occurrence.
			types.Insert(0, new AtomicModel(Restrictions, name, BaseType)
			{
				Length = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}length").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				MinLength = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}minLength").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				MaxLength = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}maxLength").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),

				Pattern = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}pattern").Select(x =>x.Attribute("value")?.Value).ToArray(),
				EnumValues = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}enumeration").Select(x =>x.Attribute("value")?.Value).ToArray(),
				WhiteSpace = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}whiteSpace").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),

				MaxInclusive = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}maxInclusive").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				MaxExclusive = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}maxExclusive").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),

				MinExclusive = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}minExclusive").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				MinInclusive = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}minInclusive").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				TotalDigits = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}totalDigits").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
				FractionDigits = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}fractionDigits").Select(x => new FixableConstraintParsedData() { Value = x.Attribute("value")?.Value, IsFixed = x.Attribute("fixed")?.Value ?? "false" }).SingleOrDefault(),
			});
			// Index 0 is always the restriction's own model; any inline base models follow it.
			return types;
		}

		AtomicModel(XElement element, string name, string baseType) : base(element, name, baseType)
		{
		}
	}
}
