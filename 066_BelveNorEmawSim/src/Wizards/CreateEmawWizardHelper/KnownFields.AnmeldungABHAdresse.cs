/*
 * Gets and sets a participant's address fields for a registration event. The values live on the
 * participant object shared through typ.BezugTn.Tn. On the first read, each getter copies its
 * value from the XML of the first earlier event that is not a contact-person change. It then
 * stores a marker key in typ.RandomizedValueBag, so later reads skip that lookup and return the
 * stored value.
 */
using Raldero.emaw.dyn.xmlDocument;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using Raldero.Types.Enums;
using System.Collections.Generic;
using System.Linq;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    partial class emaw
    {
        public partial class ereignis
        {
            public partial class AnmeldungABHTyp : ereignis
            {
                partial class kundendaten
                {
                    partial class adresse
                    {

                        /// <summary>
                        /// The check marker is added even when no earlier event qualifies, so the
                        /// lookup runs only once for each bag. The set marker is added at the same
                        /// time, so the first read returns Tn.Postfach rather than null. A missing
                        /// or null postfach in the earlier event is stored as false, because of the
                        /// == true comparison.
                        /// </summary>
                        [Column("Postfach", "Bei der Adresse des Teilnehmers handelt es sich um ein Postfach")]
                        public static bool? postfach(PossibleEreignis typ)
                        {
                            if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_check"))
                            {
                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                {
                                    var tn = typ.BezugTn.Tn;
                                    var value = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["postfach"].GetBool();
                                    tn.Postfach = value == true;
                                }

                                typ.RandomizedValueBag.Add("tn_postfach_check", true);
                                typ.RandomizedValueBag.Add("tn_postfach_set", true);
                            }

                            return typ.RandomizedValueBag.ContainsKey("tn_postfach_set")
                                ? typ.BezugTn.Tn.Postfach
                                : (bool?)null;
                        }

                        /// <summary>
                        /// A null value sets Tn.Postfach to false but removes the set marker, so
                        /// the getter then returns null rather than false. A non-null value
                        /// restores the marker. For example, postfach(typ, null) followed by
                        /// postfach(typ) gives null, while postfach(typ, false) followed by
                        /// postfach(typ) gives false.
                        /// </summary>
                        public static void postfach(PossibleEreignis typ, bool? value)
                        {
                            typ.BezugTn.Tn.Postfach = value == true;
                            // Adding the check marker here stops a later getter call from
                            // replacing the set value with data from an earlier event.
                            if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_check"))
                                typ.RandomizedValueBag.Add("tn_postfach_check", true);
                            if (value == null && typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                typ.RandomizedValueBag.Remove("tn_postfach_set");
                            else if (value != null && !typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                typ.RandomizedValueBag.Add("tn_postfach_set", true);
                        }

                        partial class ort
                        {
                            /// <summary>
                            /// Unlike postfach, the postal code has no set marker, so the getter
                            /// always returns Tn.Plz. If no earlier event qualifies, the value the
                            /// participant already holds is returned unchanged.
                            /// </summary>
                            [Column("Plz", "Postleitzahl")]
                            public static string plz(PossibleEreignis typ)
                            {
                                if (!typ.RandomizedValueBag.ContainsKey("tn_plz_checked"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Tn.Plz = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["ort"]["plz"].GetString();

                                    typ.RandomizedValueBag.Add("tn_plz_checked", true);
                                }
                                return typ.BezugTn.Tn.Plz;
                            }
                        }
                    }
                }
            }
        }
    }
}
