// Pieces of KnownFields that its other files call and no file holds, written from their callers: the random
// source of the prefills, the lookup of a configured field by its candidate paths, the reflection over the
// nested rule classes (fields, getter/setter pairs) and the simple-type end of the schema walk.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Types;
using Raldero.emaw.dyn.xsdSchema.Types.Constrains;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    /// <summary>Random source of all prefills (read by the expression trees through reflection, so it stays a private static field).</summary>
    private static Random PrefillRnd = new();

    /// <summary>The configured field of the first of the paths that has one (element path or info path); else null.</summary>
    private static FieldInfo GetInfo(Dictionary<string, FieldInfo> info, params string[] paths)
    {
        foreach (var path in paths)
        {
            if (path != null && info.TryGetValue(path, out var field))
                return field;
        }
        return null;
    }

    /// <summary>
    /// The fields of one rule class: its static fields, methods (a getter and a setter of one name make one field)
    /// and nested classes, grouped by name. Compiler-made members (lambda closures) are skipped.
    /// </summary>
    private static IEnumerable<FieldInfo> CreateFieldInformation(Type typ, string path, string SelectorPath)
    {
        var Members = typ.GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.DeclaredOnly)
                         .Where(m => m.MemberType is MemberTypes.Field or MemberTypes.Method or MemberTypes.NestedType
                                     && !m.Name.StartsWith("<") && !m.IsDefined(typeof(CompilerGeneratedAttribute), false))
                         .GroupBy(m => m.Name)
                         .ToArray();
        return Members.SelectMany(g => CreateFieldInformation(g.Key, g.ToArray(), path, SelectorPath, Members)).Where(f => f != null).ToArray();
    }

    /// <summary>
    /// A static field: a lambda (or expression of one) is evaluated for each event, any other value is fixed.
    /// Private fields are hidden and read-only, like private getters.
    /// </summary>
    private static FieldInfo CreateSingleField(System.Reflection.FieldInfo info, string memberName, string path)
    {
        var Mask = info.GetCustomAttributes(false).OfType<MaskAttribute>().SingleOrDefault();
        var Range = info.GetCustomAttributes(false).OfType<RangeAttribute>().SingleOrDefault();
        var Column = info.GetCustomAttributes(false).OfType<ColumnAttribute>().SingleOrDefault();
        var IgnoreSelected = info.GetCustomAttributes(false).OfType<IgnoreSelectedOnSetAttribute>().Any();
        var IgnoreLastSelector = info.GetCustomAttributes(false).OfType<IgnoreLastSelectorAttribute>().Any();
        var UpdateMessages = info.GetCustomAttributes(false).OfType<UpdateAllMessagesAttribute>().Any();
        var fieldPath = path + "/" + memberName.Replace("__", "-").TrimStart('_');
        var display = info.IsPrivate ? FieldDisplay.Hidden | FieldDisplay.ReadOnly : FieldDisplay.Default;
        var value = info.GetValue(null);
        var function = value switch
        {
            LambdaExpression l => l.Compile(),
            Delegate d => d,
            _ => null
        };
        if (function is not null)
        {
            return new FieldInfo(fieldPath, Column?.Header, Column?.ToolTip, Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected, UpdateMessages,
                                 display, Column?.ValueChangeBy, ereignis => function.DynamicInvoke(ereignis), null, function.Method.ReturnType, IgnoreLastSelector)
                   { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
        }
        return new FieldInfo(fieldPath, Column?.Header, Column?.ToolTip, Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected, UpdateMessages,
                             display | FieldDisplay.ReadOnly, Column?.ValueChangeBy, value, info.FieldType, IgnoreLastSelector)
               { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
    }

    /// <summary>A getter (with a value) and a setter (void, event and value) of one name make one editable field.</summary>
    private static FieldInfo CreateMultiMemberField(string memberName, MemberInfo[] fields, string path)
    {
        var Getter = fields.OfType<MethodInfo>().First(m => m.ReturnType != typeof(void));
        var Setter = fields.OfType<MethodInfo>().FirstOrDefault(m => m.ReturnType == typeof(void) && m.GetParameters().Length == 2);
        var Mask = Getter.GetCustomAttributes(false).OfType<MaskAttribute>().SingleOrDefault();
        var Range = Getter.GetCustomAttributes(false).OfType<RangeAttribute>().SingleOrDefault();
        var Column = Getter.GetCustomAttributes(false).OfType<ColumnAttribute>().SingleOrDefault();
        var IgnoreSelected = Getter.GetCustomAttributes(false).OfType<IgnoreSelectedOnSetAttribute>().Any();
        var IgnoreLastSelector = Getter.GetCustomAttributes(false).OfType<IgnoreLastSelectorAttribute>().Any();
        var UpdateMessages = Getter.GetCustomAttributes(false).OfType<UpdateAllMessagesAttribute>().Any();
        var withEvent = Getter.GetParameters().Any();
        return new FieldInfo(path + "/" + memberName.Replace("__", "-").TrimStart('_'), Column?.Header, Column?.ToolTip, Mask?.Mask, Range?.Min, Range?.Max,
                             IgnoreSelected, UpdateMessages, Getter.IsPrivate ? FieldDisplay.Hidden : FieldDisplay.Default, Column?.ValueChangeBy,
                             ereignis => Getter.Invoke(null, withEvent ? new object[] { ereignis } : new object[] { }),
                             Setter is null ? null : (ereignis, value) => Setter.Invoke(null, new[] { ereignis, value }),
                             Getter.ReturnType, IgnoreLastSelector)
               { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
    }

    /// <summary>
    /// The element of the referenced event at a field path: "emaw" and the type choices ("Typ{...}") are left out,
    /// as are the new/old parts of a correction, whose paths point into the corrected event; repeat indexes go.
    /// </summary>
    private static XmlElement GetBezugData(string path, XmlElement Bezug)
    {
        return GetBezugData(path.Split('/').Where(p => p != "ereignisneu" && p != "ereignisalt").ToArray(), 1, Bezug);
    }

    /// <summary>The element of the referenced event at the path parts after skip (the leading ones name the new event).</summary>
    private static XmlElement GetBezugData(string[] path, int skip, XmlElement Bezug)
    {
        var element = Bezug ?? XmlElement.XmlEmpty;
        foreach (var part in path.Skip(skip).Where(p => !p.StartsWith("Typ{")))
        {
            var name = part.Contains('[') ? part[..part.IndexOf('[')] : part;
            element = element[name];
            if (element.IsNull()) break;
        }
        return element;
    }

    /// <summary>
    /// A simple element becomes one column: enumerations a choice, xs:boolean a check box, dates a date, whole
    /// numbers and decimals a number, the rest text with the schema's pattern as mask and its maximal length.
    /// </summary>
    private static IEnumerable<XmlElementInfo> GetFieldsFromAtomicType(XsdSchema schema, SimpleType type, Dictionary<string, FieldInfo> info, string path, string infoPath, SelectiveXmlElementInfo selector, bool nullable, CancellationToken cancellationToken)
    {
        if (cancellationToken.IsCancellationRequested) return null;
        var pathLast = path.Split('/').Last();
        var header = pathLast.Substring(0, 1).ToUpper() + pathLast.Substring(1);
        var valueType = type.GetType().IsGenericType ? type.GetType().GetGenericArguments()[0] : typeof(string);
        string[] options = null, patterns = null;
        ulong maxLength = 0;
        if (type is IListConstrains constrains)
        {
            constrains.Enumeration.TryGetValue(out options);
            constrains.Pattern.TryGetValue(out patterns);
            constrains.MaxLength.TryGetValue(out maxLength);
        }
        var columnType = options is { Length: > 0 } ? ColumnType.Enum
                         : valueType == typeof(bool) ? ColumnType.Bool
                         : valueType == typeof(DateTime) ? ColumnType.Date
                         : valueType == typeof(int) || valueType == typeof(long) ? ColumnType.IntNumber
                         : valueType == typeof(decimal) || valueType == typeof(double) ? ColumnType.Number
                         : ColumnType.Text;
        var field = GetInfo(info, infoPath, path)
                    ?? new FieldInfo(path, header, path, patterns?.FirstOrDefault(), null, null, false, false, FieldDisplay.Default, null,
                                     _ => null, null, valueType.IsValueType ? typeof(Nullable<>).MakeGenericType(valueType) : valueType);
        return new[]
        {
            new XmlElementInfo(columnType, header, path, field, field.IgnoreLastSelector ? selector?.Selector : selector, nullable)
            {
                Optionen = options,
                Mask = field.OverwriteMask ?? patterns?.FirstOrDefault(),
                MaxLength = maxLength is > 0 and < int.MaxValue ? (int)maxLength : int.MaxValue
            }
        };
    }

    /// <summary>A list of simple values is entered as one text.</summary>
    private static IEnumerable<XmlElementInfo> GetFieldsFromListType(XsdSchema schema, ListType type, Dictionary<string, FieldInfo> info, XmlElement Bezug, string path, string infoPath, SelectiveXmlElementInfo selector, CancellationToken cancellationToken)
        => GetFieldsFromAtomicType(schema, type, info, path, infoPath, selector, true, cancellationToken);

    /// <summary>A union of simple types is entered as one text (any member type may match).</summary>
    private static IEnumerable<XmlElementInfo> GetFieldsFromUnionType(XsdSchema schema, UnionType type, Dictionary<string, FieldInfo> info, ref IEnumerable<XmlElementInfo> ChildFields, ref SelectiveXmlElementInfo ChildCountField, XmlElement Bezug, string path, string infoPath, SelectiveXmlElementInfo selector, CancellationToken cancellationToken)
        => GetFieldsFromAtomicType(schema, type, info, path, infoPath, selector, true, cancellationToken);

    /// <summary>
    /// The configured fields of the rule classes by path, with the event's schema type pinned (a held,
    /// read-only value of "emaw/ereignis/Typ"), so that the walk offers the fields of that type only.
    /// </summary>
    internal static Dictionary<string, FieldInfo> GetFieldInfos(string ereignisTyp)
    {
        var info = new Dictionary<string, FieldInfo>();
        foreach (var field in CreateFieldInformation(typeof(emaw), "emaw", null))
            info.TryAdd(field.Path, field);
        if (ereignisTyp is not null)
            info["emaw/ereignis/Typ"] = new FieldInfo("emaw/ereignis/Typ", "Typ", "emaw/ereignis/Typ", null, null, null, false, false,
                                                      FieldDisplay.HideField | FieldDisplay.ReadOnly | FieldDisplay.HoldValue, null, ereignisTyp, typeof(string));
        return info;
    }

    /// <summary>
    /// The XML element at path from the entered values (keyed by field path): a complex element takes the chosen
    /// subtype ("/Typ"), leaves out an optional child whose "Hat..." is not set and repeats a child as often as its
    /// "Anzahl..." says (numbered [1], [2], ... or, in the child table, by row); a simple element takes its value.
    /// Elements without any value are left out (null).
    /// </summary>
    internal static XmlElement SetFields(XsdSchema schema, Dictionary<string, ValueViewModel> data, string path, ElementType type)
    {
        type ??= schema.GetType(schema.PossibleRootElements.Single().Type);
        var name = path.Split('/').Last();
        if (name.Contains('['))
            name = name[..name.IndexOf('[')];
        if (type is ComplexType complex)
        {
            if (data.TryGetValue(path + "/Typ", out var typValue) && typValue.Value?.ToString() is { } t)
            {
                if (!t.Contains('}')) t = $"{{{schema.TargetNameSpace}}}{t}";
                if (complex.TryFindSubType(t, out ComplexType subType))
                {
                    complex = subType;
                    path = $"{path}/Typ{{{subType.Name.Split('}').Last()}}}";
                }
            }
            var children = new List<XmlElement>();
            foreach (var e in complex.Elemente)
            {
                var childPath = path + "/" + e.Name;
                var upperName = e.Name.Substring(0, 1).ToUpper() + e.Name.Substring(1);
                if (e.MaxOccurs == 1)
                {
                    if (data.TryGetValue(childPath + "/Hat" + upperName, out var hat) && hat.Value is not true)
                        continue;
                    if (SetFields(schema, data, childPath, e.ElementType) is { } child)
                        children.Add(child);
                }
                else
                {
                    var count = data.TryGetValue(childPath + "/Anzahl" + upperName, out var anzahl) && anzahl.Value is not null
                                    ? Convert.ToInt32(anzahl.Value)
                                    : e.MaxOccurs == -1 ? int.MaxValue : e.MaxOccurs;
                    var items = new List<XmlElement>();
                    for (int i = 1; i <= count && data.Keys.Any(k => k.StartsWith($"{childPath}[{i}]")); i++)
                    {
                        if (SetFields(schema, data, $"{childPath}[{i}]", e.ElementType) is { } item)
                            items.Add(item);
                    }
                    if (items.Any())
                        children.Add(new XmlList(e.Name, items));
                }
            }
            return children.Any() ? new XmlStructure(name, children, type.Name, complex.Name) : null;
        }
        return data.TryGetValue(path, out var value) && value.IsPresent && ToXmlString(value.Value) is { Length: > 0 } text
                   ? new XmlValue(name, text, type.Name)
                   : null;
    }

    /// <summary>A value as the schema writes it: dates as yyyy-MM-dd, flags as true/false, numbers invariant.</summary>
    private static string ToXmlString(object value) => value switch
    {
        null => null,
        DateTime date => date.ToString("yyyy-MM-dd"),
        bool flag => flag ? "true" : "false",
        IFormattable number => number.ToString(null, System.Globalization.CultureInfo.InvariantCulture),
        _ => value.ToString()
    };
}
