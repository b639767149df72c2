/*
 * Supplies getter/setter pairs for the first name and address suffix columns of a
 * participant-data-change event. Each getter fills its value lazily: on the first call for an
 * event it copies the value from earlier events' XML into the participant model, then adds a flag
 * to RandomizedValueBag so later calls only return the stored value. The setters write the model
 * directly and leave the flag alone, so a value set before the first get can be replaced by that
 * lookup when matching earlier events exist.
 */
using BelveNor.EmawSim.ViewModels;
using System;
using System.Linq;
using System.Text;
using DevExpress.Xpf.Grid;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.Enumerationen;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        private partial class emaw
        {
            public partial class ereignis
            {


                public partial class AenderungTeilnehmerdatenTyp : ereignis
                {
                    partial class teilnehmerdaten
                    {
                        [Column("Vorname", "Vorname")]
                        public static string vorname(PossibleEreignis typ)
                        {
                            if (!typ.RandomizedValueBag.ContainsKey("tn_vorname_checked"))
                            {
                                // Because && binds tighter than ||, an event matches if its type
                                // equals art, or if it is a Korrektur whose Namenszusatz begins
                                // with the participant-data-change label.
                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt == art || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AenderungTeilnehmerdaten))))
                                {
                                    // The first matching event is used, and Select is given three
                                    // candidate paths because the name can sit in different places
                                    // in that event's XML.
                                    typ.BezugTn.Daten.Kundendaten.Vorname = typ.VorherigeEreignisse
                                        .First(e => e.EreignisArt == art || e.EreignisArt == EmawTypAttribute.GetEmawArt(BAEreignisse.Korrektur) && e.Namenszusatz.StartsWith(EmawTypAttribute.GetEmawBezeichnung(BAEreignisse.AenderungTeilnehmerdaten)))
                                        .GetXmlData().Root
                                        .Select("ereignis/teilnehmerdaten", "ereignis/ereignisneu/teilnehmerdaten", "daten/kunde")["vorname"].GetString();
                                }
                                else if (typ.VorherigeEreignisse.Any())
                                {
                                    // This is the fallback when earlier events exist but none
                                    // match; the name is read from the first XML event's
                                    // daten/kunde node.
                                    typ.BezugTn.Daten.Kundendaten.Vorname = typ.VorherigeEreignisseErstesXmlEreignis["daten"]["kunde"]["vorname"].GetString();
                                }
                                // Runs even without earlier events, so Tn.Vorname always ends up
                                // equal to Kundendaten.Vorname.
                                typ.BezugTn.Tn.Vorname = typ.BezugTn.Daten.Kundendaten.Vorname;
                                typ.RandomizedValueBag.Add("tn_vorname_checked", true);
                            }
                            return typ.BezugTn.Daten.Kundendaten.Vorname;
                        }

                        /// <summary>
                        /// Both copies are set because the getter returns Kundendaten.Vorname.
                        /// </summary>
                        public static void vorname(PossibleEreignis typ, string value)
                        {
                            typ.BezugTn.Tn.Vorname = value;
                            typ.BezugTn.Daten.Kundendaten.Vorname = value;
                        }

                        [Column("Zusatz", "Adresszusatz")]
                        public static string adressezusatz(PossibleEreignis typ)
                        {
                            if (!typ.RandomizedValueBag.ContainsKey("tn_zusatz_checked"))
                            {
                                // Any earlier event whose type is not AenderungAnsprechpartnerBA
                                // qualifies, and the first such event supplies the suffix.
                                if (typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                {
                                    typ.BezugTn.Tn.Zusatz = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"]
                                        .Select("ereignisneu",".")
                                        .Select("kundendaten","teilnehmerdaten")["adressezusatz"].GetString();
                                }
                                // The flag is added even when no event qualified, so Zusatz keeps
                                // its current value and is not looked up again.
                                typ.RandomizedValueBag.Add("tn_zusatz_checked", true);
                            }
                            return typ.BezugTn.Tn.Zusatz;
                        }

                        /// <summary>
                        /// Only Tn.Zusatz is written, which is the field the getter returns.
                        /// </summary>
                        public static void adressezusatz(PossibleEreignis typ, string value)
                        {
                            typ.BezugTn.Tn.Zusatz = value;
                        }
                    }
                }
            }
        }
    }
}
