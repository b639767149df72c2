/*
 * Turns XSD complexType and element declarations into flat lists of ElementTypeModel. Each list
 * starts with the model for the declaration itself, followed by the models of any inline or
 * anonymous types found inside it. Parse_ComplexType picks the content model, possibly under a
 * complexContent restriction or extension, and hands it to the private builder. The builder walks
 * the content model's direct children: elements go to Parse_Element, and nested groups become
 * generated anonymous types. Names for unnamed declarations come from static counters shared by
 * every parse, so generated names depend on parse order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;
internal class ComplexTypeModel : ElementTypeModel
{
	/// <summary>
	/// Each unnamed type or element bumps its counter before the name is built, so the first
	/// unnamed complex type in the process is UnnamedComplexType_1.
	/// </summary>
	private static uint _UnnamedElements = 0;
	private static uint _UnnamedTypes = 0;

	public enum ComplexElementStructure { Sequence, Choice, All, UnknownExtended }

	public readonly ComplexElementStructure ElementStructure;
	public readonly bool                    ExtendsBaseType;
	public readonly bool                    IsAbstract;

	public IEnumerable<ComplexTypeElementModel> Elements = null;

	public override IEnumerable<string> NeededBaseTypes
	{
		// Needs Elements to be set, as the builder does. Reference entries contribute the
		// referenced name, other entries their type, and duplicates collapse.
		get => new string[] { BaseType }.Concat(Elements.Select(e => e.IsReference ? e.Name : e.Type)).Distinct();
	}

	protected ComplexTypeModel(XElement element, string name, string baseType, ComplexElementStructure elementStructure, bool extendsBaseType) : base(element, name, baseType)
	{
		ExtendsBaseType  = extendsBaseType;
		IsAbstract       = element?.Attribute("abstract")?.Value == "true";
		ElementStructure = elementStructure;
	}

	public static IEnumerable<ElementTypeModel> Parse_Element(XElement element)
	{
		// The element's own model goes first, ahead of the inline types it declared.
		var l = Parse_Element(element, out var model).ToList();

		l.Insert(0, model);

		return l;
	}

	public static IEnumerable<ElementTypeModel> Parse_ComplexType(XElement ComplexType)
	{
		string name = ComplexType.Attribute("name")?.Value ?? $"UnnamedComplexType_{++_UnnamedTypes}";

		// Each lookup takes direct children only and yields null when absent; SingleOrDefault
		// throws if the same compositor appears twice.
		XElement sequence = ComplexType.Descendants("{http://www.w3.org/2001/XMLSchema}sequence").Where(x => x.Parent == ComplexType).DefaultIfEmpty(null).SingleOrDefault();
		XElement choice   = ComplexType.Descendants("{http://www.w3.org/2001/XMLSchema}choice").Where(x => x.Parent == ComplexType).DefaultIfEmpty(null).SingleOrDefault();
		XElement all      = ComplexType.Descendants("{http://www.w3.org/2001/XMLSchema}all").Where(x => x.Parent == ComplexType).DefaultIfEmpty(null).SingleOrDefault();

		XElement complexContent = ComplexType.Descendants("{http://www.w3.org/2001/XMLSchema}complexContent").Where(x => x.Parent == ComplexType).DefaultIfEmpty(null).SingleOrDefault();

		bool extendsBaseType = false;
		string baseType = "{http://www.w3.org/2001/XMLSchema}:anyType";

		if (complexContent != null)
		{
			baseType = ComplexType.Attribute("base")?.Value ?? baseType;

			XElement restriction = complexContent.Descendants("{http://www.w3.org/2001/XMLSchema}restriction").Where(x => x.Parent == complexContent).DefaultIfEmpty(null).SingleOrDefault();
			XElement extension = complexContent.Descendants("{http://www.w3.org/2001/XMLSchema}extension").Where(x => x.Parent == complexContent).DefaultIfEmpty(null).SingleOrDefault();

			// A restriction keeps extendsBaseType false, and any other complexContent is read as
			// an extension. In both cases the compositors inside replace those found directly.
			if (restriction != null)
			{
				baseType = restriction.Attribute("base")?.Value ?? baseType;
				sequence = restriction.Descendants("{http://www.w3.org/2001/XMLSchema}sequence").Where(x => x.Parent == restriction).DefaultIfEmpty(null).SingleOrDefault();
				choice   = restriction.Descendants("{http://www.w3.org/2001/XMLSchema}choice").Where(x => x.Parent == restriction).DefaultIfEmpty(null).SingleOrDefault();
				all      = restriction.Descendants("{http://www.w3.org/2001/XMLSchema}all").Where(x => x.Parent == restriction).DefaultIfEmpty(null).SingleOrDefault();
			}
			else
			{
				baseType = extension.Attribute("base")?.Value ?? baseType;
				extendsBaseType = true;
				sequence = extension.Descendants("{http://www.w3.org/2001/XMLSchema}sequence").Where(x => x.Parent == extension).DefaultIfEmpty(null).SingleOrDefault();
				choice = extension.Descendants("{http://www.w3.org/2001/XMLSchema}choice").Where(x => x.Parent == extension).DefaultIfEmpty(null).SingleOrDefault();
				all = extension.Descendants("{http://www.w3.org/2001/XMLSchema}all").Where(x => x.Parent == extension).DefaultIfEmpty(null).SingleOrDefault();
			}
		}

		// Sequence wins over choice, and choice over all. With none, the type gets
		// UnknownExtended, is marked as extending its base and has no element entries.
		if (sequence != null)
		{
			return Parse_ComplexType(ComplexType, name, baseType, extendsBaseType, ComplexElementStructure.Sequence, sequence);
		}
		if (choice != null)
		{
			return Parse_ComplexType(ComplexType, name, baseType, extendsBaseType, ComplexElementStructure.Choice, choice);
		}
		if (all != null)
		{
			return Parse_ComplexType(ComplexType, name, baseType, extendsBaseType, ComplexElementStructure.All, all);
		}

		return Parse_ComplexType(ComplexType, name, baseType, true, ComplexElementStructure.UnknownExtended, null);
	}

	public static IEnumerable<ElementTypeModel> Parse_Element(XElement element, out ComplexTypeElementModel model, ComplexElementStructure structure, string name = null)
	{
		string baseType = element.Attribute("base")?.Value ?? "{http://www.w3.org/2001/XMLSchema}:anyType";
		// For a nested group the name gets the parent prefix. For example, parent Order with the
		// counter at 2 gives Order_UnbenanntesElement_3, and its anonymous type is
		// Order_UnbenanntesElement_3Typ.
		string elname = element.Attribute("name")?.Value ?? $"{(string.IsNullOrWhiteSpace(name) ? "" : name + "_")}UnbenanntesElement_{++_UnnamedElements}";

		var l = Parse_ComplexType(element, elname + "Typ", baseType, false, ComplexElementStructure.Choice, element).ToList();

		// l.First() is the generated type because the builder inserts it at index 0. The element
		// entry carries the group kind and fixed occurrences of 1 and 1, while the type is
		// recorded as Choice.
		model = new ComplexTypeElementModel(element, elname, structure, l.First().Name, false, 1, 1);

		return l;
	}

	public static IEnumerable<ElementTypeModel> Parse_Element(XElement element, out ComplexTypeElementModel model, string name = null)
	{
		var l = new List<ElementTypeModel>();

		// Blank or absent occurrence attributes stay null, and unbounded becomes -1. For example,
		// maxOccurs 3 gives 3, while non-numeric text makes int.Parse throw.
		int? minOccurs = string.IsNullOrWhiteSpace(element.Attribute("minOccurs")?.Value) ? null : int.Parse(element.Attribute("minOccurs").Value);
		int? maxOccurs = string.IsNullOrWhiteSpace(element.Attribute("maxOccurs")?.Value) ? null : (element.Attribute("maxOccurs").Value == "unbounded" ? -1 : int.Parse(element.Attribute("maxOccurs").Value));

		string @ref = element.Attribute("ref")?.Value;

		// A ref yields only the element entry, so the returned list is empty.
		if (!string.IsNullOrWhiteSpace(@ref))
		{
			model = new ComplexTypeElementModel(element, @ref, minOccurs, maxOccurs);
		}
		else
		{
			string elname = element.Attribute("name")?.Value ?? $"{(string.IsNullOrWhiteSpace(name) ? "" : name + "_")}UnbenanntesElement_{++_UnnamedElements}";

			string type = null;

			// Searches direct children only; inline types nested deeper are picked up when the
			// inline type itself is parsed.
			XElement inlinetype = element.Elements("{http://www.w3.org/2001/XMLSchema}simpleType").Concat(element.Elements("{http://www.w3.org/2001/XMLSchema}complexType")).DefaultIfEmpty(null).SingleOrDefault();
			// The inline type's models go back to the caller, and its first model names the
			// element's type, so a type attribute is then ignored. A simpleType and a complexType
			// together make SingleOrDefault throw.
			if (inlinetype != null)
			{
				var ts = ElementTypeModel.Parse(inlinetype).ToArray();

				l.AddRange(ts);

				type = ts.First().Name;
			}

			if (string.IsNullOrWhiteSpace(type))
			{
				type = element.Attribute("type")?.Value
					?? element.Attribute("substitutionGroup")?.Value
					?? "{http://www.w3.org/2001/XMLSchema}:anyType";
			}

			// Any value other than true or false, such as 1, throws.
			bool nillable = bool.Parse(element.Attribute("nillable")?.Value ?? "false");

			model = new ComplexTypeElementModel(element, elname, null, type, nillable, minOccurs, maxOccurs);
		}

		return l;
	}

	static IEnumerable<ElementTypeModel> Parse_ComplexType(XElement e, string name, string baseType, bool extendsBaseType, ComplexElementStructure elementStructure, XElement elementlist)
	{
		List<ComplexTypeElementModel> entries = new List<ComplexTypeElementModel>();
		List<ElementTypeModel>        models  = new List<ElementTypeModel>();

		if (elementlist != null)
		{
			// Only direct children are visited, in document order. Annotation adds nothing, and
			// any other kind, such as any, throws.
			foreach (var cte in elementlist.Descendants().Where(x => x.Parent == elementlist).ToArray())
			{
				ComplexTypeElementModel model = null;

				if (cte.Name == "{http://www.w3.org/2001/XMLSchema}element")
				{
					models.AddRange(Parse_Element(cte, out model, name));
				}
				else if (cte.Name == "{http://www.w3.org/2001/XMLSchema}choice")
				{
					models.AddRange(Parse_Element(cte, out model, ComplexElementStructure.Choice, name));
				}
				else if (cte.Name == "{http://www.w3.org/2001/XMLSchema}sequence")
				{
					models.AddRange(Parse_Element(cte, out model, ComplexElementStructure.Sequence, name));
				}
				else if (cte.Name == "{http://www.w3.org/2001/XMLSchema}all")
				{
					models.AddRange(Parse_Element(cte, out model, ComplexElementStructure.All, name));
				}
				else if (cte.Name != "{http://www.w3.org/2001/XMLSchema}annotation")
				{
					throw new Exception($"Komplexer Typ {cte.Name} nicht implementiert");
				}

				if (model != null) entries.Add(model);
			}
		}

		// The type's own model is inserted first, so callers can take First() as the type just
		// parsed.
		models.Insert(0, new ComplexTypeModel(e, name, baseType, elementStructure, extendsBaseType){ Elements = entries });

		return models;
	}
}
