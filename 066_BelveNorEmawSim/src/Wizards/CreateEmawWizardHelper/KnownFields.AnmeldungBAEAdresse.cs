/*
 * Fills a participant's post-office-box flag and postal code from the first earlier event that is
 * not a contact-person change, reading the address from that event's XML. The first getter call
 * copies the value onto BezugTn.Tn and records check keys in RandomizedValueBag, so later calls
 * just return the stored value. The postfach setter writes the participant directly and adds or
 * removes a set key that decides whether the getter returns null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Enumerationen;
using Raldero.emaw.dyn.xmlDocument;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
	public partial class KnownFields
	{
		#region Systemspezifische Felder
		private partial class emaw
		{
			#region Ereignissbasierte Felder

			public partial class ereignis
			{
                public partial class AnmeldungBAETyp : ereignis
                {
                    private partial class kundendaten
				    {
                        private partial class adresse
				        {
					        [Column("Postfach", "Bei der Adresse des Teilnehmers handelt es sich um ein Postfach")]
					        public static bool? postfach(PossibleEreignis typ)
					        {
						        // The check key makes the earlier-event lookup run once per event,
						        // so later calls keep any value stored since.
						        if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_check"))
						        {
							        // The copy is skipped when the set key already exists, which
							        // means the setter has already given an explicit value.
							        if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set") && typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
							        {
 								        // A missing or null XML value is stored as false.
 								        typ.BezugTn.Tn.Postfach = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["postfach"].GetBool() ?? default(bool);
							        }
							        typ.RandomizedValueBag.Add("tn_postfach_check", true);
							        // Once checked, the flag counts as set even with no earlier
							        // event, until the setter receives null.
							        if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
							        typ.RandomizedValueBag.Add("tn_postfach_set", true);
						        }

						        if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
						        {
							        // Null is only returned after the setter has removed the set
							        // key.
							        return null;

						        }
						        else
						        {
							        return typ.BezugTn.Tn.Postfach;
						        }
					        }

					        public static void postfach(PossibleEreignis typ, bool? value)
					        {
						        // Null is stored as false on the participant; only the bag key
						        // records that no value is set.
						        typ.BezugTn.Tn.Postfach = value ?? default(bool);
						        if (value == null && typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
						        {
							        typ.RandomizedValueBag.Remove("tn_postfach_set");
						        }
						        else if (value != null && !typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
						        {
							        typ.RandomizedValueBag.Add("tn_postfach_set", true);
						        }
 					        }

					        private partial class ort
					        {
						        [Column("Plz", "Postleitzahl")]
						        public static string plz(PossibleEreignis typ)
						        {
							        // Postal code has no set key, so after the first call this
							        // returns whatever Tn.Plz holds.
							        if (!typ.RandomizedValueBag.ContainsKey("tn_plz_checked"))
							        {
								        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
								        {
									        // GetString may store null here.
									        typ.BezugTn.Tn.Plz = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["ort"]["plz"].GetString();
								        }

								        typ.RandomizedValueBag.Add("tn_plz_checked", true);
							        }

							        return typ.BezugTn.Tn.Plz;
						        }
					        }
				        }
				    }
                }
			}
			#endregion
		}
		#endregion
	}
}
