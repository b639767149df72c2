/*
 * Handles the page's entry commands: checks whether deletion is allowed, archives and restores,
 * signs attachments, creates new messages and navigates, and supplies the rights title and
 * description texts. Each CanExecute handler reads the view model's selection, the page's
 * IsReadOnly and IsProcessing flags and, on the older page type, the DataContext of the element
 * that raised the command. The matching Executed handlers act on that same selection. The archive
 * and sign handlers set IsProcessing for their whole run and clear it in a finally block, which
 * keeps the related CanExecute checks disabled meanwhile. Both handlers end by starting the view
 * model's StartUpdateView to refresh the list.
 */
using Aspose.Pdf.Forms;
using Raldero.Components.Dialogs;
using Raldero.connect.core.DataModels;
using Raldero.Reporting.Pdf;
using Priletra.emaw.Core.emaw218;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.emawClient;
using Priletra.life.emawLocal;
using Priletra.life.emawUi;
using Priletra.life.Identity;
using Priletra.life.Resources;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Priletra.life
{
    public abstract partial class PostfachPageBase : BasePage
    {
        #region CommandHandler

        /// <summary>
        /// On the new page type the command is enabled when any selected event passes
        /// DelEntryEreignisFilter. On the older type it depends only on the event bound to the row
        /// that raised the command: that event must not be DeniedDelete, and its status must be in
        /// NotArchivableEreignisStatus, where a null status set counts as not contained.
        /// </summary>
        internal void DelEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Comparing with true turns a null ViewModel or a null selection into false instead of
            // throwing.
            bool containsDelete = ViewModel?.SelectedEreignisse?.Any(DelEntryEreignisFilter()) == true;
            if (IsNewPageType)
            {
                e.CanExecute = !IsReadOnly && !IsProcessing && containsDelete;
            }
            else
            {
                // Without a FrameworkElement source there is no row to inspect, and a group row
                // (EmawTnGroup) or any other DataContext also leaves the command disabled, so only
                // event rows can enable it.
                if (e.OriginalSource is FrameworkElement fe)
                {
                    if (fe.DataContext is EmawEreignis ev)
                        e.CanExecute = !IsReadOnly && !IsProcessing && ViewModel != null && (!ev.DeniedDelete) && (NotArchivableEreignisStatus?.Contains(ev.EmawEreignisStatus) ?? false);
                    else if (fe.DataContext is EmawTnGroup tg)
                        e.CanExecute = false;
                    else
                        e.CanExecute = false;
                }
                else
                    e.CanExecute = false;
            }
        }

        /// <summary>
        /// In the normal view this archives the selected events; in the archive view (ShowArchiv)
        /// it restores them. Only selected events passing ArchiveEntryEreignisFilter for the
        /// current view are touched.
        /// </summary>
        internal void ArchiveEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            IsProcessing = true;
            bool archive = !ViewModel.ShowArchiv;
            IEnumerable<EmawEreignis> filter = ViewModel.SelectedEreignisse.Where(ArchiveEntryEreignisFilter(ViewModel.ShowArchiv));
            try
            {
                // The lazy filter is copied into an array so that removing items from
                // SelectedEreignisse further down does not change a sequence that is still being
                // enumerated.
                EmawEreignis[] eventsToDelete = [.. filter];
                string caption, text;
                if (archive)
                {
                    // Example: with 3 events the caption gets the plural suffix and the text names
                    // the count 3; with exactly 1 event the text names that event's Bezeichnung
                    // instead.
                    caption = $"Ereignis{(eventsToDelete.Count() > 1 ? "e" : "")} archivieren";
                    text = $"Möchten Sie {(eventsToDelete.Count() == 1 ? "das Ereignis: " + eventsToDelete.Select((x) => x.Bezeichnung).FirstOrDefault() : $"die {eventsToDelete.Count()} Ereignisse")} wirklich archivieren? Sie stehen dann nur noch im Nachrichtenarchiv zur Verfügung.";
                }
                else
                {
                    caption = "Archivierung aufheben";
                    text = $"Möchten Sie die Archivierung {(eventsToDelete.Count() == 1 ? "des Ereignisses: " + eventsToDelete.Select((x) => x.Bezeichnung).FirstOrDefault() : $"der {eventsToDelete.Count()} Ereignisse")} aufheben? Sie stehen wieder im EMAW-Verlauf zur Verfügung.";
                }
                MsgResult result;
                // Because && short-circuits, a read-only page shows no prompt and changes nothing;
                // otherwise only a Yes answer proceeds.
                if (!IsReadOnly && (result = Msg.Show(Strings.EmawSchnittstelle, caption, text, MsgButtons.YesNo, MsgIcons.Question)) == MsgResult.Yes)
                {
                    MainModule.ActivateSplashScreen(archive ? "Nachrichten werden archiviert..." : "Nachrichten werden reaktiviert...", true, true);

                    foreach (EmawEreignis eventToDelete in eventsToDelete)
                    {
                        // The persisted data flag and the view flag are both set so that the saved
                        // record and the displayed row agree.
                        eventToDelete.Data.TechDatenArchiviert = archive;
                        eventToDelete.IsArchiviert = archive;

                        // The date and the user acronym are stamped only when archiving; restoring
                        // leaves any earlier stamp in place.
                        if (archive)
                        {
                            eventToDelete.Data.TechDatenArchiviertDatum = DateTime.Now;
                            eventToDelete.Data.TechDatenArchiviertUser = MainModule.ActUser.Acronym;
                        }
                    }

                    // The changes are saved before the events are taken out of SelectedEreignisse
                    // and FlatDaten below.
                    SavePage();

                    Log.Info($"Ereignisse archiviert. IDs {String.Join("; ", eventsToDelete.Select(x => x.EreignisCoSachId))}");
                    // The splash screen is closed before the view model's busy state is set for
                    // the refresh.
                    MainModule.DeactivateSplashScreen();

                    this.ViewModel.SetBusy("Aktualisierung...");
                    // Archived or restored events no longer belong to the current view, so they
                    // are dropped from the selection and the flat list, and StartUpdateView then
                    // rebuilds the display.
                    foreach (EmawEreignis eventToDelete in eventsToDelete)
                    {
                        ViewModel.SelectedEreignisse.Remove(eventToDelete);
                        ViewModel.FlatDaten.Remove(eventToDelete);
                    }

                    this.ViewModel.StartUpdateView.Start();
                }
            }
            finally
            {
                IsProcessing = false;
            }
        }

        /// <summary>
        /// Uses the same filter as the Executed handler, so the command is enabled exactly when
        /// that handler would find at least one event; a null ViewModel gives false.
        /// </summary>
        internal void ArchiveEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            bool containsArchvive = ViewModel?.SelectedEreignisse?.Any(ArchiveEntryEreignisFilter(ViewModel.ShowArchiv)) == true;
            e.CanExecute = !IsReadOnly && !IsProcessing && ViewModel != null && containsArchvive;
        }

        /// <summary>
        /// When signing is disabled in DbSettings, an information dialog is shown and the method
        /// returns before IsProcessing is touched.
        /// </summary>
        internal void SignEntryCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (!App.DbSettings.EmawSignatureEnabled)
            {
                Msg.Show("Digitale Signatur", "Digitale Signatur ist nicht aktiviert", "Die digitale Signatur ist in dieser EMAW-Installation nicht aktiviert." +
                    "<br/><br/>Seit der EMAW-Version 2.18 ist eine Signatur nicht mehr erforderlich.");
                return;
            }

            IsProcessing = true;

            try
            {
                EmawEreignis[] dataItems;
                // New page type: the parameter "ALL" takes every event from GetUnsigned; otherwise
                // it takes the selected events that are not DeniedSign, are still unsigned and
                // have attachments. Older type: the single row event, or all unsigned events when
                // the source is not an event row.
                if (IsNewPageType)
                {
                    if (e.Parameter?.ToString() == "ALL")
                        dataItems = ViewModel.GetUnsigned();
                    else
                        dataItems = ViewModel.SelectedEreignisse.Where(x => !x.DeniedSign && x.Unsigned == true && x.Data != null && x.Data.HatAnlagen).ToArray();
                }
                else
                {
                    if (e.OriginalSource is FrameworkElement fe)
                    {
                        if (fe.DataContext is EmawEreignis ev)
                            dataItems = [ev];
                        else
                            dataItems = ViewModel.GetUnsigned();
                    }
                    else
                        dataItems = ViewModel.GetUnsigned();
                }

                // Only events that have Data contribute their EreignisID; ToList fixes the set
                // that the attachment query's Contains uses.
                IEnumerable<Guid> toSign = dataItems.Where(DataItem => DataItem.Data != null).Select(DataItem => DataItem.Data.EreignisID).ToList();

                using QlDataContext ctx = ConnectionManager.NewDataContext("SignEntryCommandExecuted");
                Signature signature = new Signature();
                // Both flags start as true and are passed by ref, so
                // GetCertificateForAutosignature can change them; AutosignEnabled later selects
                // the reason text written by LogCertificateUse.
                bool AutosignEnabled = true;
                bool DbRights = true;
                // cert may be null, in which case GetPDFCertificate is called without a
                // certificate further down.
                var cert = signature.GetCertificateForAutosignature(ref DbRights, ref AutosignEnabled);
                List<EmawEreignis> entriesSigned = new List<EmawEreignis>();
                List<EmawEreignis> entriesNotSigned = new List<EmawEreignis>();
                // Set to true once the single-attachment check lets the document through; the
                // per-attachment loop then skips its own format check and dialog.
                bool aghNichtKonform = false;

                // Each pass of this loop is one signing attempt over all attachments. It ends on
                // success, on a rejected single PDF, or on an exception whose message is
                // "abbruch". Any other exception shows a Retry/Cancel dialog and loops again
                // only when Retry was pressed.
                while (true)
                {
                    try
                    {
                        // Loads every attachment of the events to sign, together with its event's
                        // EreignisArt, for the AGH check.
                        var tempQry = from a in ctx.EreignisseAnlagen
                                      where toSign.Contains(a.EreignisID)
                                      select new
                                      {
                                          a,
                                          a.Ereignis.EreignisArt
                                      };

                        var anlagen = tempQry.ToArray();
                        // With exactly one attachment the format is checked before any certificate
                        // is requested. An already signed file is marked Signiert, saved and
                        // detached, and the outer loop ends; a file that is not accepted shows an
                        // error and also ends the loop. With several attachments each is checked
                        // inside the per-attachment loop instead.
                        if (anlagen.Count() == 1)
                        {
                            var fileObj = EmawLibrary.GetFileByID(anlagen.Single().a.DokumentID);
                            using var mem = fileObj.ToStream();
                            if (mem.CheckSignature())
                            {
                                Log.Info($"SIGN: {fileObj.Bezeichnung} EreignisID: {anlagen.First().a.EreignisID.ToString()} - Dokument war schon Signiert!");
                                anlagen.First().a.Signiert = true;
                                ctx.SaveChanges();
                                ctx.Detach(anlagen.First().a);
                                break;
                            }
                            else
                            {
                                bool isAghType = CheckIsAghType(anlagen.Single().EreignisArt);
                                // The file is accepted when it passes CheckPdfA, when the event
                                // type is an AGH type, or when a client admin confirms.
                                // Short-circuiting shows the dialog, which defaults to No, only to
                                // admins and only after the other checks have failed.
                                if (mem.CheckPdfA() || isAghType || (IdentityManager.User.IsClientAdmin && Msg.Show("Digitale Signatur", "Falsches PDF-Format", "Das zu signierende PDF-Dokument entspricht nicht dem PDF/A Standard. Möchten Sie es dennoch senden? Sie sollten dies ausschließlich nach Absprache mit der BA tun.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes))
                                {
                                    aghNichtKonform = true;
                                }
                                else
                                {
                                    Msg.Show("Digitale Signatur", "Falsches PDF-Format", "Das PDF-Dokument entspricht nicht dem PDF/A Standard und darf daher nicht mit EMAW übermittelt werden.", MsgButtons.OK, MsgIcons.Error);
                                    break;
                                }
                            }
                        }

                        PKCS7 certificate;
                        // The autosignature certificate is used when one was found; otherwise
                        // GetPDFCertificate is called without one.
                        if (cert != null)
                            certificate = signature.GetPDFCertificate(cert);
                        else
                            certificate = signature.GetPDFCertificate();

                        // With a null certificate nothing is signed, and the break that follows
                        // ends the outer loop.
                        if (certificate != null)
                        {
                            foreach (var anlage in anlagen)
                            {
                                EmawEreignis EmawEvent;
                                // This inner loop retries one attachment. It is left only through
                                // a break: after signing, after a rejected format, or after the
                                // error dialog's switch. Only if the error dialog returns Retry is
                                // the attachment attempted again.
                                while (true)
                                {
                                    // The event owning this attachment is looked up again on each
                                    // retry by matching EreignisID.
                                    EmawEvent = dataItems.Where(DataItem => DataItem.Data.EreignisID == anlage.a.EreignisID).FirstOrDefault();
                                    OnlineDirectoryEntryFile fileObj = null;
                                    try
                                    {
                                        fileObj = EmawLibrary.GetFileByID(anlage.a.DokumentID);
                                        bool isAghType = CheckIsAghType(EmawEvent.EreignisArt);
                                        using (var mem = fileObj.ToStream())
                                        {
                                            // An already signed file is only marked as signed, not
                                            // signed again, and its event still counts as signed
                                            // below.
                                            if (mem.CheckSignature())
                                            {
                                                Log.Info($"SIGN: {fileObj.Bezeichnung} EreignisID: {EmawEvent.EreignisCoSachId} - Dokument war schon Signiert!");
                                                anlage.a.Signiert = true;
                                            }
                                            else if (aghNichtKonform || isAghType || mem.CheckPdfA() || (IdentityManager.User.IsClientAdmin && Msg.Show("Digitale Signatur", "Falsches PDF-Format", "Das zu signierende PDF-Dokument entspricht nicht dem PDF/A Standard. Möchten Sie es dennoch senden? Sie sollten dies ausschließlich nach Absprache mit der BA tun.", MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.Yes))
                                            {
                                                // The signed stream replaces the file's content. It
                                                // is produced from a fresh stream of the file, using
                                                // the event's TraegerBezeichnung and the AGH flag.
                                                fileObj.OverrideWithStream(signature.SignPDFDoc(fileObj.ToStream(), certificate, EmawEvent.Data.TraegerBezeichnung, isAghType));
                                                Log.Info($"SIGN: {fileObj.Bezeichnung} EreignisID: {EmawEvent.EreignisCoSachId}");
                                                anlage.a.Signiert = true;
                                            }
                                            else
                                            {
                                                // Both outcomes of this dialog leave the loop for
                                                // this attachment; unless the result is Ignore, the
                                                // event is added to entriesNotSigned.
                                                if (Msg.Show("Digitale Signatur", "Falsches PDF-Format", "Das PDF-Dokument entspricht nicht dem PDF/A Standard und darf daher nicht mit EMAW übermittelt werden.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Retry) == MsgResult.Ignore)
                                                {
                                                    break;
                                                }
                                                else
                                                {
                                                    if (!entriesNotSigned.Contains(EmawEvent))
                                                        entriesNotSigned.Add(EmawEvent);
                                                    break;
                                                }
                                            }
                                        }
                                        // Certificate use is logged only when an autosignature
                                        // certificate was obtained, with the reason depending on
                                        // AutosignEnabled.
                                        if (cert != null)
                                            signature.LogCertificateUse(cert.UserID, $"{EmawEvent.Data.EreignisArt} Kd.: {EmawEvent.Data.KundeBANr}, Ereignis-ID: {EmawEvent.Data.EreignisID}; Grund: {(AutosignEnabled ? "globale automatische Signatur" : "benutzerspezifische automatische Signatur")}");
                                        // Checking before adding keeps an event with several
                                        // attachments in the list only once.
                                        if (!entriesSigned.Contains(EmawEvent))
                                            entriesSigned.Add(EmawEvent);
                                        break; // success signing
                                    }
                                    catch (Exception ex)
                                    {
                                        // After a failure the user's choice decides which list the
                                        // event ends up in.
                                        var result = Msg.Show("Digitale Signatur", "Fehler beim Signieren", $"Beim Signieren der Anlage: {anlage.a.Bezeichnung} ist ein Fehler aufgetreten.", MsgButtons.SkipCancel, MsgIcons.Error, MsgResult.Cancel, ex);
                                        switch (result)
                                        {
                                            case MsgResult.Retry:
                                                // If the failure came after the file was fetched,
                                                // the file's current signature state is read so that
                                                // the event lands in the right list.
                                                if (anlage.a.Signiert is false && fileObj != null)
                                                {
                                                    using (var mem = fileObj.ToStream())
                                                    {
                                                        anlage.a.Signiert = mem.CheckSignature();
                                                    }
                                                }

                                                if (anlage.a.Signiert == true)
                                                {
                                                    if (!entriesSigned.Contains(EmawEvent))
                                                        entriesSigned.Add(EmawEvent);
                                                    if (entriesNotSigned.Contains(EmawEvent))
                                                        entriesNotSigned.Remove(EmawEvent);
                                                }
                                                else
                                                {
                                                    if (entriesSigned.Contains(EmawEvent))
                                                        entriesSigned.Remove(EmawEvent);
                                                    if (!entriesNotSigned.Contains(EmawEvent))
                                                        entriesNotSigned.Add(EmawEvent);
                                                }

                                                break;
                                            // Ignore only removes the event from entriesSigned and
                                            // leaves entriesNotSigned as it was.
                                            case MsgResult.Ignore:
                                                if (entriesSigned.Contains(EmawEvent))
                                                    entriesSigned.Remove(EmawEvent);
                                                break;
                                            case MsgResult.Cancel:
                                                break;
                                            default:
                                                break;
                                        }
                                        // Only Retry repeats this attachment; every other result
                                        // moves on to the next one.
                                        if (result != MsgResult.Retry)
                                            break;
                                    }
                                }

                                // The attachment's Signiert flag is saved and the attachment
                                // detached after each one, whatever the outcome, so earlier
                                // attachments stay saved if a later one fails.
                                ctx.SaveChanges();
                                ctx.Detach(anlage.a);
                            }
                        }
                        // Reached after all attachments have been processed, or when there is no
                        // certificate; this ends the outer loop.
                        break;
                    }
                    catch (Exception ex)
                    {
                        // An exception whose message is "abbruch", compared in lower case, ends
                        // signing without a dialog.
                        if (ex.Message.ToLower() == "abbruch")
                        {
                            break;
                        }
                        else
                        {
                            // Only a Retry answer runs the whole signing pass again.
                            var result = Msg.Show("Digitale Signatur", "Fehler beim Signieren", "Beim Signieren der Anlagen ist ein Fehler aufgetreten.", MsgButtons.RetryCancel, MsgIcons.Error, MsgResult.Cancel, ex);
                            switch (result)
                            {
                                case MsgResult.Retry:
                                    break;
                                case MsgResult.Cancel:
                                    break;
                                default:
                                    break;
                            }
                            if (result != MsgResult.Retry)
                                break;
                        }
                    }
                }

                // Unsigned is cleared only for events that ended up in entriesSigned, before the
                // view is refreshed.
                foreach (var item in entriesSigned)
                    item.Unsigned = false;

                ViewModel.StartUpdateView.Start();
            }
            finally
            {
                IsProcessing = false;
            }
        }


        /// <summary>
        /// Compares the event type, lowercased, with the lowercased names of the five AGH_ members
        /// of EreignisArtTyp; for example "AGH_HINWEIS" matches AGH_Hinweis. A null EreignisArt
        /// throws when ToLower is called on it.
        /// </summary>
        private static bool CheckIsAghType(string EreignisArt)
            => new string[] { EreignisArtTyp.AGH_Hinweis.ToString().ToLower(), EreignisArtTyp.AGH_Mitteilung.ToString().ToLower(), EreignisArtTyp.AGH_Rueckmeldung.ToString().ToLower(), EreignisArtTyp.AGH_Terminmitteilung.ToString().ToLower(), EreignisArtTyp.AGH_Unterlagenanforderung.ToString().ToLower() }.Contains(EreignisArt.ToLower());

        /// <summary>
        /// New page type: requires the normal view, no running process, and a client admin or a
        /// user with the support flag. With "ALL" it also needs any unsigned event; otherwise a
        /// selected event that the Executed handler would sign. Older type: requires a client admin
        /// and either an unsigned, non-DeniedSign row event or any unsigned event.
        /// </summary>
        internal void SignEntryCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            if (ViewModel == null)
            {
                e.CanExecute = false;
                return;
            }

            if (IsNewPageType)
            {
                if (e.Parameter?.ToString() == "ALL")
                    e.CanExecute = !ViewModel.ShowArchiv && !IsProcessing && (MainModule.ActUser.IsClientAdmin || MainModule.ActUser?.IsSeltaniaSupport == true) && ViewModel.GetUnsigned().Any();
                else
                    e.CanExecute = !ViewModel.ShowArchiv && !IsProcessing && (MainModule.ActUser.IsClientAdmin || MainModule.ActUser?.IsSeltaniaSupport == true) && ViewModel.SelectedEreignisse.Any(x => !x.DeniedSign && x.Unsigned && x.Data?.HatAnlagen == true);
            }
            else
            {
                if (e.OriginalSource is FrameworkElement fe && fe.DataContext is EmawEreignis ev)
                    e.CanExecute = !IsProcessing && ev.Unsigned && !ev.DeniedSign && MainModule.ActUser.IsClientAdmin;
                else
                    e.CanExecute = !IsProcessing && ViewModel.GetUnsigned() != null && ViewModel.GetUnsigned().Any() && MainModule.ActUser.IsClientAdmin;
            }
        }

        /// <summary>
        /// Navigates to PostfachPage, passing true as its argument, under the title
        /// "EMAW-Postfach".
        /// </summary>
        internal void GotoPostfachCommandExecuted(object? sender, ExecutedRoutedEventArgs e)
        {
            MainModule.NavigateTo(typeof(PostfachPage), new object[] { true }, "EMAW-Postfach");
        }

        /// <summary>
        /// Navigation to the Postfach is always enabled.
        /// </summary>
        internal void GotoPostfachCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        /// <summary>
        /// Requires participant data with an active registration that has EmawAktiv; otherwise a
        /// warning is shown and nothing is created.
        /// </summary>
        internal void NewEntryCommandExecuted(object? sender, ExecutedRoutedEventArgs e)
        {
            if(TnData == null || TnData.ActiveRegistration == null || !TnData.ActiveRegistration.EmawAktiv)
            {
                Msg.Show(Strings.EmawSchnittstelle, "Erstellen nicht möglich", "Es wurde keine Person mit einer gültigen Teilnahme ausgewählt." +
                    "<br/><br/>Wählen Sie eine Teilnahme mit aktiver EMAW-Unterstützung aus.<br/><br/>Der Vorgang wird abgebrochen.", MsgButtons.OK, MsgIcons.Warning);
                return;
            }

            // A non-null parameter is cast directly to EmawSendTypes, so any other type throws.
            if (e.Parameter == null)
                Wiz = new EmawWizardWindow(TnData.ActiveRegistration);
            else
                Wiz = new EmawWizardWindow(TnData.ActiveRegistration, (EmawSendTypes)e.Parameter);

            // The success message appears only when the wizard returns true; cancelling or closing
            // it shows nothing.
            if (!(Wiz is null) && Wiz.ShowDialog() == true)
            {
                Msg.Show(Strings.EmawSchnittstelle, Strings.NachrichtErfolgreichErstellt, "Die Nachricht wurde erfolgreich erstellt und wurde im Postausgang abgelegt.", MsgButtons.OK, MsgIcons.Information);
            }
        }

        internal void NewEntryCommandCanExecute(object? sender, CanExecuteRoutedEventArgs e)
        {
            // With a null ViewModel the negation gives null and the comparison gives false;
            // otherwise the command is enabled only outside the archive view.
            e.CanExecute = !ViewModel?.ShowArchiv == true;
        }

        /// <summary>
        /// Null when the page's view model is not an emawPostfachPageViewModel.
        /// </summary>
        internal emawPostfachPageViewModel? NewViewModel => ViewModel as emawPostfachPageViewModel;

        #endregion

        /// <summary>
        /// The archive view is checked first, then ShowMnPostfach before ShowTnPostfach, with the
        /// client-wide wording as the fallback.
        /// </summary>
        public override string RightsDescription
        {
            get
            {
                if (ViewModel.ShowArchiv)
                    return $"Dieser Programmbereich gibt Zugriff auf archivierte und gelöschte EMAW-Nachrichten.";
                else
                    return $"Dieser Programmbereich stellt den EMAW-Datenverkehr {(ViewModel.ShowMnPostfach ? "der Maßnahme" : (ViewModel.ShowTnPostfach ? "der Teilnehmer" : "des Mandanten"))} dar";
            }
            // Assigned values are discarded; the text is always computed from the view model.
            set { }
        }

        /// <summary>
        /// Uses the same order as RightsDescription; for example, ShowArchiv and ShowMnPostfach
        /// false with ShowTnPostfach true gives "EMAW-Verlauf Teilnehmer".
        /// </summary>
        public override string RightsTitle
        {
            get
            {
                if (ViewModel.ShowArchiv)
                    return $"EMAW-Archiv";
                else
                    return $"EMAW-Verlauf {(ViewModel.ShowMnPostfach ? "Maßnahme" : (ViewModel.ShowTnPostfach ? "Teilnehmer" : "Mandant"))}";
            }
            set { }
        }
    }
}
