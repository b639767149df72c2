/*
 * Supplies the contact data (phone, fax, mobile, e-mail) of a support person for a generated
 * registration event. Each value is resolved once and cached in the event's RandomizedValueBag
 * under a fixed key. On first read it is copied from earlier event XML when that XML holds
 * betreuerdaten; otherwise it is drawn at random, with a share of results left null. Each getter
 * has a matching setter that writes the same key, so a value set beforehand replaces the lookup
 * and the random draw.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using Raldero.Types.Enums;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        
        #region Ereignis
        private partial class emaw
        {
            #region Ereignis

            public partial class ereignis
            {
                #region AnmeldungBae

                public partial class AnmeldungBAETyp : ereignis
                {
                    #region kundendaten

                    partial class kundendaten
                    {
                        #region betreuerdaten

                        partial class betreuerdaten
                        {
                            #region betreuerkontakt

                            partial class betreuerkontakt
                            {
                                #region kommunikation

                                /// <summary>
                                /// Every member is a static getter/setter pair keyed by the
                                /// PossibleEreignis passed in, so all state lives in that object's
                                /// RandomizedValueBag and not in this class.
                                /// </summary>
                                private class kommunikation
                                {


                                    [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                    static public string telefon(PossibleEreignis typ)
                                    {
                                        // The ContainsKey test runs before anything else, so a
                                        // cached value is returned as is. This includes a cached
                                        // null, which is never drawn again.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_telefon"))
                                        {
                                            // Only earlier events whose EreignisArt differs from
                                            // AenderungAnsprechpartnerBA count as a source. If
                                            // there are none, or all are of that kind, the random
                                            // branch below is used.
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                            {
                                                // The source is the first qualifying event's XML. It
                                                // is followed from ereignis through the two Select
                                                // steps to betreuerdaten, and copying happens only
                                                // when that node is present.
                                                if (!typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                {
                                                    // Takes the telefon text from the
                                                    // betreuerkontakt/kommunikation path under the same
                                                    // betreuerdaten node checked above.
                                                    typ.RandomizedValueBag.Add("betreuer_telefon", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["telefon"].GetString());
                                                    return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                                }
                                            }
                                            // Reached when there is no usable earlier event or its
                                            // betreuerdaten node is null. For a Random-style
                                            // Next(5), results 1 to 4 yield a number and 0 yields
                                            // null, so about four in five events get a phone
                                            // number.
                                            typ.RandomizedValueBag.Add("betreuer_telefon", PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null);
                                        }
                                        // Returns the cached value. After the first call this is
                                        // the same for every read until a setter replaces it.
                                        return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                    }


                                    /// <summary>
                                    /// Writes the value under the key the getter checks, so later
                                    /// reads return it without consulting earlier events or
                                    /// drawing. Null is stored like any other value.
                                    /// </summary>
                                    static public void telefon(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_telefon"] = value;
                                    }


                                    [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                    static public string fax(PossibleEreignis typ)
                                    {
                                        // Uses the same cache-then-copy-then-draw order as
                                        // telefon, under the key betreuer_fax.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_fax"))
                                        {
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                            {
                                                // Copying needs betreuerdaten to be present. If it
                                                // is null, control falls through to the random fax
                                                // draw.
                                                if (!typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                {
                                                    typ.RandomizedValueBag.Add("betreuer_fax", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["fax"].GetString());
                                                    return (string)typ.RandomizedValueBag["betreuer_fax"];
                                                }
                                            }
                                            // Next(20) < 1 holds only for a result of 0, so
                                            // roughly one event in twenty gets a fax number. The
                                            // rest store null.
                                            typ.RandomizedValueBag.Add("betreuer_fax", PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                        }
                                            
                                        return (string)typ.RandomizedValueBag["betreuer_fax"];
                                    }


                                    /// <summary>
                                    /// Overwrites the cached fax, including with null, which later
                                    /// reads then return as is.
                                    /// </summary>
                                    static public void fax(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_fax"] = value;
                                    }

                                    [Column("Bet. Mobil", "Mobilfunknummer des Betreuers")]
                                    static public string mobil(PossibleEreignis typ)
                                    {
                                        // Follows the same sequence as telefon and fax, with
                                        // betreuer_mobil as the cache key.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_mobil"))
                                        {
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                            {
                                                // Takes the earlier event chosen by the same
                                                // AenderungAnsprechpartnerBA filter as the other
                                                // getters. Its betreuerdaten must be non-null for
                                                // the copy to happen.
                                                if (!typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                {
                                                    typ.RandomizedValueBag.Add("betreuer_mobil", typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["mobil"].GetString());
                                                    return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                                }
                                            }
                                            // Next(3) > 0 is true for 1 and 2, so about two in
                                            // three events get a number from GetRandomMobilNumber
                                            // and the rest get null.
                                            typ.RandomizedValueBag.Add("betreuer_mobil", PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                        }
                                        return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                    }


                                    /// <summary>
                                    /// Stores a caller-supplied mobile number under the key mobil
                                    /// reads, bypassing its lookup.
                                    /// </summary>
                                    static public void mobil(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_mobil"] = value;
                                    }


                                    [Column("Bet. E-Mail", "E-Mail Adresse des Betreuers")]
                                    static public string email(PossibleEreignis typ)
                                    {
                                        // Unlike the other three getters, the e-mail is not read
                                        // from earlier events. It comes from BezugXmlEreignis.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_email"))
                                        {
                                            // The path here goes from the selected ereignis node
                                            // straight to kundendaten/betreuerdaten, without the
                                            // teilnehmerdaten alternative used by the other
                                            // getters.
                                            if (!typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")["kundendaten"]["betreuerdaten"].IsNull())
                                            {
                                                typ.RandomizedValueBag.Add("betreuer_email", typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")["kundendaten"]["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["email"].GetString());
                                            }
                                            else
                                            {
                                                // The random e-mail is built from the bag entries
                                                // betreuer_vorname and betreuer_nachname, so those
                                                // names are expected to be stored before email is
                                                // first read. About two in three draws produce an
                                                // address and the rest store null.
                                                typ.RandomizedValueBag.Add("betreuer_email", PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["betreuer_vorname"], (string)typ.RandomizedValueBag["betreuer_nachname"]) : null);
                                            }
                                        }
                                        return (string)typ.RandomizedValueBag["betreuer_email"];
                                    }


                                    /// <summary>
                                    /// Sets the cached e-mail directly, so the name-based
                                    /// generation above no longer runs for this event.
                                    /// </summary>
                                    static public void email(PossibleEreignis typ, string value)
                                    {
                                        typ.RandomizedValueBag["betreuer_email"] = value;
                                    }
                                }

                                #endregion
                            }


                            #endregion
                        }
                        #endregion

                    }
                    #endregion

                }
                #endregion
            }
            #endregion

        }
        #endregion
    }
}
