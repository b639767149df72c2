/*
 * Supplies the betreuer's telefon, fax, mobil and email values for the AnmeldungABH ereignis, each
 * as a static getter and setter pair sharing one key in the event's RandomizedValueBag. A getter
 * fills its key on the first call, either copied from the betreuerkontakt data of an earlier
 * event's XML or drawn at random with a set chance of being null. After that it keeps returning
 * the stored value. The setters write the same key, so a value set there is what later reads
 * return. Email differs from the others: it reads the reference event's XML, and its random
 * fallback needs betreuer_vorname and betreuer_nachname already in the bag.
 */
using System.Linq;
using System.Text;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;

#nullable enable

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungABHTyp : ereignis
                {
                    private partial class kundendaten
                    {
                        private partial class betreuerdaten
                        {
                            private partial class betreuerkontakt
                            {
                                /// <summary>
                                /// Getter and setter share a name and differ only by the extra
                                /// value parameter, so each field is one overload pair keyed by a
                                /// fixed bag entry.
                                /// </summary>
                                private class kommunikation
                                {
                                    /// <summary>
                                    /// If prior betreuer exists: read telefon node and copy the telefon number
                                    /// Randomized the telefon number (so a telefon number only exist in 80% of the cases), if it is not yet known in the context.
                                    /// </summary>
                                    [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                    public static string telefon(PossibleEreignis typ)
                                    {
                                        // The bag works as a per-event cache: the first call
                                        // decides the value, and every later call, including the
                                        // return below, reads the stored entry, so repeated reads
                                        // stay stable.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_telefon"))
                                        {
                                            // prefill telefon numbers if a known xml ereignis-data exists.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                                typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull() == false)
                                            {
                                                // extract betreuer_telefon from xml-data with Select
                                                typ.RandomizedValueBag.Add("betreuer_telefon",
                                                    typ.VorherigeEreignisse
                                                    .First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA))
                                                    .GetXmlData()
                                                    .Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"][
                                                        "kommunikation"]["telefon"].GetString());
                                            }
                                            else
                                            {
                                                // Next(5) yields 0 to 4, and only 0 gives null, so a
                                                // number is generated in 4 of 5 cases (80%). Add
                                                // cannot meet a duplicate key here because this
                                                // branch only runs when ContainsKey was false.
                                                typ.RandomizedValueBag.Add("betreuer_telefon", KnownFields.PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null);
                                            }
                                        }

                                        // Whichever branch ran, the key now exists. A stored null
                                        // casts to a null string rather than failing.
                                        return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                    }

                                    /// <summary>
                                    /// Writes through the indexer, not Add, so it works whether or
                                    /// not the getter has already cached a value. Later getter
                                    /// calls then return this value instead of prefilling.
                                    /// </summary>
                                    public static void telefon(PossibleEreignis typ, string value)
                                    {
                                        // The key must match the getter's "betreuer_telefon"
                                        // exactly, or the getter would ignore the set value and
                                        // draw its own.
                                        typ.RandomizedValueBag["betreuer_telefon"] = value;
                                    }

                                    /// <summary>
                                    /// If prior betreuer exists: read Fax node and copy the Fax number
                                    /// Randomized the Fax number (so a Fax number only exist in 5% of the cases), if it is not yet known in the context.
                                    /// </summary>
                                    [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                    public static string fax(PossibleEreignis typ)
                                    {
                                        // Same scheme as telefon. The earlier event used is the
                                        // first one whose EreignisArt is not
                                        // AenderungAnsprechpartnerBA, and it is looked up again
                                        // inside the Add below.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_fax"))
                                        {
                                            // prefill fax numbers if a known xml ereignis-data exists.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                                typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull() == false)
                                            {
                                                // extract t_Fax from xml-data with Select
                                                typ.RandomizedValueBag.Add("betreuer_fax",
                                                    typ.VorherigeEreignisse
                                                    .First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA))
                                                    .GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"][
                                                        "betreuerkontakt"]["kommunikation"]["fax"].GetString());
                                            }
                                            else
                                            {
                                                // Next(20) yields 0 to 19, and only 0 passes "< 1",
                                                // so a fax number appears in 1 of 20 cases (5%) and
                                                // the rest are null. The fax number comes from the
                                                // telephone generator.
                                                typ.RandomizedValueBag.Add("betreuer_fax", KnownFields.PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                            }
                                        }

                                        // Returns the cached entry, which may be null either from
                                        // the random branch or from whatever GetString gave for a
                                        // copied node.
                                        return (string)typ.RandomizedValueBag["betreuer_fax"];
                                    }

                                    /// <summary>
                                    /// Overwrites the cached fax entry under the same key the
                                    /// getter checks.
                                    /// </summary>
                                    public static void fax(PossibleEreignis typ, string value)
                                    {
                                        // Indexer assignment replaces an existing entry, so
                                        // calling this before or after the getter both leave this
                                        // value in place.
                                        typ.RandomizedValueBag["betreuer_fax"] = value;
                                    }

                                    /// <summary>
                                    /// If prior betreuer exists: read Mobil node and copy the Mobil number
                                    /// Randomized the Mobil number (so a Mobil number only exist in 66% of the cases), if it is not yet known in the context.
                                    /// </summary>
                                    [Column("Bet. Mobil", "Mobilfunknummer des Betreuers")]
                                    public static string mobil(PossibleEreignis typ)
                                    {
                                        // Same prior-event lookup as telefon and fax: prefill from
                                        // the first non-AenderungAnsprechpartnerBA event when its
                                        // betreuerdaten node is present, otherwise draw randomly.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_mobil"))
                                        {
                                            // prefill mobile numbers if a known xml ereignis-data exists.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                                typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull() == false)
                                            {
                                                // extract betreuer_Mobil from xml-data with Select
                                                typ.RandomizedValueBag.Add("betreuer_mobil",
                                                    typ.VorherigeEreignisse
                                                    .First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA))
                                                    .GetXmlData()
                                                    .Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"][
                                                        "kommunikation"]["mobil"].GetString());
                                            }
                                            else
                                            {
                                                // Next(3) yields 0 to 2, and 1 or 2 gives a number,
                                                // so about 2 in 3 cases (66%) get a mobile number.
                                                // This draw uses the mobile generator rather than
                                                // the telephone one.
                                                typ.RandomizedValueBag.Add("betreuer_mobil", KnownFields.PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                            }
                                        }

                                        // Returns the stored mobil entry, which is fixed from here
                                        // on unless the setter changes it.
                                        return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                    }

                                    /// <summary>
                                    /// Replaces the cached mobil entry. The getter's ContainsKey
                                    /// check then skips prefilling.
                                    /// </summary>
                                    public static void mobil(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_mobil"] = value;
                                    }

                                    /// <summary>
                                    /// If the reference ereignis holds a betreuer: read email node and copy the email address
                                    /// Randomized the email address (so an email address only exist in 66% of the cases), if it is not yet known in the context.
                                    /// </summary>
                                    [Column("Bet. E-Mail", "E-Mail Adresse des Betreuers")]
                                    public static string email(PossibleEreignis typ)
                                    {
                                        // Unlike the other three, this reads typ.BezugXmlEreignis
                                        // directly and goes from ereignisneu straight to
                                        // kundendaten. It does not scan VorherigeEreignisse or try
                                        // the teilnehmerdaten path.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_email"))
                                        {
                                            // prefill email-dresses if a known xml ereignis-data exists.
                                            if (typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")["kundendaten"]["betreuerdaten"].IsNull() == false)
                                            {
                                                typ.RandomizedValueBag.Add("betreuer_email",
                                                    typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")["kundendaten"]["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["email"]
                                                        .GetString());
                                            }
                                            else
                                            {
                                                // The random address is built from betreuer_vorname
                                                // and betreuer_nachname read from the same bag, so
                                                // those entries must be filled before email is first
                                                // read. Next(3) > 0 gives an address in about 2 of 3
                                                // cases.
                                                typ.RandomizedValueBag.Add("betreuer_email",
                                                    KnownFields.PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["betreuer_vorname"], (string)typ.RandomizedValueBag["betreuer_nachname"]) : null);
                                            }
                                        }

                                        // Returns the cached email, or null when the random draw
                                        // gave none.
                                        return (string)typ.RandomizedValueBag["betreuer_email"];
                                    }

                                    /// <summary>
                                    /// Stores the email under the key the getter checks, so a set
                                    /// value takes precedence over any prefill.
                                    /// </summary>
                                    public static void email(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_email"] = value;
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
