/*
 * Getter and setter pairs expose the participant's address, funding period and communication
 * fields for an AnmeldungKontaktTyp event. The values live on typ.BezugTn.Tn or
 * typ.BezugTn.Zeitraum. On the first read of a field for a given PossibleEreignis, the getter
 * copies the value from the XML of the first earlier event that passes a filter on EreignisArt. It
 * then records a key in RandomizedValueBag so the copy happens only once. Later reads return the
 * stored value, and setters write straight to it. Street, house number and their setters branch on
 * postfach, and bis builds on von.
 */
using System;
using System.Collections.Generic;
using DevExpress.Mvvm;
using System.Linq;
using System.ComponentModel.DataAnnotations;
using System.Runtime.CompilerServices;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.ViewModels;
using Prism.Commands;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using static BelveNor.EmawSim.Wizards.CreateEmawWizard;
using DevExpress.Mvvm.POCO;
using BelveNor.EmawSim.HelperClasses;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                /// <summary>
                /// Alle Verfügbaren Methoden für den Bereich:
                /// <Optional attr="Typ" when="AnmeldungKontaktTyp">
                /// </Optional>
                /// </summary>
                public partial class AnmeldungKontaktTyp : ereignis
                {
                    partial class kundendaten
                    {
                        /// <summary>
                        /// Several nested class and method names are read through nameof to build
                        /// the XML path, so renaming adresse, ort, str, foerderdauer,
                        /// kommunikation, postfach, strasse, von or bis changes which element is
                        /// read.
                        /// </summary>
                        class adresse
                        {
                            /// <summary>
                            /// Reads as tri-state: null while the bag lacks tn_postfach_set,
                            /// otherwise Tn.Postfach. The first read adds both tn_postfach_check
                            /// and tn_postfach_set, so afterwards the result is a bool until the
                            /// setter stores null.
                            /// </summary>
                            [Column("Postfach", description: "Bei der Adresse des Tn handelt es sich um ein Postfach")]
                            public static bool? postfach(PossibleEreignis typ)
                            {
                                if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_check"))
                                {
                                    // Only earlier events whose kind differs from
                                    // AenderungAnsprechpartnerBA can supply the value. The First
                                    // call below uses the same filter, so this Any check
                                    // guarantees First finds a match.
                                    var testPrevEreignisse = typ.VorherigeEreignisse.Any(e => e.EreignisArt
                                    != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA));
                                    if (testPrevEreignisse)
                                    {
                                        var tn = typ.BezugTn.Tn;
                                        bool? value;
                                        // The value comes from adresse/postfach in the first
                                        // qualifying event's XML, and a null from GetBool is
                                        // stored as false.
                                        value = typ.VorherigeEreignisse.First(e => e.EreignisArt
                                        != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(postfach)].GetBool();
                                        tn.Postfach = value ?? false;
                                    }
                                    // The check key is added even when no earlier event qualifies,
                                    // and Tn.Postfach is then returned exactly as it already was.
                                    typ.RandomizedValueBag.Add("tn_postfach_check", true);
                                    // Adding tn_postfach_set here means a null stored by the
                                    // setter before the first read does not survive. For example,
                                    // postfach(typ, null) leaves Tn.Postfach false with no set
                                    // key, and the first read then adds the key and returns false
                                    // rather than null.
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                        typ.RandomizedValueBag.Add("tn_postfach_set", true);
                                }

                                if (!typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                    return null!;

                                return typ.BezugTn.Tn.Postfach;
                            }
                            /// <summary>
                            /// Null is kept as false in Tn.Postfach and signalled only by removing
                            /// tn_postfach_set, while any non-null value restores the key. After a
                            /// first read, postfach(typ, null) makes the getter return null, and
                            /// postfach(typ, true) makes it return true again.
                            /// </summary>
                            public static void postfach(PossibleEreignis typ, bool? value)
                            {
                                typ.BezugTn.Tn.Postfach = value ?? false;
                                if (!value.HasValue && typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                    typ.RandomizedValueBag.Remove("tn_postfach_set");
                                else if (value.HasValue && !typ.RandomizedValueBag.ContainsKey("tn_postfach_set"))
                                    typ.RandomizedValueBag.Add("tn_postfach_set", true);
                            }

                            class ort
                            {
                                /// <summary>
                                /// Seeds Tn.Plz once per typ from adresse/ort/plz of the first
                                /// qualifying earlier event, then returns the stored value. With no
                                /// such event, Tn.Plz is returned unchanged.
                                /// </summary>
                                [Column("Plz", description: "Postleitzahl")]
                                public static string plz(PossibleEreignis typ)
                                {
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_plz_checked"))
                                    {
                                        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                            typ.BezugTn.Tn.Plz = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                            .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(ort)]["plz"].GetString();

                                        // Marking the key after the copy means a value written
                                        // through the setter before the first read is overwritten
                                        // whenever an earlier event qualifies. Values set after
                                        // the first read persist.
                                        typ.RandomizedValueBag.Add("tn_plz_checked", true);
                                    }

                                    return typ.BezugTn.Tn.Plz;
                                }
                                /// <summary>
                                /// Leaves the bag untouched, so calling this before the getter does
                                /// not stop the getter's one-time seeding.
                                /// </summary>
                                public static void plz(PossibleEreignis typ, string value)
                                {
                                    typ.BezugTn.Tn.Plz = value;
                                }

                                /// <summary>
                                /// Follows the same once-only seeding as plz, but reads the postort
                                /// element into Tn.Ort under its own bag key.
                                /// </summary>
                                [Column("Ort", description: "Ort")]
                                public static string postort(PossibleEreignis typ)
                                {
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_postort_checked"))
                                    {
                                        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                            typ.BezugTn.Tn.Ort = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                            .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(ort)]["postort"].GetString();

                                        typ.RandomizedValueBag.Add("tn_postort_checked", true);
                                    }

                                    return typ.BezugTn.Tn.Ort;
                                }

                                public static void postort(PossibleEreignis typ, string value)
                                {
                                    typ.BezugTn.Tn.Ort = value;
                                }
                            }

                            class str
                            {
                                /// <summary>
                                /// One XML element, strasse, feeds two properties: when postfach
                                /// reads true it is stored as the box number in Tn.PostfachNr,
                                /// otherwise in Tn.Strasse. ValueChangeBy names the postfach field
                                /// by a path that mirrors this nesting.
                                /// </summary>
                                [Column("Straße/Postfach", description: "Straßenname oder Postfach", ValueChangeBy = new[] { "emaw/ereignis/Typ{AnmeldungKontaktTyp}/kundendaten/adresse/postfach" })]
                                public static string strasse(PossibleEreignis typ)
                                {
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_post_str_checked"))
                                    {
                                        if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        {
                                            // Calling postfach here runs its own seeding first if
                                            // it has not run yet, so the branch sees the seeded
                                            // box state.
                                            if (postfach(typ) == true)
                                                typ.BezugTn.Tn.PostfachNr = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(str)][nameof(strasse)].GetString();
                                            else
                                                typ.BezugTn.Tn.Strasse = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(str)][nameof(strasse)].GetString();
                                        }

                                        typ.RandomizedValueBag.Add("tn_post_str_checked", true);
                                    }

                                    // The branch is taken again on every read, so switching
                                    // postfach alternates between the two stored values without
                                    // erasing either. A null postfach counts as a street address.
                                    if (postfach(typ) == true)
                                        return typ.BezugTn.Tn.PostfachNr;
                                    else
                                        return typ.BezugTn.Tn.Strasse;

                                }

                                /// <summary>
                                /// Writes into whichever property the current postfach state
                                /// selects, with a null state routed to Strasse.
                                /// </summary>
                                public static void strasse(PossibleEreignis typ, string value)
                                {
                                    if (postfach(typ) == true)
                                        typ.BezugTn.Tn.PostfachNr = value;
                                    else
                                        typ.BezugTn.Tn.Strasse = value;
                                }

                                /// <summary>
                                /// Applies only to a street address: while postfach is true nothing
                                /// is seeded, reads give null and writes are ignored.
                                /// </summary>
                                [Column("Haus-Nr.", description: "Hausnummer", ValueChangeBy = new[] { "emaw/ereignis/Typ{AnmeldungKontaktTyp}/kundendaten/adresse/postfach" })]
                                public static string hausnummer(PossibleEreignis typ)
                                {
                                    if (!typ.RandomizedValueBag.ContainsKey("tn_hausnummer_checked"))
                                    {
                                        // The bag key is set even when postfach is true and
                                        // nothing was copied. A later switch of postfach to false
                                        // or null therefore does not seed the house number, and
                                        // Tn.Hausnummer keeps whatever it held.
                                        if (postfach(typ) != true)
                                            if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                                typ.BezugTn.Tn.Hausnummer = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                                    .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(adresse)][nameof(str)]["hausnummer"].GetString();

                                        typ.RandomizedValueBag.Add("tn_hausnummer_checked", true);
                                    }

                                    if (postfach(typ) != true)
                                        return typ.BezugTn.Tn.Hausnummer;
                                    else
                                        return null!;
                                }

                                /// <summary>
                                /// A value passed while postfach is true is dropped rather than
                                /// kept for later.
                                /// </summary>
                                public static void hausnummer(PossibleEreignis typ, string value)
                                {
                                    if (postfach(typ) != true)
                                        typ.BezugTn.Tn.Hausnummer = value;
                                }
                            }

                        }

                        /// <summary>
                        /// Stores into BezugTn.Zeitraum instead of Tn. It also passes "." where the
                        /// address and communication fields pass teilnehmerdaten to Select.
                        /// </summary>
                        class foerderdauer
                        {
                            [Column("Von", description: "Beginn der Förderdauer")]
                            public static DateTime von(PossibleEreignis typ)
                            {
                                if (!typ.RandomizedValueBag.ContainsKey("tn_fd_von_check"))
                                {
                                    // Skips both AenderungTeilnehmerdaten and
                                    // AenderungAnsprechpartnerBA events, a stricter filter than
                                    // the contact fields use. So the qualifying event here can
                                    // differ from theirs.
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten) && e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Zeitraum.Von = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten) && e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                        .Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", ".")[nameof(foerderdauer)][nameof(von)].GetDateTime();

                                    var zeitraum = typ.BezugTn.Zeitraum;
                                    // When neither an earlier event nor an existing Zeitraum.Von
                                    // supplies a date, SimulationsDatum is written back. Later
                                    // reads then return that stored date even if SimulationsDatum
                                    // changes.
                                    var val = zeitraum.Von ?? typ.SimulationsDatum;
                                    if (zeitraum.Von == null)
                                        zeitraum.Von = val;

                                    typ.RandomizedValueBag.Add("tn_fd_von_check", true);
                                }

                                return typ.BezugTn.Zeitraum.Von ?? typ.SimulationsDatum;
                            }
                            /// <summary>
                            /// Writes directly without touching tn_fd_von_check, so a value set
                            /// before the first read can be replaced by seeding from an earlier
                            /// event.
                            /// </summary>
                            public static void von(PossibleEreignis typ, DateTime value)
                            {
                                typ.BezugTn.Zeitraum.Von = value;
                            }

                            [Column("Bis", description: "Ende der Förderdauer")]
                            public static DateTime bis(PossibleEreignis typ)
                            {
                                if (!typ.RandomizedValueBag.ContainsKey("tn_fd_bis_check"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten) && e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Zeitraum.Bis = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten) && e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData()
                                        .Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", ".")[nameof(foerderdauer)][nameof(bis)].GetDateTime();

                                    var zeitraum = typ.BezugTn.Zeitraum;
                                    // An empty Bis defaults to three years after von, and calling
                                    // von seeds Von first if needed. A Von in year N gives a Bis
                                    // on the same day and month in year N+3; a leap-day Von moves
                                    // to the last day of February, as AddYears does.
                                    var val = zeitraum.Bis ?? (von(typ).AddYears(3));
                                    if (zeitraum.Bis == null)
                                        zeitraum.Bis = val;

                                    typ.RandomizedValueBag.Add("tn_fd_bis_check", true);
                                }

                                // This fallback adds three years to SimulationsDatum, not to von,
                                // unlike the default chosen during seeding.
                                return typ.BezugTn.Zeitraum.Bis ?? (typ.SimulationsDatum.AddYears(3));
                            }
                            /// <summary>
                            /// Any date is accepted; no ordering against Von is checked here.
                            /// </summary>
                            public static void bis(PossibleEreignis typ, DateTime value)
                            {
                                typ.BezugTn.Zeitraum.Bis = value;
                            }
                        }

                        /// <summary>
                        /// The four string fields here, telefon, fax, mobil and email, repeat the
                        /// plz pattern. Each reads its own element under kommunikation and keeps
                        /// its own bag key.
                        /// </summary>
                        class kommunikation
                        {
                            [Column("Telefon", description: "Telefonnummer")]
                            public static string telefon(PossibleEreignis typ)
                            {
                                // tn_telefon_checked is separate from the other fields' keys, so
                                // each field seeds independently on its own first read.
                                if (!typ.RandomizedValueBag.ContainsKey("tn_telefon_checked"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Tn.Telefon = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(kommunikation)]["telefon"].GetString();

                                    typ.RandomizedValueBag.Add("tn_telefon_checked", true);
                                }

                                return typ.BezugTn.Tn.Telefon;
                            }
                            /// <summary>
                            /// Setting the number before the first read does not block seeding,
                            /// which overwrites it when an earlier event qualifies.
                            /// </summary>
                            public static void telefon(PossibleEreignis typ, string value)
                            {
                                typ.BezugTn.Tn.Telefon = value;
                            }

                            [Column("Fax", description: "Faxnummer")]
                            public static string fax(PossibleEreignis typ)
                            {
                                // Same seeding as telefon, reading the fax element into Tn.Fax
                                // under tn_fax_checked.
                                if (!typ.RandomizedValueBag.ContainsKey("tn_fax_checked"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Tn.Fax = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(kommunikation)]["fax"].GetString();

                                    typ.RandomizedValueBag.Add("tn_fax_checked", true);
                                }

                                return typ.BezugTn.Tn.Fax;
                            }
                            /// <summary>
                            /// Direct write with no bag change; the seeding order rule of telefon
                            /// applies.
                            /// </summary>
                            public static void fax(PossibleEreignis typ, string value)
                            {
                                typ.BezugTn.Tn.Fax = value;
                            }

                            [Column("Mobil", description: "Mobilfunknummer")]
                            public static string mobil(PossibleEreignis typ)
                            {
                                // Same seeding as telefon, reading the mobil element into Tn.Mobil
                                // under tn_mobil_checked.
                                if (!typ.RandomizedValueBag.ContainsKey("tn_mobil_checked"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Tn.Mobil = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(kommunikation)]["mobil"].GetString();

                                    typ.RandomizedValueBag.Add("tn_mobil_checked", true);
                                }

                                return typ.BezugTn.Tn.Mobil;
                            }
                            /// <summary>
                            /// Direct write with no bag change; the seeding order rule of telefon
                            /// applies.
                            /// </summary>
                            public static void mobil(PossibleEreignis typ, string value)
                            {
                                typ.BezugTn.Tn.Mobil = value;
                            }

                            [Column("E-Mail", description: "E-Mail-Adresse")]
                            public static string email(PossibleEreignis typ)
                            {
                                // Same seeding as telefon, reading the email element into Tn.Email
                                // under tn_email_checked.
                                if (!typ.RandomizedValueBag.ContainsKey("tn_email_checked"))
                                {
                                    if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                        typ.BezugTn.Tn.Email = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")[nameof(kommunikation)]["email"].GetString();

                                    typ.RandomizedValueBag.Add("tn_email_checked", true);
                                }

                                return typ.BezugTn.Tn.Email;
                            }

                            /// <summary>
                            /// Direct write with no bag change; a value set before the first read
                            /// can be replaced by the earlier event's email.
                            /// </summary>
                            public static void email(PossibleEreignis typ, string value)
                            {
                                typ.BezugTn.Tn.Email = value;
                            }
                        }
                    }
                }
            }
        }
    }
}
