/*
 * Supplies simulated field values for an AGH Zusage event: the regular working hours and the
 * Trägerteam contact person. Working-hours values come from delegates built once in a static
 * constructor; each reads the first earlier event of a matching kind. The contact getters copy
 * values from an earlier event into the shared BezugMassnahme only on their first call per
 * PossibleEreignis, and a flag in RandomizedValueBag records that. The setters write
 * BezugMassnahme directly, so a value set before the first getter call is replaced if a matching
 * earlier event exists.
 */
using System;
using System.Linq;
using BelveNor.EmawSim.ViewModels;
using Raldero.emaw.dyn.xmlDocument;
using System.Xml.Linq;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper;

public partial class KnownFields
{
    private partial class emaw
    {
        // ---------------------------
		//
        // Emaw Ereignis KnownFields
        //
        // ---------------------------
        #region ereignis
        public partial class ereignis
        {
            public partial class AGHZusageAATyp : ereignis
            {

                // ---------------------------
                //
                // Emaw Ereignis KnownFields anmeldedaten
                //
                // ---------------------------
                #region anmeldedaten
                partial class anmeldedaten
                {


                    // ---------------------------
                    //
                    // Emaw Ereignis KnownFields anmeldedaten/kundendaten
                    //
                    // ---------------------------
                    #region kundendaten
                    partial class kundendaten
                    {


                        // ---------------------------
                        //
                        // Emaw Ereignis KnownFields anmeldedaten/kundendaten/regelmaessigearbeitszeit
                        //
                        // ---------------------------
                        #region regelmaessigearbeitszeit
                        partial class regelmaessigearbeitszeit
                        {
                            /// <summary>
                            /// Assigns the three delegates once per type load; they are evaluated
                            /// lazily for each typ, so each call re-reads the current
                            /// VorherigeEreignisse.
                            /// </summary>
                            static regelmaessigearbeitszeit()
                            {
                                // Takes the first earlier event that is either an AGHAnmeldung or
                                // an AGHZusageTraeger, substituting XmlElement.XmlEmpty when its
                                // XML has no root. It then passes three candidate paths under
                                // ereignis to Select, covering the "-neu" element, the plain
                                // element and the nested anmeldedaten path. The result is true
                                // when that selection is not null.
                                HatRegelmaessigearbeitszeit = (typ) =>
                                    (typ.VorherigeEreignisse.FirstOrDefault((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)TraegerEreignisse.AGHZusageTraeger)).GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select(new[] { "regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit" }).IsNull() == false;

                                // Uses the same event and path lookup as
                                // HatRegelmaessigearbeitszeit and reads zeitvon; when the string
                                // is null it falls back to "08:00".
                                zeitvon = (typ) =>
                                    (typ.VorherigeEreignisse.FirstOrDefault((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)TraegerEreignisse.AGHZusageTraeger)).GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select(new[] { "regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit" })["zeitvon"].GetString() ?? "08:00";

                                // Mirrors zeitvon for the end time, with "14:30" as the fallback
                                // when no zeitbis string is found.
                                zeitbis = (typ) =>
                                    (typ.VorherigeEreignisse.FirstOrDefault((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung) ||
                                                e.EreignisArt == EmawTypAttribute.GetEmawArt((Enum)TraegerEreignisse.AGHZusageTraeger)).GetXmlData().Root ?? XmlElement.XmlEmpty)["ereignis"].Select(new[] { "regelmaessigearbeitszeit-neu", "regelmaessigearbeitszeit", "anmeldedaten/kundendaten/regelmaessigearbeitszeit" })["zeitbis"].GetString() ?? "14:30";
                            }
                        }
                        #endregion

                    }
                    #endregion


                    // ---------------------------
                    //
                    // Emaw Ereignis KnownFields anmeldedaten/kontaktagtraegerteam
                    //
                    // ---------------------------
                    #region kontaktagtraegerteam
                    partial class kontaktagtraegerteam
                    {
                        /// <summary>
                        /// Getter for the contact's salutation, stored as a Geschlecht on
                        /// BezugMassnahme rather than as text. For example, XML "Frau" becomes
                        /// Geschlecht.Frau and is returned as "Frau", while XML "Dr." becomes
                        /// unbekannt and is returned as "ohne".
                        /// </summary>
                        [Column("TT Anrede", "Anrede vom Ansprechpartner des Trägerteams"), UpdateAllMessages]
                        public static string anrede(PossibleEreignis typ)
                        {
                            // The flag limits the XML import to the first read, so later reads
                            // keep edits made through the setter. ContainsKey also keeps the Add
                            // below from running twice for the same key.
                            if (typ.RandomizedValueBag.ContainsKey("tt_anrede_checked") == false)
                            {
                                // Looks for an earlier contact-change or registration event and
                                // takes the first one in list order. The anrede text is read from
                                // kontaktagtraegerteam under either the anmeldedaten path or ".".
                                // It goes through the setter so that it is converted to
                                // Geschlecht.
                                if (typ.VorherigeEreignisse.Any((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                    anrede(typ, typ.VorherigeEreignisse.First((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                        .GetXmlData().Root["ereignis"].Select(["anmeldedaten", "."])["kontaktagtraegerteam"]["anrede"].GetString());

                                // Set even when no matching event was found, so BezugMassnahme's
                                // existing value is then kept for good.
                                typ.RandomizedValueBag.Add("tt_anrede_checked", true);
                            }
                            // Any value not listed, including a null AghTtGeschlecht that the
                            // setter can produce, falls to the default arm and yields "ohne".
                            return typ.BezugMassnahme.AghTtGeschlecht switch
                            {
                                Raldero.Types.Enums.Geschlecht.unbekannt => "ohne",
                                Raldero.Types.Enums.Geschlecht.Mann => "Herr",
                                Raldero.Types.Enums.Geschlecht.Frau => "Frau",
                                _ => "ohne"
                            };

                        }

                        /// <summary>
                        /// Converts salutation text back to Geschlecht. A null string clears the
                        /// value, and any unrecognised text counts as unbekannt.
                        /// </summary>
                        public static void anrede(PossibleEreignis typ, string value)
                        {
                            typ.BezugMassnahme.AghTtGeschlecht = value switch
                            {
                                null => null,
                                "ohne" => Raldero.Types.Enums.Geschlecht.unbekannt,
                                "Herr" => Raldero.Types.Enums.Geschlecht.Mann,
                                "Frau" => Raldero.Types.Enums.Geschlecht.Frau,
                                _ => Raldero.Types.Enums.Geschlecht.unbekannt
                            };
                        }

                        /// <summary>
                        /// Same one-time import pattern as anrede, keyed by "tt_name_checked", but
                        /// the XML string is stored unchanged in AghTtNachname.
                        /// </summary>
                        [Column("TT Nachname", "Nachname vom Ansprechpartner des Trägerteams"), UpdateAllMessages]
                        public static string name(PossibleEreignis typ)
                        {
                            if (typ.RandomizedValueBag.ContainsKey("tt_name_checked") == false)
                            {
                                // Whatever GetString returns is assigned, so the imported value
                                // replaces any surname already on BezugMassnahme.
                                if (typ.VorherigeEreignisse.Any((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                    typ.BezugMassnahme.AghTtNachname = typ.VorherigeEreignisse.First((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                        .GetXmlData().Root["ereignis"].Select(["anmeldedaten", "."])["kontaktagtraegerteam"]["name"].GetString();

                                typ.RandomizedValueBag.Add("tt_name_checked", true);
                            }
                            // Later reads return the shared property, which may since have been
                            // changed through the setter.
                            return typ.BezugMassnahme.AghTtNachname;
                        }

                        /// <summary>
                        /// Writes straight through, with no flag check. If this runs before the
                        /// first getter call, that call may overwrite the value with the imported
                        /// one.
                        /// </summary>
                        public static void name(PossibleEreignis typ, string value)
                        {
                            typ.BezugMassnahme.AghTtNachname = value;
                        }

                        /// <summary>
                        /// Same pattern again, for the contact's first name, with
                        /// "tt_vorname_checked" as the flag key and AghTtVorname as the backing
                        /// property.
                        /// </summary>
                        [Column("TT Vorname", "Vorname vom Ansprechpartner des Trägerteams"), UpdateAllMessages]
                        public static string vorname(PossibleEreignis typ)
                        {
                            if (typ.RandomizedValueBag.ContainsKey("tt_vorname_checked") == false)
                            {
                                // Uses the same event selection and paths as the surname lookup,
                                // reading the vorname element instead.
                                if (typ.VorherigeEreignisse.Any((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung)))
                                    typ.BezugMassnahme.AghTtVorname = typ.VorherigeEreignisse.First((e) => e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAenderungAnsprechpartnerTraegerteam) || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.AGHAnmeldung))
                                        .GetXmlData().Root["ereignis"].Select(["anmeldedaten", "."])["kontaktagtraegerteam"]["vorname"].GetString();

                                typ.RandomizedValueBag.Add("tt_vorname_checked", true);
                            }
                            return typ.BezugMassnahme.AghTtVorname;
                        }

                        /// <summary>
                        /// Plain setter; like the surname setter, it has no effect on whether the
                        /// one-time import has already run.
                        /// </summary>
                        public static void vorname(PossibleEreignis typ, string value)
                        {
                            typ.BezugMassnahme.AghTtVorname = value;
                        }
                    }
                    #endregion

                }
                #endregion


            }



        }
        #endregion
        


    }


    }
