/*
 * Supplies prefill rules for the qualification part of the customer data in an AnmeldungABH event.
 * Each rule is a delegate that takes the event being built and reads its earlier events. It looks
 * for the first earlier event whose EreignisArt equals art, or for a Korrektur event whose
 * Namenszusatz starts with the AnmeldungABH designation. It then walks that event's XML through
 * ereignis, kundendaten and qualifikation. When such an event exists, its values are carried over.
 * When none exists, HatQualifikation yields false, schulabschluss picks one of nine fixed values
 * at random and the remaining fields yield null.
 */
using System;
using System.Windows;
using System.Linq;
using System.Linq.Expressions;
using Raldero.emaw.dyn;
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    #region emaw
    private partial class emaw
    {
        public partial class ereignis
        {
            #region AnmeldungABH
            public partial class AnmeldungABHTyp : ereignis
            {
                #region kundendaten
                private partial class kundendaten
                {
                    #region qualifikation
                    private partial class _qualifikation
                    {
                        /// <summary>
                        /// Runs once, before the nested type is first used, so every delegate below
                        /// is assigned before any rule can be read. All five lambdas repeat the
                        /// same match predicate, so a change to which earlier events count must be
                        /// made in each of them to keep them consistent.
                        /// </summary>
                        static _qualifikation()
                        {
                            #region HatQualifikation
                            // True only when a matching earlier event exists and its qualifikation
                            // node is not null. The Any check comes first and && short-circuits,
                            // so First, which throws on an empty sequence, is reached only when a
                            // match exists. When several events match, only the first in
                            // VorherigeEreignisse order is inspected, even if a later one holds
                            // qualification data.
                            HatQualifikation =
                                typ =>
                                    typ.VorherigeEreignisse.Any(e =>
                                        (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH))))) &&
                                    !typ.VorherigeEreignisse.First(e =>
                                        (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                        .GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"].IsNull();
                            #endregion

                            #region schulabschluss
                            // Ohne vorheriges Anmelde-Ereignis wird ein zufälliger Schulabschluss gewählt
                            schulabschluss =
                                    typ =>
                                        !typ.VorherigeEreignisse.Any(e =>
                                                (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                            ? new[] { "AbgaengerKlasse1113ohneAbschluss", "AbiturallgemeineHochschule", "AbschlussderFoerderschule", "FachabiturFachgebundeneHochschulreife", "Fachhochschulreife", "Hauptschulabschluss", "keinSchulabschluss", "MittlereReifeMittlererBildungsabschluss", "QualifizierendererweiterterHauptschulabschluss" }[PrefillRnd.Next(9)]
                                            : typ.VorherigeEreignisse.First(e =>
                                                (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["schulabschluss"].GetString();
                            #endregion

                            #region noten
                            // Guarded like schulabschluss but yields null instead of a random
                            // value when no matching event exists. For comparison, the random pick
                            // above uses PrefillRnd.Next(9), which gives 0 to 8 and so covers all
                            // nine entries; a result of 5 selects Hauptschulabschluss. With a
                            // match, the noten string of the first matching event is returned.
                            noten =
                                 typ =>
                                        !typ.VorherigeEreignisse.Any(e =>
                                                (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                        ? null
                                        : typ.VorherigeEreignisse.First(e =>
                                                    (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["noten"].GetString();
                            #endregion

                            #region berufsausbildung
                            // Same lookup for berufsausbildung: null without a matching earlier
                            // event, otherwise the string under kundendaten, qualifikation,
                            // berufsausbildung of the first match. The ternary guard keeps First
                            // from throwing when nothing matches.
                            berufsausbildung =
                                 typ =>
                                        !typ.VorherigeEreignisse.Any(e =>
                                                (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                        ? null
                                        : typ.VorherigeEreignisse.First(e =>
                                                    (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["berufsausbildung"].GetString();
                            #endregion

                            #region qualifikation
                            // Reads the element named qualifikation that sits inside the
                            // qualifikation node, so the path ends in qualifikation twice. It
                            // yields null when no earlier AnmeldungABH or matching Korrektur event
                            // exists.
                            qualifikation =
                                typ =>
                                    !typ.VorherigeEreignisse.Any(e =>
                                            (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                    ? null
                                    : typ.VorherigeEreignisse.First(e =>
                                                (e.EreignisArt == art) || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur)) && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungABH)))))
                                        .GetXmlData().Root["ereignis"].Select(new[] { "ereignisneu", "." })["kundendaten"]["qualifikation"]["qualifikation"].GetString();
                            #endregion
                        }
                    }
                    #endregion
                }
                #endregion
            }
            #endregion
        }
    }
    #endregion
}
