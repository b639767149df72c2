/*
 * Sets up the prefill rules for three customer-data fields of a contact-registration event, each a
 * delegate that takes the event type being built. Each rule looks for an earlier event in
 * VorherigeEreignisse that has the same art, or is a BA correction whose Namenszusatz starts with
 * the contact-registration name. If one exists, the value is read from that event's XML under
 * ereignis/ereignisneu/kundendaten. Otherwise a random value is generated from PrefillRnd.
 */
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.ViewModels;
using System;
using System.Linq;
using System.Linq.Expressions;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
	public partial class KnownFields
	{
		partial class emaw
		{
			public partial class ereignis
			{
				public partial class AnmeldungKontaktTyp : emaw.ereignis
				{
					partial class kundendaten
					{
						#region optional anlegen nach Kontakt
						/// <summary>
						/// The static constructor runs once, before first use of kundendaten, so
						/// the three delegates are assigned before any prefill reads them.
						/// </summary>
						static kundendaten()
						{
							// Any and First use the same predicate, so First cannot throw here.
							// With no match, Next(2) yields 0 or 1, giving true about half the
							// time.
							internat = typ => typ.VorherigeEreignisse.Any(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										))
								? typ.VorherigeEreignisse.First(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["internat"].GetBool()
								: PrefillRnd.Next(2) > 0;

							// A missing value in the earlier event becomes false. In the random
							// case, Next(10) > 2 is true for 3 through 9, about 70 percent.
							statuswartet = typ => typ.VorherigeEreignisse.Any(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										))
								? typ.VorherigeEreignisse.First(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["statuswartet"].GetBool() ?? false
								: PrefillRnd.Next(10) > 2;

							// Next(14) yields 0 to 13, so the date falls 3 to 16 days before
							// SimulationsDatum. For example, 5 gives minus 8 days. The same
							// fallback applies when the earlier event has no date.
							warteterfassungsdatum = typ => typ.VorherigeEreignisse.Any(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										))
								? typ.VorherigeEreignisse.First(e =>
										e.EreignisArt == art ||
										// Spezialfall BA-Korrektur
										(
											e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)
											&& e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungKontakt))
										)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["warteterfassungsdatum"].GetDateTime()
									?? typ.SimulationsDatum.AddDays(-PrefillRnd.Next(14) - 3)
								: typ.SimulationsDatum.AddDays(-PrefillRnd.Next(14) - 3);
						}
						#endregion
					}

				}
			}
		}
	}
}
