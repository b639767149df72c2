/*
 * Fills the regelmaessigearbeitszeit and kontaktagtraegerteam fields of AGHAbsageAATyp from the
 * XML of earlier events in typ.VorherigeEreignisse. The working-hours part is a static constructor
 * that installs three lambdas. Each lambda reads from the first prior AGHAnmeldung or
 * AGHZusageTraeger event, and the two times fall back to fixed defaults. The contact part is a
 * getter/setter pair per field, with the value held on typ.BezugMassnahme. On its first call for a
 * given typ, each getter copies the value from the first prior
 * AGHAenderungAnsprechpartnerBetreuerteam or AGHAnmeldung event. It then sets a flag in
 * RandomizedValueBag, so later reads return the stored value, including anything written through
 * the setters.
 */
using System.Linq;
using System.Linq.Expressions;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.Types.Enums;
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
                public partial class AGHAbsageAATyp : emaw.ereignis
                {
                    private partial class anmeldedaten
                    {
                        private partial class kundendaten
                        {
                            private partial class regelmaessigearbeitszeit
                            {
                                /// <summary>
                                /// All three lambdas use the same lookup: the first matching prior
                                /// event, its XML root, or XmlElement.XmlEmpty when the root is
                                /// null. Then they search the three candidate paths given to Select
                                /// under "ereignis". Changing the event kinds or paths in one
                                /// lambda without the others makes the flag and the times disagree.
                                /// </summary>
                                static regelmaessigearbeitszeit()
                                {
                                    // True only when Select finds a regelmaessigearbeitszeit
                                    // element under one of the three paths. A missing root gives
                                    // XmlEmpty, so the result is false.
                                    HatRegelmaessigearbeitszeit =
                                        typ => !(typ.VorherigeEreignisse
                                        .FirstOrDefault(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHZusageTraeger))
                                        .GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select("regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit")
                                        .IsNull();

                                    // When no element or no zeitvon value is found, GetString
                                    // yields null and the start time defaults to "08:00".
                                    zeitvon =
                                        typ => (typ.VorherigeEreignisse
                                        .FirstOrDefault(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHZusageTraeger))
                                        .GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select("regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit")
                                        ["zeitvon"].GetString() ?? "08:00";

                                    // Same lookup as zeitvon. When zeitbis is missing, the end
                                    // time defaults to "14:30".
                                    zeitbis =
                                        typ => (typ.VorherigeEreignisse
                                        .FirstOrDefault(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) || e.EreignisArt == EmawTypAttribute.GetEmawArt(TraegerEreignisse.AGHZusageTraeger))
                                        .GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select("regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit")
                                        ["zeitbis"].GetString() ?? "14:30";
                                }
                            }
                        }
                        private partial class kontaktagtraegerteam
                        {
                            [UpdateAllMessages]
                            [Column("TT Anrede", "Anrede vom Ansprechpartner des TrägerTeams")]
                            public static string anrede(PossibleEreignis typ)
                            {
                                // The import runs once per typ. Without the flag, every read would
                                // re-import from the earlier event and overwrite a salutation set
                                // through the setter.
                                if (!typ.RandomizedValueBag.ContainsKey("tt_anrede_checked"))
                                {
                                    // The anrede value is read from "anmeldedaten" or from the
                                    // ereignis element itself ("."). It is passed through the
                                    // setter so the string is turned into a Geschlecht.
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                        anrede(typ, typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select("anmeldedaten", ".")["kontaktagtraegerteam"]["anrede"].GetString());
                                    // The flag is added even when no matching event exists, so the
                                    // lookup is not repeated for this typ.
                                    typ.RandomizedValueBag.Add("tt_anrede_checked", true);
                                }
                                // This maps back from the stored Geschlecht. Example: importing
                                // "Herr" stores Geschlecht.Mann, which is returned as "Herr". Ohne
                                // and an unset value (null) both come back as "ohne".
                                return typ.BezugMassnahme.AghTtGeschlecht switch
                                {
                                    Geschlecht.Mann => "Herr",
                                    Geschlecht.Frau => "Frau",
                                    _ => "ohne"
                                };
                            }
                            /// <summary>
                            /// Null leaves the gender unset. Any string other than "Herr" or
                            /// "Frau", including "ohne", becomes Geschlecht.Ohne.
                            /// </summary>
                            public static void anrede(PossibleEreignis typ, string value)
                                => typ.BezugMassnahme.AghTtGeschlecht = value switch
                                {
                                    null => null,
                                    "ohne" => Geschlecht.Ohne,
                                    "Herr" => Geschlecht.Mann,
                                    "Frau" => Geschlecht.Frau,
                                    _ => Geschlecht.Ohne
                                };

                            [UpdateAllMessages]
                            [Column("TT Nachname", "Nachname vom Ansprechpartner des TrägerTeams")]
                            public static string name(PossibleEreignis typ)
                            {
                                // This has the same once-per-typ import guard as anrede, under its
                                // own key "tt_name_checked".
                                if (!typ.RandomizedValueBag.ContainsKey("tt_name_checked"))
                                {
                                    // The imported string is assigned directly. If the element is
                                    // missing and GetString yields null, it replaces any earlier
                                    // AghTtNachname.
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                        typ.BezugMassnahme.AghTtNachname = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select("anmeldedaten", ".")["kontaktagtraegerteam"]["name"].GetString();
                                    typ.RandomizedValueBag.Add("tt_name_checked", true);
                                }
                                // This returns the stored surname, whether it was imported or set
                                // later through the setter.
                                return typ.BezugMassnahme.AghTtNachname;
                            }
                            public static void name(PossibleEreignis typ, string value)
                                => typ.BezugMassnahme.AghTtNachname = value;


                            [UpdateAllMessages]
                            [Column("TT Vorname", "Vorname vom Ansprechpartner des TrägerTeams")]
                            public static string vorname(PossibleEreignis typ)
                            {
                                // This has the same once-per-typ guard, with the key
                                // "tt_vorname_checked".
                                if (!typ.RandomizedValueBag.ContainsKey("tt_vorname_checked"))
                                {
                                    // This reads "vorname" from the same kontaktagtraegerteam
                                    // element as name. A null result overwrites AghTtVorname.
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                        typ.BezugMassnahme.AghTtVorname = typ.VorherigeEreignisse.First(e => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerBetreuerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)).GetXmlData().Root["ereignis"].Select("anmeldedaten", ".")["kontaktagtraegerteam"]["vorname"].GetString();
                                    typ.RandomizedValueBag.Add("tt_vorname_checked", true);
                                }
                                return typ.BezugMassnahme.AghTtVorname;
                            }
                            /// <summary>
                            /// Assigns without conversion or validation. A later getter call does
                            /// not re-import, because the flag is already set.
                            /// </summary>
                            public static void vorname(PossibleEreignis typ, string value)
                                => typ.BezugMassnahme.AghTtVorname = value;
                        }
                    }
                }
            }
        }
    }
}
