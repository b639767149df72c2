/*
 * Supplies values for the customer data fields of an AnmeldungBVB event, each read from the XML of
 * an earlier event in VorherigeEreignisse or taken from the participant in BezugTn.Tn. The
 * expression fields are plain lookups. The Postfach and Plz methods copy a value from an earlier
 * event into the participant on the first read and serve it from there afterwards.
 * RandomizedValueBag keys hold that once-only state per PossibleEreignis, and for Postfach also
 * whether a value is present, so its getter and setter depend on each other's keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Text;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using Raldero.Types.Enums;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungBVBTyp : ereignis
                {
                    partial class kundendaten
                    {
                        /// <summary>
                        /// Reference number from the first earlier event that is a scheme enrolment
                        /// or a correction whose Namenszusatz starts with the enrolment name.
                        /// Without such an event the number is null.
                        /// </summary>
                        [Column("Schlüsselnummer", "Schlüsselnummer zum Bewerberprofil in VERBIS")]
                        public static Expression<Func<PossibleEreignis, string>> referenznr = (PossibleEreignis typ) =>
                            typ.VorherigeEreignisse.Where(e => (e.EreignisArt == art) || (e.EreignisArt == BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).Select(e => e.GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["referenznr"].GetString()).FirstOrDefault();

                        /// <summary>
                        /// The same predicate is evaluated by Any and then by First, so both copies
                        /// must stay identical or First can throw. Unlike referenznr, a
                        /// participant-data change also matches. Without a match, a number is built
                        /// from the birth date (today if missing), the birth name (the last name if
                        /// the birth name is blank or whitespace) and the gender.
                        /// </summary>
                        [Column("SvNummer", "Sozialversicherungsnummer")]
                        public static Expression<Func<PossibleEreignis, string>> svnummer = (PossibleEreignis typ) =>
                            typ.VorherigeEreignisse.Any(e => (e.EreignisArt == art) || (e.EreignisArt == BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten)) || (e.EreignisArt == BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB))))
                            ? typ.VorherigeEreignisse.First(e => (e.EreignisArt == art) || (e.EreignisArt == BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten)) || (e.EreignisArt == BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(BelveNor.EmawSim.HelperClasses.EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungBVB)))).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten/svnummer", "teilnehmerdaten/sozialversicherungsnummer").GetString()
                            : NameHelper.CreateSvNummer(typ.BezugTn.Tn.Geburtsdatum ?? DateTime.Today,
                                                         string.IsNullOrWhiteSpace(typ.BezugTn.Tn.Geburtsname) ? typ.BezugTn.Tn.Nachname : typ.BezugTn.Tn.Geburtsname, typ.BezugTn.Tn.Geschlecht);

                        partial class adresse
                        {
                            /// <summary>
                            /// On the first read, the flag from the first earlier event that is not
                            /// an AenderungAnsprechpartnerBA is copied into the participant. Later
                            /// reads return the stored value, or null once the setter has cleared
                            /// it.
                            /// </summary>
                            [Column("Postfach", "Bei der Adresse des Teilnehmers handelt es sich um ein Postfach")]
                            public static bool? postfach(PossibleEreignis typ)
                            {
                                if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_check"))
                                {
                                    // Example: with earlier events [AenderungAnsprechpartnerBA, an
                                    // enrolment with postfach true], Any is true, First skips the
                                    // first entry and true is copied. With only contact-person
                                    // changes, nothing is copied and the participant keeps its
                                    // current value.
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                    {
                                        var tn = typ.BezugTn.Tn;

                                        // A flag that GetBool yields as null is stored as false.
                                        tn.Postfach = typ.VorherigeEreignisse
                                                                   .First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA))
                                                                   .GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["postfach"].GetBool()
                                                        ?? false;
                                    }

                                    // Both keys are added together, so the getter returns a value
                                    // after the first read even when no earlier event existed. Add
                                    // throws on a duplicate key, which the ContainsKey guards
                                    // prevent.
                                    typ.RandomizedValueBag.Add("tn_postfach_check", true);
                                    // Because this key is added on the first read whether or not
                                    // it was removed, a null assigned through the setter before
                                    // that read is replaced. Only a null set afterwards makes the
                                    // getter return null.
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                    {
                                        typ.RandomizedValueBag.Add("tn_postfach_set", true);
                                    }
                                }

                                // A missing key here means the setter last received null after the
                                // first read.
                                if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                {
                                    return null;
                                }
                                else
                                {
                                    return typ.BezugTn.Tn.Postfach;
                                }
                            }

                            /// <summary>
                            /// Stores false for null, so the tn_postfach_set key is what lets the
                            /// getter report null instead of that false.
                            /// </summary>
                            public static void postfach(PossibleEreignis typ, bool? value)
                            {
                                typ.BezugTn.Tn.Postfach = value ?? false;

                                if (value is null && typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                {
                                    typ.RandomizedValueBag.Remove("tn_postfach_set");
                                }
                                else if (value is not null && !typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                {
                                    typ.RandomizedValueBag.Add("tn_postfach_set", true);
                                }
                            }

                            partial class ort
                            {
                                /// <summary>
                                /// Uses the same once-only copy as postfach, with its own key and
                                /// no presence flag. It returns whatever Plz the participant holds,
                                /// including what the XML lookup yielded.
                                /// </summary>
                                [Column("Plz", "Postleitzahl")]
                                public static string plz(PossibleEreignis typ)
                                {
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_plz_checked"))
                                    {
                                        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        {
                                            // Overwrites any Plz already on the participant, but
                                            // only on the first read. Later changes to Tn.Plz are
                                            // returned as they are.
                                            typ.BezugTn.Tn.Plz = typ.VorherigeEreignisse
                                                                .First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA))
                                                                .GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["ort"]["plz"].GetString();
                                        }

                                        // Added even when no earlier event matched, so the lookup
                                        // is not retried on later reads.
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
}
