using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

namespace Raldero.emaw.dyn.xsdSchema.Parser.Model;

class FixableConstraintParsedData
{
	/// <summary>
	/// Values are kept as raw attribute text; IsFixed defaults to "false" when the attribute is
	/// absent.
	/// </summary>
	public string Value = null;
	public string IsFixed = null;
}

internal class ListModel : SimpleTypeModel
{
	public readonly string ItemType;

	public FixableConstraintParsedData WhiteSpace = null;
	public FixableConstraintParsedData MinLength = null;
	public FixableConstraintParsedData MaxLength = null;
	public FixableConstraintParsedData Length = null;
	public string[] EnumValues = null;
	public string[] Pattern = null;

	public override IEnumerable<string> NeededBaseTypes { get => [ ItemType ]; }

	private ListModel(XElement element, string name, string itemType) : base(element, name)
	{
		ItemType = itemType;
	}

	public static IEnumerable<ElementTypeModel> Parse_List(string name, XElement List, XElement Restrictions)
	{
		var l = new List<ElementTypeModel>();

		// An empty restriction stands in when none was given, so every facet query below yields
		// null or an empty array.
		Restrictions ??= new XElement("{http://www.w3.org/2001/XMLSchema}restriction");

		// A prefixed name is expanded like every other type name.
		string itemType = CheckNameSpace(List, List?.Attribute("itemType")?.Value);

		// Without itemType the item type comes from an inline simpleType, parsed first so its name
		// can be taken from the head of its list.
		if (string.IsNullOrWhiteSpace(itemType))
		{
			// Only a direct child counts; types nested in it are parsed with it.
			XElement XStore = List?.Elements("{http://www.w3.org/2001/XMLSchema}simpleType")?.DefaultIfEmpty(null)?.SingleOrDefault();

			if (XStore != null)
			{
				l.AddRange(SimpleTypeModel.Parse_SimpleType(XStore));

				itemType = l.First().Name;
			}
		}

		// The list model goes in front of its inline item types. Only direct facets count, so those
		// of an inline item type stay with its own model. Each single-valued facet throws if it
		// occurs more than once; pattern and enumeration may repeat.
		l.Insert(0, new ListModel(List, name, itemType){
			Length = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}length").Select(x=> new FixableConstraintParsedData()
			{
				Value   = x.Attribute("value")?.Value,
				IsFixed = x.Attribute("fixed")?.Value ?? "false"
			}).SingleOrDefault(),
			MinLength = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}minLength").Select(x=> new FixableConstraintParsedData()
			{
				Value   = x.Attribute("value")?.Value,
				IsFixed = x.Attribute("fixed")?.Value ?? "false"
			}).SingleOrDefault(),
			MaxLength = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}maxLength").Select(x=> new FixableConstraintParsedData()
			{
				Value   = x.Attribute("value")?.Value,
				IsFixed = x.Attribute("fixed")?.Value ?? "false"
			}).SingleOrDefault(),
			Pattern = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}pattern").Select(x=> x.Attribute("value")?.Value).ToArray(),
			EnumValues = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}enumeration").Select(x=> x.Attribute("value")?.Value).ToArray(),
			WhiteSpace = Restrictions.Elements("{http://www.w3.org/2001/XMLSchema}whiteSpace").Select(x => new FixableConstraintParsedData()
			{
				Value = x.Attribute("value")?.Value,
				IsFixed = x.Attribute("fixed")?.Value ?? "false"
			}).SingleOrDefault()
		});

		return l;
	}
}
