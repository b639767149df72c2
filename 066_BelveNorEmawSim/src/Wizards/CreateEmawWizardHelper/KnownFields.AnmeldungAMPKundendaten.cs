/*
 * Supplies field values for the customer-data section of an AnmeldungAMP event, mostly by reading
 * them from the participant's earlier events and otherwise falling back to the participant record
 * on BezugTn.Tn. The reference number and social-insurance number are delegates set up once per
 * type. The address fields are static accessors that copy a value from an earlier event into the
 * Tn record the first time they are read. Flags in the event's RandomizedValueBag record whether
 * that first read has run and whether a value is present.
 */
using DevExpress.Mvvm.POCO;
using Raldero.emaw.dyn.xmlDocument;
using Raldero.Types.Enums;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http.Json;
using System.Text;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            [OptionalOn("Typ")]
            public partial class ereignis
            {
                public partial class AnmeldungAMPTyp
                    : ereignis
                {
                    private partial class kundendaten
                    {
                        /// <summary>
                        /// Runs once per type and assigns the delegates, each taking the
                        /// PossibleEreignis being built. Each scans VorherigeEreignisse in its
                        /// given order, so the first earlier event that qualifies supplies the
                        /// value.
                        /// </summary>
                        static kundendaten()
                        {
                            // Taken from the first earlier event of this kind or a correction of a
                            // registration; null when none exists.
                            referenznr = typ =>
                                typ.VorherigeEreignisse.Where(e =>
                                    (e.EreignisArt == (art))
                                    || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur))
                                        && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))))
                                    .Select(e => e.GetXmlData().Root["ereignis"].Select("ereignisneu", ".")["kundendaten"]["referenznr"].GetString()).FirstOrDefault();

                            // Any and First use the same predicate, so First finds a match
                            // whenever this branch runs; unlike referenznr, an
                            // AenderungTeilnehmerdaten event also qualifies. Each Select names two
                            // alternative paths, covering the ereignisneu wrapper or the root, and
                            // the kundendaten or teilnehmerdaten layout. Without such an event, a
                            // number is built from the participant: a missing Geburtsdatum becomes
                            // today's date, and a blank or whitespace Geburtsname is replaced by
                            // Nachname.
                            svnummer = typ =>
                                typ.VorherigeEreignisse.Any(e =>
                                    (e.EreignisArt == (art))
                                    || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten))
                                    || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur))
                                        && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))))
                                    ?
                                typ.VorherigeEreignisse.First(e =>
                                    (e.EreignisArt == (art))
                                    || (e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungTeilnehmerdaten))
                                    || ((e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur))
                                        && (e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AnmeldungAMP)))))
                                .GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten/svnummer", "teilnehmerdaten/sozialversicherungsnummer").GetString()
                                    :
                                NameHelper.CreateSvNummer(typ.BezugTn.Tn.Geburtsdatum ?? DateTime.Today,
                                    string.IsNullOrWhiteSpace(typ.BezugTn.Tn.Geburtsname)
                                        ? typ.BezugTn.Tn.Nachname : typ.BezugTn.Tn.Geburtsname,
                                        typ.BezugTn.Tn.Geschlecht);
                        }

                        private partial class adresse
                        {

                            /// <summary>
                            /// Loads Tn.Postfach from an earlier event once per PossibleEreignis.
                            /// The tn_postfach_check flag marks that this first load has run, and
                            /// tn_postfach_set marks that the field holds a value. The getter
                            /// returns null only after the setter has removed tn_postfach_set.
                            /// </summary>
                            [Column("Postfach", "Bei der Adresse des Tn handelt es sich um ein Postfach")]
                            public static bool? postfach(PossibleEreignis typ)
                            {
                                if (typ.RandomizedValueBag.ContainsKey("tn_postfach_check") == false)
                                {
                                    // Any earlier event except AenderungAnsprechpartnerBA
                                    // qualifies. A postfach element that reads as null becomes
                                    // false through GetValueOrDefault.
                                    if (typ.VorherigeEreignisse.Any(e =>
                                        e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse
                                        .AenderungAnsprechpartnerBA)))
                                    {
                                        typ.BezugTn.Tn.Postfach = typ.VorherigeEreignisse.First(e => 
                                        e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse
                                        .AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["postfach"].GetBool().GetValueOrDefault();
                                    }

                                    // Both flags are set even when no earlier event qualified, so
                                    // the first read reports whatever Tn.Postfach already held.
                                    typ.RandomizedValueBag.Add("tn_postfach_check", true);
                                    if (typ.RandomizedValueBag.ContainsKey("tn_postfach_set") == false)
                                        typ.RandomizedValueBag.Add("tn_postfach_set", true);
                                }

                                if (typ.RandomizedValueBag.ContainsKey("tn_postfach_set") == false)
                                {
                                    return null;
                                }

                                return typ.BezugTn.Tn.Postfach;
                            }

                            /// <summary>
                            /// Tn.Postfach cannot hold null, so null is stored as false and
                            /// recorded instead by removing tn_postfach_set. A call made before the
                            /// getter's first read leaves tn_postfach_check unset. That later first
                            /// read therefore still loads Tn.Postfach from the earlier event and
                            /// re-adds tn_postfach_set.
                            /// </summary>
                            public static void postfach(PossibleEreignis typ, bool? value)
                            {
                                typ.BezugTn.Tn.Postfach = value.GetValueOrDefault();

                                if (value == null && typ.RandomizedValueBag.ContainsKey("tn_postfach_set") == true)
                                {
                                    typ.RandomizedValueBag.Remove("tn_postfach_set");
                                    return;
                                }

                                // The ContainsKey guard keeps the key from being added twice. A
                                // non-null value after a null makes the getter return Tn.Postfach
                                // again.
                                if (value != null && typ.RandomizedValueBag.ContainsKey("tn_postfach_set") == false)
                                {
                                    typ.RandomizedValueBag.Add("tn_postfach_set", true);
                                    return;
                                }
                            }

                            public adresse()
                            {
                            }


                            private partial class ort
                            {
                                /// <summary>
                                /// Uses the same once-per-event loading as postfach, flagged by
                                /// tn_plz_checked, but has no set flag. It returns whatever Tn.Plz
                                /// holds, after taking it from the first earlier event that is not
                                /// AenderungAnsprechpartnerBA.
                                /// </summary>
                                [Column("Plz", "Postleitzahl")]
                                public static string plz(PossibleEreignis typ)
                                {
                                    if (typ.RandomizedValueBag.ContainsKey("tn_plz_checked") == false)
                                    {
                                        if (typ.VorherigeEreignisse.Any(e =>
                                            e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse
                                            .AenderungAnsprechpartnerBA)))
                                        {
                                            typ.BezugTn.Tn.Plz = typ.VorherigeEreignisse.First(e =>
                                            e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse
                                            .AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                            .Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adresse"]["ort"]["plz"].GetString();
                                        }

                                        // Set even when no earlier event qualified, so later calls
                                        // skip the scan and return any value placed on Tn.Plz in
                                        // the meantime.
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
