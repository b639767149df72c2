/*
 * Resends a stored mailbox event, and checks and chooses a correction for AGH billing requests.
 * The resend takes the shared database lock and first checks that the event is stored with status
 * OK or NOK. It then stamps the event ID and today's date into the matching participant tracking
 * slot or report, marks the event as Send and saves it. If the stored event does not have one of
 * those statuses, it only reloads the entity. A null result means success, and a string is a
 * German message for the user. The correction helpers check that every selected event is an AGH
 * monthly billing request, then ask the user which request type to apply, and return null when the
 * user cancels.
 */
using Priletra.emaw.Core;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life;

public abstract partial class PostfachPageBase : BasePage
{
    #region Event-Aktionen

    /// <summary>
    /// Resends one event and returns null when the resend went through, otherwise a message
    /// explaining why it was refused. The early returns in the report and billing branches leave
    /// the status unchanged and also skip the final data.Refresh(), so the caller's object stays as
    /// it was.
    /// </summary>
    private string ReSendEreignis( EmawEreignis data )
    {
        // All database reads and writes below happen while holding dbLock. The in-memory refresh
        // at the end runs only after this scope has closed.
        using( dbLock.EnterScope() )
        {
            // Only events already stored with a final status of OK or NOK may be resent. Any other
            // stored status, or no stored row with this EreignisID, leads to the else branch,
            // which only reloads the entity.
            if( db.Ereignisse.Any( DataItem => DataItem.EreignisID == data.Data.EreignisID && (DataItem.Status == (int) Raldero.Types.Enums.EreignisStatus.OK || DataItem.Status == (int) Raldero.Types.Enums.EreignisStatus.NOK) ) )
            {
                // Every comparison lowercases EreignisArt first, so kind names match regardless of
                // case. For example "AGHAustrittVorzeitigVonJC" becomes
                // "aghaustrittvorzeitigvonjc" and passes this filter through Contains("austritt").
                // A kind that passes none of the three tests here falls straight through to being
                // marked Send.
                if( data.Data.EreignisArt.ToLower().StartsWith( "anmeldung" )
                    || data.Data.EreignisArt.ToLower() == "rueckmeldungkontakt"
                    || data.Data.EreignisArt.ToLower() == "fragebogenesf"
                    || data.Data.EreignisArt.ToLower() == "wechselausbildungsform"
                    || data.Data.EreignisArt.ToLower() == "eintritt"
                    || data.Data.EreignisArt.ToLower() == "nichtantritt"
                    || data.Data.EreignisArt.ToLower().Contains( "austritt" )
                    || data.Data.EreignisArt.ToLower() == "kooperationbetrieb"
                    || data.Data.EreignisArt.ToLower().StartsWith( "phaseiende" )
                    || data.Data.EreignisArt.ToLower().StartsWith( "aghabsage" )
                    || data.Data.EreignisArt.ToLower().StartsWith( "aghzusage" )
                    || data.Data.EreignisArt.ToLower().StartsWith( "aghnichtantritt" )
                    || data.Data.EreignisArt.ToLower().StartsWith( "aghbestaetigung" )
                    || data.Data.EreignisArt.ToLower().StartsWith( "aghablehnung" )
                    || data.Data.EreignisArt.ToLower() == "aghmitteilungloeschungteilnehmer" )
                {
                    // Without a customer CoSachID no participant records are looked up, yet the
                    // event is still marked Send below.
                    if( data.Data.KundeCosachID != null )
                        using( dbLock.EnterScope() )
                        {
                            // The nullable CoSachID is unwrapped into a plain Guid once, so the
                            // queries below compare against a fixed value.
                            Guid kId = data.Data.KundeCosachID.Value;

                            // First attempt: records of registrations and participants that are
                            // not deleted, whose customer data carry this CoSachID, newest ID
                            // first.
                            var TeilnehmerEmawDaten = db.TeilnehmerEmawDaten
                                .Where( t => t.Registrierung.TechDaten.Geloescht == false && t.Registrierung.Teilnehmer.TechDaten.Geloescht == false && t.Kundendaten.CoSachID == kId )
                                .OrderByDescending( t => t.ID ).ToArray();

                            // Each later query runs only when the previous one found no rows. The
                            // chain first widens the match from CoSachID to measure and customer
                            // number, then drops the deletion filter.
                            if( TeilnehmerEmawDaten == null || !TeilnehmerEmawDaten.Any() )
                            {
                                var trf = new TRF( data.Data.TraegerNr );
                                // The event's measure number supplies AANr, LfdNr, Quelle and
                                // Jahr. All four must equal the corresponding parts of the
                                // record's Massnahmenummer.
                                var mrf = data.Data.GetMRF();
                                // Second attempt: same restriction to undeleted rows, but matched
                                // by measure number together with the customer's BA number instead
                                // of the CoSachID.
                                TeilnehmerEmawDaten = db.TeilnehmerEmawDaten.Where( emd =>
                                        emd.Registrierung.TechDaten.Geloescht == false && emd.Registrierung.Teilnehmer.TechDaten.Geloescht == false
                                        && mrf.AANr == emd.Massnahme.Massnahmenummer.AANr && mrf.LfdNr == emd.Massnahme.Massnahmenummer.LfdNr && mrf.Quelle == emd.Massnahme.Massnahmenummer.Quelle && mrf.Jahr == emd.Massnahme.Massnahmenummer.Jahr
                                        && data.Data.KundeBANr == emd.Kundendaten.Kundennummer )
                                    .OrderByDescending( emd => emd.ID ).ToArray();
                                if( TeilnehmerEmawDaten == null || !TeilnehmerEmawDaten.Any() )
                                {
                                    // Third attempt drops the deletion filter and matches by
                                    // CoSachID alone, so records of deleted registrations or
                                    // participants can be updated from here on.
                                    TeilnehmerEmawDaten = db.TeilnehmerEmawDaten.Where( t => t.Kundendaten.CoSachID == kId )
                                        .OrderByDescending( t => t.ID ).ToArray();
                                    if( TeilnehmerEmawDaten == null || !TeilnehmerEmawDaten.Any() )
                                    {
                                        // Last attempt: measure number and customer number without
                                        // the deletion filter. If this also finds nothing, the
                                        // loop is skipped and only the status change below takes
                                        // effect.
                                        TeilnehmerEmawDaten = db.TeilnehmerEmawDaten.Where( emd =>
                                                mrf.AANr == emd.Massnahme.Massnahmenummer.AANr && mrf.LfdNr == emd.Massnahme.Massnahmenummer.LfdNr && mrf.Quelle == emd.Massnahme.Massnahmenummer.Quelle && mrf.Jahr == emd.Massnahme.Massnahmenummer.Jahr
                                                                                                                                                  && data.Data.KundeBANr == emd.Kundendaten.Kundennummer )
                                            .OrderByDescending( emd => emd.ID ).ToArray();
                                    }
                                }
                            }

                            // Every record found by the successful query is updated, not just the
                            // newest; the descending ID order only fixes the order in which they
                            // are visited.
                            if( TeilnehmerEmawDaten != null && TeilnehmerEmawDaten.Any() )
                            foreach( var emd in TeilnehmerEmawDaten )
                            {
                                // Each branch follows the same pattern per record. A slot already
                                // marked Erledigt is left alone, and a slot already holding this
                                // EreignisID is skipped with continue. Otherwise the slot's ID and
                                // Datum (today's date, no time) are set and the Emaw view is asked
                                // to refresh.
                                if( data.Data.EreignisArt.ToLower().StartsWith( "anmeldung" )
                                    || data.Data.EreignisArt.ToLower() == "aghanmeldung" )
                                {
                                    // "anmeldungkontakt" also starts with "anmeldung", so it is
                                    // split off here to write the AnmeldungKontakt slot rather
                                    // than the general Anmeldung slot.
                                    if( data.Data.EreignisArt.ToLower() == "anmeldungkontakt" )
                                    {
                                        // Here the ID comparison comes before the Erledigt check,
                                        // unlike the other branches. The outcome is the same,
                                        // because a slot that is done is not written either way.
                                        if( emd.AnmeldungKontakt.ID != null && emd.AnmeldungKontakt.ID == data.Data.EreignisID )
                                            continue;

                                        if( emd.AnmeldungKontakt.Erledigt == false )
                                        {
                                            emd.AnmeldungKontakt.ID = data.Data.EreignisID;
                                            emd.AnmeldungKontakt.Datum = DateTime.Now.Date;

                                            // The refresh is requested once per updated record, so
                                            // several matching records cause several
                                            // notifications.
                                            NotifyRefreshEmawView();
                                        }
                                    }
                                    else if( data.Data.EreignisArt.ToLower() != "anmeldungkontakt" && emd.Anmeldung.Erledigt == false )
                                    {
                                        // Any other kind starting with "anmeldung" writes the
                                        // general Anmeldung slot, and only while that slot is not
                                        // Erledigt.
                                        if( emd.Anmeldung.ID != null && emd.Anmeldung.ID == data.Data.EreignisID )
                                            continue;

                                        emd.Anmeldung.ID = data.Data.EreignisID;
                                        emd.Anmeldung.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "rueckmeldungkontakt" )
                                {
                                    // An exact "rueckmeldungkontakt" writes the
                                    // RueckmeldungKontakt slot under the same pattern.
                                    if( emd.RueckmeldungKontakt.Erledigt == false )
                                    {
                                        if( emd.RueckmeldungKontakt.ID != null && emd.RueckmeldungKontakt.ID == data.Data.EreignisID )
                                            continue;

                                        emd.RueckmeldungKontakt.ID = data.Data.EreignisID;
                                        emd.RueckmeldungKontakt.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "fragebogenesf" )
                                {
                                    // An exact "fragebogenesf" writes the FragebogenEsf slot.
                                    if( emd.FragebogenEsf.Erledigt == false )
                                    {
                                        if( emd.FragebogenEsf.ID != null && emd.FragebogenEsf.ID == data.Data.EreignisID )
                                            continue;

                                        emd.FragebogenEsf.ID = data.Data.EreignisID;
                                        emd.FragebogenEsf.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "wechselausbildungsform" )
                                {
                                    // N/I
                                }
                                else if( data.Data.EreignisArt.ToLower() == "eintritt" )
                                {
                                    // An exact "eintritt" writes the Eintritt slot.
                                    if( emd.Eintritt.Erledigt == false )
                                    {
                                        if( emd.Eintritt.ID != null && emd.Eintritt.ID == data.Data.EreignisID )
                                            continue;

                                        emd.Eintritt.ID = data.Data.EreignisID;
                                        emd.Eintritt.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "kooperationbetrieb" )
                                {
                                    // N/I
                                }
                                else if( data.Data.EreignisArt.ToLower().StartsWith( "phaseiende" ) )
                                {
                                    // Any kind beginning with "phaseiende" writes the single
                                    // AsaPhase1Ende slot.
                                    if( emd.AsaPhase1Ende.Erledigt == false )
                                    {
                                        if( emd.AsaPhase1Ende.ID != null && emd.AsaPhase1Ende.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AsaPhase1Ende.ID = data.Data.EreignisID;
                                        emd.AsaPhase1Ende.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower().StartsWith( "austritt" ) )
                                {
                                    // Only kinds starting with "austritt" land here. AGH kinds
                                    // containing "austritt", such as "aghablehnungaustritt", start
                                    // with "agh" and reach their own exact-match branches further
                                    // down.
                                    if( emd.Austritt.Erledigt == false )
                                    {
                                        if( emd.Austritt.ID != null && emd.Austritt.ID == data.Data.EreignisID )
                                            continue;

                                        emd.Austritt.ID = data.Data.EreignisID;
                                        emd.Austritt.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghabsagetraeger" )
                                {
                                    // The AGH branches below use exact names, although the entry
                                    // filter accepted AGH kinds by prefix. An accepted AGH kind
                                    // that matches none of these names updates no slot, but is
                                    // still marked Send.
                                    if( emd.AbsageTräger.Erledigt == false )
                                    {
                                        if( emd.AbsageTräger.ID != null && emd.AbsageTräger.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AbsageTräger.ID = data.Data.EreignisID;
                                        emd.AbsageTräger.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghzusagetraeger" )
                                {
                                    // "aghzusagetraeger" writes ZusageTräger, the counterpart of
                                    // the AbsageTräger branch above.
                                    if( emd.ZusageTräger.Erledigt == false )
                                    {
                                        if( emd.ZusageTräger.ID != null && emd.ZusageTräger.ID == data.Data.EreignisID )
                                            continue;

                                        emd.ZusageTräger.ID = data.Data.EreignisID;
                                        emd.ZusageTräger.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghabsageaa" )
                                {
                                    // The "aa" variants of Absage and Zusage write AbsageAA and
                                    // ZusageAA, separately from the Träger slots.
                                    if( emd.AbsageAA.Erledigt == false )
                                    {
                                        if( emd.AbsageAA.ID != null && emd.AbsageAA.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AbsageAA.ID = data.Data.EreignisID;
                                        emd.AbsageAA.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghzusageaa" )
                                {
                                    if( emd.ZusageAA.Erledigt == false )
                                    {
                                        if( emd.ZusageAA.ID != null && emd.ZusageAA.ID == data.Data.EreignisID )
                                            continue;

                                        emd.ZusageAA.ID = data.Data.EreignisID;
                                        emd.ZusageAA.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghablehnungaustritt" )
                                {
                                    // "aghablehnungaustritt" and "aghbestaetigungaustritt" write
                                    // the two Austritt outcome slots, AustrittAblehnung and
                                    // AustrittBestätigung.
                                    if( emd.AustrittAblehnung.Erledigt == false )
                                    {
                                        if( emd.AustrittAblehnung.ID != null && emd.AustrittAblehnung.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AustrittAblehnung.ID = data.Data.EreignisID;
                                        emd.AustrittAblehnung.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghbestaetigungaustritt" )
                                {
                                    if( emd.AustrittBestätigung.Erledigt == false )
                                    {
                                        if( emd.AustrittBestätigung.ID != null && emd.AustrittBestätigung.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AustrittBestätigung.ID = data.Data.EreignisID;
                                        emd.AustrittBestätigung.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghaustrittvorzeitigvonjc" )
                                {
                                    // An early Austritt reported with "vonjc" is stored in the
                                    // AustrittVorzeitigAA slot; the "vontraeger" variant below
                                    // goes to AustrittVorzeitigTräger.
                                    if( emd.AustrittVorzeitigAA.Erledigt == false )
                                    {
                                        if( emd.AustrittVorzeitigAA.ID != null && emd.AustrittVorzeitigAA.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AustrittVorzeitigAA.ID = data.Data.EreignisID;
                                        emd.AustrittVorzeitigAA.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghaustrittvorzeitigvontraeger" )
                                {
                                    if( emd.AustrittVorzeitigTräger.Erledigt == false )
                                    {
                                        if( emd.AustrittVorzeitigTräger.ID != null && emd.AustrittVorzeitigTräger.ID == data.Data.EreignisID )
                                            continue;

                                        emd.AustrittVorzeitigTräger.ID = data.Data.EreignisID;
                                        emd.AustrittVorzeitigTräger.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghnichtantrittvontraeger" )
                                {
                                    if( emd.NichtantrittTräger.Erledigt == false )
                                    {
                                        if( emd.NichtantrittTräger.ID != null && emd.NichtantrittTräger.ID == data.Data.EreignisID )
                                            continue;

                                        emd.NichtantrittTräger.ID = data.Data.EreignisID;
                                        emd.NichtantrittTräger.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghbestaetigung" )
                                {
                                    // An exact "aghbestaetigung" writes NichtantrittBestätigung,
                                    // while "aghbestaetigungaustritt" was handled by its own
                                    // branch earlier. Since these are exact comparisons, the order
                                    // of the two branches does not matter.
                                    if( emd.NichtantrittBestätigung.Erledigt == false )
                                    {
                                        if( emd.NichtantrittBestätigung.ID != null && emd.NichtantrittBestätigung.ID == data.Data.EreignisID )
                                            continue;

                                        emd.NichtantrittBestätigung.ID = data.Data.EreignisID;
                                        emd.NichtantrittBestätigung.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghablehnung" )
                                {
                                    // Likewise, an exact "aghablehnung" writes
                                    // NichtantrittAblehnung, separate from "aghablehnungaustritt".
                                    if( emd.NichtantrittAblehnung.Erledigt == false )
                                    {
                                        if( emd.NichtantrittAblehnung.ID != null && emd.NichtantrittAblehnung.ID == data.Data.EreignisID )
                                            continue;

                                        emd.NichtantrittAblehnung.ID = data.Data.EreignisID;
                                        emd.NichtantrittAblehnung.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                                else if( data.Data.EreignisArt.ToLower() == "aghmitteilungloeschungteilnehmer" )
                                {
                                    // An exact "aghmitteilungloeschungteilnehmer" writes the
                                    // LöschungAusEmaw slot.
                                    if( emd.LöschungAusEmaw.Erledigt == false )
                                    {
                                        if( emd.LöschungAusEmaw.ID != null && emd.LöschungAusEmaw.ID == data.Data.EreignisID )
                                            continue;

                                        emd.LöschungAusEmaw.ID = data.Data.EreignisID;
                                        emd.LöschungAusEmaw.Datum = DateTime.Now.Date;

                                        NotifyRefreshEmawView();
                                    }
                                }
                            }
                        }
                }
                else if( data.Data.EreignisArt.ToLower() == "aghmassnahmebericht" )
                {
                    // The report is found by its Bericht.ID matching the event ID, ignoring
                    // deleted reports; FirstOrDefault takes one if several match.
                    var aghBericht = db.AghBerichte.Where( m => m.Bericht.ID == data.Data.EreignisID && m.TechDaten.Geloescht == false ).FirstOrDefault();
                    if( aghBericht != null )
                    {
                        // The report's date is reset to today, and MustReload is called for
                        // AuftragFormularePage.
                        aghBericht.Bericht.Datum = DateTime.Now.Date;
                        MustReload( typeof( AuftragFormularePage ) );
                    }
                    else
                    {
                        // No report was found, so the message is returned without touching the
                        // status, and the event keeps its OK or NOK status.
                        return
                            $"Der {data.Bezeichnung} kann nicht erneut gesendet werden da der zugehörige Bericht nicht gefunden werden konnte. Bitte senden sie stattdessen eine neue Nachricht.";
                    }
                }
                else if( new[]
                    {
                        EreignisArtTyp.AGHAbrechnungAnlegen.ToString().ToLower(), EreignisArtTyp.AGHAbrechnungAendern.ToString().ToLower(), EreignisArtTyp.AGHMAFinalnachMAEnde.ToString().ToLower(),
                        EreignisArtTyp.AGHNichterstellbarkeitAbrechnung.ToString().ToLower()
                    }
                    .Contains( data.Data.EreignisArt.ToLower() ) )
                {
                    // Billing events are never resent. The four enum names are lowercased so they
                    // compare with the lowercased kind. The message tells the user to delete the
                    // event and send a new one from the AGH monthly billing area.
                    return $"Die {data.Bezeichnung} kann nicht erneut gesendet werden. Da sich der Status der Abrechnung geändert haben könnte. Bitte löschen sie die Nachricht und senden sie stattdessen eine neue aus dem Programmbereich Agh-Monatsabrechnung heraus.";
                }

                // Reached for all participant kinds, for a found report, and for any kind not
                // matched above. The status becomes Send, and Save writes it through db while the
                // lock is still held.
                data.Data.Status = (int) Raldero.Types.Enums.EreignisStatus.Send;
                data.Data.Save( db );
            }
            else
            {
                // Nothing is resent here; the entity is reloaded from the database, so the caller
                // sees the stored values rather than stale ones.
                data.Data.Refresh( db );
            }
        }

        // Runs after both the resend path and the reload path, once the lock has been released.
        data.Refresh();
        // null tells the caller there is no message to show.
        return null;
    }

    #endregion

    #region Aktion AGH-Anforderung Korrektur

    /// <summary>
    ///     EmawEreignis.Ereignisart == EreignisArtTyp.AGHAnforderungAbrechnung
    /// </summary>
    private bool CheckAghAnforderungCorrection( IEnumerable<EmawEreignis> Ereignisse )
    {
        // The kind names are compared in lowercase. All returns true for an empty selection, so no
        // dialog appears in that case.
        if( Ereignisse.All( x => x.Data.EreignisArt.ToLower() == EreignisArtTyp.AGHAnforderungAbrechnung.ToString().ToLower() ) )
        {
            return true;
        }

        // Shows the refusal dialog; the message body uses HTML line breaks.
        Raldero.Components.Dialogs.Msg.Show( "AGH-Korrektur",
            "Vorgang nicht möglich",
            "Die Korrektur ist nur für die Ereignisart 'AGH - Anforderung Monatsabrechnung' zulässig. Die ausgewählten Ereignisse sind nicht alle von diesem Typ.<br/><br/>Ändern Sie Ihre Auswahl und wiederholen Sie den Vorgang." );

        // false tells the caller that the selection is not valid for this correction.
        return false;
    }

    /// <summary>
    ///     EmawEreignis.Ereignisart == EreignisArtTyp.AGHAnforderungAbrechnung
    /// </summary>
    private AnforderungsArtTyp? StartAghAnforderungCorrectionDialog()
    {
        // The first custom button offers Erstaufforderung and the second offers Nachmeldung; the
        // dialog reports them as Custom1 and Custom2.
        var result = Raldero.Components.Dialogs.Msg.Show( "AGH-Korrektur", "Neue Anforderungsart wählen",
            "Diese Funktion dient ausschließlich zur Korrektur der Anforderungsart einer Anforderung AGH-Monatsabrechnung. Die Anforderungsart wird überschrieben und die Nachricht wird verarbeitet.<br/><br/>Ändern Sie Ihre Auswahl und wiederholen Sie den Vorgang.",
            new Raldero.Components.Dialogs.MsgCustomButtons
            {
                MsgButtons = Raldero.Components.Dialogs.MsgButtons.Custom, Button1Content = "Erstaufforderung", Button2Content = "Nachmeldung"
            } );

        switch( result )
        {
            case Raldero.Components.Dialogs.MsgResult.Custom1:
                return AnforderungsArtTyp.Erstaufforderung;

            case Raldero.Components.Dialogs.MsgResult.Custom2:
                return AnforderungsArtTyp.Nachmeldung;

            default:
                // Any other result, such as closing the dialog, yields null, so the caller can
                // tell a cancel from a choice.
                return null;
        }
    }

    #endregion
}
