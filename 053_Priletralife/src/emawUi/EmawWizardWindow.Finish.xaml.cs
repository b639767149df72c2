/*
 * Finishes the EMAW wizard for one message. It copies the wizard's message object EmawTyp onto the
 * event entity EreignisDbEntity, serializes and validates the message XML, and stores it in the
 * document library. It then stores each attachment, signing PDFs with a certificate that is either
 * found automatically or chosen by the user. Next it writes the new event id into whichever
 * participant, report, form, billing or ASA record the send type points to. All of this runs
 * inside one retry loop that ends with a single SaveChanges on the shared db context.
 * DetectSendType must run before the attachment and linking stages, because both branch on
 * SendType.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using Priletra.emaw.Core.emaw218;
using Priletra.life.backoffice.Requests.Docuscan;
using Priletra.life.connect.Entities;
using Priletra.life.connect.Interfaces.Responses;
using Priletra.life.Identity;
using Priletra.life.data.EntityClasses;
using Priletra.life.Types.Eva;
using Priletra.life.Types.Enums;
using Priletra.Navigator;
using Priletra.emaw.Core;
using Aspose.Pdf.Forms;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.Query;
using Microsoft.EntityFrameworkCore.Storage;
using Microsoft.Extensions.DependencyInjection;
using Priletra.life.Access.Rights;
using Priletra.life.Content.Agh;
using Priletra.life.Content.Agh.Abrechnung;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Content.Doku.Emaw;
using Priletra.life.Content.Doku.Emaw.Abrechnung;
using Priletra.life.Content.Doku.Emaw.FehlermaeldungBearbeiten;
using Priletra.life.Content.Doku.Email;
using Priletra.life.Content.Die_Verwaltung;
using Priletra.life.Content.Dialoge;
using Priletra.life.Content.Dialoge.Emaw;
using Priletra.life.Content.JaSoNeinPages;
using Priletra.life.Content.Mitteilungen;
using Priletra.life.data;
using Priletra.life.Entities;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.Enums;
using Priletra.life.Infrastructure.Pdf;
using Priletra.life.Types.Akademie;
using Priletra.life.Types.Personal;
using Raldero.Components.Dialogs;
using Raldero.Components.Windows;
using Raldero.Infrastructure.Extensions;
using Raldero.Reporting.Pdf;
using Priletra.life.backoffice.Requests.MessageNotification.Ui;
using Priletra.life.backoffice.Requests.Shared;
using Priletra.life.Content.EmailBody;
using Priletra.life.Content.Schuldarlehen;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.exceptions;
using Priletra.life.exceptions.Emaw;
using Priletra.life.exceptions.Identity;
using Priletra.life.exceptions.Infrastructure;
using Priletra.life.exceptions.Services;
using Priletra.life.Reporting;
using Priletra.life.Types;
using Priletra.life.Types.Email;
using Priletra.life.Types.Enums.Ui;
using Priletra.life.Types.ValueTypes;
using Priletra.life.Ui.Base;
using Priletra.life.Usb;
using Priletra.life.Validierer;
using DevExpress.Data.Async.Helpers;
using Priletra.life.Infrastructure.Types;
using Priletra.life.Types.Directory.Internal;
using Priletra.life.Types.Enums.Search;
using Priletra.LifeTokenizer;
namespace Priletra.life.emawUi;

using Formulare = Priletra.life.data.EntityClasses.Formulare;

/// <summary>
/// Interaktionslogik für EmawWizardWindow.xaml
/// </summary>
public partial class EmawWizardWindow : ThemedWindow
{
    /// <summary>
    /// Runs when the wizard finishes. Copies the wizard data into the event record, validates and
    /// stores the message XML, and stores and signs attachments. It then updates the linked records
    /// and saves. Setting e.Cancel keeps the wizard open on abort.
    /// </summary>
    private void wizard_Finish(object sender, CancelEventArgs e)
    {
        // Logs the event type and schema version at the start. The matching success message is
        // logged only at the very end, and every abort path logs its own reason, so the log shows
        // how each finish ended.
        var msg = $"EMAW-Assistent wird fertiggestellt: {EmawTyp.ereignis.art} ({EmawTyp.version})";
        Log.Info(msg);
        // Retry loop. Each pass redoes the whole mapping, storing and linking. Only the break at
        // the end after a successful save leaves it. The outer catch either cancels or runs
        // everything again.
        while (true)
        {
            // Exceptions from mapping, id parsing, XML validation, attachment handling or the save
            // all reach the outer catch at the bottom, except where an inner catch handles them
            // first. Examples are the file-storage catch and the two signing catches.
            try
            {
                // Declared outside the branches because both the XML validation and the storage of
                // the XML file below read from this wrapper.
                EmawData218 emawData;
                // Zuarbeit: Datenübernahme aus dem Wizard
                if (Auftragsbezogen)
                {
                    // An order-related message carries no customer, so the customer fields on the
                    // record are cleared here as well.
                    EmawTyp.daten.kunde = null;
                    // The string id on the event is set to an empty string, while the nested
                    // customer's Guid id is set to null. The two fields are kept separately and
                    // are set from different sources in the other branch.
                    EreignisDbEntity.KundeCosachID = "";
                    EreignisDbEntity.Kunde.CoSachID = null;
                    EreignisDbEntity.Kunde.Geschlecht = null;
                    EreignisDbEntity.Kunde.Kundennummer = null;
                    EreignisDbEntity.Kunde.Vorname = null;
                    EreignisDbEntity.Kunde.Name = null;
                }
                else
                {
                    // Both the string id and the parsed Guid come from the same cosachid text, so
                    // they agree whenever parsing succeeds. If the wizard data holds no customer
                    // here, reading cosachid throws, and the outer catch offers a retry.
                    EreignisDbEntity.KundeCosachID = EmawTyp.daten.kunde.cosachid;
                    // Guid.Parse throws on an empty or malformed id. The outer catch turns that
                    // into the retry dialog.
                    EreignisDbEntity.Kunde.CoSachID = Guid.Parse(EmawTyp.daten.kunde.cosachid);
                    // Gender goes through EmawData.GetQlGeschlecht together with its Specified
                    // flag, which XML-serialized types use to mark whether an optional value was
                    // set. The result is cast to a nullable int for the customer record.
                    EreignisDbEntity.Kunde.Geschlecht = (int?)EmawData.GetQlGeschlecht(EmawTyp.daten.kunde.geschlecht, EmawTyp.daten.kunde.geschlechtSpecified);
                    EreignisDbEntity.Kunde.Kundennummer = EmawTyp.daten.kunde.kundennummer;
                    EreignisDbEntity.Kunde.Name = EmawTyp.daten.kunde.name;
                    EreignisDbEntity.Kunde.Vorname = EmawTyp.daten.kunde.vorname;
                }
                // The measure number is kept both as a string on the event and as an MRF on the
                // measure, both built from the same text.
                EreignisDbEntity.MassnahmeNr = EmawTyp.daten.massnahme.massnahmenummer.ToString();
                EreignisDbEntity.Maßnahme.Bezeichnung = EmawTyp.daten.massnahme.bezeichnung;
                // The measure's CoSachID is parsed with Guid.Parse in the same way as the customer
                // id, so an empty or malformed mcosachid throws into the outer retry dialog before
                // anything is stored.
                EreignisDbEntity.Maßnahme.CoSachID = Guid.Parse(EmawTyp.daten.massnahme.mcosachid);
                EreignisDbEntity.Maßnahme.Massnahmenummer = new MRF(EreignisDbEntity.MassnahmeNr);
                // A blank lot number becomes null. A non-numeric one throws FormatException, which
                // is handled by the outer retry dialog.
                EreignisDbEntity.Maßnahme.LosNr = string.IsNullOrWhiteSpace(EmawTyp.daten.massnahme.losnummer) ? (int?)null : int.Parse(EmawTyp.daten.massnahme.losnummer);
                // Same rule as the lot number. For example, "" or "  " gives null, "3" gives 3,
                // and "3a" throws FormatException into the retry dialog.
                EreignisDbEntity.Maßnahme.LosLfdNr = string.IsNullOrWhiteSpace(EmawTyp.daten.massnahme.losnummerlfdnr) ? (int?)null : int.Parse(EmawTyp.daten.massnahme.losnummerlfdnr);
                // The award number is copied as text, without any parsing or checks.
                EreignisDbEntity.Maßnahme.VergabeNr = EmawTyp.daten.massnahme.vergabenummer;
                // An empty addition still leaves a trailing space, e.g. name "X" and addition ""
                // give "X ".
                EreignisDbEntity.TraegerBezeichnung = $"{EmawTyp.daten.traeger.bezeichnung.name} {EmawTyp.daten.traeger.bezeichnung.zusatz}";
                // Carrier number and procedure branch are joined with a slash, e.g. 123 and "A"
                // give "123/A".
                EreignisDbEntity.TraegerNr = $"{EmawTyp.daten.traeger.traegernummer}/{EmawTyp.daten.verfahrenszweig}";
                // The version string and the event type name are stored exactly as the wizard
                // holds them. The event type becomes its enum member name through ToString.
                EreignisDbEntity.EmawVersion = EmawTyp.version;
                EreignisDbEntity.EreignisArt = EmawTyp.ereignis.art.ToString();
                // Every finished message starts with status 11. No other value is set in this
                // method.
                EreignisDbEntity.Status = 11;
                // Built only after the record fields are set, because the name addition is read
                // back from it on the next line.
                emawData = new EmawData218(EmawTyp);
                // The name addition on the record is taken from the EmawData218 wrapper, not read
                // directly from EmawTyp.
                EreignisDbEntity.Namenszusatz = emawData.NamenZusatz;

                // Validierung 
                var xmlStream = emawData.ToStream();
                // Any validation failure is rethrown as a new exception carrying the full XML
                // text, with the original exception as its inner exception. The outer retry dialog
                // therefore shows both in its details.
                try
                {
                    // A normal return counts as valid. Only a thrown exception marks the message
                    // as invalid.
                    new emawXML().validateEmawStream(xmlStream);

                }
                catch (Exception exception)
                {
                    // Validation has read the stream to its end, so it is rewound before the XML
                    // is put into the error text for support.
                    xmlStream.Position = 0;
                    // Disposing the reader also disposes the stream it wraps. This is harmless
                    // here, because the throw that follows ends this attempt and the stored XML
                    // comes from a fresh ToStream call.
                    using var xmlReader = new StreamReader(xmlStream);
                    var xmlInhalt = xmlReader.ReadToEnd();
                    throw new Exception($"Fehler bei der Validierung des EMAW-Ereignisses. Bitte übermitteln Sie diesen Fehler an den Support.\n\n{xmlInhalt}", exception);
                }

                // Sets SendType, which the attachment handling and the linking switch below depend
                // on.
                DetectSendType();

                // Speichern 
                DirectoryEntryFile? pdfEntry;
                var saveFileSuccess = true;
                // Holds the library entry of the current attachment while the existing attachments
                // are processed. It is reset to null for each attachment, so a signed copy from
                // one attachment is never reused for the next.
                DirectoryEntry? anlageEntry;
                // The XML is serialized a second time here, so the stored file does not depend on
                // the position of the stream that validation consumed.
                try
                {
                    // File name pattern is customer number (or 000A000000 when order-related),
                    // then timestamp to milliseconds, then event type, then ".xml". A storage
                    // failure here cancels without the retry loop.
                    EreignisDbEntity.DokumentID = (int)Library.CreateFile(
                        emawData.ToStream(), Library.DirectoryRootTreeNode,
                        $"{(Auftragsbezogen ? "000A000000" : EreignisDbEntity.Kunde.Kundennummer)}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.xml").ID!.Value;
                }
                catch (Exception exception)
                {
                    // The exception goes to the dialog so its details are available. Unlike most
                    // failures in this method, no retry is offered for this storage step.
                    Msg.Show("EMAW", "Fehler bei der Dateioperation",
                        "Die EMAW-Datei konnte nicht gespeichert werden. Die Gründe hierfür finden Sie möglicherweise in der Fehleranalyse. Kontaktieren Sie ggfs. den Support.",
                        MsgButtons.OK, MsgIcons.Error, MsgResult.OK, exception);
                    Log.Info($"EMAW-Assistent Abgebrochen: Fehler - {exception}");
                    // Cancelling the finish keeps the wizard open, so the user can correct data
                    // and try again.
                    e.Cancel = true;
                    // Returning here skips the save, so no event row is added for this attempt.
                    // The wizard stays open with its data unchanged.
                    return;
                }
                // Handling von Anlangen
                if (saveFileSuccess)
                {

                    // For the billing send types in AghSendTypes, one generated PDF from MaStream
                    // is handled instead of the user's attachments. The AGH measure report is
                    // excluded from this branch and goes through the general attachment loop.
                    // SendType is read through .Value, so DetectSendType must have set it.
                    if (AghSendTypes.Contains(SendType.Value) && SendType is not EmawSendTypes.AGHMassnahmebericht) // Abschlagsanforderung/Monatsabrechnung werden gesondert übermittelt
                    {
                        // Set to null on every pass. It becomes non-null only when a signed copy
                        // is stored, and the unsigned fallback after the signing block depends on
                        // that.
                        pdfEntry = null;

                        // MaStream holds the billing PDF prepared earlier in the wizard. If it is
                        // null, the finish is aborted with a warning instead of sending a message
                        // without its billing document.
                        var pdfStream = MaStream;
                        if (pdfStream == null)
                        {
                            Msg.Show("Monatsabrechnung", "Fehlendes PDF-Dokument", "Das PDF-Dokument zur Abrechnung wurde nicht erzeugt. Wenden Sie sich an den Support.",
                                MsgButtons.OK, MsgIcons.Warning, MsgResult.OK);
                            Log.Info("EMAW-Assistent Abgebrochen: Fehler - fehlendes PDF");
                            // This abort also keeps the wizard open and skips the save, so nothing
                            // is added to the database for this attempt.
                            e.Cancel = true;
                            return;
                        }
                        // The stream may have been read already, so it is rewound before the
                        // signature check and signing.
                        pdfStream.Position = 0;

                        // The attachment row starts as unsent and unsigned. The three-way check
                        // below decides whether Signiert becomes true, and the row is added to the
                        // event only after a library file exists for it.
                        EreignisseAnlagen anlage = new EreignisseAnlagen()
                        {
                            DokumentTyp = "PDF",
                            Gesendet = false,
                            Signiert = false,
                        };
                        // With signing switched off, the attachment is marked as signed so that it
                        // is treated as ready to send.
                        if (App.DbSettings.EmawSignatureEnabled is false)//auf Deaktivierung Gesetzt
                        {
                            // The log line rebuilds the same name pattern that is used for
                            // storage, using 000A000000 when the customer number is blank. Its
                            // timestamp is taken separately, so it can differ from the stored
                            // file's name by a few milliseconds.
                            Log.Info($"SIGN: {(string.IsNullOrWhiteSpace(EreignisDbEntity.Kunde.Kundennummer) ? "000A000000" : EreignisDbEntity.Kunde.Kundennummer)}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? "anlage" : anlage.DokumentTyp.ToLower())} EreignisID: {EreignisDbEntity.EreignisID} - Signierung deaktiviert.");
                            anlage.Signiert = true;
                        }
                        else if (PdfUtilities.CheckSignature(pdfStream)) // bereits signiert
                        {
                            Log.Info($"SIGN: {(string.IsNullOrWhiteSpace(EreignisDbEntity.Kunde.Kundennummer) ? "000A000000" : EreignisDbEntity.Kunde.Kundennummer)}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? "anlage" : anlage.DokumentTyp.ToLower())} EreignisID: {EreignisDbEntity.EreignisID} - Dokument ist bereits signiert.");
                            // An existing signature is accepted as it is. The stream is not signed
                            // again and is stored unchanged by the fallback below.
                            anlage.Signiert = true;
                        }
                        else if (Priletra.life.Signature.CanSign())
                        {
                            // Signing loop. continue asks again when no PKCS7 certificate was
                            // obtained. break ends it after signing or when the user declines.
                            // Declining leaves Signiert false and the unsigned file is stored
                            // below.
                            while (true)
                            {
                                // Exceptions from the PDF/A check, the certificate lookup, signing
                                // or storing the signed copy are caught below. The user then
                                // chooses to abort, retry or ignore.
                                try
                                {
                                    // AGH send types skip the PDF/A check. For others, only client
                                    // administrators may override a non-PDF/A document; everyone
                                    // else is stopped.
                                    if (!IsAghSendType() && !PdfUtilities.CheckPdfA(pdfStream))
                                    {
                                        if (IdentityManager.User.IsClientAdmin)
                                        {
                                            // No is the default button, so dismissing the warning
                                            // cancels the finish. Only an explicit Yes lets the
                                            // non-PDF/A document continue to signing.
                                            if (Msg.Show("Digitale Signatur", "Falsches PDF-Format", "Das PDF-Dokument liegt nicht im PDF-Archivformat (PDF/A) vor und darf daher nicht mit EMAW übermittelt werden.<br/><br/>Möchten Sie es dennoch senden?<br/><br/>Sie sollten dies ausschließlich nach Absprache mit der BA tun.",
                                                MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.No)
                                            {
                                                Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - None PDF/A-1A");
                                                e.Cancel = true;
                                                return;
                                            }
                                        }
                                        else
                                        {
                                            // Users who are not client administrators get an error
                                            // box only, with no choice to send anyway.
                                            Msg.Show("Digitale Signatur", "Falsches PDF-Format",
                                                "Das PDF-Dokument liegt nicht im PDF-Archivformat (PDF/A) vor und darf daher nicht mit EMAW übermittelt werden.",
                                                MsgButtons.OK, MsgIcons.Error, MsgResult.OK);
                                            Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - None PDF/A-1A");
                                            e.Cancel = true;
                                            return;
                                        }
                                    }


                                    // A fresh Signature helper is created on every pass, so each
                                    // retry starts certificate selection again.
                                    var signature = new Signature();
                                    // Holds the id of the signing user for the certificate query,
                                    // which runs without change tracking.
                                    var signStruct = new
                                    {
                                        SignUserID = Signature.GetSignUser().UserId,
                                    };
                                    // FirstOrDefault yields false when the signing user has no
                                    // certificate row.
                                    var hasAutoSigAllUsers = db.Certificates.AsNoTracking().Where(x => x.UserID == signStruct.SignUserID).Select(x => x.UserAutoSig).FirstOrDefault();
                                    // The client-wide automatic-signature setting is the starting
                                    // value. The per-user flag comes from the certificate query
                                    // above.
                                    var useAutoSigAllCerts = App.ClientDbSettings.UseAutoSignature;
                                    // Both flags are passed by ref and may be changed by the call.
                                    // useAutoSigAllCerts is read afterwards for the log reason.
                                    var cert = signature.GetCertificateForAutosignature(ref hasAutoSigAllUsers, ref useAutoSigAllCerts);

                                    // The question is shown only when no automatic-signature
                                    // certificate was found, because the || short-circuits.
                                    if (cert != null || Msg.Show("Digitale Signatur", "PDF-Dokument digital signieren?", "Die Signatur setzt voraus, dass Sie ein Zertifikat und die dazugehörige PIN besitzen. Das Zertifikat kann auf Ihrer Festplatte oder in Priletra.life hinterlegt sein. Die Signatur kann auch später im Postfach vorgenommen werden, ist aber zwingend erforderlich.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.OK) == MsgResult.Yes)
                                    {
                                        // An automatic certificate is logged with the reason for
                                        // its use. A manually chosen one goes through the
                                        // interactive GetPDFCertificate overload.
                                        PKCS7 PDFCert;
                                        if (cert is not null)
                                        {
                                            PDFCert = signature.GetPDFCertificate(cert);
                                            // The reason text depends on which flag
                                            // GetCertificateForAutosignature left true. For
                                            // example, useAutoSigAllCerts true gives "globale
                                            // automatische Signatur", and false gives the
                                            // user-specific wording.
                                            signature.LogCertificateUse(cert.UserID, $"{EmawTyp.ereignis.art}, Ereignis-ID: {EmawTyp.ereignis.ereignisid}; Grund: {(useAutoSigAllCerts ? "globale automatische Signatur" : "benutzerspezifische automatische Signatur")}");

                                        }
                                        else
                                        {
                                            // With no automatic certificate, the parameterless
                                            // overload is used. A null result means no certificate
                                            // was obtained, which leads to the continue below.
                                            PDFCert = signature.GetPDFCertificate();
                                        }
                                        if (PDFCert != null)
                                        {
                                            // SignPDFDoc receives the carrier name and whether
                                            // this is an AGH send type, and returns a new stream.
                                            // That stream, not the original one, is what gets
                                            // stored.
                                            var signedStream = signature.SignPDFDoc(pdfStream, PDFCert, EmawTyp.daten.traeger.bezeichnung.name, IsAghSendType());

                                            // The signed copy uses the pattern customer number,
                                            // timestamp to milliseconds, event type and
                                            // lower-cased document type. For example, document
                                            // type "PDF" gives the extension ".pdf".
                                            pdfEntry = Library.DirectoryRootTreeNode.CreateFile(
                                                signedStream,
                                                $"{(string.IsNullOrWhiteSpace(EreignisDbEntity.Kunde.Kundennummer) ? "000A000000" : EreignisDbEntity.Kunde.Kundennummer)}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? "anlage" : anlage.DokumentTyp.ToLower())}");
                                            // Because pdfEntry is now set, the fallback below
                                            // skips storing the unsigned original.
                                            Log.Info($"SIGN: {pdfEntry.Bezeichnung} EreignisID: {EmawTyp.ereignis.ereignisid}");
                                            anlage.Signiert = true;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    // Reached after a successful signature or after the user
                                    // declined the question. In both cases the signing loop ends
                                    // here.
                                    break;
                                }
                                catch (Exception e1)
                                {
                                    // Ignore is the default button. Retry re-runs the signing
                                    // loop. Ignore also goes round the loop again, after
                                    // re-reading any stored file's signature state.
                                    var retVal = Msg.Show("EMAW-Assistent", "Fehler beim Signieren der Anlagen", $"Es sind Fehler beim signieren der Anlagen aufgetreten, genauere Informationen entnehmen sie den Details.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Ignore, e1);
                                    // Abort cancels the whole finish. The stored XML file stays in
                                    // the library, but no event row is saved.
                                    if (retVal == MsgResult.Abort)
                                    {
                                        Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - {e1}");
                                        e.Cancel = true;
                                        return;
                                    }
                                    if (retVal == MsgResult.Ignore)
                                    {
                                        // Rechecks the stored file so that a signature that did
                                        // succeed is not recorded as missing.
                                        if (anlage.Signiert is false && pdfEntry != null)// wenn bereits bei der ersten signierung ein Sign-Fehler war, wird die Datei sonst nicht zum senden hinzugefügt
                                        {
                                            // The stored file is reopened from the library,
                                            // checked, and disposed when the block ends.
                                            using var check = pdfEntry.ToStream(true, true, true);
                                            anlage.Signiert = PdfUtilities.CheckSignature(check);
                                        }
                                    }

                                }
                            }
                        }
                        /* Handling obs Anlangendatei signiert wird, oder nicht */
                        if (pdfEntry == null)
                        {
                            // No signed copy was stored (signing off, already signed, declined or
                            // not possible), so the original stream is stored under the same name
                            // pattern.
                            pdfEntry = Library.DirectoryRootTreeNode.CreateFile(
                                pdfStream,
                                $"{(string.IsNullOrWhiteSpace(EreignisDbEntity.Kunde.Kundennummer) ? "000A000000" : EreignisDbEntity.Kunde.Kundennummer)}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? "anlage" : anlage.DokumentTyp.ToLower())}");
                        }
                        // The description is cut to 100 characters, matching what the attachment
                        // column takes.
                        anlage.Bezeichnung = pdfEntry.Bezeichnung.TrimString(100);
                        // The library entry is cast to OnlineDirectoryEntryFile to read its
                        // database id. That id becomes the attachment's document reference.
                        anlage.DokumentID = ((OnlineDirectoryEntryFile)pdfEntry).ID.Value;
                        // The row is attached to the event and is stored together with it by the
                        // final SaveChanges.
                        EreignisDbEntity.Anlagen.Add(anlage);

                    }
                    else
                    {
                        // Iterates over a snapshot, so the collection can be modified while
                        // looping.
                        foreach (var anlage in EreignisDbEntity.Anlagen.ToList())
                        {
                            // The attachment's current file is looked up in the report library by
                            // its document id. If it is not found there, the main-library check at
                            // the end of this loop decides whether to throw.
                            var fileEntry = BerichtLibrary.GetFileByID(anlage.DokumentID);
                            if (fileEntry is not null)
                            {
                                // Pro Typ wird das PDF signiert
                                anlageEntry = null;
                                //wenn PDF der Typ ist und noch nicht signiert wurde
                                if (anlage.DokumentTyp == "PDF")
                                {
                                    // Per-attachment retry loop. It is left by the break after the
                                    // switch or by return on abort. The continue statements
                                    // restart it when no certificate was obtained or after a
                                    // caught error.
                                    while (true)
                                    {
                                        // Exceptions while reading, checking, signing or storing
                                        // this attachment are caught below, and the user chooses
                                        // to abort, retry or ignore.
                                        try
                                        {
                                            // Only these send types get signed. For any other, the
                                            // switch does nothing and Signiert keeps its earlier
                                            // value.
                                            switch (SendType) // wenn diese signiert werden können
                                            {
                                                case EmawSendTypes.NachweisFörderzielbereich:
                                                case EmawSendTypes.UebermittlungMassnahmeDokumente:
                                                case EmawSendTypes.UebermittlungTeilnehmerDokumente:
                                                case EmawSendTypes.AGHMassnahmebericht:
                                                case EmawSendTypes.AusbildungsvertragVonTraeger:
                                                case EmawSendTypes.AusbildungsvertragVonTraegerV2:
                                                case EmawSendTypes.KooperationBetriebV2:
                                                case EmawSendTypes.Beurteilung:
                                                    // This one stream serves the PDF/A check, the
                                                    // signature check and signing. It is disposed when
                                                    // the block ends, including when continue restarts
                                                    // the loop.
                                                    using (var fileStream = fileEntry.ToStream(true, true, true))
                                                    {
                                                        // Same PDF/A rule as above: AGH types are exempt,
                                                        // and only client administrators may override.
                                                        if (!IsAghSendType() && !PdfUtilities.CheckPdfA(fileStream))
                                                        {
                                                            if (IdentityManager.User.IsClientAdmin)
                                                            {
                                                                // No is the default button, so only an explicit Yes
                                                                // from a client administrator lets a non-PDF/A
                                                                // attachment go on.
                                                                if (Msg.Show("EMAW-Assistent", "Falsches PDF-Format", "Das PDF-Dokument liegt nicht im PDF-Archivformat (PDF/A) vor und darf daher nicht mit EMAW übermittelt werden.<br/><br/>Möchten Sie es dennoch senden?<br/><br/>Sie sollten dies ausschließlich nach Absprache mit der BA tun.",
                                                                  MsgButtons.YesNo, MsgIcons.Warning, MsgResult.No) == MsgResult.No)
                                                                {
                                                                    Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - None PDF/A-1A");
                                                                    e.Cancel = true;
                                                                    return;
                                                                }
                                                            }
                                                            else
                                                            {
                                                                // Users who are not client administrators see a
                                                                // message only, and the finish is cancelled.
                                                                Msg.Show("EMAW-Assistent", "Falsches PDF-Format", "Das PDF-Dokument liegt nicht im PDF-Archivformat (PDF/A) vor und darf daher nicht mit EMAW übermittelt werden.",
                                                                           MsgButtons.OK, MsgIcons.Question, MsgResult.OK);
                                                                Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - None PDF/A-1A");
                                                                e.Cancel = true;
                                                                return;
                                                            }
                                                        }

                                                        // Counts as signed when signing is switched off or
                                                        // the file already carries a signature. Signing is
                                                        // attempted only otherwise.
                                                        anlage.Signiert = App.DbSettings.EmawSignatureEnabled is false ||
                                                                          PdfUtilities.CheckSignature(fileStream);
                                                        // Signing is attempted only when the file is still
                                                        // unsigned and CanSign allows it. Otherwise Signiert
                                                        // stays false, and the original file is copied below
                                                        // without a signature.
                                                        if (anlage.Signiert == false &&
                                                            Priletra.life.Signature.CanSign())
                                                        {
                                                            var signature = new Priletra.life.Signature();
                                                            var signStruct = new
                                                            {
                                                                SignUserId = Signature.GetSignUser().UserId,
                                                            };
                                                            // Same per-user lookup as for billing PDFs.
                                                            // FirstOrDefault returns false when the user has no
                                                            // certificate row.
                                                            var hasAutoSigAllUsers = db.Certificates.AsNoTracking().Where(x => x.UserID == signStruct.SignUserId).Select(x => x.UserAutoSig).FirstOrDefault();
                                                            var useAutoSigAllCerts = App.ClientDbSettings.UseAutoSignature;
                                                            var cert = signature.GetCertificateForAutosignature(ref hasAutoSigAllUsers, ref useAutoSigAllCerts);
                                                            //Benutzeraustosignatur hat hier vorrang
                                                            if (cert != null || Msg.Show("EMAW-Assistent", "PDF-Dokument digital signieren?", "Die Signatur setzt voraus, dass Sie ein Zertifikat und die dazugehörige PIN besitzen. Das Zertifikat kann auf Ihrer Festplatte oder in Priletra.life hinterlegt sein. Die Signatur kann auch später im Postfach vorgenommen werden, ist aber zwingend erforderlich.", MsgButtons.YesNo, MsgIcons.Question, MsgResult.OK) == MsgResult.Yes)
                                                            {
                                                                //hat eine Autosignatur true geliefert
                                                                PKCS7 PDFCert;
                                                                if (cert is not null)
                                                                {
                                                                    PDFCert = signature.GetPDFCertificate(cert);
                                                                    // The log also names the customer number, or "--"
                                                                    // when the message has no customer, so order-related
                                                                    // messages can still be logged.
                                                                    signature.LogCertificateUse(cert.UserID, $"{EmawTyp.ereignis.art} Kd.: {(EmawTyp.daten.kunde == null ? "--" : EmawTyp.daten.kunde.kundennummer)}, Ereignis-ID: {EmawTyp.ereignis.ereignisid}; Grund: {(useAutoSigAllCerts ? "globale automatische Signatur" : "benutzerspezifische automatische Signatur")}");

                                                                }
                                                                else
                                                                {
                                                                    // The parameterless overload is used when no
                                                                    // automatic certificate was found and the user
                                                                    // agreed to sign.
                                                                    PDFCert = signature.GetPDFCertificate();
                                                                }


                                                                if (PDFCert != null)
                                                                {
                                                                    // The signed stream is stored in place of the
                                                                    // original. Both the carrier name and the AGH flag
                                                                    // are passed as for billing PDFs.
                                                                    var signStream = signature.SignPDFDoc(fileStream, PDFCert, EmawTyp.daten.traeger.bezeichnung.name, IsAghSendType());

                                                                    // The name starts with the customer number when the
                                                                    // message has a customer, and with 000A000000
                                                                    // otherwise. The extension is the lower-cased
                                                                    // document type; if that is blank, the source file's
                                                                    // extension is used, or "anlage" when the source has
                                                                    // none.
                                                                    anlageEntry = Library.DirectoryRootTreeNode.CreateFile(
                                                                         signStream,
                                                                         $"{(EmawTyp.daten.kunde != null ? $"{EreignisDbEntity.Kunde.Kundennummer}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? string.IsNullOrWhiteSpace(fileEntry.Bezeichnung) || string.IsNullOrWhiteSpace(Path.GetExtension(fileEntry.Bezeichnung)) ? "anlage" : Path.GetExtension(fileEntry.Bezeichnung) : anlage.DokumentTyp.ToLower())}" : $"000A000000-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? string.IsNullOrWhiteSpace(fileEntry.Bezeichnung) || string.IsNullOrWhiteSpace(Path.GetExtension(fileEntry.Bezeichnung)) ? "anlage" : Path.GetExtension(fileEntry.Bezeichnung) : anlage.DokumentTyp.ToLower())}")}");
                                                                    Log.Info($"SIGN: {anlageEntry.Bezeichnung} EreignisID: {EreignisDbEntity.EreignisID}");
                                                                    // Marking the attachment as signed after storing the
                                                                    // signed copy also stops the copy fallback below
                                                                    // from running, because anlageEntry is set.
                                                                    anlage.Signiert = true;
                                                                }
                                                                else
                                                                {
                                                                    // No certificate obtained, so the signing question
                                                                    // is asked again.
                                                                    continue;
                                                                }
                                                            }
                                                        }
                                                    }

                                                    // Leaves the switch only. The break after it ends
                                                    // the retry loop.
                                                    break;
                                            }
                                            // Ends the retry loop after the switch. This also
                                            // covers send types the switch does not list, so they
                                            // leave the loop at once.
                                            break;
                                        }
                                        catch (Exception e2)
                                        {
                                            // Ignore is the default button. Retry and Ignore both
                                            // run this attachment's loop again; Ignore first
                                            // rechecks any stored copy.
                                            var retVal = Msg.Show("EMAW-Assistent", "Fehler beim Signieren der Anlagen", $"Es sind Fehler beim signieren der Anlagen aufgetreten, genauere Informationen entnehmen sie den Details.", MsgButtons.AbortRetryIgnore, MsgIcons.Error, MsgResult.Ignore, e2);
                                            if (retVal == MsgResult.Abort)
                                            {
                                                Log.Info($"EMAW-Assistent Abgebrochen: Signierung fehlgeschlagen - {e2}");
                                                e.Cancel = true;
                                                return;
                                            }
                                            // After Ignore, the stored file is rechecked only when
                                            // signing is switched on.
                                            if (retVal == MsgResult.Ignore && App.DbSettings.EmawSignatureEnabled)
                                            {
                                                if (anlage.Signiert is false && anlageEntry != null)// wenn bereits bei der ersten signierung ein Sign-Fehler war, wird die Datei sonst nicht zum senden hinzugefügt
                                                {
                                                    // The cast is needed because anlageEntry is declared
                                                    // as DirectoryEntry, while ToStream is called on the
                                                    // file entry type.
                                                    using var check = ((DirectoryEntryFile)anlageEntry).ToStream(true, true, true);
                                                    anlage.Signiert = PdfUtilities.CheckSignature(check);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // Non-PDF attachments are never signed and count as ready.
                                    anlage.Signiert = true;
                                }
                                // Without a signed copy, the original file is copied into the
                                // library under the event name pattern, carrying its CRC.
                                if (anlageEntry == null)
                                {
                                    // Copies the source file into the library root, passing the
                                    // CRC value of its last version together with the event name
                                    // pattern. The attachment row is then pointed at this copy.
                                    anlageEntry = fileEntry.Copy(
                                        Library.DirectoryRootTreeNode, fileEntry.LastMeta.CRCwert,
                                        $"{EreignisDbEntity.Kunde.Kundennummer}-{DateTime.Now:yyyyMMdd-HHmmss-fff}-{EreignisDbEntity.EreignisArt}.{(string.IsNullOrWhiteSpace(anlage.DokumentTyp) ? string.IsNullOrWhiteSpace(fileEntry.Bezeichnung) || string.IsNullOrWhiteSpace(Path.GetExtension(fileEntry.Bezeichnung)) ? "anlage" : Path.GetExtension(fileEntry.Bezeichnung) : anlage.DokumentTyp.ToLower())}");
                                }
                                // After the signed copy or the plain copy, an entry must exist. A
                                // null here throws into the outer retry dialog.
                                if (anlageEntry is not null)
                                {
                                    anlage.Bezeichnung = anlageEntry.Bezeichnung.TrimString(100);
                                    // From here on, the attachment refers to the new library file
                                    // instead of the report library file it came from.
                                    anlage.DokumentID = ((OnlineDirectoryEntryFile)anlageEntry).ID.Value;
                                }
                                else
                                {
                                    throw new Exception("Eine Anlage konnte nicht gespeichert werden");
                                }
                            }
                            else if (Library.GetFileByID(anlage.DokumentID) is null)
                            {
                                // An attachment whose file is in neither library stops the finish
                                // with an error that the outer retry dialog handles. A file found
                                // only in the main library is kept unchanged.
                                throw new Exception("Eine Anlage konnte nicht gefunden werden");
                            }
                        }
                    }
                    // Links the new event to the record it answers. Most cases write the parsed
                    // message id and the current time into a field of TnEmawDaten. Others update
                    // reports, forms, billing rows or ASA items, and cases that only break change
                    // nothing.
                    switch (SendType)
                    {
                        case EmawSendTypes.RueckmeldungKontakt:
                            // When TnEmawDaten is null, no participant field is written, but the
                            // status question below can still run.
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.RueckmeldungKontakt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.RueckmeldungKontakt.Datum = DateTime.Now;
                            }

                            // The status change is offered only for a rejection not started from
                            // the measure wizard, and only for progress status 0 or 4.
                            if (RückmeldungVonMassnahmeassistent is false && ((RueckmeldungKontaktTyp)EmawTyp.ereignis).teilnahme == ZusageAbsageTyp.Absage)
                            {
                                // FirstOrDefault returns null when no progress row has the id
                                // TnvId.
                                var tnv = db.Teilnahmeverlauf.FirstOrDefault(t => t.ID == TnvId);
                                // The status pattern matches only the values 0 and 4. Yes is the
                                // default button, and only Yes runs the participant update through
                                // TnMassnahmeWizardWindow on this same db context.
                                if (tnv.Status is 0 or 4 && Msg.Show(
                                        "Absage",
                                        "Soll der Status des Teilnehmers angepasst werden?",
                                        "Es wird als Rückmeldung über EMAW eine Absage gesendet. Soll der Status des Teilnehmers automatisch angepasst werden? (Die Teilnahme wird auf Inaktiv gesetzt und die noch nicht begonnenen Abschnitte werden entfernt und die nicht beendeten werden mit dem heutigen Datum abgeschlossen)",
                                        MsgButtons.YesNo, MsgIcons.Question, MsgResult.Yes) ==
                                    MsgResult.Yes)
                                    TnMassnahmeWizardWindow.EmawRückmeldungKontakt(db, tnv);
                            }
                            break;
                        // Attendance and the extension types change no linked record; the event is
                        // only saved.
                        case EmawSendTypes.Anwesenheit:
                            break;
                        case EmawSendTypes.PhaseIVerlaengerung:
                            break;
                        case EmawSendTypes.Verlaengerung:
                            break;
                        case EmawSendTypes.Eintritt:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.Eintritt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.Eintritt.Datum = DateTime.Now;
                            }
                            break;
                        // Nichtantritt is recorded in the Eintritt field, the same field that
                        // Eintritt uses.
                        case EmawSendTypes.Nichtantritt:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.Eintritt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.Eintritt.Datum = DateTime.Now;
                            }
                            break;
                        case EmawSendTypes.AGHNichtantrittVonTraeger:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.NichtantrittTräger.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.NichtantrittTräger.Datum = DateTime.Now;
                            }
                            break;
                        // Austritt, AustrittBNF and AustrittBVB all write into the same Austritt
                        // field of the participant data.
                        case EmawSendTypes.Austritt:
                            {
                                if (TnEmawDaten is not null)
                                {
                                    TnEmawDaten.Austritt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                    TnEmawDaten.Austritt.Datum = DateTime.Now;
                                }

                                break;
                            }

                        case EmawSendTypes.AustrittBNF:
                            {
                                if (TnEmawDaten is not null)
                                {
                                    TnEmawDaten.Austritt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                    TnEmawDaten.Austritt.Datum = DateTime.Now;
                                }

                                break;
                            }

                        case EmawSendTypes.AustrittBVB:
                            {
                                if (TnEmawDaten is not null)
                                {
                                    TnEmawDaten.Austritt.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                    TnEmawDaten.Austritt.Datum = DateTime.Now;
                                }

                                break;
                            }
                        case EmawSendTypes.UebermittlungMassnahmeDokumente:
                            {
                                // With no report set, the active report object is used if it is a
                                // form; otherwise the wizard's form is used.
                                var anlBericht = Bericht is null ? ActBericht.ObjectInstance as Formulare : Formular;
                                // If the active object is not a form, the cast gives null and no
                                // form is changed.
                                if (anlBericht is not null)
                                {
                                    // An entity from another context would not be saved by db, so
                                    // it is reloaded here and changed in this context.
                                    if (!db.IsInContext(anlBericht))
                                    {
                                        // The form is reloaded by ID from this context's Formulare
                                        // set. The id and status are then also set by the block
                                        // below on the tracked object.
                                        anlBericht = db.Formulare.FirstOrDefault(x =>
                                            x.ID == anlBericht.ID);
                                        anlBericht.EreignisID = EreignisDbEntity.EreignisID;
                                        anlBericht.Status = (byte)Raldero.Types.Enums.FormularStatus.Gesendet;
                                    }

                                    // Null here means the reload found no form with that ID in
                                    // this context.
                                    if (anlBericht is not null)
                                    {
                                        anlBericht.EreignisID = EreignisDbEntity.EreignisID;
                                        anlBericht.Status = (byte)Raldero.Types.Enums.FormularStatus.Gesendet;
                                        // Marks the form page type for reloading, so the sent
                                        // status becomes visible there.
                                        BasePage.MustReload(typeof(AuftragFormularePage));
                                    }
                                }
                                break;
                            }

                        case EmawSendTypes.FragebogenESF:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.FragebogenEsf.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.FragebogenEsf.Datum = DateTime.Now;
                            }

                            // ESF answers are copied only when a measure result is loaded. The
                            // participant link above does not depend on that.
                            if (Massnahmeergebnis is not null)
                            {
                                // Each ESF answer is stored as true only for Ja. Any other value
                                // gives false.
                                Massnahmeergebnis.EsfArbeitssuchend = ((FragebogenESFTyp)EmawTyp.ereignis).arbeitssuchend == BooleanStringTyp.J;
                                Massnahmeergebnis.EsfBildung = ((FragebogenESFTyp)EmawTyp.ereignis).bildung == BooleanStringTyp.J;
                                Massnahmeergebnis.EsfQualifizierung = ((FragebogenESFTyp)EmawTyp.ereignis).qualifizierung == BooleanStringTyp.J;
                                Massnahmeergebnis.EsfArbeit = ((FragebogenESFTyp)EmawTyp.ereignis).arbeit == BooleanStringTyp.J;
                                BasePage.MustReload(typeof(ErgebnissePage));
                            }
                            break;
                        case EmawSendTypes.AGHZusageTraeger:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.ZusageTräger.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.ZusageTräger.Datum = DateTime.Now;
                            }
                            break;
                        case EmawSendTypes.AGHAbsageTraeger:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.AbsageTräger.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.AbsageTräger.Datum = DateTime.Now;
                            }
                            break;
                        case EmawSendTypes.AGHAustrittVorzeitigVonTraeger:
                            if (TnEmawDaten is not null)
                            {
                                TnEmawDaten.AustrittVorzeitigTräger.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.AustrittVorzeitigTräger.Datum = DateTime.Now;
                            }
                            break;
                        case EmawSendTypes.AGHMassnahmebericht:
                            // First throws on a form without AGH reports. That exception would
                            // reach the outer retry dialog.
                            if (Formular is not null)
                            {
                                // Only the first AGH report of the form receives the event id.
                                Formular.AghBerichte.First().Bericht.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                Formular.AghBerichte.First().Bericht.Datum = DateTime.Now;
                                // The form itself is also marked as sent, in addition to the
                                // report link.
                                Formular.Status = (byte)Raldero.Types.Enums.FormularStatus.Gesendet;

                                BasePage.MustReload(typeof(AuftragFormularePage));
                            }
                            break;


                        case EmawSendTypes.Beurteilung:
                            {
                                // Same pattern as for forms: an untracked report is reloaded into
                                // this context so the status change is saved.
                                var bericht = Bericht is null ? ActBericht.ObjectInstance as Berichte : Bericht;
                                if (bericht is not null)
                                {
                                    if (!db.IsInContext(bericht))
                                    {
                                        bericht.EreignisID = EreignisDbEntity.EreignisID;
                                        bericht.Status = (byte)Raldero.Types.Enums.Berichtsstatus.gesendet;
                                        bericht = db.Berichte.FirstOrDefault(x => x.ID == bericht.ID);
                                    }
                                    // After a reload, null means no report with that ID exists in
                                    // this context, and nothing is changed.
                                    if (bericht is not null)
                                    {
                                        bericht.EreignisID = EreignisDbEntity.EreignisID;
                                        bericht.Status = (byte)Raldero.Types.Enums.Berichtsstatus.gesendet;
                                        BasePage.MustReload(typeof(BerichtePage));
                                    }
                                }
                                break;
                            }

                        case EmawSendTypes.KooperationBetriebV2:
                        case EmawSendTypes.AusbildungsvertragVonTraeger:
                        case EmawSendTypes.AusbildungsvertragVonTraegerV2:
                        case EmawSendTypes.UebermittlungTeilnehmerDokumente:
                        case EmawSendTypes.NachweisFörderzielbereich:
                            {
                                // Same selection as for Beurteilung: the explicit report, or
                                // otherwise the active object cast to Berichte, which gives null
                                // if it is not one.
                                var bericht = Bericht is null ? ActBericht.ObjectInstance as Berichte : Bericht;
                                if (bericht is not null)
                                {
                                    if (!db.IsInContext(bericht))
                                    {
                                        // Reloads the report into this context by ID so that its
                                        // status change is saved by the final SaveChanges.
                                        bericht = db.Berichte.FirstOrDefault(x => x.ID == bericht.ID);
                                        bericht.EreignisID = EreignisDbEntity.EreignisID;
                                        bericht.Status = (byte)Raldero.Types.Enums.Berichtsstatus.gesendet;
                                    }
                                    if (bericht is not null)
                                    {
                                        bericht.EreignisID = EreignisDbEntity.EreignisID;
                                        bericht.Status = (byte)Raldero.Types.Enums.Berichtsstatus.gesendet;
                                        BasePage.MustReload(typeof(BerichtePage));
                                    }
                                }
                                break;
                            }

                        case EmawSendTypes.PhaseIEnde:
                            if (TnEmawDaten != null)
                            {
                                TnEmawDaten.AsaPhase1Ende.ID = Guid.Parse(EmawTyp.ereignis.ereignisid);
                                TnEmawDaten.AsaPhase1Ende.Datum = DateTime.Now;
                            }
                            break;


                        case EmawSendTypes.WechselAusbildungsform:
                            break;

                        case EmawSendTypes.WechselAusbildungsformV2:
                            break;
                        case EmawSendTypes.AsABegleitungsstunden:
                            {
                                // Every non-deleted ASA billing row requested by the referenced
                                // event gets this event as its answer.
                                foreach (var item in db.AsaAbrechnungenTn.Where(x => x.AufforderungEreignisId == EreignisDbEntity.BezugID &&
                                                                                 x.TechDaten.Geloescht == false).ToArray())
                                {
                                    // The rows are read into an array first, so each one is
                                    // changed while tracked by db and saved with the event.
                                    item.AntwortEreignisId = EreignisDbEntity.EreignisID;
                                }
                                break;

                            }
                        case EmawSendTypes.AsAZustimmungAenderungStundenanzahl:
                        case EmawSendTypes.AsAAblehnungAenderungStundenanzahl:
                            {
                                // The agreement and the rejection reply update the same contingent
                                // items in the same way.
                                if (AblehnungGegenvorschlagItems is not null)
                                {
                                    foreach (var ag in AblehnungGegenvorschlagItems)
                                    {
                                        // The first reply fills EreignisId. A later one fills only
                                        // the confirmation id, so the initial link is kept.
                                        if (!ag.Kontingent.EreignisId.HasValue)
                                        {
                                            ag.Kontingent.EreignisId = EreignisDbEntity.EreignisID;
                                        }
                                        else
                                        {
                                            ag.Kontingent.EreignisIdBestätigung = EreignisDbEntity.EreignisID;
                                        }
                                    }
                                }
                            }
                            break;
                        // This send type records the event as the initial event of the single
                        // counter-proposal item.
                        case EmawSendTypes.AsAAblehnungMeldungBegleitungsstunden:
                            {
                                if (AsaAblehnungGegenvorschlagItem is not null)
                                {
                                    AsaAblehnungGegenvorschlagItem.EreignisIdInitial =
                                        EreignisDbEntity.EreignisID;
                                }

                            }
                            break;
                        // Handled the same way as the rejection of reported support hours: only
                        // the initial event id of the item is set.
                        case EmawSendTypes.AsAAenderungStundenFoerderdauer:
                            {
                                if (AsaAblehnungGegenvorschlagItem is not null)
                                {
                                    AsaAblehnungGegenvorschlagItem.EreignisIdInitial =
                                        EreignisDbEntity.EreignisID;
                                }

                            }
                            break;
                        // These send types change no linked record; the event is only saved.
                        case EmawSendTypes.Unterbrechungszeitraum:
                            break;
                        case EmawSendTypes.BestaetigungAufstockungPlatzkapazitaet:
                            break;
                        case EmawSendTypes.AblehnungAufstockungPlatzkapazitaet:
                            break;
                        // All four billing variants, including corrections and new submissions,
                        // are linked to the billing record in the same way.
                        case EmawSendTypes.AGHMonatsabrechnung:
                        case EmawSendTypes.AGHKorrekturMonatsabrechnung:
                        case EmawSendTypes.AGHNeuMonatsabrechnung:
                        case EmawSendTypes.AGHNeuKorrekturMonatsabrechnung:
                            if (Abrechnung is not null)
                            {
                                // The billing record keeps a list of events, so corrections add a
                                // further entry instead of replacing one.
                                Abrechnung.Ereignisse.Add(new AghAbrechnungenEreignisse() { EreignisEreignisID = Guid.Parse(EmawTyp.ereignis.ereignisid) });
                                BasePage.MustReload(typeof(AGHMonatsabrechnungsPage));

                            }
                            break;
                        // Send types not listed here change no linked record.
                        default:
                            break;
                    }

                    // The record is added last so that a single SaveChanges stores it together
                    // with all linked changes. The EreignisID read next is the saved value.
                    db.Ereignisse.Add(EreignisDbEntity);
                    // A failure here goes to the outer catch. A retry repeats every step above, so
                    // the XML file is stored again under a new timestamp.
                    db.SaveChanges();
                    // Copies the id of the saved event into the window's EreignisID property.
                    EreignisID = EreignisDbEntity.EreignisID;
                    /** notify emawPostfachPage -kein reload an dieser Stelle weil das Fenster geschlossen wird und kurz danach das Postfach (hierbei emawPostfachPage) aufgerufen wird und neu geladen wird */
                    BasePage.MustReload(typeof(emawPostfachPage));
                    // Refreshes the start page after the save, so its data reflects the new event.
                    StartPage.ExternalRefresh();
                }
            }
            catch (Exception exception)
            {
                // Retry is the default and runs the whole finish again. Abort keeps the wizard
                // open.
                if (Msg.Show("EMAW-Assistent", "Fehler beim Speichern", "Es sind Fehler beim Speichern der EMAW-Nachricht aufgetreten, genauere Informationen entnehmen sie den Details.", MsgButtons.Abort_Retry, MsgIcons.Error, MsgResult.Retry, exception) == MsgResult.Abort)
                {
                    // Abort logs the full exception and cancels, so the wizard stays open with the
                    // data that was entered.
                    Log.Info($"EMAW-Assistent Abgebrochen: Fehler - {exception}");
                    e.Cancel = true;
                    return;
                }
                // Restarts the whole finish from the top with the same wizard data, including
                // DetectSendType and the attachment handling.
                continue;
            }
            break;
        }

        // Reached only after a successful save.
        LastEreignis = EreignisDbEntity;
        // Notifies the EMAW view and marks the order editing page for reload. Neither runs when
        // the finish was cancelled, because every cancel path returns before this point.
        BasePage.NotifyRefreshEmawView();
        BasePage.MustReload<AuftraegeBearbeitenPage>();

        var msgOkay = "EMAW-Assistent fehlerfrei Fertiggestellt!";
        // This message is logged only on success. Every other exit logs an abort message instead.
        Log.Info(msgOkay);
    }
}
