/*
 * Sets up, in a static constructor, the prefill rules for an AMP registration event. Each rule
 * looks for an earlier event of the same kind, or a correction whose name suffix starts with the
 * AMP registration label. If such an event exists, the value is copied from that event's XML.
 * Otherwise it is randomly prefilled or left empty.
 */
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System;
using System.Linq;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;
public partial class KnownFields
{
	private partial class emaw
	{
		public partial class ereignis
		{
			public partial class AnmeldungAMPTyp : KnownFields.emaw.ereignis
			{
				static AnmeldungAMPTyp()
				{
					// The matching predicates below compare against art each time they run.
					art = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungAMP);
					bezugsid = _ => null;
					erfordertreaktion = true;
					// With no earlier match, BezugTn.Ziel is used if set. Otherwise Next(6) picks
					// index 0–5, so "Aufnahme einer Ausbildung" (four of six entries) comes up
					// with 4/6 odds. With a match, the first matching event's massnahmeziel value
					// is read.
					massnahmeziel = typ => !typ.VorherigeEreignisse.Any(e =>
					e.EreignisArt == art ||
					(e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
					e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
					? typ.BezugTn.Ziel ?? new[]{
						$"Aufnahme einer Ausbildung",
						$"Aufnahme einer Ausbildung",
						$"Aufnahme einer Ausbildung",
						$"Aufnahme einer Ausbildung",
						$"Integration in Arbeit",
						$"Unterbringung in Arbeit"
					}[PrefillRnd.Next(6)]
					: typ.VorherigeEreignisse.First(e =>
					e.EreignisArt == art ||
					(e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
					e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
					.GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["massnahmeziel"].GetString();

					// There is no BezugTn fallback here. Next(5) picks one of the five labels
					// evenly.
					foerderzielABH = typ => !typ.VorherigeEreignisse.Any(e =>
						e.EreignisArt == art ||
						(e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
						e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
						? new[]
						{
							"1: Integration in Ausbildung",
							"2: Verbleib in Ausbildung",
							"3: Wiederaufnahme der Ausbildung",
							"4: Festigung des Arbeitsverhältnisses",
							"5: Erfolgreicher Verlauf Einstiegsqualifizierung"
						}[PrefillRnd.Next(5)]
						: typ.VorherigeEreignisse.First(e =>
						e.EreignisArt == art ||
						(e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
						e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
						.GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["foerderzielABH"].GetString();
					// There is no random fallback: FirstOrDefault gives null when no earlier event
					// matches.
					bemerkungcosach = typ => typ.VorherigeEreignisse.Where(e =>
					e.EreignisArt == art ||
					(e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) &&
					e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
					.Select(e => e.GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["bemerkungcosach"].GetString()).FirstOrDefault();
					// The free remark is never prefilled.
					bemerkung = _ => null;
				}
			}
		}
	}
}
