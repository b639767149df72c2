/*
 * Applies parsed emaw exit and contact-registration messages to an imported participant and one of
 * its registrations. Each method sets a status code on the passed event and fetches the
 * registration through customer.GetRegistrierung, which also receives the order list by ref. It
 * then sets flags on the customer, records the event in the first EmawDaten entry and copies
 * message fields onto the registration. The three exit variants share the same status derivation,
 * the same reason lookups in Beendígungsgründe and Verbleibsgründe, and the same date and notice
 * handling. The BVB variant adds an HSA exam result and a planned-HSA flag, and the BNF variant
 * adds a training exam result.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Raldero.Types.ValueTypes;
using Raldero.Types.Enums;
using DevExpress.Mvvm;
using DevExpress.Mvvm.POCO;
using Ql.Persistence.EF;
using Priletra.emaw.Core.emaw212;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.ai.Applications;
using Priletra.ai.Contracts;
using Priletra.ai.Models;
using Priletra.life.emawUi;
using Priletra.life.Types;
using emaw212 = Priletra.emaw.Core.emaw212;

namespace Priletra.life
{
    public partial class WizardData : System.Windows.DependencyObject, IDisposable, INotifyPropertyChanged
    {
        #region … Integration …

        /// <summary>
        /// Maps a BVB exit message onto the customer and registration and sets the event status to
        /// 13, without saving anything itself.
        /// </summary>
        private static void IntegrateEmawAustrittBvb212(IEmawData emaw, AustrittBVBTyp austritt,
            ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = 13;
            var ereignis = NeuesEreignis;
            // Aufträge is passed by ref so GetRegistrierung can change the caller's list; the
            // registration it returns is changed in place below.
            var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger,
                emaw.Verfahrenszweig, ref Aufträge);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // Requires at least one EmawDaten entry. Index 0 is overwritten, so a second exit for
            // the same registration replaces the earlier Ereignis.
            registrierung.EmawDaten[0].Austritt = new Ereignis()
            {
                Datum = ereignis.EreignisDatum,
                ID = ereignis.EreignisID,
                Erledigt = true
            };
            // A regular end or an early end with the goal reached gives Beendet, and any other
            // beendigung gives Abgebrochen.
            Teilnahmestatus neuerStatus;
            if (austritt.beendigung == BeendigungTyp.regulaer) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else if (austritt.beendigung == BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else {
                neuerStatus = Teilnahmestatus.Abgebrochen;
            }
            // A reached goal overrides the derived status: a beendigung outside the two above with
            // zielerreicht J still ends as Beendet.
            if (austritt.zielerreicht == BooleanStringTyp.J) {
                neuerStatus = Teilnahmestatus.Beendet;
            }

            // Only the two HSA outcomes add an exam result, with Pruefungsart 1 and Status 4 or 3.
            // Other values add none, and each run appends, so the same message processed twice
            // adds two entries.
            if (austritt.hsaziel == HSAZielTyp.HSAerworben) {
                registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() {
                    Pruefungsart = 1, Status = 4});
            } else if (austritt.hsaziel == HSAZielTyp.HSAangestrebtabernichterworben) {
                registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() {
                    Pruefungsart = 1, Status = 3});
            }



            // True for every hsaziel except HSAnichtangestrebt, including the case where HSA was
            // aimed for but not obtained.
            registrierung.Massnahmeziele.HSAvorgesehen = (austritt.hsaziel != HSAZielTyp.HSAnichtangestrebt);
            registrierung.Status = (int)neuerStatus;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // Single() throws unless exactly one lookup entry has TypEmaw equal to the enum's
            // name, so every BeendigungTyp value needs exactly one row. First() needs at least one
            // Massnahmeergebnis.
            registrierung.Massnahmeergebnisse.First().BeendigungsgrundID =
                Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // Same exactly-one rule for verbleib against the Verbleibsgründe lookup.
            registrierung.Massnahmeergebnisse.First().VerbleibsgrundID =
                Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

            // Without a last day, the existing end of the real period is kept unchanged.
            if (austritt.letztertag != null) {
                registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }

            registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht =
                (austritt.zielerreicht == BooleanStringTyp.J);

            // Overwrites any earlier remark with a German notice. Both dates are formatted with
            // ToShortDateString and so follow the current culture.
            if (austritt.kuendigung != null) {
                registrierung.Qualifizierungsstufen[0].Bemerkungen =
                    "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " +
                    austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }


        /// <summary>
        /// Maps a BNF exit message. It matches the BVB variant except that the exam result comes
        /// from ergebnisausbildung, and no HSA flag is set.
        /// </summary>
        private static void IntegrateEmawAustrittBnf212(IEmawData emaw, AustrittBNFTyp austritt,
            ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = 13;
            var ereignis = NeuesEreignis;
            var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger,
                emaw.Verfahrenszweig, ref Aufträge);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            registrierung.EmawDaten[0].Austritt = new Ereignis()
            {
                Datum = ereignis.EreignisDatum,
                ID = ereignis.EreignisID,
                Erledigt = true
            };
            Teilnahmestatus neuerStatus;
            if (austritt.beendigung == BeendigungTyp.regulaer) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else if (austritt.beendigung == BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else {
                neuerStatus = Teilnahmestatus.Abgebrochen;
            }
            if (austritt.zielerreicht == BooleanStringTyp.J) {
                neuerStatus = Teilnahmestatus.Beendet;
            }

            // All three cases use Pruefungsart 5: Abschlusserreicht gives Status 3,
            // Abschlussnichterreicht gives Status 4, and TeilnahmevorAbschlusspruefungbeendet
            // gives Status 2. Any other value adds nothing.
            if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlusserreicht) {
                registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() {
                    Pruefungsart = 5, Status = 3});
            } else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlussnichterreicht) {
                registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() {
                    Pruefungsart = 5, Status = 4});
            } else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet) {
                registrierung.Pruefungsergebnisse.Add(new Pruefungsergebnisse() {
                    Pruefungsart = 5, Status = 2});
            }

            // Status is stored as the enum's integer value, with the event date as the date since
            // which it holds.
            registrierung.Status = (int)neuerStatus;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // Throws from Single() unless exactly one reason row matches the beendigung name.
            registrierung.Massnahmeergebnisse.First().BeendigungsgrundID =
                Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            registrierung.Massnahmeergebnisse.First().VerbleibsgrundID =
                Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

            // The real period's end is changed only when the message carries a last day.
            if (austritt.letztertag != null) {
                registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }

            registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht =
                (austritt.zielerreicht == BooleanStringTyp.J);

            // The remark is replaced, not appended to, whenever a notice of termination is
            // present.
            if (austritt.kuendigung != null) {
                registrierung.Qualifizierungsstufen[0].Bemerkungen =
                    "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " +
                    austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }




        /// <summary>
        /// Maps a plain exit message with only the shared exit steps: no exam result and no HSA
        /// flag.
        /// </summary>
        private static void IntegrateEmawAustritt212(IEmawData emaw, AustrittTyp austritt, ref ImportTnClass customer,
            ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = 13;
            var ereignis = NeuesEreignis;
            var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger,
                emaw.Verfahrenszweig, ref Aufträge);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            registrierung.EmawDaten[0].Austritt = new Ereignis()
            {
                Datum = ereignis.EreignisDatum,
                ID = ereignis.EreignisID,
                Erledigt = true
            };
            // Same derivation as the other exit variants; zielerreicht J wins over any beendigung.
            Teilnahmestatus neuerStatus;
            if (austritt.beendigung == BeendigungTyp.regulaer) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else if (austritt.beendigung == BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht) {
                neuerStatus = Teilnahmestatus.Beendet;
            } else {
                neuerStatus = Teilnahmestatus.Abgebrochen;
            }
            if (austritt.zielerreicht == BooleanStringTyp.J) {
                neuerStatus = Teilnahmestatus.Beendet;
            }

            registrierung.Status = (int)neuerStatus;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // Like the variants above, this needs exactly one matching row per lookup and at least
            // one Massnahmeergebnis.
            registrierung.Massnahmeergebnisse.First().BeendigungsgrundID =
                Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            registrierung.Massnahmeergebnisse.First().VerbleibsgrundID =
                Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();

            // Qualifizierungsstufen must have at least one entry for this and the remark below.
            if (austritt.letztertag != null) {
                registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }

            registrierung.Massnahmeergebnisse.First().MassnahmzielErreicht =
                (austritt.zielerreicht == BooleanStringTyp.J);

            if (austritt.kuendigung != null) {
                registrierung.Qualifizierungsstufen[0].Bemerkungen =
                    "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " +
                    austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }

        /// <summary>
        /// Maps a contact-registration message. It sets event status 2 and the customer's contact
        /// flags, but leaves the registration's status and results unchanged.
        /// </summary>
        private static void IntegrateEmawAnmeldungKontakt212(IEmawData emaw, AnmeldungKontaktTyp anmeldung,
            ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = 2;
            var ereignis = NeuesEreignis;
            var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger,
                emaw.Verfahrenszweig, ref Aufträge);

            customer.AnmeldungKontakt = true;
            customer.AnmeldungKontaktAm = emaw.EreignisDatum;
            // Recorded in the AnmeldungKontakt slot of the first EmawDaten entry, so it does not
            // disturb an exit already stored in the same entry.
            registrierung.EmawDaten[0].AnmeldungKontakt = new Ereignis()
            {
                Datum = ereignis.EreignisDatum,
                ID = ereignis.EreignisID,
                Erledigt = true
            };

            // The contact person is merged only when the message carries one, and the helper
            // receives the registration to write into.
            if (anmeldung.ansprechpartnerba != null) {
                WizardData.IntegrateKontaktTyp212(registrierung, anmeldung.ansprechpartnerba);
            }

            // Customer contact data go to the participant and the registration, together with both
            // the new event's date and the message's event date.
            if (anmeldung.kundendaten != null) {
                WizardData.IntegrateKundeKontaktDatenTyp212(customer.Teilnehmer, registrierung, anmeldung.kundendaten,
                    NeuesEreignis.EreignisDatum, emaw.EreignisDatum);
            }
        }

        #endregion
    }
}
