/*
 * Builds the BAMF interface messages sent from the Kursmeldungen page and reacts to their replies.
 * Each Send method first rejects a refresh call that lacks the original transaction. It then fills
 * a message with the test-environment flag, the view model's credentials and a control block from
 * GetTransaktionssteuerung, adds the course data, and passes it to SendBamfMessage with two
 * callbacks of one shared signature. The non-empty callbacks update the view model's approval
 * status or reference numbers, or show the returned response document.
 */
using AbrechnungAbschnittMelden = Raldero.bamf.inge.InputMessages.AbrechnungAbschnittMelden;
using KursbeginnMelden = Raldero.bamf.inge.InputMessages.KursbeginnMelden;
using KursplanungAktualisieren = Raldero.bamf.inge.InputMessages.KursplanungAktualisieren;
using KursplanungStornieren = Raldero.bamf.inge.InputMessages.KursplanungStornieren;
using LiDPruefungTeilnehmendeMelden = Raldero.bamf.inge.InputMessages.LiDPruefungTeilnehmendeMelden;
using LiDPruefungStornieren = Raldero.bamf.inge.InputMessages.LiDPruefungStornieren;
using LiDPruefungAuskunft = Raldero.bamf.inge.OutputMessages.LiDPruefungAuskunft;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using DevExpress.Mvvm;
using DevExpress.Mvvm.Internal;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Raldero.bamf.inge;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using Raldero.Components;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Extensions;
using Raldero.Types.Enums;
using Priletra.life.Db;
using Priletra.life.Expressions;
using Priletra.life.Infrastructure;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels;
using Priletra.life.Types;
using Priletra.life.data.EntityClasses;
using Priletra.life.Resources;
using Directory = System.IO.Directory;

namespace Priletra.life;

public partial class KursmeldungenPage : BasePage
{
    #region LidPruefungMelden


    /// <summary>
    /// Reports the participants of the exam identified by Kurskennung, split into the funded and
    /// self-paying lists; only the Data of each list entry goes into the message arrays.
    /// </summary>
    void SendLidMelden(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        // A refresh continues an earlier transaction, so it needs that transaction's Kennung;
        // without this guard the control block would carry a null continuation id.
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        // Both participant lists are copied into arrays when the message is built, so later
        // changes to the view model lists do not alter this message.
        var Message = new LiDPruefungTeilnehmendeMelden(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
            pruefung = new()
            {
                kennung = ViewModel.Kurskennung
            },
            gefoerdert = ViewModel.Gefördert.Select(x => x.Data).ToArray(),
            selbstzahlend = ViewModel.Selbstzahlend.Select(x => x.Data).ToArray()
        };


        // No follow-up is needed after this message, so both callbacks are the empty handler.
        SendBamfMessage(Message, DoNothingAfterSend, DoNothingAfterSend);
    }

    #endregion

    #region LidStornieren


    /// <summary>
    /// Cancels the exam identified by Kurskennung; the message carries only the control block and
    /// that identifier.
    /// </summary>
    void SendLidStornieren(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        var Message = new LiDPruefungStornieren(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
            pruefung = new()
            {
                kennung = ViewModel.Kurskennung
            }
        };

        SendBamfMessage(Message, DoNothingAfterSend, DoNothingAfterSend);
    }

    /// <summary>
    /// Empty callback matching SendBamfMessage's callback signature, passed where a send needs no
    /// follow-up.
    /// </summary>
    void DoNothingAfterSend(OutputMessageBase obj, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    #endregion

    #region AbrechnungAbschnittMelden


    /// <summary>
    /// Sends billing data for one course section, after optionally narrowing the participants to
    /// the grid selection and checking that every sent participant has first-day attendance and
    /// that an IBAN is present; any failed check aborts without sending.
    /// </summary>
    void SendAbrechnungKursabschnitt(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        // The section identification, update data and billing data are taken from the view model
        // as they are; the participant filter below replaces only the teilnehmende array inside
        // that billing object.
        var Message = new AbrechnungAbschnittMelden(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
            kursabschnitt = ViewModel.KursabschnittIdentifikation,
            kursabschnittAktualisierung = ViewModel.KursabschnittAktualisierung,
            abrechnungsrelevanteKursabschnittsdaten = ViewModel.AbrechnungAbschnittDaten
        };


        // The choice is offered only when at least one participant is selected; with a null or
        // empty selection all participants are sent without asking.
        if (ViewModel.SelectedTn?.Any() == true)
        {
            const string lblAlle = "_Alle Tn";
            const string lblSelektion = "Aus_gewählte Tn";
            var res = Msg.Show("Kursmeldungen", "Tn-Auswahl",
                $"Sie haben in der Tn-Liste {ViewModel.SelectedTn.Count.SelectCaseNz("eine", "{}")} Tn ausgewählt.<br><br/>Sollen nur die ausgewählten oder alle Tn übermittelt werden?",
                new MsgCustomButtons(MsgButtons.YesNo, lblSelektion, lblAlle, "Abbre_chen"), MsgIcons.Question, MsgResult.Yes);
            // Yes keeps only the selected participants, No keeps all of them, and any other
            // result, such as the cancel button, leaves without sending.
            if (res == MsgResult.Yes)
            {
                //Selektierte Tn filtern
                var tn = Message.abrechnungsrelevanteKursabschnittsdaten.teilnehmende;
                // Matches by Aktenzeichen. With A, B and C in the billing data and only B
                // selected, the array becomes just B; a selected participant missing from the
                // billing data adds nothing.
                Message.abrechnungsrelevanteKursabschnittsdaten.teilnehmende = tn.Where(x => ViewModel.SelectedTn.Any(t => t.Aktenzeichen == x.identifikation.Aktenzeichen)).ToArray();
            }
            else if (res != MsgResult.No)
            {
                return;
            }
        }

        // Runs after the filter, so only participants that will be sent are checked. For A and C
        // lacking first-day attendance, the joined text is "A, C"; an empty string means all are
        // complete.
        var fehlendeAnwesenheitErsterTag = string.Join(", ", Message.abrechnungsrelevanteKursabschnittsdaten.teilnehmende.Where(x => x.anwesenheitErsterTag == null).Select(x => x.identifikation.Aktenzeichen));
        if (!string.IsNullOrEmpty(fehlendeAnwesenheitErsterTag))
        {
            Msg.Show("Kursmeldungen", "Tn-Anwesenheiten fehlen", $"Bei folgenden Tn fehlt mindestens die Anwesenheit am ersten Tag des Kursabschnitts:<br/>{fehlendeAnwesenheitErsterTag}<br/><br/>Diese Angabe ist jedoch abrechnungsrelevant und für die Übermittlung der Daten erforderlich. Wenn Sie nur bestimmte Tn senden möchten, wählen Sie diese vor dem Senden in der linken Spalte der Tn-Liste aus.<br/><br/>Der Vorgang wird abgebrochen.",
                MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
            return;
        }

        // A null, empty or whitespace-only IBAN stops the send.
        if (string.IsNullOrWhiteSpace(Message.abrechnungsrelevanteKursabschnittsdaten.iban))
        {
            Msg.Show("Kursmeldungen", "Fehlende Kontonummer", $"Beim Senden von Abrechnungsdaten ist eine IBAN für den Zahlungseingang erforderlich.<br/>Beachten Sie den Warnhinweis in den Kursmeldungen.<br/><br/>Der Vorgang wird abgebrochen.",
                MsgButtons.OK, MsgIcons.Warning, MsgResult.None);
            return;
        }

        // SuccessAbrechnung is the follow-up for this send; its body is empty.
        SendBamfMessage(Message, SuccessAbrechnung, DoNothingAfterSend);
    }

    #endregion

    #region ...

    /// <summary>
    /// Reports a course start or a section start or update. The message type depends on whether
    /// this is a course report and on the approval status of the selected section, and the course
    /// id and start data are placed into the matching fields.
    /// </summary>
    void SendKursbeginn(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        // A course report always uses KursbeginnMelden; otherwise an approved section gets
        // KursabschnittAktualisieren and any other section gets KursabschnittbeginnMelden.
        InputMessageBase message = ViewModel.IsKursmeldung ? new KursbeginnMelden(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
            : ViewModel.IstZugelassen(ViewModel.SelectedItem.Abschnitt.BamfZulassungsstatus) ? new KursabschnittAktualisieren(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
            : new KursabschnittbeginnMelden(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password);

        // These casts let the shared fields be set on the concrete type; only the cast matching
        // the type chosen above is non-null, and the else branches below rely on that.
        var k = message as KursbeginnMelden;
        var a = message as KursabschnittbeginnMelden;
        var u = message as KursabschnittAktualisieren;
        message.Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung);

        // The same course identification object is placed in whichever message type was built.
        var kurs = new Raldero.bamf.inge.Data.KursIdentifikation {kennung = ViewModel.Kurskennung};
        if (k != null) k.kurs = kurs;
        else if (u != null) u.kurs = kurs;
        else a.kurs = kurs;

        var kursabschnitt = ViewModel.Kursabschnittsbeginn;
        // For a course report the section start data is cast to the Kursbeginn type; the two
        // section messages take it unchanged.
        if (k != null) k.kursbeginn = (Raldero.bamf.inge.Data.Kursbeginn)kursabschnitt;
        else if (u != null) u.kursabschnitt = kursabschnitt;
        else a.kursabschnitt = kursabschnitt;

        // SuccessKursbeginn decides from the sent message which status to store.
        SendBamfMessage(message, SuccessKursbeginn, DoNothingAfterSend);
    }

    /// <summary>
    /// Empty follow-up for a billing send.
    /// </summary>
    void SuccessAbrechnung(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    /// <summary>
    /// After a start or update report, marks the course and the current section as approved. A
    /// section update that carries an early end then overrides the section status.
    /// </summary>
    void SuccessKursbeginn(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
        ViewModel.KursZulassungsstatus = BamfZulassungsstatus.Genehmigt;
        ViewModel.AktuelleAbschnittsstufe.BamfZulassungsstatus = (int)BamfZulassungsstatus.Genehmigt;

        // Only the two section message types carry a kursabschnitt; for KursbeginnMelden this
        // stays null.
        var kursabschnitt = (InputMessage as KursabschnittAktualisieren)?.kursabschnitt ?? 
                            (InputMessage as KursabschnittbeginnMelden)?.kursabschnitt;
        // Only an update with an early-end value changes the section again. "350" sets
        // Abgeschlossen, and any other value such as "351" sets Abgebrochen.
        if (InputMessage is KursabschnittAktualisieren && kursabschnitt?.vorzeitigesKursende != null)
        {
            if (kursabschnitt.vorzeitigesKursende == 350.ToString()) // regulär abgeschlossen
            {
                ViewModel.AktuelleAbschnittsstufe.BamfZulassungsstatus = (int)BamfZulassungsstatus.Abgeschlossen;
            }
            else
            {
                ViewModel.AktuelleAbschnittsstufe.BamfZulassungsstatus = (int)BamfZulassungsstatus.Abgebrochen;
            }
        }
    }

    /// <summary>
    /// Loads the response document of the finished transaction and shows it as the course
    /// information, titled with the course id.
    /// </summary>
    void SuccessKursauskunft(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
        // GetValueOrDefault turns a missing response id into 0.
        var File = BamfLib.GetFileByID(Transaktion.DokumentAntwortID.GetValueOrDefault(), false);
        DisplayKursplanAuskunft("Kursauskunft " + ViewModel.Kurskennung, File.ToStream(true, false, true), BamfDatentypen.Kursauskunft);
    }

    /// <summary>
    /// Compares the participant counts returned by BAMF with the view model's lists, then shows the
    /// response document like the course information.
    /// </summary>
    void SuccessLidAuskunft(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
        // The cast throws if the output message is any other type, so this callback fits only the
        // exam information request.
        var Auskunft = (LiDPruefungAuskunft)OutputMessage;
        CheckTn(Auskunft, ViewModel.Gefördert, ViewModel.Selbstzahlend);

        var File = BamfLib.GetFileByID(Transaktion.DokumentAntwortID.GetValueOrDefault(), false);
        DisplayKursplanAuskunft("Prüfungsauskunft " + ViewModel.Kurskennung, File.ToStream(true, false, true), BamfDatentypen.LiDPruefungAuskunft);
    }

    /// <summary>
    /// Warns about each mismatch in participant counts between the BAMF reply and the view model.
    /// Up to two dialogs can appear, one for self-paying and one for funded participants.
    /// </summary>
    void CheckTn(LiDPruefungAuskunft outputMessage, List<TeilnehmerIdentifikationViewModel> TnGefördert, List<PersonendatenSelbstzahlendViewModel> TnSelbstzahlend)
    {
        // Positive when the view model has more self-paying participants than BAMF, e.g. 5 local
        // and 3 from BAMF give 2; a missing BAMF array counts as 0.
        var diff1 = ViewModel.Selbstzahlend.Count - (outputMessage.auskunft.selbstzahlend?.Length ?? 0);
        // The sign is reversed from diff1: positive when BAMF lists more funded participants, e.g.
        // 4 from BAMF and 2 local give 2.
        var diff2 = (outputMessage.auskunft.gefoerdert?.Length ?? 0) - ViewModel.Gefördert.Count;

        if (diff1 > 0)
        {
            Msg.Show("BAMF-Schnittstelle", "Tn-Liste geändert", "Die Liste der selbstzahlenden Tn vom BAMF stimmt nicht mit der dieser Prüfung überein." +
            $"<br/>{diff1.SelectCaseNz("Ein selbstzahlender Tn wurde", "{} selbstzahlende Tn wurden")} entfernt und der Liste der geförderten Tn hinzugefügt." +
            $"<br/><br/>Passen Sie die Tn an, indem Sie den Kostenträger \"BAMF\" im Teilnahmeverlauf hinzufügen.");
        }
        if (diff1 < 0)
        {
            Msg.Show("BAMF-Schnittstelle", "Tn-Liste geändert", "Die Liste der selbstzahlenden Tn vom BAMF stimmt nicht mit der dieser Prüfung überein." +
            $"<br/>Es sind mehr selbstzahlende Tn vorhanden, als in dieser Prüfung angemeldet sind. Dies ist normalerweise darauf zurückzuführen, das Tn aus dieser Prüfung entfernt wurden, die Meldung an das BAMF aber noch aussteht." +
            $"<br/><br/>Melden Sie die aktuelle Tn-Liste mit der Funktion \"Tn melden\".");
        }
        if (diff2 > 0)
        {
            Msg.Show("BAMF-Schnittstelle", "Tn-Liste geändert", "Die Liste der geförderten Tn vom BAMF stimmt nicht mit der dieser Prüfung überein." +
            $"<br/>{diff2.SelectCaseNz("Ein geförderter Tn wurde", "{} geförderte Tn wurden")} hinzugefügt." +
            $"<br/><br/>Buchen Sie dei Tn, z.B. mit Hilfe der Tn-Auskunft in diese Prüfung ein, damit die Listen wieder übereinstimmen.");
        }
        // The negated count is used so the text shows a positive number, e.g. diff2 of -3 is shown
        // as 3.
        if (diff2 < 0)
        {
            Msg.Show("BAMF-Schnittstelle", "Tn-Liste geändert", "Die Liste der geförderten Tn vom BAMF stimmt nicht mit der dieser Prüfung überein." +
            $"<br/>{(-diff2).SelectCaseNz("Ein geförderter Tn wurde", "{} geförderte Tn wurden")} hinzugefügt." +
            $"<br/><br/>Buchen Sie dei Tn, z.B. mit Hilfe der Tn-Auskunft in diese Prüfung ein, damit die Listen wieder übereinstimmen.");
        }
    }

    void FailedKursplanErfassen(OutputMessageBase OutputMmessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    /// <summary>
    /// After a course plan is recorded, sets the order's status to Ungültig and stores the course
    /// id returned by BAMF as the order's BAMF course number.
    /// </summary>
    void SuccessKursplanerfassen(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
        ViewModel.Auftrag.InGeDaten.BamfZulassungsstatus = (int)BamfZulassungsstatus.Ungültig;

        Auftraege Auftrag = ViewModel.Auftrag;
        // The cast requires the reply to be the recording output type, whose kurs.kennung is the
        // new course id.
        MainModule.SetReferenzNr<Auftraege>(RefNrArten.Kursnummer_BAMF, Auftrag, ((Raldero.bamf.inge.OutputMessages.KursplanungErfassen)OutputMessage).kurs.kennung);
    }

    void FailedKursplanAktualisieren(OutputMessageBase OutputMmessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    void SuccessKursplanAktualisieren(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    void FailedKursplanStornieren(OutputMessageBase OutputMmessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
    }

    /// <summary>
    /// After a cancellation, sets the order status to Storniert and asks whether to clear the BAMF
    /// course and section numbers so the plan can be registered again as a new course.
    /// </summary>
    void SuccessKursplanStornieren(OutputMessageBase OutputMessage, InputMessageBase InputMessage, Transaktionen Transaktion)
    {
        ViewModel.Auftrag.InGeDaten.BamfZulassungsstatus = (int)BamfZulassungsstatus.Storniert;

        const string msg = "Der Kursplan wurde erfolgreich storniert.<br/><br/>" +
                           "Soll die Kursnummer <b>{0}</b> aus den Referenznummern dieses Kurses entfernt werden?<br/><br />" +
                           "Dies ermöglicht eine Anmeldung des Kursplans als neuen Kurs.";
        // The course number shown in the question is the transaction's Aktenzeichen; No and Cancel
        // both keep the reference numbers.
        if (Msg.Show("BAMF-Schnittstelle", "Kursplan storniert",
               string.Format(msg, Transaktion.Aktenzeichen), MsgButtons.YesNoCancel, MsgIcons.Question, MsgResult.Yes) == MsgResult.Yes)
        {
            // Kursnummer_BAMF löschen
            Auftraege Auftrag = ViewModel.Auftrag;
            // An empty string is written to both reference numbers to clear them.
            MainModule.SetReferenzNr<Auftraege>(RefNrArten.Kursnummer_BAMF, Auftrag, string.Empty);

            // Abschnitt_BAMF löschen
            MainModule.SetReferenzNr<Auftraege>(RefNrArten.Abschnitt_BAMF, Auftrag, string.Empty);
        }
    }

    /// <summary>
    /// Records a course plan. The late-recording reason is set only for a late recording, and
    /// nothing is sent when the view model has no course plan.
    /// </summary>
    void SendKursplanErfassen(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        var Message = new Raldero.bamf.inge.InputMessages.KursplanungErfassen(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung)
        };

        // The reason is sent as the enum's integer value in text form, e.g. a value of 2 becomes
        // "2".
        if (ViewModel.IsNachträglicheErfassung)
        {
            Message.grundNachtraeglichErfasst = ((int)ViewModel.NachträglicheErfassungGrund).ToString();
        }

        Message.kursplanung = ViewModel.Kursplanung;

        // Checked after the message is built, so a missing plan leaves silently with no message to
        // the user.
        if (Message.kursplanung == null)
        {
            return;
        }

        SendBamfMessage(Message, SuccessKursplanerfassen, FailedKursplanErfassen);

    }

    /// <summary>
    /// Updates the plan of the course identified by Kurskennung; as with recording, a null plan
    /// ends the method without sending.
    /// </summary>
    void SendKursplanAktualisieren(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        var Message = new KursplanungAktualisieren(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
            kurs = new()
            {
                kennung = ViewModel.Kurskennung
            },
            kursplanung = ViewModel.Kursplanung
        };

        if (Message.kursplanung == null)
        {
            return;
        }

        SendBamfMessage(Message, SuccessKursplanAktualisieren, FailedKursplanAktualisieren);
    }

    /// <summary>
    /// Builds the control block shared by every message here. User and client come from the page's
    /// ViewModel member, and the client name is "Traeger_" followed by the provider id.
    /// </summary>
    Raldero.bamf.inge.Data.Transaktionssteuerung GetTransaktionssteuerung(bool IsRefreshAsync, string OriginalTransaktionskennung)
    {
        // The validate-only flag comes straight from the client settings.
        var tx = new Raldero.bamf.inge.Data.Transaktionssteuerung()
        {
            Benutzer = ViewModel.Username,
            Mandant = "Traeger_" + ViewModel.Trägerkennung,
            NurValidieren = App.ClientDbSettings.EnableBamfOnlyValidation,
            NurSynchron = App.ClientDbSettings.EnableBamfOnlySynchron || IsRefreshAsync
        };

        // A refresh is always asynchronous and points to the transaction it continues, overriding
        // the value set above. With the synchronous-only setting on, a normal send gets true and a
        // refresh gets false.
        if (IsRefreshAsync)
        {
            tx.NurSynchron = false;
            tx.FortzusetzendeTransaktion = OriginalTransaktionskennung;
        }

        return tx;
    }

    /// <summary>
    /// Cancels the course plan identified by Kurskennung, always giving the Versehentlich reason as
    /// its integer value in text form.
    /// </summary>
    void SendKursplanStornieren(bool IsRefreshAsync, Transaktionen OriginalTransaction, KursmeldungenPageViewModel ViewModel)
    {
        if (IsRefreshAsync && OriginalTransaction == null)
        {
            throw new ArgumentException("Parameter OriginalTransaction can't be null, if IsRefreshAsync is true.");
        }

        var Message = new KursplanungStornieren(App.ClientDbSettings.EnableBamfTestEnvironment, ViewModel.Username, ViewModel.Password)
        {
            Transaktionssteuerung = GetTransaktionssteuerung(IsRefreshAsync, OriginalTransaction?.Kennung),
            kurs = new()
            {
                kennung = ViewModel.Kurskennung
            },
            grundStornierung = ((int)BamfKursplanStornoGründe.Versehentlich).ToString()
        };

        SendBamfMessage(Message, SuccessKursplanStornieren, FailedKursplanStornieren);
    }

    #endregion
}
