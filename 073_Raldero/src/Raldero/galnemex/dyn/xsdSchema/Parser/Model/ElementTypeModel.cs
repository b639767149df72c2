/*
 * Base model for parsed XSD types, holding a namespace-expanded name and base type. Parse
 * dispatches a schema node to the simple or complex parsers and throws for any other node name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;
public class ElementTypeModel
{
	public readonly string BaseType;

	public readonly string Name;

	public virtual IEnumerable<string> NeededBaseTypes { get => [ BaseType ]; }

	internal static string CheckNameSpace(XElement element, string typename)
	{
		if (string.IsNullOrWhiteSpace(typename) || typename.StartsWith("{") || typename.StartsWith("Element_")) return typename;

		if (!typename.Contains(":")) return $"{{{element.GetDefaultNamespace()}}}{typename}";

		string[] tns = typename.Split(':');

		return $"{{{element.GetNamespaceOfPrefix(tns[0])}}}{tns[1]}";
	}

	protected ElementTypeModel(XElement element, string name, string baseType = "{http://www.w3.org/2001/XMLSchema}:anyType")
	{
		BaseType = CheckNameSpace(element, baseType);

		Name = CheckNameSpace(element, name);
	}

	internal static IEnumerable<ElementTypeModel> Parse(XElement type)
	{
		if (type.Name == "{http://www.w3.org/2001/XMLSchema}simpleType")
		{
			return SimpleTypeModel.Parse_SimpleType(type);
		}
		if (type.Name == "{http://www.w3.org/2001/XMLSchema}element")
		{
			return ComplexTypeModel.Parse_Element(type);
		}
		if (type.Name == "{http://www.w3.org/2001/XMLSchema}complexType")
		{
			return ComplexTypeModel.Parse_ComplexType(type);
		}

		throw new Exception($"Unbekannter Typ: {type.Name}");
	}
}
