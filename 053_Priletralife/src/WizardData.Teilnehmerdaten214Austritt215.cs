/*
 * Maps imported emaw messages of schema versions 214 and 215 onto a participant's entities:
 * personal data, addresses, contact person, monthly attendance, exit reports for three kinds of
 * measure, and a contact registration. Each 215 method first sets the status of the incoming event
 * and then calls customer.GetRegistrierung with the emaw keys to get the registration it writes
 * into, so that call has to come before any access to registration. The three exit methods set the
 * customer's exit flags, store an Ereignis built from the event's date and ID, derive a
 * participation status from the ending code and the goal flag, and look up ending and whereabouts
 * IDs by enum member name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Priletra.emaw.Core.emaw215;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawUi;
using emaw214 = Priletra.emaw.Core.emaw214;

namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        #region Methods for own kind of import

        #region IntegrateTeilnehmerdatenTyp214
        /// <summary>
        /// IntegrateTeilnehmerdatenTyp
        /// </summary>
        /// <param name="Tn">Teilnehmerentität</param>
        /// <param name="Teilnehmerdaten">Importierte Teilnehmerdaten</param>
        private static void IntegrateTeilnehmerdatenTyp214(Teilnehmer Tn, emaw214.TeilnehmerdatenTyp Teilnehmerdaten, DateTime EreignisDatum)
        {
            //Teilnehmer
            Tn.Name.Vorname = Teilnehmerdaten.vorname;
            // The name is overwritten with the imported values whatever they are, so a missing
            // vorname or name replaces the stored one; the other fields below are only touched
            // when their source is present.
            Tn.Name.Nachname = Teilnehmerdaten.name;
            //Abgeschlossen da Änderung aus emaw
            if (Teilnehmerdaten.adresse != null || Teilnehmerdaten.kommunikation != null)
            {
                // One new address entry is built from address and communication together, so
                // either block alone is enough to create it. The fifth argument is true only when
                // the record carries no Betreuer data, while the Betreuer entry below passes
                // false, true.
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.adresse, Teilnehmerdaten.kommunikation, EreignisDatum, true, Teilnehmerdaten.betreuerdaten == null, @"Wohnort (Änderung)", null));
                if (!String.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                {
                    // Last() picks the final entry of Tn.Adressen after AddAdresse ran. Because
                    // this sits inside the address branch, a Zustellzusatz that arrives without
                    // address or communication data is dropped.
                    var ad = Tn.Adressen.Last();
                    if (!String.IsNullOrEmpty(Teilnehmerdaten.adressezusatz)) ad.Anschrift.Zustellzusatz = Teilnehmerdaten.adressezusatz;
                }
            }
            // Adds a second address entry for the Betreuer, independent of whether the
            // participant's own address block was present, so one import can add zero, one or two
            // entries.
            if (Teilnehmerdaten.betreuerdaten != null)
            {
                // betreuerkontakt is optional; without it the entry has no communication data and
                // no name.
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.betreuerdaten.adresse, Teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, @"Betreuer/Vormund (Änderung)", Teilnehmerdaten.betreuerdaten.betreuerkontakt));
            }
            // A null or empty number leaves both stored numbers untouched instead of clearing
            // them.
            if (!String.IsNullOrEmpty(Teilnehmerdaten.sozialversicherungsnummer))
            {
                // The same imported value is written to both SVNr and Rentenversicherungsnummer,
                // so the two fields stay equal after an import.
                Tn.Infos.SVNr = Teilnehmerdaten.sozialversicherungsnummer;
                Tn.Infos.Rentenversicherungsnummer = Teilnehmerdaten.sozialversicherungsnummer;
            }
        }
        #endregion

        /// <summary>
        /// Ansprechpartner auslesen
        /// </summary>
        /// <param name="Tn"></param>
        /// <param name="Kontakt"></param>
        private static void IntegrateKontaktTyp214(Teilnahmeverlauf Tn, emaw214.KontaktTyp Kontakt)
        {
            // Only the first EmawDaten entry is filled; an empty collection makes this indexer
            // throw before any field is set.
            var d = Tn.EmawDaten[0];
            // Frau and Herr map to their German salutation; any other AnredeTyp value gives an
            // empty string rather than null.
            d.ApAnrede = Kontakt.anrede == emaw214.AnredeTyp.Frau ? "Frau" : (Kontakt.anrede == emaw214.AnredeTyp.Herr ? "Herr" : "");
            if (Kontakt.kommunikation != null)
            {
                // Phone and e-mail are copied as they are, including null, and the existing values
                // stay in place when no kommunikation block is sent.
                d.ApTelefon = Kontakt.kommunikation.telefon;
                d.ApEMail = Kontakt.kommunikation.email;
            }
            // Trim removes the separator when one part is missing: with vorname null and name "X"
            // the concatenation is " X" and the stored name is "X"; with both null the result is
            // an empty string.
            d.ApName = (Kontakt.vorname + " " + Kontakt.name).Trim();
        }
        #endregion

        #region Methods for 2015
        #region IntegrateEmawAnwesenheit215
        /// <summary>
        /// Anwesenheiten importieren
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="anwesenheit"></param>
        /// <param name="customer"></param>
        /// <param name="NeuesEreignis"></param>
        /// <param name="Aufträge"></param>
        private static void IntegrateEmawAnwesenheit215(IEmawData emaw, AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Attendance imports mark the event INACTIVE before anything else, so the status is
            // already changed if a later step throws.
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.INACTIVE;
            // Unlike the exit and contact methods, this call passes DefinedTypes.none and true as
            // extra arguments; Aufträge is handed on by reference so GetRegistrierung works on the
            // caller's list variable.
            var registration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, true);
            // A null Item means the month could not be read and ends in the exception below; an
            // Item of any other type passes through without recording anything.
            if (anwesenheit.Item != null)
            {
                // The three branches below share the same body; the runtime type only decides
                // which tag array is read.
                if (anwesenheit.Item is AnwesenheitMonat28Oder29Typ t31)
                {
                    var tage = t31.tag;
                    // The loop bound comes from the real calendar month, not from the Item type.
                    // Int32.Parse throws on a non-numeric jahr and DaysInMonth throws for a Monat
                    // outside 1 to 12. Example: February in a leap year gives 29 days, so with a
                    // 28-entry array day 29 gets null and is skipped.
                    for (int t = 1; t <= DateTime.DaysInMonth(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat); t++)
                    {
                        // Days past the end of the array are treated as missing rather than
                        // indexing out of range.
                        var tag = tage.Length >= t ? tage[t - 1] : null;
                        if (tag != null)
                        {
                            // Days marked keinTermin are skipped, so no attendance is written for
                            // them.
                            if (tag.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                // The auspraegung is passed as its XML enum description text
                                // together with the date built from jahr, Monat and the loop day
                                // t.
                                Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(registration, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat, t), false);
                            }
                        }
                    }
                }
                else if (anwesenheit.Item is AnwesenheitMonat30Typ t30)
                {
                    // Same handling as above, reading the tag array of the 30-day variant.
                    var tage = t30.tag;
                    for (int t = 1; t <= DateTime.DaysInMonth(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat); t++)
                    {
                        var tag = tage.Length >= t ? tage[t - 1] : null;
                        if (tag != null)
                        {
                            if (tag.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(registration, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat, t), false);
                            }
                        }
                    }
                }
                else if (anwesenheit.Item is AnwesenheitMonat31Typ t31a)
                {
                    // Same handling as above, reading the tag array of the 31-day variant.
                    var tage = t31a.tag;
                    for (int t = 1; t <= DateTime.DaysInMonth(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat); t++)
                    {
                        var tag = tage.Length >= t ? tage[t - 1] : null;
                        if (tag != null)
                        {
                            if (tag.auspraegung != AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Priletra.life.Aw.Anwesenheiten.SetAnwesenheitImport(registration, Priletra.life.Enumerations.EnumFunctions.GetXMLEnumDescription(tag.auspraegung, true), new DateTime(Int32.Parse(anwesenheit.jahr), anwesenheit.Monat, t), false);
                            }
                        }
                    }
                }
            }
            else
            {
                // Thrown only when Item is null; the event status set above remains INACTIVE.
                throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
            }
        }

        #endregion
        #region IntegrateEmawAustrittBvb215
        /// <summary>
        /// Tritslogik für BvB
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="austritt"></param>
        /// <param name="customer"></param>
        /// <param name="NeuesEreignis"></param>
        private static void IntegrateEmawAustrittBvb215(IEmawData emaw, AustrittBVBTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Nehmerdaten auslesen
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.INACTIVE;
            // The registration has to be fetched first, because everything below writes into it.
            var registration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            //Austritt
            customer.Austritt = true;
            // The exit is recorded both on the customer flags, dated with emaw.EreignisDatum, and
            // on the registration's first EmawDaten entry.
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // The stored Ereignis takes date and ID from NeuesEreignis, not from emaw, and is
            // marked as done.
            registration.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis()
                {
                    Datum = NeuesEreignis.EreignisDatum,
                    ID = NeuesEreignis.EreignisID,
                    Erledigt = true
                };
            //Ohne Beendigungsgrund wird der Status Inaktiv
            Raldero.Types.Enums.Teilnahmestatus status;
            // Only a regular ending or personal impossibility count as Beendet; every other code,
            // including unknown ones, gives INACTIVE_ENDED unless the goal was reached.
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                default:
                    status = Raldero.Types.Enums.Teilnahmestatus.INACTIVE_ENDED;
                    break;
            }
            // A reached goal overrides the ending reason, so an exit that would otherwise be
            // INACTIVE_ENDED is still stored as Beendet.
            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                // Example: beendigung of any code other than the two cases above first gives
                // INACTIVE_ENDED, and with zielerreicht J this line turns it into Beendet.
                status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            }
            // HSAerworben adds a passed HSA exam and HSAangestrebtabernichterworben a failed one;
            // any other hsaziel value adds no exam entry.
            if (austritt.hsaziel == HSAZielTyp.HSAerworben)
            {
                //Das ist etwas illegal, da hier ein Eintrag für eine noch nicht
                //beendete Ausbildung eingetragen wird, die Tn aber als predendet markiert wurde.
                registration.Pruefungsergebnisse.Add(new Pruefungsergebnisse()
                    {
                        Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung,
                        Status = (int)Raldero.Types.Enums.Prüfungsstatus.bestanden
                    });
            }
            else if (austritt.hsaziel == HSAZielTyp.HSAangestrebtabernichterworben)
            {
                registration.Pruefungsergebnisse.Add(new Pruefungsergebnisse()
                    {
                        Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung,
                        Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtBestanden
                    });
            }
            // True for every hsaziel except HSAnichtangestrebt, including the case where the HSA
            // was already acquired.
            registration.Massnahmeziele.HSAvorgesehen = austritt.hsaziel != HSAZielTyp.HSAnichtangestrebt;
            // The status is written only after the exam entries, and StatusSeit takes the emaw
            // event date.
            registration.Status = (int)status;
            registration.StatusSeit = emaw.EreignisDatum;
            // Beendígungsgründe is matched by TypEmaw against the enum member name from ToString.
            // Single throws when no entry or more than one entry matches, which aborts the import
            // after the fields above were already changed.
            registration.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // Same lookup for the whereabouts code in Verbleibsgründe, with the same
            // zero-or-duplicate behaviour.
            registration.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            // Without letztertag the end of the real period on the first Qualifizierungsstufe
            // keeps its previous value.
            if (austritt.letztertag != null)
                registration.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            // Only J counts as reached; every other value of zielerreicht stores false.
            registration.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == BooleanStringTyp.J);
            if (austritt.kuendigung != null)
            {
                // Bemerkungen is replaced, not appended to, and both dates are formatted with the
                // current culture's short date pattern.
                registration.Qualifizierungsstufen[0].Bemerkungen = @"Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + @" zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }
        #endregion
        #region IntegrateEmawAustrittBnf215
        /// <summary>
        /// Austrittsmeldung für BnF kopieren
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="austritt"></param>
        /// <param name="customer"></param>
        /// <param name="NeuesEreignis"></param>
        private static void IntegrateEmawAustrittBnf215(IEmawData emaw, AustrittBNFTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Nehmerdaten auslesen
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.INACTIVE;
            // Same sequence as the BvB exit: the event turns INACTIVE and the registration is
            // fetched before any write.
            var registration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            //Austritt
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // The Ereignis keeps the event's own date and ID and is stored as done.
            registration.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis()
            {
                Datum = NeuesEreignis.EreignisDatum,
                ID = NeuesEreignis.EreignisID,
                Erledigt = true
            };
            Raldero.Types.Enums.Teilnahmestatus status;
            // Regular ending and early reached goal give Beendet; every other code gives
            // INACTIVE_ENDED.
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                default:
                    status = Raldero.Types.Enums.Teilnahmestatus.INACTIVE_ENDED;
                    break;
            }
            // A reached goal overrides the ending code, so an early drop-out with zielerreicht J
            // still ends up as Beendet.
            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            }
            // Each of the three training results adds one final-exam entry: not reached gives
            // nichtBestanden, reached gives bestanden, and leaving before the exam gives
            // nichtTeilgenommen. Any other value adds nothing.
            if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlussnichterreicht)
            {
                //Das ist etwas illegal, da hier ein Eintrag für eine noch nicht
                //beendete Ausbildung eingetragen wird, die Tn aber als beendet markiert wurde.
                registration.Pruefungsergebnisse.Add(new Pruefungsergebnisse()
                {
                    Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung,
                    Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtBestanden
                });
            }
            else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.Abschlusserreicht)
            {
                registration.Pruefungsergebnisse.Add(new Pruefungsergebnisse()
                {
                    Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung,
                    Status = (int)Raldero.Types.Enums.Prüfungsstatus.bestanden
                });
            }
            else if (austritt.ergebnisausbildung == ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet)
            {
                registration.Pruefungsergebnisse.Add(new Pruefungsergebnisse()
                {
                    Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.Abschlussprüfung,
                    Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtTeilgenommen
                });
            }
            // Status and StatusSeit are set after the exam entries were added.
            registration.Status = (int)status;
            registration.StatusSeit = emaw.EreignisDatum;
            // Single throws when the ending code maps to zero or several Beendígungsgründe
            // entries.
            registration.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            // The whereabouts code needs exactly one matching entry in Verbleibsgründe.
            registration.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            if (austritt.letztertag != null)
                registration.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            registration.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == BooleanStringTyp.J);
            if (austritt.kuendigung != null)
            {
                // Any earlier remark on the first Qualifizierungsstufe is overwritten by the
                // termination text.
                registration.Qualifizierungsstufen[0].Bemerkungen = @"Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + @" zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }
        #endregion
        #region IntegrateEmawAustritt215
        /// <summary>
        /// Austritt für  Abswith
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="austritt"></param>
        /// <param name="customer"></param>
        /// <param name="NeuesEreignis"></param>
        private static void IntegrateEmawAustritt215(IEmawData emaw, AustrittTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Nehmerdaten auslesen
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.INACTIVE;
            // General exit without exam data: status INACTIVE, registration fetched first.
            var registration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            //Austritt
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // Stored on the first EmawDaten entry with the event's date and ID and marked as done.
            registration.EmawDaten[0].Austritt = new Priletra.life.data.ValueTypeClasses.Ereignis()
            {
                Datum = NeuesEreignis.EreignisDatum,
                ID = NeuesEreignis.EreignisID,
                Erledigt = true
            };
            Raldero.Types.Enums.Teilnahmestatus status;
            // The same mapping as for BvB and BnF: only the two cases listed give Beendet.
            switch (austritt.beendigung)
            {
                case BeendigungTyp.regulaer:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                case BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht:
                    status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
                    break;
                default:
                    status = Raldero.Types.Enums.Teilnahmestatus.INACTIVE_ENDED;
                    break;
            }
            // zielerreicht J forces Beendet even for an ending code that gave INACTIVE_ENDED.
            if (austritt.zielerreicht == BooleanStringTyp.J)
            {
                status = Raldero.Types.Enums.Teilnahmestatus.Beendet;
            }
            // This variant adds no exam results; it only writes status, ending and whereabouts
            // data, the end date and the termination remark.
            registration.Status = (int)status;
            registration.StatusSeit = emaw.EreignisDatum;
            // Both lookups throw when the enum name does not match exactly one TypEmaw entry.
            registration.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            registration.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            if (austritt.letztertag != null)
                registration.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            // False for every value except J.
            registration.Massnahmeergebnisse.First().MassnahmzielErreicht = (austritt.zielerreicht == BooleanStringTyp.J);
            if (austritt.kuendigung != null)
            {
                // Replaces Bemerkungen on the first stage with the formatted termination and
                // leaving dates.
                registration.Qualifizierungsstufen[0].Bemerkungen = @"Kündigung am " + austritt.kuendigung.kuendigungam.ToDate().ToShortDateString() + @" zum " + austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString();
            }
        }
        #endregion
        #region IntegrateEmawAnmeldungKontakt215
        /// <summary>
        /// Anmeldungdaten für BvB kopieren
        /// </summary>
        /// <param name="emaw"></param>
        /// <param name="anmeldung"></param>
        /// <param name="customer"></param>
        /// <param name="NeuesEreignis"></param>
        private static void IntegrateEmawAnmeldungKontakt215(IEmawData emaw, AnmeldungKontaktTyp anmeldung, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            // Nehmerdaten auslesen
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.ACTIVE;
            // Contact registration is the only method here that marks the event ACTIVE; the
            // registration is fetched with the same keys as in the exit methods.
            var registration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AnmeldungKontakt = true;
            // Flag and date are set on the customer before the optional contact person and
            // customer data are copied.
            customer.AnmeldungKontaktAm = emaw.EreignisDatum;
            // Stored on the first EmawDaten entry. The contact person and the customer contact
            // data that follow are each integrated only when their block is not null, and the
            // customer data receives both the event date and the emaw date.
            registration.EmawDaten[0].AnmeldungKontakt = new Priletra.life.data.ValueTypeClasses.Ereignis()
            {
                Datum = NeuesEreignis.EreignisDatum,
                ID = NeuesEreignis.EreignisID,
                Erledigt = true
            };
            // Ansprechpartner/-in
            if (anmeldung.ansprechpartnerba != null) IntegrateKontaktTyp215(registration, anmeldung.ansprechpartnerba);
            // Kunden hinterlegen
            if (anmeldung.kundendaten != null) IntegrateKundeKontaktDatenTyp215(customer.Teilnehmer, registration, anmeldung.kundendaten, NeuesEreignis.EreignisDatum, emaw.EreignisDatum);
        }
        #endregion

        #endregion
    }
}
