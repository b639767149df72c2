/*
 * Supplies values for the qualification fields of an AnmeldungRehaTyp event, taken from an earlier
 * event in its history. A static constructor assigns five delegates that each take the event type
 * and search its VorherigeEreignisse for the first match. A match is an event of kind art, or a
 * Korrektur whose Namenszusatz starts with the AnmeldungREHA designation. Each delegate then reads
 * one node under kundendaten/qualifikation of that event's XML, reached through Select with
 * "ereignisneu" and ".". With no match, HatQualifikation is false, schulabschluss is drawn at
 * random and the other three are null.
 */
using Raldero.emaw.dyn.xmlDocument;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    private partial class emaw
    {
        public partial class ereignis
        {
            public partial class AnmeldungRehaTyp : emaw.ereignis
            {
                private partial class kundendaten
                {
                    private partial class _qualifikation
                    {
                        /// <summary>
                        /// Runs once, before _qualifikation is first used. Each delegate repeats
                        /// the same match predicate, so a change to what counts as an earlier event
                        /// must be made in all five expressions or the fields will read from
                        /// different events.
                        /// </summary>
                        static _qualifikation()
                        {
                            // The && short-circuits, so First runs only after Any has found a
                            // match and cannot fail for lack of one. The result is true only when
                            // the matching event's XML also has a non-null qualifikation node.
                            HatQualifikation = typ => typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA))))
                                && !typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA)))).GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"].IsNull();

                            // Next(9) returns 0 to 8, so each of the nine school-leaving values
                            // can be picked. Adding an entry to the array needs the bound raised
                            // too. With an earlier event, its stored schulabschluss string is used
                            // instead of a random one.
                            schulabschluss = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA))))
                                ? new[] { "AbgaengerKlasse1113ohneAbschluss", "AbiturallgemeineHochschule", "AbschlussderFoerderschule", "FachabiturFachgebundeneHochschulreife", "Fachhochschulreife", "Hauptschulabschluss", "keinSchulabschluss", "MittlereReifeMittlererBildungsabschluss", "QualifizierendererweiterterHauptschulabschluss" }[PrefillRnd.Next(9)]
                                : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA)))).GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["schulabschluss"].GetString();

                            // With no matching event this gives null rather than a random grade,
                            // unlike schulabschluss.
                            noten = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA))))
                                ? null
                                : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA)))).GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["noten"].GetString();

                            // Reads the berufsausbildung child of the same qualifikation node, or
                            // gives null when there is no earlier event.
                            berufsausbildung = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA))))
                                ? null
                                : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA)))).GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["berufsausbildung"].GetString();

                            // The path ends in qualifikation twice, reading a child element named
                            // qualifikation inside the qualifikation node, not the node itself.
                            qualifikation = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA))))
                                ? null
                                : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(HelperClasses.EmawTypAttribute.GetEmawBezeichnung(Enumerationen.BAEreignisse.AnmeldungREHA)))).GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["qualifikation"].GetString();
                        }
                    }
                }
            }
        }
    }
}
