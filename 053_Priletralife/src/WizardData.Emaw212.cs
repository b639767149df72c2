/*
 * Turns one received eMAW message of interface version 212 into changes on an import customer, its
 * registration and the event record that logs the message. The single method tests the message's
 * event type against a long chain of exact type comparisons and runs the matching branch. A
 * correction message is unpacked first and its replacement event is sent on to the same helpers as
 * the direct event types. Most branches look up the registration with GetRegistrierung and set
 * flags and dates on the customer. They also stamp the first EmawDaten entry of the registration
 * and choose the event status. After the chain, the status that was set decides the direction
 * label of a remark written under the case worker's id.
 */
using System.Data;
using System.Linq;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw212;
using Priletra.life.Enumerations;
using Priletra.life.emawUi;

namespace Priletra.life;

public partial class WizardData
{
    /// <summary>
    /// Only the BeurteilungTyp branch uses memFolder, file, emawLib, LibExtensionId and
    /// libTreeNode. NeuesEreignis, customer and Aufträge are passed on by ref in many calls, so a
    /// callee can replace them. The closing remark block then reads whatever value the callee left.
    /// A message type that matches no branch sets nothing here and still reaches that remark block
    /// with the status it came in with.
    /// </summary>
    private static void IntegrateEmaw212dataInCustomer(IEmawData emaw, ImportTnClass customer, ref Ereignisse NeuesEreignis, List<Auftraege> Aufträge, DirectoryInfo memFolder, FileInfo file, OnlineDokumentenBibliothek emawLib, int? LibExtensionId, TreeNode? libTreeNode)
    {
        // The comparison is exact type equality, so a derived type does not fall into a base
        // type's branch. Every event type handled here must therefore be listed by name.
        if (emaw.EreignisTyp == typeof(KorrekturTyp))
        {
            // A correction carries its replacement event in ereignisneu; the switch below handles
            // that inner event instead of the correction itself.
            KorrekturTyp Korrektur = emaw.Ereignis<KorrekturTyp>(false);
            // C# tests switch patterns from top to bottom and runs the first one that matches.
            // That is why AnmeldungKontaktTyp comes before AnmeldungTyp and the two special exit
            // types come before AustrittTyp.
            switch (Korrektur.ereignisneu)
            {
                case AnmeldungKontaktTyp AnmeldungKontaktEreignis:
                    IntegrateEmawAnmeldungKontakt212(emaw, AnmeldungKontaktEreignis, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AnmeldungTyp AnmeldungEreignis:
                    IntegrateEmawAnmeldung212(emaw, AnmeldungEreignis, customer, NeuesEreignis, ref Aufträge);
                    break;
                case SVAnmeldungTyp SVAnmeldung:
                    // The returned registration is not used here. The call is followed by
                    // IntegrateEmawSVAnmeldung, as in the direct SVAnmeldungTyp branch.
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    IntegrateEmawSVAnmeldung((ImportTnClass)customer, NeuesEreignis);
                    break;
                case PlanungsTyp Planung:
                    // The planned months are flattened into one sequence of days. For example,
                    // monat "07" with tag "15" becomes a Day with monat 7 and tag 15. SelectMany
                    // is deferred, so int.Parse runs only when IntegrateEmawPlanung enumerates the
                    // sequence. A non-numeric value throws FormatException at that point.
                    IntegrateEmawPlanung(emaw, Planung.kalendermonat.SelectMany((PlanungsKalenderMonatTyp monat) => monat.kalendertag.Select((KalenderTagBasisTyp tag) => new Day()
                    {
                        typ = tag.typ,
                        tag = int.Parse(tag.tag),
                        monat = int.Parse(monat.monat),
                        jahr = int.Parse(monat.jahr)
                    })), (ImportTnClass)customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case EintrittTyp Eintritt:
                    IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, Eintritt.beginn.ToDate());
                    break;
                case NichtantrittTyp Nichtantritt:
                    IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AnwesenheitMonatTyp AnwesenheitMonat:
                    IntegrateEmawAnwesenheit212(emaw, AnwesenheitMonat, customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case PhaseIVerlaengerungTyp PhaseIVerlaengerung:
                    // Unlike the direct PhaseIVerlaengerungTyp branch further down, the corrected
                    // event also looks up the registration.
                    NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    break;
                case PhaseIEndeTyp PhaseIEnde:
                    IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case MitteilungPraktikumsverguetungTyp:
                case WechselAusbildungsformTyp:
                case KooperationBetriebTyp:
                case WochenFehlzeitTyp:
                case VerlaengerungTyp:
                    // These five event types are only marked as completed and matched to a
                    // registration; their content is not read.
                    NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
                    customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
                    break;
                case AustrittBNFTyp Austritt:
                    IntegrateEmawAustrittBnf212(emaw, Austritt, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AustrittBVBTyp AustrittBVB:
                    IntegrateEmawAustrittBvb212(emaw, AustrittBVB, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                case AustrittTyp Austritt2:
                    IntegrateEmawAustritt212(emaw, Austritt2, ref customer, ref NeuesEreignis, ref Aufträge);
                    break;
                default:
                    // Any other corrected event type stops the import with an exception naming
                    // that type.
                    throw new NotImplementedException("fehlender korrigierter Typ: " + Korrektur.ereignisneu.GetType().Name);
            }
        }
        else if (emaw.EreignisTyp == typeof(AGHAnmeldungTyp))
        {
            // The registration is looked up with DefinedTyp AGH, which this branch alone passes.
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;

            customer.Anmeldung = true;
            customer.AnmeldungAm = emaw.EreignisDatum;

            Priletra.life.data.EntityClasses.Teilnahmeverlauf registrationAgh = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge, DefinedTyp: DefinedTypes.AGH);
            AGHAnmeldungTyp aghAnmeldungTyp = emaw.Ereignis<AGHAnmeldungTyp>(false);

            // A new registration waits until the job centre's decision arrives in AGHZusageAATyp
            // or AGHAbsageAATyp.
            registrationAgh.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
            registrationAgh.StatusSeit = emaw.EreignisDatum;

            // The first EmawDaten entry holds the per-event stamps. Every branch that uses it
            // expects at least one entry to exist.
            var teilnehmer_daten_agh = registrationAgh.EmawDaten[0];
            // Each stamp records the date and id of the current message and is marked Erledigt.
            teilnehmer_daten_agh.Anmeldung = new Ereignis() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // The same helper runs again from the AGHZusageAATyp branch, with the last argument
            // true instead of false.
            IntegrateAghAnmeldedaten212(customer, registrationAgh, teilnehmer_daten_agh, NeuesEreignis.EreignisDatum, aghAnmeldungTyp.anmeldedaten, false);
        }
        else if (emaw.EreignisTyp == typeof(AGHZusageTraegerTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;

            var registration_t_zusage = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.ZusageTräger = true;
            customer.ZusageTrägerAm = emaw.EreignisDatum;

            registration_t_zusage.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
            registration_t_zusage.StatusSeit = emaw.EreignisDatum;
            // The ?? stops a null remark from reaching ConcatString. The new text is joined to any
            // earlier remarks with Environment.NewLine.
            registration_t_zusage.Bemerkungen = (registration_t_zusage.Bemerkungen ?? "").ConcatString("AGH-Zusage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            var teilnehmer_daten_t_zusage = registration_t_zusage.EmawDaten[0];
            teilnehmer_daten_t_zusage.ZusageTräger = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // The message is read a second time here through Ereignis<AGHZusageTraegerTyp>, which
            // supplies the data for the helper.
            IntegrateAghZusagedaten212(registration_t_zusage, teilnehmer_daten_t_zusage, emaw.Ereignis<AGHZusageTraegerTyp>(false));
        }
        else if (emaw.EreignisTyp == typeof(AGHAbsageTraegerTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
            Priletra.life.data.EntityClasses.Teilnahmeverlauf aghAbsageRegistration = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.AbsageTräger = true;
            customer.AbsageTrägerAm = emaw.EreignisDatum;

            aghAbsageRegistration.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
            aghAbsageRegistration.StatusSeit = emaw.EreignisDatum;
            aghAbsageRegistration.Bemerkungen = (aghAbsageRegistration.Bemerkungen ?? "").ConcatString("AGH-Absage übermittelt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            // Unlike the acceptance branch, the provider's refusal passes no further event data
            // on.
            aghAbsageRegistration.EmawDaten[0].AbsageTräger = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(AGHAbsageAATyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            Priletra.life.data.EntityClasses.Teilnahmeverlauf reg_aa_abs = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            // The job centre's refusal clears Eintritt, so the customer counts as not entered; the
            // acceptance branch below sets it to true.
            customer.Eintritt = false;
            customer.AbsageAA = true;
            customer.AbsageAAAm = emaw.EreignisDatum;

            reg_aa_abs.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
            reg_aa_abs.StatusSeit = emaw.EreignisDatum;
            reg_aa_abs.Bemerkungen = (reg_aa_abs.Bemerkungen ?? "").ConcatString("AGH-Absage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            reg_aa_abs.EmawDaten[0].AbsageAA = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(AGHZusageAATyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_aa_zus = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            // This is the only AGH branch that moves the registration to Aktiv.
            customer.Eintritt = true;
            customer.ZusageAA = true;
            customer.ZusageAAAm = emaw.EreignisDatum;

            reg_aa_zus.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
            reg_aa_zus.StatusSeit = emaw.EreignisDatum;
            reg_aa_zus.Bemerkungen = (reg_aa_zus.Bemerkungen ?? "").ConcatString("AGH-Zusage durch JC bestätigt am " + emaw.EreignisDatum.ToShortDateString(), Environment.NewLine);

            var emaw_daten_reg_aa_zus = reg_aa_zus.EmawDaten[0];
            emaw_daten_reg_aa_zus.ZusageAA = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            AGHZusageAATyp aGHZusageAATypzus = emaw.Ereignis<AGHZusageAATyp>(false);
            // The data from the acceptance is applied before the end-date check below, so that
            // check sees any end date the helper has written.
            IntegrateAghAnmeldedaten212(customer, reg_aa_zus, emaw_daten_reg_aa_zus, NeuesEreignis.EreignisDatum, aGHZusageAATypzus.anmeldedaten, true);

            // A registration whose real end already lies before today is closed at that end date.
            // For example, an end of yesterday gives Beendet since yesterday. An end of today
            // stays Aktiv, because the comparison is strict.
            if (reg_aa_zus.Qualifizierungsstufen[0].RealerZeitraum.Bis != null && reg_aa_zus.Qualifizierungsstufen[0].RealerZeitraum.Bis.Value < DateTime.Today)
            {
                reg_aa_zus.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Beendet;
                reg_aa_zus.StatusSeit = reg_aa_zus.Qualifizierungsstufen[0].RealerZeitraum.Bis.Value;
            }
        }
        else if (emaw.EreignisTyp == typeof(AGHNichtantrittVonTraegerTyp))
        {
            // Only the customer flags and the NichtantrittTräger stamp change; the registration
            // status is left as it is.
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
            var reg_aNich = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.AGHNichtantritt = true;
            customer.AGHNichtantrittAm = emaw.EreignisDatum;

            var emaw_daten_reg_aNich = reg_aNich.EmawDaten[0];
            emaw_daten_reg_aNich.NichtantrittTräger = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(AGHBestaetigungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_t_best = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            // The customer flags are set before the event kind is checked, so they are already
            // changed when the exception below is thrown.
            customer.AGHNichtantrittBestätigt = true;
            customer.AGHNichtantrittBestätigtAm = emaw.EreignisDatum;

            // A confirmation is handled only when it answers a non-start report from the provider,
            // meaning an AGHNichtantrittVonTraeger event.
            if (emaw.Ereignis<AGHBestaetigungTyp>(false).ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
            {
                // After a confirmed non-start the registration goes back to Wartet.
                reg_t_best.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Wartet;
                reg_t_best.StatusSeit = emaw.EreignisDatum;
                var agh_teilnehmer_daten_nichtantrittbestätigung = reg_t_best.EmawDaten[0];
                agh_teilnehmer_daten_nichtantrittbestätigung.NichtantrittBestätigung = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            }
            else
                throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
        }
        else if (emaw.EreignisTyp == typeof(AGHAblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_t_abl = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.AGHNichtantrittAbgelehnt = true;
            customer.AGHNichtantrittAbgelehntAm = emaw.EreignisDatum;

            // As in the confirmation branch, only a refusal of the provider's non-start report is
            // handled; any other referenced event throws.
            if (emaw.Ereignis<AGHAblehnungTyp>(false).ereignis.art == EreignisArtTyp.AGHNichtantrittVonTraeger)
            {
                var agh_teilnehmer_daten_nichtantrittabgelehnung = reg_t_abl.EmawDaten[0];
                agh_teilnehmer_daten_nichtantrittabgelehnung.NichtantrittAblehnung = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

                // The refusal reopens the non-start report. The code expects a NichtantrittTräger
                // stamp to exist already, such as the one written by the
                // AGHNichtantrittVonTraegerTyp branch.
                agh_teilnehmer_daten_nichtantrittabgelehnung.NichtantrittTräger.Erledigt = false;
                agh_teilnehmer_daten_nichtantrittabgelehnung.NichtantrittTräger.Datum = null;
            }
            else
                throw new NotImplementedException("AGH-Bestätigung auf ein nicht behandeltes Ereignis gefunden.");
        }
        else if (emaw.EreignisTyp == typeof(AGHAenderungTeilnehmerdatenTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;

            AGHAenderungTeilnehmerdatenTyp aGHAenderungTeilnehmerdatenTyp = emaw.Ereignis<AGHAenderungTeilnehmerdatenTyp>(false);

            // First and last name are overwritten with the values from the message as they stand.
            customer.Teilnehmer.Name.Vorname = aGHAenderungTeilnehmerdatenTyp.vorname;
            customer.Teilnehmer.Name.Nachname = aGHAenderungTeilnehmerdatenTyp.name;

            if (aGHAenderungTeilnehmerdatenTyp.adresse is not null)
            {
                // The fifth argument is true exactly when the message carries no guardian data.
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(aGHAenderungTeilnehmerdatenTyp.adresse, null, NeuesEreignis.EreignisDatum, true, aGHAenderungTeilnehmerdatenTyp.betreuerdaten is null, "Wohnort (Änderung)", null));

                if (!string.IsNullOrEmpty(aGHAenderungTeilnehmerdatenTyp.adressezusatz))
                {
                    // Takes the last address on the list, expecting AddAdresse to have appended
                    // the address just created.
                    var wohnort_PA = customer.Teilnehmer.Adressen.Last();
                    if (!string.IsNullOrEmpty(aGHAenderungTeilnehmerdatenTyp.adressezusatz))
                        wohnort_PA.Anschrift.Zustellzusatz = aGHAenderungTeilnehmerdatenTyp.adressezusatz;
                }
            }

            // betreuerkontakt is optional; without it the guardian entry has no communication
            // data and no name.
            if (aGHAenderungTeilnehmerdatenTyp.betreuerdaten is not null)
                AddAdresse(customer.Teilnehmer.Adressen, CreateAdresse(aGHAenderungTeilnehmerdatenTyp.betreuerdaten.adresse, aGHAenderungTeilnehmerdatenTyp.betreuerdaten.betreuerkontakt?.kommunikation, NeuesEreignis.EreignisDatum, false, true, "Betreuer/Vormund (Änderung)", aGHAenderungTeilnehmerdatenTyp.betreuerdaten.betreuerkontakt));
        }
        else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonJCTyp))
        {
            // This is the job centre's early exit, so the status is ResponseWaiting; the
            // provider's early exit below is MessageCompleted.
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_aa_aus_vor = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.Austritt = true;

            customer.AustrittVorzeitigAA = true;
            customer.AustrittVorzeitigAAAm = emaw.EreignisDatum;

            AGHAustrittVorzeitigVonJCTyp aGHAustrittVorzeitigVonJCTyp = emaw.Ereignis<AGHAustrittVorzeitigVonJCTyp>(false);

            var emaw_daten_reg_aa_aus_vor = reg_aa_aus_vor.EmawDaten[0];
            emaw_daten_reg_aa_aus_vor.AustrittVorzeitigAA = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // The status is set to the value one above Abgebrochen. The AGHBestaetigungAustrittTyp
            // branch writes the same value.
            reg_aa_aus_vor.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen + 1;
            reg_aa_aus_vor.StatusSeit = emaw.EreignisDatum;

            // Without an exit date the real end of the first qualification stage stays unchanged.
            if (aGHAustrittVorzeitigVonJCTyp.austrittsdatum is not null)
                reg_aa_aus_vor.Qualifizierungsstufen[0].RealerZeitraum.Bis = aGHAustrittVorzeitigVonJCTyp.austrittsdatum.ToDate();
        }
        else if (emaw.EreignisTyp == typeof(AGHAustrittVorzeitigVonTraegerTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
            var reg_aus_vor_t = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.AustrittVorzeitigTräger = true;
            customer.AustrittVorzeitigTrägerAm = emaw.EreignisDatum;

            AGHAustrittVorzeitigVonTraegerTyp aGHAustrittVorzeitigVonTraegerTyp = emaw.Ereignis<AGHAustrittVorzeitigVonTraegerTyp>(false);
            // The exit date is optional; without it the remark names no date.
            reg_aus_vor_t.Bemerkungen = (reg_aus_vor_t.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt" + (aGHAustrittVorzeitigVonTraegerTyp.austrittsdatum is null ? "" : " zum " + aGHAustrittVorzeitigVonTraegerTyp.austrittsdatum.ToDate().ToShortDateString()) + " beantragt.", Environment.NewLine);

            var agh_teilnehmer_daten_aus_vor_t = reg_aus_vor_t.EmawDaten[0];
            agh_teilnehmer_daten_aus_vor_t.AustrittVorzeitigTräger = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // The requested exit date becomes the real end at once, before the job centre confirms
            // or refuses it.
            if (aGHAustrittVorzeitigVonTraegerTyp.austrittsdatum is not null)
                reg_aus_vor_t.Qualifizierungsstufen[0].RealerZeitraum.Bis = aGHAustrittVorzeitigVonTraegerTyp.austrittsdatum.ToDate();
        }
        else if (emaw.EreignisTyp == typeof(AGHBestaetigungAustrittTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_aa_aus_best = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            customer.Austritt = true;
            customer.AustrittVorzeitigBestätigung = true;
            customer.AustrittVorzeitigBestätigungAm = emaw.EreignisDatum;

            var emaw_daten_reg_aa_aus_best = reg_aa_aus_best.EmawDaten[0];
            emaw_daten_reg_aa_aus_best.AustrittBestätigung = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };

            // The confirmation sets the same status as the job centre's own early exit, dated from
            // this message.
            reg_aa_aus_best.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Abgebrochen + 1;
            reg_aa_aus_best.StatusSeit = emaw.EreignisDatum;
        }
        else if (emaw.EreignisTyp == typeof(AGHAblehnungAustrittTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_acc_abl = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            // A refused exit clears Austritt again.
            customer.Austritt = false;
            customer.AustrittVorzeitigAblehnung = true;
            customer.AustrittVorzeitigAblehnungAm = emaw.EreignisDatum;

            AGHAblehnungAustrittTyp aGHAblehnungAustrittTyp = emaw.Ereignis<AGHAblehnungAustrittTyp>(false);
            // Only these two refusal reasons add a remark; any other reason leaves the remarks
            // unchanged.
            if (aGHAblehnungAustrittTyp.begruendung == AustrittAblehnungAGHTyp.dasAustrittsdatumliegtnichtimTeilnahmezeitraum) // Austrittsdatum liegt nicht im Teilnahmezeitraum
            {
                reg_acc_abl.Bemerkungen = (reg_acc_abl.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da das Austrittsdatum nicht im Teilnahmezeitraum liegt.", Environment.NewLine);
            }
            else if (aGHAblehnungAustrittTyp.begruendung == AustrittAblehnungAGHTyp.fuerjeweiligenMonatwurdebereitseineMonatsabrechnungverschickt) // Abrechnung
            {
                reg_acc_abl.Bemerkungen = (reg_acc_abl.Bemerkungen ?? "").ConcatString("Vorzeitiger Austritt abgelehnt, da für den Austrittsmonat bereits eine Monatsabrechnung verschickt wurde.", Environment.NewLine);
            }

            var emaw_daten_reg_acc_abl = reg_acc_abl.EmawDaten[0];
            emaw_daten_reg_acc_abl.AustrittAblehnung = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
            // The real end that an early-exit branch may have written is cleared, so the stage is
            // open again.
            reg_acc_abl.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
        }
        else if (emaw.EreignisTyp == typeof(AGHVerlaengerungTeilnahmeTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_v_t_tn = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);

            AGHVerlaengerungTeilnahmeTyp aGHVerlaengerungTeilnahmeTyp = emaw.Ereignis<AGHVerlaengerungTeilnahmeTyp>(false);
            // The extension date becomes the end of the funding period and also the planned end of
            // the first qualification stage.
            reg_v_t_tn.FoerderZeitraum.Bis = aGHVerlaengerungTeilnahmeTyp.verlaengerungbis.ToDate();
            reg_v_t_tn.Qualifizierungsstufen[0].GeplanterZeitraum.Bis = reg_v_t_tn.FoerderZeitraum.Bis;
            // Only a registration already marked Beendet changes status; in any other status only
            // the dates move.
            if (reg_v_t_tn.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Beendet)
            {
                // For example, if today is the 10th, an extension to the 20th reactivates the
                // registration. An extension to the 5th keeps it Beendet, dated from the 5th. An
                // extension to today also stays Beendet, because the comparison is strict.
                if (reg_v_t_tn.FoerderZeitraum.Bis.Value > DateTime.Today)
                {
                    reg_v_t_tn.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                    // The reactivated status counts from the real start of the stage. If that
                    // start is null, the default DateTime is used instead.
                    reg_v_t_tn.StatusSeit = reg_v_t_tn.Qualifizierungsstufen[0].RealerZeitraum.Von.GetValueOrDefault();
                    reg_v_t_tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = null;
                }
                else
                {
                    reg_v_t_tn.StatusSeit = reg_v_t_tn.FoerderZeitraum.Bis.Value;
                    reg_v_t_tn.Qualifizierungsstufen[0].RealerZeitraum.Bis = reg_v_t_tn.StatusSeit;
                }
            }
        }
        else if (emaw.EreignisTyp == typeof(AnmeldungTyp) || emaw.EreignisTyp == typeof(AnmeldungBeiTraegerTyp) || emaw.EreignisTyp == typeof(AnmeldungABHTyp) || emaw.EreignisTyp == typeof(AnmeldungBAETyp) || emaw.EreignisTyp == typeof(AnmeldungBVBTyp) || emaw.EreignisTyp == typeof(AnmeldungAMPTyp) || emaw.EreignisTyp == typeof(AnmeldungREHATyp))
        {
            // All seven registration types are read through Ereignis<AnmeldungTyp> and handled by
            // the same helper.
            IntegrateEmawAnmeldung212(emaw, emaw.Ereignis<AnmeldungTyp>(false), (ImportTnClass)customer, NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(AnmeldungKontaktTyp))
        {
            IntegrateEmawAnmeldungKontakt212(emaw, emaw.Ereignis<AnmeldungKontaktTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(AenderungAnsprechpartnerBATyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_aender_asp = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AenderungAnsprechpartnerBATyp aenderungAnsprechpartnerBATyp = emaw.Ereignis<AenderungAnsprechpartnerBATyp>(false);
            // Without a contact person in the message the registration is only looked up and
            // nothing else changes.
            if (aenderungAnsprechpartnerBATyp.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp212(reg_aender_asp, aenderungAnsprechpartnerBATyp.ansprechpartnerba);
            }
        }
        else if (emaw.EreignisTyp == typeof(AenderungTeilnehmerdatenTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            var reg_aender_tln = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AenderungTeilnehmerdatenTyp aenderungTeilnehmerdatenTyp = emaw.Ereignis<AenderungTeilnehmerdatenTyp>(false);
            if (aenderungTeilnehmerdatenTyp.ansprechpartnerba is not null)
            {
                IntegrateKontaktTyp212(reg_aender_tln, aenderungTeilnehmerdatenTyp.ansprechpartnerba);
            }
            // Contact person and participant data are optional and applied independently, so a
            // message may update either one, both or neither.
            if (aenderungTeilnehmerdatenTyp.teilnehmerdaten is not null)
            {
                IntegrateTeilnehmerdatenTyp212(customer.Teilnehmer, aenderungTeilnehmerdatenTyp.teilnehmerdaten, NeuesEreignis.EreignisDatum);
            }
        }
        else if (emaw.EreignisTyp == typeof(AnwesenheitMonatTyp))
        {
            IntegrateEmawAnwesenheit212(emaw, emaw.Ereignis<AnwesenheitMonatTyp>(false), customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(PlanungsTyp))
        {
            IntegrateEmawPlanung(emaw, emaw.Ereignis<PlanungsTyp>(false).kalendermonat.SelectMany((PlanungsKalenderMonatTyp monat) => monat.kalendertag.Select((KalenderTagBasisTyp tag) => new Day()
            {
                typ = tag.typ,
                tag = int.Parse(tag.tag),
                monat = int.Parse(monat.monat),
                jahr = int.Parse(monat.jahr)
            })), (ImportTnClass)customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(AustrittTyp))
        {
            IntegrateEmawAustritt212(emaw, emaw.Ereignis<AustrittTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(AustrittBNFTyp))
        {
            IntegrateEmawAustrittBnf212(emaw, emaw.Ereignis<AustrittBNFTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(AustrittBVBTyp))
        {
            IntegrateEmawAustrittBvb212(emaw, emaw.Ereignis<AustrittBVBTyp>(false), ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(BeurteilungTyp))
        {
            // Rather than the message itself, the report is stored through CreateBeurteilung,
            // using the folder, file and library arguments. The customer's name is passed in
            // title-first-last format.
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
            CreateBeurteilung(emaw, customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge),
                emaw.EreignisDatum, emaw.Ereignis<BeurteilungTyp>(false).anlass.GetEmawEnumDescription(true), memFolder, file, emawLib, libTreeNode, LibExtensionId, NeuesEreignis,
                customer.Teilnehmer.Name.ToString(NameType.NameFormat.TitelVornameNachname));
        }
        else if (emaw.EreignisTyp == typeof(MitteilungTyp))
        {
            // ResponseSend is not one of the two statuses mapped in the closing switch, so the
            // remark for a notice gets the Unknown direction.
            NeuesEreignis.Status = (int)MessageStatus.ResponseSend;
        }
        else if (emaw.EreignisTyp == typeof(MitteilungPraktikumsverguetungTyp) || emaw.EreignisTyp == typeof(WechselAusbildungsformTyp) || emaw.EreignisTyp == typeof(KooperationBetriebTyp) || emaw.EreignisTyp == typeof(WochenFehlzeitTyp) || emaw.EreignisTyp == typeof(VerlaengerungTyp))
        {
            // These types are only completed and matched to a registration, exactly as in the
            // correction switch.
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(RueckmeldungKontaktTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;

            Priletra.life.data.EntityClasses.Teilnahmeverlauf rm_reg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            customer.RückmeldungKontakt = true;
            customer.RückmeldungKontaktAm = emaw.EreignisDatum;

            rm_reg.EmawDaten[0].RueckmeldungKontakt = new() { Datum = NeuesEreignis.EreignisDatum, ID = NeuesEreignis.EreignisID, Erledigt = true };
        }
        else if (emaw.EreignisTyp == typeof(EintrittTyp))
        {
            IntegrateEmawEintritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge, emaw.Ereignis<EintrittTyp>(false).beginn.ToDate());
        }
        else if (emaw.EreignisTyp == typeof(NichtantrittTyp))
        {
            IntegrateEmawNichtantritt(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }
        else if (emaw.EreignisTyp == typeof(SVAnmeldungTyp))
        {
            // No status is set in this branch itself, so the closing direction depends on what the
            // SVAnmeldung helper leaves.
            customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            IntegrateEmawSVAnmeldung((ImportTnClass)customer, NeuesEreignis);
        }
        else if (emaw.EreignisTyp == typeof(ZustimmungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            Priletra.life.data.EntityClasses.Teilnahmeverlauf ZustimmungReg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            ZustimmungTyp zustimmung = emaw.Ereignis<ZustimmungTyp>(false);
            // Agreement and refusal share UpdateBeurteilung; the Zugestimmt flag tells them apart.
            UpdateBeurteilung(emaw, ZustimmungReg, zustimmung.begruendung, Zugestimmt: true);
        }
        else if (emaw.EreignisTyp == typeof(AblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
            Priletra.life.data.EntityClasses.Teilnahmeverlauf AblehnungReg = customer.GetRegistrierung(emaw.Kunde, emaw.Maßnahme, emaw.Träger, emaw.Verfahrenszweig, ref Aufträge);
            AblehnungTyp ablehnung = emaw.Ereignis<AblehnungTyp>(false);
            UpdateBeurteilung(emaw, AblehnungReg, ablehnung.begruendung, Zugestimmt: false);
        }
        else if (emaw.EreignisTyp == typeof(PhaseIVerlaengerungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.MessageCompleted;
        }
        else if (emaw.EreignisTyp == typeof(PhaseIZustimmungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
        }
        else if (emaw.EreignisTyp == typeof(PhaseIAblehnungTyp))
        {
            NeuesEreignis.Status = (int)MessageStatus.ResponseWaiting;
        }
        else if (emaw.EreignisTyp == typeof(PhaseIEndeTyp))
        {
            IntegrateEmawPhaseIEnde(emaw, ref customer, ref NeuesEreignis, ref Aufträge);
        }

        // The remark is written only when the message names a case worker id and is filed under
        // that id.
        if (emaw.Kunde.CoSachID.HasValue)
        {
            // The remark text is the event kind's text plus the name suffix up to its first '['.
            // For example, "abc [x]" adds "abc ". The status set earlier picks the direction:
            // ResponseWaiting gives Received, MessageCompleted gives Sended, and any other status
            // gives Unknown.
            customer.get_Bemerkungen(emaw.Kunde.CoSachID.Value).Add(emaw.EreignisID,
                EmawData.ArtToText(emaw.Ereignisart) + (string.IsNullOrWhiteSpace(emaw.NamenZusatz) ? "" : emaw.NamenZusatz.Split('[')[0]),
                emaw.EreignisDatum, NeuesEreignis.Status switch
                {
                    (int)MessageStatus.ResponseWaiting => Priletra.life.emawUi.EmawMessageDirection.Received,
                    (int)MessageStatus.MessageCompleted => Priletra.life.emawUi.EmawMessageDirection.Sended,
                    _ => Priletra.life.emawUi.EmawMessageDirection.Unknown,
                }, emaw.Bemerkung, null);
        }
    }
}
