/*
 * Applies one incoming emaw211 message to a customer's import record: the message's exact event
 * type selects one branch of a long if/else chain, and that branch updates flags on the customer,
 * fields on the participation record returned by GetRegistrierung and its first EmawDaten entry,
 * and the Status of the stored message NeuesEreignis. Corrections unwrap the corrected event and
 * send it through a second chain that mostly reuses the same handlers. Many event types are passed
 * to separate Integrate… helpers, which receive the customer, the message record and the order
 * list by reference. After the chain, the message is added to the customer's remarks, with its
 * direction taken from the Status the branch left behind.
 */
using DevExpress.Diagrams.Core.Layout.Native;
using DevExpress.Xpo.DB;
using DevExpress.XtraScheduler;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.IdentityModel.Tokens;
using Microsoft.Win32;
using Microsoft.Win32.SafeHandles;
using Newtonsoft.Json;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.Import;
using Priletra.Infrastructure.Core;
using Priletra.Infrastructure.Winforms.Controls;
using Priletra.l17w.Core;
using Priletra.life.Components;
using Priletra.life.Components.CustomEditors;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.TypedListClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Controllers;
using Priletra.life.Infrastructure.UI.StructureMenu;
using Priletra.life.Logging;
using Priletra.life.Logging.TrackingLogs;
using Priletra.life.Reporting;
using Priletra.Navigator;
using Priletra.Scinoptica.Win_Shared_V01.DataHelpers;
using Priletra.tools;
using Priletra.Wariq.Core;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlTypes;
using System.Dynamic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceProcess;
using System.Threading;
using System.Transactions;
using System.Web;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Markup;
using Timer = System.Windows.Threading.DispatcherTimer;
using emaw211 = Priletra.emaw.Core.emaw211;


namespace Priletra.life;
public partial class WizardData
{
    /// <summary>
    /// Dispatches one message to the handling for its event type. NeuesEreignis is the stored
    /// record of this message; its Status, set by most branches, is read again at the end to choose
    /// the remark direction. memFolder, file, emawLib, libExtensionID and libTreeNode are used only
    /// when an assessment document has to be created.
    /// </summary>
    private static void IntegrateEmaw211dataInCustomer(IEmawData emaw, ImportTnClass customer, ref Ereignisse NeuesEreignis, List<Auftraege> Aufträge, DirectoryInfo memFolder, FileInfo file, OnlineDokumentenBibliothek emawLib, int? libExtensionID, TreeNode libTreeNode)
    {
        // The type is read once and compared with ==, so a match needs the exact runtime type; a
        // subclass of a listed type matches no branch.
        Type ereignisTyp = emaw.EreignisTyp;
        if (ereignisTyp == typeof(emaw211.KorrekturTyp))
        {
            // A correction carries the replacement event in ereignisneu, and that replacement is
            // what gets applied, not the correction itself.
            var ereignis = emaw.Ereignis<emaw211.KorrekturTyp>(false);
            // The dispatch below uses the runtime type of the replacement event, so a corrected
            // event goes through the same handler as the uncorrected event of that type further
            // down.
            Type korrigierterTyp = ereignis.ereignisneu.GetType();
            if (korrigierterTyp == typeof(emaw211.AnmeldungKontaktTyp))
            {
                // A corrected contact registration is applied exactly as a first one, through the
                // same helper used for the uncorrected event type.
                IntegrateEmawAnmeldungKontakt211(emaw, (emaw211.AnmeldungKontaktTyp)ereignis.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.AnmeldungTyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungBeiTraegerTyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungABHTyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungBAETyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungBVBTyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungAMPTyp)
                || korrigierterTyp == typeof(emaw211.AnmeldungREHATyp))
            {
                // All seven registration variants share one helper, and each is cast to
                // AnmeldungTyp before the call; the same list of variants appears again for
                // uncorrected messages.
                IntegrateEmawAnmeldung211(emaw, (emaw211.AnmeldungTyp)ereignis.ereignisneu, customer, NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.SVAnmeldungTyp))
            {
                // The registration is looked up before the helper runs, and no Status is set in
                // this branch, so the helper alone decides the message status.
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
            }
            else if (korrigierterTyp == typeof(emaw211.PlanungsTyp))
            {
                // Flattens the plan into one Day per calendar day, taking month and year from the
                // enclosing month; for example, tag "15" inside monat "3" becomes a Day with tag
                // 15 and monat 3. int.Parse throws a FormatException if any of these strings is
                // not a plain integer.
                IntegrateEmawPlanung(emaw, ((emaw211.PlanungsTyp)ereignis.ereignisneu).kalendermonat.SelectMany(monat => monat.kalendertag.Select(tag => new Day { typ = tag.typ, tag = int.Parse(tag.tag), monat = int.Parse(monat.monat), jahr = int.Parse(monat.jahr) })), customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.EintrittTyp))
            {
                // The start date of the corrected entry is converted with ToDate and passed to the
                // shared entry handler as the start date.
                IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, ((emaw211.EintrittTyp)ereignis.ereignisneu).beginn.ToDate());
            }
            else if (korrigierterTyp == typeof(emaw211.NichtantrittTyp))
            {
                IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.AnwesenheitMonatTyp))
            {
                IntegrateEmawAnwesenheit211(emaw, (emaw211.AnwesenheitMonatTyp)ereignis.ereignisneu, customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.PhaseIVerlaengerungTyp))
            {
                // A corrected phase-I extension is only archived; beyond the registration lookup,
                // none of its content is read.
                NeuesEreignis.Status = (int)MessageStatus.Archiviert;
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.PhaseIEndeTyp))
            {
                IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.MitteilungPraktikumsverguetungTyp)
                || korrigierterTyp == typeof(emaw211.WechselAusbildungsformTyp)
                || korrigierterTyp == typeof(emaw211.KooperationBetriebTyp)
                || korrigierterTyp == typeof(emaw211.WochenFehlzeitTyp)
                || korrigierterTyp == typeof(emaw211.VerlaengerungTyp))
            {
                // These five corrected types are archived without reading their content, so the
                // remark at the end records them as sent.
                NeuesEreignis.Status = (int)MessageStatus.Archiviert;
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.AustrittBNFTyp))
            {
                IntegrateEmawAustrittBNF211(emaw, (emaw211.AustrittBNFTyp)ereignis.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.AustrittBVBTyp))
            {
                IntegrateEmawAustrittBVB211(emaw, (emaw211.AustrittBVBTyp)ereignis.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (korrigierterTyp == typeof(emaw211.AustrittTyp))
            {
                IntegrateEmawAustritt211(emaw, (emaw211.AustrittTyp)ereignis.ereignisneu, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else
            {
                // Corrections of any type not listed above throw. This includes every AGH type,
                // assessments, notices, changes of contact or participant data, contact feedback,
                // approvals and rejections, and phase-I approvals or rejections.
                throw new NotImplementedException("fehlender Korrigierter Typ: " + ereignis.ereignisneu.GetType().Name);
            }
        }
        else if (ereignisTyp == typeof(emaw211.AGHAnmeldungTyp))
        {
            // An AGH registration leaves the message unprocessed, which the remark at the end
            // records as received, and it sets the registration flag and date on the customer.
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;
            // This is the only lookup in the method that passes DefinedTypes.AGH as an extra
            // argument; every other branch calls GetRegistrierung with the five common arguments.
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AGH);
            var ereignis = emaw.Ereignis<emaw211.AGHAnmeldungTyp>(false);
            registrierung.Status = (int)MessageStatus.HatAktion;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // Every AGH branch reads and writes EmawDaten[0], so the participation record must
            // already have at least one emaw data entry, or the index throws.
            var emawDaten = registrierung.EmawDaten[0];
            // Each step of the AGH exchange is stored as an Ereignis holding the message date and
            // ID and marked done. Later messages overwrite these slots or, in the case of a
            // rejected non-start, reset them.
            emawDaten.Anmeldung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The final false marks this as a registration; the approval from the job centre calls
            // the same helper with true.
            IntegrateAghAnmeldedaten211(customer, registrierung, emawDaten, NeuesEreignis.EreignisDatum, ereignis.anmeldedaten, false);
        }
        else if (ereignisTyp == typeof(emaw211.AGHZusageTraegerTyp))
        {
            // The carrier's acceptance is archived, so it counts as sent, while the participation
            // record drops back to the unprocessed status.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.ZusageTräger = true;
            customer.ZusageTrägerAm = emaw.EreignisDatum;
            registrierung.Status = (int)MessageStatus.UnVerarbeitet;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // Passes the existing remarks, or an empty string if there are none yet, together with
            // the new note and NewLine as separator. Every remark added in this method follows
            // this pattern.
            registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.ZusageTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            var ereignis = emaw.Ereignis<emaw211.AGHZusageTraegerTyp>(false);
            // The acceptance details are handed on together with the emaw data entry just updated,
            // so the helper sees the acceptance slot already filled in.
            IntegrateAghZusagedaten211(customer, registrierung, emawDaten, ereignis);
        }
        else if (ereignisTyp == typeof(emaw211.AGHAbsageTraegerTyp))
        {
            // Mirrors the acceptance branch: the carrier's refusal is archived, the customer gets
            // the refusal flag and date, and the record returns to unprocessed.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AbsageTräger = true;
            customer.AbsageTrägerAm = emaw.EreignisDatum;
            registrierung.Status = (int)MessageStatus.UnVerarbeitet;
            registrierung.StatusSeit = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAbsageTraegerTyp>(false);
            registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
            var emawDaten = registrierung.EmawDaten[0];
            // Only the refusal slot is filled; no other data from the refusal message is copied.
            emawDaten.AbsageTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (ereignisTyp == typeof(emaw211.AGHAbsageAATyp))
        {
            // The job centre's refusal clears the customer's entry flag and is kept as a received,
            // unprocessed message.
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.Eintritt = false;
            customer.AbsageAA = true;
            customer.AbsageAAAm = emaw.EreignisDatum;
            registrierung.Status = (int)MessageStatus.UnVerarbeitet;
            registrierung.StatusSeit = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAbsageAATyp>(false);
            registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.AbsageAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (ereignisTyp == typeof(emaw211.AGHZusageAATyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // The job centre's acceptance sets the entry flag and moves the record to
            // WirdGestartet; the final flag passed to the data helper below is true.
            customer.Eintritt = true;
            customer.ZusageAA = true;
            customer.ZusageAAAm = emaw.EreignisDatum;
            registrierung.Status = (int)MessageStatus.WirdGestartet;
            registrierung.StatusSeit = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHZusageAATyp>(false);
            registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.ZusageAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            IntegrateAghAnmeldedaten211(customer, registrierung, emawDaten, NeuesEreignis.EreignisDatum, ereignis.anmeldedaten, true);
            // If the real end of the first qualification stage is already in the past, the record
            // is closed right away. For example, an end date of yesterday sets Beendet with
            // StatusSeit equal to that end date. The null check guarantees the cast that follows
            // succeeds.
            if (registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis != null && registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis < DateTime.Today)
            {
                registrierung.Status = (int)MessageStatus.Beendet;
                registrierung.StatusSeit = (DateTime)registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis;
            }
        }
        else if (ereignisTyp == typeof(emaw211.AGHNichtantrittVonTraegerTyp))
        {
            // The carrier's non-start report is archived and filled into its own slot; the record
            // status is left unchanged.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantritt = true;
            customer.AGHNichtantrittAm = emaw.EreignisDatum;
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.NichtantrittTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (ereignisTyp == typeof(emaw211.AGHBestaetigungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantrittBestätigt = true;
            customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHBestaetigungTyp>(false);
            // A confirmation is only handled when it refers to a non-start reported by the
            // carrier; a confirmation of any other event kind throws NotImplementedException.
            if (ereignis.ereignis.art == emaw211.EreignisArtTyp.AGHNichtantrittVonTraeger) // AGH-Nichtantritt
            {
                registrierung.Status = (int)MessageStatus.UnVerarbeitet;
                registrierung.StatusSeit = emaw.EreignisDatum;
                var emawDaten = registrierung.EmawDaten[0];
                emawDaten.NichtantrittBestätigung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
        }
        else if (ereignisTyp == typeof(emaw211.AGHAblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AGHNichtantrittAbgelehnt = true;
            customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAblehnungTyp>(false);
            // The same rule applies to rejections: only a rejection of the carrier's non-start is
            // handled, and any other kind throws.
            if (ereignis.ereignis.art == emaw211.EreignisArtTyp.AGHNichtantrittVonTraeger) // AGH-Nichtantritt
            {
                var emawDaten = registrierung.EmawDaten[0];
                emawDaten.NichtantrittAblehnung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                // The rejection reopens the carrier's non-start slot by marking it not done and
                // clearing its date, while its ID stays. This requires that slot to have been
                // filled by an earlier non-start message.
                emawDaten.NichtantrittTräger.Erledigt = false;
                emawDaten.NichtantrittTräger.Datum = null;
            }
            else throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
        }
        else if (ereignisTyp == typeof(emaw211.AGHAenderungTeilnehmerdatenTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var ereignis = emaw.Ereignis<emaw211.AGHAenderungTeilnehmerdatenTyp>(false);
            var emawDaten = registrierung.EmawDaten[0];
            // First and last name are copied as given, with no null check, so a message without
            // names overwrites the stored ones.
            customer.Teilnehmer.Name.Vorname = ereignis.vorname;
            customer.Teilnehmer.Name.Nachname = ereignis.name;
            if (ereignis.adresse != null)
            {
                // The new address is created with the message date and added to the customer's
                // address list; whether guardian data came with the message is passed as one of
                // the creation flags.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.adresse, null, NeuesEreignis.EreignisDatum, true, ereignis.betreuerdaten == null, "Wohnort (Änderung)", null));
                if (!string.IsNullOrEmpty(ereignis.adressezusatz))
                {
                    // The delivery addition is written to the last entry of the address list, so
                    // this relies on AddAdresse leaving the address just created at the end of the
                    // list.
                    var adresse = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(ereignis.adressezusatz)) adresse.Anschrift.Zustellzusatz = ereignis.adressezusatz;
                }
            }
            if (ereignis.betreuerdaten != null)
            {
                // Guardian data is stored as an additional address built from the guardian's
                // address and contact data; the null-conditional access allows guardian data that
                // has no contact.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.betreuerdaten.adresse, ereignis.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", ereignis.betreuerdaten.betreuerkontakt));
            }
        }
        else if (ereignisTyp == typeof(emaw211.AGHAustrittVorzeitigVonJCTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // An early exit ordered by the job centre marks the customer as left and keeps the
            // message as received.
            customer.Austritt = true;
            customer.AustrittVorzeitigAA = true;
            customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAustrittVorzeitigVonJCTyp>(false);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.AustrittVorzeitigAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            registrierung.Status = (int)MessageStatus.UnBearbeitet;
            registrierung.StatusSeit = emaw.EreignisDatum;
            // The exit date is optional. Only when it is present does it become the real end of
            // the first qualification stage; otherwise the previous end stays.
            if (ereignis.austrittsdatum != null) registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = (DateTime?)ereignis.austrittsdatum.ToDate();
        }
        else if (ereignisTyp == typeof(emaw211.AGHAustrittVorzeitigVonTraegerTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.AustrittVorzeitigTräger = true;
            customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAustrittVorzeitigVonTraegerTyp>(false);
            // The exit date is optional; without it the remark names no date.
            registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "Vorzeitiger Austritt" + (ereignis.austrittsdatum == null ? "" : " zum " + ereignis.austrittsdatum.ToDate().ToShortDateString()) + " beantragt.", Environment.NewLine);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.AustrittVorzeitigTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // As with the exit from the job centre, the carrier's requested exit date becomes the
            // real end only when the message contains one.
            if (ereignis.austrittsdatum != null) registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = (DateTime?)ereignis.austrittsdatum.ToDate();
        }
        else if (ereignisTyp == typeof(emaw211.AGHBestaetigungAustrittTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // Confirmation of the exit marks the customer as left, but it does not change the
            // qualification end set by the earlier exit message.
            customer.Austritt = true;
            customer.AustrittVorzeitigBestätigung = true;
            customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHBestaetigungAustrittTyp>(false);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.AustrittBestätigung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            registrierung.Status = (int)MessageStatus.UnBearbeitet;
            registrierung.StatusSeit = emaw.EreignisDatum;
        }
        else if (ereignisTyp == typeof(emaw211.AGHAblehnungAustrittTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            // Rejection of an exit marks the customer as not left again.
            customer.Austritt = false;
            customer.AustrittVorzeitigAblehnung = true;
            customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.AGHAblehnungAustrittTyp>(false);
            // Only these two refusal reasons add a note to the remarks; any other reason adds
            // none.
            if (ereignis.begruendung == emaw211.AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum)
            {
                registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
            }
            else if (ereignis.begruendung == emaw211.AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt)
            {
                registrierung.Bemerkungen = Raldero.Infrastructure.Extensions.ReportingDictionaryStringExtensions.ConcatString(registrierung.Bemerkungen ?? "", "Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
            }
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.AustrittAblehnung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The real end of the first stage is cleared unconditionally, which undoes an end date
            // set by an earlier early-exit message.
            registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
        }
        else if (ereignisTyp == typeof(emaw211.AGHVerlaengerungTeilnahmeTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var ereignis = emaw.Ereignis<emaw211.AGHVerlaengerungTeilnahmeTyp>(false);
            // The extension date replaces the funding end and then the planned end of the first
            // stage, so both always carry the same value after this message.
            registrierung.FoerderZeitraum.Bis = ereignis.verlaengerungbis.ToDate();
            registrierung.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = registrierung.FoerderZeitraum.Bis;
            // The status is only changed when the record was already closed; an open record only
            // gets the new dates.
            if (registrierung.Status == (int)MessageStatus.Beendet)
            {
                // The cast relies on the date assigned just above. Example: if the extension runs
                // to a day after today, the record reopens as WirdGestartet with StatusSeit set to
                // the real start, and the real end is cleared. If the extension ends today or
                // earlier, the record stays Beendet.
                if ((DateTime)registrierung.FoerderZeitraum.Bis > DateTime.Today)
                {
                    registrierung.Status = (int)MessageStatus.WirdGestartet;
                    // Reopening requires the first stage to have a real start date; if it is null,
                    // the cast throws.
                    registrierung.StatusSeit = (DateTime)registrierung.Qualifizierungsstufen[0].RealerZeitraum.Von;
                    registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                }
                else
                {
                    // For an extension that has already run out, the record stays closed but both
                    // StatusSeit and the real end move to the new funding end.
                    registrierung.StatusSeit = (DateTime)registrierung.FoerderZeitraum.Bis;
                    registrierung.Qualifizierungsstufen[0].RealerZeitraum.Bis = registrierung.StatusSeit;
                }
            }
        }
        else if (ereignisTyp == typeof(emaw211.AnmeldungTyp)
            || ereignisTyp == typeof(emaw211.AnmeldungBeiTraegerTyp)
            || ereignisTyp == typeof(emaw211.AnmeldungABHTyp)
            || ereignisTyp == typeof(emaw211.AnmeldungBAETyp)
            || ereignisTyp == typeof(emaw211.AnmeldungBVBTyp)
            || ereignisTyp == typeof(emaw211.AnmeldungAMPTyp)
            || ereignisTyp == typeof(emaw211.AnmeldungREHATyp))
        {
            // Uncorrected registrations use the same helper as corrected ones, read directly as
            // AnmeldungTyp.
            IntegrateEmawAnmeldung211(emaw, emaw.Ereignis<emaw211.AnmeldungTyp>(false), customer, NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.AnmeldungKontaktTyp))
        {
            // Uncorrected contact registrations use the same helper as corrected ones.
            IntegrateEmawAnmeldungKontakt211(emaw, emaw.Ereignis<emaw211.AnmeldungKontaktTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.AenderungAnsprechpartnerBATyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var ereignis = emaw.Ereignis<emaw211.AenderungAnsprechpartnerBATyp>(false);
            // Without a contact person the message only sets the status and looks up the
            // registration.
            if (ereignis.ansprechpartnerba != null)
            {
                TeilnehmerEmawDaten emawDaten = registrierung.EmawDaten[0];
                // Only Frau and Herr are mapped to text; any other form of address stores an empty
                // string.
                emawDaten.ApAnrede = ereignis.ansprechpartnerba.anrede == emaw211.AnredeTyp.Frau ? "Frau" : ereignis.ansprechpartnerba.anrede == emaw211.AnredeTyp.Herr ? "Herr" : "";
                if (ereignis.ansprechpartnerba.kommunikation != null)
                {
                    emawDaten.ApTelefon = ereignis.ansprechpartnerba.kommunikation.telefon;
                    emawDaten.ApEMail = ereignis.ansprechpartnerba.kommunikation.email;
                }
                // Trim removes the gap when a name part is missing. For example, a null first name
                // with the name Muster yields " Muster", which is stored as "Muster".
                emawDaten.ApName = (ereignis.ansprechpartnerba.vorname + " " + ereignis.ansprechpartnerba.name).Trim();
            }

        }
        else if (ereignisTyp == typeof(emaw211.AenderungTeilnehmerdatenTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var ereignis = emaw.Ereignis<emaw211.AenderungTeilnehmerdatenTyp>(false);
            // The contact-person part of a participant-data change is handled exactly as in the
            // separate contact-person change message.
            if (ereignis.ansprechpartnerba != null)
            {
                TeilnehmerEmawDaten emawDaten = registrierung.EmawDaten[0];
                emawDaten.ApAnrede = ereignis.ansprechpartnerba.anrede == emaw211.AnredeTyp.Frau ? "Frau" : ereignis.ansprechpartnerba.anrede == emaw211.AnredeTyp.Herr ? "Herr" : "";
                if (ereignis.ansprechpartnerba.kommunikation != null)
                {
                    emawDaten.ApTelefon = ereignis.ansprechpartnerba.kommunikation.telefon;
                    emawDaten.ApEMail = ereignis.ansprechpartnerba.kommunikation.email;
                }
                emawDaten.ApName = (ereignis.ansprechpartnerba.vorname + " " + ereignis.ansprechpartnerba.name).Trim();
            }
            if (ereignis.teilnehmerdaten != null)
            {
                customer.Teilnehmer.Name.Vorname = ereignis.teilnehmerdaten.vorname;
                customer.Teilnehmer.Name.Nachname = ereignis.teilnehmerdaten.name;
                // An address entry is created when either the address or the communication data is
                // present, so a message with only a new phone number still adds an address entry.
                if (ereignis.teilnehmerdaten.adresse != null || ereignis.teilnehmerdaten.kommunikation != null)
                {
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.teilnehmerdaten.adresse, ereignis.teilnehmerdaten.kommunikation, NeuesEreignis.EreignisDatum, true, ereignis.teilnehmerdaten.betreuerdaten == null, "Wohnort (Änderung)", null));
                    // As in the AGH data change, the delivery addition goes to the last entry of
                    // the address list, which is expected to be the address just added.
                    if (!string.IsNullOrEmpty(ereignis.teilnehmerdaten.adressezusatz))
                    {
                        var adresse = customer.Teilnehmer.Adressen.Last();
                        if (!string.IsNullOrEmpty(ereignis.teilnehmerdaten.adressezusatz)) adresse.Anschrift.Zustellzusatz = ereignis.teilnehmerdaten.adressezusatz;
                    }
                }
                if (ereignis.teilnehmerdaten.betreuerdaten != null)
                {
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(ereignis.teilnehmerdaten.betreuerdaten.adresse, ereignis.teilnehmerdaten.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", ereignis.teilnehmerdaten.betreuerdaten.betreuerkontakt));
                }
                // One non-empty number is written to both the social security and the pension
                // insurance field; an empty or missing number leaves both unchanged.
                if (!string.IsNullOrEmpty(ereignis.teilnehmerdaten.sozialversicherungsnummer)) customer.Teilnehmer.Infos.SVNr = customer.Teilnehmer.Infos.Rentenversicherungsnummer = ereignis.teilnehmerdaten.sozialversicherungsnummer;
            }
        }
        else if (ereignisTyp == typeof(emaw211.AnwesenheitMonatTyp))
        {
            // Uncorrected attendance messages use the same helper as corrected ones.
            IntegrateEmawAnwesenheit211(emaw, emaw.Ereignis<emaw211.AnwesenheitMonatTyp>(false), customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.PlanungsTyp))
        {
            // The same flattening of calendar months into Day entries as for corrected plans,
            // including the int.Parse failure on non-numeric parts.
            IntegrateEmawPlanung(emaw, emaw.Ereignis<emaw211.PlanungsTyp>(false).kalendermonat.SelectMany(monat => monat.kalendertag.Select(tag => new Day { typ = tag.typ, tag = int.Parse(tag.tag), monat = int.Parse(monat.monat), jahr = int.Parse(monat.jahr) })), customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.AustrittTyp))
        {
            IntegrateEmawAustritt211(emaw, emaw.Ereignis<emaw211.AustrittTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.AustrittBNFTyp))
        {
            IntegrateEmawAustrittBNF211(emaw, emaw.Ereignis<emaw211.AustrittBNFTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.AustrittBVBTyp))
        {
            IntegrateEmawAustrittBVB211(emaw, emaw.Ereignis<emaw211.AustrittBVBTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.BeurteilungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            // Assessments are the only case that uses the file and library parameters. The reason
            // for the assessment is passed as the description text of its enum value, together
            // with the participant's name as text.
            CreateBeurteilung(emaw, customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge), emaw.EreignisDatum, EnumFunctions.GetEmawEnumDescription(emaw.Ereignis<emaw211.BeurteilungTyp>(false).anlass), memFolder, file, emawLib, libTreeNode, libExtensionID, NeuesEreignis, customer.Teilnehmer.Name.ToString());
        }
        else if (ereignisTyp == typeof(emaw211.MitteilungTyp))
        {
            // A notice keeps the UnVerarbeitet status, which matches neither archived nor
            // unprocessed, so the remark at the end records its direction as unknown.
            NeuesEreignis.Status = (int)MessageStatus.UnVerarbeitet;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var ereignis = emaw.Ereignis<emaw211.MitteilungTyp>(false);
        }
        else if (ereignisTyp == typeof(emaw211.MitteilungPraktikumsverguetungTyp)
            || ereignisTyp == typeof(emaw211.WechselAusbildungsformTyp)
            || ereignisTyp == typeof(emaw211.KooperationBetriebTyp)
            || ereignisTyp == typeof(emaw211.WochenFehlzeitTyp)
            || ereignisTyp == typeof(emaw211.VerlaengerungTyp))
        {
            // Archived without reading content, exactly like the corrected forms of these five
            // types.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.RueckmeldungKontaktTyp))
        {
            // Contact feedback is archived and filled into its own slot, with a flag and date on
            // the customer.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            Teilnahmeverlauf registrierung = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.RückmeldungKontakt = true;
            customer.RückmeldungKontaktAm = emaw.EreignisDatum;
            var ereignis = emaw.Ereignis<emaw211.RueckmeldungKontaktTyp>(false);
            var emawDaten = registrierung.EmawDaten[0];
            emawDaten.RueckmeldungKontakt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (ereignisTyp == typeof(emaw211.EintrittTyp))
        {
            // Uncorrected entry messages pass their start date to the shared entry handler.
            IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<emaw211.EintrittTyp>(false).beginn.ToDate());
        }
        else if (ereignisTyp == typeof(emaw211.NichtantrittTyp))
        {
            // Uncorrected non-start messages use the shared non-start handler.
            IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.SVAnmeldungTyp))
        {
            // As with corrections, no Status is set here; the registration is looked up first and
            // the helper then runs.
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
        }
        else if (ereignisTyp == typeof(emaw211.ZustimmungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf reg1 = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var evtZu = emaw.Ereignis<emaw211.ZustimmungTyp>(false);
            // Approval and rejection share one assessment update and differ only in the final
            // flag, true here and false for a rejection.
            UpdateBeurteilung(emaw, reg1, evtZu.begruendung, true);
        }
        else if (ereignisTyp == typeof(emaw211.AblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            Teilnahmeverlauf reg2 = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            var evtAb = emaw.Ereignis<emaw211.AblehnungTyp>(false);
            UpdateBeurteilung(emaw, reg2, evtAb.begruendung, false);
        }
        else if (ereignisTyp == typeof(emaw211.PhaseIVerlaengerungTyp))
        {
            // Uncorrected phase-I extensions are only archived, as in the correction branch.
            NeuesEreignis.Status = (int)MessageStatus.Archiviert;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.PhaseIZustimmungTyp))
        {
            // Phase-I approvals and rejections are kept as received messages without any further
            // change.
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.PhaseIAblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.UnBearbeitet;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (ereignisTyp == typeof(emaw211.PhaseIEndeTyp))
        {
            // Uncorrected phase-I ends use the same helper as corrected ones.
            IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }
        // An event type that matched no branch above changes nothing and still reaches this step.
        // Without a CoSachID no remark is added. Otherwise the text is the event kind plus the
        // part of NamenZusatz before its first '[', so "Max [12]" adds "Max ". Archived messages
        // are recorded as sent, unprocessed ones as received, and every other status as unknown.
        if (emaw.Kunde.CoSachID != null) customer.get_Bemerkungen(emaw.Kunde.CoSachID.Value).Add(emaw.EreignisID, EmawData.ArtToText(emaw.Ereignisart) + (string.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]), emaw.EreignisDatum, (NeuesEreignis.Status == (int)MessageStatus.Archiviert ? Priletra.life.emawUi.EmawMessageDirection.Sended : (NeuesEreignis.Status == (int)MessageStatus.UnBearbeitet ? Priletra.life.emawUi.EmawMessageDirection.Received : Priletra.life.emawUi.EmawMessageDirection.Unknown)), emaw.Bemerkung);
    }
}
