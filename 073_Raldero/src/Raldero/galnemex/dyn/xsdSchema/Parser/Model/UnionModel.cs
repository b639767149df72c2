using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;

internal class UnionModel : SimpleTypeModel
{
	public string[] Elements { get; private init; }

	/// <summary>
	/// Member names come from inline member types only; a memberTypes attribute is not read.
	/// </summary>
	public override IEnumerable<string> NeededBaseTypes { get => Elements; }

	public static IEnumerable<ElementTypeModel> Parse_Union(string name, XElement Union)
	{
		List<ElementTypeModel> l = new List<ElementTypeModel>();

		// Only direct simpleType children are parsed; their nested types are flattened into the
		// same list.
		l.AddRange(Union.Descendants("{http://www.w3.org/2001/XMLSchema}simpleType").Where(d => d.Parent == Union).SelectMany(Parse_SimpleType).ToArray());

		// The names are taken before the union is inserted, so the union never lists itself.
		l.Insert(0, new UnionModel(Union, name)
		{
			Elements = l.Select(x => x.Name).ToArray()
		});

		return l;
	}

	private UnionModel(XElement element, string name) : base(element, name)
	{
	}
}
