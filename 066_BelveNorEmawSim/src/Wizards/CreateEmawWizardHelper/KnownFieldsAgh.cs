/*
 * Supplies the caregiver phone, fax, mobile, e-mail, post-box flag, postcode and town for a
 * simulated event of this type, with one getter and one setter per field. Each value is worked out
 * once per event and kept in the event's RandomizedValueBag under a fixed string key. On that
 * first read it is copied from the earliest earlier registration or participant-change event whose
 * XML carries betreuerdaten. Without such an event, the contact fields are drawn at random and the
 * address fields stay unset. Setters overwrite the stored entry, and the nested classes follow the
 * XML path down to each field.
 */
using System;
using System.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using static System.String;
using DevExpress.Mvvm.Native;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AGHZusageAATyp : ereignis // AGH-Mitteilung Aufnahmeantrag wird angenommen
                {
                    private partial class anmeldedaten
                    {
                        private partial class kundendaten
                        {
                            private partial class betreuerdaten
                            {
                                private partial class betreuerkontakt
                                {
                                    /// <summary>
                                    /// Holds the four contact fields. Each one is filled in the
                                    /// same way: use the cached value if there is one, otherwise
                                    /// copy it from the earlier event, otherwise draw it at random.
                                    /// </summary>
                                    private class kommunikation
                                    {
                                        /// <summary>
                                        /// The Column attribute gives the display caption and
                                        /// description for this value. The matching setter with the
                                        /// same name writes back to the same bag key.
                                        /// </summary>
                                        [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                        public static string telefon(PossibleEreignis typ)
                                        {
                                            // The key doubles as the "already decided" marker, so
                                            // a random draw happens at most once per event. A
                                            // stored null also counts as decided and is returned
                                            // unchanged on later reads.
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_telefon"))
                                            {
                                                // Looks for an earlier event of either accepted kind
                                                // and makes sure its kundendaten has a betreuerdaten
                                                // node. If the node is missing, the copy path is
                                                // skipped, so a registration without a caregiver
                                                // falls through to the random branch.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten))
                                                    && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                {
                                                    // Copies betreuerkontakt/kommunikation/telefon from
                                                    // the same first matching event that was tested
                                                    // above. The XML is fetched again here rather than
                                                    // reused from the condition. Add is safe because the
                                                    // key was just checked to be absent.
                                                    typ.RandomizedValueBag.Add("betreuer_telefon",
                                                        typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["telefon"].GetString());
                                                }
                                                else
                                                    typ.RandomizedValueBag.Add("betreuer_telefon", PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null);
                                            }
                                            // Returns whatever was stored: a copied string, a
                                            // random number, or null.
                                            return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                        }

                                        /// <summary>
                                        /// Uses the indexer so the write succeeds whether or not
                                        /// the getter has run. If it is called before the first
                                        /// read, the getter returns this value and never copies or
                                        /// draws.
                                        /// </summary>
                                        public static void telefon(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_telefon"] = value;
                                        }

                                        /// <summary>
                                        /// The random fallback for fax is rare. PrefillRnd.Next(20)
                                        /// yields 0 to 19, and only 0 passes the "&lt; 1" test, so
                                        /// about one event in twenty gets a fax number.
                                        /// </summary>
                                        [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                        public static string fax(PossibleEreignis typ)
                                        {
                                            // Same once-per-event rule as telefon, keyed by
                                            // "betreuer_fax".
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_fax"))
                                            {
                                                // Same presence test as telefon. If no earlier
                                                // registration or change event exists, Any fails
                                                // first and First is never reached.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten))
                                                    && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                {
                                                    // Reads betreuerkontakt/kommunikation/fax from the
                                                    // matching event. The fax number is created with the
                                                    // same helper as phone numbers.
                                                    typ.RandomizedValueBag.Add("betreuer_fax",
                                                        typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["fax"].GetString());
                                                }
                                                else
                                                    typ.RandomizedValueBag.Add("betreuer_fax", PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                            }
                                            // May return null when the random branch was taken and
                                            // the 1-in-20 draw failed.
                                            return (string)typ.RandomizedValueBag["betreuer_fax"];
                                        }

                                        /// <summary>
                                        /// Overwrites "betreuer_fax". Setting null keeps the field
                                        /// empty, because the getter treats any existing key as
                                        /// final.
                                        /// </summary>
                                        public static void fax(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_fax"] = value;
                                        }

                                        /// <summary>
                                        /// For the fallback, Next(3) yields 0, 1 or 2. Two of these
                                        /// three are greater than 0, so about two thirds of events
                                        /// without a copied value get a mobile number.
                                        /// </summary>
                                        [Column("Bet. Mobil", "Mobilfunknummer des Betreuers")]
                                        public static string mobil(PossibleEreignis typ)
                                        {
                                            // Keyed by "betreuer_mobil". The first read fixes the
                                            // value for this event.
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_mobil"))
                                            {
                                                // Same earlier-event and betreuerdaten test as the
                                                // other contact fields.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten))
                                                    && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                {
                                                    // Copies betreuerkontakt/kommunikation/mobil. If the
                                                    // earlier event had betreuerdaten but no mobil
                                                    // entry, the stored value is whatever GetString
                                                    // yields for that node.
                                                    typ.RandomizedValueBag.Add("betreuer_mobil",
                                                        typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["mobil"].GetString());
                                                }
                                                else
                                                    typ.RandomizedValueBag.Add("betreuer_mobil", PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                            }
                                            // Returns the cached mobile value or null.
                                            return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                        }

                                        /// <summary>
                                        /// Writes "betreuer_mobil" directly, so no copy or draw
                                        /// happens for it later.
                                        /// </summary>
                                        public static void mobil(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_mobil"] = value;
                                        }

                                        /// <summary>
                                        /// Like mobil, the random fallback succeeds about two times
                                        /// in three. The generated address is built from the
                                        /// caregiver's first and last name.
                                        /// </summary>
                                        [Column("Bet. E-Mail", "E-Mail Adresse des Betreuers")]
                                        public static string email(PossibleEreignis typ)
                                        {
                                            // The presence test here and the copy below both select
                                            // the first registration or change notice.
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_email"))
                                            {
                                                // The match condition is the same as for the other
                                                // contact fields.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten))
                                                    && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                {
                                                    // Copies betreuerkontakt/kommunikation/email from
                                                    // the matching event.
                                                    typ.RandomizedValueBag.Add("betreuer_email",
                                                        typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["email"].GetString());
                                                }
                                                else
                                                    typ.RandomizedValueBag.Add("betreuer_email", PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["betreuer_vorname"], (string)typ.RandomizedValueBag["betreuer_nachname"]) : null);
                                            }
                                            // Returns the cached e-mail or null.
                                            return (string)typ.RandomizedValueBag["betreuer_email"];
                                        }

                                        /// <summary>
                                        /// Overwrites "betreuer_email" regardless of the current
                                        /// state.
                                        /// </summary>
                                        public static void email(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_email"] = value;
                                        }
                                    }
                                }
                                private partial class adresse
                                {
                                    /// <summary>
                                    /// Unlike the contact fields, the address fields have no random
                                    /// fallback. Each one is either copied from an earlier event or
                                    /// left to whatever the bag already holds.
                                    /// </summary>
                                    [Column("BP", "Bei der Adresse des Betreuers handelt es sich um ein Postfach")]
                                    public static bool? postfach(PossibleEreignis typ)
                                    {
                                        // A separate "_checked" key marks that the lookup has run.
                                        // The value key itself may never be written, so its
                                        // absence can't serve as the marker.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_postfach_checked"))
                                        {
                                            // Both conditions must hold before anything is
                                            // written. When either fails, only the checked marker
                                            // is set below.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
                                                if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                        .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                    typ.RandomizedValueBag["betreuer_postfach"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                        .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["adresse"]["postfach"].GetBool();
                                            // Set on every path through the block, so the
                                            // earlier-event lookup runs at most once per event.
                                            typ.RandomizedValueBag.Add("betreuer_postfach_checked", true);
                                        }
                                        // Casts to bool?, so the stored entry may be true, false
                                        // or null.
                                        return (bool?)typ.RandomizedValueBag["betreuer_postfach"];
                                    }

                                    /// <summary>
                                    /// A value set before the first read can be replaced. On that
                                    /// read, the getter copies over it when a matching earlier
                                    /// event has betreuerdaten; after the checked marker is set,
                                    /// the value stays.
                                    /// </summary>
                                    public static void postfach(PossibleEreignis typ, bool? value)
                                    {
                                        typ.RandomizedValueBag["betreuer_postfach"] = value;
                                    }
                                    
                                    /// <summary>
                                    /// Groups postcode and town under adresse/ort, mirroring the
                                    /// XML nesting.
                                    /// </summary>
                                    private class ort
                                    {
                                        /// <summary>
                                        /// Same copy-once pattern as postfach, using "betreuer_plz"
                                        /// for the value and "betreuer_plz_checked" as the marker.
                                        /// </summary>
                                        [Column("Bet. Plz", "Postleitzahl des Betreuers")]
                                        public static string plz(PossibleEreignis typ)
                                        {
                                            // The marker is kept apart from the value so that a
                                            // missing value isn't looked up again on every read.
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_plz_checked"))
                                            {
                                                // Needs an earlier registration or change event
                                                // whose kundendaten contains betreuerdaten.
                                                // Otherwise the postcode is not touched.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
                                                    if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                        typ.RandomizedValueBag["betreuer_plz"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["adresse"]["ort"]["plz"].GetString();
                                                // Set even when nothing was copied.
                                                typ.RandomizedValueBag.Add("betreuer_plz_checked", true);
                                            }
                                            // Returns the stored postcode; with no copy and no
                                            // setter call, nothing was written for this key.
                                            return (string)typ.RandomizedValueBag["betreuer_plz"];
                                        }

                                        /// <summary>
                                        /// Writes "betreuer_plz". If the getter has not yet run, a
                                        /// matching earlier event can still override this value on
                                        /// the first read.
                                        /// </summary>
                                        public static void plz(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_plz"] = value;
                                        }

                                        /// <summary>
                                        /// Reads the town from adresse/ort/postort but stores it
                                        /// under "betreuer_ort", so that is the key that other code
                                        /// in the bag sees.
                                        /// </summary>
                                        [Column("Bet. Ort", "Ort des Betreuers")]
                                        public static string postort(PossibleEreignis typ)
                                        {
                                            // Uses its own "betreuer_ort_checked" marker,
                                            // independent of the postcode's marker.
                                            if (!typ.RandomizedValueBag.ContainsKey("betreuer_ort_checked"))
                                            {
                                                // The condition is the same as for postcode. Both
                                                // fields come from the same first matching event, so
                                                // they stay consistent.
                                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)))
                                                    if (!typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull())
                                                        typ.RandomizedValueBag["betreuer_ort"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                            .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["adresse"]["ort"]["postort"].GetString();
                                                // Marks the town lookup as done whatever its
                                                // outcome.
                                                typ.RandomizedValueBag.Add("betreuer_ort_checked", true);
                                            }
                                            // Returns the cached town string.
                                            return (string)typ.RandomizedValueBag["betreuer_ort"];
                                        }

                                        /// <summary>
                                        /// Overwrites "betreuer_ort". This is the same key that the
                                        /// getter fills from postort.
                                        /// </summary>
                                        public static void postort(PossibleEreignis typ, string value)
                                        {
                                            typ.RandomizedValueBag["betreuer_ort"] = value;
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
