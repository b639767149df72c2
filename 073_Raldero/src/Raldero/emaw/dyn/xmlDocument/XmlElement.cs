/*
 * Turns an XElement tree into a tree of XmlElement nodes by following schema element types, and
 * then lets callers read and write that tree by path and by typed value. ParseXml sends complex
 * types to the sequence, choice or all parser and simple types to the union, list or atomic
 * parser. Before each child is parsed, CheckForSubType resolves its xsi:type attribute. Leaves are
 * XmlValue nodes, repeated or list-typed content becomes XmlList, and complex content becomes
 * XmlStructure keyed by child name. The list and structure indexers return the shared XmlEmpty for
 * unknown keys, so Select can walk paths without catching exceptions.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml.Linq;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.xmlDocument;

/// <summary>
/// Root of the parsed tree: BaseType is the name of the declared schema type, and CurrentType is
/// the name of the type actually used after subtype resolution.
/// </summary>
public abstract class XmlElement(string Name, string BaseType, string CurrentType)
{
    public readonly string BaseType = BaseType;
    public string CurrentType = CurrentType;
    public string Name { get; } = Name;

    /// <summary>
    /// In XmlList the key is a zero-based position written as a decimal string; in XmlStructure it
    /// is a child's Name.
    /// </summary>
    public abstract XmlElement this[string key] { get; set; }

    public abstract string[] Keys { get; }

    /// <summary>
    /// Gibt von den übergebenen Paths (einzelne Items im Path durch / getrennt)
    /// das erste Element zurück, das nicht Null ist.
    /// </summary>
    public XmlElement Select(params string[] paths)
    {
        foreach (var path in paths)
        {
            XmlElement last = this;
            if(path == ".")
                return this;

            foreach (var p in path.Split('/'))
            {
                last = last[p];
                // Stops descending at the first segment that reports null, so later segments are
                // never looked up on that element.
                if(last.IsNull()) break;
            }

            if(!last.IsNull()) return last;
        }

        return XmlEmpty;
    }

    public abstract object Value { get; }
    public abstract void SetDateTime(DateTime? value);
    public abstract void SetDecimal(decimal? value);
    public abstract void SetString(string? value);
    public abstract void SetInteger(int? value);
    public abstract void SetGuid(Guid? value);
    public abstract void SetBool(bool? value);
    public abstract DateTime? GetDateTime();
    public abstract decimal? GetDecimal();
    public abstract string? GetString();
    public abstract int? GetInteger();
    public abstract Guid? GetGuid();
    public abstract bool? GetBool();
    public abstract int GetCount();
    public abstract bool IsNull();

    /// <summary>
    /// A single shared instance built with all four constructor arguments null; it is what the list
    /// and structure indexers and Select hand back for anything not found.
    /// </summary>
    public static XmlValue XmlEmpty = new XmlValue(null, null, null, null);
    
    /// <summary>
    /// Reads xsi:type and resolves its prefix through CheckNameSpace. A missing or blank attribute
    /// keeps baseType. A name that is not a subtype of baseType throws, so a document can narrow a
    /// declared type but cannot replace it.
    /// </summary>
    internal static ElementType CheckForSubType(ElementType baseType, XElement xmlRoot)
    {
        var type = baseType;
        var typeName = ElementTypeModel.CheckNameSpace(xmlRoot, xmlRoot.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type")?.Value);
        if (!string.IsNullOrWhiteSpace(typeName))
        {
            if (!type.TryFindSubType(typeName, out type))
            {
                throw new Exception($"Es wurde ein Element vom Typ: {baseType.Name} erwartet aber eines vom Typ: {typeName} gefunden.");
            }
        }
        return type;
    }
    
    /// <summary>
    /// elementType is the resolved type, usually the result of CheckForSubType, and selects the
    /// parser; baseType is the declared type, whose Name is kept on the result.
    /// </summary>
    internal static XmlElement ParseXml(XsdSchema xsdSchema, string Name, XElement xmlElement, ElementType baseType, ElementType elementType)
    {
        return elementType switch
        {
            ComplexType complexType => ParseComplexType(xsdSchema, Name, xmlElement, baseType, complexType),
            SimpleType simpleType => ParseSimpleType(xsdSchema, Name, xmlElement, baseType, simpleType),
            _ => throw new Exception(),
        };
    }

    /// <summary>
    /// Looked up by name and binding flags, so renaming ParseAtomicType or changing its
    /// accessibility would leave this null and make the Invoke below fail.
    /// </summary>
    static MethodInfo ParseAtomicTypeMethod = typeof(XmlElement).GetMethod("ParseAtomicType", BindingFlags.Static | BindingFlags.NonPublic)!;
    /// <summary>
    /// Validates the element's text content (XElement.Value joins all descendant text) and throws
    /// on any non-blank error message. The unconverted string is stored together with the declared
    /// and actual type names.
    /// </summary>
    static XmlElement ParseAtomicType<T>(string Name, XElement xmlValue, ElementType baseType, AtomicType<T> valueType)
    {
        var stringValue = xmlValue.Value;
        var validationError = valueType.GetValidationError(stringValue);
        if (!string.IsNullOrWhiteSpace(validationError))
        {
            throw new Exception(validationError);
        }
        return new XmlValue(Name, stringValue, baseType.Name, valueType.Name);
    }

    private static XmlElement ParseSimpleType(XsdSchema xsdSchema, string Name, XElement xmlValue, ElementType baseType, SimpleType valueType)
    {
        switch (valueType)
        {
            case UnionType unionType:
            {
                // The member type name is taken from xsi:type, or, if that is absent, from the
                // element's own expanded name. Union members are tried in declaration order and
                // the first one that knows that name wins.
                string sType = ElementTypeModel.CheckNameSpace(xmlValue, xmlValue.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type")?.Value ?? xmlValue.Name.ToString());
                foreach(var item in unionType.TypesInUnion)
                {
                    // A copy is needed because TryFindSubType overwrites its out argument, while
                    // item must stay unchanged to serve as the base type in the recursive call.
                    SimpleType t = item;
                    if(t.TryFindSubType(sType, out t))
                    {
                        return ParseSimpleType(xsdSchema, Name, xmlValue, item, t);
                    }
                }
                throw new Exception($"Das Object {xmlValue.Name} ist kein Bestandteil vom UnionType {unionType.Name}");
            }

            case ListType listType:
            {
                var items = new List<XmlElement>();
                int index = 0;
                // Filtering descendants by Parent keeps only the direct child elements, in
                // document order.
                foreach (var xmlElement in xmlValue.Descendants().Where(d => d.Parent == xmlValue))
                {
                    var subItemType = listType.ItemType;
                    var sType = ElementTypeModel.CheckNameSpace(xmlElement, xmlElement.Attribute("{http://www.w3.org/2001/XMLSchema-instance}type")?.Value);
                    
                    // When an item carries xsi:type, it must be a subtype of the list's item type
                    // or the whole list is rejected; both branches then parse with the item type
                    // itself.
                    if (!string.IsNullOrWhiteSpace(sType))
                    {
                        if (!subItemType.TryFindSubType(sType, out SimpleType subtype))
                        {
                            throw new Exception($"Die Liste {Name} erwartet den typen {listType.ItemType} enthält aber den typ {sType}");
                        }
                        // Items are named "[1]", "[2]", … through pre-increment, while XmlList's
                        // indexer uses zero-based positions, so the item named "[1]" is found
                        // under key "0".
                        items.Add(ParseSimpleType(xsdSchema, $"[{++index}]", xmlElement, listType.ItemType, subItemType));
                    }
                    else
                    {
                        items.Add(ParseSimpleType(xsdSchema, $"[{++index}]", xmlElement, listType.ItemType, subItemType));
                    }
                }
                return new XmlList(Name, items);
            }
        }

        // For every other simple type, ParseAtomicType is closed over the generic arguments of
        // valueType's runtime class, so that class must have exactly one type argument. Exceptions
        // thrown inside arrive wrapped in TargetInvocationException.
        return (XmlElement)ParseAtomicTypeMethod.MakeGenericMethod(valueType.GetType().GetGenericArguments()).Invoke(null, [Name, xmlValue, baseType, valueType])!;
    }

    /// <summary>
    /// Children may appear in any order. Each one is matched to the first schema element with the
    /// same namespaced name, and children that match nothing are skipped. A second child for the
    /// same schema element makes Dictionary.Add throw. Absent elements simply produce no key, since
    /// MinOccurs is not checked here.
    /// </summary>
    static XmlElement ParseAllType(XsdSchema xsdSchema,string Name, XElement xmlElement, ElementType baseType, ComplexType elementType)
    {
        var values = new Dictionary<ComplexTypeElement, XmlElement>();
        foreach(var xmlValue in xmlElement.Descendants().Where(d => d.Parent == xmlElement))
        {
            foreach(var item in elementType.Elemente)
            {
                if(xmlValue.Name == ElementTypeModel.CheckNameSpace(xmlValue, item.Name))
                {
                    values.Add(item, ParseXml(xsdSchema, item.Name, xmlValue, item.ElementType, CheckForSubType(item.ElementType, xmlValue)));
                    break;
                }
            }
        }
        return new XmlStructure(Name, values.Values, baseType.Name, elementType.Name);
    }
    
    /// <summary>
    /// Matches on local name only, unlike the sequence and all parsers. The matching alternative is
    /// returned as itself, under its own name. If nothing matches, it throws.
    /// </summary>
    static XmlElement ParseChoiceType(XsdSchema xsdSchema, string name, XElement xmlElement, ElementType baseType, ComplexType elementType)
    {
        foreach(var complexType in elementType.Elemente)
        {
            if (xmlElement.Name.LocalName == complexType.Name)
            {
                return ParseXml(xsdSchema, complexType.Name, xmlElement, complexType.ElementType, CheckForSubType(complexType.ElementType, xmlElement));
            }
        }
        throw new Exception($"das Element {name} vom Typ {baseType?.Name} nicht erwartet.");
    }
    

    static XmlElement ParseComplexType(XsdSchema xsdSchema, string Name, XElement xmlElement, ElementType baseType, ComplexType elementType)
    {
        switch (elementType.ElementStructure)
        {
            case ComplexTypeModel.ComplexElementStructure.Sequence:
                return ParseSequenceType(xsdSchema, Name, xmlElement, baseType, elementType);
            case ComplexTypeModel.ComplexElementStructure.Choice:
                // The first child element is the chosen alternative, or the element itself when it
                // has no children. For <p><b/></p>, the result is a structure "p" with the single
                // key "b".
                return new XmlStructure(Name, [ParseChoiceType(xsdSchema, Name, xmlElement.Elements().FirstOrDefault() ?? xmlElement, baseType, elementType)], baseType.Name, elementType.Name);
            case ComplexTypeModel.ComplexElementStructure.All:
                return ParseAllType(xsdSchema, Name, xmlElement, baseType, elementType);
            case ComplexTypeModel.ComplexElementStructure.UnknownExtended:
                throw new Exception("Sollte an dieser Stelle eigentlich nicht mehr vorkommen sondern hätte schon früher einen Fehler erzeugen sollen!");
            default:
                throw new Exception();
        }
    }
    
    /// <summary>
    /// A single cursor walks the child elements while the schema items are taken in order. Each
    /// item consumes consecutive siblings with its name, up to MaxOccurs, where a negative value
    /// means unbounded. Any element left over at the end is an error, so the document must follow
    /// the schema order exactly.
    /// </summary>
    static XmlElement ParseSequenceType(XsdSchema xsdSchema, string Name, XElement xmlElement, ElementType baseType, ComplexType elementType)
    {
        List<XmlElement> values = new List<XmlElement>();
        XNode? currentNode = xmlElement.FirstNode;

        // Skips leading text, whitespace and comment nodes; later advances use ElementsAfterSelf,
        // which skips them on its own.
        while (currentNode != null && currentNode is not XElement) { currentNode = currentNode.NextNode; }
        
        XElement? currentXElement = currentNode as XElement;
        
        foreach (var item in elementType.Elemente)
        {
            // An optional item is treated as absent when the cursor is exhausted or when the
            // current element has blank text. If that blank element carries the item's name, it is
            // consumed; otherwise the cursor is left for the next item.
            if(currentXElement is null || (item.MinOccurs == 0 && string.IsNullOrWhiteSpace(currentXElement.Value)))
            {
                // Only an exhausted cursor can reach this point for a required item, because the
                // blank-text case needs MinOccurs 0.
                if(item.MinOccurs > 0)
                    throw new Exception($"Es wurde ein Element vom Typ: {item.ElementType.Name} erwartet aber {Name} hat keine weiteren Elemente.");
                
                if(currentXElement is not null && currentXElement.Name == ElementTypeModel.CheckNameSpace(currentXElement, item.Name))
                    currentXElement = currentXElement.ElementsAfterSelf().FirstOrDefault();
                
                continue;
            }

            List<XmlElement> subItemLists = new List<XmlElement>();
            
            // For example, with MaxOccurs 2 and three <x> siblings, two are parsed and the third
            // stays under the cursor, where it must match a later item or cause the
            // unexpected-element error.
            while(currentXElement is not null
                  && currentXElement.Name == ElementTypeModel.CheckNameSpace(currentXElement, item.Name)
                  &&(item.MaxOccurs < 0 || item.MaxOccurs > subItemLists.Count))
            {
                subItemLists.Add(ParseXml(xsdSchema, item.Name, currentXElement, item.ElementType, CheckForSubType(item.ElementType, currentXElement)));

                currentXElement = currentXElement.ElementsAfterSelf().FirstOrDefault();         
            }

            // An item with a Structure stands for a nested group parsed from the current element,
            // which therefore must exist. Children of sequence and all groups are spliced into
            // this level, a choice adds one node, and the cursor then moves past the element that
            // was consumed.
            if(item.Structure is not null)
            {
                switch (item.Structure)
                {
                    case ComplexTypeModel.ComplexElementStructure.Sequence:
                        subItemLists.AddRange(((XmlStructure)ParseSequenceType(xsdSchema, Name, currentXElement!, item.ElementType, (ComplexType)CheckForSubType(item.ElementType, currentXElement!))).Values);
                        break;
                    case ComplexTypeModel.ComplexElementStructure.Choice:
                        subItemLists.Add(ParseChoiceType(xsdSchema, Name, currentXElement!, item.ElementType, (ComplexType)CheckForSubType(item.ElementType, currentXElement!)));
                        break;
                    case ComplexTypeModel.ComplexElementStructure.All:
                        subItemLists.AddRange(((XmlStructure)ParseAllType(xsdSchema, Name, currentXElement!, item.ElementType, (ComplexType)CheckForSubType(item.ElementType, currentXElement!))).Values);
                        break;
                    case ComplexTypeModel.ComplexElementStructure.UnknownExtended:
                        throw new Exception("Sollte an dieser Stelle eigentlich nicht mehr vorkommen sondern hätte schon früher einen Fehler erzeugen sollen!");
                }

                currentXElement = currentXElement?.ElementsAfterSelf().FirstOrDefault();
            }

            // Checked after group parsing, so spliced group results count toward MinOccurs.
            if(item.MinOccurs > subItemLists.Count)
            {
                throw new Exception($"Es wurden mind. {item.MinOccurs} Elemente vom Type {item.ElementType.Name} erwartet aber nur {subItemLists.Count} gefunden.");
            }

            // An item with MaxOccurs 1 is added directly under its own name, while unbounded or
            // larger items are always wrapped in an XmlList, even when zero or one element was
            // found.
            if(item.MaxOccurs < 0 || item.MaxOccurs > 1)
            {
                values.Add(new XmlList(item.Name, subItemLists));
            }
            else
            { 
                values.AddRange(subItemLists);
            }
        }

        if(currentXElement is not null)
        {
            throw new Exception($"Es wurde ein unerwartetes Element {currentXElement.Name} in {Name} gefunden.");
        }
        return new XmlStructure(Name, values, baseType.Name, elementType.Name);
    }
}

/// <summary>
/// The type names are fixed to anyType whatever the items hold; items keep their order and are
/// addressed by position.
/// </summary>
public class XmlList(string Name, IEnumerable<XmlElement> Items) : XmlElement(Name, "{http://www.w3.org/2001/XMLSchema}:anyType", "{http://www.w3.org/2001/XMLSchema}:anyType"),
    IEnumerable<XmlElement>
{
    /// <summary>
    /// Takes its own copy of the sequence; a null sequence gives an empty list.
    /// </summary>
    readonly List<XmlElement> Items = Items?.ToList() ?? new List<XmlElement>();

    public override XmlElement this[string key]
    {
        get
        {
            // With three items, "2" returns the third item, while "3", "-1" or "x" return
            // XmlEmpty.
            if(!int.TryParse(key, out var i) || i < 0 || i >= Items.Count)
                return XmlEmpty;
            return Items[i];
        }
        set
        {
            // Non-numeric keys are ignored, but an out-of-range number reaches the List indexer,
            // which throws ArgumentOutOfRangeException.
            if(int.TryParse(key, out var i))
                Items[i] = value;
        }
    }

    /// <summary>
    /// Joins each item's Value with ", "; GetString below does the same with the items' strings.
    /// </summary>
    public override object Value => string.Join(", ", Items.Select(i => i.Value));
    public override string[] Keys => Enumerable.Range(0,Items.Count).Select(i=>i.ToString()).ToArray();

    public override string? GetString() => string.Join(", ", Items.Select(i => i.GetString()));
    public override DateTime? GetDateTime() => null;
    /// <summary>
    /// Counts by enumerating the list itself, which gives the item count.
    /// </summary>
    public override int GetCount() => this.Count();

    public override decimal? GetDecimal() => null;
    public override void SetDateTime(DateTime? value) { }
    public override void SetDecimal(decimal? value) { }

    public override int? GetInteger() => null;

    public override Guid? GetGuid() => null;

    public override bool? GetBool() => null;

    /// <summary>
    /// A list never reports null, not even when it is empty.
    /// </summary>
    public override bool IsNull()
    {
        return false;
    }

    public override void SetInteger(int? value) { }

    /// <summary>
    /// The value is split on a bare comma and applied only when the part count equals the item
    /// count; "a,b,c" on three items sets them in order, while "a,b" changes nothing. A null value
    /// throws.
    /// </summary>
    public override void SetString(string? value)
    {
        var subvalues = value!.Split(",");
        if(subvalues.Count() == Items.Count())
        {
            foreach (var (Item1, Item2) in Items.Zip(subvalues))
            {
                Item1.SetString(Item2);
            }
        }
    }

    public override void SetGuid(Guid? value) { }

    public override void SetBool(bool? value) { }

    public IEnumerator<XmlElement> GetEnumerator() => Items.GetEnumerator();

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Items.GetEnumerator();
    
    public void Remove(XmlElement item)
    {
        Items.Remove(item);
    }

    public void Add(XmlElement item)
    {
        Items.Add(item);
    }

    /// <summary>
    /// Each item line starts with the list's Name, followed by the item's own text.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb= new StringBuilder();
        sb.Append(Name);
        sb.AppendLine(": [");
        foreach(var item in Items)
        {
            sb.Append(Name);
            sb.AppendLine(item.ToString());
        }
        sb.Append("]");
        return sb.ToString();
    }
}

/// <summary>
/// Children are stored by their Name. For a few known CurrentType names, the typed getters and
/// setters map a single scalar onto named child fields.
/// </summary>
public class XmlStructure : XmlElement, IDictionary<string,XmlElement>
{
    readonly Dictionary<string,XmlElement> Intern;

    /// <summary>
    /// The IDictionary view returns the live key collection, while the public Keys property returns
    /// an array snapshot.
    /// </summary>
    ICollection<string> IDictionary<string, XmlElement>.Keys => Intern.Keys;

    /// <summary>
    /// Produces one "key: value" line per child, using each child's Value.
    /// </summary>
    public override object Value => string.Join(Environment.NewLine, Intern.Select(i => i.Key +": " + i.Value.Value?.ToString()));

    public override XmlElement this[string key]
    {
        get
        {
            // A missing key gives XmlEmpty instead of KeyNotFoundException; the setter adds or
            // replaces.
            if(!Intern.ContainsKey(key))
                return XmlEmpty;
            return Intern[key];
        }
        set
        {
            Intern[key] = value;
        }
    }

    public override string[] Keys => Intern.Keys.ToArray();

    public ICollection<XmlElement> Values => Intern.Values;

    public int Count => Intern.Count;

    public bool IsReadOnly => false;

    /// <summary>
    /// Children are keyed by Name, so two items with the same Name make ToDictionary throw; this
    /// can happen when group results are spliced into a sequence. currentType defaults to baseType.
    /// </summary>
    public XmlStructure(string Name,IEnumerable<XmlElement> Items,string baseType, string? currentType = null) : base(Name,baseType, currentType ?? baseType)
    {
        Intern = Items?.ToDictionary(i => i.Name)??new Dictionary<string, XmlElement>();
    }

    public override int? GetInteger() => null;

    /// <summary>
    /// Only the two date type names react; every other type ignores the call. A null value writes
    /// null into "jahr", "monat" and "tag", and a missing child throws KeyNotFoundException.
    /// </summary>
    public override void SetDateTime(DateTime? value)
    {
        if(CurrentType == "{http://ba.emaw.types}DatumTyp" || CurrentType == "{http://ba.emaw.types}GeburtsDatumTyp")
        {
            Intern["jahr"].SetInteger(value?.Year);
            Intern["monat"].SetInteger(value?.Month);
            Intern["tag"].SetInteger(value?.Day);
        }
    }

    public override Guid? GetGuid() => null;

    public override bool? GetBool() => null;

    public override void SetInteger(int? value) { }

    public override bool IsNull()
    {
        return false;
    }

    /// <summary>
    /// Splits the value into whole and hundredths parts: 12.345 gives vorkomma 12 and nachkomma 34,
    /// because 1234.5 % 100 = 34.5 is truncated by the int cast.
    /// </summary>
    public override void SetDecimal(decimal? value)
    {
        if(CurrentType == "{http://ba.emaw.types}VorkommaNachkommaTyp" || CurrentType == "{http://ba.emaw.types}VorkommaNachkomma025SchritteTyp")
        {
            Intern["vorkomma"].SetInteger(value is not null? (int)Math.Floor(value.Value) : null);
            Intern["nachkomma"].SetInteger(value is not null? (int)((value * 100) % 100) : null);
        }
    }

    public override void SetGuid(Guid? value) { }

    public override void SetBool(bool? value) { }

    /// <summary>
    /// The string is split into named children, and extra parts are ignored. "08:30" gives stunde
    /// "08" and minute "30". Fewer parts than a type expects throws IndexOutOfRangeException.
    /// </summary>
    public override void SetString(string? value)
    {
        if(CurrentType == "{http://ba.emaw.types}UhrzeitTyp")
        {
            var sub = value!.Split(":");
            Intern["stunde"].SetString(sub[0]);
            Intern["minute"].SetString(sub[1]);
        }
        else if(CurrentType == "{http://ba.emaw.types}TraegerreferenzTyp")
        {
            var sub = value!.Split("/");
            Intern["arbeitsamtsnummer"].SetString(sub[0]);
            Intern["lfdnr"].SetString(sub[1]);
            Intern["quelle"].SetString(sub[2]);
        }
        else if(CurrentType == "{http://ba.emaw.types}MassnahmereferenzTyp")
        {
            var sub = value!.Split("/");
            Intern["arbeitsamtsnummer"].SetString(sub[0]);
            Intern["lfdnr"].SetString(sub[1]);
            Intern["quelle"].SetString(sub[2]);
            Intern["jahr"].SetString(sub[3]);
        }
    }

    /// <summary>
    /// A structure always counts as one element.
    /// </summary>
    public override int GetCount() => 1;

    /// <summary>
    /// Builds the date from three integer children. A null child throws at .Value, and an
    /// impossible date such as month 13 throws from the DateTime constructor.
    /// </summary>
    public override DateTime? GetDateTime()
    {
        if(CurrentType == "{http://ba.emaw.types}DatumTyp")
        {
            return new DateTime(Intern["jahr"].GetInteger()!.Value,Intern["monat"].GetInteger()!.Value,Intern["tag"].GetInteger()!.Value);
        }
        else if(CurrentType == "{http://ba.emaw.types}GeburtsDatumTyp")
        {
            return new DateTime(Intern["jahr"].GetInteger()!.Value,Intern["monat"].GetInteger()!.Value,Intern["tag"].GetInteger()!.Value);
        }
        return null;
    }

    /// <summary>
    /// The reverse of SetDecimal: vorkomma 12 and nachkomma 34 give 12 + 34/100 = 12.34. A null
    /// child throws.
    /// </summary>
    public override decimal? GetDecimal()
    {
        if(CurrentType == "{http://ba.emaw.types}VorkommaNachkommaTyp")
        {
            return Intern["vorkomma"].GetInteger()!.Value + ((decimal)Intern["nachkomma"].GetInteger()!.Value / 100) ;
        }
        else if(CurrentType == "{http://ba.emaw.types}VorkommaNachkomma025SchritteTyp")
        {
            return Intern["vorkomma"].GetInteger()!.Value + ((decimal)Intern["nachkomma"].GetInteger()!.Value / 100);
        }
        return null;
    }

    /// <summary>
    /// Missing time parts default to "0" and "00", so a null stunde with minute "5" gives "0:5". In
    /// the reference formats, null parts become empty between the slashes.
    /// </summary>
    public override string? GetString()
    {
        if(CurrentType == "{http://ba.emaw.types}UhrzeitTyp")
        {
            return  (Intern["stunde"].GetString()??"0") + ":" +  (Intern["minute"].GetString() ?? "00");
        }
        else if(CurrentType == "{http://ba.emaw.types}TraegerreferenzTyp")
        {
            return Intern["arbeitsamtsnummer"].GetString() + "/" + Intern["lfdnr"].GetString() + "/"+ Intern["quelle"].GetString();
        }
        else if(CurrentType == "{http://ba.emaw.types}MassnahmereferenzTyp")
        {
            return Intern["arbeitsamtsnummer"].GetString() + "/" + Intern["lfdnr"].GetString() + "/"+ Intern["quelle"].GetString()+ "/"+ Intern["jahr"].GetString();
        }
        return null;
    }

    public void Clear()
    {
        Intern.Clear();
    }

    public bool Remove(string key)
    {
        return Intern.Remove(key);
    }

    public bool ContainsKey(string key)
    {
        return Intern.ContainsKey(key);
    }

    /// <summary>
    /// Throws on a duplicate key, unlike the indexer setter, which replaces the existing child.
    /// </summary>
    public void AddItem(string key, XmlElement value)
    {
        Intern.Add(key,value);
    }

    /// <summary>
    /// Goes through AddItem, so a duplicate key throws here too.
    /// </summary>
    public void Add(KeyValuePair<string, XmlElement> item)
    {
        AddItem(item.Key, item.Value);
    }

    public bool Remove(KeyValuePair<string, XmlElement> item)
    {
        // Removes the entry only when both the key and the stored value match the pair.
        return ((ICollection<KeyValuePair<string, XmlElement>>)Intern).Remove(item);
    }

    public bool TryGetValue(string key, out XmlElement value)
    {
        return Intern.TryGetValue(key,out value!);
    }

    public bool Contains(KeyValuePair<string, XmlElement> item)
    {
        // True only when the key exists and its stored value equals the pair's value.
        return Intern.Contains(item);
    }

    public IEnumerator<KeyValuePair<string, XmlElement>> GetEnumerator()
    {
        return Intern.GetEnumerator()!;
    }

    public void CopyTo(KeyValuePair<string, XmlElement>[] array, int arrayIndex)
    {
        ((ICollection<KeyValuePair<string, XmlElement>>)Intern).CopyTo(array,arrayIndex);
    }

    /// <summary>
    /// Children are written in the order of Values, each through its own ToString, which supplies
    /// its name.
    /// </summary>
    public override string ToString()
    {
        StringBuilder sb= new StringBuilder();
        sb.Append(Name);
        sb.AppendLine(": {");
        foreach(var item in Values)
        {
            sb.AppendLine(item.ToString());
        }
        sb.Append("}");
        return sb.ToString();
    }

    /// <summary>
    /// The explicit interface Add also goes through AddItem, so it rejects duplicate keys.
    /// </summary>
    void IDictionary<string, XmlElement>.Add(string key, XmlElement value)
    {
        AddItem(key,value);
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => Intern.GetEnumerator();
}
