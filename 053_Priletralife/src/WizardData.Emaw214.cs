/*
 * Applies one received or sent emaw message, built from the 2.14 schema types, to an imported
 * participant record and its registration. Control branches on the message's event type.
 * Correction messages unwrap the replacement event and route it to the same handlers as plain
 * messages. AGH events are handled inline, and most other types are delegated to helper methods of
 * this partial class. Each branch sets the new event's status, finds the registration through
 * GetRegistrierung, and updates flags, dates, status and notes. At the end, if the customer has a
 * CoSachID, a note entry is written whose direction is derived from that status.
 */
using System;
using EreignisStatus = Raldero.Types.Enums.EreignisStatus;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm.Xpf;
using DevExpress.Xpf.RichEdit;
using Priletra.bamf.cube;
using Priletra.bamf.inge;
using Priletra.connect.core;
using Priletra.connect.v1_3_12;
using Priletra.connect.xsd.v1_3_12;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw214;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;
using Priletra.Main.Navigation;
using Priletra.Main.ViewModel;
using Priletra.Navigator;
using Priletra.Setup.Helper;
using System.Collections.Generic;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Reporting.EntityExtensions;

namespace Priletra.life {
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged {

        /// <summary>
        /// Dispatches on emaw.EreignisTyp, mutating customer, NeuesEreignis and the order list
        /// Aufträge. memFolder, file, emawLib, LibExtensionId and libTreeNode are used only by the
        /// assessment (BeurteilungTyp) branch. A non-correction type matching no branch changes
        /// nothing but still reaches the closing note step. A correction with an unhandled
        /// replacement type throws NotImplementedException.
        /// </summary>
        private static void IntegrateEmaw214dataInCustomer(emawUi.IEmawData emaw, ImportTnClass customer
, ref Ereignisse NeuesEreignis, List<Auftraege> Aufträge, DirectoryInfo memFolder, FileInfo file, OnlineDokumentenBibliothek emawLib, int? LibExtensionId, TreeNode libTreeNode)
        {
            // A correction carries its replacement event in ereignisneu, and pattern matching
            // routes it to the handler used for that event when it arrives on its own. The tests
            // run in order, so AnmeldungKontaktTyp is tried before AnmeldungTyp, and the BNF and
            // BVB exit types before AustrittTyp. Reordering them could send a more specific type
            // to the generic handler if it derives from it.
            if (emaw.EreignisTyp == typeof(KorrekturTyp))
            {
                var korrekt = emaw.Ereignis<KorrekturTyp>(false);
                var neuerTyp = korrekt.ereignisneu;
                if (neuerTyp is AnmeldungKontaktTyp anmeldungKontakt)
                    IntegrateEmawAnmeldungKontakt214(emaw, anmeldungKontakt, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is AnmeldungTyp anmeldung)
                    IntegrateEmawAnmeldung214(emaw, anmeldung, customer, NeuesEreignis, ref Aufträge);
                else if (neuerTyp is SVAnmeldungTyp)
                {
                    // The registration returned here is discarded. The call is made only for its
                    // effect on customer and Aufträge before the social-insurance registration is
                    // applied.
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
                }
                else if (neuerTyp is EintrittTyp eintritt)
                    IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, eintritt.beginn.ToDate());
                else if (neuerTyp is NichtantrittTyp)
                    IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is AnwesenheitMonatTyp anwesenheit)
                    IntegrateEmawAnwesenheit214(emaw, anwesenheit, customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is PhaseIVerlaengerungTyp)
                {
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                }
                else if (neuerTyp is PhaseIEndeTyp)
                    IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is MitteilungPraktikumsverguetungTyp or WechselAusbildungsformTyp or WechselAusbildungsformV2Typ or KooperationBetriebTyp or KooperationBetriebV2Typ or WochenFehlzeitTyp or VerlaengerungTyp)
                {
                    // These informational types carry nothing that is stored. They are marked
                    // received and their registration is looked up, matching the plain-message
                    // branch further down.
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                }
                else if (neuerTyp is AustrittBNFTyp austritt)
                    IntegrateEmawAustrittBnf214(emaw, austritt, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is AustrittBVBTyp austrittBvb)
                    IntegrateEmawAustrittBvb214(emaw, austrittBvb, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (neuerTyp is AustrittTyp austrittNormal)
                    IntegrateEmawAustritt214(emaw, austrittNormal, ref customer, ref NeuesEreignis, ref Aufträge);
                else throw new NotImplementedException("fehlender korrigierter Typ: " + korrekt.ereignisneu.GetType().Name);
            }
            else if (emaw.EreignisTyp == typeof(AGHAnmeldungTyp))
            {
                // Every inline AGH branch below records the event in registrierung.EmawDaten[0].
                // Each therefore requires the registration to hold at least one EmawDaten entry,
                // or the index throws. Customer flag dates come from emaw.EreignisDatum, while the
                // stored Ereignis record takes its date and ID from NeuesEreignis.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                customer.Anmeldung = true;
                customer.AnmeldungAm = emaw.EreignisDatum;
                // Unlike the other branches, this lookup passes DefinedTypes.AGH and false as
                // extra arguments to GetRegistrierung.
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AGH, false);
                var agh = emaw.Ereignis<AGHAnmeldungTyp>(false);
                // The status is set to the literal 4 rather than to a Teilnahmestatus member.
                registrierung.Status = 4;
                registrierung.StatusSeit = emaw.EreignisDatum;
                var daten = registrierung.EmawDaten[0];
                daten.Anmeldung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The trailing false is the one difference from the AJC confirmation branch, which
                // passes true for the same data.
                IntegrateAghAnmeldedaten214(customer, registrierung, daten, NeuesEreignis.EreignisDatum, agh.anmeldedaten, false);
            }
            else if (emaw.EreignisTyp == typeof(AGHZusageTraegerTyp))
            {
                // The carrier's acceptance keeps the registration waiting and appends a dated line
                // to the notes.
                NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.ZusageTräger = true;
                customer.ZusageTrägerAm = emaw.EreignisDatum;
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
                registrierung.StatusSeit = emaw.EreignisDatum;
                // Null notes are replaced by an empty string before ConcatString appends the line
                // with a newline separator. The same pattern is used in every notes update below.
                registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                var daten = registrierung.EmawDaten[0];
                daten.ZusageTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                var zu = emaw.Ereignis<AGHZusageTraegerTyp>(false);
                // The carrier acceptance payload is applied only after the EmawDaten entry is set,
                // and it goes into that same entry.
                IntegrateAghZusagedaten214(registrierung, daten, zu);
            }
            else if (emaw.EreignisTyp == typeof(AGHAbsageTraegerTyp))
            {
                // A refusal from the carrier is handled like the acceptance but stores no payload.
                NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.AbsageTräger = true;
                customer.AbsageTrägerAm = emaw.EreignisDatum;
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
                registrierung.StatusSeit = emaw.EreignisDatum;
                registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                registrierung.EmawDaten[0].AbsageTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHAbsageAATyp))
            {
                // A refusal confirmed by the job centre clears the customer's Eintritt flag and
                // keeps the registration waiting.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.Eintritt = false;
                customer.AbsageAA = true;
                customer.AbsageAAAm = emaw.EreignisDatum;
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
                registrierung.StatusSeit = emaw.EreignisDatum;
                registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                registrierung.EmawDaten[0].AbsageAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHZusageAATyp))
            {
                // An acceptance confirmed by the job centre sets Eintritt and makes the
                // registration active. It then applies the registration data with true as the last
                // argument.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.Eintritt = true;
                customer.ZusageAA = true;
                customer.ZusageAAAm = emaw.EreignisDatum;
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                registrierung.StatusSeit = emaw.EreignisDatum;
                var zu = emaw.Ereignis<AGHZusageAATyp>(false);
                registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                var daten = registrierung.EmawDaten[0];
                daten.ZusageAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                IntegrateAghAnmeldedaten214(customer, registrierung, daten, NeuesEreignis.EreignisDatum, zu.anmeldedaten, true);
                // The check runs after IntegrateAghAnmeldedaten214, so it sees whatever real
                // period that call left in the first qualification stage. If that period ended
                // yesterday, the status becomes 3 from yesterday's date. If it ends today or
                // later, or has no end, the status stays Aktiv.
                if (registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis != null && registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis < DateTime.Today)
                {
                    registrierung.Status = 3;
                    registrierung.StatusSeit = registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis.Value;
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHNichtantrittVonTraegerTyp))
            {
                // A carrier's report that the participant did not start only sets flags and the
                // event record. The registration status is left unchanged.
                NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.AGHNichtantritt = true;
                customer.AGHNichtantrittAm = emaw.EreignisDatum;
                registrierung.EmawDaten[0].NichtantrittTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHBestaetigungTyp))
            {
                // The customer flags are set before the type check, so they are already changed
                // when the exception is thrown for an unhandled confirmed event.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.AGHNichtantrittBestätigt = true;
                customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;
                // Only a confirmation of AGHNichtantrittVonTraeger is supported. It puts the
                // registration back to waiting.
                if (emaw.Ereignis<AGHBestaetigungTyp>(false).ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
                {
                    registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
                    registrierung.StatusSeit = emaw.EreignisDatum;
                    registrierung.EmawDaten[0].NichtantrittBestätigung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                }
                else throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
            }
            else if (emaw.EreignisTyp == typeof(AGHAblehnungTyp))
            {
                // The flags are set before the check, as in the confirmation branch.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.AGHNichtantrittAbgelehnt = true;
                customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;
                if (emaw.Ereignis<AGHAblehnungTyp>(false).ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
                {
                    registrierung.EmawDaten[0].NichtantrittAblehnung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                    // Rejecting the non-start reopens the earlier carrier report: its Erledigt is
                    // cleared and its date removed. This requires NichtantrittTräger to have been
                    // set before, since the property is dereferenced without a null check.
                    registrierung.EmawDaten[0].NichtantrittTräger.Erledigt = false;
                    registrierung.EmawDaten[0].NichtantrittTräger.Datum = null;
                }
                else throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
            }
            else if (emaw.EreignisTyp == typeof(AGHAenderungTeilnehmerdatenTyp))
            {
                // Participant data change for AGH. The first and last names are overwritten with
                // the message values as given, with no null check.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var agh = emaw.Ereignis<AGHAenderungTeilnehmerdatenTyp>(false);
                customer.Teilnehmer.Name.Vorname = agh.vorname;
                customer.Teilnehmer.Name.Nachname = agh.name;
                if (agh.adresse != null)
                {
                    // The residence address's fifth CreateAdresse argument is true only when the
                    // message carries no guardian data.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(agh.adresse, null, NeuesEreignis.EreignisDatum, true, agh.betreuerdaten == null, "Wohnort (Änderung)", null));
                    // The address addition is written to whatever address is last in the list
                    // after AddAdresse. Null and empty additions are skipped.
                    if (agh.adressezusatz != null && agh.adressezusatz != "" && customer.Teilnehmer.Adressen.Last() is var tnAdresse && agh.adressezusatz != null)
                        tnAdresse.Anschrift.Zustellzusatz = agh.adressezusatz;
                }
                if (agh.betreuerdaten != null)
                {
                    // Guardian communication data is passed only when a guardian contact exists.
                    // The null-conditional yields null otherwise.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(agh.betreuerdaten.adresse, agh.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", agh.betreuerdaten.betreuerkontakt));
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonJCTyp))
            {
                // An early exit ordered by the job centre ends the registration on the event date.
                // The real end of the first stage is moved only when an exit date is supplied.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.Austritt = true;
                customer.AustrittVorzeitigAA = true;
                customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;
                var aust = emaw.Ereignis<AGHAustrittVorzeitigVonJCTyp>(false);
                registrierung.EmawDaten[0].AustrittVorzeitigAA = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Beendet;
                registrierung.StatusSeit = emaw.EreignisDatum;
                if (aust.austrittsdatum != null)
                    registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = aust.austrittsdatum.ToDate();
            }
            else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonTraegerTyp))
            {
                // A carrier's request for early exit sets only the request flags and the event
                // record.
                NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.AustrittVorzeitigTräger = true;
                customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;
                var aust = emaw.Ereignis<AGHAustrittVorzeitigVonTraegerTyp>(false);
                // The requested exit date, if given, is recorded in the notes. The registration
                // status is not changed by this request.
                registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt" + (aust.austrittsdatum == null ? "" : " zum " + aust.austrittsdatum.ToDate().ToShortDateString()) + " beantragt.", Environment.NewLine);
                registrierung.EmawDaten[0].AustrittVorzeitigTräger = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The requested date also becomes the real end of the first stage. A later
                // AGHAblehnungAustrittTyp sets that end back to null.
                if (aust.austrittsdatum != null)
                    registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = aust.austrittsdatum.ToDate();
            }
            else if (emaw.EreignisTyp == typeof(AGHBestaetigungAustrittTyp))
            {
                // The confirmed exit ends the registration on the event date. The real end date of
                // the first stage is left as it is.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.Austritt = true;
                customer.AustrittVorzeitigBestätigung = true;
                customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;
                registrierung.EmawDaten[0].AustrittBestätigung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Beendet;
                registrierung.StatusSeit = emaw.EreignisDatum;
            }
            else if (emaw.EreignisTyp == typeof(AGHAblehnungAustrittTyp))
            {
                // A refused exit clears the customer's Austritt flag.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                customer.Austritt = false;
                customer.AustrittVorzeitigAblehnung = true;
                customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;
                var aust = emaw.Ereignis<AGHAblehnungAustrittTyp>(false);
                // A note is added only for the two known refusal reasons. Any other reason leaves
                // the notes untouched.
                if (aust.begruendung == AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum)
                    registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
                else if (aust.begruendung == AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt)
                    registrierung.Bemerkungen = (registrierung.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
                registrierung.EmawDaten[0].AustrittAblehnung = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The real end is cleared whatever the reason, which undoes an end date set by an
                // earlier exit request.
                registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
            }
            else if (emaw.EreignisTyp == typeof(AGHVerlaengerungTeilnahmeTyp))
            {
                // The new end date replaces the funding end, and the planned end of the first
                // stage is copied from it.
                NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                var verl = emaw.Ereignis<AGHVerlaengerungTeilnahmeTyp>(false);
                registrierung.FoerderZeitraum.Bis = verl.verlaengerungbis.ToDate();
                registrierung.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = registrierung.FoerderZeitraum.Bis;
                // Only registrations in status 3 are revised further. Any other status keeps its
                // value and date.
                if (registrierung.Status == 3)
                {
                    // If the extension reaches past today, say to tomorrow, the registration
                    // becomes Aktiv again from the real start of the first stage, or from the
                    // default DateTime when that start is null, and the real end is cleared. If it
                    // ends today or earlier, status 3 stays, but its date and the real end both
                    // move to the new funding end.
                    if (registrierung.FoerderZeitraum.Bis.Value > DateTime.Today)
                    {
                        registrierung.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                        registrierung.StatusSeit = registrierung.Qualifizierungsstufen[0].RealerZeitraum.Von.GetValueOrDefault();
                        registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                    }
                    else
                    {
                        registrierung.StatusSeit = registrierung.FoerderZeitraum.Bis.Value;
                        registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = registrierung.StatusSeit;
                    }
                }
            }
            else
            {
                // Plain, non-correction messages are matched by exact type equality, so the order
                // of these tests does not affect which branch runs. All the registration variants
                // are read as AnmeldungTyp and handled by the same method.
                if (emaw.EreignisTyp == typeof(AnmeldungTyp) ||
                    emaw.EreignisTyp == typeof(AnmeldungBeiTraegerTyp)
                    || emaw.EreignisTyp == typeof(AnmeldungABHTyp)
                    || emaw.EreignisTyp == typeof(AnmeldungBAETyp)
                    || emaw.EreignisTyp == typeof(AnmeldungBVBTyp)
                    || emaw.EreignisTyp == typeof(AnmeldungAMPTyp)
                    || emaw.EreignisTyp == typeof(AnmeldungREHATyp))
                    IntegrateEmawAnmeldung214(emaw, emaw.Ereignis<AnmeldungTyp>(false), customer, NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(AnmeldungKontaktTyp))
                    IntegrateEmawAnmeldungKontakt214(emaw, emaw.Ereignis<AnmeldungKontaktTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(AenderungAnsprechpartnerBATyp))
                {
                    // A change of the agency contact is applied only when the message carries one.
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                    var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    var ant = emaw.Ereignis<AenderungAnsprechpartnerBATyp>(false);
                    if (ant.ansprechpartnerba != null)
                        IntegrateKontaktTyp214(registrierung, ant.ansprechpartnerba);
                }
                else if (emaw.EreignisTyp == typeof(AenderungTeilnehmerdatenTyp))
                {
                    // Both parts of a participant data change are optional and applied
                    // independently. Personal data goes to customer.Teilnehmer, dated with the new
                    // event's date.
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                    var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    var ant = emaw.Ereignis<AenderungTeilnehmerdatenTyp>(false);
                    if (ant.ansprechpartnerba != null)
                        IntegrateKontaktTyp214(registrierung, ant.ansprechpartnerba);
                    if (ant.teilnehmerdaten != null)
                        IntegrateTeilnehmerdatenTyp214(customer.Teilnehmer, ant.teilnehmerdaten, NeuesEreignis.EreignisDatum);
                }
                else if (emaw.EreignisTyp == typeof(AnwesenheitMonatTyp))
                    IntegrateEmawAnwesenheit214(emaw, emaw.Ereignis<AnwesenheitMonatTyp>(false), customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(AustrittTyp))
                    IntegrateEmawAustritt214(emaw, emaw.Ereignis<AustrittTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(AustrittBNFTyp))
                    IntegrateEmawAustrittBnf214(emaw, emaw.Ereignis<AustrittBNFTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(AustrittBVBTyp))
                    IntegrateEmawAustrittBvb214(emaw, emaw.Ereignis<AustrittBVBTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(BeurteilungTyp))
                {
                    // The registration returned by GetRegistrierung is passed straight into
                    // CreateBeurteilung, together with the file, library and tree node that only
                    // this branch uses. The description of the assessment's occasion is passed
                    // along with the participant's name.
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                    CreateBeurteilung(emaw, customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge), emaw.EreignisDatum,
                        emaw.Ereignis<BeurteilungTyp>(false).anlass.GetEmawEnumDescription(true), memFolder, file, emawLib,
                        libTreeNode, LibExtensionId, NeuesEreignis, customer.Teilnehmer.Name.ToString());
                }
                else if (emaw.EreignisTyp == typeof(MitteilungTyp))
                    NeuesEreignis.Status = 1;
                else if (emaw.EreignisTyp == typeof(MitteilungPraktikumsverguetungTyp)
                    || emaw.EreignisTyp == typeof(WechselAusbildungsformTyp)
                    || emaw.EreignisTyp == typeof(WechselAusbildungsformV2Typ)
                    || emaw.EreignisTyp == typeof(KooperationBetriebTyp)
                    || emaw.EreignisTyp == typeof(KooperationBetriebV2Typ)
                    || emaw.EreignisTyp == typeof(WochenFehlzeitTyp)
                    || emaw.EreignisTyp == typeof(VerlaengerungTyp))
                {
                    // These informational types are marked received and their registration is
                    // looked up. Nothing from the payload is stored.
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                }
                else if (emaw.EreignisTyp == typeof(RueckmeldungKontaktTyp))
                {
                    // A contact reply sets its customer flag and date and is recorded in the first
                    // EmawDaten entry.
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                    var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    customer.RückmeldungKontakt = true;
                    customer.RückmeldungKontaktAm = emaw.EreignisDatum;
                    registrierung.EmawDaten[0].RueckmeldungKontakt = new Priletra.life.data.ValueTypeClasses.Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                }
                else if (emaw.EreignisTyp == typeof(EintrittTyp))
                    IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<EintrittTyp>(false).beginn.ToDate());
                else if (emaw.EreignisTyp == typeof(NichtantrittTyp))
                    IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                else if (emaw.EreignisTyp == typeof(SVAnmeldungTyp))
                {
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
                }
                else if (emaw.EreignisTyp == typeof(ZustimmungTyp))
                {
                    // Approval and rejection both update the existing assessment through
                    // UpdateBeurteilung, differing only in the final flag and in which payload
                    // supplies the reason.
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                    var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    var zust = emaw.Ereignis<ZustimmungTyp>(false);
                    UpdateBeurteilung(emaw, registrierung, zust.begruendung, true);
                }
                else if (emaw.EreignisTyp == typeof(AblehnungTyp))
                {
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                    var registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    var abl = emaw.Ereignis<AblehnungTyp>(false);
                    UpdateBeurteilung(emaw, registrierung, abl.begruendung, false);
                }
                else if (emaw.EreignisTyp == typeof(PhaseIVerlaengerungTyp))
                    NeuesEreignis.Status = (int)EreignisStatus.Empfangen;
                else if (emaw.EreignisTyp == typeof(PhaseIZustimmungTyp))
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                else if (emaw.EreignisTyp == typeof(PhaseIAblehnungTyp))
                    NeuesEreignis.Status = (int)EreignisStatus.Gesendet;
                else if (emaw.EreignisTyp == typeof(PhaseIEndeTyp))
                    IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            // This step runs after every branch that did not throw, including types that matched
            // nothing. The text is the event kind plus NamenZusatz cut at the first '['. For
            // example, "Info [7]" keeps "Info ". Status Gesendet maps to Received, Empfangen maps
            // to Sended, and any other status maps to Unknown.
            if (emaw.Kunde.CoSachID != null)
                customer.get_Bemerkungen(emaw.Kunde.CoSachID.Value).Add(emaw.EreignisID, emawUi.EmawData.ArtToText(emaw.Ereignisart) + (String.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]), emaw.EreignisDatum,
                    NeuesEreignis.Status == (int)EreignisStatus.Gesendet ? Priletra.life.emawUi.EmawMessageDirection.Received : NeuesEreignis.Status == (int)EreignisStatus.Empfangen ? Priletra.life.emawUi.EmawMessageDirection.Sended : Priletra.life.emawUi.EmawMessageDirection.Unknown, emaw.Bemerkung);
        }
    }
}
