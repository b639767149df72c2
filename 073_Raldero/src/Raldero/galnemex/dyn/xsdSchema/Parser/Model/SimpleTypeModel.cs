using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;

internal abstract class SimpleTypeModel : ElementTypeModel
{
	private static uint _UnnamedTypes = 0;

	public static IEnumerable<ElementTypeModel> Parse_SimpleType(XElement SimpleType)
	{
		string name = SimpleType.Attribute("name")?.Value ?? $"UnnamedSimpleType_{++_UnnamedTypes}";

		// Only direct children are read, so nested member or item types do not leak their
		// restrictions here; a list or union given as the inline base of a restriction is still found.
		XElement Restrictions = SimpleType.Elements("{http://www.w3.org/2001/XMLSchema}restriction")?.DefaultIfEmpty(null)?.SingleOrDefault();
		XElement XList = SimpleType.Elements("{http://www.w3.org/2001/XMLSchema}list")?.DefaultIfEmpty(null)?.SingleOrDefault()
			?? Restrictions?.Elements("{http://www.w3.org/2001/XMLSchema}simpleType").Elements("{http://www.w3.org/2001/XMLSchema}list").DefaultIfEmpty(null).SingleOrDefault();
		XElement XUnion = SimpleType.Elements("{http://www.w3.org/2001/XMLSchema}union")?.DefaultIfEmpty(null)?.SingleOrDefault()
			?? Restrictions?.Elements("{http://www.w3.org/2001/XMLSchema}simpleType").Elements("{http://www.w3.org/2001/XMLSchema}union").DefaultIfEmpty(null).SingleOrDefault();

		// A list is checked before a union, and anything else is handled as an atomic type.
		if (XList != null)
		{
			return ListModel.Parse_List(name, XList, Restrictions);
		}
		else if (XUnion != null)
		{
			return UnionModel.Parse_Union(name, XUnion);
		}
		else
		{
			return AtomicModel.Parse_Atomic(name, Restrictions);
		}
	}

	protected SimpleTypeModel(XElement element, string name, string baseType = "{http://www.w3.org/2001/XMLSchema}:anyType") : base(element, name, baseType)
	{
	}
}
