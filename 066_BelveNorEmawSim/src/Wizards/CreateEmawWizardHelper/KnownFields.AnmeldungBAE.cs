/*
 * Builds, once per type, the value rules for a new AnmeldungBAE event: a static constructor fills
 * the event description's static fields with expression-tree lambdas that each take a
 * PossibleEreignis and return one field value as a string. The massnahmeziel, foerderzielABH and
 * bemerkungcosach lambdas first check whether VorherigeEreignisse holds an AnmeldungBAE, or a
 * Korrektur whose Namenszusatz starts with the AnmeldungBAE designation. If one exists, the value
 * is read from the first such event's XML data. If none exists, massnahmeziel and foerderzielABH
 * are prefilled from the participation's goal or a PrefillRnd pick, and bemerkungcosach is null.
 * bezugsid and bemerkung yield null for every input, and erfordertreaktion is set to true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
	public partial class KnownFields
	{
		private partial class emaw
		{
			public partial class ereignis
			{
				public partial class AnmeldungBAETyp : ereignis
				{
					/// <summary>
					/// Runs once, before the type's static fields are first used, so every lambda
					/// below is built a single time and shared by all callers. The steps run in
					/// order because each later tree reuses the `any`, `first` and `e` objects
					/// created earlier.
					/// </summary>
					static AnmeldungBAETyp()
					{
						// art must be set before any lambda runs. The matching predicates read
						// this field through reflection when the compiled delegate runs, so they
						// see the value stored here rather than a copied constant.
						art = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungBAE);
						// A fresh parameter named "_" marks a lambda that ignores its input, like
						// bezugsid here.
						var p = Expression.Parameter(typeof(PossibleEreignis), "_");
						bezugsid = Expression.Lambda<Func<PossibleEreignis, string>>(Expression.Constant(null, typeof(string)), p);
						// Unlike the other members, this is a plain value and not a lambda.
						erfordertreaktion = true;

						// Each lambda below gets its own ParameterExpression named "typ". The
						// wrongTyp test and the value branch must reference this same object, or
						// compiling the lambda fails because the parameter is not defined in its
						// scope.
						p = Expression.Parameter(typeof(PossibleEreignis), "typ");
						// Looks up Enumerable.Any<T>(IEnumerable<T>, Func<T,bool>) by reflection.
						// The checks on parameter count and types exclude the one-argument Any
						// overload. Single throws if the filter matches no method or more than
						// one. The generic definition is then closed over EmawEreignisViewModel so
						// the tree can call it on VorherigeEreignisse.
						var any = Enumerable.Single(typeof(Enumerable).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly), m1 => m1.Name == "Any" && m1.IsGenericMethodDefinition == true && m1.IsStatic == true && m1.GetGenericArguments().Length == 1 && m1.GetParameters().Length == 2 && m1.ReturnType == typeof(bool) && m1.GetParameters().Select(p1 => p1.ParameterType).SequenceEqual(new[] { typeof(IEnumerable<>).MakeGenericType(m1.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m1.GetGenericArguments()[0], typeof(bool)) })).MakeGenericMethod(typeof(EmawEreignisViewModel));
						// One shared parameter for the inner predicates. Each inner
						// Expression.Lambda declares `e` as its own parameter, so reusing the
						// object across trees is valid.
						var e = Expression.Parameter(typeof(EmawEreignisViewModel), "e");

						// True when no earlier event matches. An earlier event matches if its
						// EreignisArt equals art, or if it is a Korrektur whose Namenszusatz
						// starts with the AnmeldungBAE designation. Because OrElse and AndAlso
						// short-circuit, Namenszusatz is read only for events already known to be
						// of the Korrektur type.
						var wrongTyp = Expression.Not(Expression.Call(null, any, new Expression[] {
							Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
							Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
								Expression.OrElse(
									Expression.Equal(
										Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
										Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
									Expression.AndAlso(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
										Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
								e)
						}));

						// Same lookup method as for Any, but the filter keeps
						// First<T>(IEnumerable<T>, Func<T,bool>), where the return type equals the
						// type argument. This excludes the parameterless-predicate overload.
						var first = Enumerable.Single(typeof(Enumerable).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly), m1 => m1.Name == "First" && m1.IsGenericMethodDefinition == true && m1.IsStatic == true && m1.GetGenericArguments().Length == 1 && m1.GetParameters().Length == 2 && m1.ReturnType == m1.GetGenericArguments()[0] && m1.GetParameters().Select(p1 => p1.ParameterType).SequenceEqual(new[] { typeof(IEnumerable<>).MakeGenericType(m1.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m1.GetGenericArguments()[0], typeof(bool)) })).MakeGenericMethod(typeof(EmawEreignisViewModel));

						// Condition(wrongTyp, fallback, copy). With no matching earlier event,
						// BezugTn.Ziel is used, and only if it is null does the random pick apply.
						// On this path BezugTn must not be null, because its field is read
						// directly. Next(6) returns 0 to 5: indices 0 to 3 give "Aufnahme einer
						// Ausbildung", 4 gives "Integration in Arbeit" and 5 gives "Unterbringung
						// in Arbeit". The first text therefore comes up about 4 times in 6.
						// Otherwise First returns the earliest match, and its XML is walked
						// through Root["ereignis"], then Select("ereignisneu", "."), then
						// ["massnahmeziel"], and finally GetString.
						massnahmeziel = Expression.Lambda<Func<PossibleEreignis, string>>(Expression.Condition(wrongTyp,
							Expression.Coalesce(
								Expression.Field(Expression.Property(p, typeof(PossibleEreignis).GetMethod("get_BezugTn")), typeof(EmawTeilnahmeViewModel).GetField("Ziel", BindingFlags.Instance | BindingFlags.NonPublic)),
								Expression.ArrayIndex(Expression.NewArrayInit(typeof(string),
									Expression.Constant("Aufnahme einer Ausbildung"),
									Expression.Constant("Aufnahme einer Ausbildung"),
									Expression.Constant("Aufnahme einer Ausbildung"),
									Expression.Constant("Aufnahme einer Ausbildung"),
									Expression.Constant("Integration in Arbeit"),
									Expression.Constant("Unterbringung in Arbeit")),
									Expression.Call(Expression.Field(null, typeof(KnownFields).GetField("PrefillRnd", BindingFlags.Static | BindingFlags.NonPublic)), typeof(Random).GetMethod("Next", new[] { typeof(int) }), Expression.Constant(6)))),
							Expression.Call(Expression.Call(Expression.Call(Expression.Call(Expression.Property(Expression.Call(Expression.Call(null, first, new Expression[] {
								Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
								Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
									Expression.OrElse(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
										Expression.AndAlso(
											Expression.Equal(
												Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
												Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
											Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
									e)
							}), typeof(EmawEreignisViewModel).GetMethod("GetXmlData"), new Expression[0]), typeof(XmlDocument).GetMethod("get_Root")), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("ereignis")), typeof(XmlElement).GetMethod("Select", new[] { typeof(string[]) }), Expression.NewArrayInit(typeof(string), Expression.Constant("ereignisneu"), Expression.Constant("."))), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("massnahmeziel")),
								typeof(XmlElement).GetMethod("GetString", new Type[0]))), p);

						// A new parameter object replaces the one already captured by the
						// massnahmeziel lambda. The test below is therefore rebuilt around it
						// instead of reusing the earlier wrongTyp.
						p = Expression.Parameter(typeof(PossibleEreignis), "typ");

						// Same matching rule as the first wrongTyp, rebuilt so that it references
						// the new `p`.
						wrongTyp = Expression.Not(Expression.Call(null, any, new Expression[] {
							Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
							Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
								Expression.OrElse(
									Expression.Equal(
										Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
										Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
									Expression.AndAlso(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
										Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
								e)
						}));

						// Fallback choice: Next(5) returns 0 to 4, one index per entry, so each of
						// the five numbered goals has an equal chance. For example, a draw of 3
						// gives "4: Festigung des Arbeitsverhältnisses". Unlike massnahmeziel,
						// this fallback does not consult BezugTn. When a matching earlier event
						// exists, the value is copied from its "foerderzielABH" element along the
						// same XML path.
						foerderzielABH = Expression.Lambda<Func<PossibleEreignis, string>>(Expression.Condition(wrongTyp,
							Expression.ArrayIndex(Expression.NewArrayInit(typeof(string), Expression.Constant("1: Integration in Ausbildung"), Expression.Constant("2: Verbleib in Ausbildung"), Expression.Constant("3: Wiederaufnahme der Ausbildung"), Expression.Constant("4: Festigung des Arbeitsverhältnisses"), Expression.Constant("5: Erfolgreicher Verlauf Einstiegsqualifizierung")),
								Expression.Call(
									Expression.Field(null, typeof(KnownFields).GetField("PrefillRnd", BindingFlags.Static | BindingFlags.NonPublic)),
									typeof(Random).GetMethod("Next", new[] { typeof(int) }), Expression.Constant(5))),
							Expression.Call(Expression.Call(Expression.Call(Expression.Call(Expression.Property(Expression.Call(Expression.Call(null, first, new Expression[] {
								Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
								Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
									Expression.OrElse(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
										Expression.AndAlso(
											Expression.Equal(
												Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
												Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
											Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
									e)
							}), typeof(EmawEreignisViewModel).GetMethod("GetXmlData"), new Expression[0]), typeof(XmlDocument).GetMethod("get_Root")), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("ereignis")), typeof(XmlElement).GetMethod("Select", new[] { typeof(string[]) }), Expression.NewArrayInit(typeof(string), Expression.Constant("ereignisneu"), Expression.Constant("."))), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("foerderzielABH")),
								typeof(XmlElement).GetMethod("GetString", new Type[0]))), p);

						// The third fresh parameter, for the bemerkungcosach lambda. As before,
						// the wrongTyp test below must be rebuilt to use it.
						p = Expression.Parameter(typeof(PossibleEreignis), "typ");
						// Found by reflection in the same way as First. The parameter-count check
						// of 2 keeps only the predicate overload and excludes other FirstOrDefault
						// forms.
						var firstOrDefault = Enumerable.Single(typeof(Enumerable).GetMethods(BindingFlags.Public | BindingFlags.Static | BindingFlags.DeclaredOnly), m1 => m1.Name == "FirstOrDefault" && m1.IsGenericMethodDefinition == true && m1.IsStatic == true && m1.GetGenericArguments().Length == 1 && m1.GetParameters().Length == 2 && m1.ReturnType == m1.GetGenericArguments()[0] && m1.GetParameters().Select(p1 => p1.ParameterType).SequenceEqual(new[] { typeof(IEnumerable<>).MakeGenericType(m1.GetGenericArguments()[0]), typeof(Func<,>).MakeGenericType(m1.GetGenericArguments()[0], typeof(bool)) })).MakeGenericMethod(typeof(EmawEreignisViewModel));

						// There is no random fallback for this field. The text comes only from the
						// first matching earlier event, read from "bemerkungcosach" along the same
						// XML path as the target fields. Without a matching earlier event, the
						// remark is null.
						wrongTyp = Expression.Not(Expression.Call(null, any, new Expression[] {
							Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
							Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
								Expression.OrElse(
									Expression.Equal(
										Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
										Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
									Expression.AndAlso(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
										Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
								e)
						}));
						// The null branch is typed as string because Expression.Condition requires
						// both branches to have the same type. An untyped null constant would be
						// of type object and would be rejected.
						bemerkungcosach = Expression.Lambda<Func<PossibleEreignis, string>>(Expression.Condition(wrongTyp, Expression.Constant(null, typeof(string)),
							Expression.Call(Expression.Call(Expression.Call(Expression.Call(Expression.Property(Expression.Call(Expression.Call(null, firstOrDefault, new Expression[] {
								Expression.Field(p, typeof(PossibleEreignis).GetField("VorherigeEreignisse")),
								Expression.Lambda<Func<EmawEreignisViewModel, bool>>(
									Expression.OrElse(
										Expression.Equal(
											Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
											Expression.Field(null, typeof(emaw.ereignis.AnmeldungBAETyp).GetField("art", BindingFlags.Static | BindingFlags.NonPublic))),
										Expression.AndAlso(
											Expression.Equal(
												Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_EreignisArt")),
												Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawArt"), Expression.Convert(Expression.Constant(BAEreignisse.Korrektur), typeof(Enum)))),
											Expression.Call(Expression.Property(e, typeof(EmawEreignisViewModel).GetMethod("get_Namenszusatz")), typeof(String).GetMethod("StartsWith", new[] { typeof(string) }), Expression.Call(null, typeof(EmawTypAttribute).GetMethod("GetEmawBezeichnung", new[] { typeof(Enum) }), Expression.Convert(Expression.Constant(BAEreignisse.AnmeldungBAE), typeof(Enum)))))),
									e)
							}), typeof(EmawEreignisViewModel).GetMethod("GetXmlData"), new Expression[0]), typeof(XmlDocument).GetMethod("get_Root")), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("ereignis")), typeof(XmlElement).GetMethod("Select", new[] { typeof(string[]) }), Expression.NewArrayInit(typeof(string), Expression.Constant("ereignisneu"), Expression.Constant("."))), typeof(XmlElement).GetMethod("get_Item", new[] { typeof(string) }), Expression.Constant("bemerkungcosach")),
								typeof(XmlElement).GetMethod("GetString", new Type[0]))), p);

						// Another "_" parameter, because bemerkung also ignores its input and
						// returns null for every PossibleEreignis.
						p = Expression.Parameter(typeof(PossibleEreignis), "_");
						bemerkung = Expression.Lambda<Func<PossibleEreignis, string>>(Expression.Constant(null, typeof(string)), p);
					}
				}
			}
		}
	}
}
