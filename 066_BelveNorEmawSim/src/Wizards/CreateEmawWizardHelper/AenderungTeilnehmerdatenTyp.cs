/*
 * Supplies per-event getters and setters for a caregiver's first name, phone, fax and mobile
 * number, caching each value in the event's RandomizedValueBag under a "betreuer_" key. On the
 * first read, a getter looks for the first earlier event whose kind is not
 * AenderungAnsprechpartnerBA and, if that event's XML has a betreuerdaten node, copies the
 * matching field from it. When no such source exists, phone, fax and mobile are drawn at random
 * from PrefillRnd, and the first name stays null. The nesting of the partial classes matches the
 * element path read below betreuerdaten. Setters overwrite the cached entry, so later reads return
 * the set value.
 */
using System.Linq.Expressions;
using Raldero.Types;
using Raldero.Types.Enums;
using BelveNor.EmawSim.HelperClasses;
using System.Linq;

#pragma warning disable 649, 169

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AenderungTeilnehmerdatenTyp : emaw.ereignis
                {
                    private partial class teilnehmerdaten
                    {
                        private partial class betreuerdaten
                        {
                            private partial class betreuerkontakt
                            {
                                /// <summary>
                                /// The getter takes only the event; the two-argument overload below
                                /// is its setter, and both share the "betreuer_vorname" bag entry.
                                /// </summary>
                                [Column("Bet. Vorname", "Vorname des Betreuers")]
                                public static string vorname(PossibleEreignis typ)
                                {
                                    // A separate "_checked" flag is needed because a failed lookup
                                    // stores no "betreuer_vorname" entry, so that key alone could
                                    // not show the lookup had already run.
                                    if (!typ.RandomizedValueBag.ContainsKey("betreuer_vorname_checked"))
                                    {
                                        // Earlier events of kind AenderungAnsprechpartnerBA are
                                        // skipped as sources; Any guards the First call below,
                                        // which would throw on an empty match.
                                        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)))
                                        {
                                            // The betreuerdaten node is reached from the root
                                            // ereignis element through the two Select steps; a
                                            // null node means that event carries no caregiver data
                                            // to copy.
                                            if (!typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                .Root["ereignis"]
                                                .Select("ereignisneu", ".")
                                                .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]
                                                .IsNull())
                                            {
                                                // The indexer assignment adds or replaces the entry,
                                                // so it cannot throw on an existing key.
                                                typ.RandomizedValueBag["betreuer_vorname"] = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                    .Root["ereignis"]
                                                    .Select("ereignisneu", ".")
                                                    .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["vorname"]
                                                    .GetString();
                                            }
                                        }
                                        // The flag is set whether or not a name was found. Add
                                        // throws if the key is already present, which the outer
                                        // ContainsKey check rules out.
                                        typ.RandomizedValueBag.Add("betreuer_vorname_checked", true);
                                    }
                                    // With no copied name and no setter call, this returns null;
                                    // there is no random fallback for the first name.
                                    return typ.RandomizedValueBag.ContainsKey("betreuer_vorname") ? (string)typ.RandomizedValueBag["betreuer_vorname"] : null;
                                }
                                /// <summary>
                                /// Writes the same bag entry the getter returns; it does not touch
                                /// the "_checked" flag.
                                /// </summary>
                                public static void vorname(PossibleEreignis typ, string value)
                                {
                                    typ.RandomizedValueBag["betreuer_vorname"] = value;
                                }
                                private partial class kommunikation
                                {
                                    /// <summary>
                                    /// Unlike the first name, the phone getter always stores an
                                    /// entry, possibly null, so the presence of the key alone marks
                                    /// it as resolved.
                                    /// </summary>
                                    [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                    public static string telefon(PossibleEreignis typ)
                                    {
                                        // An entry put there by the setter, including an explicit
                                        // null, counts as resolved, and no lookup or random draw
                                        // follows.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_telefon"))
                                        {
                                            // The && short-circuits, so the XML of the first
                                            // non-AenderungAnsprechpartnerBA event is only read
                                            // when such an event exists.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                                && !typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                    .Root["ereignis"]
                                                    .Select("ereignisneu", ".")
                                                    .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]
                                                    .IsNull())
                                            {
                                                // Whatever GetString yields for
                                                // betreuerkontakt/kommunikation/telefon is cached as
                                                // is, even when the source event had no phone
                                                // number.
                                                typ.RandomizedValueBag.Add("betreuer_telefon", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                .Root["ereignis"]
                                                .Select("ereignisneu", ".")
                                                .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["telefon"]
                                                .GetString());
                                            }
                                            else
                                            {
                                                // Next(5) returns 0 to 4, so only a draw of 0 gives
                                                // null: about 1 in 5 generated events get no phone
                                                // and 4 in 5 get a random number.
                                                typ.RandomizedValueBag.Add("betreuer_telefon", KnownFields.PrefillRnd.Next(5) <= 0 ? null : AdresseHelper.GetRandomTelNumber());
                                            }
                                        }

                                        // The key is guaranteed present here because every branch
                                        // above adds it, so the indexer cannot throw a missing-key
                                        // error.
                                        return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                    }
                                    /// <summary>
                                    /// Overwrites or creates "betreuer_telefon"; a later read
                                    /// returns this value without any lookup.
                                    /// </summary>
                                    public static void telefon(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_telefon"] = value;
                                    }
                                    /// <summary>
                                    /// Fax follows the same lookup-then-random scheme as phone,
                                    /// caching under "betreuer_fax".
                                    /// </summary>
                                    [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                    public static string fax(PossibleEreignis typ)
                                    {
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_fax"))
                                        {
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                                && !typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                    .Root["ereignis"]
                                                    .Select("ereignisneu", ".")
                                                    .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]
                                                    .IsNull())
                                            {
                                                typ.RandomizedValueBag.Add("betreuer_fax", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                .Root["ereignis"]
                                                .Select("ereignisneu", ".")
                                                .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["fax"]
                                                .GetString());
                                            }
                                            else
                                            {
                                                // Next(20) < 1 holds only for 0, so about 1
                                                // generated event in 20 gets a fax number and the
                                                // rest get null.
                                                typ.RandomizedValueBag.Add("betreuer_fax", KnownFields.PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                            }
                                        }

                                        // Returns the cached value, which may be null from the
                                        // source XML, from the random draw or from the setter.
                                        return (string)typ.RandomizedValueBag["betreuer_fax"];
                                    }
                                    /// <summary>
                                    /// Overwrites or creates "betreuer_fax"; a later read returns
                                    /// this value without any lookup.
                                    /// </summary>
                                    public static void fax(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_fax"] = value;
                                    }
                                    /// <summary>
                                    /// Mobile follows the same lookup-then-random scheme as phone,
                                    /// caching under "betreuer_mobil".
                                    /// </summary>
                                    [Column("Bet. Mobil", "Mobilfunknummer des Betreuers")]
                                    public static string mobil(PossibleEreignis typ)
                                    {
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_mobil"))
                                        {
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                                && !typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                    .Root["ereignis"]
                                                    .Select("ereignisneu", ".")
                                                    .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]
                                                    .IsNull())
                                            {
                                                typ.RandomizedValueBag.Add("betreuer_mobil", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                                .Root["ereignis"]
                                                .Select("ereignisneu", ".")
                                                .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["mobil"]
                                                .GetString());
                                            }
                                            else
                                            {
                                                // Next(3) > 0 holds for 1 and 2, so about 2 in 3
                                                // generated events get a random mobile number from
                                                // GetRandomMobilNumber and 1 in 3 get null.
                                                typ.RandomizedValueBag.Add("betreuer_mobil", KnownFields.PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                            }
                                        }

                                        // Returns the cached value, which may be null from the
                                        // source XML, from the random draw or from the setter.
                                        return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                    }
                                    /// <summary>
                                    /// Setting the value before the first read also stops the
                                    /// random draw, because the getter only generates when the key
                                    /// is absent.
                                    /// </summary>
                                    public static void mobil(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_mobil"] = value;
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
