/*
 * Handles the delete command for mailbox messages. It asks for confirmation, then marks each
 * chosen message as deleted and clears every record that still points at it, so that the message
 * can be created again. The handler first collects the target messages, either from the grid
 * selection or from the clicked element. Next it shows a yes/no dialog. For each message it stamps
 * the soft-delete fields, then runs one clean-up step for each related entity type that the
 * message kind concerns: participant data, AGH reports, AGH billings, ASA attendance rows and
 * contingents. Pages that show those entities are flagged for reload. All changes are saved
 * together once, and only after that are the messages removed from the view model's collections.
 */
using DevExpress.Xpf.Grid;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.EnhancedProperties;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.emawUi;
using Priletra.life.emawUi.Outlook;
using Priletra.life.Extensions.ValueTypes;
using Priletra.life.Resources;
using Priletra.life.UIHelper;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Priletra.life
{
    public abstract partial class PostfachPageBase : BasePage
    {
        #region CommandHandler

        /// <summary>
        /// Command handler for deleting messages. It keeps IsProcessing set for its whole run.
        /// Related records are only changed in memory inside the loop, and nothing is written until
        /// SavePage runs after every selected message has been handled.
        /// </summary>
        internal void DelEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // Marks the page busy. The finally block clears the flag on every path, including when
            // the user answers No or when a step throws.
            this.IsProcessing = true;

            try
            {
                // On the new page type, the targets are the selected messages that pass
                // DelEntryEreignisFilter, copied to an array. Otherwise the target is the one
                // message bound as DataContext of the element that raised the command. The cast
                // throws if that DataContext is not an EmawEreignis. ToArray also lets the loop at
                // the end remove items from SelectedEreignisse while still walking this separate
                // array.
                var entry = IsNewPageType ? ViewModel.SelectedEreignisse.Where(DelEntryEreignisFilter()).ToArray() :
                                            new EmawEreignis[] { (EmawEreignis)((FrameworkElement)e.OriginalSource).DataContext };

                // Any answer other than Yes leaves all data and collections unchanged. The title
                // and the question both receive the number of targets with a singular and a plural
                // text, and the singular text uses the first message's Bezeichnung.
                if (Msg.Show(Strings.EmawSchnittstelle, entry.Count().SelectCaseNz("Nachricht löschen", "Nachrichten löschen"), $"Möchten Sie {entry.Length.SelectCaseNz($"die Nachricht {entry.FirstOrDefault()?.Bezeichnung}", "die {} Nachrichten")} wirklich löschen?\nJe nach Nachrichtentyp werden zusätzlich Daten geändert, damit die Nachricht später erneut erstellt werden kann.", MsgButtons.YesNo, MsgIcons.Question) == MsgResult.Yes)
                {
                    // The splash screen is turned off only at the end of the normal path, after
                    // saving and after removing the rows.
                    MainModule.ActivateSplashScreen("Nachrichten werden gelöscht...");

                    foreach (var row in entry)
                    {
                        // Soft delete: the message stays in storage but is flagged, stamped with
                        // the current local time and tagged with the current user's acronym.
                        // Refresh then updates the row object so the grid shows the new state.
                        row.Data.TechDatenGeloescht = true;
                        row.Data.TechDatenGeloeschtDatum = DateTime.Now;
                        row.Data.TechDatenGeloeschtUser = MainModule.ActUser.Acronym;
                        row.Refresh();

                        // Keeps the id in a local variable so the query lambdas below can capture
                        // it.
                        Guid EreignisId = row.Data.EreignisID;

                        // TN-Infofelder bereinigen
                        if (EreignisIsEntityRelevant<TeilnehmerEmawDaten>(row.Data.EreignisArt))
                        {
                            // Participant data is the one entity type here whose query runs under
                            // dbLock.
                            IEnumerable<TeilnehmerEmawDaten> data;

                            // Matches participant data in which any of the 18 message slots holds
                            // this id and is not yet Erledigt, newest ID first. ToArray runs the
                            // query while the lock is still held. Slots that are already Erledigt
                            // are ignored, so finished steps keep their message reference.
                            lock (dbLock)
                                data = db.TeilnehmerEmawDaten.Where(t => (!t.AnmeldungKontakt.Erledigt && t.AnmeldungKontakt.ID == EreignisId) ||
                                                                       (!t.RueckmeldungKontakt.Erledigt && t.RueckmeldungKontakt.ID == EreignisId) ||
                                                                       (!t.Anmeldung.Erledigt && t.Anmeldung.ID == EreignisId) ||
                                                                       (!t.Eintritt.Erledigt && t.Eintritt.ID == EreignisId) ||
                                                                       (!t.Austritt.Erledigt && t.Austritt.ID == EreignisId) ||
                                                                       (!t.AsaPhase1Ende.Erledigt && t.AsaPhase1Ende.ID == EreignisId) ||
                                                                       (!t.ZusageAA.Erledigt && t.ZusageAA.ID == EreignisId) ||
                                                                       (!t.ZusageTräger.Erledigt && t.ZusageTräger.ID == EreignisId) ||
                                                                       (!t.AbsageAA.Erledigt && t.AbsageAA.ID == EreignisId) ||
                                                                       (!t.AbsageTräger.Erledigt && t.AbsageTräger.ID == EreignisId) ||
                                                                       (!t.AustrittAblehnung.Erledigt && t.AustrittAblehnung.ID == EreignisId) ||
                                                                       (!t.AustrittBestätigung.Erledigt && t.AustrittBestätigung.ID == EreignisId) ||
                                                                       (!t.AustrittVorzeitigAA.Erledigt && t.AustrittVorzeitigAA.ID == EreignisId) ||
                                                                       (!t.AustrittVorzeitigTräger.Erledigt && t.AustrittVorzeitigTräger.ID == EreignisId) ||
                                                                       (!t.NichtantrittTräger.Erledigt && t.NichtantrittTräger.ID == EreignisId) ||
                                                                       (!t.NichtantrittBestätigung.Erledigt && t.NichtantrittBestätigung.ID == EreignisId) ||
                                                                       (!t.NichtantrittAblehnung.Erledigt && t.NichtantrittAblehnung.ID == EreignisId) ||
                                                                       (!t.FragebogenEsf.Erledigt && t.FragebogenEsf.ID == EreignisId)).OrderByDescending(t => t.ID).ToArray();

                            // Set when at least one slot is cleared. The EMAW view is then
                            // notified only once per message, and not once per participant.
                            bool refEmawView = false;

                            // Only the first matching slot in this else-if order is cleared for
                            // each record. For example, if Anmeldung and Eintritt both hold this
                            // id and neither is Erledigt, only Anmeldung is reset. The order here
                            // differs from the query: FragebogenEsf is checked third.
                            foreach (var trn in data)
                            {
                                if (!trn.AnmeldungKontakt.Erledigt && trn.AnmeldungKontakt.ID == EreignisId)
                                {
                                    // Resetting both ID and Datum makes the slot look as if no
                                    // message had been created for it. This is the data change the
                                    // confirmation text announces, so that the message can be made
                                    // again.
                                    trn.AnmeldungKontakt.ID = null;
                                    trn.AnmeldungKontakt.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.RueckmeldungKontakt.Erledigt && trn.RueckmeldungKontakt.ID == EreignisId)
                                {
                                    trn.RueckmeldungKontakt.ID = null;
                                    trn.RueckmeldungKontakt.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.FragebogenEsf.Erledigt && trn.FragebogenEsf.ID == EreignisId)
                                {
                                    trn.FragebogenEsf.ID = null;
                                    trn.FragebogenEsf.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.Anmeldung.Erledigt && trn.Anmeldung.ID == EreignisId)
                                {
                                    trn.Anmeldung.ID = null;
                                    trn.Anmeldung.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.Eintritt.Erledigt && trn.Eintritt.ID == EreignisId)
                                {
                                    trn.Eintritt.ID = null;
                                    trn.Eintritt.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AsaPhase1Ende.Erledigt && trn.AsaPhase1Ende.ID == EreignisId)
                                {
                                    trn.AsaPhase1Ende.ID = null;
                                    trn.AsaPhase1Ende.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.Austritt.Erledigt && trn.Austritt.ID == EreignisId)
                                {
                                    trn.Austritt.ID = null;
                                    trn.Austritt.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AbsageAA.Erledigt && trn.AbsageAA.ID == EreignisId)
                                {
                                    trn.AbsageAA.ID = null;
                                    trn.AbsageAA.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AbsageTräger.Erledigt && trn.AbsageTräger.ID == EreignisId)
                                {
                                    trn.AbsageTräger.ID = null;
                                    trn.AbsageTräger.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AustrittAblehnung.Erledigt && trn.AustrittAblehnung.ID == EreignisId)
                                {
                                    trn.AustrittAblehnung.ID = null;
                                    trn.AustrittAblehnung.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AustrittBestätigung.Erledigt && trn.AustrittBestätigung.ID == EreignisId)
                                {
                                    trn.AustrittBestätigung.ID = null;
                                    trn.AustrittBestätigung.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AustrittVorzeitigAA.Erledigt && trn.AustrittVorzeitigAA.ID == EreignisId)
                                {
                                    trn.AustrittVorzeitigAA.ID = null;
                                    trn.AustrittVorzeitigAA.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.AustrittVorzeitigTräger.Erledigt && trn.AustrittVorzeitigTräger.ID == EreignisId)
                                {
                                    trn.AustrittVorzeitigTräger.ID = null;
                                    trn.AustrittVorzeitigTräger.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.NichtantrittTräger.Erledigt && trn.NichtantrittTräger.ID == EreignisId)
                                {
                                    trn.NichtantrittTräger.ID = null;
                                    trn.NichtantrittTräger.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.NichtantrittBestätigung.Erledigt && trn.NichtantrittBestätigung.ID == EreignisId)
                                {
                                    trn.NichtantrittBestätigung.ID = null;
                                    trn.NichtantrittBestätigung.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.NichtantrittAblehnung.Erledigt && trn.NichtantrittAblehnung.ID == EreignisId)
                                {
                                    trn.NichtantrittAblehnung.ID = null;
                                    trn.NichtantrittAblehnung.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.ZusageAA.Erledigt && trn.ZusageAA.ID == EreignisId)
                                {
                                    trn.ZusageAA.ID = null;
                                    trn.ZusageAA.Datum = null;
                                    refEmawView = true;
                                }
                                else
                                if (!trn.ZusageTräger.Erledigt && trn.ZusageTräger.ID == EreignisId)
                                {
                                    trn.ZusageTräger.ID = null;
                                    trn.ZusageTräger.Datum = null;
                                    refEmawView = true;
                                }
                            }

                            // Tells other EMAW views to refresh, because participant slot states
                            // have changed.
                            if (refEmawView) BasePage.NotifyRefreshEmawView();
                        }

                        // AGH
                        if (EreignisIsEntityRelevant<AghBerichte>(row.Data.EreignisArt))
                        {
                            // Takes only the first unfinished AGH report that points at this
                            // message and empties its report slot. This query is not wrapped in
                            // dbLock.
                            var rec = db.AghBerichte.FirstOrDefault(m => m.Bericht.ID == EreignisId && m.Bericht.Erledigt == false);

                            if (rec != null)
                            {
                                rec.Bericht.ID = null;
                                rec.Bericht.Datum = null;
                            }

                            // The form page is marked for reload whenever the message kind
                            // concerns AGH reports, even when no report matched.
                            BasePage.MustReload(typeof(AuftragFormularePage));
                        }

                        // AGH billing clean-up is skipped for messages whose Status equals
                        // EreignisStatus.NOK.
                        if (EreignisIsEntityRelevant<AghAbrechnungen>(row.Data.EreignisArt) && row.Status != (int)Raldero.Types.Enums.EreignisStatus.NOK)
                        {
                            // Joins billings to their message link rows and keeps only non-deleted
                            // billings linked to this message, taking the highest billing ID. Tn
                            // holds that billing's participants that are not deleted, and erg is
                            // the link row that matched.
                            var rec = (from m in db.AghAbrechnungen
                                       join erg in db.AghAbrechnungenEreignisse on m.ID equals erg.AbrechnungID
                                       where erg.EreignisEreignisID == EreignisId && m.TechDaten.Geloescht == false
                                       orderby m.ID descending
                                       select new { Abrechnung = m, Tn = m.Teilnehmer.Where(t => t.TechDaten.Geloescht == false), erg }).FirstOrDefault();

                            if (rec != null)
                            {
                                // Builds the message data for this row on the page's db context
                                // and calls SetSendAGHMonatsAbrechnungTN with false for the
                                // billing's participants. The billing status goes back to Angelegt
                                // only when that call returns true.
                                if (new emawMessageData(row.Data, this.EmawLibrary) { db = db }.getEmawData().SetSendAGHMonatsAbrechnungTN(rec.Tn.ToArray(), false))
                                {
                                    rec.Abrechnung.Status = (int)Raldero.Types.Enums.AGHMonatsabrechnungStatus.Angelegt;
                                }

                                // The link between billing and message is removed in every case,
                                // whatever the result of the call above. After saving, a later
                                // lookup of this message will no longer find the billing.
                                this.db.AghAbrechnungenEreignisse.Remove(rec.erg);

                                // Both AGH billing pages are marked for reload, since the
                                // billing's links and possibly its status have changed.
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.Agh.AGHMonatsabrechnungsPage));
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.Agh.AGHMonatsabrechnungBearbeitenPage));
                            }
                        }

                        // AsaAnwesentheitsliste
                        if (EreignisIsEntityRelevant<AsaAbrechnungenTn>(row.Data.EreignisArt))
                        {
                            // ASA attendance rows that are not deleted and hold this message as
                            // their answer get that reference cleared. The contingent page is
                            // reloaded only if at least one row matched.
                            var recs = db.AsaAbrechnungenTn.Where(x => x.TechDaten.Geloescht == false && x.AntwortEreignisId == EreignisId).ToArray();

                            if (recs.Any())
                            {
                                foreach (var rec in recs)
                                {
                                    rec.AntwortEreignisId = null;
                                }

                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage));
                            }
                        }

                        // Kontingente
                        if (EreignisIsEntityRelevant<Kontingente>(row.Data.EreignisArt))
                        {
                            // Contingents that name this message as their confirmation lose that
                            // reference. Their extended-property state is set to
                            // RemoteAcceptedLocalPending and written back through PropertyManager.
                            var recs = db.Kontingente.Where(x => x.TechDaten.Geloescht == false && x.EreignisIDBestaetigung == EreignisId).ToArray();

                            if (recs.Any())
                            {
                                foreach (var rec in recs)
                                {
                                    rec.EreignisIDBestaetigung = null;

                                    var props = PropertyManager.GetEnhancedProperties<KontingentEnhancedProperties>(rec);
                                    props.State = ContingentState.RemoteAcceptedLocalPending;
                                    PropertyManager.SetPropertyString(rec, props);
                                }

                                // Logs the IDs of the corrected contingents, joined with "; ".
                                Log.Info(String.Concat("Kontingent IDs ", String.Join("; ", recs.Select(x => x.ID)), " korrigiert: State==RemoteAcceptedLocalPending (13); EreignisIDBestaetigung => null"));
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage));
                            }

                            // Contingents whose EreignsID is this message are soft-deleted through
                            // TechDaten. They are flagged and not removed from the context.
                            var invalid = db.Kontingente.Where(x => x.TechDaten.Geloescht == false && x.EreignsID == EreignisId).ToArray();

                            if (invalid.Any())
                            {
                                foreach (var inv in invalid)
                                {
                                    inv.TechDaten.Geloescht = true;
                                    inv.TechDaten.DeletedNow();
                                }

                                Log.Info(String.Concat("Kontingent IDs ", String.Join("; ", invalid.Select(x => x.ID)), " gelöscht (soft)."));
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage));
                            }
                        }

                        // Runs the same contingent clean-up again. This time the state is set on
                        // the entity's own EnhancedProps object, and that object is passed to
                        // SetPropertyString.
                        if (EreignisIsEntityRelevant<Kontingente>(row.Data.EreignisArt))
                        {
                            var recs = db.Kontingente.Where(x => x.TechDaten.Geloescht == false && x.EreignisIDBestaetigung == EreignisId).ToArray();

                            if (recs.Any())
                            {
                                foreach (var rec in recs)
                                {
                                    rec.EreignisIDBestaetigung = null;
                                    rec.EnhancedProps.State = ContingentState.RemoteAcceptedLocalPending;
                                    PropertyManager.SetPropertyString(rec, rec.EnhancedProps);
                                }

                                Log.Info(String.Concat("Kontingent IDs ", String.Join("; ", recs.Select(x => x.ID)), " korrigiert: State==RemoteAcceptedLocalPending (13); EreignisIDBestaetigung => null"));
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage));
                            }

                            var invalid = db.Kontingente.Where(x => x.TechDaten.Geloescht == false && x.EreignsID == EreignisId).ToArray();

                            if (invalid.Any())
                            {
                                foreach (var inv in invalid)
                                {
                                    inv.TechDaten.Geloescht = true;
                                    inv.TechDaten.DeletedNow();
                                }

                                Log.Info(String.Concat("Kontingent IDs ", String.Join("; ", invalid.Select(x => x.ID)), " gelöscht (soft)."));
                                BasePage.MustReload(typeof(Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage));
                            }
                        }
                    }

                    // Writes every change collected for all messages in one save, after the loop
                    // has finished. Nothing from the loop reaches storage before this call.
                    SavePage();

                    // Logs the EreignisCoSachId of every deleted message.
                    Log.Info(String.Concat("Ereignisse gelöscht. IDs ", string.Join("; ", entry.Select(x => x.EreignisCoSachId))));

                    // Removes the deleted messages from the selection and from the flat list only
                    // after the save. This is safe while iterating, because entry is a separate
                    // array.
                    foreach (var row in entry)
                    {
                        this.ViewModel.SelectedEreignisse.Remove(row);
                        this.ViewModel.FlatDaten.Remove(row);
                    }

                    MainModule.DeactivateSplashScreen();
                }
            }
            finally
            {
                // Always clears the busy flag, whatever the dialog answer and whether or not an
                // exception occurred.
                this.IsProcessing = false;
            }
        }

        #endregion CommandHandler
    }

}
