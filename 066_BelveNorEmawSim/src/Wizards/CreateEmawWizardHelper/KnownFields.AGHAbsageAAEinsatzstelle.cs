/*
 * Supplies the Einsatzstelle address values of an AGHAbsageAATyp event (post-office-box flag,
 * postal code and town), taking them from an earlier AGHAnmeldung event when one exists. Each
 * value is a pair of static methods, a getter and a setter, that share the event's
 * RandomizedValueBag. On the first read, the getter finds the first previous AGHAnmeldung event.
 * If that event's einsatzstelle node is not null, the getter copies the matching XML value into
 * the bag. A companion key ending in _checked records that this lookup ran, so later reads return
 * only what the bag holds.
 */
using DevExpress.Xpf.Grid;
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.HelperClasses;
using System.Linq;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Dynamic;
using DevExpress.Mvvm.Native;
using System.Runtime.ExceptionServices;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    partial class emaw
    {
        public partial class ereignis
        {
            public partial class AGHAbsageAATyp: ereignis
            {
                partial class anmeldedaten
                {
                    partial class kundendaten
                    {
                        partial class teilnahme
                        {
                            partial class einsatzstelle
                            {
                                partial class adresse
                                {
                                    [Column("Pf", "Bei der Adresse der Einsatzstelle handelt es sich um ein Postfach")]
                                    public static bool? postfach(PossibleEreignis typ)
                                    {
                                        // The _checked key, not the value key, guards the lookup.
                                        // An event with no registration, or with a null
                                        // Einsatzstelle, is searched once and the bag then stays
                                        // without a value key.
                                        if (typ.RandomizedValueBag.ContainsKey("einsatz_postfach_checked") == false)
                                        {
                                            // Matching compares EreignisArt with the Art derived
                                            // from BAEreignisse.AGHAnmeldung. When several earlier
                                            // events match, First below takes the first one in the
                                            // VorherigeEreignisse sequence.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                            {
                                                // Only the einsatzstelle node is tested for null.
                                                // When it is null nothing is written, and the getter
                                                // returns null unless a setter stored a value.
                                                if (false == typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                        .GetXmlData()
                                                        .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                typ.RandomizedValueBag["einsatz_postfach"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                .GetXmlData()
                                                                .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["postfach"].GetBool().GetValueOrDefault();
                                            }

                                            // Add is enough here because the outer ContainsKey
                                            // test guarantees the key is absent at this point.
                                            typ.RandomizedValueBag.Add("einsatz_postfach_checked", true);
                                        }
                                        // GetValueOrDefault above turns a missing or unreadable
                                        // flag in the registration into false, so a copied value
                                        // is never null. Null comes from the setter, an earlier
                                        // write or no value stored at all.
                                        return typ.RandomizedValueBag.ContainsKey("einsatz_postfach") ? (bool?)typ.RandomizedValueBag["einsatz_postfach"] : null;
                                    }

                                    /// <summary>
                                    /// Stores the value, null included, under the key the getter
                                    /// reads. If this runs before the first read and the
                                    /// registration has an Einsatzstelle, that first read
                                    /// overwrites it with the registration's flag.
                                    /// </summary>
                                    public static void postfach(PossibleEreignis typ, bool? value)
                                    {
                                        typ.RandomizedValueBag["einsatz_postfach"] = value;
                                    }
                                    /// <summary>
                                    /// Postal code and town follow the same read-once pattern as
                                    /// postfach. Each has its own value key and _checked key, so
                                    /// reading one never fills the other.
                                    /// </summary>
                                    class ort
                                    {
                                        [Column("Es. Plz", "Postleitzahl der Einsatzstelle")]
                                        public static string plz(PossibleEreignis typ)
                                        {
                                            // Example: a registration whose Einsatzstelle has plz
                                            // 12345 makes the first call store 12345 under
                                            // einsatz_plz and set einsatz_plz_checked. A later
                                            // plz(typ, null) then makes every read return null
                                            // without consulting the registration again.
                                            if (typ.RandomizedValueBag.ContainsKey("einsatz_plz_checked") == false)
                                            {
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                                {
                                                    // Unlike postfach, the string is stored exactly as
                                                    // GetString returns it, with no default applied.
                                                    if (false == typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                            .GetXmlData()
                                                            .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                        typ.RandomizedValueBag["einsatz_plz"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                    .GetXmlData()
                                                                    .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["plz"].GetString();
                                                }

                                                typ.RandomizedValueBag.Add("einsatz_plz_checked", true);
                                            }

                                            // The cast accepts a stored null as well as a string,
                                            // so the result is null when the key is missing or
                                            // holds null.
                                            return typ.RandomizedValueBag.ContainsKey("einsatz_plz") ? (string)typ.RandomizedValueBag["einsatz_plz"] : null;
                                        }

                                        /// <summary>
                                        /// Like the postfach setter, this leaves the _checked key
                                        /// untouched, so a value written before the first read can
                                        /// be replaced by the registration's postal code.
                                        /// </summary>
                                        public static void plz(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["einsatz_plz"] = value;
                                        }
                                        [Column("Es. Ort", "Ort der Einsatzstelle")]
                                        public static string postort(PossibleEreignis typ)
                                        {
                                            // The XML element read here is postort, while the bag
                                            // keys are einsatz_ort and einsatz_ort_checked.
                                            if (typ.RandomizedValueBag.ContainsKey("einsatz_ort_checked") == false)
                                            {
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                                {
                                                    if (false == typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                            .GetXmlData()
                                                            .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"].IsNull())
                                                        typ.RandomizedValueBag["einsatz_ort"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                                    .GetXmlData()
                                                                    .Root["ereignis"]["anmeldedaten"]["kundendaten"]["teilnahme"]["einsatzstelle"]["adresse"]["ort"]["postort"].GetString();
                                                }

                                                // This is set even when no registration was found,
                                                // so the scan of VorherigeEreignisse happens at most
                                                // once for each bag.
                                                typ.RandomizedValueBag.Add("einsatz_ort_checked", true);
                                            }

                                            // A town stored by the setter, including null, takes
                                            // precedence over any later lookup once the _checked
                                            // key exists.
                                            return typ.RandomizedValueBag.ContainsKey("einsatz_ort") ? (string)typ.RandomizedValueBag["einsatz_ort"] : null;
                                        }

                                        /// <summary>
                                        /// Writes einsatz_ort directly. If the first read has not
                                        /// happened yet, that read may still replace this value
                                        /// from the registration.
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
