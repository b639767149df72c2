/*
 * Supplies the postal code, place name and post-box flag of the Einsatzstelle as wizard columns
 * for the AGHVerlaengerungTeilnahme event, each as a static getter and setter pair on a
 * PossibleEreignis. Each getter fills its value once from the first earlier event whose kind is
 * not AGHAenderungTeilnehmerdaten. It reads teilnahme/einsatzstelle under the kundendaten node
 * that Select resolves and caches the result in RandomizedValueBag. A "_checked" key marks the
 * lookup as done. Setters write the same bag keys, but a value set before the first get is
 * overwritten if the source event has an Einsatzstelle.
 */
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
	public partial class KnownFields
	{
		private partial class emaw
		{
			public partial class ereignis
			{
				public partial class AGHVerlaengerungTeilnahmeTyp : ereignis
				{
					private partial class kundendaten
					{
						private partial class teilnahme
						{
							private partial class einsatzstelle
							{
								private partial class adresse
								{
									private class ort
									{
										[Column("Es. Plz", "Postleitzahl der Einsatzstelle")]
										public static string plz(PossibleEreignis typ)
										{
											// The "_checked" key limits the XML lookup to the
											// first call per PossibleEreignis; later calls only
											// read the bag.
											if (!typ.RandomizedValueBag.ContainsKey("einsatz_plz_checked"))
											{
												// Earlier AGHAenderungTeilnehmerdaten events are
												// skipped; if every earlier event is of that kind,
												// or there are none, nothing is seeded and the
												// getter returns null.
												if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
												{
													// Select gets three candidate paths to the
													// kundendaten node; the value is copied only when
													// the einsatzstelle node exists, otherwise the bag
													// key stays unset.
													if (typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
														.Select("anmeldedaten/kundendaten", "kundendaten", ".")
													["teilnahme"]["einsatzstelle"].IsNull() == false)
													{
														typ.RandomizedValueBag["einsatz_plz"] = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
															.Select("anmeldedaten/kundendaten", "kundendaten", ".")
														["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["plz"].GetString();
													}
												}
												// The flag is stored even when nothing was found, so
												// a missing Einsatzstelle is not searched for again.
												typ.RandomizedValueBag.Add("einsatz_plz_checked", true);
											}
											// With no "einsatz_plz" entry the result is null
											// rather than an empty string.
											return typ.RandomizedValueBag.ContainsKey("einsatz_plz") ? (string)typ.RandomizedValueBag["einsatz_plz"] : null;
										}
										/// <summary>
										/// Calling this before the first get does not stop the
										/// seeding step from replacing the value.
										/// </summary>
										public static void plz(PossibleEreignis typ, string value) => typ.RandomizedValueBag["einsatz_plz"] = value;
										[Column("Es. Ort", "Ort der Einsatzstelle")]
										public static string postort(PossibleEreignis typ)
										{
											// Same once-only lookup as plz, using the
											// "einsatz_ort" keys and the postort node.
											if (!typ.RandomizedValueBag.ContainsKey("einsatz_ort_checked"))
											{
												if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
												{
													if (typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
														.Select("anmeldedaten/kundendaten", "kundendaten", ".")
													["teilnahme"]["einsatzstelle"].IsNull() == false)
													{
														typ.RandomizedValueBag["einsatz_ort"] = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
															.Select("anmeldedaten/kundendaten", "kundendaten", ".")
														["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["postort"].GetString();
													}
												}
												// Marks the place-name lookup as done whether or not
												// a value was copied.
												typ.RandomizedValueBag.Add("einsatz_ort_checked", true);
											}
											return typ.RandomizedValueBag.ContainsKey("einsatz_ort") ? (string)typ.RandomizedValueBag["einsatz_ort"] : null;
										}
										public static void postort(PossibleEreignis typ, string value) => typ.RandomizedValueBag["einsatz_ort"] = value;
									}
									/// <summary>
									/// The post-box flag sits on adresse itself, not under ort.
									/// </summary>
									[Column("Pf", "Bei der Adresse der Einsatzstelle handelt es sich um ein Postfach")]
									public static bool? postfach(PossibleEreignis typ)
									{
										if (!typ.RandomizedValueBag.ContainsKey("einsatz_postfach_checked"))
										{
											if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
											{
												if (typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
													.Select("anmeldedaten/kundendaten", "kundendaten", ".")
												["teilnahme"]["einsatzstelle"].IsNull() == false)
												{
													// GetValueOrDefault turns a missing postfach value
													// into false, so null is returned only when no
													// source event or no einsatzstelle node was found.
													typ.RandomizedValueBag["einsatz_postfach"] = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
												.Select("anmeldedaten/kundendaten", "kundendaten", ".")
											["teilnahme"]["einsatzstelle"]["adresse"]["postfach"].GetBool().GetValueOrDefault();
												}
											}
											typ.RandomizedValueBag.Add("einsatz_postfach_checked", true);
										}
										return typ.RandomizedValueBag.ContainsKey("einsatz_postfach") ? (bool?)typ.RandomizedValueBag["einsatz_postfach"] : null;
									}
									/// <summary>
									/// A stored null is returned as null, because the key then
									/// exists and the cast to bool? succeeds.
									/// </summary>
									public static void postfach(PossibleEreignis typ, bool? value) => typ.RandomizedValueBag["einsatz_postfach"] = value;
								}
							}
						}
					}
				}
			}
		}
	}
}
