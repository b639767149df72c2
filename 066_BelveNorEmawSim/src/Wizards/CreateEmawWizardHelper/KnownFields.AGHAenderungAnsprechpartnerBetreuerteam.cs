/*
 * Builds four expression trees, each mapping a PossibleEreignis to a string, for the telefon, fax,
 * mobil and email values of the kontaktbetreuerteam communication block. Each tree first checks
 * that there are previous events and that the first previous event's XML has a non-null
 * kontaktbetreuerteam element. If so, it copies the matching kommunikation child's string from the
 * first previous event whose kind differs from this event's kind. Otherwise it draws from the
 * shared static Random PrefillRnd and either generates a value through AdresseHelper or yields
 * null. All four trees share the FirstOrDefault method found once and the obj variable, but each
 * tree declares its own PossibleEreignis parameter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection.Emit;
using System.Text;
using Raldero.emaw.dyn.xmlDocument;
using Priletra.emaw.Core;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Native;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    private partial class emaw
    {

        public partial class ereignis
        {
            public partial class AGHAenderungAnsprechpartnerBetreuerteamTyp : emaw.ereignis
            {
                private partial class kontaktbetreuerteam
                {
                    private partial class kommunikation
                    {
                        /// <summary>
                        /// The runtime calls this static constructor once, before the first access
                        /// to a static member of kommunikation, so the four trees are built only
                        /// once. Every reflection lookup happens at that moment. If a name such as
                        /// VorherigeEreignisse, Root or GetRandomEmail is not found, GetField,
                        /// GetMethod or GetProperty returns null and the Expression factory throws.
                        /// Callers then see a TypeInitializationException, and later accesses to
                        /// the type fail the same way. Renaming any member looked up here by string
                        /// breaks this class at run time, not at compile time.
                        /// </summary>
                        static kommunikation()
                        {
                            // typ is the parameter of the telefon lambda and of the precondition
                            // tree built next. Expression parameters are matched by object
                            // identity, not by name. So precondition can only sit inside a lambda
                            // that declares this exact instance. Under any other parameter, typ
                            // would be unbound and compiling the lambda would fail.
                            ParameterExpression typ = Expression.Parameter(typeof(PossibleEreignis), "typ");
                            // precondition is Any(typ.VorherigeEreignisse) && !IsNull() on the
                            // kontaktbetreuerteam element. That element is reached from
                            // VorherigeEreignisseErstesXmlEreignis through the ereignis indexer
                            // and a Select over the array { "anmeldedaten", "." }. AndAlso
                            // short-circuits, so with an empty VorherigeEreignisse the XML
                            // property is never read and the result is false. The Single filter
                            // picks Enumerable.Any<T>(IEnumerable<T>): the one-parameter check
                            // excludes the overload taking a predicate. The XmlElement lookups use
                            // GetMethod by name only, which needs exactly one public get_Item,
                            // Select and IsNull each.
                            var precondition = Expression.AndAlso(
                                        Expression.Call(
                                            null,
                                            typeof(Enumerable).GetMethods().Single(
                                                m => m.Name == "Any" && m.IsGenericMethodDefinition && m.IsStatic == true
                                                    && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1
                                                    && m.ReturnType == typeof(bool)
                                                    && m.GetParameters().Select(p => p.ParameterType)
                                                        .SequenceEqual(new Type[] { typeof(IEnumerable<>).MakeGenericType(
                                                                                        m.GetGenericArguments()[0]) }))
                                                .MakeGenericMethod(typeof(EmawEreignisViewModel)),
                                            new Expression[] { Expression.Field(typ, typeof(PossibleEreignis).GetField("VorherigeEreignisse")) }),
                                        Expression.Not(Expression.Call(
                                                    Expression.Call(
                                                        Expression.Call(
                                                            Expression.Call(
                                                                Expression.Property(typ, typeof(PossibleEreignis).GetProperty("VorherigeEreignisseErstesXmlEreignis")),
                                                                    typeof(XmlElement).GetMethod("get_Item"),
                                                                    Expression.Constant("ereignis", typeof(string))),
                                                            typeof(XmlElement).GetMethod("Select"),
                                                            Expression.NewArrayInit(typeof(string),
                                                                Expression.Constant("anmeldedaten", typeof(string)),
                                                                Expression.Constant(".", typeof(string)))),
                                                        typeof(XmlElement).GetMethod("get_Item"),
                                                        Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                    typeof(XmlElement).GetMethod("IsNull", new Type[] { }),
                                                    new Expression[] { })));
                            // firstOrDefault is
                            // Enumerable.FirstOrDefault<EmawEreignisViewModel>(source, predicate),
                            // located once and reused by all four trees. Enumerable has several
                            // FirstOrDefault overloads. The two-parameter count rules out the
                            // source-only form and the forms with both a predicate and a default
                            // value. The exact parameter sequence IEnumerable<T>, Func<T,bool>
                            // rules out the form taking a source and a default value, which also
                            // has two parameters. The return type must be T itself. If no
                            // candidate or more than one remained, Single would throw during type
                            // initialization.
                            var firstOrDefault = typeof(Enumerable).GetMethods()
                                                .Single(
                                                    m => m.Name == "FirstOrDefault" && m.IsGenericMethodDefinition
                                                        && m.IsStatic == true && m.GetGenericArguments().Length == 1
                                                        && m.GetParameters().Length == 2
                                                        && m.ReturnType == m.GetGenericArguments()[0]
                                                        && m.GetParameters().Select(p => p.ParameterType)
                                                            .SequenceEqual(new Type[] { typeof(IEnumerable<>).MakeGenericType(
                                                                                            m.GetGenericArguments()[0]),
                                                                                        typeof(Func<,>).MakeGenericType( m.GetGenericArguments()[0], typeof(bool)) }))
                                                .MakeGenericMethod(typeof(EmawEreignisViewModel));
                            // obj is assigned inside each predicate, not before it. C# evaluates
                            // arguments left to right, so the assignment inside the
                            // Expression.Property call runs before the trailing obj argument of
                            // Expression.Lambda is read. That way the predicate declares the same
                            // parameter it uses. Each of the four trees assigns a fresh instance
                            // here. Moving the trailing obj ahead of the property call would bind
                            // the previous tree's parameter, or an unassigned one in the first
                            // tree.
                            ParameterExpression obj;
                            // telefon evaluates to precondition ? copied value : random value. The
                            // copied value comes from the first VorherigeEreignisse entry whose
                            // EreignisArt differs from
                            // GetEmawArt(AGHAenderungAnsprechpartnerBetreuerteam); the enum
                            // constant is boxed to Enum for that call. That entry's
                            // GetXmlData().Root is walked through ereignis, Select(anmeldedaten,
                            // .), kontaktbetreuerteam, kommunikation and telefon, and GetString
                            // returns the result. PrefillRnd is read each time the lambda runs,
                            // not captured now. Next(5) yields 0 to 4: 1 through 4 call
                            // GetRandomTelNumber and 0 gives a string-typed null. So about four
                            // runs in five produce a number.
                            telefon =
                                Expression.Lambda<Func<PossibleEreignis, string>>(
                                    Expression.Condition(precondition, Expression.Call(
                                                    Expression.Call(
                                                        Expression.Call(
                                                            Expression.Call(
                                                                Expression.Call(
                                                                    Expression.Call(
                                                                        Expression.Property(
                                                                            Expression.Call(
                                                                                        Expression.Call(
                                                                                            null,
                                                                                            firstOrDefault,
                                                                                new Expression[] { Expression.Field(typ, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),

                                                                                    Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
                                                                                        Expression.NotEqual(Expression.Property(
                                                                                        obj = Expression.Parameter(typeof(EmawEreignisViewModel), "e"), typeof(EmawEreignisViewModel).GetProperty("EreignisArt")),
                                                                                            Expression.Call(typeof(EmawTypAttribute).GetMethod("GetEmawArt"),
                                                                                            Expression.Convert(Expression.Constant(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam),typeof(Enum)))), obj)
                                                                                }),
                                                                                    typeof(EmawEreignisViewModel).GetMethod("GetXmlData", new Type[] { }), new Expression[] { }), typeof(XmlDocument).GetProperty("Root")),
                                                            typeof(XmlElement).GetMethod("get_Item"),
                                                            Expression.Constant("ereignis", typeof(string))),
                                                        typeof(XmlElement).GetMethod("Select"),
                                                        Expression.NewArrayInit(typeof(string), Expression.Constant("anmeldedaten", typeof(string)), Expression.Constant(".", typeof(string)))),
                                                    typeof(XmlElement).GetMethod("get_Item"),
                                                    Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                typeof(XmlElement).GetMethod("get_Item"),
                                                Expression.Constant("kommunikation", typeof(string))),
                                            typeof(XmlElement).GetMethod("get_Item"),
                                            Expression.Constant("telefon", typeof(string))),
                                        typeof(XmlElement).GetMethod("GetString"),
                                        new Expression[] { }),
                                            Expression.Condition(Expression.GreaterThan(
                                                                        Expression.Call(
                                                                            Expression.Field(null,
                                                                                typeof(KnownFields).GetField("PrefillRnd", System.Reflection.BindingFlags.NonPublic
                                                                                | System.Reflection.BindingFlags.Static)),
                                                                            typeof(Random).GetMethod("Next", new Type[] { typeof(int) }),
                                                                            Expression.Constant(5, typeof(int))),
                                                                        Expression.Constant(0, typeof(int))),
                                                Expression.Call(
                                                    typeof(AdresseHelper).GetMethod("GetRandomTelNumber"),
                                                    new Expression[] { }),
                                                Expression.Constant(null, typeof(string)))),
                                    typ);
                            // faxTyp starts unassigned and gets its value inside the Any argument.
                            // Because the AndAlso operands are built left to right, every later
                            // use in this tree sees that one instance. This includes the XML
                            // property in the check, the FirstOrDefault source and the lambda's
                            // parameter list. The check is rebuilt here rather than reusing
                            // precondition, because precondition is bound to typ, which this
                            // lambda does not declare.
                            ParameterExpression faxTyp;
                            // fax has the same shape as telefon but reads the fax child of
                            // kommunikation, and its random branch is inverted and rarer.
                            // PrefillRnd.Next(20) returns 0 to 19, and only 0 passes the LessThan
                            // 1 test. So about one run in twenty gets a value from
                            // GetRandomTelNumber, which serves fax numbers too. For example, with
                            // an empty VorherigeEreignisse, Any is false and the XML is never
                            // touched. A draw of 7 then gives null, while a draw of 0 gives a
                            // generated number.
                            fax =
                                Expression.Lambda<Func<PossibleEreignis, string>>(
                                    Expression.Condition(
                                            Expression.AndAlso(
                                                Expression.Call(
                                                    null,
                                                    typeof(Enumerable).GetMethods().Single(
                                                        m => m.Name == "Any" && m.IsGenericMethodDefinition && m.IsStatic == true
                                                            && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1
                                                            && m.ReturnType == typeof(bool)
                                                            && m.GetParameters().Select(p => p.ParameterType)
                                                                .SequenceEqual(new Type[] { typeof(IEnumerable<>).MakeGenericType(
                                                                                                m.GetGenericArguments()[0]) }))
                                                        .MakeGenericMethod(typeof(EmawEreignisViewModel)),
                                                    new Expression[] { Expression.Field(faxTyp = Expression.Parameter(typeof(PossibleEreignis), "typ"),
                                                                            typeof(PossibleEreignis).GetField("VorherigeEreignisse")) }),
                                                Expression.Not(Expression.Call(
                                                            Expression.Call(
                                                                Expression.Call(
                                                                    Expression.Call(
                                                                        Expression.Property(faxTyp,
                                                                            typeof(PossibleEreignis).GetProperty("VorherigeEreignisseErstesXmlEreignis")),
                                                                            typeof(XmlElement).GetMethod("get_Item"),
                                                                            Expression.Constant("ereignis", typeof(string))),
                                                                    typeof(XmlElement).GetMethod("Select"),
                                                                    Expression.NewArrayInit(typeof(string),
                                                                        Expression.Constant("anmeldedaten", typeof(string)),
                                                                        Expression.Constant(".", typeof(string)))),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                            typeof(XmlElement).GetMethod("IsNull", new Type[] { }),
                                                            new Expression[] { }))),
                                        Expression.Call(
                                            Expression.Call(
                                                Expression.Call(
                                                    Expression.Call(
                                                        Expression.Call(
                                                            Expression.Call(
                                                                Expression.Property(
                                                                    Expression.Call(
                                                                        Expression.Call(
                                                                            null,
                                                                            firstOrDefault,
                                                                            new Expression[] { Expression.Field(faxTyp, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),

                                                                                Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
                                                                                    Expression.NotEqual(Expression.Property(
                                                                                    obj = Expression.Parameter(typeof(EmawEreignisViewModel), "e"), typeof(EmawEreignisViewModel).GetProperty("EreignisArt")),
                                                                                        Expression.Call(typeof(EmawTypAttribute).GetMethod("GetEmawArt"),
                                                                                        Expression.Convert(Expression.Constant(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam),typeof(Enum)))), obj)
                                                                            }),
                                                                        typeof(EmawEreignisViewModel).GetMethod("GetXmlData", new Type[] { }), new Expression[] { }), typeof(XmlDocument).GetProperty("Root")),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("ereignis", typeof(string))),
                                                            typeof(XmlElement).GetMethod("Select"),
                                                            Expression.NewArrayInit(typeof(string), Expression.Constant("anmeldedaten", typeof(string)), Expression.Constant(".", typeof(string)))),
                                                        typeof(XmlElement).GetMethod("get_Item"),
                                                        Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                    typeof(XmlElement).GetMethod("get_Item"),
                                                    Expression.Constant("kommunikation", typeof(string))),
                                                typeof(XmlElement).GetMethod("get_Item"),
                                                Expression.Constant("fax", typeof(string))),
                                            typeof(XmlElement).GetMethod("GetString"),
                                            new Expression[] { }),
                                        Expression.Condition(Expression.LessThan(
                                                                    Expression.Call(
                                                                        Expression.Field(null,
                                                                        typeof(KnownFields).GetField("PrefillRnd", System.Reflection.BindingFlags.NonPublic
                                                                                        | System.Reflection.BindingFlags.Static)),
                                                                        typeof(Random).GetMethod("Next", new Type[] { typeof(int) }),
                                                                        Expression.Constant(20, typeof(int))),
                                                                    Expression.Constant(1, typeof(int))),
                                            Expression.Call(
                                                typeof(AdresseHelper).GetMethod("GetRandomTelNumber"),
                                                new Expression[] { }),
                                            Expression.Constant(null, typeof(string)))),
                                    faxTyp);
                            // Same pattern as faxTyp: the parameter is assigned within the Any
                            // argument and reused in the rest of the mobil tree.
                            ParameterExpression mobilTyp;
                            // mobil copies the mobil child of kommunikation when its rebuilt check
                            // holds. Otherwise PrefillRnd.Next(3) gives 0, 1 or 2. The values 1
                            // and 2 pass the greater-than-0 test and call GetRandomMobilNumber,
                            // and 0 gives null, so about two runs in three produce a value. When
                            // the check holds, whatever GetString returns for the previous event
                            // is passed through unchanged and the generator is not consulted.
                            mobil =
                                Expression.Lambda<Func<PossibleEreignis, string>>(
                                    Expression.Condition(
                                            Expression.AndAlso(
                                                Expression.Call(
                                                    null,
                                                    typeof(Enumerable).GetMethods().Single(
                                                        m => m.Name == "Any" && m.IsGenericMethodDefinition && m.IsStatic == true
                                                            && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1
                                                            && m.ReturnType == typeof(bool)
                                                            && m.GetParameters().Select(p => p.ParameterType)
                                                                .SequenceEqual(new Type[] { typeof(IEnumerable<>).MakeGenericType(
                                                                                                m.GetGenericArguments()[0]) }))
                                                        .MakeGenericMethod(typeof(EmawEreignisViewModel)),
                                                    new Expression[] { Expression.Field(mobilTyp = Expression.Parameter(typeof(PossibleEreignis), "typ"),
                                                                            typeof(PossibleEreignis).GetField("VorherigeEreignisse")) }),
                                                Expression.Not(Expression.Call(
                                                            Expression.Call(
                                                                Expression.Call(
                                                                    Expression.Call(
                                                                        Expression.Property(mobilTyp,
                                                                            typeof(PossibleEreignis).GetProperty("VorherigeEreignisseErstesXmlEreignis")),
                                                                            typeof(XmlElement).GetMethod("get_Item"),
                                                                            Expression.Constant("ereignis", typeof(string))),
                                                                    typeof(XmlElement).GetMethod("Select"),
                                                                    Expression.NewArrayInit(typeof(string),
                                                                        Expression.Constant("anmeldedaten", typeof(string)),
                                                                        Expression.Constant(".", typeof(string)))),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                            typeof(XmlElement).GetMethod("IsNull", new Type[] { }),
                                                            new Expression[] { }))),
                                        Expression.Call(
                                            Expression.Call(
                                                Expression.Call(
                                                    Expression.Call(
                                                        Expression.Call(
                                                            Expression.Call(
                                                                Expression.Property(
                                                                    Expression.Call(
                                                                        Expression.Call(
                                                                            null,
                                                                            firstOrDefault,
                                                                            new Expression[] { Expression.Field(mobilTyp, typeof(PossibleEreignis)
                                                                                                .GetField("VorherigeEreignisse")),
                                                                                Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
                                                                                Expression.NotEqual(Expression.Property(
                                                                                obj = Expression.Parameter(typeof(EmawEreignisViewModel), "e"), typeof(EmawEreignisViewModel).GetProperty("EreignisArt")),
                                                                                    Expression.Call(typeof(EmawTypAttribute).GetMethod("GetEmawArt"),
                                                                                    Expression.Convert(Expression.Constant(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam),typeof(Enum)))), obj)
                                                                            }),
                                                                        typeof(EmawEreignisViewModel).GetMethod("GetXmlData", new Type[] { }), new Expression[] { }), typeof(XmlDocument).GetProperty("Root")),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("ereignis", typeof(string))),
                                                            typeof(XmlElement).GetMethod("Select"),
                                                            Expression.NewArrayInit(typeof(string), Expression.Constant("anmeldedaten", typeof(string)), Expression.Constant(".", typeof(string)))),
                                                        typeof(XmlElement).GetMethod("get_Item"),
                                                        Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                    typeof(XmlElement).GetMethod("get_Item"),
                                                    Expression.Constant("kommunikation", typeof(string))),
                                                typeof(XmlElement).GetMethod("get_Item"),
                                                Expression.Constant("mobil", typeof(string))),
                                            typeof(XmlElement).GetMethod("GetString"),
                                            new Expression[] { }),
                                        Expression.Condition(Expression.GreaterThan(
                                                                    Expression.Call(
                                                                        Expression.Field(null,
                                                                        typeof(KnownFields).GetField("PrefillRnd", System.Reflection.BindingFlags.NonPublic
                                                                                        | System.Reflection.BindingFlags.Static)),
                                                                        typeof(Random).GetMethod("Next", new Type[] { typeof(int) }),
                                                                        Expression.Constant(3, typeof(int))),
                                                                    Expression.Constant(0, typeof(int))),
                                            Expression.Call(
                                                typeof(AdresseHelper).GetMethod("GetRandomMobilNumber"),
                                                new Expression[] { }),
                                            Expression.Constant(null, typeof(string)))),
                                    mobilTyp);
                            // Same pattern as faxTyp. emailTyp is also read in the fallback branch for
                            // the name lookups, so the email lambda must be built on this exact
                            // instance.
                            ParameterExpression emailTyp;
                            // email uses the same two-in-three draw as mobil, but its generated
                            // value is built from names. GetRandomEmail(string, string) receives
                            // RandomizedValueBag["bt_vorname"] and
                            // RandomizedValueBag["bt_nachname"], each converted from object to
                            // string. These are plain Dictionary indexer reads, so both keys must
                            // be in the bag when the lambda runs, or a KeyNotFoundException is
                            // thrown. A non-string value fails the conversion with an
                            // InvalidCastException. Both reads happen only after the draw passes,
                            // so a true check or a draw of 0 leaves the bag unread.
                            email =
                                Expression.Lambda<Func<PossibleEreignis, string>>(
                                    Expression.Condition(
                                            Expression.AndAlso(
                                                Expression.Call(
                                                    null,
                                                    typeof(Enumerable).GetMethods().Single(
                                                        m => m.Name == "Any" && m.IsGenericMethodDefinition && m.IsStatic == true
                                                            && m.GetGenericArguments().Length == 1 && m.GetParameters().Length == 1
                                                            && m.ReturnType == typeof(bool)
                                                            && m.GetParameters().Select(p => p.ParameterType)
                                                                .SequenceEqual(new Type[] { typeof(IEnumerable<>).MakeGenericType(
                                                                                                m.GetGenericArguments()[0]) }))
                                                        .MakeGenericMethod(typeof(EmawEreignisViewModel)),
                                                    new Expression[] { Expression.Field(emailTyp = Expression.Parameter(typeof(PossibleEreignis), "typ"),
                                                                            typeof(PossibleEreignis).GetField("VorherigeEreignisse")) }),
                                                Expression.Not(Expression.Call(
                                                            Expression.Call(
                                                                Expression.Call(
                                                                    Expression.Call(
                                                                        Expression.Property(emailTyp,
                                                                            typeof(PossibleEreignis).GetProperty("VorherigeEreignisseErstesXmlEreignis")),
                                                                            typeof(XmlElement).GetMethod("get_Item"),
                                                                            Expression.Constant("ereignis", typeof(string))),
                                                                    typeof(XmlElement).GetMethod("Select"),
                                                                    Expression.NewArrayInit(typeof(string),
                                                                        Expression.Constant("anmeldedaten", typeof(string)),
                                                                        Expression.Constant(".", typeof(string)))),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                            typeof(XmlElement).GetMethod("IsNull", new Type[] { }),
                                                            new Expression[] { }))),
                                        Expression.Call(
                                            Expression.Call(
                                                Expression.Call(
                                                    Expression.Call(
                                                        Expression.Call(
                                                            Expression.Call(
                                                                Expression.Property(
                                                                    Expression.Call(
                                                                        Expression.Call(
                                                                            null,
                                                                            firstOrDefault,
                                                                            new Expression[] { Expression.Field(emailTyp, typeof(PossibleEreignis)
                                                                                                .GetField("VorherigeEreignisse")),
                                                                                Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
                                                                                Expression.NotEqual(Expression.Property(
                                                                                obj = Expression.Parameter(typeof(EmawEreignisViewModel), "e"), typeof(EmawEreignisViewModel).GetProperty("EreignisArt")),
                                                                                    Expression.Call(typeof(EmawTypAttribute).GetMethod("GetEmawArt"),
                                                                                    Expression.Convert(Expression.Constant(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam),typeof(Enum)))), obj)
                                                                            }),
                                                                        typeof(EmawEreignisViewModel).GetMethod("GetXmlData", new Type[] { }), new Expression[] { }), typeof(XmlDocument).GetProperty("Root")),
                                                                typeof(XmlElement).GetMethod("get_Item"),
                                                                Expression.Constant("ereignis", typeof(string))),
                                                            typeof(XmlElement).GetMethod("Select"),
                                                            Expression.NewArrayInit(typeof(string), Expression.Constant("anmeldedaten", typeof(string)), Expression.Constant(".", typeof(string)))),
                                                        typeof(XmlElement).GetMethod("get_Item"),
                                                        Expression.Constant("kontaktbetreuerteam", typeof(string))),
                                                    typeof(XmlElement).GetMethod("get_Item"),
                                                    Expression.Constant("kommunikation", typeof(string))),
                                                typeof(XmlElement).GetMethod("get_Item"),
                                                Expression.Constant("email", typeof(string))),
                                            typeof(XmlElement).GetMethod("GetString"),
                                            new Expression[] { }),
                                        Expression.Condition(Expression.GreaterThan(
                                                                    Expression.Call(
                                                                        Expression.Field(null,
                                                                        typeof(KnownFields).GetField("PrefillRnd", System.Reflection.BindingFlags.NonPublic
                                                                                        | System.Reflection.BindingFlags.Static)),
                                                                        typeof(Random).GetMethod("Next", new Type[] { typeof(int) }),
                                                                        Expression.Constant(3, typeof(int))),
                                                                    Expression.Constant(0, typeof(int))),
                                            Expression.Call(
                                                typeof(AdresseHelper).GetMethod("GetRandomEmail", new Type[] { typeof(string), typeof(string) }),
                                                Expression.Convert(
                                                Expression.Call(
                                                    Expression.Property(emailTyp,
                                                        typeof(PossibleEreignis).GetProperty("RandomizedValueBag")),
                                                            typeof(Dictionary<string, object>).GetMethod("get_Item"),
                                                            Expression.Constant("bt_vorname", typeof(string))),
                                                        typeof(String)),
                                                Expression.Convert(
                                                Expression.Call(
                                                    Expression.Property(emailTyp,
                                                        typeof(PossibleEreignis).GetProperty("RandomizedValueBag")),
                                                            typeof(Dictionary<string, object>).GetMethod("get_Item"),
                                                            Expression.Constant("bt_nachname", typeof(string))),
                                                        typeof(String))),
                                            Expression.Constant(null, typeof(string)))),
                                    emailTyp);
                        }
                    }
                }
            }
        }
    }
}
