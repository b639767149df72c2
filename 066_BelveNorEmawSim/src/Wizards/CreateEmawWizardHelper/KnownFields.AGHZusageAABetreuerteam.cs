/*
 * Sets up prefill rules for the phone, fax, mobile and email fields of the support team's contact
 * details in a generated event of this type. Each rule is a delegate that takes the event type
 * object and first looks at its previous events for one whose kind matches the support-team
 * contact change or the registration event. If such an event exists and its XML data has a
 * kontaktbetreuerteam node, the value is copied from that node's kommunikation child. Otherwise
 * the rule falls back to a random value or null with a field-specific probability drawn from
 * PrefillRnd.
 */
using System.Linq;
using System.Linq.Expressions;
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
                public partial class AGHZusageAATyp : KnownFields.emaw.ereignis
                {
                    private partial class anmeldedaten
                    {
                        private partial class kontaktbetreuerteam
                        {
                            private partial class kommunikation
                            {
                                /// <summary>
                                /// The static constructor runs once, before the type's static
                                /// members are first used, so the four delegates are assigned a
                                /// single time. The random draws inside them happen on each call of
                                /// a delegate, not here, so every prefill gets a fresh outcome.
                                /// </summary>
                                static kommunikation()
                                {
                                    // The Any check runs first, and && stops evaluation when no
                                    // matching event exists, so First is never reached with an
                                    // empty match and cannot throw. The conditional operator binds
                                    // looser than &&, so the copy branch is taken only when both a
                                    // matching event exists and its kontaktbetreuerteam node is
                                    // not null. The copied value comes from the first match in the
                                    // order of VorherigeEreignisse and may itself be null or
                                    // empty. In the fallback, Next(5) yields 0 to 4 and any value
                                    // above 0 gives a random phone number, so four draws in five
                                    // produce a number and one gives null.
                                    telefon = typ =>
                                        typ.VorherigeEreignisse.Any(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)) &&
                                        !typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"].IsNull()
                                            ? typ.VorherigeEreignisse.First(e =>
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"]["kommunikation"]["telefon"].GetString()
                                            : PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null;

                                    // Same lookup as the phone rule, reading the fax child
                                    // instead. The fallback is deliberately rare: Next(20) < 1
                                    // holds only for a draw of 0, so one draw in twenty produces a
                                    // random number and the rest give null.
                                    fax = typ =>
                                        typ.VorherigeEreignisse.Any(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)) &&
                                        !typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"].IsNull()
                                            ? typ.VorherigeEreignisse.First(e =>
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"]["kommunikation"]["fax"].GetString()
                                            : PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null;

                                    // Same lookup, reading the mobil child. The fallback uses the
                                    // mobile-number generator rather than the landline one, and
                                    // Next(3) > 0 holds for draws 1 and 2, so two draws in three
                                    // produce a number.
                                    mobil = typ =>
                                        typ.VorherigeEreignisse.Any(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)) &&
                                        !typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"].IsNull()
                                            ? typ.VorherigeEreignisse.First(e =>
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"]["kommunikation"]["mobil"].GetString()
                                            : PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null;

                                    // Same lookup, reading the email child, with the same
                                    // two-in-three fallback as mobile. Unlike the other rules, the
                                    // random address is built from the bt_vorname and bt_nachname
                                    // entries of RandomizedValueBag, cast to string. Those entries
                                    // therefore need to be filled before this delegate runs, so
                                    // that the address matches the generated support-team
                                    // contact's name.
                                    email = typ =>
                                        typ.VorherigeEreignisse.Any(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)) &&
                                        !typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                            e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                            .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"].IsNull()
                                            ? typ.VorherigeEreignisse.First(e =>
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                                .GetXmlData().Root["ereignis"].Select(new[] { "anmeldedaten", "." })["kontaktbetreuerteam"]["kommunikation"]["email"].GetString()
                                            : PrefillRnd.Next(3) > 0
                                                ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["bt_vorname"], (string)typ.RandomizedValueBag["bt_nachname"])
                                                : null;
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
