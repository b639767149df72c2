/*
 * Supplies the caretaker contact values (phone, fax, mobile and e-mail) for an AnmeldungBVBTyp
 * event. Each value has a static getter and a setter of the same name, and the two share one
 * string key in the event's RandomizedValueBag. A getter fills its key only on its first call: it
 * copies the value from earlier event XML when that XML carries betreuerdaten, and otherwise draws
 * a random value or null with PrefillRnd. Later calls return the stored value until a setter
 * overwrites it. The e-mail getter reads BezugXmlEreignis instead and needs the betreuer_vorname
 * and betreuer_nachname entries to be set beforehand.
 */
using System.Linq;
using System.Windows.Markup;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.Types.Enums;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                //AnmeldungBVBTyp

                public partial class AnmeldungBVBTyp : ereignis
                {
                    //kundendaten
                    partial class kundendaten
                    {
                        //betreuerdaten
                        partial class betreuerdaten
                        {
                            //betreuerkontakt
                            partial class betreuerkontakt
                            {
                                /// <summary>
                                /// Holds no state of its own; every value lives in the event's
                                /// RandomizedValueBag, so two events never share a cached number.
                                /// </summary>
                                class kommunikation
                                {
                                    /// <summary>
                                    /// The Column attribute gives this field its label and
                                    /// description.
                                    /// </summary>
                                    [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                    public static string telefon(PossibleEreignis typ)
                                    {
                                        // The source event is the first entry in
                                        // VorherigeEreignisse whose EreignisArt is not
                                        // AenderungAnsprechpartnerBA. The Any test comes first,
                                        // and && skips the First calls when no such event exists.
                                        // The same First query runs twice, once to test for
                                        // betreuerdaten and once to read telefon. Without a
                                        // source, Next(5) yields 0 to 4: values 1 to 4, four draws
                                        // in five, give a random number, and 0 gives null.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_telefon"))
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                            !typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                            .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                            .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                typ.RandomizedValueBag.Add("betreuer_telefon",
                                        typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                        .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                        .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["telefon"].GetString());
                                            else
                                                typ.RandomizedValueBag.Add("betreuer_telefon", PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null);
                                        // The key is present by this point on every path, and a
                                        // stored null comes back as null through the cast.
                                        return (string)typ.RandomizedValueBag["betreuer_telefon"];
                                    }
                                    /// <summary>
                                    /// Uses the indexer, so it creates or replaces the entry; the
                                    /// getter then returns this value instead of copying or drawing
                                    /// one.
                                    /// </summary>
                                    public static void telefon(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_telefon"] = value;

                                    /// <summary>
                                    /// The label and description come from the Column attribute;
                                    /// the value is cached under its own key, separate from the
                                    /// phone number.
                                    /// </summary>
                                    [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                    public static string fax(PossibleEreignis typ)
                                    {
                                        // Uses the same source lookup as telefon but reads the fax
                                        // node. The random fallback is much rarer: Next(20) < 1
                                        // holds only for 0, so one draw in twenty gets a number
                                        // from GetRandomTelNumber and nineteen get null.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_fax"))
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                            !typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                            .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                            .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                typ.RandomizedValueBag.Add("betreuer_fax",
                                        typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                        .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                        .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["fax"].GetString());
                                            else
                                                typ.RandomizedValueBag.Add("betreuer_fax", PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                        // Returns the copied, drawn or previously set value, which
                                        // can be null.
                                        return (string)typ.RandomizedValueBag["betreuer_fax"];
                                    }
                                    /// <summary>
                                    /// Replaces whatever the getter cached, including a null.
                                    /// </summary>
                                    public static void fax(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_fax"] = value;

                                    /// <summary>
                                    /// The label and description come from the Column attribute.
                                    /// </summary>
                                    [Column("Bet. Mobil", "Mobilfunknummer des Betreuers")]
                                    public static string mobil(PossibleEreignis typ)
                                    {
                                        // Uses the same source lookup again, reading mobil. For
                                        // the fallback, Next(3) > 0 holds for 1 and 2, so two
                                        // draws in three get a number from GetRandomMobilNumber
                                        // and the rest get null.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_mobil"))
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA)) &&
                                            !typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                            .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                            .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"].IsNull())
                                                typ.RandomizedValueBag.Add("betreuer_mobil",
                                        typ.VorherigeEreignisse.First(e => e.EreignisArt != BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(Enumerationen.BAEreignisse.AenderungAnsprechpartnerBA))
                                        .GetXmlData().Root["ereignis"].Select("ereignisneu", ".")
                                        .Select("kundendaten", "teilnehmerdaten")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["mobil"].GetString());
                                            else
                                                typ.RandomizedValueBag.Add("betreuer_mobil", PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                        // Returns the cached entry, which can be null.
                                        return (string)typ.RandomizedValueBag["betreuer_mobil"];
                                    }
                                    /// <summary>
                                    /// Writes straight into the bag, so the next getter call skips
                                    /// both the XML lookup and the draw.
                                    /// </summary>
                                    public static void mobil(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_mobil"] = value;

                                    [Column("Bet. E-Mail", "E-Mail Adresse des Betreuers")]
                                    public static string email(PossibleEreignis typ)
                                    {
                                        // Unlike the other three fields, this one looks only at
                                        // BezugXmlEreignis, and it reaches kundendaten directly
                                        // without the teilnehmerdaten alternative. In the random
                                        // case, two draws in three build an address from the
                                        // stored betreuer_vorname and betreuer_nachname. Those
                                        // entries are read through the bag indexer, not their
                                        // getters, so they must already be in the bag when this
                                        // runs.
                                        if (!typ.RandomizedValueBag.ContainsKey("betreuer_email"))
                                            if (!typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")
                                                ["kundendaten"]["betreuerdaten"].IsNull())
                                                typ.RandomizedValueBag.Add("betreuer_email",
                                        typ.BezugXmlEreignis["ereignis"].Select("ereignisneu", ".")
                                        ["kundendaten"]["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["email"].GetString());
                                            else
                                                typ.RandomizedValueBag.Add("betreuer_email",
                                            PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["betreuer_vorname"], (string)typ.RandomizedValueBag["betreuer_nachname"])
                                            : null);
                                        // Returns the copied or drawn address, or null.
                                        return (string)typ.RandomizedValueBag["betreuer_email"];
                                    }
                                    /// <summary>
                                    /// Overwrites the cached address; the name entries it was built
                                    /// from are left as they are.
                                    /// </summary>
                                    public static void email(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_email"] = value;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
