/*
 * Supplies prefill values for the team contact's phone, fax, mobile and email fields of the
 * generated event. A static constructor assigns one delegate per field, and each delegate takes
 * the PossibleEreignis being built. Each delegate first looks for an earlier event of kind
 * AGHAenderungAnsprechpartnerBetreuerteam or AGHAnmeldung whose anmeldedaten carry a
 * kontaktbetreuerteam node, and copies the matching kommunikation value from it. Otherwise it
 * draws a random value or null from the shared PrefillRnd.
 */
using System;
using System.Linq;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {
                public partial class AGHAbsageAATyp : emaw.ereignis
                {
                    private partial class anmeldedaten
                    {
                        private partial class kontaktbetreuerteam
                        {
                            private partial class kommunikation
                            {
                                /// <summary>
                                /// Runs once, before the nested type is first used, so the four
                                /// delegates are set before any prefill reads them. Each delegate
                                /// repeats the same pattern and differs only in the field name and
                                /// the random fallback.
                                /// </summary>
                                static kommunikation()
                                {
                                    // Because of precedence this reads as (found &&
                                    // !node.IsNull()) ? copy : random. The Any test short-circuits
                                    // the && when no matching event exists, so First is never
                                    // called on an empty match and cannot throw. First takes the
                                    // first match in the order VorherigeEreignisse yields, and the
                                    // branch repeats that search and XML lookup. In the fallback,
                                    // Next(5) gives 0 to 4, and 1 to 4 pass, so a random number
                                    // appears about 4 times in 5.
                                    telefon = (PossibleEreignis typ) => typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)) && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"].IsNull() ? typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"]["kommunikation"]["telefon"].GetString() : (PrefillRnd.Next(5) > 0 ? AdresseHelper.GetRandomTelNumber() : null);
                                    // This has the same copy rule as telefon. In the fallback,
                                    // Next(20) < 1 holds only for 0, so a random fax number
                                    // appears about 1 time in 20 and null otherwise.
                                    fax = (PossibleEreignis typ) => typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)) && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"].IsNull() ? typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"]["kommunikation"]["fax"].GetString() : (PrefillRnd.Next(20) < 1 ? AdresseHelper.GetRandomTelNumber() : null);
                                    // This copies mobil under the same rule. In the fallback,
                                    // Next(3) > 0 holds for 1 and 2, so a random mobile number is
                                    // produced about 2 times in 3.
                                    mobil = (PossibleEreignis typ) => typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)) && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"].IsNull() ? typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"]["kommunikation"]["mobil"].GetString() : (PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomMobilNumber() : null);
                                    // This copies email under the same rule. In the fallback, the
                                    // 2-in-3 draw builds an address from the bag entries
                                    // bt_vorname and bt_nachname, so those entries must already be
                                    // in RandomizedValueBag when this delegate runs with that
                                    // outcome.
                                    email = (PossibleEreignis typ) => typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)) && !typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"].IsNull() ? typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select(new string[]
                                    {
            "anmeldedaten",
            "."
        })["kontaktbetreuerteam"]["kommunikation"]["email"].GetString() : (PrefillRnd.Next(3) > 0 ? AdresseHelper.GetRandomEmail((string)typ.RandomizedValueBag["bt_vorname"], (string)typ.RandomizedValueBag["bt_nachname"]) : null);
                                }
                            }
                        }
                    }
                }
            }
        }
    }
}
