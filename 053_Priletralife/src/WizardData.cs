/*
 * Applies incoming schema-218 messages (monthly attendance, three kinds of exit and a contact
 * registration) to a participant's registration record and to the import customer object. Each
 * handler first sets the status of the incoming event, then gets the Teilnahmeverlauf from
 * customer.GetRegistrierung using the customer, measure, provider and procedure branch from the
 * emaw data, and passes the shared Aufträge list by reference. It then writes dates, flags,
 * statuses and results onto that record. The exit handlers turn the termination reason and the
 * goal-reached flag into a participation status, and look up reason IDs in the two static lists.
 * Those lists must be filled before any exit is processed.
 */
using DevExpress.Mvvm.Xpf;
using DevExpress.Utils.CommonDialogs;
using DevExpress.Utils.CommonDialogs.Internal;
using Raldero.Types.Enums;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.DataFunctions;
using Priletra.life.emawUi;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using System.Xml.Serialization;
using emaw218 = Priletra.emaw.Core.emaw218;

namespace Priletra.life
{
    public partial class WizardData : System.Windows.DependencyObject, IDisposable, INotifyPropertyChanged
    {
        private BackgroundWorker Worker;
        /// <summary>
        /// Static, so one data context is shared by every WizardData instance and by the static
        /// handlers.
        /// </summary>
        internal static Priletra.life.data.QlDataContext db;
        /// <summary>
        /// Termination reasons are matched by comparing TypEmaw with the enum member name of
        /// austritt.beendigung, so each name that can arrive must match exactly one entry, or the
        /// Single call in the exit handlers throws.
        /// </summary>
        private static List<Priletra.life.data.EntityClasses.Beendigungsgruende> Beendígungsgründe;
        /// <summary>
        /// Destination reasons are matched the same way, by comparing TypEmaw with the enum member
        /// name of austritt.verbleib.
        /// </summary>
        private static List<Priletra.life.data.EntityClasses.Verbleibsgruende> Verbleibsgründe;
        /// <summary>
        /// Writes one month of attendance by calling SetAnwesenheitImport for each day that has a
        /// recorded value. The event is marked Processed before any parsing, so a later exception
        /// leaves that status already set on the referenced event.
        /// </summary>
        private static void IntegrateEmawAnwesenheit218(IEmawData emaw, Priletra.emaw.Core.emaw218.AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // einlesen Anwesenheiten
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            // Passes true as the last argument, while every exit and contact handler passes false.
            Teilnahmeverlauf qv = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, true);

            // The three branches differ only in the concrete month type that is cast. Each one
            // reads the tag array and walks the days in the same way.
            if (anwesenheit.Item is Priletra.emaw.Core.emaw218.AnwesenheitMonat28Oder29Typ)
            {
                Priletra.emaw.Core.emaw218.AnwesenheitMonat28Oder29Typ monat = (Priletra.emaw.Core.emaw218.AnwesenheitMonat28Oder29Typ)anwesenheit.Item;
                Priletra.emaw.Core.emaw218.AnwesenheitTagTyp[] tage = monat.tag;
                // The loop bound comes from the calendar, not from the array length. For example,
                // jahr "2024" with Monat 2 gives 29 iterations. int.Parse throws if jahr is not
                // numeric, and DaysInMonth throws if Monat is outside 1 to 12.
                for (int tag = 1, loopTo = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag <= loopTo; tag++)
                {
                    // Day n reads index n-1. If the array is shorter than the month, the missing
                    // days become null and are skipped; a 28-element array in a 29-day February
                    // skips day 29. Elements beyond the month's length are never read.
                    Priletra.emaw.Core.emaw218.AnwesenheitTagTyp dat = tage.Length >= tag ? tage[tag - 1] : null;
                    if (dat is not null)
                    {
                        // Days marked keinTermin write nothing. For every other value, the XML
                        // enum description text of auspraegung is stored for that calendar date.
                        if (dat.auspraegung != Priletra.emaw.Core.emaw218.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(qv, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(dat.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                        }
                    }
                }
            }
            else if (anwesenheit.Item is Priletra.emaw.Core.emaw218.AnwesenheitMonat30Typ)
            {
                Priletra.emaw.Core.emaw218.AnwesenheitMonat30Typ monat = (Priletra.emaw.Core.emaw218.AnwesenheitMonat30Typ)anwesenheit.Item;
                Priletra.emaw.Core.emaw218.AnwesenheitTagTyp[] tage = monat.tag;
                for (int tag = 1, loopTo1 = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag <= loopTo1; tag++)
                {
                    Priletra.emaw.Core.emaw218.AnwesenheitTagTyp dat = tage.Length >= tag ? tage[tag - 1] : null;
                    if (dat is not null)
                    {
                        if (dat.auspraegung != Priletra.emaw.Core.emaw218.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(qv, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(dat.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                        }
                    }
                }
            }
            else if (anwesenheit.Item is Priletra.emaw.Core.emaw218.AnwesenheitMonat31Typ)
            {
                Priletra.emaw.Core.emaw218.AnwesenheitMonat31Typ monat = (Priletra.emaw.Core.emaw218.AnwesenheitMonat31Typ)anwesenheit.Item;
                Priletra.emaw.Core.emaw218.AnwesenheitTagTyp[] tage = monat.tag;
                for (int tag = 1, loopTo2 = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag <= loopTo2; tag++)
                {
                    Priletra.emaw.Core.emaw218.AnwesenheitTagTyp dat = tage.Length >= tag ? tage[tag - 1] : null;
                    if (dat is not null)
                    {
                        if (dat.auspraegung != Priletra.emaw.Core.emaw218.AnwesenheitAuspraegungTyp.keinTermin)
                        {
                            Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(qv, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(dat.auspraegung, true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                        }
                    }
                }
            }
            else
            {
                // Any other Item type stops the import with an exception, so no partial month is
                // written for an unknown month shape.
                throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
            }
        }

        /// <summary>
        /// Handles a BVB exit. It records the exit on the customer and the registration, sets the
        /// participation status, adds a HSA exam result and fills in the termination details.
        /// </summary>
        private static void IntegrateEmawAustrittBvb218(IEmawData emaw, Priletra.emaw.Core.emaw218.AustrittBVBTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            Teilnahmeverlauf qv = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            // Austritt
            customer.Austritt = true;
            // AustrittsmeldungAm takes its date from the emaw data, while the Ereignis record on
            // the next lines takes NeuesEreignis.EreignisDatum.
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // Assumes EmawDaten has at least one entry; index 0 throws on an empty list.
            qv.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // A regular end or an early end with the goal reached gives Beendet, and every other
            // termination gives Abgebrochen. A zielerreicht of J then overrides this to Beendet.
            // For example, an aborted termination with zielerreicht J still ends as Beendet.
            Raldero.Types.Enums.Teilnahmestatus qvStati;
            if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.regulaer)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Abgebrochen;
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;

            // Each call adds a new exam entry with no duplicate check, so processing the same exit
            // twice adds two HSA results. A HSA goal that was not pursued adds none.
            if (austritt.hsaziel == Priletra.emaw.Core.emaw218.HSAZielTyp.HSAerworben)
            {
                // Prüfung der HSA in den Status bestanden versetzen
                qv.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = Convert.ToInt32(Raldero.Types.Enums.Prüfungsstatus.bestanden) });
            }
            else if (austritt.hsaziel == Priletra.emaw.Core.emaw218.HSAZielTyp.HSAangestrebtabernichterworben)
            {
                // Prüfung der HSA in den Status nicht bestanden versetzen
                qv.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = Convert.ToInt32(Raldero.Types.Enums.Prüfungsstatus.nichtBestanden) });
            }

            // Hauptschulabschluss
            qv.Massnahmeziele.HSAvorgesehen = austritt.hsaziel != Priletra.emaw.Core.emaw218.HSAZielTyp.HSAnichtangestrebt;

            // ProgStat setzen
            qv.Status = Convert.ToInt32(qvStati);
            // StatusSeit is taken from the emaw event date, not from NeuesEreignis.
            qv.StatusSeit = emaw.EreignisDatum;

            // Durchführungsinformationen
            qv.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // First() throws if Massnahmeergebnisse is empty. The Single() calls on this line and
            // the one above throw when zero or more than one reason matches.
            qv.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            // When letztertag is absent, the existing end date of the first qualification stage is
            // left unchanged.
            if (austritt.letztertag is not null)
                qv.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            // This flag depends only on zielerreicht, even when the termination reason is not
            // regular.
            qv.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J;
            // The notice of termination replaces any existing Bemerkungen text. Both dates are
            // formatted with the current culture's short date pattern.
            if (austritt.kuendigung is not null)
                qv.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }
        /// <summary>
        /// Handles a BNF exit. It follows the BVB flow, but the exam result comes from
        /// ergebnisausbildung and HSAvorgesehen is not touched.
        /// </summary>
        private static void IntegrateEmawAustrittBnf218(IEmawData emaw, Priletra.emaw.Core.emaw218.AustrittBNFTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            Teilnahmeverlauf qv = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            // Austritt
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            qv.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            Raldero.Types.Enums.Teilnahmestatus qvStati;
            if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.regulaer)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Abgebrochen;
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;

            // Three outcomes each add one final-exam entry, as passed, failed or did not take
            // part. Any other value adds no exam result.
            if (austritt.ergebnisausbildung == Priletra.emaw.Core.emaw218.ErgebnisAusbildungTyp.Abschlusserreicht)
            {
                qv.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = Convert.ToInt32(Raldero.Types.Enums.Prüfungsstatus.bestanden) });
            }
            else if (austritt.ergebnisausbildung == Priletra.emaw.Core.emaw218.ErgebnisAusbildungTyp.Abschlussnichterreicht)
            {
                qv.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = Convert.ToInt32(Raldero.Types.Enums.Prüfungsstatus.nichtBestanden) });
            }
            else if (austritt.ergebnisausbildung == Priletra.emaw.Core.emaw218.ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet)
            {
                qv.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = Convert.ToInt32(Raldero.Types.Enums.Prüfungsstatus.nichtTeilgenommen) });
            }

            // ProgStat setzen
            qv.Status = Convert.ToInt32(qvStati);
            qv.StatusSeit = emaw.EreignisDatum;

            // Durchführungsinformationen
            qv.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // Uses the same lookups as the BVB exit, so the same single-match rule applies to both
            // reason lists.
            qv.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            // A missing letztertag keeps the existing end date of the first qualification stage.
            if (austritt.letztertag is not null)
                qv.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            qv.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J;
            if (austritt.kuendigung is not null)
                qv.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }
        /// <summary>
        /// Handles a general exit. It follows the same status and reason logic as the BVB and BNF
        /// exits but records no exam result.
        /// </summary>
        private static void IntegrateEmawAustritt218(IEmawData emaw, Priletra.emaw.Core.emaw218.AustrittTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            Teilnahmeverlauf qv = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            // Austritt
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            qv.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            Raldero.Types.Enums.Teilnahmestatus qvStati;
            if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.regulaer)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else if (austritt.beendigung == Priletra.emaw.Core.emaw218.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            else
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Abgebrochen;
            // A zielerreicht of J overrides an Abgebrochen status derived from the termination
            // reason.
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J)
                qvStati = Raldero.Types.Enums.Teilnahmestatus.Beendet;

            // ProgStat setzen
            qv.Status = Convert.ToInt32(qvStati);
            qv.StatusSeit = emaw.EreignisDatum;

            // Durchführungsinformationen
            qv.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // Throws when a verbleib or beendigung name has no single match in the static lists.
            qv.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            if (austritt.letztertag is not null)
                qv.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            qv.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw218.BooleanStringTyp.J;
            // Overwrites Bemerkungen with the notice dates whenever a notice of termination is
            // present.
            if (austritt.kuendigung is not null)
                qv.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
        }

        /// <summary>
        /// Handles a contact registration. The event is marked OK here rather than Processed, and
        /// no status or dates on the registration are changed.
        /// </summary>
        private static void IntegrateEmawAnmeldungKontakt218(IEmawData emaw, Priletra.emaw.Core.emaw218.AnmeldungKontaktTyp anmeldung, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Kontaktdaten einlesen
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.OK;
            Teilnahmeverlauf qv = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            // Kontakt
            customer.AnmeldungKontakt = true;
            customer.AnmeldungKontaktAm = emaw.EreignisDatum;
            // Assumes at least one EmawDaten entry, as the exit handlers do.
            qv.EmawDaten[0].AnmeldungKontakt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // Both parts of the message are optional, and each is integrated only when present.
            // The customer data step also receives the participant plus both the new event's date
            // and the emaw event date.
            if (anmeldung.ansprechpartnerba is not null)
                IntegrateKontaktTyp218(qv, anmeldung.ansprechpartnerba);
            if (anmeldung.kundendaten is not null)
                IntegrateKundeKontaktDatenTyp218(customer.Teilnehmer, qv, anmeldung.kundendaten, NeuesEreignis.EreignisDatum, emaw.EreignisDatum);
        }
    }
}
