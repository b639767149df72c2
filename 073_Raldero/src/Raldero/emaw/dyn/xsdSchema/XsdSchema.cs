/*
 * Turns an XSD document into type objects and uses them to read and write XML messages. The
 * top-level simpleType, complexType and element definitions are parsed into models and stored by
 * name. Models become ElementType objects on demand through GetType, which caches each result and
 * first builds the base, item, member and element types a model refers to. The constructor
 * registers the built-in XSD types first, then the models, and then builds every non-element model
 * at once, so an undefined or unimplemented type fails at load time. ParseXml and CreateXml depend
 * on this cache and on the element declarations.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using Raldero.emaw.dyn.xsdSchema.Types;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;

namespace Raldero.emaw.dyn.xsdSchema;

/// <summary>
/// An EMAW XSD file loaded into element types: parses XML messages against it and writes them back.
/// </summary>
public class XsdSchema
{
	/// <summary>
	/// The "{namespace}" form turns into an XName when a local name is appended, so XS + "element"
	/// matches schema children in the XSD namespace.
	/// </summary>
	const string XS = "{http://www.w3.org/2001/XMLSchema}";

	/// <summary>
	/// Dictionary.Add fills Models, so two top-level definitions with the same name make the
	/// constructor throw. Types caches built types and also holds the built-in ones.
	/// </summary>
	readonly Dictionary<string, ElementTypeModel> Models = new();
	readonly Dictionary<string, ElementType> Types = new();

	public string EmawVersion { get; }
	public string TargetNameSpace { get; }
	public IEnumerable<ComplexTypeElementModel> PossibleRootElements => Models.Values.OfType<ComplexTypeElementModel>();

	XsdSchema(XElement schema, string version)
	{
		EmawVersion = version;
		TargetNameSpace = (string)schema.Attribute("targetNamespace") ?? "";
		AddStdTypes();
		// Only direct children of the schema root are read. A single definition may yield several
		// models, which is why SelectMany is used.
		foreach (var model in schema.Elements().Where(e => e.Name == XS + "simpleType" || e.Name == XS + "complexType" || e.Name == XS + "element").SelectMany(ElementTypeModel.Parse))
		{
			Models.Add(model.Name, model);
		}
		// Element declarations are not types themselves; they stay in Models for
		// PossibleRootElements and for ref lookups.
		foreach (var model in Models.Values.Where(m => m is not ComplexTypeElementModel))
		{
			GetType(model.Name);
		}
	}

	public static XsdSchema LoadSchema(string file, string version)
	{
		return new XsdSchema(XDocument.Load(file).Root!, version);
	}

	/// <summary>
	/// Built-in XSD types are kept as "{http://www.w3.org/2001/XMLSchema}:name", like anyType.
	/// </summary>
	public ElementType GetType(string name)
	{
		if (name.StartsWith(XS) && !name.StartsWith(XS + ":"))
		{
			name = XS + ":" + name.Substring(XS.Length);
		}
		if (!Types.TryGetValue(name, out var type))
		{
			// A name that is neither cached nor found in Models throws. The type is cached only
			// after Build has returned.
			type = Build(Models.TryGetValue(name, out var model) ? model : throw new Exception($"Der Typ {name} ist im Schema {EmawVersion} nicht definiert."));
			Types[name] = type;
		}
		return type;
	}

	public Task<XmlDocument> ParseXml(string text, CancellationToken cancellationToken)
	{
		// The cancellation token only stops the task if it is cancelled before the task starts.
		// Parse errors surface when the task is awaited.
		return Task.Run(() =>
		{
			var root = XDocument.Parse(text).Root!;
			// The root element is matched only by its local name against the NameRef of each
			// top-level element declaration.
			var element = PossibleRootElements.FirstOrDefault(e => e.NameRef == root.Name.LocalName)
				?? throw new Exception($"Das Element {root.Name.LocalName} ist im Schema {EmawVersion} kein Wurzelelement.");
			var type = GetType(element.Type);
			return new XmlDocument(this, XmlElement.ParseXml(this, element.NameRef, root, type, XmlElement.CheckForSubType(type, root)));
		}, cancellationToken);
	}

	public string CreateXml(XmlDocument document)
	{
		// The root's CurrentType is used rather than the declared type, so a root that was read as
		// a subtype is written back with that subtype.
		return GetType(document.Root.CurrentType).CreateXml(this, document.Root, TargetNameSpace, document.Root.Name).ToString();
	}

	ElementType Build(ElementTypeModel model)
	{
		switch (model)
		{
			case AtomicModel a:
				// A restriction must be based on a generic simple type. Its type argument is
				// reused for AtomicType<T>, so restricting xs:int, a SubType<decimal>, gives
				// AtomicType<decimal>. A list or union base throws.
				var baseType = GetType(a.BaseType) as SimpleType;
				if (baseType == null || !baseType.GetType().IsGenericType)
				{
					throw new Exception($"Der Typ {a.Name} schränkt {a.BaseType} ein, das ist nicht implementiert.");
				}
				var atomic = (SimpleType)Activator.CreateInstance(typeof(AtomicType<>).MakeGenericType(baseType.GetType().GetGenericArguments()),
					System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic, null, new object[] { a.Name, baseType }, null)!;
				var c = (IAtomicConstrains)atomic;
				SetListConstraints(c, a.Length, a.MinLength, a.MaxLength, a.Pattern, a.EnumValues, a.WhiteSpace);
				// Range bounds are parsed with the invariant culture, so "0.5" reads the same on
				// every machine. The digit facets must be non-negative integers, or the parse
				// throws.
				Set(c.MaxInclusive, a.MaxInclusive, v => decimal.Parse(v, CultureInfo.InvariantCulture));
				Set(c.MaxExclusive, a.MaxExclusive, v => decimal.Parse(v, CultureInfo.InvariantCulture));
				Set(c.MinInclusive, a.MinInclusive, v => decimal.Parse(v, CultureInfo.InvariantCulture));
				Set(c.MinExclusive, a.MinExclusive, v => decimal.Parse(v, CultureInfo.InvariantCulture));
				Set(c.TotalDigits, a.TotalDigits, ulong.Parse);
				Set(c.FractionDigits, a.FractionDigits, ulong.Parse);
				return atomic;
			case ListModel l:
				// The item type must build to a SimpleType; otherwise the cast throws.
				var list = new ListType(l.Name, (SimpleType)GetType(l.ItemType));
				SetListConstraints(list, l.Length, l.MinLength, l.MaxLength, l.Pattern, l.EnumValues, l.WhiteSpace);
				return list;
			case UnionModel u:
				return new UnionType(u.Name, u.NeededBaseTypes.Select(t => (SimpleType)GetType(t)).ToArray());
			case ComplexTypeModel ct:
				// The result is null when the base is not a complex type; in that case only the
				// model's own elements are used.
				var baseComplex = GetType(ct.BaseType) as ComplexType;
				var elements = ct.Elements.Select(e =>
				{
					// An element reference takes its type from the referenced top-level element
					// declaration. A missing name throws KeyNotFoundException.
					var referenced = e.IsReference ? (ComplexTypeElementModel)Models[e.Name] : null;
					return new ComplexTypeElement(e, GetType((referenced ?? e).Type), referenced);
				}).ToArray();
				// A structure left as UnknownExtended is taken from the complex base, or defaults
				// to Sequence when there is none.
				var structure = ct.ElementStructure == ComplexTypeModel.ComplexElementStructure.UnknownExtended
					? baseComplex?.ElementStructure ?? ComplexTypeModel.ComplexElementStructure.Sequence
					: ct.ElementStructure;
				// An extension lists the base type's elements first and its own after them. An
				// abstract type is marked as not to be serialized.
				return new ComplexType(ct.Name, GetType(ct.BaseType), structure,
					ct.ExtendsBaseType && baseComplex != null ? baseComplex.Elemente.Concat(elements).ToArray() : elements) { ToSerialize = !ct.IsAbstract };
		}
		throw new Exception($"Der Typ {model.Name} ist nicht implementiert.");
	}

	/// <summary>
	/// Shared by atomic and list types, because both carry the length, pattern, enumeration and
	/// whitespace facets.
	/// </summary>
	static void SetListConstraints(IListConstrains c, FixableConstraintParsedData length, FixableConstraintParsedData minLength, FixableConstraintParsedData maxLength, string[] pattern, string[] enumValues, FixableConstraintParsedData whiteSpace)
	{
		Set(c.Length, length, ulong.Parse);
		Set(c.MinLength, minLength, ulong.Parse);
		Set(c.MaxLength, maxLength, ulong.Parse);
		// The whitespace facet is parsed ignoring case, because XSD writes its values in lower
		// case.
		Set(c.WhiteSpace, whiteSpace, v => Enum.Parse<SimpleType.WhiteSpaceEnum>(v, true));
		c.Pattern.SetFixableConstraint(pattern);
		// An absent or empty enumeration leaves the constraint untouched.
		if (enumValues != null && enumValues.Any())
		{
			c.Enumeration.SetFixableConstraint(enumValues);
		}
	}

	static void Set<T>(Constraint<T> constraint, FixableConstraintParsedData data, Func<string, T> converter)
	{
		// A facet that the model does not carry is null and leaves the constraint unset.
		if (data != null)
		{
			constraint.SetFixableConstraint(data.Value, data.IsFixed, converter);
		}
	}

	void AddStdTypes()
	{
		// The any type goes first, under its own key rather than the "{namespace}:name" form.
		Types[ElementType.ANY_TYPE] = ElementType.AnyType;
		var str = Add(new StdType<string>(XS + ":string", @"[\s\S]*"));
		Add(new SubType<string>(XS + ":normalizedString", str));
		Add(new SubType<string>(XS + ":token", str));
		Add(new StdType<string>(XS + ":anyURI", @"[\s\S]*"));
		Add(new StdType<bool>(XS + ":boolean", "true|false|1|0"));
		Add(new StdType<DateTime>(XS + ":date", @"-?[0-9]{4}-[0-9]{2}-[0-9]{2}(Z|[+-][0-9]{2}:[0-9]{2})?"));
		Add(new StdType<DateTime>(XS + ":dateTime", @"-?[0-9]{4}-[0-9]{2}-[0-9]{2}T[0-9]{2}:[0-9]{2}:[0-9]{2}(\.[0-9]+)?(Z|[+-][0-9]{2}:[0-9]{2})?"));
		Add(new StdType<DateTime>(XS + ":time", @"[0-9]{2}:[0-9]{2}:[0-9]{2}(\.[0-9]+)?(Z|[+-][0-9]{2}:[0-9]{2})?"));
		Add(new StdType<int>(XS + ":gYear", @"-?[0-9]{4}(Z|[+-][0-9]{2}:[0-9]{2})?"));
		Add(new StdType<byte[]>(XS + ":base64Binary", @"[A-Za-z0-9+/=\s]*"));
		var dec = Add(new StdType<decimal>(XS + ":decimal", @"[+-]?([0-9]+(\.[0-9]*)?|\.[0-9]+)"));
		var integer = Add(new SubType<decimal>(XS + ":integer", dec));
		// xs:integer narrows decimal to whole numbers: its pattern allows no decimal point, and
		// FractionDigits is fixed at 0.
		integer.Pattern.SetFixableConstraint(new[] { "[+-]?[0-9]+" });
		integer.FractionDigits.SetFixableConstraint(0, true);
		// Each of these is derived directly from integer with inclusive bounds. For example, byte
		// takes the sbyte range -128 to 127 because xs:byte is signed, and positiveInteger has a
		// minimum of 1 and no maximum.
		foreach (var (name, min, max) in new (string, decimal?, decimal?)[] { ("long", long.MinValue, long.MaxValue), ("int", int.MinValue, int.MaxValue), ("short", short.MinValue, short.MaxValue),
			("byte", sbyte.MinValue, sbyte.MaxValue), ("nonNegativeInteger", 0, null), ("positiveInteger", 1, null) })
		{
			var t = Add(new SubType<decimal>(XS + ":" + name, integer));
			if (min.HasValue) t.MinInclusive.SetFixableConstraint(min.Value);
			if (max.HasValue) t.MaxInclusive.SetFixableConstraint(max.Value);
		}
	}

	T Add<T>(T type) where T : ElementType
	{
		// Registers the type under its own name, replacing any earlier entry, and returns it
		// unchanged so the caller can derive further types from it.
		Types[type.Name] = type;
		return type;
	}
}
