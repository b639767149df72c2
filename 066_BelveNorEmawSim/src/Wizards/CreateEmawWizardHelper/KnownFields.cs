/*
 * Turns reflected rule members (methods, fields and nested types) into FieldInfo descriptors, each
 * holding a path, column texts, mask, range, display flags and a value source, and walks XSD
 * schema types to list XML element fields. Attribute data read from a member or type decides the
 * path form and the display flags. A member's path is the parent path plus its name. When an
 * OptionalOn selector is present, its member's type decides the form. A bool selector keeps the
 * plain path, an int selector appends "[%_%]", and a Type or string selector adds one "Typ{...}"
 * branch per nested type. Single members and nested types are routed through
 * CreateSingleMemberField, while GetFields dispatches on the schema type kind.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;


using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.DynFieldModels;
using Raldero.emaw.dyn.xsdSchema;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        /// <summary>
        /// Builds one read-only field from a getter method, or returns null when its OptionalOn
        /// selector member has a type other than bool or int. Because of the Members.Single lookup,
        /// a selector name with no matching group, or with several, throws. A first member in that
        /// group that is not a data field fails the cast.
        /// </summary>
        private static FieldInfo CreateSingleMethodField(MethodInfo Getter, string memberName, string path, IGrouping<string, MemberInfo>[] Members)
        {
            // SingleOrDefault throws if a getter carries the same attribute twice, while the three
            // flags below only test whether their attribute is present.
            var Mask = Getter.GetCustomAttributes(false).OfType<MaskAttribute>().SingleOrDefault();
            var Range = Getter.GetCustomAttributes(false).OfType<RangeAttribute>().SingleOrDefault();
            var Column = Getter.GetCustomAttributes(false).OfType<ColumnAttribute>().SingleOrDefault();
            var Optional = Getter.GetCustomAttributes(false).OfType<OptionalOnAttribute>().SingleOrDefault();
            var IgnoreSelected = Getter.GetCustomAttributes(false).OfType<IgnoreSelectedOnSetAttribute>().Any();
            var IgnoreLastSelector = Getter.GetCustomAttributes(false).OfType<IgnoreLastSelectorAttribute>().Any();
            var UpdateMessages = Getter.GetCustomAttributes(false).OfType<UpdateAllMessagesAttribute>().Any();
            // An instance getter is invoked on a fresh object of its declaring type, created once
            // here through the parameterless constructor and captured by the value lambda. Static
            // getters get a null target.
            var Parent = Getter.IsStatic || Getter.DeclaringType == null ? null : Activator.CreateInstance(Getter.DeclaringType);
            if (Optional == null)
            {
                // A getter that takes a parameter receives the event argument passed to the value
                // lambda. A parameterless getter ignores that argument.
                if (Getter.GetParameters().Any())
                {
                    return new FieldInfo(path + "/" + memberName,
                                         Column?.Header, Column?.ToolTip,
                                         Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                         UpdateMessages, Getter.IsPrivate ? FieldDisplay.Hidden | FieldDisplay.ReadOnly : FieldDisplay.ReadOnly, Column?.ValueChangeBy,
                                         (Ereignistyp) => Getter.Invoke(Parent, new object[] { Ereignistyp }), null, Getter.ReturnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
                }
                else
                {
                    return new FieldInfo(path + "/" + memberName,
                                         Column?.Header, Column?.ToolTip,
                                         Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                         UpdateMessages, Getter.IsPrivate ? FieldDisplay.Hidden | FieldDisplay.ReadOnly : FieldDisplay.ReadOnly, Column?.ValueChangeBy,
                                         (Ereignistyp) => Getter.Invoke(Parent, new object[] { }), null, Getter.ReturnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
                }
            }
            else
            {
                // The selector's type comes from the data field named by OptionalOn.Selector, not
                // from the getter's own return type, and that type is also reported as the field's
                // value type.
                var returnType = ((System.Reflection.FieldInfo)Members.Single(m => m.Key == Optional.Selector).First()).FieldType;
                if (returnType == typeof(bool))
                {
                    return new FieldInfo(path + "/" + memberName,
                                         Column?.Header, Column?.ToolTip,
                                         Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                         UpdateMessages, Getter.IsPrivate ? FieldDisplay.Hidden | FieldDisplay.ReadOnly : FieldDisplay.ReadOnly, Column?.ValueChangeBy,
                                         (Ereignistyp) => Getter.Invoke(Parent, new object[] { Ereignistyp }), null, returnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
                }
                else if (returnType == typeof(int))
                {
                    // An int selector marks a repeated element, so the path gets the "[%_%]" index
                    // placeholder, for example "emaw/A/Wert" becomes "emaw/A/Wert[%_%]".
                    return new FieldInfo(path + "/" + memberName + "[%_%]",
                                         Column?.Header, Column?.ToolTip,
                                         Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                         UpdateMessages, Getter.IsPrivate ? FieldDisplay.Hidden | FieldDisplay.ReadOnly : FieldDisplay.ReadOnly, Column?.ValueChangeBy,
                                         (Ereignistyp) => Getter.Invoke(Parent, new object[] { Ereignistyp }), null, returnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText };
                }
                else
                {
                    return null;
                }
            }
        }

        /// <summary>
        /// Takes the single element of typ.AbrechnungTnsDaten at position BezugId and returns the
        /// first of the three reader results that is a non-null T. With BezugId 2 the third element
        /// is used, and if the korrektur reader gives null the abrechnung reader is tried, then the
        /// value reader. Single throws when the list has no element at that index.
        /// </summary>
        private static T AbrechnungGetValue<T>(PossibleEreignis typ, Func<XmlElement, T> korrektur, Func<XmlElement, T> abrechnung, Func<XmlElement, T> value)
        {
            return (from e in typ.AbrechnungTnsDaten.Skip(typ.BezugId).Take(1)
                    select korrektur(e) is T t ? t : (abrechnung(e) is T t2 ? t2 : value(e))).Single();
        }
        /// <summary>
        /// Expands a nested rule type into fields. Without OptionalOn it delegates straight to
        /// CreateFieldInformation. With OptionalOn the selector member decides the path form, and a
        /// field for the selector itself is added unless one was produced already.
        /// </summary>
        private static IEnumerable<FieldInfo> CreateTypeFields(Type typ, string memberName, string path, IGrouping<string, MemberInfo>[] Members, string SelectorPath)
        {
            var Mask = typ.GetCustomAttributes(false).OfType<MaskAttribute>().SingleOrDefault();
            var Range = typ.GetCustomAttributes(false).OfType<RangeAttribute>().SingleOrDefault();
            var Column = typ.GetCustomAttributes(false).OfType<ColumnAttribute>().SingleOrDefault();
            // Partial pieces of one rule class may each repeat its OptionalOn; equal attributes count once.
            var Optional = typ.GetCustomAttributes(false).OfType<OptionalOnAttribute>().Distinct().SingleOrDefault();
            var IgnoreSelected = typ.GetCustomAttributes(false).OfType<IgnoreSelectedOnSetAttribute>().Any();
            var IgnoreLastSelector = typ.GetCustomAttributes(false).OfType<IgnoreLastSelectorAttribute>().Any();
            var UpdateMessages = typ.GetCustomAttributes(false).OfType<UpdateAllMessagesAttribute>().Any();

            if (Optional == null)
            {
                // Names are normalised by turning "__" into "-" and trimming leading underscores,
                // so "_Kopf__Daten" becomes "Kopf-Daten" in the path.
                return CreateFieldInformation(typ,
                                              path + "/" + memberName.Replace("__", "-").TrimStart('_'), SelectorPath);
            }
            else
            {

                var retVal = new List<FieldInfo>();
                // The selector getter is searched among the type's declared methods and the
                // grouped Members with the selector's name, with void methods excluded.
                // SingleOrDefault throws if more than one candidate remains.
                var getter =
                    ((TypeInfo)typ).DeclaredMethods.Where(f => f.Name == Optional.Selector)
                       .Concat(Members.Where(f => f.Key == Optional.Selector).SelectMany(x => x.OfType<MethodInfo>()))
                       .Where(m => m.ReturnType != typeof(void)).SingleOrDefault();

                var field = ((TypeInfo)typ).DeclaredFields.Where(f => f.Name == Optional.Selector)
                     .Concat(Members.Where(f => f.Key == Optional.Selector).SelectMany(x => x.OfType<System.Reflection.FieldInfo>())).SingleOrDefault();
                // A selector data field takes precedence over a selector method when both exist.
                var returnType = field?.FieldType ?? getter?.ReturnType;
                if (returnType == typeof(bool) || returnType == typeof(Expression<Func<PossibleEreignis, bool>>))
                {
                    // Child fields keep the type's own path and point their selector path at
                    // ".../Selector", so they can follow the selector's value.
                    retVal.AddRange(CreateFieldInformation(typ, path + "/" + memberName.Replace("__", "-").TrimStart('_'), $"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}"));
                }
                else if (returnType == typeof(int) || returnType == typeof(Expression<Func<PossibleEreignis, int>>))
                {
                    retVal.AddRange(CreateFieldInformation(typ, path + "/" + memberName.Replace("__", "-").TrimStart('_') + "[%_%]",
                                                           $"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}"));
                }
                else if (returnType == typeof(Type) || returnType == typeof(Expression<Func<PossibleEreignis, string>>) || returnType == typeof(string))
                {
                    // For a Type or string selector, each nested type becomes one variant branch.
                    // With path "emaw/A", member "_X" and nested type "Y__Z", the children are
                    // placed under "emaw/A/X/Typ{Y-Z}".
                    foreach (var t in typ.GetNestedTypes())
                    {
                        retVal.AddRange(CreateFieldInformation(t, $"{path}/{memberName.Replace("__", "-").TrimStart('_')}/Typ{{{t.Name.Replace("__", "-").TrimStart('_')}}}", $"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}"));
                    }
                }
                // The "[%_%]" placeholder is stripped from both sides, so an indexed child with
                // the selector's path still counts as present and no second selector field is
                // added.
                if (retVal.All(i => i.Path.Replace("[%_%]", "") != $"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}".Replace("[%_%]", "")))
                {
                    // A selector data field is read as static (null target). Without a data field,
                    // the getter's MethodInfo itself becomes the value handled below.
                    var value = field == null ? (object)getter : field.GetValue(null);
                    // Private selectors are shown read-only and kept out of the columns, while
                    // others get no display flags.
                    bool isPrivate = field?.IsPrivate ?? ((MethodInfo)value).IsPrivate;

                    // An expression-valued selector is compiled once here, and each read runs it
                    // through DynamicInvoke with the event argument.
                    if (value is LambdaExpression t)
                    {
                        var Exp = t.Compile();
                        retVal.Add(new FieldInfo($"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}",
                                             Column?.Header, Column?.ToolTip,
                                             Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                             UpdateMessages, isPrivate ? FieldDisplay.ReadOnly | FieldDisplay.IgnoreColumns : default(FieldDisplay), Column?.ValueChangeBy,
                                             (Ereignistyp) => Exp.DynamicInvoke(new object[] { Ereignistyp }), null, t.ReturnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText });
                    }
                    else if (value is MethodInfo method)
                    {
                        // A selector method with parameters is called per read with the event
                        // argument. A parameterless one is invoked statically right now, and its
                        // result is stored as a fixed value instead of a value function.
                        retVal.Add(method.GetParameters().Any() ? new FieldInfo($"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}",
                                                                           Column?.Header, Column?.ToolTip,
                                                                           Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                                                           UpdateMessages, isPrivate ? FieldDisplay.ReadOnly | FieldDisplay.IgnoreColumns : default(FieldDisplay), Column?.ValueChangeBy,
                                                                           (Ereignistyp) => method.Invoke(null, new object[] { Ereignistyp }), null, method.ReturnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText }
                                   : new FieldInfo($"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}",
                                                                           Column?.Header, Column?.ToolTip,
                                                                           Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                                                           UpdateMessages, isPrivate ? FieldDisplay.ReadOnly | FieldDisplay.IgnoreColumns : default(FieldDisplay), Column?.ValueChangeBy,
                                                                           method.Invoke(null, new object[] { }), method.ReturnType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText });
                    }
                    else
                    {
                        // Any other field value, including a plain bool or int, is stored as a
                        // constant typed by the field's declared type.
                        retVal.Add(new FieldInfo($"{path}/{memberName.Replace("__", "-").TrimStart('_')}/{Optional.Selector}",
                                                 Column?.Header, Column?.ToolTip,
                                                 Mask?.Mask, Range?.Min, Range?.Max, IgnoreSelected,
                                                 UpdateMessages, isPrivate ? FieldDisplay.ReadOnly | FieldDisplay.IgnoreColumns : default(FieldDisplay), Column?.ValueChangeBy,
                                                 value, field.FieldType, IgnoreLastSelector) { OrderChange = Column?.OrderChange ?? 0, NullText = Column?.NullText });
                    }
                }

                return retVal;
            }
        }
        /// <summary>
        /// Several members sharing one name become one combined field. Otherwise the single member
        /// is expanded, and an empty array makes Single in CreateSingleMemberField throw.
        /// </summary>
        private static IEnumerable<FieldInfo> CreateFieldInformation(string memberName, MemberInfo[] fields, string path, string SelectorPath, IGrouping<string, MemberInfo>[] Members)
        {
            if (fields.Length > 1)
            {
                return new[] { CreateMultiMemberField(memberName, fields, path) };
            }
            else
            {
                return CreateSingleMemberField(memberName, fields, path, SelectorPath, Members);
            }
        }
        private static IEnumerable<FieldInfo> CreateSingleMemberField(string memberName, IEnumerable<MemberInfo> fields, string path, string SelectorPath, IGrouping<string, MemberInfo>[] Members)
        {
            var field = fields.Single();
            // Nested types are matched as TypeInfo and expand to possibly many fields, while data
            // fields and methods yield at most one.
            if (field is TypeInfo t)
            {
                return CreateTypeFields(t, memberName, path, Members, SelectorPath);
            }
            FieldInfo retVal = null;
            if   (field is System.Reflection.FieldInfo info)
            {
                retVal = CreateSingleField(info, memberName, path);
            }

            else if (field is MethodInfo method)
            {
                retVal = CreateSingleMethodField(method, memberName, path, Members);
            }

            // A null result from a data field or method, or a member of any other kind, gives an
            // empty sequence instead of a null entry.
            if (retVal == null)
            {
                return new FieldInfo[] { };
            }
            return new[] { retVal };
        }


        /// <summary>
        /// Lists the XML element fields for a schema type, starting from the root element type when
        /// no type is given. Only complex and union types receive the ChildFields and
        /// ChildCountField references, and only atomic types use nullable.
        /// </summary>
        internal static IEnumerable<XmlElementInfo> GetFields(XsdSchema schema, Dictionary<string, FieldInfo> FieldInfo, ref IEnumerable<XmlElementInfo> ChildFields, ref SelectiveXmlElementInfo ChildCountField, XmlElement Bezug, CancellationToken cancellationToken, string path = "emaw", ElementType type = null, string infoPath = "emaw", SelectiveXmlElementInfo selector = null, bool nullable = false)
        {
            if (type == null)
            {
                // Single requires the schema to declare exactly one possible root element, and it
                // throws otherwise.
                type = schema.GetType(schema.PossibleRootElements.Single().Type);
            }
            if (type is ComplexType complex)
            {
                return GetFieldsFromComplexType(schema, complex, FieldInfo, ref ChildFields, ref ChildCountField, Bezug, path, infoPath, selector, cancellationToken);
            }
            if (type is ListType listType)
            {
                return GetFieldsFromListType(schema, listType, FieldInfo, Bezug, path, infoPath, selector, cancellationToken);
            }
            if (type is UnionType unionType)
            {
                return GetFieldsFromUnionType(schema, unionType, FieldInfo, ref ChildFields, ref ChildCountField, Bezug, path, infoPath, selector, cancellationToken);
            }

            // Any type that is not complex, list or union must be a SimpleType, or the cast
            // throws.
            return GetFieldsFromAtomicType(schema, (SimpleType)type, FieldInfo, path, infoPath, selector, nullable, cancellationToken);
        }
    }
}
