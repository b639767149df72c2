/*
 * Reads and writes the participant's address supplement for a contact registration event. On the
 * first read for an event, it copies the value from earlier event data, then returns the stored
 * field.
 */
using Prism.Commands;
using BelveNor.EmawSim.Enumerationen;
using BelveNor.EmawSim.HelperClasses;
using BelveNor.EmawSim.ViewModels;
using System.Linq;
using System.Text;
using System.Xml.XPath;
using static BelveNor.EmawSim.Wizards.CreateEmawWizardHelper.KnownFields;

namespace BelveNor.EmawSim.Wizards.CreateEmawWizardHelper
{
    public partial class KnownFields
    {
        partial class emaw
        {
            public partial class ereignis
            {
                public partial class AnmeldungKontaktTyp : KnownFields.emaw.ereignis
                {

                    partial class kundendaten
                    {
                        [Column("Zusatz", "Adresszusatz")]
                        public static string adressezusatz(PossibleEreignis typ)
                        {
                            // The flag in RandomizedValueBag limits the copy from earlier events
                            // to one time, so later reads return the stored value, including
                            // values written by the setter.
                            if(!typ.RandomizedValueBag.ContainsKey("tn_zusatz_checked"))
                            { 
                               if(typ.VorherigeEreignisse.Any(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)))
                                {
                                    // The first earlier event whose kind isn't
                                    // AenderungAnsprechpartnerBA supplies the value, read from
                                    // that event's XML through the ereignisneu and kundendaten
                                    // selections.
                                    typ.BezugTn.Tn.Zusatz = typ.VorherigeEreignisse.First(e => e.EreignisArt != EmawTypAttribute.GetEmawArt(BAEreignisse.AenderungAnsprechpartnerBA)).GetXmlData().Root["ereignis"].Select("ereignisneu", ".").Select("kundendaten", "teilnehmerdaten")["adressezusatz"].GetString();
                                }
                                // The flag is set even when no earlier event matches, leaving
                                // Zusatz unchanged.
                                typ.RandomizedValueBag.Add("tn_zusatz_checked", true);
                            }
                            return typ.BezugTn.Tn.Zusatz;
                        }
                        /// <summary>
                        /// This doesn't set the flag, so a getter call made after this write can
                        /// still replace the value with data from an earlier event.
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
