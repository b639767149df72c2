/*
 * Sends agency deregistration messages for a batch of participants and handles the wizard pages'
 * enter and leave events. createEmawMessages checks each inactive participant's old participation,
 * then picks one of three message builders by its Zuweisung value and hands the result to the
 * shared message handler. It does this on a background thread and marks the batch model as sent
 * back on the dispatcher. The page handlers react only to user navigation: on entering a page they
 * reset the model's NeueWerte and set defaults, and on leaving they cancel navigation when
 * required dates are missing or out of order. EmawAnmeldungKontakt moves the start of a waiting
 * stage to a given date.
 */
using Raldero.Components.Controls;
using Raldero.Components.Converters;
using Raldero.Components.Dialogs;
using Raldero.Components.Dropdown;
using Raldero.Components.Editors;
using Raldero.Components.Panels;
using Raldero.Components.Threading;
using Raldero.Components.Utils;
using Raldero.Components.Windows;
using Raldero.Components.Wizard;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Images;
using Priletra.life.Pages.Teilnehmer.TnVerlauf;
using Priletra.life.Reporting;
using Priletra.life.Types;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
namespace Priletra.life
{
    /// <summary>
    /// Wizard für die Bearbeitung und Einbuchung Tn bzw. Ziwsc-Maßnahmen (ab V3.x)
    /// 07.2016
    /// </summary>
    public partial class TnMassnahmeWizardWindow : ThemedWindow
    {
        #region Methoden EmawSpezifisch
        /// <summary>
        /// Erstellt die benötigten EMAW-Nachrichten (Abmeldung/Anmeldung)
        /// </summary>
        /// <param name="multiTnEditModel"></param>
        private void createEmawMessages(MultiTnEditModel multiTnEditModel)
        {
            // The first lambda runs off the UI thread and gets multiTnEditModel back as state. The
            // second runs on the dispatcher with the tuple the first returns, so both lambdas must
            // agree on Tuple<MultiTnEditModel, bool>.
            ThreadHelper.BeginAsyncThenDispatcher(
               state =>
               {
                   // One data context serves every settings read in the batch and is disposed when
                   // the worker lambda returns, early exits included.
                   using var db = ConnectionManager.NewDataContext();
                   MultiTnEditModel multiTnEditModel2 = (MultiTnEditModel)state;
                   bool returnResult = false;

                   // Only participants in InactiveTnsToEdit get messages. An early return stops
                   // the rest of the batch, but messages already sent for earlier participants
                   // stay sent.
                   foreach (TnEditModel tnEditModel in multiTnEditModel2.InactiveTnsToEdit)
                   {
                       // The partner-software setting is read again for each participant. If it is
                       // blank, the whole batch stops before anything is sent for the current
                       // participant.
                       string text = Einstellung.GetEinstellung(db, "EMAW.AustauschSoftware", "", EinstellungsParameter.Global, null);
                       if (string.IsNullOrWhiteSpace(text))
                       {
                           Msg.ShowAsync("Fehler", "Versendung von EMAW-Nachrichten nicht möglich", "Es ist keine Partnersoftware (AL oder BST) konfiguriert. Versendung von Emaw-Nachrichten nicht möglich",
                               MsgButtons.OK, MsgIcons.Exclamation);
                           return Tuple.Create(multiTnEditModel2, false);
                       }

                       // Every later step dereferences AlteTNV, so a participant without an old
                       // participation ends the batch here.
                       if (tnEditModel.AlteTNV == null)
                       {
                           Msg.ShowAsync("Fehler", "Versendung von EMAW-Nachrichten nicht möglich", $"Es ist keine alte Maßnahme für den TN {tnEditModel.TnFormatKurz} vorhanden", MsgButtons.OK, MsgIcons.Exclamation);
                           return Tuple.Create(multiTnEditModel2, false);
                       }
                       // FTNV is built only when it is missing, Art is not 14 and a Zuweisung is
                       // set. Building it reads AlteTNVStufe.ID, so the old stage must be present
                       // on this path.
                       if (tnEditModel.AlteTNV.FTNV == null && tnEditModel.AlteTNV.Art != 14 && tnEditModel.AlteTNV.Zuweisung != null)
                       {
                           ik.priletra mandant = new();
                           // For the Zuweisung values 27, 29, 25 and 5 no FTNV is mapped, so the
                           // check below shows its message for them.
                           if (tnEditModel.AlteTNV.Zuweisung is not (27 or 29 or 25 or 5))
                           {
                               tnEditModel.AlteTNV.FTNV = ControllingMapper.MapToFTNV(tnEditModel.AlteTNV, mandant, tnEditModel.AlteTNVStufe.ID);
                           }

                       }
                       // Repeats the condition from above after the mapping attempt. Unlike the
                       // other checks, this one only shows a message and does not leave the loop,
                       // so the participant is still processed.
                       if (tnEditModel.AlteTNV.FTNV == null && tnEditModel.AlteTNV.Art != 14 && tnEditModel.AlteTNV.Zuweisung != null)
                       {
                           Msg.ShowAsync("Fehler", "Versendung von EMAW-Nachrichten nicht möglich",
                               $"Es ist keine alte Maßnahme für den TN {tnEditModel.TnFormatKurz} vorhanden", MsgButtons.OK,
                               MsgIcons.Exclamation);

                           returnResult = false;
                       }

                       returnResult = false;

                       // The agency's assignment stands in no data part: without it no
                       // deregistration can be built, and the batch ends as the checks above end it.
                       if (tnEditModel.AlteTNV.Zuweisung == null)
                       {
                           Msg.ShowAsync("Fehler", "Versendung von EMAW-Nachrichten nicht möglich",
                               $"Für den TN {tnEditModel.TnFormatKurz} ist keine Zuweisung der Agentur vorhanden", MsgButtons.OK,
                               MsgIcons.Exclamation);
                           return Tuple.Create(multiTnEditModel2, false);
                       }

                       // Zuweisung 45 and 400 build the same acknowledgement message from the
                       // participation ID, a reason and a deregistration date. Every other value
                       // goes to the final branch.
                       if (tnEditModel.AlteTNV.Zuweisung == 45)
                       {
                           ArbAgentur.GetKenntnisnahmeVerfahrensinformationenData v = new ArbAgentur.GetKenntnisnahmeVerfahrensinformationenData();
                           v.TrVerlaufsID = tnEditModel.AlteTNV.ID;

                           // Rehapflicht is cast to int, so it must have a value here. A null
                           // reason (Art 14 or a non-zero Rehapflicht) makes continue skip this
                           // participant completely, including the transfer message further down.
                           string? abmbegruendung = GetZuweisungErledigt(tnEditModel.AlteTNV.Art, (int)tnEditModel.AlteTNV.Rehapflicht);
                           if (abmbegruendung == null)
                               continue;
                           // Falls back to today when no deregistration date was entered.
                           // Appending "T00:00:00" at the next step gives the form
                           // yyyy-MM-ddT00:00:00.
                           string? abmdatum = (tnEditModel.NeueWerte.EMAWAbgemeldetAm is not null ? ((DateTime)tnEditModel.NeueWerte.EMAWAbgemeldetAm).ToString("yyyy-MM-dd") : DateTime.Today.ToString("yyyy-MM-dd"));

                           v.VerlaufsAbmeldungsbegruendung = abmbegruendung;
                           v.AbmeldeDatum = abmdatum + "T00:00:00";
                           var svm = ArbAgentur.GetKenntnisnahmeVerfahrensinformationen(v);
                           // The contact is built from the old proposal, the old wishes and the
                           // contact source of the old participation. The VorgangsID is reached
                           // through null-conditionals, so a missing WVA passes null.
                           var x = EMAOrganisationManager.Instance.GetNachrichtenHandler().SendEmawMassnahme(

                           svm, null,
                               new WorkerFormKontakt(tnEditModel.AlteTerminvorschlag, tnEditModel.AlteWunschdaten, MigrationMapper.GetTnKontaktSrc(tnEditModel.AlteTNV)), KontaktReferenz.Abmeldung,
                               tnEditModel?.AlteTNV?.WVA?.VorgangsID, false);
                       }
                       else if (tnEditModel.AlteTNV.Zuweisung == 400)
                       {
                           ArbAgentur.GetKenntnisnahmeVerfahrensinformationenData v = new ArbAgentur.GetKenntnisnahmeVerfahrensinformationenData();
                           v.TrVerlaufsID = tnEditModel.AlteTNV.ID;

                           // Same reason rule as the Zuweisung 45 branch: a null reason skips this
                           // participant, including its transfer message.
                           string? abmbegruendung = GetZuweisungErledigt(tnEditModel.AlteTNV.Art, (int)tnEditModel.AlteTNV.Rehapflicht);
                           if (abmbegruendung == null)
                               continue;
                           // The 400 branch also falls back to today when no date is set.
                           string? abmdatum = (tnEditModel.NeueWerte.EMAWAbgemeldetAm is not null ? ((DateTime)tnEditModel.NeueWerte.EMAWAbgemeldetAm).ToString("yyyy-MM-dd") : DateTime.Today.ToString("yyyy-MM-dd"));

                           v.VerlaufsAbmeldungsbegruendung = abmbegruendung;
                           v.AbmeldeDatum = abmdatum + "T00:00:00";
                           var svm = ArbAgentur.GetKenntnisnahmeVerfahrensinformationen(v);
                           var x = EMAOrganisationManager.Instance.GetNachrichtenHandler().SendEmawMassnahme(

                           svm, null,
                               new WorkerFormKontakt(tnEditModel.AlteTerminvorschlag, tnEditModel.AlteWunschdaten, MigrationMapper.GetTnKontaktSrc(tnEditModel.AlteTNV)), KontaktReferenz.Abmeldung,
                               tnEditModel?.AlteTNV?.WVA?.VorgangsID, false);
                       }
                       else
                       {

                           // Any Zuweisung other than 45 and 400 ends up here and builds a
                           // submitted-measure message instead of an acknowledgement.
                           ArbAgentur.GetArmMassnahingSubmittedData q = new ArbAgentur.GetArmMassnahingSubmittedData();
                           q.TrVerlaufsID = tnEditModel.AlteTNV.ID;

                           //zur begründung die Verlaufsstatus
                           /*Verlaufsstatus:
                            * 01 - Beginn der Maßnahme (nur im Zusammenhang mit einer Zusage verwendbar, nicht bei Abmeldung)
                          02- Abbruch
                          03 - Planmäßige Beendigung
                          04 - Sonstige Abmeldung (mit Text in der Begründung)
                          05 - Verlagerung auf ein anderes Maßnahmenkonto (Maßnahmennehmerwechsel)
                          06 - vorzeitige Beendigung der Maßnahme in Folge der Aufnahme einer Erwerbstätigkeit oder sonstige Fortsetzung der Teilnahme
                           */
                           string? abmbegruendung = "";
                           // Only the first entry of EMAWAbbruchgruende is used. Tag "99" sends
                           // status 04 with the free-text reason; any other tag sends status 02
                           // with the reason's AGKennung.
                           if (tnEditModel.NeueWerte.EMAWAbbruchgruende.Count > 0)
                           {
                               var _EMAWAbbruchgruende = tnEditModel.NeueWerte.EMAWAbbruchgruende;
                               EMAWAbbruchgrund abbruchgrund = _EMAWAbbruchgruende[0];
                               if (abbruchgrund.Tag == "99")
                               {
                                   q.VerlaufsStatus = "04";
                                   abmbegruendung = tnEditModel.NeueWerte.EMAWAbbruchbegruendung;
                               }
                               else
                               {
                                   q.VerlaufsStatus = "02";
                                   abmbegruendung = abbruchgrund.AGKennung;
                               }
                           }
                           else
                           {
                               // With no reasons chosen, the message still goes out as status 04
                               // with the fixed text "Ohne Angabe".
                               q.VerlaufsStatus = "04";//Sonstige Abmeldung
                               abmbegruendung = "Ohne Angabe";
                           }

                           // Unlike the 45 and 400 branches there is no fallback to today here:
                           // without a set date, AbmeldeDatum gets only the "T00:00:00" suffix.
                           string? abmdatum = (tnEditModel.NeueWerte.EMAWAbgemeldetAm is not null ? ((DateTime)tnEditModel.NeueWerte.EMAWAbgemeldetAm).ToString("yyyy-MM-dd") : string.Empty);

                           q.VerlaufsAbmeldungsbegruendung = abmbegruendung;
                           q.AbmeldeDatum = abmdatum + "T00:00:00";
                           // Zuweisung is read with .Value; a participation without one ended the
                           // batch above.
                           int _zuweisung = tnEditModel.AlteTNV.Zuweisung.Value;
                           // The builder receives the Zuweisung value along with the filled data.
                           var svm = ArbAgentur.GetArmMassnahingSubmitted(q,
                                _zuweisung);

                           // Read for each participant in this branch only.
                           string? prodnetQuelle2 = Einstellung.GetEinstellung(db, Einstellung.Konstanten.EMAW.Namespace, Einstellung.Konstanten.EMAW.ProdnetQuelle,
                               EinstellungsParameter.Global, null);

                           // Any non-empty ProdnetQuelle setting turns into "X", which is passed
                           // as the last argument to the handler. An empty or missing setting
                           // passes an empty string.
                           string? notDelete = !string.IsNullOrEmpty(prodnetQuelle2) ? "X" : "";

                           var x = EMAOrganisationManager.Instance.GetNachrichtenHandler().SendEmawMassnahme(
                            svm, null,
                               new WorkerFormKontakt(tnEditModel.AlteTerminvorschlag, tnEditModel.AlteWunschdaten, MigrationMapper.GetTnKontaktSrc(tnEditModel.AlteTNV)),
                               KontaktReferenz.Abmeldung, tnEditModel?.AlteTNV?.WVA?.VorgangsID, false, notDelete);
                       }

                       // A second message with status 20 goes out only when the participant is
                       // being moved to the next law and the copy option is set. It follows the
                       // deregistration sent by whichever branch ran above.
                       if (tnEditModel.Modus == TnEditModus.MaßnahmeZumNächstenGesetzTransferieren && tnEditModel.MassnahmeZumNächstenGesetzKopieren)
                       {
                           //1er Zeile ;  1x TrVerlaufsID; 1x Maßnahmennummer; 1x Maßnahmetraegertnr; 1x betreuungsart; 1x massnahmeart; 1x Status; 1x anzahl_pers

                           ArbAgentur.GetParticipationSubmittedData p = new ArbAgentur.GetParticipationSubmittedData();
                           // Each field comes from the old participation, so these values describe
                           // the participation being ended.
                           p.TrVerlaufsID = tnEditModel.AlteTNV.ID;
                           /*number !
                             Pflichtfeld! Zu lange Nummern werden abgeschnitten*/
                           p.Massnahmenummer = tnEditModel.AlteTNV.Laufnr;
                           // Betreuung goes out as its ToString() text.
                           p.Betreuungsart = tnEditModel.AlteTNV.Betreuung.ToString();
                           p.Massnahmeart = tnEditModel.AlteTNV.Art;
                           // Each message covers one participant, so the count is 1 and the list
                           // below has one entry.
                           p.ParticipantCount = 1;
                           //Status 20 – Beendet
                           p.Status = "20";
                           List<ArbAgentur.ParticipantCount> list = new List<ArbAgentur.ParticipantCount>();
                           ArbAgentur.ParticipantCount pc = new ArbAgentur.ParticipantCount();
                           // The label is first name, comma and space, then last name: Vorname "A"
                           // and Nachname "B" give "A, B".
                           pc.Bezeichung = tnEditModel.Vorname + ", " + tnEditModel.Nachname;
                           list.Add(pc);
                           p.ListOfParticipantCount = list.ToArray();
                           var svp = ArbAgentur.GetParticipationSubmitted(p);
                           // Sent with KontaktReferenz.Informationsmitteilung instead of
                           // Abmeldung, using the same contact data as the deregistration.
                           var xx = EMAOrganisationManager.Instance.GetNachrichtenHandler().SendEmawMassnahme(
                                   svp, null,
                                new WorkerFormKontakt(tnEditModel.AlteTerminvorschlag, tnEditModel.AlteWunschdaten, MigrationMapper.GetTnKontaktSrc(tnEditModel.AlteTNV)),
                                KontaktReferenz.Informationsmitteilung, tnEditModel?.AlteTNV?.WVA?.VorgangsID, false);

                       }
                   }
                   // Reached after the loop has run through every participant without an early
                   // return.
                   return Tuple.Create(multiTnEditModel2, returnResult);

               },
               (result) =>
               {
                   // Unpacks the tuple the worker lambda returned. Item1 is the same batch model
                   // that was passed in as state.
                   var x2 = (Tuple<MultiTnEditModel, bool>)result;
                   MultiTnEditModel multiTnEditModel4 = x2.Item1;
                   if (x2.Item2 == false)
                   {
                       // Sets the flag on the dispatcher thread, where the model can be updated
                       // alongside the UI.
                       multiTnEditModel4.IsEmawSend = true;
                   }
               }, multiTnEditModel);



        }

        /// <summary>
        /// The agency's status for a finished assignment (03, planned end). None for Art 14 and for a
        /// participant with reha obligation, whom the carrier does not deregister.
        /// </summary>
        private static string? GetZuweisungErledigt(int Art, int Rehapflicht) => Art == 14 || Rehapflicht != 0 ? null : "03";

        /// <summary>
        /// Follows the FolgeVonID chain through TnvList and returns true as soon as it reaches an
        /// ID already recorded in the CirclePossibilityList field, and false when the chain ends.
        /// The field is not cleared here, so IDs left from an earlier call count as visited.
        /// Example: A points to B and B points to A; starting at A, the method adds B, then A, then
        /// finds B again and returns true.
        /// </summary>
        private bool CheckCirclePossibility(TnEditModel.tvdata AktTnv, TnEditModel.tvdata[] TnvList)
        {
            // When IDs repeat in TnvList, FirstOrDefault takes the first match. A FolgeVonID with
            // no match ends the chain.
            var FolgeTnva = TnvList.Where(x => x.ID == AktTnv.FolgeVonID).FirstOrDefault();

            if (FolgeTnva == null)
                return false;

            // The start element's own ID is never added, so a loop is found on the second visit of
            // its successor.
            if (CirclePossibilityList.Contains(FolgeTnva.ID))
                return true;
            CirclePossibilityList.Add(FolgeTnva.ID);
            return CheckCirclePossibility(FolgeTnva, TnvList);
        }


        #endregion


        #region WizardPage Events

        // Auswahl bearbeiten
        private void EinbuchenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // All page handlers test for UserClicked, so pages the wizard selects by itself leave
            // the model unchanged.
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                // Reset comes first because it would otherwise clear the defaults set after it.
                model.NeueWerte.Reset();
                model.NeueWerte.BetreuerID = MainModule.ActUser.UserId;
            }
        }

        // Umbuchung
        private void UmbuchenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                model.NeueWerte.Reset();
                if (model.AlteTNV != null)
                {
                    // The caretaker is the first responsibility with InternArt 1. Without one, an
                    // employee user becomes caretaker, and any other user type leaves BetreuerID
                    // null.
                    var zust = model.AlteTNV.Zustaendigkeiten.Where(z => z.Zustaendigkeit.InternArt == 1).FirstOrDefault();
                    model.NeueWerte.BetreuerID = zust?.MitarbeiterID ?? (MainModule.ActUser.Type == Raldero.connect.core.DataModels.UserType.Employee ? MainModule.ActUser.UserId : (int?)null);
                }
            }
        }

        // Fortsetzung
        private void FortsetzenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {

                // A batch model and a single model are prepared separately, with different
                // defaults.
                if (IsMultiTnWizardEditObject(DataContext))
                {
                    MultiTnEditModel multiTnEditModel = (MultiTnEditModel)DataContext;

                    multiTnEditModel.NeueWerte.Reset();

                    if (multiTnEditModel.HasInactivTn == true)
                    {
                        // EmawCheck2 is cleared only in MaßnahmeFortsetzen mode; in other modes it
                        // keeps its value.
                        if (multiTnEditModel.Modus == TnEditModus.MaßnahmeFortsetzen)
                            EmawCheck2.EditValue = false;
                        multiTnEditModel.NeueWerte.Unterbrechung = false;
                    }
                    else
                    {
                        multiTnEditModel.NeueWerte.Unterbrechung = true;
                        // Yesterday is the end of the interruption, so the continuation starts
                        // today, as set below.
                        multiTnEditModel.NeueWerte.Unterbrechungszeitraum.Bis = DateTime.Now.Date.AddDays(-1);
                    }


                    // Bis is yesterday on both paths, whether or not an interruption is set.
                    multiTnEditModel.NeueWerte.Unterbrechungszeitraum.Bis = DateTime.Now.Date.AddDays(-1);
                    multiTnEditModel.NeueWerte.Einstiegsdatum = DateTime.Now.Date;
                    multiTnEditModel.NeueWerte.StandortExtern = false;

                }
                else
                {
                    var model = (TnEditModel)DataContext;
                    model.NeueWerte.Reset();

                    // AlteTNV is dereferenced without a check, so the single-participant path
                    // needs an old participation.
                    if (model.AlteTNV.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv)
                    {
                        if (model.Modus == TnEditModus.MaßnahmeFortsetzen)
                            EmawCheck2.EditValue = false;
                        model.NeueWerte.Unterbrechung = false;
                        model.NeueWerte.Unterbrechungszeitraum.Von = null;
                    }
                    else
                    {
                        model.NeueWerte.Unterbrechung = true;
                        // The interruption starts the day after the old stage really ended, or
                        // stays null when that end is unknown. An old stage ending on day D gives
                        // an interruption from D+1 to yesterday.
                        model.NeueWerte.Unterbrechungszeitraum.Von = model.AlteTNVStufe.RealerZeitraum.Bis?.AddDays(1);
                        model.NeueWerte.Unterbrechungszeitraum.Bis = DateTime.Now.Date.AddDays(-1);
                    }


                    model.NeueWerte.Unterbrechungszeitraum.Bis = DateTime.Now.Date.AddDays(-1);
                    model.NeueWerte.Einstiegsdatum = DateTime.Now.Date;
                    // The planned end is the old period's end, or the funding period's end when
                    // the old period has none.
                    model.NeueWerte.GeplanterZeitraum.Bis = model.AlteTNV.Zeitraum.Bis ?? model.AlteTNV.FoerderZeitraum.Bis;
                    model.NeueWerte.StandortExtern = false;
                    //Standort von Alter Stufe übernehmen
                    model.NeueWerte.StandortID = model.AlteTNVStufe.StandortID;
                }
            }
        }


        // Stufenwechsel
        private void StufenWechselPage_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            // Setting e.Cancel keeps the wizard on this page, so the user must fix the input
            // before leaving.
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                if (model.NeueStufe == null)
                {
                    if (model.IsAsaPhaseI || string.IsNullOrWhiteSpace(model.NeueStufeName))
                    {
                        e.Cancel = true;
                        Msg.Show("Stufenwechsel", "aktive Stufe fehlt", "Bitte wählen Sie eine aktive Stufe aus.", MsgButtons.OK, MsgIcons.Exclamation);
                        return;
                    }
                }

                // The required date is read from NeueWerte.GeplanterZeitraum.Von.
                if (!model.NeueWerte.GeplanterZeitraum.Von.HasValue)
                {
                    e.Cancel = true;
                    Msg.Show("Stufenwechsel", "Ende der Stufe fehlt", "Bitte geben sie ein Enddatum für die bisherige Stufe an.", MsgButtons.OK, MsgIcons.Exclamation);
                    return;
                }
            }
        }


        // Beenden/Austritt
        private void BeendenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                model.NeueWerte.Reset();
            }
        }


        // AustrittAbbruch / AusstiegAbbruch
        private void AustrittAbbruchPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                // Reset first, then today as the default exit date.
                model.NeueWerte.Reset();
                model.NeueWerte.Ausstiegsdatum = DateTime.Now.Date;
            }
        }

        // AustrittAbbruch
        private void AustrittAbbruchPage_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                if (!model.NeueWerte.Ausstiegsdatum.HasValue)
                {
                    e.Cancel = true;
                    Msg.Show("Ausstieg", "Ausstiegsdatum fehlt", "Bitte geben sie ein Ausstiegsdatum an.", MsgButtons.OK, MsgIcons.Exclamation);
                    return;
                }
            }
        }

        // Austritt
        private void AustrittPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var tn = (TnEditModel)DataContext;
                // Checks the window's Modus, not the model's. In both rebooking modes NeueWerte is
                // not reset, so values entered earlier, such as the planned start, are kept.
                if (Modus is TnEditModus.MaßnahmeUmbuchen or TnEditModus.MaßnahmeUmbuchenOhneAustrittsdaten)
                {
                    // The exit is the day before the new planned start: a start on day D gives an
                    // exit on D-1. Without a planned start it is today.
                    tn.NeueWerte.Ausstiegsdatum = tn.NeueWerte.GeplanterZeitraum.Von == null ? DateTime.Now.Date : tn.NeueWerte.GeplanterZeitraum.Von.Value.AddDays(-1);
                }
                else
                {
                    tn.NeueWerte.Reset();
                    tn.NeueWerte.Ausstiegsdatum = DateTime.Now.Date;
                }

            }
        }

        // Austrittstag eingeben
        private void AustrittPage_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                if (!model.NeueWerte.Ausstiegsdatum.HasValue)
                {
                    e.Cancel = true;
                    Msg.Show("Ausstieg", "Ausstiegsdatum fehlt", "Bitte geben sie ein Ausstiegsdatum an.", MsgButtons.OK, MsgIcons.Exclamation);
                    return;
                }
            }
        }

        // AustrittBeenden
        private void AustrittBeendenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                model.NeueWerte.Reset();
                model.NeueWerte.Ausstiegsdatum = DateTime.Now.Date;
            }
        }

        // AustrittBeenden
        private void AustrittBeendenPage_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                if (!model.NeueWerte.Ausstiegsdatum.HasValue)
                {
                    e.Cancel = true;
                    Msg.Show("Ausstieg", "Ausstiegsdatum fehlt", "Bitte geben sie ein Ausstiegsdatum an.", MsgButtons.OK, MsgIcons.Exclamation);
                    return;
                }
            }
        }


        // Aussetzung
        private void AussetzenPage_Selected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                model.NeueWerte.Reset();
                // Coming from OnlyBeendenPage, the interruption option is hidden and off; from any
                // other page it is shown and on.
                if (e.OldSelectedPage == OnlyBeendenPage)
                {
                    model.NeueWerte.ShowUnterbrechung = false;
                    model.NeueWerte.Unterbrechung = false;
                }
                else
                {
                    model.NeueWerte.ShowUnterbrechung = true;
                    model.NeueWerte.Unterbrechung = true;
                }
                model.NeueWerte.Ausstiegsdatum = DateTime.Now.Date;
                // The interruption starts today and stays open-ended until a return date is given.
                model.NeueWerte.Unterbrechungszeitraum.Von = DateTime.Now.Date;
                model.NeueWerte.Unterbrechungszeitraum.Bis = null;
                model.NeueWerte.StandortExtern = true;
            }
        }

        // Aussetzung verlassen
        private void AussetzenPage_UnSelected(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                // An exit date is required only when no interruption is chosen, because only then
                // does the participant leave.
                if (model.NeueWerte.Unterbrechung == false)
                {
                    if (!model.NeueWerte.Ausstiegsdatum.HasValue)
                    {
                        e.Cancel = true;
                        Msg.Show("Ausstieg", "Ausstiegsdatum fehlt", "Bitte geben sie ein Ausstiegsdatum an.", MsgButtons.OK, MsgIcons.Exclamation);
                        return;
                    }
                }
            }
        }

        // Einbuchung wartet seit Check
        private void EinbuchenWartetSeitPage_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                // Defaults to today and the section name "Warteliste" each time the user enters
                // the page, replacing earlier input.
                model.NeueWerte.WartetSeit = DateTime.Now.Date;
                model.NeueWerte.WarteAbschnittsname = "Warteliste";
            }
        }

        // Einbuchung wartet seit Check
        private void EinbuchenWartetSeitPage_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                var nw = model.NeueWerte;
                // Missing planned dates are taken from the funding period. If the start is still
                // missing after that, the entry date is used, which may itself be null.
                if (!nw.GeplanterZeitraum.Von.HasValue)
                {
                    nw.GeplanterZeitraum.Von = nw.Förderzeitraum.Von;
                }
                if (!nw.GeplanterZeitraum.Bis.HasValue)
                {
                    nw.GeplanterZeitraum.Bis = nw.Förderzeitraum.Bis;
                }
                if (!nw.GeplanterZeitraum.Von.HasValue)
                {
                    nw.GeplanterZeitraum.Von = nw.Einstiegsdatum;
                }
                // The waiting date is checked after the planned dates are filled, so the order
                // check below compares against the filled start.
                if (!model.NeueWerte.WartetSeit.HasValue)
                {
                    Msg.Show("Fehlende Angaben", "Datum fehlt", "Geben Sie an, seit wann der Tn auf der Warteliste steht. Wenn dies unbekannt ist, kann i.d.R. das aktuelle Datum verwendet werden.", MsgButtons.OK, MsgIcons.Warning);
                    e.Cancel = true;
                    return;
                }
                if (model.NeueWerte.GeplanterZeitraum.Von.HasValue)
                {

                    // The waiting date must be strictly before the planned start. Equal dates are
                    // rejected, while a waiting date one day earlier passes.
                    if (model.NeueWerte.GeplanterZeitraum.Von.Value <= model.NeueWerte.WartetSeit.Value)
                    {
                        Msg.Show("Fehlende Angaben", "Fehlerhafte Datumsangaben", "Das Datum \"Wartet seit\" muss vor dem geplanten Einstiegsdatum liegen. Korrigieren Sie die Angabe oder den geplanten Durchführungszeitraum, in dem Sie auf \"Zurück\" klicken.", MsgButtons.OK, MsgIcons.Warning);
                        e.Cancel = true;

                    }
                }

            }
        }


        // Einbuchung aktiv Beginn Check
        private void EinbuchenAktivDatenPage_Selecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var model = (TnEditModel)DataContext;
                // The entry date defaults to today each time the page is entered.
                model.NeueWerte.Einstiegsdatum = DateTime.Now.Date;
            }
        }

        // Einbuchung aktiv Beginn Check
        private void EinbuchenAktivDatenPage_Unselecting(object sender, WizardSelectedPageChangeEventArgs e)
        {
            if ((e.SelectionFlags & WizardPageSelectionFlags.UserClicked) == WizardPageSelectionFlags.UserClicked)
            {
                var nw = ((TnEditModel)DataContext).NeueWerte;
                // Fills missing planned dates the same way as the waiting-list page. The start can
                // come from Einstiegsdatum before that date has been checked for a value.
                if (!nw.GeplanterZeitraum.Von.HasValue)
                {
                    nw.GeplanterZeitraum.Von = nw.Förderzeitraum.Von;
                }
                if (!nw.GeplanterZeitraum.Bis.HasValue)
                {
                    nw.GeplanterZeitraum.Bis = nw.Förderzeitraum.Bis;
                }
                if (!nw.GeplanterZeitraum.Von.HasValue)
                {
                    nw.GeplanterZeitraum.Von = nw.Einstiegsdatum;
                }
                if (!nw.Einstiegsdatum.HasValue)
                {
                    Msg.Show("Fehlende Angaben", "Datum fehlt", "Geben Sie an, wann der Tn mit der Maßnahme begonnen hat bzw. beginnen wird. I.d.R. ist das aktuelle Datum zu verwenden.", MsgButtons.OK, MsgIcons.Warning);
                    e.Cancel = true;
                    return;
                }
                if (nw.GeplanterZeitraum.Bis.HasValue)
                {

                    // The planned end may equal the entry date. Only an end strictly before the
                    // entry is rejected.
                    if (nw.GeplanterZeitraum.Bis.Value < nw.Einstiegsdatum.Value)
                    {
                        Msg.Show("Fehlende Angaben", "Fehlerhafte Datumsangaben", "Das Einstiegsdatum muss vor dem geplanten Ausstiegsdatum liegen. Korrigieren Sie die Angabe oder den geplanten Durchführungszeitraum, in dem Sie auf \"Zurück\" klicken.", MsgButtons.OK, MsgIcons.Warning);
                        e.Cancel = true;

                    }
                }
            }
        }
        #endregion

        /// <summary>
        /// Only acts when StatusWartet is true. Then it sets the real start of the earliest (lowest
        /// ID) non-deleted waiting stage of TV to WartetSeit. If no such stage exists nothing
        /// changes. The change is made on the entity loaded through db, and nothing here submits
        /// it, so saving is up to the owner of db.
        /// </summary>
        public static void EmawAnmeldungKontakt(QlDataContext db, Teilnahmeverlauf TV, bool StatusWartet, DateTime WartetSeit)
        {
            //Status Warteliste wird ggf. übergeben
            if (StatusWartet == true)
            {
                //bestehenden Wartezeitraum anpassen 
                var tvs = db.TeilnahmeverlaufsStufen.Where(s =>
                    s.TechDaten.Geloescht == false && s.TeilnahmeverlaufID == TV.ID &&
                    s.Status == (int)Raldero.Types.Enums.Teilnahmestatus.Wartet).OrderBy(s => s.ID).FirstOrDefault();

                if (tvs != null)
                {
                    tvs.RealerZeitraum.Von = WartetSeit;
                }

            }

        }
    }


}
