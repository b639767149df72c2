/*
 * Offers the BAMF messaging actions for the current course order. The action menu adapts to the
 * validity date of the BAMF interface version. Command availability depends on loading state,
 * view-model mode, the stored course identifier and error notes. On execution, the command's
 * string parameter is routed to confirmation dialogs and Send* calls. Only the billing message is
 * created straight away. Every other message is stored as AfterLoadCompletedAction and a forced
 * refresh is started, so it is meant to be built from reloaded data. The view model comes from the
 * XAML resources, and the same instance is passed to every dialog and Send call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Raldero.bamf.inge;
using Raldero.bamf.inge.Base;
using Raldero.bamf.inge.Data;
using Raldero.bamf.inge.InputMessages;
using Raldero.bamf.inge.OutputMessages;
using Raldero.Components.Controls;
using Raldero.Components.Dialogs;
using Raldero.Components.Extensions;
using Raldero.connect;
using Raldero.connect.Animations;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Infrastructure;
using Priletra.life.Pages.Auftragsbearbeitung.InGe;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.Meldungen;
using Priletra.life.Pages.Auftragsbearbeitung.InGe.ViewModels;
using Priletra.life.Types.Dialogs;
using Priletra.life.Types.Interfaces;
using Priletra.life.Vorlagen.Word;
using Priletra.Navigator;
using Priletra.relay.Model;

namespace Priletra.life
{
    /// <summary>
    /// Die Seite verwaltet die offiziellen Meldungen für das BAMF abseits der Tn-Verwaltung und Kursplanung
    /// </summary>
    public partial class KursmeldungenPage : BasePage
    {
        /// <summary>
        /// Shared state for the whole page (order, mode, selection, notes, course identifier). It
        /// is read by the CanExecute checks and passed unchanged into CreateBamfMessage, the edit
        /// dialog and every Send method.
        /// </summary>
        private readonly KursmeldungenPageViewModel ViewModel;
        /// <summary>
        /// Created once per page instance with the client database connection string and the
        /// internal library kind for BAMF transaction data.
        /// </summary>
        private readonly OnlineDokumentenBibliothek BamfLib;
        /// <summary>
        /// Holds the message creation that is pending until loading completes. Each
        /// BamfMessageCommandExecuted call other than billing replaces any earlier pending action,
        /// so only the last requested message is kept.
        /// </summary>
        private Action AfterLoadCompletedAction;

        /// <summary>
        /// Initialisiert die Seite
        /// </summary>
        public KursmeldungenPage()
        {
            // Must run before FindResource below, because the "ViewModel" resource is declared in
            // the page's XAML and does not exist before the component is initialized.
            InitializeComponent();

            PreviewKeyDown += KursmeldungenPreviewKeyDown;

            ViewModel = (KursmeldungenPageViewModel) FindResource("ViewModel");
            // The view model gets its back reference to this page here, before any command or
            // refresh can use it.
            ViewModel.Parent = this;
            BamfLib = new OnlineDokumentenBibliothek("BAMFlib_SendAnmeldung", MainModule.DbConnectionString, "[intern] bamf_(BAMF-Transaktionsdaten)", Raldero.Types.Enums.InterneBibliotheksarten.BamfTransaktionen);
        }

        /// <summary>
        /// Gibt den Titel der Seite zurück
        /// </summary>
        public static new string GetTitle() => "BAMF-Meldungen";

        /// <summary>
        /// Gibt die Zuständigkeitsart der Seite zurück
        /// </summary>
        /// <param name="Pagename">Seitenname</param>
        /// <param name="RightsGuard">Fange Fehler ab</param>
        /// <returns>Zuständigkeitsart</returns>
        public static new Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename = null, bool RightsGuard = true) =>
            Raldero.Types.Enums.PageRightZuständigkeitart.Auftrag;

        /// <summary>
        /// Gibt die Zuständigkeitsart der Seite zurück
        /// </summary>
        /// <param name="ChangeRights">Berechtigung darf nachträglich geändert werden</param>
        /// <returns>Zuständigkeitsart</returns>
        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights) =>
            Raldero.Types.Enums.PageRightZuständigkeitart.Auftrag;

        /// <summary>
        /// Wird aufgerufen, wenn die Seite aufgerufen wird
        /// </summary>
        public override void NavigatedTo(object[] Params)
        {
        }

        /// <summary>
        /// Eigene Menüpunkte für das Aktionsmenü prüfen
        /// </summary>
        protected override void ActivateActionMenu()
        {
            // The close entry is added first, so it leads the action menu in every environment.
            AddMenuItem(CloseAndSaveActionMenu, "Schließen", Icons.Close, false, IconColors.Default, IconColors.Red);

            // Looks up the interface version for the course information message, for the test or
            // productive environment depending on the client setting.
            var version = Raldero.bamf.inge.Version.GetVersion(App.ClientDbSettings.EnableBamfTestEnvironment, typeof(KursAuskunft));

            // Checks whether the validity date for the active environment has been reached. If the
            // version is null, the lifted comparison with null is false, so the else branch is
            // used. Example: productive mode with ValidFromProductive equal to today gives true,
            // so the newer course entries are shown.
            if ((!App.ClientDbSettings.EnableBamfTestEnvironment && version?.ValidFromProductive <= DateTime.Now.Date)
                || (App.ClientDbSettings.EnableBamfTestEnvironment && version?.ValidFromTest <= DateTime.Now.Date))
            {
                // Course information and site-change entries are both offered only when the
                // version is valid for the active environment.
                AddMenuItem(
                    BamfMessageCommand,
                    "KURSAUSKUNFT",
                    "Kursauskunft einholen",
                    "user-group-man-women-greyed-info-small");

                AddMenuItem(
                    BamfMessageCommand,
                    "KURSORTÄNDERUNG",
                    "Kursortänderungen melden",
                    "user-group-man-women-greyed-location-small",
                    false);
            }
            else
            {
                // Without a valid version the page falls back to the course planning information
                // entry instead.
                AddMenuItem(
                    BamfMessageCommand,
                    "KURSPLANAUSKUNFT",
                    "Kursplanungsauskunft einholen",
                    "planning-user-group-info-small");
            }

            // Both configuration entries share GotoBamfConfigCommand and are told apart only by
            // their parameter string.
            AddMenuItem(
                GotoBamfConfigCommand,
                "BAMFCONFIG",
                "Integrationskursdaten",
                "contract-internet-small");

            AddMenuItem(
                GotoBamfConfigCommand,
                "AUFTRAGCONFIG",
                "Auftragsdaten",
                "contract-small",
                false);

            // The transaction log is opened through BamfMessageCommand. Like every non-billing
            // message, it therefore goes through the forced refresh before navigating.
            AddMenuItem(
                BamfMessageCommand,
                "TRANSACTIONS",
                "Transaktionsprotokoll öffnen",
                "BAMF"
            );
        }

        /// <summary>
        /// Aktualisiert die Daten der Seite
        /// </summary>
        public override bool RefreshData(object Argument = null, bool ForceRefresh = false)
        {
            // Stores the identifier of the current selection in LastSelectedIdentifier before the
            // base refresh reloads data. This is skipped when nothing is selected or MenuItems is
            // empty.
            if (ViewModel?.SelectedItem != null && ViewModel.MenuItems.Any())
                ViewModel.LastSelectedIdentifier = ViewModel.SelectedItem.Identifier;

            // The forced refresh started by BamfMessageCommandExecuted ends up here after the
            // selection has been remembered.
            return base.RefreshData(Argument, ForceRefresh);
        }

        /// <summary>
        /// Prüft, ob die Seite schreibgeschützt ist
        /// </summary>
        public override bool IsReadOnly =>
             base.IsReadOnly || ViewModel?.Auftrag?.TechDaten.Archiviert == true;

        /// <summary>
        /// Gibt den Grund zurück, warum die Seite schreibgeschützt ist
        /// </summary>
        public override string ReadOnlyReason =>
             base.IsReadOnly ? base.ReadOnlyReason : Priletra.life.Resources.Strings.DieserAuftragWurdeArchiviert;

        /// <summary>
        /// Maps the parameter string to a page navigation. Any parameter other than the two handled
        /// here does nothing.
        /// </summary>
        private void GotoBamfConfigCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            switch (e.Parameter.ToString())
            {
                case "BAMFCONFIG":
                    // Navigates with an empty parameter array and the given tab title.
                    MainModule.NavigateTo(typeof(AuftraegeBearbeitenBamfPage), [], "BAMF-Kursdaten");
                    break;
                case "AUFTRAGCONFIG":
                    // Passes false as the only navigation parameter to the order edit page.
                    MainModule.NavigateTo(typeof(AuftraegeBearbeitenPage), [false], "Kurs bearbeiten");
                    break;
            }
        }

        /// <summary>
        /// The configuration entries are always enabled, independent of loading state or order
        /// data.
        /// </summary>
        private void GotoBamfConfigCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = true;
        }

        private void BamfMessageCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Base gate for every parameter: the page is not loading, a parameter is given and the
            // order has InGe data. The switch below only runs when this passes, so even
            // TRANSACTIONS needs the base conditions.
            e.CanExecute = !IsLoading && e.Parameter != null && ViewModel?.Auftrag?.InGeDaten != null;

            if (!e.CanExecute) return;

            switch (e.Parameter?.ToString())
            {
                // Course information and site changes require Kurs mode and a non-blank
                // Kurskennung in the view model.
                case "KURSAUSKUNFT": 
                case "KURSORTÄNDERUNG":
                    e.CanExecute = ViewModel.Mode == BamfMeldungenPageMode.Kurs &&
                        !string.IsNullOrWhiteSpace(ViewModel.Kurskennung);
                    break;
                // Exam information requires LiD mode and the same non-blank Kurskennung field.
                case "LIDAUSKUNFT":
                    e.CanExecute = ViewModel.Mode == BamfMeldungenPageMode.LiD &&
                        !string.IsNullOrWhiteSpace(ViewModel.Kurskennung);
                    break;
                // The transaction log needs only the base conditions.
                case "TRANSACTIONS":
                    e.CanExecute = true;
                    break;
                // Cancellation is enabled only when the selected item's action is KursplanUpdate
                // or KursplanNew. With no selection, both comparisons are false.
                case "KURSSTORNO":
                    e.CanExecute = ViewModel?.SelectedItem?.Action == BamfActionTypes.KursplanUpdate
                        || ViewModel?.SelectedItem?.Action == BamfActionTypes.KursplanNew; ;
                    break;
                // All other parameters, such as KURSPLANUNG, KURSBEGINN or the LiD messages, are
                // blocked while the notes contain error items.
                default:
                    e.CanExecute = !ViewModel.Notes.HasErrorItems;
                    break;
            }
        }

        private void BamfMessageCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The billing message is created immediately from the current data, without a refresh.
            if (e.Parameter is string text && text == "ABRECHNUNG_KURSABSCHNITT_MELDEN")
            {
                CreateBamfMessage(ViewModel, e.Parameter.ToString());
            }
            else
            {
                // The lambda captures e and reads its parameter only when the pending action runs,
                // after the refresh has been started below.
                AfterLoadCompletedAction = new Action(() =>
                {
                    CreateBamfMessage(ViewModel, e.Parameter.ToString());
                });

                // Forces the reload that the pending action waits for. RefreshData first stores
                // the current selection identifier.
                RefreshData(ForceRefresh: true);
            }
        }

        /// <summary>
        /// The parameter deliberately shares the field's name and shadows it. The shown callers
        /// pass the field itself, so both refer to the same instance.
        /// </summary>
        private void CreateBamfMessage(KursmeldungenPageViewModel ViewModel, string Parameter)
        {
            // Reads the course identifier first and falls back to the exam identifier when it is
            // blank. Example: a Kurskennung of "  " trims to empty, so the Prüfungskennung is used
            // instead.
            var refNr = MainModule.GetReferenzNr<Auftraege>(Raldero.Types.Enums.RefNrArten.Kurskennung, ViewModel.Auftrag)?.Trim();

            if (string.IsNullOrWhiteSpace(refNr))
                refNr = MainModule.GetReferenzNr<Auftraege>(Raldero.Types.Enums.RefNrArten.Prüfungskennung, ViewModel.Auftrag)?.Trim();

            // Parameter strings that match no case fall through without any message or dialog.
            switch (Parameter)
            {
                // Opens the transaction page with the order as its only parameter and a title
                // computed from the same parameter array.
                case "TRANSACTIONS": MainModule.NavigateTo(
                    typeof(BamfTransaktionenPage), 
                    [ViewModel.Auftrag], 
                    BamfTransaktionenPage.getTitle([ViewModel.Auftrag]));
                    break;
                case "KURSPLANUNG":

                    // A new course plan is sent when there is no reference number or the admission
                    // status is -10. Otherwise the existing plan is updated.
                    if (string.IsNullOrEmpty(refNr) || ViewModel.Auftrag.InGeDaten.BamfZulassungsstatus == -10)
                    {
                        // A complete execution period is required before a new plan. Without one,
                        // the warning is shown and nothing is sent.
                        if (!ViewModel.Auftrag.Zeitraum.IsValidTimespan)
                        {
                            Msg.Show(
                                "Kursplan erfassen",
                                "Ungültiger Durchführungszeitraum",
                                "Zu diesem Kurs ist der Durchführungszeitraum nicht oder nicht vollständig gesetzt." +
                                " Dies ist vor der Kursplanung erforderlich. Geben Sie den Zeitraum in den Auftragsstammdaten" +
                                " ein und senden Sie die Planung erneut.",
                                icon: MsgIcons.Warning);

                            return;
                        }

                        // Marks late capture when the start date is today or earlier. Example: Von
                        // equal to today gives true, Von tomorrow gives false. A null Von becomes
                        // DateTime.MinValue and also gives true.
                        ViewModel.IsNachträglicheErfassung = ViewModel.Auftrag.Zeitraum.Von.GetValueOrDefault().Date <= DateTime.Now.Date;

                        if (ViewModel.IsNachträglicheErfassung)
                        {
                            // The dialog size is set on the shared dialog settings right before
                            // the edit dialog opens, which edits the same view model instance.
                            Dialog.Settings.Height = 200;
                            Dialog.Settings.Width = 500;
                            var res = Dialog.ShowEditDialog(
                                "Kursplan erfassen", 
                                new KursplanErfassenParameterControl(), 
                                ViewModel);

                            // Cancelling the parameter dialog aborts the planning message
                            // entirely.
                            if (res == DialogResult.Cancel)
                                return;
                        }

                        // Reached directly for future start dates, or after the dialog was
                        // confirmed for late capture.
                        SendKursplanErfassen(false, null, ViewModel);
                    }
                    else
                        SendKursplanAktualisieren(false, null, ViewModel);
                    break;
                case "KURSSTORNO":
                    // Cancellation needs a stored reference number. Without one, a warning
                    // explains how to enter it, and the message is not sent.
                    if (string.IsNullOrEmpty(refNr))
                    {
                        Msg.Show(
                            "BAMF-Schnittstelle",
                            "Stornierung nicht möglich",
                            "Zu diesem Kurs ist keine Kursplankennung gespeichert. Ein Kursplan muss angemeldet sein," +
                            " bevor dieser storniert werden kann. Sofern die Kursplananmeldung bei einem anderen Träger" +
                            " oder auf anderem Wege durchgeführt wurde, geben Sie die Kursplankennung in den Referenznummern" +
                            " dieses Kurse ein. Senden Sie dann erst die Storno-Nachricht.",
                            icon: MsgIcons.Warning);

                        break;
                    }

                    // Once the admission status counts as admitted, the plan is no longer
                    // cancellable and only a warning is shown.
                    if (ViewModel.IstZugelassen(ViewModel.Auftrag.InGeDaten.BamfZulassungsstatus))
                    {
                        Msg.Show(
                            "BAMF-Schnittstelle",
                            "Stornierung nicht möglich",
                            "Zu diesem Kurs wurde bereits eine Kursbeginnmeldung gesendet. Daher ist die Kursplanung" +
                            " nicht mehr aktiv und kann nicht storniert werden." +
                            " Wenden Sie sich ggfs. an das BAMF.",
                            icon: MsgIcons.Warning);

                        break;
                    }

                    // The cancellation is sent only when the user answers Yes; No is the default
                    // button.
                    if (Msg.Show(
                        "BAMF-Schnittstelle",
                        "Kursplan stornieren",
                        "Ich bestätige, dass ich diesen dem BAMF bereits als geplant gemeldeten Kurs" +
                        " komplett stornieren möchte. Ich bin mir bewusst, dass nach der Stornierung die" +
                        " Übermittlung einer Kursbeginnmeldung für diesen Kurs nicht mehr möglich ist.",
                        MsgButtons.YesNo,
                        "BAMF_Logo",
                        MsgResult.No) == MsgResult.Yes)
                        SendKursplanStornieren(false, null, ViewModel);

                    break;
                case "KURSBEGINN":
                    // Sends the course start with whatever vorzeitigesKursende value the view
                    // model currently holds; this case does not set it.
                    SendKursbeginn(false, null, ViewModel);
                    break;
                case "KURSBEGINN_VORZEITIGES_ENDE_MELDEN":
                    // Sets the early-end code on the course section start before sending the same
                    // course start message.
                    ViewModel.Kursabschnittsbeginn.vorzeitigesKursende = "351";
                    SendKursbeginn(false, null, ViewModel);
                    break;
                case "KURSBEGINN_VORZEITIGES_ENDE_ANKÜNDIGUNG":
                    // Sets the other early-end code, then sends through the same SendKursbeginn
                    // path.
                    ViewModel.Kursabschnittsbeginn.vorzeitigesKursende = "350";
                    SendKursbeginn(false, null, ViewModel);
                    break;
                case "KURSAUSKUNFT":
                    // Because of the fallback above, the information request is also allowed when
                    // only an exam identifier is stored.
                    if (string.IsNullOrEmpty(refNr))
                    {
                        Msg.Show(
                            "BAMF-Schnittstelle",
                            "Kursauskunft nicht möglich",
                            "Zu diesem Kurs ist keine Kurskennung gespeichert. Diese ist erforderlich," +
                            " um eine Auskunft einholen zu können. Geben Sie die Kurskennung" +
                            " in den Referenznummern dieses Kurse ein.",
                            icon: MsgIcons.Warning);

                        break;
                    }

                    SendKursAuskunft(false, null, ViewModel);
                    break;
                case "LIDAUSKUNFT":
                    // Uses the same combined reference number check as the course information
                    // request.
                    if (string.IsNullOrEmpty(refNr))
                    {
                        Msg.Show(
                            "BAMF-Schnittstelle",
                            "Prüfungsauskunft nicht möglich",
                            "Zu dieser Prüfung ist keine Prüfungskennung gespeichert. Diese ist erforderlich," +
                            " um eine Auskunft einholen zu können. Melden Sie die Prüfung erst" +
                            " an oder geben Sie die Kennung als Kurskennung in den Referenznummern" +
                            " dieses Auftrags ein.",
                            icon: MsgIcons.Warning);

                        break;
                    }

                    SendLidAuskunft(false, null, ViewModel);
                    break;
                case "LIDERFASSEN":
                    // The exam is registered only after an explicit Yes; No is the default.
                    if (Msg.Show(
                        "BAMF-Schnittstelle",
                        "LiD-Prüfung erfassen",
                        "Im Folgenden wird die Prüfung an das BAMF gemeldet." +
                        "<br/><br/>Sie können danach bis zu 14 Tage vor dem Prüfungstermin Änderungen" +
                        " und Teilnehmende übermitteln." +
                        "<br /><br/>Achten Sie darauf, dass die übermittelte(n) E-Mail-Adresse(n) für" +
                        " Rückfragen oder andere Informationen zur Prüfung verwendet werden." +
                        "<br /><br/>Möchten Sie fortfahren?",
                        MsgButtons.YesNo,
                        MsgIcons.Info,
                        MsgResult.No) == MsgResult.Yes)
                        SendLidErfassen(false, null, ViewModel);
                    break;
                case "LIDAKTUALISIEREN":

                    // The exam update requires the same Yes confirmation, again with No as the
                    // default.
                    if (Msg.Show(
                                "BAMF-Schnittstelle",
                                "LiD-Prüfung aktualisieren",
                                "Im Folgenden werden die Prüfungsdaten erneut an das BAMF gemeldet.<br />" +
                                "<br/>Achten Sie darauf, dass die übermittelte(n) E-Mail-Adresse(n) für Rückfragen" +
                                " oder andere Informationen zur Prüfung verwendet werden." +
                                "<br /><br/>Möchten Sie fortfahren?",
                                 MsgButtons.YesNo,
                                 MsgIcons.Info,
                                 MsgResult.No) == MsgResult.Yes)
                        SendLidAktualisieren(false, null, ViewModel);

                    break;
                case "LIDMELDEN":
                    if (Msg.Show(
                                      "BAMF-Schnittstelle",
                                      "Tn zur LiD-Prüfung anmelden",
                                      "Im Folgenden werden die geförderten und selbstzahlenden Tn an das BAMF gemeldet." +
                                      "<br/>Dies können Sie bis zur 14-Tage-Frist so oft machen, wie dies notwendig ist." +
                                      "<br/><br/>Wenn Tn, die bereits gemeldet wurden, doch nicht teilnehmen," +
                                      " dürfen sie in der erneuten Meldung nicht mehr enthalten sein." +
                                      " Das können Sie z.B. dadurch bewirken, dass Sie den Teilnahmestatus" +
                                      " auf \"beendet\" oder \"abgebrochen\" ändern." +
                                      "<br/><br/>Möchten Sie fortfahren?",
                                       MsgButtons.YesNo,
                                       MsgIcons.Info,
                                       MsgResult.No) == MsgResult.Yes)
                    {
                        // Collects self-paying participants with a blank first name, so they can
                        // be listed for an extra confirmation.
                        var selbstZ = ViewModel.Selbstzahlend.Where(x => string.IsNullOrWhiteSpace(x.Tn.Name.Vorname)).ToArray();

                        // The second dialog appears only when such participants exist, because &&
                        // short-circuits. Cancel returns without sending; otherwise the
                        // participants are sent.
                        if (selbstZ.Any() && Msg.Show(
                            "BAMF-Schnittstelle",
                            "Unvollständige Tn-Namen",
                            "Bei folgend aufgeführten Selbstzahlern fehlt der Vorname." +
                            "<br/><br/>Bestätigen Sie, dass dieser wirklich nicht vorliegt und Sie die" +
                            " Meldung so an das BAMF senden möchten." +
                            "<br/><br/>" + string.Join("<br/>", selbstZ.Select(x => x.Tn.Name.ToString(NameType.NameFormat.VornameNachname))),
                            customButtons: new MsgCustomButtons(MsgButtons.OKCancel, Button1Content: "Bestätigt", Button2Content: "Abbruch"),
                            MsgIcon: MsgIcons.Info,
                            DefaultButton: MsgResult.Cancel) == MsgResult.Cancel)
                            return;
                        else
                            SendLidMelden(false, null, ViewModel);
                    }
                    break;
                case "LIDSTORNO":
                    // The exam cancellation uses the delete icon and sends only on Yes.
                    if (Msg.Show(
                                      "BAMF-Schnittstelle",
                                      "Prüfung stornieren",
                                      "Ich bestätige, dass ich diese dem BAMF bereits gemeldete Prüfung" +
                                      " stornieren möchte." +
                                      "<br/><br/>Dieser Vorgang kann nicht rückgängig gemacht werden.",
                                       MsgButtons.YesNo,
                                       MsgIcon: MsgIcons.Delete,
                                       DefaultButton: MsgResult.No) == MsgResult.Yes)
                        SendLidStornieren(false, null, ViewModel);
                    break;
                case "KURSORTÄNDERUNG":
                    // The site-change message takes no view model argument and is sent only after
                    // confirmation.
                    if (Msg.Show(
                                      "BAMF-Schnittstelle",
                                      "Kursortänderung melden",
                                      "Im Folgenden wird eine Meldung über Kursortänderungen an das BAMF übermittelt.<br/><br/>" +
                                      "In dieser Meldung werden alle <u>zukünftigen</u> Kursortänderungen innerhalb der <u>nächsten" +
                                      " 6 Monate</u> aufgenommen. Es wird auch eine Meldung erstellt, wenn keine Kursortänderungen" +
                                      " vorliegen.<br /><br/>" +
                                      "Möchten Sie fortfahren?",
                                       MsgButtons.YesNo,
                                       MsgIcons.Info,
                                       MsgResult.No) == MsgResult.Yes)
                        SendKursortÄnderungen();
                    break;
                case "ABRECHNUNG_KURSABSCHNITT_MELDEN":
                    // The mandatory declaration must be confirmed with Yes before billing data is
                    // sent. No is the default button.
                    if (Msg.Show(
                                     "BAMF-Schnittstelle",
                                     "Abrechnung Kursabschnitt melden",
                                     "Das BAMF schreibt vor, dass Sie vor dem Absenden der Abrechnungsdaten" +
                                     " folgenden Hinweis lesen und bestätigen:<br/><br/>Ich versichere, dass der" +
                                     " Kursabschnitt ordnungsgemäß nach der jeweils gültigen Fassung der" +
                                     " Abrechnungsrichtlinie durchgeführt wurde sowie alle Angaben wahrheitsgemäß" +
                                     " und vollständig sind. Die aktuell gültigen einschlägigen Vorschriften" +
                                     " (darunter Abrechnungsrichtlinie, Integrationskursverordnung, die Allgemeinen" +
                                     " Nebenbestimmungen zum Zulassungsbescheid sowie die Trägerrundschreiben," +
                                     " siehe BAMF-Homepage) habe ich zur Kenntnis genommen.<br/><br/>Ich versichere," +
                                     " dass nur Teilnehmende zur Abrechnung gebracht wurden, die innerhalb der ersten" +
                                     " 30 Unterrichtseinheiten in den Kursabschnitt eingestiegen sind.<br/><br/>" +
                                     "Im Falle der Geltendmachung einer Mindestvergütung versichere ich, dass die" +
                                     " entsprechende Genehmigung für die Mindestvergütung des vorliegenden Kurses" +
                                     " vorab von der zuständigen Regionalstelle erteilt wurde und die Voraussetzungen" +
                                     " gemäß der gültigen Abrechnungsrichtlinien insbesondere für die Mindestteilnehmerzahl" +
                                     " am ersten Kurstag erfüllt sind.<br/><br/>" +
                                     "Im Falle der Geltendmachung von Teamteaching versichere ich, dass die entsprechende" +
                                     " Genehmigung für das Teamteaching des vorliegenden Kursabschnitts von der zuständigen" +
                                     " Regionalstelle erteilt wurde und die Voraussetzungen gemäß der gültigen" +
                                     " Abrechnungsrichtlinien erfüllt sind.<br/><br/>" +
                                     "Ich verpflichte mich alle Kursunterlagen und Nachweise einschließlich der" +
                                     " Signaturlisten, welche den abgerechneten Kursabschnitt betreffen, 5 Jahre im" +
                                     " Original aufzubewahren und nach Aufforderung durch das BAMF unverzüglich zu" +
                                     " übersenden.<br/><br/>" +
                                     "Mir ist bekannt, dass unrichtige oder unvollständige" +
                                     " Angaben zum Widerruf oder zur Rücknahme der Kursabschnittsabrechnung führen" +
                                     " können.<br/><br/>Mir ist bewusst, dass bei fehlerhaften Angaben zur Bankverbindung," +
                                     " welche zu Auszahlungen an einen falschen Empfänger führen und nicht" +
                                     " wiederbeschafft werden können, sich das BAMF Schadenersatzforderungen" +
                                     " mindestens in Höhe des Überweisungsbetrages vorbehält." +
                                     "<br /><br/>" +
                                     "Möchten Sie dies bestätigen und die Nachricht senden?",
                                      MsgButtons.YesNo,
                                      "BAMF_Logo-warning",
                                      MsgResult.No) == MsgResult.Yes)
                        SendAbrechnungKursabschnitt(false, null, ViewModel);
                    break;
            }
        }
    }
}
