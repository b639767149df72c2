/*
 * Reads and writes the postbox flag, postcode and town of the Einsatzstelle address for an
 * AGHZusageAATyp event, keeping each value in the shared RandomizedValueBag of the given
 * PossibleEreignis. Each getter runs a lookup once: it finds the first earlier event of kind
 * BAEreignisse.AGHAnmeldung, reads the matching node from that event's XML and stores the result
 * under its own key. It then sets a matching "_checked" key so that later calls return the stored
 * value without reading the XML again. The setters only overwrite the value key and leave the
 * "_checked" key alone, so a value set before the first read is replaced by that read whenever the
 * earlier event has an einsatzstelle node.
 */
using System.Collections.Generic;
using System.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AGHZusageAATyp : ereignis
                {
                    private partial class anmeldedaten
                    {
                        private partial class kundendaten
                        {
                            private partial class teilnahme
                            {
                                private partial class einsatzstelle
                                {
                                    private partial class adresse
                                    {
                                        /// <summary>
                                        /// Returns null when no value was ever stored. Once an
                                        /// einsatzstelle node is found the result is never null,
                                        /// because GetValueOrDefault turns a null from GetBool into
                                        /// false.
                                        /// </summary>
                                        [ColumnAttribute("Pf", "Bei der Adresse der Einsatzstelle handelt es sich um ein Postfach")]
                                        public static bool? postfach(PossibleEreignis typ)
                                        {
                                            // The "_checked" key records that the lookup has run
                                            // even when it found nothing, so a missing value is
                                            // not searched for again on every call.
                                            if (!typ.RandomizedValueBag.ContainsKey("einsatz_postfach_checked"))
                                            {
                                                // Without an earlier registration event no value is
                                                // written, and the read below gives null.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                                {
                                                    // First cannot throw here, since Any above has
                                                    // already confirmed a matching event. Only the
                                                    // einsatzstelle node is tested for null; the adresse
                                                    // and postfach steps rely on the indexer chain.
                                                    if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                            .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                        typ.RandomizedValueBag["einsatz_postfach"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                                                         .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["postfach"].GetBool().GetValueOrDefault();
                                                }
                                                // Add would throw on a duplicate key, but the
                                                // ContainsKey test above means this line runs only
                                                // once for each typ.
                                                typ.RandomizedValueBag.Add("einsatz_postfach_checked", true );
                                            }
                                            // The stored object is unboxed as bool?, so a null
                                            // written by the setter comes back as null rather than
                                            // false.
                                            return typ.RandomizedValueBag.ContainsKey("einsatz_postfach") ? (bool?)typ.RandomizedValueBag["einsatz_postfach"] : null;
                                        }
                                        /// <summary>
                                        /// Stores the value as given, including null. The getter
                                        /// then finds the key and returns this value instead of
                                        /// searching.
                                        /// </summary>
                                        public static void postfach(PossibleEreignis typ, bool? value)
                                        {
                                            typ.RandomizedValueBag["einsatz_postfach"] = value;
                                        }

                                        /// <summary>
                                        /// Holds the postcode and town of the same address. It
                                        /// follows the postfach pattern with its own value and
                                        /// "_checked" keys, so each field is looked up on its own.
                                        /// </summary>
                                        private class ort
                                        {
                                            /// <summary>
                                            /// Unlike postfach, a missing or empty postcode is
                                            /// passed on as whatever GetString returns, with no
                                            /// default applied.
                                            /// </summary>
                                            [ColumnAttribute("Es. Plz","Postleitzahl der Einsatzstelle")]
                                            public static string plz(PossibleEreignis typ)
                                            {
                                                // The "einsatz_plz_checked" key is separate from the
                                                // postfach and town flags, so reading one field does
                                                // not fill in the others.
                                                if (!typ.RandomizedValueBag.ContainsKey("einsatz_plz_checked"))
                                                {
                                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                                    {
                                                        if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                            typ.RandomizedValueBag["einsatz_plz"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                                                         .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["plz"].GetString();
                                                    }
                                                    typ.RandomizedValueBag.Add("einsatz_plz_checked", true);
                                                }
                                                // Also returns null when the lookup ran but found no
                                                // event or a null einsatzstelle node, because the
                                                // value key is then never written.
                                                return typ.RandomizedValueBag.ContainsKey("einsatz_plz") ? (string)typ.RandomizedValueBag["einsatz_plz"] : null;
                                            }

                                            /// <summary>
                                            /// Writing here does not set "einsatz_plz_checked", so
                                            /// the next read still runs the lookup once and may
                                            /// replace this value.
                                            /// </summary>
                                            public static void plz(PossibleEreignis typ, string value)
                                            {
                                                typ.RandomizedValueBag["einsatz_plz"] = value;
                                            }

                                            /// <summary>
                                            /// The value comes from the postort node under ort, and
                                            /// is stored under "einsatz_ort" rather than a key
                                            /// named after the method.
                                            /// </summary>
                                            [ColumnAttribute("Es. Ort", "Ort der Einsatzstelle")]
                                            public static string postort(PossibleEreignis typ)
                                            {
                                                // The town is cached under its own "_checked" key,
                                                // independent of the postcode.
                                                if (!typ.RandomizedValueBag.ContainsKey("einsatz_ort_checked"))
                                                {
                                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                                    {
                                                        if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                            typ.RandomizedValueBag["einsatz_ort"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                                                        .GetXmlData().Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["postort"].GetString();
                                                    }
                                                    typ.RandomizedValueBag.Add("einsatz_ort_checked", true);
                                                }
                                                return typ.RandomizedValueBag.ContainsKey("einsatz_ort") ? (string)typ.RandomizedValueBag["einsatz_ort"] : null;
                                            }

                                            /// <summary>
                                            /// Like the other setters, this stores null as a real
                                            /// entry, so the getter returns null without searching.
                                            /// </summary>
                                            public static void postort(PossibleEreignis typ, string value)
                                            {
                                                typ.RandomizedValueBag["einsatz_ort"] = value;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
