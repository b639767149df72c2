/*
 * Sets the prefill rules for the AnmeldungABH event type, each rule a delegate that takes a typ
 * and returns a value. The field rules share one test over typ.VorherigeEreignisse: an earlier
 * event of this art, or a Korrektur whose Namenszusatz starts with the AnmeldungABH designation.
 * With no such event, a value is made up. With one, the value is read from the "ereignisneu" node
 * of that event's XML, so a follow-up report carries the earlier data forward.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungABHTyp : KnownFields.emaw.ereignis
                {
                    /// <summary>
                    /// Runs once per type initialisation, so every later call of these delegates
                    /// uses the same assignments.
                    /// </summary>
                    static AnmeldungABHTyp()
                    {
                        // The match test below reads art each time it runs, so it compares against
                        // this value.
                        art = EmawTypAttribute.GetEmawArt(BAEreignisse.AnmeldungABH);
                        bezugsid = _ => null;
                        erfordertreaktion = true;
                        // The Any check guarantees that First finds a match. First takes the
                        // earliest match in list order. The random fallback is used only when
                        // BezugTn.Ziel is null; four of its six entries are identical, so that
                        // goal sits at indices 0 to 3.
                        massnahmeziel = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH))))
                            ? typ.BezugTn.Ziel ?? new[] { "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Aufnahme einer Ausbildung", "Integration in Arbeit", "Unterbringung in Arbeit" }[PrefillRnd.Next(6)]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["massnahmeziel"].GetString();
                        // There is no Ziel-style fallback here; the index picks directly from five
                        // numbered goals.
                        foerderzielABH = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH))))
                            ? new[] { "1: Integration in Ausbildung", "2: Verbleib in Ausbildung", "3: Wiederaufnahme der Ausbildung", "4: Festigung des Arbeitsverhältnisses", "5: Erfolgreicher Verlauf Einstiegsqualifizierung" }[PrefillRnd.Next(5)]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["foerderzielABH"].GetString();
                        // There is no earlier report, so there is nothing to carry over and the
                        // note stays null.
                        bemerkungcosach = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH))))
                            ? null
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["bemerkungcosach"].GetString();
                        bemerkung = _ => null;
                    }
                }
            }
        }
    }
}
