/*
 * Runs the eM@w wizards for each row of a multi-participant edit, one row at a time, and undoes
 * created events when the run ends in a cancel. RunEmawWizards runs off the UI thread. It opens
 * each wizard and its optional attendance wizards synchronously through Dispatcher.Invoke, asks
 * the user through Msg.ShowThreadWait on failure, and queues row status changes through
 * Dispatcher.BeginInvoke. Created, corrected and to-be-deleted event IDs collect in the model's
 * AddedEreignisse, DeletedKorrekturen and ToDelete lists. A final database pass reads these lists
 * to remove events and restore corrected ones, and the caller receives the model with the abort
 * flag as a Tuple.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Priletra.life.data;
using Priletra.life.emawUi;
using Priletra.life.Managers.Permissions;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;

namespace Priletra.life
{
    public partial class TnMassnahmeWizardWindow : ThemedWindow
    {
        /// <summary>
        /// The state argument is cast to MultiTnEditModel and supplies the rows and ID lists, while
        /// multiTnEditModel supplies EmawType; the result is a Tuple&lt;MultiTnEditModel, bool&gt;
        /// holding that model and whether the user cancelled.
        /// </summary>
        private object RunEmawWizards(object state, MultiTnEditModel multiTnEditModel)
        {
            // Set by a Cancel answer; once true, each later row that is not Ignoriert is only
            // marked Abgebrochen and no further wizard opens for it.
            bool aborted = false;
            var model = (MultiTnEditModel)state;

            foreach (var tn in model.EmawTnv)
            {
                if (tn.eStatus == emawtvstatus.Ignoriert)
                    continue;

                if (aborted)
                {
                    // Row status is written through BeginInvoke because the rows are bound to the
                    // UI; queued calls of the same priority run in order, so the last one queued
                    // for a row wins.
                    Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.Abgebrochen));
                    continue;
                }

                Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.WirdGeprüft));

                // Rights are checked per row against the mailbox page name, command "Emaw_NEW" and
                // the row's participant, participation, order and order type IDs; a denied row
                // keeps KeineBerechtigung and never reaches Fertig.
                if (!((RightsGuard)MainWindow.PageManager.RightManager).AllowCommand(
                        PostfachPageBase.GetPageName(null, null),
                        "Emaw_NEW",
                        PostfachPageBase.get_Zuständigkeitart(PostfachPageBase.GetPageName(null, null), false),
                        tn.TnID, tn.TvID, tn.AuftragID, tn.AuftragTypID))
                {
                    Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.KeineBerechtigung));
                    continue;
                }

                Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.WirdErstellt));

                // One pass per attempt. Retry continues this loop with a fresh createdIds list.
                // Cancel, and Ignore after an error, leave the loop for this row.
                while (true)
                {
                    var createdIds = new List<Guid>();
                    EmawWizardWindow wiz = null;
                    bool emawCreated = false;

                    // In attendance-only mode no main wizard is opened, so wiz stays null and only
                    // the attendance months below are sent.
                    if (!MultiEmawOnlyAnwesenheiten)
                    {
                        // Invoke blocks this thread until the modal wizard has closed, so wiz,
                        // emawCreated and wiz.Err are settled when the following steps read them.
                        Dispatcher.Invoke(() =>
                        {
                            try
                            {
                                // Source of the wizard, in order: the shared event object, then
                                // the per-participation entry in MultiEmawObjectDict, then
                                // MultiEmawParameter, else the send type with null parameters;
                                // only the two object-based cases carry the Korrektur flag and
                                // event kind.
                                if (MultiEmawObject != null)
                                {
                                    wiz = new EmawWizardWindow(tn.TvID, tn.AuftragID, MultiEmawObject, default(Guid?));
                                    if (multiTnEditModel.EmawType == EmawSendTypes.Korrektur)
                                    {
                                        wiz.IsKorrektur = true;
                                        wiz.KorrekturEreignisArt = MultiEmawObject.art.ToString();
                                    }
                                }
                                else if (MultiEmawObjectDict.ContainsKey(tn.TvID))
                                {
                                    wiz = new EmawWizardWindow(tn.TvID, tn.AuftragID, MultiEmawObjectDict[tn.TvID], default(Guid?));
                                    if (multiTnEditModel.EmawType == EmawSendTypes.Korrektur)
                                    {
                                        wiz.IsKorrektur = true;
                                        wiz.KorrekturEreignisArt = MultiEmawObjectDict[tn.TvID].art.ToString();
                                    }
                                }
                                else if (MultiEmawParameter != null)
                                {
                                    wiz = new EmawWizardWindow(tn.TvID, tn.AuftragID, multiTnEditModel.EmawType, MultiEmawParameter, default(Guid?));
                                }
                                else
                                {
                                    wiz = new EmawWizardWindow(tn.TvID, tn.AuftragID, multiTnEditModel.EmawType, (object[])null, default(Guid?));
                                }

                                wiz.Title += $" - {tn.Name}";
                                // A null dialog result counts as not created.
                                emawCreated = wiz.ShowDialog(false).GetValueOrDefault(false);
                            }
                            catch (Exception e)
                            {
                                // When the window exists, the exception text is kept in wiz.Err so
                                // the error branch below can show it and offer Retry, Ignore or Cancel.
                                if (wiz != null)
                                    wiz.Err = e.Message;
                            }
                        });
                    }

                    // The ID is collected even when the dialog did not report success, so an
                    // attendance Cancel can pass every ID from this attempt to ToDelete.
                    if (wiz?.EreignisID != null)
                        createdIds.Add(wiz.EreignisID.Value);

                    // Attendance months are sent only after the main wizard produced an event, or
                    // when attendance is all this run sends.
                    if ((MultiEmawOnlyAnwesenheiten || wiz?.EreignisID != null) && MultiEmawExtraAW.Any())
                    {
                        Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.SendeAW));

                        foreach (var monat in MultiEmawExtraAW)
                        {
                            while (true)
                            {
                                EmawWizardWindow awWiz = null;
                                bool awCreated = false;

                                // ShowAnwesenheitenWizard always returns a window, so awWiz can be
                                // read directly afterwards.
                                Dispatcher.Invoke(() => { awWiz = ShowAnwesenheitenWizard(tn, monat, out awCreated); });

                                if (awWiz.EreignisID != null)
                                    createdIds.Add(awWiz.EreignisID.Value);

                                // This branch always ends in break or continue, so the code after
                                // it runs only for a month whose wizard reported success.
                                if (!awCreated)
                                {
                                    if (!string.IsNullOrWhiteSpace(awWiz.Err))
                                    {
                                        Dispatcher.BeginInvoke(new Action(() => SetAnwesenheitenFehler(tn, awWiz)));

                                        var result = Msg.ShowThreadWait("EMAW-Assistent für Anwesenheiten", "Fehler beim Erstellen",
                                            "Beim Erstellen der Anwesenheiten ist ein Fehler aufgetreten: " + awWiz.Err,
                                            MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.None, null);

                                        if (result == MsgResult.Cancel)
                                        {
                                            aborted = true;
                                            // Only when the failed attendance wizard still holds
                                            // an event ID are this attempt's IDs queued for
                                            // deletion; copying the error onto wiz lets the main
                                            // error branch below show it when the main message was
                                            // not created.
                                            if (awWiz.EreignisID != null)
                                            {
                                                model.ToDelete.AddRange(createdIds);
                                                awWiz.EreignisID = null;
                                            }
                                            if (wiz != null)
                                                wiz.Err = awWiz.Err;
                                        }
                                        else if (result == MsgResult.Retry)
                                        {
                                            Dispatcher.BeginInvoke(new Action(() =>
                                            {
                                                tn.eStatus = emawtvstatus.SendeAW;
                                                tn.eStatusError = null;
                                            }));
                                            // Retry repeats the same month.
                                            continue;
                                        }
                                        // Cancel and Ignore leave this month.
                                        break;
                                    }

                                    if (awWiz.EreignisID == null)
                                    {
                                        Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.Abgebrochen));

                                        // Any answer other than Cancel shows the attendance wizard
                                        // again for the same month; Retry also resets the row
                                        // status.
                                        var result = Msg.ShowThreadWait("EMAW-Assistent für Anwesenheiten", "Assistent abgebrochen",
                                            $"Der Assistent für den Tn: {tn.Name} wurde abgebrochen.",
                                            MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.None, null);

                                        if (result == MsgResult.Cancel)
                                        {
                                            aborted = true;
                                            break;
                                        }
                                        else if (result == MsgResult.Retry)
                                        {
                                            Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.SendeAW));
                                        }
                                        continue;
                                    }

                                    // A wizard that did not report success but kept an event ID
                                    // has that ID recorded under DeletedKorrekturen, and the month
                                    // ends.
                                    model.DeletedKorrekturen.Add(awWiz.EreignisID.Value);
                                    break;
                                }

                                // A successful attendance send marks an attendance-only row as
                                // created. This lets attendance-only rows reach the success path.
                                if (MultiEmawOnlyAnwesenheiten)
                                    emawCreated = true;
                                // Each successful month's event ID is recorded so that an abort
                                // later in the run removes it again.
                                model.AddedEreignisse.Add(awWiz.EreignisID.Value);
                                break;
                            }

                            // A Cancel in one month skips the remaining months of this row.
                            if (aborted)
                                break;
                        }
                    }

                    // For example, an attendance-only row whose months all succeeded has
                    // emawCreated true and skips this block; one whose month was cancelled and
                    // then answered with Cancel stays false and ends in the Abgebrochen branch.
                    if (!emawCreated)
                    {
                        if (!string.IsNullOrWhiteSpace(wiz?.Err))
                        {
                            Dispatcher.BeginInvoke(new Action(() =>
                            {
                                tn.eStatus = emawtvstatus.Fehler;
                                tn.eStatusError = wiz.Err;
                            }));

                            var result = Msg.ShowThreadWait("EMAW-Assistent", "Fehler beim Erstellen",
                                "Beim Erstellen der EMAW-Nachricht ist ein Fehler aufgetreten: " + wiz.Err,
                                MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.None, null);

                            // Cancel sets the abort flag and Ignore simply ends this row; both
                            // reach the break below, while Retry starts a new attempt with a fresh
                            // createdIds list.
                            if (result == MsgResult.Cancel)
                            {
                                aborted = true;
                            }
                            else if (result == MsgResult.Retry)
                            {
                                Dispatcher.BeginInvoke(new Action(() =>
                                {
                                    tn.eStatus = emawtvstatus.WirdErstellt;
                                    tn.eStatusError = null;
                                }));
                                continue;
                            }
                            break;
                        }

                        if (wiz?.EreignisID == null)
                        {
                            Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.Abgebrochen));

                            // Attendance-only rows end here without a prompt; their months have
                            // already been handled above.
                            if (MultiEmawOnlyAnwesenheiten)
                                break;

                            var result = Msg.ShowThreadWait("EMAW-Assistent", "Assistent abgebrochen",
                                $"Der Assistent für den Tn: {tn.Name} wurde abgebrochen.",
                                MsgButtons.RetryIgnoreCancel, MsgIcons.Error, MsgResult.None, null);

                            if (result == MsgResult.Cancel)
                            {
                                aborted = true;
                                break;
                            }
                            else if (result == MsgResult.Retry)
                            {
                                Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.WirdErstellt));
                            }
                            // As with attendance, any answer but Cancel opens the main wizard
                            // again.
                            continue;
                        }

                        // The same rule as for attendance applies: no success but an event ID
                        // sends the ID to DeletedKorrekturen.
                        model.DeletedKorrekturen.Add(wiz.EreignisID.Value);
                        break;
                    }

                    if (wiz != null)
                    {
                        // Reached only with emawCreated true; wiz is non-null only when the main
                        // wizard ran, so its event ID is recorded here.
                        model.AddedEreignisse.Add(wiz.EreignisID.Value);
                        break;
                    }

                    if (MultiEmawOnlyAnwesenheiten)
                        break;
                }

                // Queued for each row that passed the rights check, including the row on which
                // Cancel was chosen.
                Dispatcher.BeginInvoke(new Action(() => tn.eStatus = emawtvstatus.Fertig));
            }

            // After a completed correction run with a shared event object, the model's send type
            // is replaced by that object's event kind.
            if (!aborted && multiTnEditModel.EmawType == EmawSendTypes.Korrektur && MultiEmawObject != null)
            {
                multiTnEditModel.EmawType = (EmawSendTypes)MultiEmawObject.art;
            }

            // The rollback runs when IDs were queued for deletion, or after a cancel with anything
            // added or corrected. For example, an abort on the third row after two rows succeeded
            // puts both of their events into ToDelete below.
            if (model.ToDelete.Any() || aborted && (model.DeletedKorrekturen.Any() || model.AddedEreignisse.Any()))
            {
                foreach (var tn in model.EmawTnv)
                {
                    // Finished rows are parked in Wartet while the database work runs; this is
                    // queued after their Fertig writes, so it sees them.
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        if (tn.eStatus == emawtvstatus.Fertig)
                            tn.eStatus = emawtvstatus.Wartet;
                    }));
                }

                using (QlDataContext p = ConnectionManager.NewDataContext("createEmawMessages", null))
                {
                    if (aborted)
                    {
                        // On abort, each corrected event has its Geloescht flag reset to false,
                        // and all added events join the delete list.
                        foreach (var e in model.DeletedKorrekturen)
                        {
                            var t = p.Ereignisse.FirstOrDefault(y => y.EreignisID == e);
                            if (t != null)
                                t.TechDaten.Geloescht = false;
                        }

                        model.ToDelete.AddRange(model.AddedEreignisse);
                    }

                    foreach (var e in model.ToDelete)
                    {
                        // The event is loaded together with its document, metadata and their data
                        // so each can be removed; an ID that is no longer found is skipped.
                        var w = p.Ereignisse
                            .Where(y => y.EreignisID == e)
                            .Select(y => new
                            {
                                Erg = y,
                                Doc = y.Dokument,
                                Metas = y.Dokument.Metadaten,
                                Daten = y.Dokument.Metadaten.Select(z => z.Daten)
                            })
                            .FirstOrDefault();

                        if (w != null)
                        {
                            // Dependent rows are removed first: each metadata's data, then the
                            // metadata, then the document, then the event.
                            foreach (var ab in w.Metas)
                            {
                                p.Remove(ab.Daten);
                                p.Remove(ab);
                            }
                            p.Remove(w.Doc);
                            p.Remove(w.Erg);
                        }
                    }

                    // All restores and removals are written in a single SaveChanges call.
                    p.SaveChanges();
                }

                foreach (var tn in model.EmawTnv)
                {
                    Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // Only rows still in Wartet are relabelled, marking that their changes
                        // were reverted.
                        if (tn.eStatus == emawtvstatus.Wartet)
                            tn.eStatus = emawtvstatus.Änderungzurückgesetzt;
                    }));
                }
            }

            return new Tuple<MultiTnEditModel, bool>(model, aborted);
        }

        /// <summary>
        /// Shows the eM@w attendance wizard of one participation for one month; an exception is kept in Err.
        /// </summary>
        private EmawWizardWindow ShowAnwesenheitenWizard(EmawTvViewModel tn, DateTime monat, out bool created)
        {
            created = false;
            var wiz = new EmawWizardWindow(tn.TvID, tn.AuftragID, monat);
            wiz.Title += $" - {tn.Name}";
            try
            {
                // created becomes true only when the dialog returns true; an exception from
                // ShowDialog is caught and its message stored in Err, so the caller still gets the
                // window back.
                created = wiz.ShowDialog(false).GetValueOrDefault(false);
            }
            catch (Exception e)
            {
                wiz.Err = e.Message;
            }
            return wiz;
        }

        private void SetAnwesenheitenFehler(EmawTvViewModel tn, EmawWizardWindow awWiz)
        {
            // Called through BeginInvoke so the bound row changes on the UI thread; the row shows
            // the attendance wizard's Err as its error text.
            tn.eStatus = emawtvstatus.Fehler;
            tn.eStatusError = awWiz.Err;
        }
    }
}
