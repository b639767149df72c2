/*
 * Supplies the carer phone and fax values for one simulated event of this type, each through a
 * getter and setter pair that share one key in the event's RandomizedValueBag. A getter first
 * returns any value already stored under its key. Otherwise it copies the number from the first
 * earlier AGHAnmeldung or AGHAenderungTeilnehmerdaten event whose kundendaten hold betreuerdaten,
 * or else draws a random number or null. Whatever the getter picks is stored, so later reads of
 * the same event agree, and a setter call replaces the value for all following reads.
 */
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                public partial class AGHAbsageAATyp : ereignis
                {
                    partial class anmeldedaten
                    {
                        partial class kundendaten
                        {
                            partial class betreuerdaten
                            {
                                partial class betreuerkontakt
                                {
                                    partial class kommunikation
                                    {
                                        /// <summary>
                                        /// The getter has three branches: the stored value, a copy
                                        /// from an earlier event, or a random draw. The same
                                        /// predicate is used for Any and then for First, so the
                                        /// check and the copy both use the first match in
                                        /// VorherigeEreignisse order. The copy follows ereignis,
                                        /// then anmeldedaten/kundendaten, then
                                        /// betreuerdaten/betreuerkontakt/kommunikation/telefon.
                                        /// PrefillRnd.Next(5) returns 0 to 4, so 1 to 4 (about 80%)
                                        /// produce a number and 0 produces null. A null result is
                                        /// also stored, so the key then exists and later calls
                                        /// return null instead of drawing again.
                                        /// </summary>
                                        [Column("Bet. Telefon", "Telefonnummer des Betreuers")]
                                        public static string telefon(PossibleEreignis typ) => typ.RandomizedValueBag.ContainsKey("betreuer_telefon") ? (string)typ.RandomizedValueBag["betreuer_telefon"] :
                                            ((typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                    || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)) &&
                                                    !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                      || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                      .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull()) ?
                                            (string)(typ.RandomizedValueBag["betreuer_telefon"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                    || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                    .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["telefon"].GetString()) :
                                            (string)(typ.RandomizedValueBag["betreuer_telefon"] = PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null));

                                        /// <summary>
                                        /// Writes the same key the getter checks first, so this
                                        /// value wins over both the copy and the random draw.
                                        /// Passing null stores null, and the getter then returns
                                        /// null without recomputing.
                                        /// </summary>
                                        public static void telefon(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_telefon"] = value;

                                        /// <summary>
                                        /// Works like telefon, but with the betreuer_fax key and
                                        /// the fax leaf of the earlier event. Here
                                        /// PrefillRnd.Next(20) &lt; 1 holds only for 0, so about 1
                                        /// draw in 20 (5%) produces a number and the rest store
                                        /// null.
                                        /// </summary>
                                        [Column("Bet. Fax", "Faxnummer des Betreuers")]
                                        public static string fax(PossibleEreignis typ) => typ.RandomizedValueBag.ContainsKey("betreuer_fax") ? (string)typ.RandomizedValueBag["betreuer_fax"] :
                                            ((typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                    || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)) &&
                                                    !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                      || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                      .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"].IsNull()) ?
                                            (string)(typ.RandomizedValueBag["betreuer_fax"] = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)
                                                    || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungTeilnehmerdaten)).GetXmlData().Root["ereignis"]
                                                    .Select("anmeldedaten/kundendaten", ".")["betreuerdaten"]["betreuerkontakt"]["kommunikation"]["fax"].GetString()) :
                                            (string)(typ.RandomizedValueBag["betreuer_fax"] = PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null));

                                        /// <summary>
                                        /// Overwrites betreuer_fax, and the fax getter then returns
                                        /// this value as it is on every later read.
                                        /// </summary>
                                        public static void fax(PossibleEreignis typ, string value) => typ.RandomizedValueBag["betreuer_fax"] = value;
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
