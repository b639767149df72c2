/*
 * Maps parsed eMAW messages of types 215 and 216 onto a participant's stored records. The 215
 * helpers copy personal and contact data into the participant entity and into the first eMAW data
 * entry of a course record. Each 216 helper first finds the participant's course record through
 * customer.GetRegistrierung, then writes attendance days, exit results or registration-contact
 * data into it. The three exit handlers follow one sequence: mark the event processed, flag the
 * customer as exited, record the exit on EmawDaten[0], derive a participation status, and resolve
 * termination and destination reasons against the Beendígungsgründe and Verbleibsgründe lookups.
 * These handlers need the course record to hold at least one eMAW data entry, result and
 * qualification stage.
 */
using EF.Types.Basic;
using EF.Types.Enums;
using EF.Types.Tar;
using System;
using DevExpress.Mvvm.Native;
using Ql._Extensions;
using Ql.Core;
using Priletra.emaw.Core.emaw215;
using Priletra.emaw.Core.emaw216;
using Priletra.connect;
using Priletra.connect.ClientServices;
using Priletra.connect.ClientServices.CurrentClientAccount;
using Priletra.connect.Model.PEX;
using Priletra.connect.Model.L2L;
using Priletra.life.Aw;
using Priletra.life.Bilanzierung;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Events;
using Priletra.life.Infrastructure;
using Priletra.life.Jugendhilfe;
using Priletra.life.Types;
using Priletra.life.Types.Memory.Events;
using Priletra.life.Types.Refactoring;
using Priletra.life.Types.Refactoring.MireNia;
using Priletra.life.Versicherungen;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.Caching;
using System.Windows;
using Priletra.connect.Upload;
using Priletra.life.Bewilligungen;
using Priletra.Networking;
using Priletra.life.Myents;
using Priletra.life.TeilnehmerFoto;
using Priletra.life.Types.Ai;
using Raldero.Types.Enums;
using DevExpress.Data;
using emaw215 = Priletra.emaw.Core.emaw215;
using emaw216 = Priletra.emaw.Core.emaw216;

namespace Priletra.life
{
#pragma warning disable CA1416
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        /// <summary>
        /// Integrieren von Änderungen eines Teilnehmers auf Basis Type215
        /// Neuerstellung Adresse!
        /// </summary>
        private static void IntegrateTeilnehmerdatenTyp215(data.EntityClasses.Teilnehmer Tn, Priletra.emaw.Core.emaw215.TeilnehmerdatenTyp Teilnehmerdaten, DateTime EreignisDatum)
        {
            // First and last name are assigned directly with no null check, so the message's
            // values always replace the stored ones.
            Tn.Name.Vorname = Teilnehmerdaten.vorname;
            Tn.Name.Nachname = Teilnehmerdaten.name;
            // A residence address is added when at least one of address or communication data is
            // present. Its fifth argument is true only when the message has no guardian data.
            if (Teilnehmerdaten.adresse != null | Teilnehmerdaten.kommunikation != null)
            {
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.adresse, Teilnehmerdaten.kommunikation, EreignisDatum, true, Teilnehmerdaten.betreuerdaten == null, "Wohnort (Änderung)", null));
                if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                {
                    // The additional address line goes onto the last entry of Tn.Adressen, so this
                    // relies on the AddAdresse call above leaving the new address at the end of
                    // the list.
                    data.EntityClasses.PersonenAdressen Adresse = Tn.Adressen.Last();
                    if (!string.IsNullOrEmpty(Teilnehmerdaten.adressezusatz))
                    {
                        Adresse.Anschrift.Zustellzusatz = Teilnehmerdaten.adressezusatz;
                    }
                }
            }
            // Guardian data produces a second address entry, added after the residence entry, with
            // the two flags passed as false and true.
            if (Teilnehmerdaten.betreuerdaten != null)
            {
                // betreuerkontakt is optional; without it the entry has no communication data and
                // no name. The contact itself is passed on with the address.
                AddAdresse(Tn.Adressen, CreateAdresse(Teilnehmerdaten.betreuerdaten.adresse, Teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", Teilnehmerdaten.betreuerdaten.betreuerkontakt));
            }
            // The same number is stored as both the social insurance and the pension insurance
            // number. An empty or missing value leaves both stored numbers unchanged.
            if (!string.IsNullOrEmpty(Teilnehmerdaten.sozialversicherungsnummer))
            {
                Tn.Infos.SVNr = Teilnehmerdaten.sozialversicherungsnummer;
                Tn.Infos.Rentenversicherungsnummer = Teilnehmerdaten.sozialversicherungsnummer;
            }
        }

        /// <summary>
        /// Integrieren von Änderungen eines Kontakts auf Basis Type215
        /// Überschreibt die EMAW Daten des Teilnehmers und setzt bestimmte Daten und Angaben
        /// </summary>
        private static void IntegrateKontaktTyp215(data.EntityClasses.Teilnahmeverlauf Tn, Priletra.emaw.Core.emaw215.KontaktTyp Kontakt)
        {
            // Only the first eMAW data entry is updated. An empty EmawDaten list makes this index
            // throw.
            data.EntityClasses.TeilnehmerEmawDaten EmawDaten = Tn.EmawDaten[0];
            // Frau and Herr map to their text; every other salutation value stores an empty
            // string.
            EmawDaten.ApAnrede = Kontakt.anrede == Priletra.emaw.Core.emaw215.AnredeTyp.Frau ? "Frau" : Kontakt.anrede == Priletra.emaw.Core.emaw215.AnredeTyp.Herr ? "Herr" : "";
            // Without communication data, the stored phone and email are kept as they are.
            if (Kontakt.kommunikation != null)
            {
                EmawDaten.ApTelefon = Kontakt.kommunikation.telefon;
                EmawDaten.ApEMail = Kontakt.kommunikation.email;
            }

            // Concatenating a null part yields an empty string, and Trim drops the leftover space.
            // For example, vorname null and name "Muster" gives " Muster", which is trimmed to
            // "Muster".
            EmawDaten.ApName = (Kontakt.vorname + " " + Kontakt.name).Trim();
        }

        /// <summary>
        /// Books one month of attendance days for the course record that GetRegistrierung returns,
        /// and marks the event processed before any day is written. The month arrives as one of
        /// three Item variants: 28/29, 30 or 31 days, all handled alike. A null Item throws. An
        /// Item of none of these types returns without booking anything.
        /// </summary>
        private static void IntegrateEmawAnwesenheit216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AnwesenheitMonatTyp anwesenheit, ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            data.EntityClasses.Teilnahmeverlauf tnVerlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            if (anwesenheit.Item != null)
            {
                Priletra.emaw.Core.emaw216.AnwesenheitMonat28Oder29Typ anwesenheit28or29 = anwesenheit.Item as Priletra.emaw.Core.emaw216.AnwesenheitMonat28Oder29Typ;
                if (anwesenheit28or29 != null)
                {
                    Priletra.emaw.Core.emaw216.AnwesenheitTagTyp[] Tage = anwesenheit28or29.tag;
                    // The loop runs over the real calendar length of the month, not the array
                    // length. For February 2024, DaysInMonth gives 29, so a 28-entry array leaves
                    // day 29 unbooked, and any entries past the month's length are never read. A
                    // non-numeric jahr makes int.Parse throw.
                    for (int i = 1, loopTo = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); i <= loopTo; i++)
                    {
                        // Positions past the end of the array and null entries are treated the
                        // same way and skipped.
                        var Tag = Tage.Length >= i ? Tage[i - 1] : null;
                        if (Tag != null)
                        {
                            var Tagesartengruppe = Tag.auspraegung;
                            // Days of kind "kein Termin" are not booked.
                            if (Tagesartengruppe != emaw216.AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                // The day kind is passed as the text of its XML enum description,
                                // on a date built from year, month and loop day. The last argument
                                // is false in every booking call here.
                                Anwesenheiten.SetAnwesenheitImport(tnVerlauf, EnumFunctions.GetXMLEnumDescription(Tag.auspraegung), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                            }
                        }
                    }

                    return;
                }

                // The 30-day variant runs the same loop over the same calendar length. Only the
                // array source differs.
                Priletra.emaw.Core.emaw216.AnwesenheitMonat30Typ anwesenheit30 = anwesenheit.Item as Priletra.emaw.Core.emaw216.AnwesenheitMonat30Typ;
                if (anwesenheit30 != null)
                {
                    Priletra.emaw.Core.emaw216.AnwesenheitTagTyp[] Tage = anwesenheit30.tag;
                    for (int i = 1, loopTo1 = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); i <= loopTo1; i++)
                    {
                        var Tag = Tage.Length >= i ? Tage[i - 1] : null;
                        if (Tag != null)
                        {
                            var Tagesartengruppe = Tag.auspraegung;
                            if (Tagesartengruppe != emaw216.AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Anwesenheiten.SetAnwesenheitImport(tnVerlauf, EnumFunctions.GetXMLEnumDescription(Tag.auspraegung), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                            }
                        }
                    }

                    return;
                }

                // The 31-day variant repeats the loop once more and ends the method after booking.
                Priletra.emaw.Core.emaw216.AnwesenheitMonat31Typ anwesenheit31 = anwesenheit.Item as Priletra.emaw.Core.emaw216.AnwesenheitMonat31Typ;
                if (anwesenheit31 != null)
                {
                    Priletra.emaw.Core.emaw216.AnwesenheitTagTyp[] Tage = anwesenheit31.tag;
                    for (int i = 1, loopTo2 = DateTime.DaysInMonth(int.Parse(anwesenheit.jahr), anwesenheit.Monat); i <= loopTo2; i++)
                    {
                        var Tag = Tage.Length >= i ? Tage[i - 1] : null;
                        if (Tag != null)
                        {
                            var Tagesartengruppe = Tag.auspraegung;
                            if (Tagesartengruppe != emaw216.AnwesenheitAuspraegungTyp.keinTermin)
                            {
                                Anwesenheiten.SetAnwesenheitImport(tnVerlauf, EnumFunctions.GetXMLEnumDescription(Tag.auspraegung), new DateTime(int.Parse(anwesenheit.jahr), anwesenheit.Monat, i), false);
                            }
                        }
                    }

                    return;
                }

                // An Item of an unrecognised type ends the method silently. The event stays marked
                // processed and no day is booked.
                return;
            }

            // Reached only when Item is null.
            throw new Exception("AnwesenheitMonatTyp konnte nicht ermittelt werden. Das Schema ist inkompatibel.");
        }

        /// <summary>
        /// Records a BVB exit on an existing course record. On top of the shared exit steps, it
        /// adds an HSA exam result and sets the HSA target flag.
        /// </summary>
        private static void IntegrateEmawAustrittBvb216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AustrittBVBTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            // GetRegistrierung is called with create: false, unlike the attendance import, which
            // uses the default.
            data.EntityClasses.Teilnahmeverlauf tnVerlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, create: false);
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            // The exit marker takes its date and ID from the new event, while AustrittsmeldungAm
            // and StatusSeit use the message date emaw.EreignisDatum.
            tnVerlauf.EmawDaten[0].Austritt = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // Termination types regulaer and vorzeitigMassnahmezielvorzeitigerreicht give
            // Vorzeitig; every other type gives Abgeschlossen.
            var Ergebnis = austritt.beendigung switch
            {
                Priletra.emaw.Core.emaw216.BeendigungTyp.regulaer  => Teilnahmestatus.Vorzeitig,
                Priletra.emaw.Core.emaw216.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht => Teilnahmestatus.Vorzeitig,
                _ => Teilnahmestatus.Abgeschlossen
            };
            // A target-not-reached flag overrides the switch. For example, a termination type that
            // mapped to Abgeschlossen still ends as Vorzeitig when zielerreicht is N.
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.N)
            {
                Ergebnis = Teilnahmestatus.Vorzeitig;
            }
            // Only HSAerworben and HSAangestrebtabernichterworben add an exam result; any other
            // value adds none. Each import appends a new entry, so importing the same message
            // twice adds a second result.
            if (austritt.hsaziel == Priletra.emaw.Core.emaw216.HSAZielTyp.HSAerworben)
            {
                tnVerlauf.Pruefungsergebnisse.Add(new() { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.bestanden });
            }
            else if (austritt.hsaziel == Priletra.emaw.Core.emaw216.HSAZielTyp.HSAangestrebtabernichterworben)
            {
                tnVerlauf.Pruefungsergebnisse.Add(new() { Pruefungsart = (int)Raldero.Types.Enums.Prüfungsarten.HSAPrüfung, Status = (int)Raldero.Types.Enums.Prüfungsstatus.nichtBestanden });
            }
            // HSAvorgesehen is true for every value except HSAnichtangestrebt, so it is also true
            // when the HSA was achieved or missed.
            tnVerlauf.Massnahmeziele.HSAvorgesehen = austritt.hsaziel != Priletra.emaw.Core.emaw216.HSAZielTyp.HSAnichtangestrebt;
            tnVerlauf.Status = (int)Ergebnis;
            tnVerlauf.StatusSeit = emaw.EreignisDatum;
            // Single throws unless exactly one lookup entry has TypEmaw equal to the enum member's
            // name. Every beendigung and verbleib value therefore needs exactly one matching
            // reason. First throws if the course record has no result entry.
            tnVerlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            tnVerlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            // Without letztertag, the real end date of the first qualification stage keeps its
            // previous value.
            if (austritt.letztertag != null)
                tnVerlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            // MassnahmzielErreicht is true only for J. Any other zielerreicht value stores false.
            tnVerlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.J;
            // Remarks on the first qualification stage are replaced, not appended. The dates use
            // the current culture's short date format.
            if (austritt.kuendigung != null)
                tnVerlauf.Qualifizierungsstufen[0].Bemerkungen = $"Kündigung am {austritt.kuendigung.kuendigungam.ToDate().ToShortDateString()} zum {austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString()}";
        }

        /// <summary>
        /// Records a BNF exit with the same shared steps and status rules as the BVB exit. In place
        /// of the HSA handling, it stores the training exam outcome.
        /// </summary>
        private static void IntegrateEmawAustrittBnf216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AustrittBNFTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            data.EntityClasses.Teilnahmeverlauf tnVerlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, create: false);
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            tnVerlauf.EmawDaten[0].Austritt = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            var Ergebnis = austritt.beendigung switch
            {
                Priletra.emaw.Core.emaw216.BeendigungTyp.regulaer  => Teilnahmestatus.Vorzeitig,
                Priletra.emaw.Core.emaw216.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht => Teilnahmestatus.Vorzeitig,
                _ => Teilnahmestatus.Abgeschlossen
            };
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.N)
            {
                Ergebnis = Teilnahmestatus.Vorzeitig;
            }
            // Only the three listed outcomes add an exam entry. They store Pruefungsart 5 with
            // status 3, 4 or 2. Any other ergebnisausbildung adds nothing, and the status values
            // are stored as given.
            switch (austritt.ergebnisausbildung)
            {
                case Priletra.emaw.Core.emaw216.ErgebnisAusbildungTyp.Abschlusserreicht:
                    tnVerlauf.Pruefungsergebnisse.Add(new() { Pruefungsart = 5, Status = 3 });
                    break;
                case Priletra.emaw.Core.emaw216.ErgebnisAusbildungTyp.Abschlussnichterreicht:
                    tnVerlauf.Pruefungsergebnisse.Add(new() { Pruefungsart = 5, Status = 4 });
                    break;
                case Priletra.emaw.Core.emaw216.ErgebnisAusbildungTyp.TeilnahmevorAbschlusspruefungbeendet:
                    tnVerlauf.Pruefungsergebnisse.Add(new() { Pruefungsart = 5, Status = 2 });
                    break;
            }

            tnVerlauf.Status = (int)Ergebnis;
            tnVerlauf.StatusSeit = emaw.EreignisDatum;
            // Termination and destination reasons resolve through the same Single lookups as in
            // the BVB exit and throw on a missing or ambiguous match.
            tnVerlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            tnVerlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            if (austritt.letztertag != null)
                tnVerlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            tnVerlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.J;
            // As in the BVB exit, a notice of termination overwrites the remarks of the first
            // qualification stage.
            if (austritt.kuendigung != null)
                tnVerlauf.Qualifizierungsstufen[0].Bemerkungen = $"Kündigung am {austritt.kuendigung.kuendigungam.ToDate().ToShortDateString()} zum {austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString()}";
        }

        /// <summary>
        /// Records a general exit using the shared steps only: no exam results, and no HSA flag.
        /// </summary>
        private static void IntegrateEmawAustritt216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AustrittTyp austritt, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Processed;
            data.EntityClasses.Teilnahmeverlauf tnVerlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, create: false);
            customer.Austritt = true;
            customer.Austrittsmeldung = true;
            customer.AustrittsmeldungAm = emaw.EreignisDatum;
            tnVerlauf.EmawDaten[0].Austritt = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The status is derived the same way as in the other exit handlers, including the
            // override when zielerreicht is N.
            var Ergebnis = austritt.beendigung switch
            {
                Priletra.emaw.Core.emaw216.BeendigungTyp.regulaer  => Teilnahmestatus.Vorzeitig,
                Priletra.emaw.Core.emaw216.BeendigungTyp.vorzeitigMassnahmezielvorzeitigerreicht => Teilnahmestatus.Vorzeitig,
                _ => Teilnahmestatus.Abgeschlossen
            };
            if (austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.N)
            {
                Ergebnis = Teilnahmestatus.Vorzeitig;
            }
            tnVerlauf.Status = (int)Ergebnis;
            tnVerlauf.StatusSeit = emaw.EreignisDatum;
            // Both reason IDs come from the shared lookups. Single throws unless exactly one entry
            // matches the enum member's name.
            tnVerlauf.Massnahmeergebnisse.First().BeendigungsgrundID = Beendígungsgründe.Where(a => a.TypEmaw == austritt.beendigung.ToString()).Select(a => a.ID).Single();
            tnVerlauf.Massnahmeergebnisse.First().VerbleibsgrundID = Verbleibsgründe.Where(a => a.TypEmaw == austritt.verbleib.ToString()).Select(a => a.ID).Single();
            if (austritt.letztertag != null)
                tnVerlauf.Qualifizierungsstufen[0].RealerZeitraum.Bis = austritt.letztertag.ToDate();
            tnVerlauf.Massnahmeergebnisse.First().MassnahmzielErreicht = austritt.zielerreicht == Priletra.emaw.Core.emaw216.BooleanStringTyp.N;
            // The notice-of-termination text replaces any earlier remarks on the first
            // qualification stage.
            if (austritt.kuendigung != null)
                tnVerlauf.Qualifizierungsstufen[0].Bemerkungen = $"Kündigung am {austritt.kuendigung.kuendigungam.ToDate().ToShortDateString()} zum {austritt.kuendigung.kuendigungzum.ToDate().ToShortDateString()}";
        }

        /// <summary>
        /// Records a registration-contact message. Unlike the other 216 handlers, it leaves the
        /// event in status Recieved rather than Processed.
        /// </summary>
        private static void IntegrateEmawAnmeldungKontakt216(Priletra.life.emawUi.IEmawData emaw, Priletra.emaw.Core.emaw216.AnmeldungKontaktTyp anmeldung, ref ImportTnClass customer, ref Ereignisse NeuesEreignis, ref List<Auftraege> Aufträge)
        {
            NeuesEreignis.Status = (int)Raldero.Types.Enums.EreignisStatus.Recieved;
            data.EntityClasses.Teilnahmeverlauf tnVerlauf = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, create: false);
            customer.AnmeldungKontakt = true;
            customer.AnmeldungKontaktAm = emaw.EreignisDatum;
            // The contact marker on the first eMAW entry uses the event's date and ID, while
            // AnmeldungKontaktAm uses the message date.
            tnVerlauf.EmawDaten[0].AnmeldungKontakt = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The agency contact person is passed on only when present; otherwise the stored
            // contact data is kept.
            if (anmeldung.ansprechpartnerba != null)
            {
                IntegrateKontaktTyp216(tnVerlauf, anmeldung.ansprechpartnerba);
            }

            if (anmeldung.kundendaten != null)
            {
                // Customer data is passed on with both the event date and the message date, along
                // with the participant and the course record.
                IntegrateKundeKontaktDatenTyp216(customer.Teilnehmer, tnVerlauf, anmeldung.kundendaten, NeuesEreignis.EreignisDatum, emaw.EreignisDatum);
            }
        }
    }
}
