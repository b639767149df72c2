/*
 * Builds BAMF InGe request messages for course-location changes and for registering or updating a
 * LiD exam, and sends every one through SendBamfMessage. That routine serializes the request to
 * XML and stores it as a document linked to a new Transaktionen row. It saves that row before
 * sending, then writes the raw response into the request document and stores the response details
 * as a second document. It then goes through the returned messages in sequence order, storing each
 * one and showing a dialog for it. The builders read credentials and course data from a view
 * model. Database writes go through dbLock scopes.
 */
using KursortAenderungenMelden = Raldero.bamf.inge.KursortAenderungenMelden;
using LiDPruefungErfassen = Raldero.bamf.inge.InputMessages.LiDPruefungErfassen;
using LiDPruefungAktualisieren = Raldero.bamf.inge.InputMessages.LiDPruefungAktualisieren;
using KursplanungErfassen = Raldero.bamf.inge.OutputMessages.KursplanungErfassen;
using System.IO;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Extensions.Logging;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using Raldero.Components.BindingAdapters;
using Raldero.Components.Components;
using Raldero.Components.Dialogs;
using Priletra.connect.core;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Diagnostics;
using Priletra.life.Model.Dto;
using Raldero.Types.Enums;
using Priletra.Utils;
using Priletra.Utils.Json;
using OnlineDokumentenBibliothek = Priletra.life.OnlineDokumentenBibliothek;
using DevExpress.Mvvm.Native;

namespace Priletra.life;
public partial class KursmeldungenPage
{
    /// <summary>
    /// Reports course locations whose start lies in the future window, identified by the course
    /// kennung in the view model; any location without a BAMF kennung aborts with an exception
    /// before anything is stored or sent.
    /// </summary>
    private void SendKursortÄnderungen()
    {
      // Passes false and no earlier transaction key, matching what the LiD senders pass when they
      // are not refreshing an asynchronous transaction.
      var InputMessage = new KursortAenderungenMelden(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
      {
        Transaktionssteuerung = GetTransaktionssteuerung(false, null),
        kurs = new KursIdentifikation()
        {
          kennung = ViewModel.Kurskennung
        }
      };
      // Keeps undeleted locations whose start is strictly after today and no later than six
      // calendar months ahead. A location starting today is excluded, one starting exactly six
      // months from today is included, and a missing start becomes DateTime.MinValue and is
      // dropped.
      var Durchführungsorte = ViewModel.Auftrag.Durchführungsorte.Where(x => !x.TechDaten.Geloescht && x.Gültigkeitszeitraum.Von.GetValueOrDefault() > DateTime.Now.Date && x.Gültigkeitszeitraum.Von.GetValueOrDefault() <= DateTime.Now.Date.AddMonths(6)).ToArray();
      if (Durchführungsorte.Any())
      {
        // All locations are checked in a separate pass first, so the message is built only when
        // every StandortID has a non-blank kennung; a missing dictionary key and a whitespace
        // value fail the same way.
        Durchführungsorte.ForEach(x => {
        if (!ViewModel.Kursortkennungen.ContainsKey(x.StandortID) || string.IsNullOrWhiteSpace(ViewModel.Kursortkennungen[x.StandortID]))
                  throw new Exception("Beim Kursort mit dem Beginndatum " + x.Gültigkeitszeitraum.Von.GetValueOrDefault().ToShortDateString() + " fehlt die BAMF-Kursortkennung. Tragen Sie diese in der entsprechenden Standortadresse unter ORGANISATION&rarr;Stammdaten&rarr;Standorte nach.");
        });
        // A stored kennung may hold several parts separated by the U+001E character; only the
        // first part, trimmed, is sent, so "X " followed by the separator and more text yields
        // "X".
        InputMessage.kursortAenderungen = Durchführungsorte.Select(x => {
          return new KursortÄnderung()
          {
            gueltigAb = x.Gültigkeitszeitraum.Von.GetValueOrDefault(),
            kursort = new KursortIdentifikation() { kennung = ViewModel.Kursortkennungen[x.StandortID].Split('\u001E')[0].Trim() }
          };
        }).ToArray();
      }
      else
        InputMessage.kursortAenderungen = Array.Empty<KursortÄnderung>();
      // Sent even when no location qualifies, in which case the change list is empty. Both
      // callbacks have empty bodies, so the result shows only in the dialogs and the stored
      // transaction.
      SendBamfMessage(InputMessage, this.SuccessKursortänderung, this.FailedKursortänderung);
    }

    /// <summary>
    /// Called by SendBamfMessage after a transport error; takes no further action.
    /// </summary>
    private void FailedKursortänderung(OutputMessageBase OutputMessages, InputMessageBase InputMessage, Transaktionen Transaktion) { }

    /// <summary>
    /// Called once a SUCCESS message arrives; takes no further action.
    /// </summary>
    private void SuccessKursortänderung(OutputMessageBase OutputMessages, InputMessageBase InputMessage, Transaktionen Transaktion) { }

    /// <summary>
    /// Stores, sends and evaluates one BAMF request. SuccessAction runs for each SUCCESS message in
    /// the reply, and FailedAction runs only when sending or storing the raw response throws.
    /// </summary>
    private void SendBamfMessage(
      InputMessageBase InputMessage,
      Action<OutputMessageBase, InputMessageBase, Transaktionen> SuccessAction,
      Action<OutputMessageBase, InputMessageBase, Transaktionen> FailedAction)
    {
      // Filled by Send through out parameters; declared outside the loop so that later steps can
      // read them.
      object ResponseRaw = null;
      object ResponseDetails = null;
      if (InputMessage == null)
        throw new ArgumentNullException(nameof(InputMessage));
      ViewModel.SetBusy("Transaktionsankündigung wird gespeichert...");
      // The attribute's Type is stored as the transaction's Datentyp and its Name appears in the
      // busy text.
      MessageDescriptionAttribute messageDescription = MessageDescriptionAttribute.GetAttribute(InputMessage);
      MsgResult MsgResult;
      Transaktionen TransactionEntity = null;
      // Null for the first CreateFile call. After that, the TypId of the first created document is
      // reused for every later file, including the response document.
      int? DocumentTypeId = null;
      TreeNode Tree = BamfLib.DirectoryRootTreeNode;
      // One pass stores, sends and evaluates. The loop repeats only when MsgResult equals Retry
      // after all messages have been shown.
      do
      {
        Mouse.OverrideCursor = Cursors.Wait;
        // Resets the result so that a Retry from the previous pass cannot repeat the loop by
        // itself.
        MsgResult = MsgResult.None;
        Serialization serialization = new Serialization();
        // Serialized on every pass, so a repeated send uses the current state of InputMessage.
        string XmlDocument = serialization.GetString(InputMessage);
        MemoryStream XmlStream = new MemoryStream(new UTF8Encoding().GetBytes(XmlDocument));
        DirectoryEntryFile document = null;
        // The transaction row and request document are created only on the first pass. On later
        // passes document stays null, so the raw response of a repeated send is not written back.
        if (TransactionEntity == null)
        {
          // Control data (user, client, continued transaction) is copied from the request's
          // Transaktionssteuerung.
          TransactionEntity = new Transaktionen()
          {
            Datentyp = (int) messageDescription.Type,
            AuftragsstufeID = this.ViewModel.AktuelleAbschnittsstufe?.ID,
            AuftragID = new int?(this.ViewModel.AuftragID),
            Benutzer = InputMessage.Transaktionssteuerung.Benutzer,
            FortsetzungKennung = InputMessage.Transaktionssteuerung.FortzusetzendeTransaktion,
            Mandant = InputMessage.Transaktionssteuerung.Mandant,
            TechDaten = new TechDatenType()
          };
          // A new GUID in the file name keeps each stored XML document distinct within the BAMF
          // directory root.
          document = this.BamfLib.CreateFile((Stream) XmlStream, Tree, "BAMF_" + Guid.NewGuid().ToString() + ".xml", FileExtensionID: DocumentTypeId);
          if (!DocumentTypeId.HasValue)
            DocumentTypeId = new int?(document.TypId);
          // The cast throws InvalidCastException if CreateFile returns a different
          // DirectoryEntryFile type.
          TransactionEntity.Dokument = ((OnlineDirectoryEntryFile) document).File;
          using (this.dbLock.EnterScope())
            this.db.Transaktionen.Add(TransactionEntity);
        }
        // The transaction and request document are persisted before sending. If saving fails,
        // nothing is sent and the loop ends because MsgResult is still None.
        if (this.SaveData(false, false))
        {
          ViewModel.SetBusy($"{messageDescription.Name} wird gesendet...", false);
          OutputMessageBase O = (OutputMessageBase) null;
          try
          {
            O = InputMessage.Send(out ResponseRaw, out ResponseDetails);
            // Only on the first pass: the serialized raw response is filled into the request
            // document and saved.
            if (document != null)
            {
              ViewModel.SetBusy("Antwort wird gespeichert...", false);
              XmlDocument = serialization.GetString(ResponseRaw);
              XmlStream = new MemoryStream(new UTF8Encoding().GetBytes(XmlDocument));
              document.FillWithStream(XmlStream, null, null);
              document.Save();
            }
          }
          catch (Exception ex)
          {
            // Send may have thrown before O was assigned, so FailedAction can receive null. Both
            // branches break out of the do loop, skipping answer evaluation and the final refresh.
            this.ViewModel.SetBusy("Fehler wird gespeichert...", false);
            TransactionEntity.Meldungen.Add(new TransaktionenMeldungen()
            {
              Kennung = "ERROR",
              Meldung = "Übertragungsfehler (interne Meldung)",
              Beschreibung = ex.Message,
              Sequenz = 0L
            });
            // Saves the ERROR message entry immediately, so the failed attempt stays recorded.
            using (this.dbLock.EnterScope())
              this.db.SaveChanges();
            this.ViewModel.ClearBusy();
            Mouse.OverrideCursor = (Cursor) null;
            Raldero.Components.Dialogs.Msg.Show("Nachricht ans BAMF", "Übertragungsfehler", "Bei der Datenübertragung ist ein Fehler aufgetreten. Das kann vorkommen, wenn das BAMF nicht erreichbar ist. Weitere Informationen finden Sie in den Fehlerdetails.", icon: MsgIcons.Error, exception: (Exception) ex);
            Action<OutputMessageBase, InputMessageBase, Transaktionen> action = FailedAction;
            if (action != null)
            {
              action(O, InputMessage, TransactionEntity);
              break;
            }
            break;
          }
          this.ViewModel.SetBusy("Antwort wird ausgewertet...", false);
          // The reply's transaction kennung is later stored on the row, so the transaction can be
          // matched with BAMF.
          string Kennung = O.transaktionsdaten.kennung;
          // A KursplanungErfassen reply carries the course kennung assigned by BAMF. It overwrites
          // the view model value, with null if the reply has no course, and the result becomes the
          // transaction's Aktenzeichen.
          if (O is KursplanungErfassen kursplanungErfassen)
          {
            var kurs = kursplanungErfassen.kurs;
            this.ViewModel.Kurskennung = kurs?.kennung;
          }
          TransactionEntity.Kennung = Kennung;
          TransactionEntity.Aktenzeichen = this.ViewModel.Kurskennung;
          this.ViewModel.SetBusy("Rückmeldung wird gespeichert...");
          using (this.dbLock.EnterScope())
            this.db.SaveChanges();
          // ResponseDetails is preferred; if it is null, the reply object itself is serialized
          // into the response document.
          XmlDocument = serialization.GetString(ResponseDetails ?? O);
          XmlStream = new MemoryStream(new UTF8Encoding().GetBytes(XmlDocument));
          document = this.BamfLib.CreateFile((Stream) XmlStream, Tree, "BAMF_" + Guid.NewGuid().ToString() + ".xml", FileExtensionID: DocumentTypeId);
          if (!DocumentTypeId.HasValue)
            DocumentTypeId = new int?(document.TypId);
          TransactionEntity.DokumentAntwort = ((OnlineDirectoryEntryFile) document).File;
          using (this.dbLock.EnterScope())
            this.db.SaveChanges();
          Mouse.OverrideCursor = (Cursor) null;
          // Messages are handled in ascending sequenz order. Each one is stored as visible unless
          // its case below hides it.
          foreach (Meldung meldung in ((IEnumerable<Meldung>) O.transaktionsdaten.meldung).OrderBy<Meldung, long>(m => m.sequenz).ToArray<Meldung>())
          {
            // The kennung is split on '-': "A-002-00000" gives Level "A", VM "002" and Sub
            // "00000". Missing parts become empty strings.
            string[] strArray = meldung.kennung.Split('-');
            string Level = strArray[0];
            string VM = strArray.Length >= 2 ? strArray[1] : string.Empty;
            string Sub = strArray.Length >= 3 ? strArray[2] : string.Empty;
            TransaktionenMeldungen Msg = new TransaktionenMeldungen()
            {
              Beschreibung = meldung.beschreibung,
              Meldung = meldung.meldung,
              Sequenz = meldung.sequenz,
              Kennung = meldung.kennung,
              Sichtbar = true
            };
            TransactionEntity.Meldungen.Add(Msg);
            ViewModel.ClearBusy();
            string text = meldung.beschreibung;
            string title = meldung.meldung;
            switch (Level)
            {
              // The SUCCESS dialog shows a shortened title. SuccessAction then runs inside a loop;
              // if it throws, the user can choose Retry, and any other answer stops. These
              // exceptions never reach the outer catch, and this dialog's result is not assigned
              // to MsgResult.
              case "SUCCESS":
                ViewModel.ClearBusy(false);
                Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", TitelKorrektur(title), meldung.beschreibung, MsgButtons.Ok, "BAMF_Logo-ok");
                while (true)
                {
                  try
                  {
                    this.ViewModel.SetBusy("Nacharbeiten werden durchgeführt...");
                    SuccessAction(O, InputMessage, TransactionEntity);
                    ViewModel.ClearBusy(false);
                    break;
                  }
                  catch (Exception ex)
                  {
                    if (Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", "Verarbeitungsfehler", "Die Nachricht an das BAMF wurde erfolgreich übermittelt, jedoch trat ein Fehler bei der Nachbearbeitung der Daten auf. Ggfs. gibt die Fehleranalyse Aufschluss über die Ursache.<br/><br/>Wie möchten Sie fortfahren?", MsgButtons.RetryCancel, MsgIcons.Warning, MsgResult.Error, ex) != MsgResult.Retry)
                      break;
                  }
                }
                continue;
              case "VALIDATE":
                MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"Es trat ein Validierungsfehler auf. Es handelt sich hierbei um ein technisches Problem. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{text}&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an die Priletra.life-Hotline.", icon: MsgIcons.Warning, defaultButton: MsgResult.Warning);
                continue;
              case "SEC":
                MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"Es trat ein Sicherheitsfehler auf. Benutzername und/oder Kennwort sind falsch oder der Benutzer ist nicht für den Datenaustausch zugelassen. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{text}&quote;<br /><br />Vergewissern Sie sich, dass alle Daten korrekt sind und wenden Sie sich ggfs. an Ihren Administrator.", icon: MsgIcons.Stop);
                continue;
              // Code A-002-00000 on a request marked NurSynchron shows a support notice. Both
              // dialog outcomes continue with the next message, and MsgResult keeps its previous
              // value. Every other A code shows the technical-problem dialog.
              case "A":
                if (VM == "002" && Sub == "00000" && InputMessage.Transaktionssteuerung.NurSynchron)
                {
                  if(Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", $"Sofortige Bearbeitung nicht möglich", $"Die sofortige Bearbeitung dieser Anmeldung ist dem System des BAMF nicht möglich.<br />Priletra.life unterstützt jedoch nicht mehr die asynchrone Verarbeitung. Bitte wenden Sie sich an den Support.", icon: MsgIcons.None, defaultButton: MsgResult.Cancel) == MsgResult.Cancel) continue;
                }
                else
                  MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"Es trat ein technisches Problem beim BAMF auf. Dem Fehler wurde folgende Meldung hinzugefügt:<br /><br />&quote;{text}&quote;<br /><br />Übermitteln Sie die Nachricht später noch einmal oder wenden Sie sich an den Support.", MsgButtons.Ok, "BAMF_Logo-warning", MsgResult.Warning);
                continue;
              // Sub 04016 shows BAMF's text directly, without the generic "fachliches Problem"
              // lead-in.
              case "B":
                MsgResult = !(Sub == "04016") ? Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"Es trat ein fachliches Problem auf:<br /><br />{text}<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, "BAMF_Logo-warning", MsgResult.Warning) : Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Wenden Sie sich an Ihren Ansprechpartner oder die zuständige Regionalstelle des BAMF.", icon: MsgIcons.Warning, defaultButton: MsgResult.Warning);
                continue;
              case "C":
                MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"Es trat ein behebbares, fachliches Problem auf:<br /><br />{text}<br /><br />Korrigieren Sie die Daten und übermitteln Sie die Nachricht erneut.<br/><br/>Wenden Sie sich ggfs. die zuständige Regionalstelle des BAMF.", MsgButtons.Ok, "BAMF_Logo-warning", MsgResult.Warning);
                continue;
              // For D codes, Sub decides the async flag. START_ASYNC and RUN_ASYNC set IstAsync,
              // and RUN_ASYNC also hides the stored message. The ERROR, NOT_FOUND, COMPLETE and
              // 01041 cases clear it, and the COMPLETE cases show no dialog. 01176, 01173, 01111
              // and unknown subs only show an info dialog and leave the flag unchanged.
              case "D":
                switch (Sub)
                {
                  case "START_ASYNC":
                    TransactionEntity.IstAsync = true;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen \"Kursbeginnmeldung\" bzw. \"BAMF InGe-Online\" nachverfolgen.");
                    continue;
                  case "RUN_ASYNC":
                    TransactionEntity.IstAsync = true;
                    Msg.Sichtbar = false;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Sie können den Status der Verarbeitung jederzeit in den Programmbereichen \"Kursbeginnmeldung\" bzw. \"BAMF InGe-Online\" nachverfolgen.");
                    continue;
                  case "ERROR_ASYNC":
                    TransactionEntity.IstAsync = false;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.", icon: MsgIcons.Error);
                    continue;
                  case "ERROR_SYNC":
                    TransactionEntity.IstAsync = false;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Kontrollieren Sie die übermittelten Daten oder wenden Sie sich die zuständige Regionalstelle des BAMF.", icon: MsgIcons.Error);
                    continue;
                  case "NOT_FOUND":
                    TransactionEntity.IstAsync = false;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, $"{text}<br /><br />Dies kann nur vorkommen, wenn die Transaktion beim BAMF gelöscht wurde oder ein technischer Fehler vorliegt. Wenden Sie sich ggfs. die zuständige Regionalstelle des BAMF.", icon: MsgIcons.Error);
                    continue;
                  case "COMPLETE_ASYNC":
                    TransactionEntity.IstAsync = false;
                    Msg.Sichtbar = false;
                    continue;
                  case "COMPLETE_SYNC":
                    TransactionEntity.IstAsync = false;
                    Msg.Sichtbar = false;
                    continue;
                  case "01041":
                    TransactionEntity.IstAsync = false;
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, text ?? "", MsgButtons.Ok, "BAMF_Logo-info");
                    continue;
                  case "01176":
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, text ?? "", MsgButtons.Ok, "BAMF_Logo-info");
                    continue;
                  case "01173":
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, text ?? "", MsgButtons.Ok, "BAMF_Logo-info");
                    continue;
                  case "01111":
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, text ?? "", MsgButtons.Ok, "BAMF_Logo-info");
                    continue;
                  default:
                    MsgResult = Raldero.Components.Dialogs.Msg.Show("BAMF-Schnittstelle", title, text ?? "", MsgButtons.Ok, "BAMF_Logo-info");
                    continue;
                }
              // Messages with any other level are stored but produce no dialog.
              default:
                continue;
            }
          }
          // Persists the collected messages and IstAsync changes, then reloads the page data.
          ViewModel.SetBusy("Transaktion wird aktualisiert...");
          SaveData(false, false);
          RefreshData(null, true);
          ViewModel.ClearBusy();
        }
      }
      while (MsgResult == MsgResult.Retry);
    }

    /// <summary>
    /// Maps known BAMF success titles to shorter captions; for example "Anmeldung wurde erfolgreich
    /// gespeichert" becomes "Anmeldung erfolgreich". Any other title is returned unchanged.
    /// </summary>
    private string TitelKorrektur(string OriginalTitel)
    {
      return OriginalTitel switch
      {
        "Kursabschnittsbeginnmeldung wurde erfolgreich gespeichert" => "Kursabschnittsbeginnmeldung erfolgreich",
        "Anmeldung wurde erfolgreich gespeichert" => "Anmeldung erfolgreich",
        "Kursbeginnmeldung wurde erfolgreich gespeichert" => "Kursbeginnmeldung erfolgreich",
        "Kursplanung wurde erfolgreich storniert" => "Kursplanung storniert",
        "Kursplanung wurde erfolgreich gespeichert" => "Kursplanung übermittelt",
        "Kursplanung wurde erfolgreich aktualisiert" => "Kursplanung aktualsiert",
        "Kursortwechsel wurden erfolgreich gespeichert" => "Kursortänderungen erfolgreich",
        _ => OriginalTitel
      };
    }

    /// <summary>
    /// The message content and credentials come from the ViewModel parameter, which hides the page
    /// property. SendBamfMessage and SuccessLidErfassen still use the page's own ViewModel. A
    /// refresh needs the original transaction, whose Kennung is passed into the control data.
    /// </summary>
    private void SendLidErfassen(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
      if (IsRefreshAsync && OriginalTransaction == null)
        throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
      LiDPruefungErfassen InputMessage = new LiDPruefungErfassen(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
      {
        Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
        pruefungDaten = ViewModel.LidPrüfung
      };
      // Only a successful registration updates the order; a transport failure runs
      // DoNothingAfterSend.
      SendBamfMessage(InputMessage, this.SuccessLidErfassen, this.DoNothingAfterSend);
    }

    private void SuccessLidErfassen(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
      // Sets the order's BAMF admission status to 3 and stores the exam kennung from the reply as
      // a BamfLiD reference number. The cast throws if the reply is not the LiD registration
      // output type.
      this.ViewModel.Auftrag.InGeDaten.BamfZulassungsstatus = new int?(3);
      MainModule.SetReferenzNr<Auftraege>(RefNrArten.BamfLiD, this.ViewModel.Auftrag, ((Raldero.bamf.inge.OutputMessages.LiDPruefungErfassen) OutputMessage).pruefung.kennung);
    }

    /// <summary>
    /// Identifies the exam by the Kurskennung of the passed view model. Both callbacks do nothing,
    /// so only the stored transaction and the dialogs reflect the outcome.
    /// </summary>
    private void SendLidAktualisieren(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
      if (IsRefreshAsync && OriginalTransaction == null)
        throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
      LiDPruefungAktualisieren InputMessage = new LiDPruefungAktualisieren(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
      {
        Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
        pruefungDaten = ViewModel.LidPrüfung,
        pruefung = new LiDPrüfungIdentifikation() { kennung = ViewModel.Kurskennung }
      };
      SendBamfMessage(InputMessage, this.DoNothingAfterSend, this.DoNothingAfterSend);
    }
}
