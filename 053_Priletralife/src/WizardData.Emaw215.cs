/*
 * Applies one received eMAW message to an imported participant and to the new event entry that
 * stands for it. The method picks a branch by testing the message's event type for exact equality
 * against a chain of types. A correction message instead switches on the runtime type of its
 * replacement event and calls the same helpers with the corrected payload. Many branches get the
 * registration through GetRegistrierung, then set flags and dates on the customer, a status and
 * remark on the registration, and a completed Ereignis record in its first EmawDaten entry. The
 * status a branch leaves on NeuesEreignis is read by the final block, which adds a remark entry
 * for the customer with a direction derived from that status.
 */
#pragma warning disable CA1416, CA1050

using System;
using EreignisStatus = Raldero.Types.Enums.EreignisStatus;
using System.Windows;
using System.ComponentModel;
using System.IO;
using System.IO.Compression;
using System.Windows.Controls;

using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using System.Collections.Generic;
using System.Linq;


using Priletra.ai.Desktop;
using Priletra.Resources;
using Priletra.life;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;

using Priletra.life.Enumerations;
using Priletra.life.Infrastructure;

using Priletra.life.Types;
using Priletra.life.UI;
using Priletra.life.emawUi;
using Priletra.emaw.Core.emaw215;
using Priletra.life.data.EntityClasses;


using Raldero.Infrastructure.Extensions;


namespace Priletra.life
{
    public partial class WizardData : DependencyObject, IDisposable, INotifyPropertyChanged
    {
        #region EMAW Integration

        /// <summary>
        /// Integriert die Daten einer eMAW-Nachricht version 2.15.0 in den Teilnehmer inkl. Verlauf.
        /// </summary>
        private static void IntegrateEmaw215dataInCustomer(
            emawUi.IEmawData emaw,
            ImportTnClass customer,
            ref Ereignisse NeuesEreignis,
            List<Auftraege> Aufträge,
            DirectoryInfo memFolder,
            FileInfo file,
            OnlineDokumentenBibliothek emawLib,
            int? LibExtensionId,
            TreeNode libTreeNode
            )
        {
            // A correction carries the replacement event in ereignisneu. The switch below chooses
            // a handler with type patterns, so derived types also match, unlike the exact Type
            // comparisons in the else-if chain further down. A replacement type not listed reaches
            // the default and throws, so no remark entry is written at the end of the method.
            if (emaw.EreignisTyp == typeof(KorrekturTyp))
            {
                var korrektur = emaw.Ereignis<KorrekturTyp>();
                switch (korrektur.ereignisneu)
                {
                    // Ereignisgruppe Anmeldung
                    case AnmeldungKontaktTyp anmeldungkontaktKor:
                        // These handlers are the same ones the uncorrected events use below, but
                        // they get their payload from ereignisneu rather than from
                        // emaw.Ereignis<T>().
                        IntegrateEmawAnmeldungKontakt215(emaw, anmeldungkontaktKor, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case AnmeldungTyp anmeldungKor:
                        // Unlike the neighbouring calls, customer and NeuesEreignis are passed by
                        // value here, so this helper can change their contents but cannot replace
                        // the references this method keeps using.
                        IntegrateEmawAnmeldung215(emaw, anmeldungKor, customer, NeuesEreignis, ref Aufträge);
                        break;
                    case SVAnmeldungTyp:
                        // The result of GetRegistrierung is not kept. The call runs before
                        // IntegrateEmawSVAnmeldung, in the same order as in the uncorrected
                        // SVAnmeldungTyp branch.
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
                        IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
                        break;
                    // Ereignisgruppe Teilnahme
                    case EintrittTyp eintrittKor:
                        // The date handed on is the corrected beginn converted by ToDate, not the
                        // message's EreignisDatum.
                        IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, eintrittKor.beginn.ToDate());
                        break;
                    case NichtantrittTyp nichtantrittKor:
                        IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case AnwesenheitMonatTyp anwesenheitKor:
                        IntegrateEmawAnwesenheit215(emaw, anwesenheitKor, customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    // Ereignisgruppe Austritt
                    case PhaseIVerlaengerungTyp:
                        // In the correction path this type also calls GetRegistrierung. The
                        // uncorrected PhaseIVerlaengerungTyp branch further down only sets the
                        // status.
                        NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
                        break;
                    case PhaseIEndeTyp phaseIEndeNeu:
                        IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    // No fields of these seven event kinds are read. A correction of any of them
                    // only sets the status and calls GetRegistrierung, like the matching group in
                    // the else-if chain.
                    case MitteilungPraktikumsverguetungTyp:
                    case WechselAusbildungsformTyp:
                    case WechselAusbildungsformV2Typ:
                    case KooperationBetriebTyp:
                    case KooperationBetriebV2Typ:
                    case WochenFehlzeitTyp:
                    case VerlaengerungTyp:
                        NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                        customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
                        break;
                    // AustrittBNFTyp and AustrittBVBTyp are tested before the general AustrittTyp.
                    // A switch takes the first pattern that matches, so moving AustrittTyp above
                    // them would take over any of its subtypes.
                    case AustrittBNFTyp austrittBNFneu:
                        IntegrateEmawAustrittBnf215(emaw, austrittBNFneu, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case AustrittBVBTyp austrittBVBneu:
                        IntegrateEmawAustrittBvb215(emaw, austrittBVBneu, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    case AustrittTyp austrittneu:
                        IntegrateEmawAustritt215(emaw, austrittneu, ref customer, ref NeuesEreignis, ref Aufträge);
                        break;
                    default:
                        throw new NotImplementedException("fehlender korrigierter Typ: " + korrektur.ereignisneu.GetType().Name);
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAnmeldungTyp))
            {
                // This is the only branch that asks GetRegistrierung for DefinedTypes.AGH. Every
                // other call in the method passes DefinedTypes.none.
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                customer.Anmeldung = true;
                customer.AnmeldungAm = emaw.EreignisDatum;

                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.AGH, false);

                var aghAnmeldungTyp = emaw.Ereignis<AGHAnmeldungTyp>();
                // Registration status codes written in this method are 0 to 4, and 4 is set only
                // here.
                tnV.Status = 4;
                tnV.StatusSeit = emaw.EreignisDatum;

                // EmawDaten[0] is indexed directly here and in many branches below, so the
                // registration needs at least one EmawDaten entry or an index exception ends the
                // method.
                var daten = tnV.EmawDaten[0];
                // The record takes its date and id from NeuesEreignis, not from emaw, so it refers
                // to the event entry created for this message.
                daten.Anmeldung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The last argument is false here and true in the AGHZusageAATyp branch, which
                // passes anmeldedaten of its own payload.
                IntegrateAghAnmeldedaten215(customer, tnV, daten, NeuesEreignis.EreignisDatum, aghAnmeldungTyp.anmeldedaten, false);
            }
            else if (emaw.EreignisTyp == typeof(AGHZusageTraegerTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.ZusageTräger = true;
                customer.ZusageTrägerAm = emaw.EreignisDatum;

                tnV.Status = 1;
                tnV.StatusSeit = emaw.EreignisDatum;
                // An empty string replaces a missing remark before a dated line is appended, with
                // Environment.NewLine as the separator argument. The date uses the current
                // culture's short date format.
                tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

                var daten = tnV.EmawDaten[0];
                daten.ZusageTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The acceptance payload is read only inside IntegrateAghZusagedaten215, after the
                // flags and status above are set.
                IntegrateAghZusagedaten215(tnV, daten, emaw.Ereignis<AGHZusageTraegerTyp>());
            }
            else if (emaw.EreignisTyp == typeof(AGHAbsageTraegerTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.AbsageTräger = true;
                customer.AbsageTrägerAm = emaw.EreignisDatum;

                // Unlike the acceptance branch above, no payload data is read here. Only the
                // flags, status 1, a note and the AbsageTräger record change.
                tnV.Status = 1; tnV.StatusSeit = emaw.EreignisDatum;
                tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                tnV.EmawDaten[0].AbsageTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHAbsageAATyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                // This refusal clears customer.Eintritt, and the AGHZusageAATyp branch below sets
                // it true.
                customer.Eintritt = false;
                customer.AbsageAA = true;
                customer.AbsageAAAm = emaw.EreignisDatum;

                tnV.Status = 1; tnV.StatusSeit = emaw.EreignisDatum;
                tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                tnV.EmawDaten[0].AbsageAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHZusageAATyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.Eintritt = true;
                customer.ZusageAA = true;
                customer.ZusageAAAm = emaw.EreignisDatum;

                // Status starts at 0 here and may be changed to 3 by the end-date check below.
                tnV.Status = 0;
                tnV.StatusSeit = emaw.EreignisDatum;

                var aghZusageAATyp = emaw.Ereignis<AGHZusageAATyp>();
                tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);
                var daten = tnV.EmawDaten[0];
                daten.ZusageAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                IntegrateAghAnmeldedaten215(customer, tnV, daten, NeuesEreignis.EreignisDatum, aghZusageAATyp.anmeldedaten, true);

                // The check runs after IntegrateAghAnmeldedaten215, so it sees any real end date
                // that call has written. An end strictly before today switches to status 3, dated
                // at that end. For example, an end of yesterday gives status 3 with StatusSeit
                // yesterday, while an end of today or later keeps status 0.
                if (tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis != null
                    && tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis < DateTime.Today)
                {
                    tnV.Status = 3;
                    tnV.StatusSeit = (DateTime)tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis;
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHNichtantrittVonTraegerTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                // Only the flags and the NichtantrittTräger record change. The registration's
                // status and remarks stay as they were.
                customer.AGHNichtantritt = true;
                customer.AGHNichtantrittAm = emaw.EreignisDatum;

                tnV.EmawDaten[0].NichtantrittTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(AGHBestaetigungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.AGHNichtantrittBestätigt = true;
                customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;

                var aghBestaetigungTyp = emaw.Ereignis<AGHBestaetigungTyp>();
                // Only a confirmation of the provider's non-start is handled. Any other event kind
                // throws, so the flag already set on the customer above stays in memory, but no
                // note is written.
                switch (aghBestaetigungTyp.ereignis.art)
                {
                    case EreignisArtTyp.AGHNichtantrittVonTraeger:
                        // A confirmed non-start sets the registration back to status 1, dated at
                        // the message date.
                        tnV.Status = 1; tnV.StatusSeit = emaw.EreignisDatum;
                        tnV.EmawDaten[0].NichtantrittBestätigung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                        break;
                    default:
                        throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAblehnungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.AGHNichtantrittAbgelehnt = true;
                customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;

                var aghAblehnungTyp = emaw.Ereignis<AGHAblehnungTyp>();
                switch (aghAblehnungTyp.ereignis.art)
                {
                    case EreignisArtTyp.AGHNichtantrittVonTraeger:
                        tnV.EmawDaten[0].NichtantrittAblehnung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                        // Rejecting the non-start reopens the earlier record: it is marked not
                        // done and its date is cleared. This expects the NichtantrittTräger record
                        // written by an earlier AGHNichtantrittVonTraegerTyp message to be
                        // present. The status is not changed.
                        tnV.EmawDaten[0].NichtantrittTräger.Erledigt = false;
                        tnV.EmawDaten[0].NichtantrittTräger.Datum = null;
                        break;
                    default:
                        throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAenderungTeilnehmerdatenTyp))
            {
                // This branch works on customer.Teilnehmer only and does not call
                // GetRegistrierung, so no registration is looked up here.
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;

                var aghAenderungTeilnehmerdatenTyp = emaw.Ereignis<AGHAenderungTeilnehmerdatenTyp>();

                // Given name and family name are overwritten with the message values
                // unconditionally.
                customer.Teilnehmer.Name.Vorname = aghAenderungTeilnehmerdatenTyp.vorname;
                customer.Teilnehmer.Name.Nachname = aghAenderungTeilnehmerdatenTyp.name;

                // Teilnehmer-Adresse
                if (aghAenderungTeilnehmerdatenTyp.adresse != null)
                {
                    // The fifth argument to CreateAdresse is true only when the message has no
                    // betreuerdaten. The address is dated with the new event's date.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(aghAenderungTeilnehmerdatenTyp.adresse, null, NeuesEreignis.EreignisDatum, true, aghAenderungTeilnehmerdatenTyp.betreuerdaten == null, "Wohnort (Änderung)", null));

                    if (!String.IsNullOrEmpty(aghAenderungTeilnehmerdatenTyp.adressezusatz))
                    {
                        // Last() is taken as the address that AddAdresse has just added, and the
                        // additional delivery line goes onto its Anschrift.
                        var adresse = customer.Teilnehmer.Adressen.Last();
                        if (!String.IsNullOrEmpty(aghAenderungTeilnehmerdatenTyp.adressezusatz))
                            adresse.Anschrift.Zustellzusatz = aghAenderungTeilnehmerdatenTyp.adressezusatz;
                    }
                }

                // Betreuer-Adresse
                if (aghAenderungTeilnehmerdatenTyp.betreuerdaten != null)
                {
                    // betreuerkontakt may be missing, in which case the null-conditional access
                    // passes null for kommunikation. betreuerdaten.adresse is passed as it is.
                    AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(aghAenderungTeilnehmerdatenTyp.betreuerdaten.adresse, aghAenderungTeilnehmerdatenTyp.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", aghAenderungTeilnehmerdatenTyp.betreuerdaten.betreuerkontakt));
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonJCTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                // An exit of this kind sets Austritt and status 2 at once. The real end is written
                // only when the message carries an austrittsdatum; otherwise the previous value
                // stays.
                customer.Austritt = true;
                customer.AustrittVorzeitigAA = true;
                customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;

                tnV.EmawDaten[0].AustrittVorzeitigAA = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                tnV.Status = 2; tnV.StatusSeit = emaw.EreignisDatum;

                var aghAustrittVorzeitigVonJCTyp = emaw.Ereignis<AGHAustrittVorzeitigVonJCTyp>();

                if (aghAustrittVorzeitigVonJCTyp.austrittsdatum != null)
                {
                    tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis = aghAustrittVorzeitigVonJCTyp.austrittsdatum.ToDate();
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonTraegerTyp))
            {
                // This request neither sets customer.Austritt nor changes the status. Those change
                // only in the confirmation branch below, which sets status 2, or the rejection
                // branch, which sets Austritt false.
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.AustrittVorzeitigTräger = true;
                customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;

                var aghAustrittVorzeitigVonTraegerTyp = emaw.Ereignis<AGHAustrittVorzeitigVonTraegerTyp>();

                // The date is formatted here only when present, so a missing exit date leaves it
                // out of the remark.
                tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt" + (aghAustrittVorzeitigVonTraegerTyp.austrittsdatum != null ? " zum " + aghAustrittVorzeitigVonTraegerTyp.austrittsdatum.ToDate().ToShortDateString() : "") + " beantragt.",
                    Environment.NewLine);

                tnV.EmawDaten[0].AustrittVorzeitigTräger = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The requested date becomes the real end right away. AGHAblehnungAustrittTyp
                // clears it again if the exit is refused.
                if (aghAustrittVorzeitigVonTraegerTyp.austrittsdatum != null)
                {
                    tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis = aghAustrittVorzeitigVonTraegerTyp.austrittsdatum.ToDate();
                }
            }
            else if (emaw.EreignisTyp == typeof(AGHBestaetigungAustrittTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.Austritt = true;
                customer.AustrittVorzeitigBestätigung = true;
                customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;

                tnV.EmawDaten[0].AustrittBestätigung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                tnV.Status = 2; tnV.StatusSeit = emaw.EreignisDatum;
            }
            else if (emaw.EreignisTyp == typeof(AGHAblehnungAustrittTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                // The refusal sets Austritt false and clears the real end date below, undoing what
                // the request branch wrote, but it leaves the status unchanged.
                customer.Austritt = false;
                customer.AustrittVorzeitigAblehnung = true;
                customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;

                var aghAblehnungAustrittTyp = emaw.Ereignis<AGHAblehnungAustrittTyp>();
                // Only the two listed reasons add a note. Any other begruendung value records the
                // refusal without one.
                if (aghAblehnungAustrittTyp.begruendung == AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum)
                {
                    tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
                }
                else if (aghAblehnungAustrittTyp.begruendung == AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt)
                {
                    tnV.Bemerkungen = (tnV.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
                }

                tnV.EmawDaten[0].AustrittAblehnung = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
                tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
            }
            else if (emaw.EreignisTyp == typeof(AGHVerlaengerungTeilnahmeTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                var aghVerlaengerungTeilnahmeTyp = emaw.Ereignis<AGHVerlaengerungTeilnahmeTyp>();
                // The extension end replaces both the funding end and the planned end of the first
                // qualification stage.
                tnV.FoerderZeitraum.Bis = aghVerlaengerungTeilnahmeTyp.verlaengerungbis.ToDate();
                tnV.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = tnV.FoerderZeitraum.Bis;

                // Status an Förderzeitraum anpassen
                if (tnV.Status == 3)
                {
                    // Only status 3 is adjusted. If the new end is after today, status returns to
                    // 0, dated from the real start (default DateTime when none is set), and the
                    // real end is cleared; for example, extending to ten days from today reopens
                    // it. If the new end is today or earlier, status stays 3 and both StatusSeit
                    // and the real end move to the new end.
                    if (tnV.FoerderZeitraum.Bis.Value > DateTime.Today)
                    {
                        tnV.Status = 0;
                        tnV.StatusSeit = tnV.Qualifizierungsstufen[0].RealerZeitraum.Von.GetValueOrDefault();
                        tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                    }
                    else
                    {
                        tnV.StatusSeit = (DateTime)tnV.FoerderZeitraum.Bis;
                        tnV.Qualifizierungsstufen[0].RealerZeitraum.Bis = tnV.StatusSeit;
                    }
                }
            }
            else if (emaw.EreignisTyp == typeof(AnmeldungTyp)
                || emaw.EreignisTyp == typeof(AnmeldungBeiTraegerTyp)
                || emaw.EreignisTyp == typeof(AnmeldungABHTyp)
                || emaw.EreignisTyp == typeof(AnmeldungBAETyp)
                || emaw.EreignisTyp == typeof(AnmeldungBVBTyp)
                || emaw.EreignisTyp == typeof(AnmeldungAMPTyp)
                || emaw.EreignisTyp == typeof(AnmeldungREHATyp))
            {
                // The exact type tests above list each registration type because typeof equality
                // does not match derived types. All seven are handed on through
                // Ereignis<AnmeldungTyp>().
                IntegrateEmawAnmeldung215(emaw, emaw.Ereignis<AnmeldungTyp>(), customer, NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(AnmeldungKontaktTyp))
            {
                IntegrateEmawAnmeldungKontakt215(emaw, emaw.Ereignis<AnmeldungKontaktTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(AenderungAnsprechpartnerBATyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                var aenderungAnsprechpartnerBATyp = emaw.Ereignis<AenderungAnsprechpartnerBATyp>();
                // The contact is applied only when the message carries one. The status and
                // registration lookup above happen either way.
                if (aenderungAnsprechpartnerBATyp.ansprechpartnerba != null)
                {
                    IntegrateKontaktTyp215(tnV, aenderungAnsprechpartnerBATyp.ansprechpartnerba);
                }
            }
            else if (emaw.EreignisTyp == typeof(AenderungTeilnehmerdatenTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                var aenderungNaechsteStelle = emaw.Ereignis<AenderungTeilnehmerdatenTyp>();
                // The two parts are independent: either, both or neither may be present, and each
                // is applied only when non-null. The contact goes to the registration, the
                // participant data to customer.Teilnehmer.
                if (aenderungNaechsteStelle.ansprechpartnerba != null)
                {
                    IntegrateKontaktTyp215(tnV, aenderungNaechsteStelle.ansprechpartnerba);
                }
                if (aenderungNaechsteStelle.teilnehmerdaten != null)
                {
                    IntegrateTeilnehmerdatenTyp215(customer.Teilnehmer, aenderungNaechsteStelle.teilnehmerdaten, NeuesEreignis.EreignisDatum);
                }
            }
            else if (emaw.EreignisTyp == typeof(AnwesenheitMonatTyp))
            {
                IntegrateEmawAnwesenheit215(emaw, emaw.Ereignis<AnwesenheitMonatTyp>(), customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(AustrittTyp))
            {
                IntegrateEmawAustritt215(emaw, emaw.Ereignis<AustrittTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(AustrittBNFTyp))
            {
                IntegrateEmawAustrittBnf215(emaw, emaw.Ereignis<AustrittBNFTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(AustrittBVBTyp))
            {
                IntegrateEmawAustrittBvb215(emaw, emaw.Ereignis<AustrittBVBTyp>(), ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(BeurteilungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                // anlass is turned into its description text, with true as the flag argument,
                // before the assessment is created.
                var anlass = emaw.Ereignis<BeurteilungTyp>().anlass.GetEmawEnumDescription(true);
                // This is the only branch that uses memFolder, file, emawLib, libTreeNode and
                // LibExtensionId. The participant's name is passed as its ToString() text.
                CreateBeurteilung(emaw, tnV, emaw.EreignisDatum, anlass, memFolder, file, emawLib, libTreeNode, LibExtensionId, NeuesEreignis, customer.Teilnehmer.Name.ToString());
            }
            else if (emaw.EreignisTyp == typeof(MitteilungTyp))
            {
                // The status is the literal 1 rather than an EreignisStatus member. The switch at
                // the end maps only 2 and 13, so this message is recorded with direction Unknown.
                NeuesEreignis.Status = 1;
            }
            else if (emaw.EreignisTyp == typeof(MitteilungPraktikumsverguetungTyp)
                    || emaw.EreignisTyp == typeof(WechselAusbildungsformTyp)
                    || emaw.EreignisTyp == typeof(WechselAusbildungsformV2Typ)
                    || emaw.EreignisTyp == typeof(KooperationBetriebTyp)
                    || emaw.EreignisTyp == typeof(KooperationBetriebV2Typ)
                    || emaw.EreignisTyp == typeof(WochenFehlzeitTyp)
                    || emaw.EreignisTyp == typeof(VerlaengerungTyp))
            {
                // For these kinds only the status is set and GetRegistrierung is called, and its
                // result is not used.
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
            }
            else if (emaw.EreignisTyp == typeof(RueckmeldungKontaktTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                customer.RückmeldungKontakt = true;
                customer.RückmeldungKontaktAm = emaw.EreignisDatum;

                // Only the flags and the RueckmeldungKontakt record change; the registration's
                // status stays as it was.
                tnV.EmawDaten[0].RueckmeldungKontakt = new Ereignis { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else if (emaw.EreignisTyp == typeof(EintrittTyp))
            {
                // The date handed on is beginn from the payload, converted by ToDate.
                IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<EintrittTyp>().beginn.ToDate());
            }
            else if (emaw.EreignisTyp == typeof(NichtantrittTyp))
            {
                IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }
            else if (emaw.EreignisTyp == typeof(SVAnmeldungTyp))
            {
                customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);
                IntegrateEmawSVAnmeldung(customer, NeuesEreignis);
            }
            else if (emaw.EreignisTyp == typeof(ZustimmungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                ZustimmungTyp zustimmung = emaw.Ereignis<ZustimmungTyp>();
                // Approval and rejection share UpdateBeurteilung. The boolean tells it which one
                // arrived: true for ZustimmungTyp and false for AblehnungTyp below.
                UpdateBeurteilung(emaw, tnV, zustimmung.begruendung, true);
            }
            else if (emaw.EreignisTyp == typeof(AblehnungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
                var tnV = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTypes.none, false);

                AblehnungTyp ablehnung = emaw.Ereignis<AblehnungTyp>();
                UpdateBeurteilung(emaw, tnV, ablehnung.begruendung, false);
            }
            else if (emaw.EreignisTyp == typeof(PhaseIVerlaengerungTyp))
            {
                // Unlike its correction case, this branch neither calls GetRegistrierung nor
                // touches customer data. Like the approval and rejection branches after it, it
                // only sets the status.
                NeuesEreignis.Status = (int)EreignisStatus.AendernGesendet;
            }
            else if (emaw.EreignisTyp == typeof(PhaseIZustimmungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
            }
            else if (emaw.EreignisTyp == typeof(PhaseIAblehnungTyp))
            {
                NeuesEreignis.Status = (int)EreignisStatus.AnmeldungEingegangen;
            }
            else if (emaw.EreignisTyp == typeof(PhaseIEndeTyp))
            {
                IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
            }

            // This step runs after every branch that returns normally, including when no branch
            // matched the type, in which case NeuesEreignis.Status keeps the value it had on
            // entry. Nothing is recorded when CoSachID is null.
            if (emaw.Kunde.CoSachID != null)
            {
                // Remarks are fetched per CoSachID, and the message's EreignisID is the first
                // argument of the entry added to them.
                var ereignisBemerkungen = customer.get_Bemerkungen((Guid)emaw.Kunde.CoSachID);

                // The label is the text for the event kind plus NamenZusatz cut at the first '['.
                // For example, a suffix "Abc [7]" adds "Abc " with its trailing space, a suffix
                // without '[' is added whole, and a blank one adds nothing. The direction comes
                // from the raw status number: 2 gives Received, 13 gives Sended and any other
                // value gives Unknown.
                ereignisBemerkungen.Add(emaw.EreignisID, emawUi.EmawData.ArtToText(emaw.Ereignisart) + (String.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]),
                emaw.EreignisDatum,
                 NeuesEreignis.Status switch
                {
                     2 => Priletra.life.emawUi.EmawMessageDirection.Received,
                     13 => Priletra.life.emawUi.EmawMessageDirection.Sended,
                     _ => Priletra.life.emawUi.EmawMessageDirection.Unknown
                 }, emaw.Bemerkung);
            }
        }
        #endregion
    }
}
