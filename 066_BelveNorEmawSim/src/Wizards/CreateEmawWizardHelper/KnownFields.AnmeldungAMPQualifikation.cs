/*
 * Fills the qualification fields of an AMP registration's customer data, either by copying them
 * from an earlier event or, when there is none, by choosing defaults. An earlier event counts when
 * its kind equals `art`, or when it is a correction whose name suffix starts with the AnmeldungAMP
 * designation. The first such event in VorherigeEreignisse is the source. The static constructor
 * sets each delegate once, and each delegate repeats the search on every call, so its result
 * follows the event list it is given.
 */
using System.Linq;
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;


namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            [OptionalOn("Typ")]
            public partial class ereignis
            {
                public partial class AnmeldungAMPTyp : emaw.ereignis
                {
                    private partial class kundendaten
                    {
                        [OptionalOn("HatQualifikation")]
                        private partial class _qualifikation
                        {
                            /// <summary>
                            /// Runs once before this class is first used, so the delegates are set
                            /// before any of them is read.
                            /// </summary>
                            static _qualifikation()
                            {
                                // True only when a matching event exists and its qualifikation
                                // node under ereignis, ereignisneu and kundendaten is not null.
                                // Any and First use the same predicate, so First is reached only
                                // when it has a match and cannot throw for want of one.
                                HatQualifikation = (typ) => typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
                                    && !typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"].IsNull();

                                // With no matching event, picks one of the nine school-leaving
                                // values by index: if PrefillRnd.Next(9) gives 5, the result is
                                // Hauptschulabschluss. Otherwise copies schulabschluss from the
                                // first matching event.
                                schulabschluss = (typ) => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
                                    ? new[] { "AbgaengerKlasse1113ohneAbschluss", "AbiturallgemeineHochschule", "AbschlussderFoerderschule", "FachabiturFachgebundeneHochschulreife", "Fachhochschulreife", "Hauptschulabschluss", "keinSchulabschluss", "MittlereReifeMittlererBildungsabschluss", "QualifizierendererweiterterHauptschulabschluss" }[PrefillRnd.Next(9)]
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["schulabschluss"].GetString();

                                // Unlike schulabschluss, noten has no default and stays null when
                                // no earlier event matches.
                                noten = (typ) => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
                                    ? null
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["noten"].GetString();

                                // Follows the same rule as noten: null with no match, otherwise
                                // the copied berufsausbildung value.
                                berufsausbildung = (typ) => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
                                    ? null
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["berufsausbildung"].GetString();

                                // The path names qualifikation twice, first for the group node and
                                // then for the child element of the same name inside it; null when
                                // nothing matches.
                                qualifikation = (typ) => !typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP))))
                                    ? null
                                    : typ.VorherigeEreignisse.First(e => e.EreignisArt == art || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["qualifikation"]["qualifikation"].GetString();
                            }
                        }
                    }
                }
            }
        }
    }
}
