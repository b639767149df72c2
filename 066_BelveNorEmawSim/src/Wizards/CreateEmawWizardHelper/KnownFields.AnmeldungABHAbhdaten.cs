/*
 * Reader delegates are set here for each abhdaten field of an ABH registration, and each one pulls
 * its value from the simulation's earlier events instead of generating it. Every reader uses the
 * same match: an earlier event counts if its EreignisArt equals art, or if it is a correction
 * whose Namenszusatz starts with the ABH registration's designation, so a corrected registration
 * counts like the original. From the first match, in the order VorherigeEreignisse yields events,
 * the XML is read from root "ereignis" through the Select over "ereignisneu" and "." into abhdaten
 * and the named element.
 */
#nullable enable
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    private partial class emaw {
        public partial class ereignis {
            public partial class AnmeldungABHTyp : ereignis {
                private partial class abhdaten {
                    /// <summary>
                    /// Runs once before abhdaten is first used, so the delegates exist before any
                    /// field is read; they hold no per-call state and take everything from the typ
                    /// passed in.
                    /// </summary>
                    static abhdaten() {
                        // The Any check and the First call repeat the same predicate, so First
                        // cannot throw for lack of a match; with no match, the occupation comes
                        // from the "ausbildung" entry of RandomizedValueBag, cast to string.
                        ausbildungsberuf = typ => !typ.VorherigeEreignisse.Any( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            ? (string)typ.RandomizedValueBag[ "ausbildung" ]
                            : typ.VorherigeEreignisse.First( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                                .GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "ausbildungsberuf" ].GetString();

                        // Unlike the occupation, this reader and the ones below have no fallback,
                        // so they give null when no earlier event matches.
                        ausbildungsbetrieb = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "ausbildungsbetrieb" ].GetString() ).FirstOrDefault();

                        // The hour fields are returned as text through GetString without parsing,
                        // so whatever the earlier event held is passed on unchanged.
                        stunden_gesamt = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "stunden_gesamt" ].GetString() ).FirstOrDefault();

                        stunden_foerderbereich = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "stunden_foerderbereich" ].GetString() ).FirstOrDefault();

                        stunden_lage_verteilung = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "stunden_lage_verteilung" ].GetString() ).FirstOrDefault();

                        // GetBool reads this element as a flag; apart from that, the lookup path
                        // is the same as in the string readers.
                        soz_paed_betreuung = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "soz_paed_betreuung" ].GetBool() ).FirstOrDefault();

                        // Only the element name differs from soz_paed_betreuung; each reader
                        // repeats the matching rule inline, so a change to that rule has to be
                        // made in all of them.
                        berufspraktische_inhalte = typ => typ.VorherigeEreignisse.Where( e => e.EreignisArt == art || ( e.EreignisArt == EmawTypAttribute.GetEmawArt( BAEreignisse.Korrektur ) && e.Namenszusatz.StartsWith( EmawTypAttribute.GetEmawBezeichnung( BAEreignisse.AnmeldungABH ) ) ) )
                            .Select( e => e.GetXmlData().Root[ "ereignis" ].Select( new[] { "ereignisneu", "." } )[ "abhdaten" ][ "berufspraktische_inhalte" ].GetBool() ).FirstOrDefault();
                    }
                }
            }
        }
    }
}
