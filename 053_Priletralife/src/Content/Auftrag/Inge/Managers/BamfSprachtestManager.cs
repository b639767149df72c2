/*
 * Reports completed language tests of course participants to the BAMF interface, one participant
 * at a time, and records each exchange in the database. SendSprachtestMelden asks the
 * test-environment and data-quality questions, then for each participant builds a fresh request
 * with CreateInputMessage and hands it to SendSprachtestMeldenAsync. That method validates the
 * participant with CheckTnData and CheckAddressData, stores a Transaktionen row with request and
 * response documents, sends, and turns the returned messages into an exception via
 * AddAndEvaluateMeldung. CompleteSprachtestMeldenAsync and EvaluateSprachtestMeldenException map
 * the outcome to a dialog and a Retry, Stop, Cancel or None action that drives the loop, saving
 * the view model when no action results. The shared instance keeps per-run state in fields that
 * each run overwrites.
 */
using System.Security;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Raldero.Types.Enums;
using Priletra.life.Content.Auftrag.InGe.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers.IngeManager;


namespace Priletra.life.Content.Auftrag.InGe.Managers;

internal class BamfSprachtestManager
{
    /// <summary>
    /// Direct construction works only while Instance has never been read; after that any further
    /// new throws, so callers must go through Instance.
    /// </summary>
    public BamfSprachtestManager()
    {
        if (_Instance != null)
        {
            throw new NotSupportedException("This class is a singleton");
        }
    }

    private static BamfSprachtestManager? _Instance;
    /// <summary>
    /// Created lazily on first access, and the same object is used by every later run, so its
    /// fields carry over from one run to the next.
    /// </summary>
    public static BamfSprachtestManager Instance => _Instance ??= new BamfSprachtestManager();



    private const string Title = "Nachricht ans BAMF";


    /// <summary>
    /// Set once per run; when true, CheckAddressData adds no person data at all to the request.
    /// </summary>
    private bool IgnorePersonData;
    /// <summary>
    /// When true, CreatePersonendaten receives null for both addresses and the street and house
    /// number checks are skipped.
    /// </summary>
    private bool IgnoreAddress;

    /// <summary>
    /// Created on the first send and then reused by every later send and run of this instance.
    /// </summary>
    private OnlineDokumentenBibliothek? BamfLib;
    /// <summary>
    /// Copied from the run's arguments and read by SendSprachtestMeldenAsync when it builds the
    /// test identification and the Transaktionen row.
    /// </summary>
    private string? AuftragsNr;
    private int AuftragID;
    /// <summary>
    /// Set true only by the "Warnung ignorieren" choice, so the following retry skips the street
    /// and house number checks. It is reset to false after a completed attempt or a "Später senden"
    /// choice.
    /// </summary>
    private bool IgnoreIncompleteAddress;


    /// <summary>
    /// Anchored at both ends, so exactly seven digits with nothing around them: "0012345" matches,
    /// "12345" and "A012345" do not.
    /// </summary>
    private static readonly Regex BogennummerRegEx = new(@"^[0-9]{7}$", RegexOptions.Compiled);

    /// <summary>
    /// Assigns newValue only when ValidateBogennummer accepts it, which includes an empty value and
    /// a format the user chose to keep; otherwise the ref value is left unchanged.
    /// </summary>
    public static bool TrySetBogennummer(ref string bogennummer, string newValue)
    {
        if (ValidateBogennummer(newValue))
        {
            // Success
            bogennummer = newValue;
            return true;
        }

        // Failure
        return false;
    }

    /// <summary>
    /// Returns true for empty input, for a seven-digit match, or when the user answers Stop in the
    /// warning; only Cancel rejects the value. Because of the dialog, this must run on a thread
    /// that can show UI.
    /// </summary>
    public static bool ValidateBogennummer(string Bogennummer)
    {
        if (string.IsNullOrEmpty(Bogennummer))
        {
            // Success; Link stays in the Model. We only validate complete Bogennummers
            return true;
        }

        if (BogennummerRegEx.IsMatch(Bogennummer))
        {
            // Success
            return true;
        }

        if (Raldero.Components.Dialogs.Msg.Show(
            "DTZ-Bogennummer", "Ungültige Bogennummer", @"Die von ihnen eingegebene Bogennummer entspricht nicht dem Format einer eindeutigen 7-stellig Nummer inklusive führender Nullen.",
            Raldero.Components.Dialogs.MsgButtons.StopCancel, Raldero.Components.Dialogs.MsgIcons.Warning) == Raldero.Components.Dialogs.MsgResult.Stop)
        {
            // Success: User doesn't want to be bothered
            return true;
        }

        // Failure
        return false;
    }

    /// <summary>
    /// Convenience overload that takes the credentials from the DeBeVData object and forwards
    /// everything else unchanged.
    /// </summary>
    public void SendSprachtestMelden(BamfSprachtestTnViewModel[] tnToSend, int auftragId, DeBeVData data, string trägerkennung, string auftragsNr)
    {
        SendSprachtestMelden(tnToSend, auftragId, data.Username, data.Password, trägerkennung, auftragsNr);
    }

    /// <summary>
    /// Declared async void, so the caller resumes at the first await and can neither await the run
    /// nor catch its exceptions. Only ArgumentException from a send is caught below; anything else
    /// escapes the loop.
    /// </summary>
    public async void SendSprachtestMelden(BamfSprachtestTnViewModel[] tnToSend, int auftragId, string username, string password, string trägerkennung, string auftragsNr)
    {
        AuftragsNr = auftragsNr;
        AuftragID = auftragId;


        // Prepare a list of all Tn from tnToSend which are supposed to be sent
        var tnToSend2 = tnToSend.Where(t => t.DtzStatus != BamfDtzAnmeldungStatus.Abgeschlossen).ToArray();

        // With nothing left to send the method returns silently, without even the final summary
        // dialog.
        if (!tnToSend2.Any())
        {
            return;
        }

        // The question is asked only in the test environment. Outside it the flag is always false.
        // Only an explicit No sets it, so Yes and Cancel both send full data.
        IgnorePersonData = App.ClientDbSettings.EnableBamfTestEnvironment &&
            Raldero.Components.Dialogs.Msg.Show(Title, "Sprachtest in der Testumgebung",
                "Sie senden innerhalb der Testumgebung des BAMF. Wenn Sie gerade einen Zertifizierungstest durchführen, beachten Sie folgenden Hinweis:" +
                "<br />" +
                "Viele der Tests benötigen als Vorgabe" +
                "<br/>" +
                "<i>KEINE ADRESSE UND KEINE NAMEN</i>" +
                "<br/>" +
                "<br/>" +
                "Wenn Sie so einen Test durchführen, bestätigen Sie diese Frage mit NEIN." +
                "<br />" +
                "Möchten Sie die Personendaten zum Tn mit übermitteln?",
            Raldero.Components.Dialogs.MsgButtons.YesNoCancel, Raldero.Components.Dialogs.MsgIcons.Warning) == Raldero.Components.Dialogs.MsgResult.No;

        // If person data is already withheld, the short-circuit skips the second question and
        // addresses are withheld as well.
        IgnoreAddress = IgnorePersonData || (App.ClientDbSettings.EnableBamfTestEnvironment &&
                                             Raldero.Components.Dialogs.Msg.Show(Title, "Sprachtest in der Testumgebung",
                                                 "Sie senden innerhalb der Testumgebung des BAMF. Wenn Sie gerade einen Zertifizierungstest durchführen, beachten Sie folgenden Hinweis:" +
                                                 "<br />" +
                                                 "Viele der Tests benötigen als Vorgabe" +
                                                 "<br/>" +
                                                 "<i>KEINE ANSCHRIFT</i>" +
                                                 "<br/>" +
                                                 "<br/>" +
                                                 "Wenn Sie so einen Test durchführen, bestätigen Sie diese Frage mit NEIN." +
                                                 "<br />" +
                                                 "Möchten Sie die Adresse des Tn mit übermitteln?",
                                                 Raldero.Components.Dialogs.MsgButtons.YesNoCancel, Raldero.Components.Dialogs.MsgIcons.Warning) == Raldero.Components.Dialogs.MsgResult.No);

        // The note appears only when addresses will be sent and the setting is on. Any answer
        // other than OK, including the default Cancel, ends the run before anything is sent.
        if (!IgnoreAddress && App.Settings.BamfShowNoteDatenqualität &&
            Raldero.Components.Dialogs.Msg.Show(Title, "Hinweis zur Datenqualität",
                "Das BAMF weist darauf hin, dass die Qualität der übermittelten Daten von Bedeutung ist. Achten Sie darauf, dass u.a. die Schreibweise der Tn-Namen und die Anschriften vollständig und korrekt sind. Bei den Anschriften achten Sie auch darauf, dass die Straße und die Hausnummer in getrennte Felder einzutragen sind. Wenn Sie das noch einmal prüfen möchten, klicken Sie auf \"Abbrechen\".",
                Raldero.Components.Dialogs.MsgButtons.OKCancel, "BAMF_Logo", Raldero.Components.Dialogs.MsgResult.Cancel) !=
            Raldero.Components.Dialogs.MsgResult.OK)
        {
            return;
        }


        foreach (var tn in tnToSend2)
        {
            // Declared outside the retry loop so a Cancel chosen during any attempt still stops
            // the outer loop after that participant.
            var cancel = false;
            bool retry;
            // Repeats the same participant while the evaluation returns Retry. Stop and None end
            // the repetition and move on to the next participant.
            do
            {
                retry = false;

                // Prepare the transaction parameters
                var inputMessage = CreateInputMessage(username, password, trägerkennung);
                SprachtestMeldenResult result;
                Exception? exception;
                // Transfer failures are rethrown as ArgumentException by
                // SendSprachtestMeldenAsync; here they become a Failed result so they reach the
                // same dialog path as validation errors.
                try
                {
                    (result, exception) = await SendSprachtestMeldenAsync(tn, inputMessage);
                }
                catch (ArgumentException ex)
                {
                    (result, exception) = (SprachtestMeldenResult.Failed, ex);
                }

                // Returns Retry, Cancel, Stop or None, depending on the exception type and the
                // user's choice in the dialog shown there.
                var action = await CompleteSprachtestMeldenAsync(tn, result, exception);

                switch (action)
                {
                    case Raldero.Components.Dialogs.MsgResult.Retry:
                        retry = true;
                        break;
                    case Raldero.Components.Dialogs.MsgResult.Cancel:
                        cancel = true;
                        break;
                }
            } while (retry);

            // Leaves the participant loop, but the summary dialog below is still shown.
            if (cancel)
                break;
        }

        // Shown after every run that got past the questions, whether it finished or was cancelled.
        Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Meldung des Sprachtests", "Die Meldung des Sprachtests wurde abgeschlossen. Wenn zuvor keine Fehler angezeigt wurden, sind alle Meldungen erfolgreich abgelaufen. Prüfen Sie die Spalte Status in der Tn-Tabelle.",
        Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Information);
    }

    /// <summary>
    /// Sets the routing and credential data only; participant and test fields are filled later by
    /// SendSprachtestMeldenAsync. With the identifier "123", for example, the client field Mandant
    /// becomes "Traeger_123".
    /// </summary>
    private SprachtestMelden CreateInputMessage(string username, string password, string trägerkennung)
    {
        // The first argument selects the test environment and follows the same client setting that
        // triggered the questions in SendSprachtestMelden.
        var inputMessage = new SprachtestMelden(App.ClientDbSettings.EnableBamfTestEnvironment, username, password);
        inputMessage.Transaktionssteuerung = new Transaktionssteuerung
        {
            Benutzer = username,
            Mandant = "Traeger_" + trägerkennung,
            NurValidieren = App.ClientDbSettings.EnableBamfOnlyValidation,
            NurSynchron = true
        };


        inputMessage.traeger = new KursträgerIdentifikation
        {
            kennung = trägerkennung
        };
        return inputMessage;
    }

    /// <summary>
    /// Validates, records and sends one participant. A non-null result from either check returns
    /// before anything is written; otherwise the method writes a Transaktionen row and request
    /// document, sends synchronously, stores the response document and the messages, and returns
    /// Failed with the last exception from the evaluated messages, or Success if there is none.
    /// </summary>
    private async Task<(SprachtestMeldenResult, Exception?)> SendSprachtestMeldenAsync(BamfSprachtestTnViewModel tn, SprachtestMelden inputMessage)
    {
        // Runs before any database or document work, so missing fields cost no stored transaction.
        var (result, exception) = CheckTnData(tn);

        if (result != null)
        {
            return (result.Value, exception!);
        }


        // Initialise the document library
        BamfLib ??= new OnlineDokumentenBibliothek("BAMFlib_SendTransaktion",
            MainModule.DbConnectionString, "[intern] bamf_(BAMF-Transaktionsdaten)", InterneBibliotheksarten.BAMFInGeOnlineTransaktion);

        // The request and response documents are both created under the library's root directory
        // node.
        var node = BamfLib.DirectoryRootTreeNode!;
        inputMessage.test = new SprachtestIdentifikation();

        inputMessage.ausweisnummer = tn.Ausweisnummer;

        // One context per attempt, disposed on every return path including early returns and the
        // rethrow below.
        await using var db = ConnectionManager.NewDataContext();

        (result, exception) = await CheckAddressData(tn, inputMessage, db);

        if (result != null)
        {
            return (result.Value, exception!);
        }

        // Set the parameters of the input message
        inputMessage.teilnehmer = new TeilnehmerIdentifikation { Aktenzeichen = tn.Aktenzeichen!, Geburtsdatum = tn.Geburtsdatum!.Value.ToShortDateString() };
        // The null-forgiving operators here rely on CheckTnData having rejected a missing birth
        // date and test date. The birth date is formatted with the current culture's short date
        // pattern.
        inputMessage.test = new SprachtestIdentifikation { auftragsnummer = AuftragsNr, bogennummer = tn.DtzBogennummer };
        inputMessage.testdatum = tn.DtzTestdatum!.Value;


        // Serialize and store input message to database
        var serializer = new Serialization();

        var serializedInput = serializer.GetString(inputMessage);


        // The serialized request is stored as UTF-8 bytes in a new document before anything is
        // sent.
        var inputStream = new MemoryStream(new UTF8Encoding().GetBytes(serializedInput));
        var transaktion = new Transaktionen
        {
            Datentyp = 5,
            Benutzer = inputMessage.Transaktionssteuerung.Benutzer,
            FortsetzungKennung = inputMessage.Transaktionssteuerung.FortzusetzendeTransaktion,
            Mandant = inputMessage.Transaktionssteuerung.Mandant,
            TechDaten = new(),
            PersonID = tn.OriginalItem.TeilnehmerID,
            TeilnahmeverlaufID = tn.OriginalItem.ID,
            AuftragID = AuftragID
        };
        // Each document gets a fresh GUID file name, so retries never overwrite an earlier
        // attempt's files.
        var httpRequest = BamfLib.CreateFile(inputStream, node, $"BAMF_{Guid.NewGuid()}.xml", null, null, null, false);
        transaktion.Dokument = httpRequest.File;
        db.Transaktionen.Add(transaktion);

        // Saved before sending, so a transaction record exists even when the transfer fails and
        // the error is logged against it.
        await db.SaveChangesAsync();


        // Send message and receive answer (Synchronously)
        object? sentMessage = null;
        object? response = null;
        Raldero.bamf.inge.OutputMessages.SprachtestMelden outputMessage;
        try
        {
            // Send is called without await and runs synchronously on the calling thread. It also
            // returns, through out parameters, what was actually sent and the raw response.
            outputMessage = (Raldero.bamf.inge.OutputMessages.SprachtestMelden)inputMessage.Send(out sentMessage, out response);
            // The serialized sentMessage is written into the request document created above, after
            // the send.
            var serializedResponse = serializer.GetString(sentMessage);

            var outputStream = new MemoryStream(new UTF8Encoding().GetBytes(serializedResponse));
            httpRequest.FillWithStream(outputStream, null, null);
            httpRequest.Save(true);
        }
        catch (Exception ex)
        {
            // Log error
            transaktion.Meldungen.Add(
                new TransaktionenMeldungen
                {
                    Kennung = "ERROR",
                    Meldung = "Übertragungsfehler (interne Meldung)",
                    Beschreibung = ex.Message,
                    Sequenz = 0
                });
            // The error message is saved before rethrowing. The ArgumentException thrown here
            // is caught by the send loop and shown in the per-participant dialog.
            await db.SaveChangesAsync();

            // The original exception is kept as the inner exception, so the dialog's error details
            // can show it.
            throw new ArgumentException(@"Bei der Datenübertragung ist ein Fehler aufgetreten. Das kann vorkommen, wenn das BAMF nicht erreichbar ist. Weitere Informationen finden Sie in den Fehlerdetails.", ex);
        }


        // The file number is written onto the transaction only after a transfer that did not
        // throw.
        transaktion.Aktenzeichen = tn.Aktenzeichen;
        await db.SaveChangesAsync();

        // Store the response to database
        serializedInput = serializer.GetString(response ?? outputMessage);
        // Uses the raw response when Send supplied one, otherwise the parsed output message, and
        // stores it as a second document linked as DokumentAntwort.
        inputStream = new MemoryStream(new UTF8Encoding().GetBytes(serializedInput));
        httpRequest = BamfLib.CreateFile(inputStream, node, $"BAMF_{Guid.NewGuid()}.xml", null, null, null, false);
        transaktion.DokumentAntwort = httpRequest.File;
        await db.SaveChangesAsync();

        // Log error messages
        foreach (var Meldung in outputMessage.transaktionsdaten.meldung.OrderBy(m => m.sequenz).ToArray())
        {
            // Messages are handled in sequence order and each one is stored. A later non-null
            // exception replaces an earlier one, while null keeps it: with results
            // ArgumentException, null, SecurityException the method returns the SecurityException.
            exception = AddAndEvaluateMeldung(Meldung, transaktion) ?? exception;
        }

        await db.SaveChangesAsync();

        // The transaction and its messages are already saved by this point, so a failed result
        // still leaves a complete record.
        return exception == null
            ? (SprachtestMeldenResult.Success, null)
            : (SprachtestMeldenResult.Failed, exception);
    }

    /// <summary>
    /// Fills teilnehmerdaten unless person data is withheld. Returns MightRetry with an
    /// ArgumentNullException for the first missing street or house number; otherwise it returns two
    /// nulls and the caller continues.
    /// </summary>
    private async Task<(SprachtestMeldenResult?, Exception?)> CheckAddressData(BamfSprachtestTnViewModel tn, SprachtestMelden inputMessage, QlDataContext db)
    {
        if (!IgnorePersonData)
        {
            // Read the participant's private address from the database, if active
            var TnData = tn.OriginalItem.Teilnehmer;
            // SingleAsync needs exactly one active main address for the person and throws
            // InvalidOperationException for none or several. The same holds for the correspondence
            // address queried next.
            var personAdressen =
                await db.PersonenAdressen.SingleAsync(x => x.PersonID == TnData.ID && !x.TechDaten.Geloescht && x.IstHauptanschrift);

            // Read participant's alternate address, if active
            var TnKorrespondenzadresse = await db.PersonenAdressen.SingleAsync(x =>
                x.PersonID == TnData.ID && !x.TechDaten.Geloescht && x.IstKorrespondenzanschrift);

            // When one row is both main and correspondence address, null is passed as the
            // correspondence address so it is not sent twice.
            if (TnKorrespondenzadresse.ID == personAdressen.ID)
            {
                TnKorrespondenzadresse = null;
            }

            inputMessage.teilnehmerdaten = IngeHelper.CreatePersonendaten(
                TnData, IgnoreAddress ? null : personAdressen, IgnoreAddress ? null : TnKorrespondenzadresse);
            var personendaten = inputMessage.teilnehmerdaten;

            // Addresses are checked only when they are sent, and only when they have both postcode
            // and town. An address missing either is passed on without a street or house number
            // check.
            if (!IgnoreAddress)
            {
                // Check Person Data
                if (personAdressen.Anschrift != null &&
                    !string.IsNullOrEmpty(personAdressen.Anschrift.Plz) &&
                    !string.IsNullOrEmpty(personAdressen.Anschrift.Ort))
                {
                    // Checks run in order (main street, main house number, postal street, postal
                    // house number) and stop at the first gap, so a participant with several gaps
                    // needs several rounds.
                    if (!IgnoreIncompleteAddress && string.IsNullOrWhiteSpace(personendaten.wohnadresse.strasse))
                    {
                        var ex = new ArgumentNullException("wohnadresse.strasse", $"Beim Tn {personendaten.familienname} fehlt in der Wohnadresse der Straßenname.");
                        return (SprachtestMeldenResult.MightRetry, ex);
                    }

                    if (!IgnoreIncompleteAddress && string.IsNullOrWhiteSpace(personendaten.wohnadresse.hausnummer))
                    {
                        var ex = new ArgumentNullException("wohnadresse.hausnummer", $"Beim Tn {personendaten.familienname} fehlt in der Wohnadresse die Hausnummer.");
                        return (SprachtestMeldenResult.MightRetry, ex);
                    }
                }

                // Check Participants correspondence data
                if (TnKorrespondenzadresse != null &&
                    TnKorrespondenzadresse.Anschrift != null && 
                    !string.IsNullOrEmpty(TnKorrespondenzadresse.Anschrift.Plz) &&
                    !string.IsNullOrEmpty(TnKorrespondenzadresse.Anschrift.Ort))
                {
                    if (!IgnoreIncompleteAddress && string.IsNullOrWhiteSpace(personendaten.postadresse.strasse))
                    {
                        var ex = new ArgumentNullException("postadresse.strasse",
                            $"Beim Migranten {personendaten.familienname} fehlt in der Korrespondenzadresse der Straßenname.");
                        return (SprachtestMeldenResult.MightRetry, ex);
                    }

                    if (!IgnoreIncompleteAddress &&
                        string.IsNullOrWhiteSpace(personendaten.postadresse.hausnummer))
                    {
                        var ex = new ArgumentNullException("postadresse.hausnummer",
                            $"Beim Migranten {personendaten.familienname} fehlt in der Korrespondenzadresse die Hausnummer.");
                        return (SprachtestMeldenResult.MightRetry, ex);
                    }
                }
            }
        }

        // Also reached when person data is withheld; then teilnehmerdaten stays unset on the
        // message.
        return (null, null);
    }

    /// <summary>
    /// Checks in fixed order and reports only the first problem. All failures return Failed with an
    /// ArgumentException, which EvaluateSprachtestMeldenException shows as a warning and marks
    /// Abgebrochen. The sheet number is checked only for presence here, not for its seven-digit
    /// format.
    /// </summary>
    private (SprachtestMeldenResult?, Exception?) CheckTnData(BamfSprachtestTnViewModel tn)
    {
        if (string.IsNullOrEmpty(tn.Ausweisnummer))
        {
            var ex = new ArgumentException("Es fehlt die Ausweisnummer. Geben Sie die Nummer des Ausweise an, mit dem sich der Tn legitimiert hat, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", nameof(tn.Ausweisnummer));
            return (SprachtestMeldenResult.Failed, ex);
        }

        if (string.IsNullOrEmpty(tn.Aktenzeichen))
        {
            var ex = new ArgumentException("Es fehlt das BAMF-Aktenzeichen. Geben Sie das vom BAMF erhaltene Aktenzeichen ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", nameof(tn.Aktenzeichen));
            return (SprachtestMeldenResult.Failed, ex);
        }

        if (tn.Geburtsdatum == null)
        {
            var ex = new ArgumentException("Es fehlt das Geburtsdatum. Geben Sie das Geburtsdatum des Tn ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", nameof(tn.Geburtsdatum));
            return (SprachtestMeldenResult.Failed, ex);
        }

        if (string.IsNullOrEmpty(tn.DtzBogennummer))
        {
            var ex = new ArgumentException("Es fehlt die Bogennummer. Geben Sie die Nummer des an diesen Tn ausgegebenen Prüfbogens ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", nameof(tn.DtzBogennummer));
            return (SprachtestMeldenResult.Failed, ex);
        }

        if (tn.DtzTestdatum == null)
        {
            var ex = new ArgumentException("Es fehlt das Testdatum. Geben Sie das Datum des Tages, an dem der Test stattfindet ein, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", "Testdatum");
            return (SprachtestMeldenResult.Failed, ex);
        }

        // Compares dates only, so a test dated today passes at any time of day, for example a
        // 14:00 test reported at 09:00.
        if (tn.DtzTestdatum.Value.Date > DateTime.Now.Date)
        {
            var ex = new ArgumentException("Fehlerhaftes Testdatum oder frühzeitige Meldung. Das Testdatum darf nicht in der Zukunft liegen. Melden Sie den Sprachtest frühestens an dem Tag, an dem er stattfindet. Korrigieren Sie das Testdatum, indem Sie in der Tn-Tabelle auf den betroffenen Tn doppelklicken. Danach können Sie die Nachricht noch einmal versenden.", "Testdatum");
            return (SprachtestMeldenResult.Failed, ex);
        }

        return (null, null);
    }

    /// <summary>
    /// Stores the message on the transaction and maps its level to an exception for the dialog:
    /// VALIDATE and D give ArgumentException, SEC gives SecurityException, and A, B and C give
    /// BamfException, except one A case. COMPLETE_SYNC, COMPLETE_ASYNC, SUCCESS and unknown levels
    /// give null, which counts as success.
    /// </summary>
    private Exception? AddAndEvaluateMeldung(Meldung Meldung, Transaktionen Transaktion)
    {
        // The identifier is split on '-': "C-123-456" gives level "C", responseCode "123" and
        // httpHeaderCode "456", while "A-404" leaves httpHeaderCode empty.
        var messageSegments = Meldung.kennung.Split('-');
        var level = messageSegments[0];
        var responseCode = messageSegments.Length >= 2 ? messageSegments[1] : string.Empty;
        var httpHeaderCode = messageSegments.Length >= 3 ? messageSegments[2] : string.Empty;

        // Added before the switch, so every message is recorded whatever its level, and the D
        // cases can still change its visibility.
        var dbMeldung = AddMeldung(Meldung, Transaktion);
        var dbMeldungText = Meldung.beschreibung;

        switch (level)
        {
            case "VALIDATE":
                return new ArgumentException(
                    @$"Es trat ein Validierungsfehler auf. Es handelt sich hierbei um ein technisches Problem. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{dbMeldungText}&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an die Priletra.life-Hotline.");
            case "SEC":
                // SecurityException makes the evaluation cancel the whole run instead of moving on
                // to the next participant.
                return new SecurityException(
                    @$"Es trat ein Sicherheitsfehler auf. Benutzername und/oder Kennwort sind falsch oder der Benutzer ist nicht für den Datenaustausch zugelassen. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{dbMeldungText}&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an Ihren Administrator.");
            case "A":
                // This pair is matched literally and gives an ArgumentException instead of a
                // BamfException, so it is shown with the warning icon instead of the BAMF logo.
                if (responseCode == "002" && httpHeaderCode == "00000")
                {
                    // this happens if BAMF is operating properly (aka responding with HTTP 200) but get a 5xx error on it's actual response from other backend systems of them (content message from old BAMF-InGe-online)
                    return new ArgumentException(
                        $@"Momentan ist keine Bearbeitung Ihrer Anfrage möglich. Versuchen Sie es später noch einmal. Asynchrone Anfragen können für Sprachtests zurzeit nicht erstellt werden. Bitte senden Sie diese Meldung an den Priletra.life-Support.");
                }

                if (responseCode == "404")
                {
                    // For this code the response text is shown unchanged, without the surrounding
                    // advice.
                    return new BamfException(dbMeldungText);
                }

                return new BamfException(
                    $@"Es trat ein technisches Problem beim BAMF auf. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{dbMeldungText}&quote;<br /><br />Übermitteln Sie die Nachricht später noch einmal oder wenden Sie sich direkt die zuständige Regionalstelle des BAMF.");
            case "B":
                // Matched literally; only the advice wording differs from the general B message.
                if (httpHeaderCode == "04016")
                {
                    return new BamfException(
                        $@"{dbMeldungText}<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.");
                }
                return new BamfException(
                    $@"Es trat ein fachliches Problem auf:<br /><br />{dbMeldungText}<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.");
            case "C":
                return new BamfException(
                    $@"Es trat ein behebbares, fachliches Problem:<br /><br />{dbMeldungText}<br /><br />Korrigieren Sie die Daten und übermitteln Sie die Nachricht erneut.");
            case "D":
                // Besides the exception, these cases set IstAsync and, for some codes, hide the
                // stored message. The default case leaves IstAsync unchanged.
                switch (httpHeaderCode)
                {
                    case "START_ASYNC":
                        Transaktion.IstAsync = true;
                        return new ArgumentException($@"{dbMeldungText}<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen ""Kursbeginnmeldung"" bzw. ""BAMF InGe-Online"" nachverfolgen.");
                    case "RUN_ASYNC":
                        Transaktion.IstAsync = true;
                        // The stored message is hidden but an exception is still returned, so the
                        // user sees the text in the dialog.
                        dbMeldung.Sichtbar = false;
                        return new ArgumentException($@"{dbMeldungText}<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen ""Kursbeginnmeldung"" bzw. ""BAMF InGe-Online"" nachverfolgen.");
                    case "ERROR_ASYNC":
                        Transaktion.IstAsync = false;
                        return new ArgumentException($@"{dbMeldungText}<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.");
                    case "ERROR_SYNC":
                        Transaktion.IstAsync = false;
                        return new ArgumentException($@"{dbMeldungText}<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.");
                    case "NOT_FOUND":
                        Transaktion.IstAsync = false;
                        return new ArgumentException($@"{dbMeldungText}<br /><br />Dies kann nur vorkommen, wenn die Transaktion beim BAMF gelöscht wurde oder ein technischer Fehler vorliegt. Wenden Sie sich ggfs. die zuständige Regionalstelle des BAMF.");
                    case "COMPLETE_ASYNC":
                        // Completion codes return nothing, so they do not change the transaction's
                        // outcome, and their stored message is hidden.
                        Transaktion.IstAsync = false;
                        dbMeldung.Sichtbar = false;
                        break;
                    case "COMPLETE_SYNC":
                        Transaktion.IstAsync = false;
                        dbMeldung.Sichtbar = false;
                        break;
                    case "01041":
                        Transaktion.IstAsync = false;
                        // Set explicitly, although AddMeldung already creates every message as
                        // visible.
                        dbMeldung.Sichtbar = true;
                        return new ArgumentException(dbMeldungText ?? string.Empty);
                    default:
                        return new ArgumentException(dbMeldungText + @"<br/><br/>Wenden Sie sich ggfs. die zuständige Regionalstelle des BAMF.");
                }

                break;
            case "SUCCESS":
                break;
        }
        // Null means this message does not make the transaction fail.
        return null;
    }

    /// <summary>
    /// Copies the response message into a visible database message attached to the transaction. It
    /// is saved by the caller's later SaveChangesAsync.
    /// </summary>
    private TransaktionenMeldungen AddMeldung(Meldung Meldung, Transaktionen Transaktion)
    {
        var dbMeldung = new TransaktionenMeldungen
        {
            Beschreibung = Meldung.beschreibung,
            Meldung = Meldung.meldung,
            Sequenz = Meldung.sequenz,
            Kennung = Meldung.kennung,
            Sichtbar = true
        };
        Transaktion.Meldungen.Add(dbMeldung);
        return dbMeldung;
    }

    /// <summary>
    /// Turns one attempt's outcome into the loop's next action. Any action returned by the
    /// evaluation skips saving; None means the view model was saved and the loop may continue.
    /// </summary>
    private async Task<Raldero.Components.Dialogs.MsgResult> CompleteSprachtestMeldenAsync(BamfSprachtestTnViewModel Tn, SprachtestMeldenResult result, Exception? exception = null)
    {
        // This path shows an error dialog and cancels the run without touching or saving the view
        // model.
        if (result == SprachtestMeldenResult.FailedUnexpectedly)
        {
            Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Fehler bei der Meldung des Sprachtests", "Es trat ein unerwarteter Fehler bei der Verarbeitung der Meldung zum Sprachtest auf. Die Fehleranalyse gibt evtl. Aufschluss über die Ursache.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.None, exception);
            return Raldero.Components.Dialogs.MsgResult.Cancel;
        }
        else
        {
            // Mark our view model as terminated, since at this point, our try finished
            Tn.DtzAnmeldedatum = DateTime.Now;
            // The report date is set before the evaluation, but it is saved only when the
            // evaluation returns no action.
            var handledException = EvaluateSprachtestMeldenException(Tn, exception);

            if (handledException != null)
            {
                return handledException.Value;
            }

            // Save the modified view model
            await SaveTnMd(Tn);

            // Clears the override so it does not carry over to the next participant.
            IgnoreIncompleteAddress = false;
            return Raldero.Components.Dialogs.MsgResult.None;
        }
    }

    /// <summary>
    /// Case order matters: ArgumentNullException must come before ArgumentException, which would
    /// also match it. A null return lets the caller save the view model and move on. For failures
    /// that path saves the status Abgebrochen.
    /// </summary>
    private Raldero.Components.Dialogs.MsgResult? EvaluateSprachtestMeldenException(BamfSprachtestTnViewModel Tn, Exception? exception)
    {
        switch (exception)
        {
            // Comes only from CheckAddressData's address gaps and offers ignore, later or abort
            // via custom labels on the Retry, Stop and Cancel buttons.
            case ArgumentNullException ArgumentNullException:
                {
                    // This can happen if address strings are missing
                    var result = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Fehlende Angaben?",
                                    "Beachten Sie folgenden Warnhinweis:<br /><br />" + ArgumentNullException.Message +
                                    "<br /><br />Sie können die Warnung ignorieren, sofern Sie sicher sind, dass die Daten stimmen. Ansonsten korrigieren die Daten, bevor Sie fortfahren.",
                                    new Raldero.Components.Dialogs.MsgCustomButtons(
                                        Raldero.Components.Dialogs.MsgButtons.RetryStopCancel,
                                        "Warnung ignorieren", "Später senden", "Abbrechen"),
                                    Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel);

                    // "Später senden" skips this participant without saving and continues with the
                    // next one.
                    if (result == Raldero.Components.Dialogs.MsgResult.Stop)
                    {
                        IgnoreIncompleteAddress = false;
                        return Raldero.Components.Dialogs.MsgResult.Stop;
                    }

                    // "Warnung ignorieren" repeats this participant with the address checks
                    // switched off.
                    if (result == Raldero.Components.Dialogs.MsgResult.Retry)
                    {
                        IgnoreIncompleteAddress = true;
                        return Raldero.Components.Dialogs.MsgResult.Retry;
                    }

                    // "Abbrechen", or closing the dialog, which defaults to Cancel, ends the whole
                    // run; the override flag keeps its current value.
                    return Raldero.Components.Dialogs.MsgResult.Cancel;
                }
            // The status is set before the dialog. Only Cancel aborts the run; Stop or None falls
            // through to null, so the caller saves Abgebrochen and goes on.
            case BamfException:
                Tn.DtzStatus = BamfDtzAnmeldungStatus.Abgebrochen;
                {
                    var result = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Fehler bei der Meldung des Sprachtests", "<b>Migrant: " + Tn.Teilnehmername + ":</b><br />" + exception.Message,
                            Raldero.Components.Dialogs.MsgButtons.StopCancel, "BAMF_Logo", Raldero.Components.Dialogs.MsgResult.None, exception);
                    switch (result)
                    {
                        case Raldero.Components.Dialogs.MsgResult.Cancel:
                            return Raldero.Components.Dialogs.MsgResult.Cancel;
                            // Continue with iteration over next Tn
                            break;
                    }
                }
                break;
            // Covers missing fields, transfer errors and the ArgumentException message levels.
            // Same handling as the BamfException case, except the dialog shows the warning icon
            // instead of the BAMF logo.
            case ArgumentException:
                Tn.DtzStatus = BamfDtzAnmeldungStatus.Abgebrochen;
                {
                    var result = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Fehler bei der Meldung des Sprachtests", "<b>Migrant: " + Tn.Teilnehmername + ":</b><br />" + exception.Message,
                            Raldero.Components.Dialogs.MsgButtons.StopCancel, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.None, exception);
                    switch (result)
                    {
                        case Raldero.Components.Dialogs.MsgResult.Cancel:
                            return Raldero.Components.Dialogs.MsgResult.Cancel;
                            // Continue with iteration over next Tn
                            break;
                    }
                }
                break;
            // Credential or permission problems affect every participant, so the run is cancelled
            // and the status is left unchanged.
            case SecurityException:
                Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Zugriff verweigert", exception.Message,
                        Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Lock, Raldero.Components.Dialogs.MsgResult.None, exception);
                return Raldero.Components.Dialogs.MsgResult.Cancel;
            // No exception means success: the status becomes Abgeschlossen, so a later run filters
            // this participant out before sending.
            case null:
                Tn.DtzStatus = BamfDtzAnmeldungStatus.Abgeschlossen;
                break;
        }

        return null;
    }

    /// <summary>
    /// Uses its own context, separate from the one in SendSprachtestMeldenAsync, which has already
    /// been disposed by then.
    /// </summary>
    private async Task SaveTnMd(BamfSprachtestTnViewModel Tn)
    {
        await using var db = ConnectionManager.NewDataContext();
        // FirstAsync throws InvalidOperationException if no row exists for this participation.
        // Only the first match is updated.
        var tnmd = await db.TeilnehmerMaßnahmedaten.FirstAsync(tmd => tmd.TeilnahmeverlaufID == Tn.TeilnahmeverlaufId);
        // The view model writes its values, including status and report date, into the tracked
        // entity, which the next line saves.
        Tn.WriteValues(tnmd);
        await db.SaveChangesAsync();
    }
}
