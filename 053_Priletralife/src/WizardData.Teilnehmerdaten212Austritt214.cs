/*
 * Imports eMAW messages into a participant record held by ImportTnClass and its Teilnahmeverlauf:
 * schema-212 participant and contact data, plus schema-214 monthly attendance, exit reports (BvB,
 * BnF and generic) and contact registrations. Each 214 handler first sets the status of the
 * incoming Ereignisse. It then looks up the current registration through
 * customer.GetRegistrierung, using the message's Kunde, Maßnahme, Träger and Verfahrenszweig and
 * passing the Aufträge list by reference, and writes into that registration. The exit and contact
 * handlers index the first EmawDaten entry, and the exit handlers also the first
 * Massnahmeergebnisse and Qualifizierungsstufen entries, so these must already exist. The three
 * exit handlers share one status rule and look up Beendígungsgründe and Verbleibsgründe by eMAW
 * enum name.
 */
using Microsoft.Extensions.Logging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.EntityFrameworkCore;
using Microsoft.Win32;
using Priletra.connect.v100.Contract;
using Priletra.ai.Applications;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw214;
using Priletra.life.emawUi;
using Priletra.life.Types;
using System.ServiceModel;
using Priletra.life.data.EntityClasses;
using Priletra.life.SystemActionLog;
using Priletra.life.data.ValueTypeClasses;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Priletra.Resources;
using Priletra.life.Enumerations;
using Priletra.ai.IPS;
using Teilnehmer = Priletra.life.data.EntityClasses.Teilnehmer;
using Priletra.life.Aw;
using Raldero.Types.Enums;
using emaw212 = Priletra.emaw.Core.emaw212;

namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, System.ComponentModel.INotifyPropertyChanged
    {

        #region Import212

        /// <summary>
        /// Vorname and Nachname are assigned unconditionally, so a null value in the message is
        /// written through as null. An address entry is built when either adresse or kommunikation
        /// is present. Its second flag to CreateAdresse is true only when the message carries no
        /// betreuerdaten. The Betreuer entry passes false, true instead.
        /// </summary>
        private static void IntegrateTeilnehmerdatenTyp212(Teilnehmer Tn, Priletra.emaw.Core.emaw212.TeilnehmerdatenTyp Teilnehmerdaten, DateTime EreignisDatum)
        {
          

            Tn.Name.Vorname = Teilnehmerdaten.vorname;
            Tn.Name.Nachname = Teilnehmerdaten.name;

            if (Teilnehmerdaten.adresse != null || Teilnehmerdaten.kommunikation != null)
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.adresse, Teilnehmerdaten.kommunikation, EreignisDatum, true, Teilnehmerdaten.betreuerdaten == null? true:false, "Wohnort (Änderung)"));
                // The Zustellzusatz is written onto whatever entry is last in Tn.Adressen after
                // AddAdresse, and only when adressezusatz is non-empty. Without an adresse or
                // kommunikation block the zusatz is not stored at all.
                if (!String.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                {
                    // ändere Zustellzusatz
                    PersonenAdressen lastAdresse = Tn.Adressen.Last();
                    if (!String.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                    {
                        lastAdresse.Anschrift.Zustellzusatz = Teilnehmerdaten.adressezusatz;
                    }
                }

            }
            if (Teilnehmerdaten.betreuerdaten != null)
            {
                // betreuerkontakt is optional; without it the entry has no communication data and
                // no name.
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.betreuerdaten.adresse, Teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false,true, "Betreuer/Vormund (Änderung)", Teilnehmerdaten.betreuerdaten.betreuerkontakt));
            }
            // A null or empty number leaves both stored numbers unchanged rather than clearing
            // them.
            if (!String.IsNullOrEmpty(Teilnehmerdaten.sozialversicherungsnummer))
            {
                Tn.Infos.SVNr = Teilnehmerdaten.sozialversicherungsnummer;
                // Rentenversicherungsnummer nicht gesondert gepflegt, ist immer gleich
                Tn.Infos.Rentenversicherungsnummer = Teilnehmerdaten.sozialversicherungsnummer;
            }
        }

        /// <summary>
        /// Fills the BA contact person fields of the registration's first EmawDaten entry, which
        /// must exist. Anrede maps Frau and Herr to their text and any other value to an empty
        /// string.
        /// </summary>
        private static void IntegrateKontaktTyp212(Teilnahmeverlauf Tn, Priletra.emaw.Core.emaw212.KontaktTyp Kontakt)
        {
            TeilnehmerEmawDaten emawDaten = Tn.EmawDaten[0];

            emawDaten.ApAnrede = Kontakt.anrede == Priletra.emaw.Core.emaw212.AnredeTyp.Frau ? "Frau" : Kontakt.anrede == Priletra.emaw.Core.emaw212.AnredeTyp.Herr ? "Herr" : "";

            if (Kontakt.kommunikation != null)
            {
                // Telephone and e-mail are only touched when kommunikation is present, so a
                // contact without it keeps the previously stored values.
                emawDaten.ApTelefon = Kontakt.kommunikation.telefon;
                emawDaten.ApEMail = Kontakt.kommunikation.email;
            }

            // Null parts concatenate as empty strings and Trim removes the joining space: vorname
            // null and name "Muster" gives "Muster".
            emawDaten.ApName = (Kontakt.vorname + " " + Kontakt.name).Trim();
        }


        /// <summary>
        /// Records one month of attendance for the registration. GetRegistrierung is called with
        /// true as its last argument here, where the other handlers pass false. Item holds one of
        /// three day-array types, and each branch walks days 1 to DaysInMonth of jahr and Monat.
        /// Every day whose entry is not keinTermin is imported.
        /// </summary>
        private static void IntegrateEmawAnwesenheit214(IEmawData emaw, AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            Teilnahmeverlauf currentverlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, true);

            if (anwesenheit.Item != null)
            {
                if (anwesenheit.Item is AnwesenheitMonat28Oder29Typ)
                {
                    AnwesenheitMonat28Oder29Typ monat28o29 = anwesenheit.Item as AnwesenheitMonat28Oder29Typ;
                    // jahr is a string parsed with int.Parse, which throws on non-numeric text. A
                    // short tag array is tolerated: for February 2024 DaysInMonth gives 29, and if
                    // tag has only 28 entries, day 29 maps to null and is skipped. Entries beyond
                    // the month's length are never read.
                    for (int tag = 1; tag <= DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag++)
                    {
                        AnwesenheitTagTyp TagMit = monat28o29.tag.Length >= tag ? monat28o29.tag[tag - 1] : null;

                        if (TagMit != null)
                        {
                            if (TagMit.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                // SetAnwesenheitImport receives the XML enum description of the
                                // auspraegung and the calendar date built from jahr, Monat and the
                                // day number.
                                Anwesenheiten.SetAnwesenheitImport(currentverlauf, TagMit.auspraegung.GetXMLEnumDescription(true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                            }
                        }
                    }
                }
                else if (anwesenheit.Item is AnwesenheitMonat30Typ)
                {
                    AnwesenheitMonat30Typ monat30 = anwesenheit.Item as AnwesenheitMonat30Typ;
                    for (int tag = 1; tag <= DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag++)
                    {
                        AnwesenheitTagTyp TagMit = monat30.tag.Length >= tag ? monat30.tag[tag - 1] : null;
                        if (TagMit != null)
                        {
                            if (TagMit.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Anwesenheiten.SetAnwesenheitImport(currentverlauf, TagMit.auspraegung.GetXMLEnumDescription(true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                            }
                        }
                    }
                }
                else if (anwesenheit.Item is AnwesenheitMonat31Typ)
                {
                    AnwesenheitMonat31Typ monat31 = anwesenheit.Item as AnwesenheitMonat31Typ;
                    for (int tag = 1; tag <= DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); tag++)
                    {
                        AnwesenheitTagTyp TagMit = monat31.tag.Length >= tag ? monat31.tag[tag - 1] : null;

                        if (TagMit != null)
                        {
                            if (TagMit.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Anwesenheiten.SetAnwesenheitImport(currentverlauf, TagMit.auspraegung.GetXMLEnumDescription(true), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, tag), false);
                            }
                        }
                    }
                }
            }
            else
            {
                // Only a null Item reaches this throw; an Item of any other type passes all three
                // checks and imports nothing.
                throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
            }
        }

        /// <summary>
        /// Applies a BvB exit. It marks the customer as exited with the message's EreignisDatum and
        /// stores the event as a completed Austritt on the first EmawDaten. It then derives the new
        /// Teilnahmestatus, records the HSA exam outcome, and copies end reason, Verbleib, last day
        /// and notice into the registration.
        /// </summary>
        private static void IntegrateEmawAustrittBvb214(IEmawData emaw, AustrittBVBTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;

            Teilnahmeverlauf currentverlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge,DefinedTypes.none, false);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;

            currentverlauf.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            Teilnahmestatus statusneu;
            // Only regulaer and vorzeitigMassnahmezielvorzeitigerreicht count as Beendet; every
            // other beendigung value falls to Abgebrochen.
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                default:
                    statusneu = Teilnahmestatus.Abgebrochen;
                    break;
            }

            // A reached goal overrides the end reason. For example, beendigung Abbruch with
            // zielerreicht ja still ends as Beendet.
            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                statusneu = Teilnahmestatus.Beendet;
            }

            // HSAerworben adds a passed HSA exam and HSAangestrebtabernichterworben a failed one;
            // other hsaziel values add no exam result. Each call adds a new entry, so importing
            // the same message twice yields two results.
            if (austritt.hsaziel == HSAZielTyp.HSAerworben)
            {
                currentverlauf.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.bestanden });
            }
            else if (austritt.hsaziel == HSAZielTyp.HSAangestrebtabernichterworben)
            {
                currentverlauf.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtBestanden });

            }



            // HSAvorgesehen is true for every hsaziel except HSAnichtangestrebt, so both the
            // reached and the not-reached case count as planned.
            currentverlauf.Massnahmeziele.HSAvorgesehen = !(austritt.hsaziel == HSAZielTyp.HSAnichtangestrebt);


            // StatusSeit takes emaw.EreignisDatum, while the Austritt event above takes
            // NeuesEreignis.EreignisDatum.
            currentverlauf.Status = (int)statusneu;
            currentverlauf.StatusSeit = emaw.EreignisDatum;

            // Reasons are matched by the enum member name against TypEmaw. Single throws when no
            // row or more than one row has that name, and it does so after the status and flags
            // above have already been set.
            currentverlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            currentverlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();


            // Without letztertag, Bis keeps its current value.
            if (austritt.letztertag != null)
            {
                currentverlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }


            // Unlike the status, this flag follows zielerreicht alone. An Abbruch with
            // zielerreicht J is stored as Beendet with goal reached, and a regular end without J
            // is stored as Beendet with goal not reached.
            currentverlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == BooleanStringTyp.J;

            if (austritt.kuendigung != null)
            {
                // The notice text replaces any existing Bemerkungen of the first
                // Qualifizierungsstufe. ToShortDateString formats both dates in the current
                // culture.
                currentverlauf.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }

        /// <summary>
        /// Applies a BnF exit the same way as the BvB handler. It records the Abschlussprüfung
        /// outcome from ergebnisausbildung instead of an HSA result and leaves HSAvorgesehen
        /// untouched.
        /// </summary>
        private static void IntegrateEmawAustrittBnf214(IEmawData emaw, AustrittBNFTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;

            Teilnahmeverlauf currentverlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;

            currentverlauf.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            Teilnahmestatus statusneu;
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                default:
                    statusneu = Teilnahmestatus.Abgebrochen;
                    break;
            }

            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                statusneu = Teilnahmestatus.Beendet;
            }

            // Three ergebnisausbildung values map to bestanden, nichtBestanden and teilgenommen;
            // any other value adds no exam entry.
            if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlusserreicht)
            {
                currentverlauf.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.bestanden });
            }
            else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlussnichterreicht)
            {
                currentverlauf.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtBestanden });
            }
            else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet)
            {
                currentverlauf.Pruefungsergebnisse.Add(new Pruefungsergebnisse { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.teilgenommen });

            }



            currentverlauf.Status = (int)statusneu;
            currentverlauf.StatusSeit = emaw.EreignisDatum;

            // As in the BvB handler, Single throws unless exactly one reason row carries the enum
            // name.
            currentverlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            currentverlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();


            if (austritt.letztertag != null)
            {
                currentverlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }


            currentverlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == BooleanStringTyp.J;

            if (austritt.kuendigung != null)
            {
                currentverlauf.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }

        /// <summary>
        /// Handles an exit message without a programme-specific part. It uses the same flags,
        /// event, status rule and reason lookups as the BvB and BnF handlers, but adds no exam
        /// results and sets no HSA flag.
        /// </summary>
        private static void IntegrateEmawAustritt214(IEmawData emaw, AustrittTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;

            Teilnahmeverlauf currentverlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;

            currentverlauf.EmawDaten[0].Austritt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            Teilnahmestatus statusneu;
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    statusneu = Teilnahmestatus.Beendet;
                    break;
                default:
                    statusneu = Teilnahmestatus.Abgebrochen;
                    break;
            }

            // zielerreicht J turns any beendigung into Beendet here as well.
            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                statusneu = Teilnahmestatus.Beendet;
            }


            currentverlauf.Status = (int)statusneu;
            currentverlauf.StatusSeit = emaw.EreignisDatum;

            currentverlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            currentverlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();


            if (austritt.letztertag != null)
            {
                currentverlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            }


            currentverlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == BooleanStringTyp.J;

            if (austritt.kuendigung != null)
            {
                currentverlauf.Qualifizierungsstufen[0].Bemerkungen = "Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + " zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }


        /// <summary>
        /// Handles a contact registration. Unlike the exit and attendance handlers, it sets the
        /// event status to Recieved, not Processed. It flags the customer and stores a completed
        /// AnmeldungKontakt on the first EmawDaten, then merges the BA contact person and the
        /// customer data when present.
        /// </summary>
        private static void IntegrateEmawAnmeldungKontakt214(IEmawData emaw, AnmeldungKontaktTyp anmeldung, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {

            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Recieved;
            Teilnahmeverlauf currentverlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

            customer.AnmeldungKontakt = true;
            customer.AnmeldungKontaktAm = emaw.EreignisDatum;
            currentverlauf.EmawDaten[0].AnmeldungKontakt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            if (anmeldung.ansprechpartnerba != null)
            {
                // A missing ansprechpartnerba leaves the stored contact fields unchanged.
                IntegrateKontaktTyp214(currentverlauf, anmeldung.ansprechpartnerba);
            }

            if (anmeldung.kundendaten != null)
            {
                // Both the event's own date and the message's EreignisDatum are passed on.
                IntegrateKundeKontaktDatenTyp214(customer.Teilnehmer, currentverlauf, anmeldung.kundendaten, NeuesEreignis.EreignisDatum, emaw.EreignisDatum);
            }

        }
        #endregion
    }
}
