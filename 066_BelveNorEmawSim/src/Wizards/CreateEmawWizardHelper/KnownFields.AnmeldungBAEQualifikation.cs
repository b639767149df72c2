/*
 * Builds prefill expressions for the qualification fields of a BAE registration event, each
 * evaluated against a PossibleEreignis. Every expression searches typ.VorherigeEreignisse with one
 * predicate: an event of kind art, or a correction event whose Namenszusatz starts with the
 * designation for BAEreignisse.AnmeldungBAE. When a match exists, the first match's XML is walked
 * through ereignis, the node from Select("ereignisneu", "."), then kundendaten and qualifikation,
 * and the requested child is read. When none exists, HatQualifikation is false, schulabschluss
 * gets a random value and the other fields are null. Because these are Expression trees, callers
 * must compile or otherwise evaluate them before they yield values.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
	public partial class KnownFields
	{
		partial class emaw
		{
			public partial class ereignis
			{

				/// <summary>
				/// BAE
				/// </summary>
				public partial class AnmeldungBAETyp : ereignis
				{


					partial class kundendaten
					{
						partial class _qualifikation
						{
							#region BAETyp Anmeldung

							/// <summary>
							/// True only when a matching earlier event exists and its qualifikation
							/// node is not null. The &amp;&amp; short-circuits, so First runs only
							/// after Any has found a match and cannot throw on an empty sequence.
							/// If both a correction and an art event match, the one earlier in
							/// VorherigeEreignisse is the one inspected.
							/// </summary>
							public static Expression<Func<PossibleEreignis, bool>> HatQualifikation =
								typ => (typ.VorherigeEreignisse.Any(e => e.EreignisArt == art ||
																		 (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
									                                      e.Namenszusatz.StartsWith(
											                                      EmawTypAttribute.GetEmawBezeichnung(
												                                      BAEreignisse.AnmeldungBAE)))))
								       && !(typ.VorherigeEreignisse.First(e => e.EreignisArt == art ||
								                                               (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
								                                                e.Namenszusatz.StartsWith(
									                                                EmawTypAttribute.GetEmawBezeichnung(
										                                                BAEreignisse.AnmeldungBAE))))
								                .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"].IsNull());


							/// <summary>
							/// With no matching earlier event, a school leaving qualification is
							/// drawn at random. PrefillRnd.Next(9) yields 0 to 8, so each of the
							/// nine array entries can be chosen, and adding or removing an entry
							/// requires changing the 9 to match. Otherwise the schulabschluss value
							/// of the first matching event is read, so a correction event that
							/// precedes the registration in the list supplies the value.
							/// </summary>
							public static Expression<Func<PossibleEreignis, string>> schulabschluss =
								typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art ||
								                                        (e.EreignisArt == EmawTypAttribute.GetEmawArt(
									                                         BAEreignisse.Korrektur) &&
								                                         e.Namenszusatz.StartsWith(
										                                         EmawTypAttribute.GetEmawBezeichnung(
											                                         BAEreignisse.AnmeldungBAE))))
								       ? new[]
								             {
									             "AbgaengerKlasse1113ohneAbschluss",
									             "AbiturallgemeineHochschule",
									             "AbschlussderFoerderschule",
									             "FachabiturFachgebundeneHochschulreife",
									             "Fachhochschulreife",
									             "Hauptschulabschluss", 
									             "keinSchulabschluss",
										"MittlereReifeMittlererBildungsabschluss",
									             "QualifizierendererweiterterHauptschulabschluss"
								             }[
									             PrefillRnd.Next(9)]
								       : typ.VorherigeEreignisse.First(e => e.EreignisArt == art ||
								                                            (e.EreignisArt == EmawTypAttribute.GetEmawArt(
									                                             BAEreignisse.Korrektur) &&
								                                             e.Namenszusatz.StartsWith(
										                                             EmawTypAttribute.GetEmawBezeichnung(
											                                             BAEreignisse.AnmeldungBAE))))
								             .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"][
									       "qualifikation"][
									       "schulabschluss"].GetString();


							/// <summary>
							/// Returns null when no earlier registration or matching correction
							/// exists, so unlike schulabschluss no random grade is invented.
							/// Otherwise it reads the noten child of the first match's
							/// qualifikation node.
							/// </summary>
							public static Expression<Func<PossibleEreignis, string>> noten =
								typ =>
									!typ.VorherigeEreignisse.Any(e => e.EreignisArt == art ||
									                                 (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
									                                  e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBAE))))
											? null
											: typ.VorherigeEreignisse.First(e => e.EreignisArt == art ||
											                                     (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
											                                      e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBAE))))
												.GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["noten"].GetString();

							/// <summary>
							/// Uses the same guard and path as noten but reads berufsausbildung.
							/// The Any and First predicates must stay identical, or First could
							/// throw or select a different event than the one Any checked.
							/// </summary>
							public static Expression<Func<PossibleEreignis, string>> berufsausbildung =
								typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
								                                        || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
								                                            e.Namenszusatz.StartsWith(
									                                            EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBAE))))
									       ? null
									       : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
									                                            || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
									                                                e.Namenszusatz.StartsWith(
										                                                EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBAE))))
										       .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["berufsausbildung"].GetString();
							/// <summary>
							/// Reads the nested qualifikation element inside the qualifikation
							/// node, and gives null when no matching earlier event exists.
							/// </summary>
							public static Expression<Func<PossibleEreignis, string>> qualifikation =
								typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art ||
								                                        (e.EreignisArt == EmawTypAttribute.GetEmawArt(
									                                         BAEreignisse.Korrektur) &&
								                                         e.Namenszusatz.StartsWith(
										                                         EmawTypAttribute.GetEmawBezeichnung(
											                                         BAEreignisse.AnmeldungBAE))))
									       ? null
									       : typ.VorherigeEreignisse.First(e => e.EreignisArt == art ||
									                                            (e.EreignisArt == EmawTypAttribute.GetEmawArt(
										                                             BAEreignisse.Korrektur) &&
									                                             e.Namenszusatz.StartsWith(
										                                             EmawTypAttribute.GetEmawBezeichnung(
											                                             BAEreignisse.AnmeldungBAE))))
										       .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["qualifikation"].GetString();
							
							#endregion
						}
					}
				}
			}
		}
	}
}
