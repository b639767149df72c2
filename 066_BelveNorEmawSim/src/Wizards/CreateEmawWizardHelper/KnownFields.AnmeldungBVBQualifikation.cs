/*
 * Prefills the qualification block of a BVB registration event from earlier events. A static
 * constructor assigns five delegates. Each delegate takes a type instance and searches its
 * VorherigeEreignisse for the first event that either has EreignisArt equal to art or is a
 * correction whose Namenszusatz starts with the AnmeldungBVB designation. When such an event
 * exists, the delegate reads one value under kundendaten/qualifikation in that event's XML.
 * Otherwise it falls back to null, or, for schulabschluss, to a random choice.
 */
using System.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using static BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.KnownFields;

// ReSharper disable once CheckNamespace
namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        // ReSharper disable once UnusedType.Local
        private partial class emaw
        {
            // ReSharper disable once UnusedType.Local
            public partial class ereignis
            {
                // ReSharper disable once UnusedType.Local
                public partial class AnmeldungBVBTyp : ereignis
                {
                    // ReSharper disable once UnusedType.Local
                    private partial class kundendaten
                    {
                        private partial class _qualifikation
                        {
                            /// <summary>
                            /// The delegates are assigned once, when the class is first used, but
                            /// their bodies run on every call. Each call therefore sees the current
                            /// event list and draws a fresh random value.
                            /// </summary>
                            static _qualifikation()
                            {
                                // True only when a matching earlier event exists and its
                                // qualifikation node, reached through Select("ereignisneu", "."),
                                // is not null. The && short-circuits, so First runs only after Any
                                // has found a match and cannot throw on a sequence without one.
                                HatQualifikation = typ =>
                                    typ.VorherigeEreignisse.Any(e =>
                                        e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))) &&
                                    !(
                                        typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"].IsNull()
                                    );

                                // With no matching event, PrefillRnd.Next(9) yields 0 to 8, which
                                // covers all nine array entries; for example, 5 picks
                                // "Hauptschulabschluss". With a match, the schulabschluss string
                                // of the first matching event is returned instead.
                                schulabschluss = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))))
                                    ? new[] {"AbgaengerKlasse1113ohneAbschluss", "AbiturallgemeineHochschule", "AbschlussderFoerderschule", "FachabiturFachgebundeneHochschulreife", "Fachhochschulreife", "Hauptschulabschluss", "keinSchulabschluss", "MittlereReifeMittlererBildungsabschluss", "QualifizierendererweiterterHauptschulabschluss"}[PrefillRnd.Next(9)]
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["schulabschluss"].GetString();

                                // Returns null when no event matches, so no grades are prefilled.
                                // Otherwise it returns the noten string of the first match, in
                                // VorherigeEreignisse order.
                                noten = typ =>
                                    !typ.VorherigeEreignisse.Any(e =>
                                        e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))))
                                        ? null
                                        : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["noten"].GetString();

                                // Same lookup as noten, but it reads berufsausbildung and likewise
                                // yields null when nothing matches.
                                berufsausbildung = typ => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))))
                                    ? null
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["berufsausbildung"].GetString();

                                // Reads the qualifikation child nested inside the qualifikation
                                // node, one level below the node that HatQualifikation tests for
                                // null.
                                qualifikation = typ =>
                                    !typ.VorherigeEreignisse.Any(e =>
                                        e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))))
                                        ? null
                                        : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["qualifikation"].GetString();
                            }
                        }
                    }
                }
            }
        }
    }
}
