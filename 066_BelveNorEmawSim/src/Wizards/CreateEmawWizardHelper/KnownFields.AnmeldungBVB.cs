/*
 * Configures the prefill behaviour of the BVB registration event type by assigning delegates and
 * values to fields of the ereignis base in the type's static constructor. Each field delegate
 * receives the PossibleEreignis being built and searches its earlier events for a match. A match
 * is either an event with this art or a Korrektur whose Namenszusatz starts with the AnmeldungBVB
 * label. When a match exists, the value is copied from the ereignisneu section of the first
 * match's XML. Otherwise the delegate falls back to the participant's data, a random list entry or
 * null, depending on the field.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

using BelveNor.EmawSim.HelperClasses;

using static BelveNor.EmawSim.Enumerationen.BAEreignisse;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungBVBTyp : emaw.ereignis
                {
                    /// <summary>
                    /// The runtime runs this once, before AnmeldungBVBTyp is first used. Each
                    /// delegate is therefore built a single time, but it re-evaluates its body
                    /// against whichever event is passed on every call.
                    /// </summary>
                    static AnmeldungBVBTyp()
                    {
                        // The lambdas below read art when they run, not when they are built. Each
                        // conditional checks with Any before calling First, and both use the same
                        // predicate, so First is only reached when a match exists and cannot throw
                        // for lack of one. For bemerkungcosach, FirstOrDefault takes the place of
                        // that Any check, so no match gives null.
                        art = EmawTypAttribute.GetEmawArt(AnmeldungBVB);
                        // A registration never refers to another event.
                        bezugsid = _ => null;
                        // Every registration of this type expects a reaction.
                        erfordertreaktion = true;

                        // With no earlier registration, the participant's own Ziel wins, else a
                        // random pick; four of the six entries are the same text, so that goal
                        // comes up with odds 4 in 6.
                        massnahmeziel = (PossibleEreignis typ) =>
                            !(typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
                              || (e.EreignisArt == EmawTypAttribute.GetEmawArt(Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(AnmeldungBVB))))
                            )
                            ? typ.BezugTn.Ziel ?? new string[]
                            {
                                "Aufnahme einer Ausbildung",
                                "Aufnahme einer Ausbildung",
                                "Aufnahme einer Ausbildung",
                                "Aufnahme einer Ausbildung",
                                "Integration in Arbeit",
                                "Unterbringung in Arbeit",
                            }[PrefillRnd.Next(6)]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
                              || (e.EreignisArt == EmawTypAttribute.GetEmawArt(Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(AnmeldungBVB))))
                              .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["massnahmeziel"].GetString();

                        // Next(5) yields 0 to 4, matching the five entries; the bound must change
                        // with the list.
                        foerderzielABH = (PossibleEreignis typ) =>
                            !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art
                              || (e.EreignisArt == EmawTypAttribute.GetEmawArt(Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(AnmeldungBVB))))
                            ? new string[]
                            {
                                "1: Integration in Ausbildung",
                                "2: Verbleib in Ausbildung",
                                "3: Wiederaufnahme der Ausbildung",
                                "4: Festigung des Arbeitsverhältnisses",
                                "5: Erfolgreicher Verlauf Einstiegsqualifizierung",
                            }[PrefillRnd.Next(5)]
                            : typ.VorherigeEreignisse.First(e => e.EreignisArt == art
                              || (e.EreignisArt == EmawTypAttribute.GetEmawArt(Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(AnmeldungBVB))))
                              .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["foerderzielABH"].GetString();

                        // There is no random fallback here; the remark is only taken from the
                        // earlier registration.
                        bemerkungcosach = (PossibleEreignis typ) => 
                            typ.VorherigeEreignisse.Where(
                              e => e.EreignisArt == art
                              || (e.EreignisArt == EmawTypAttribute.GetEmawArt(Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(AnmeldungBVB)))
                            ).Select(e => e.GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["bemerkungcosach"].GetString()).FirstOrDefault();

                        // The free remark always starts empty.
                        bemerkung = _ => null;
                    }
                }
            }
        }
    }
}
