/*
 * Builds the model of an XSD union: the union model comes first, followed by the models of its
 * direct inline member types.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;

internal class UnionModel : SimpleTypeModel
{
	public string[] Elements { get; private init; }

	/// <summary>
	/// Member names come from the memberTypes attribute and from the direct inline member types.
	/// </summary>
	public override IEnumerable<string> NeededBaseTypes { get => Elements; }

	public static IEnumerable<ElementTypeModel> Parse_Union(string name, XElement Union)
	{
		List<ElementTypeModel> l = new List<ElementTypeModel>();

		// Each inline member's models stay grouped, so that member's first model, the member type
		// itself, can supply its name.
		var members = Union.Descendants("{http://www.w3.org/2001/XMLSchema}simpleType").Where(d => d.Parent == Union).Select(s => Parse_SimpleType(s).ToArray()).ToArray();
		l.AddRange(members.SelectMany(m => m));

		// The memberTypes tokens are split on whitespace, namespace-expanded and listed before the
		// inline member names; an absent attribute contributes none.
		l.Insert(0, new UnionModel(Union, name)
		{
			Elements = ((string)Union.Attribute("memberTypes") ?? "").Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
				.Select(t => CheckNameSpace(Union, t)).Concat(members.Where(m => m.Length > 0).Select(m => m[0].Name)).ToArray()
		});

		return l;
	}

	private UnionModel(XElement element, string name) : base(element, name)
	{
	}
}
