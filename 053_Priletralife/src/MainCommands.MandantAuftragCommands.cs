/*
 * Turns ribbon and menu commands into navigation: most handlers open a page through
 * MainWindow.PageManager or NavigationProvider, passing an argument array and a tab title. Several
 * handlers switch on the string form of e.Parameter, so one command can reach many pages by key.
 * AuftragCommandCanExecute enables those same keys from the active Auftrag held in
 * AuftragContainer, and AuftragCommandExecuted reads that container again for AktivAuftragID. The
 * creation wizards close the application menu, show a modal dialog, and act only when ShowDialog
 * returns true. The mini-toolbar handlers raise global events through MainModule instead of
 * opening pages, and all handlers share state only through these static members.
 */
using BrowserPage = Priletra.life.Controls.Browser.Views.BrowserPage;
using AsaContingentPage = Priletra.life.Content.Auftrag.AsA.Kontingente.Views.AsaContingentPage;
using System;
using System.Collections.Generic;
using System.Web;
using System.Windows;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Ribbon;
using NLog;
using Priletra.ai.Desktop;
using Priletra.connect.core;
using Priletra.emaw.Core;
using Priletra.Infrastructure;
using Priletra.life.Content.Auftrag.Agh;
using Priletra.life.Content.Auftrag.Akquise;
using Priletra.life.Content.Auftrag.AsAflex.Kontingent;
using Priletra.life.Content.Auftrag.InGe;
using Priletra.life.Content.Auftrag.Stammdaten;
using Priletra.life.Content.Club.Views;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Seltania.Vorgänge;
using Priletra.life.Content.Orga.Aufgaben;
using Priletra.life.Content.SdKontakt;
using Priletra.life.Content.IxraLix;
using Priletra.life.Content.TextPools;
using Priletra.life.Contracts;
using Priletra.life.data.EntityClasses;
using Priletra.life.Documents;
using Priletra.life.Emaw;
using Priletra.life.Fristen;
using Priletra.life.Identity;
using Priletra.life.Infrastructure.ExceptionHandling;
using Priletra.life.Infrastructure.Sepa;
using Priletra.life.Kern;
using Priletra.life.Managers.Session;
using Priletra.life.Navigation;
using Priletra.life.Trf;
using Priletra.life.Types;
using Priletra.life.Utilities.Converters;
using Priletra.Navigator;
using Raldero.Components.Dialogs;
using Raldero.Components.Library;
using Ql.Trace.Component;

namespace Priletra.life
{
    public static partial class MainCommands
    {
        #region Mandant

        static void MandantStammdatenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(IxraLixPage), null, "Stammdaten: Mandant");
        }

        static void MandantPersonalCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The page gets an empty int list and false, in that order.
            MainWindow.PageManager.OpenPage(typeof(MitarbeiterPage), new object[] { new List<int> { }, false }, "Mitarbeiter");
        }

        static void OrgaCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(OrgaPage), new object[] { false }, "Organisationsstruktur");
        }

        static void FallCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(FällePage), Array.Empty<object>(), "Fälle");
        }

        static void TeilnehmerCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Only false is passed here; the Auftrag-bound participant view in
            // AuftragCommandExecuted passes the active Auftrag ID and true instead.
            MainWindow.PageManager.OpenPage(typeof(TeilnehmerPage), new object[] { false }, "Teilnehmer");
        }

        static void AdressenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Opens the contacts page with ModalModus.None and true, unlike the wizard flow below,
            // which opens SdKontaktPage for a single contact.
            MainWindow.PageManager.OpenPage(typeof(KontaktePage), new object[] { KontaktePage.ModalModus.None, true }, "Kontakte");
        }

        static void AuftraegeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // MultiSelection is passed so the Auftrag list opens in its multi-selection mode.
            MainWindow.PageManager.OpenPage(typeof(AuftraegePage), new object[] { SelectionModes.MultiSelection }, "Aufträge/Maßnahmen");
        }

        static void MandantCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // A null Parameter gives a null key, and a null key matches no case, so the handler
            // then does nothing; any other unknown key also falls through silently.
            string key=e.Parameter?.ToString();
            switch (key) {
                case "PriletraLifeOnline":
                {
                    // The embedded app name goes through HtmlEncode before it is appended as the
                    // query value; for this name, made only of letters and a dot, the text is
                    // unchanged.
                    string formUrl = "https://app.portal.example?EmbeddedApp=" + HttpUtility.HtmlEncode("Priletra.life");
                    // This goes through NavigationProvider rather than PageManager, with the
                    // default NewTabOption, the built address and two true flags.
                    NavigationProvider.NavigateToPage<BrowserPage>("Priletra.life Online", default(PageManager.NewTabOption), formUrl, true, true);
                    break;
                }
                case "KURSNET":
                    MainWindow.PageManager.OpenPage(typeof(KursnetPage), Array.Empty<object>(), "KURSNET");
                    break;
            }
        }
        #endregion

        #region Auftrag

        static void AuftragCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            // Keys are matched exactly and case-sensitively, so "edit" or " EDIT" opens nothing;
            // the set of keys must stay in line with AuftragCommandCanExecute.
            switch (e.Parameter?.ToString()) {
                case "EDIT":
                    MainWindow.PageManager.OpenPage(typeof(AuftraegeBearbeitenPage), new object[] { false }, AuftraegeBearbeitenPage.GetTitle);
                    break;
                case "TN":
                    // The active Auftrag ID is read at execution time, which CanExecute allows
                    // only when AuftragContainer.HasAuftrag is true and the Auftrag is not
                    // archived.
                    MainWindow.PageManager.OpenPage(typeof(TeilnehmerPage), new object[] { AuftragContainer.AktivAuftragID, true }, TeilnehmerPage.AuftragTitel);
                    break;
                case "BAMFCONFIG":
                    MainWindow.PageManager.OpenPage(typeof(AuftraegeBearbeitenBamfPage), Array.Empty<object>(), "BAMF-Kursdaten");
                    break;
                case "BAMFSEND":
                    MainWindow.PageManager.OpenPage(typeof(KursmeldungenPage), Array.Empty<object>(), "BAMF-Meldungen");
                    break;
                case "BAMFTRANS":
                    // The Auftrag mode restricts the transactions page to the Auftrag context, and
                    // the title comes from the page itself.
                    MainWindow.PageManager.OpenPage(typeof(BamfTransaktionenPage), new object[] { BamfTransaktionenModus.Auftrag }, BamfTransaktionenPage.getTitle());
                    break;
                case "BAMFDTZSEND":
                    MainWindow.PageManager.OpenPage(typeof(BamfSprachtestMeldenPage), Array.Empty<object>(), "BAMF-Meldung des Sprachtests");
                    break;
                case "AGHRECHNUNG":
                    MainWindow.PageManager.OpenPage(typeof(AGHMonatsabrechnungsPage), Array.Empty<object>(), "AGH-Monatsabrechnung");
                    break;
                case "BERICHTE":
                    MainWindow.PageManager.OpenPage(typeof(AuftragFormularePage), Array.Empty<object>(), AuftragFormularePage.getTitle());
                    break;
                case "CHANGES":
                    // The same flag, true, goes to the page and to GetTitle, so the title matches
                    // the mode the page opens in.
                    MainWindow.PageManager.OpenPage(typeof(ChangesOverviewPage), new object[] { true }, ChangesOverviewPage.GetTitle(true));
                    break;
                case "TNAKQUISE":
                    MainWindow.PageManager.OpenPage(typeof(AkquisePage), Array.Empty<object>(), "Tn-Akquise");
                    break;
                case "KURS":
                    // The course book receives only the active Auftrag ID, so it reflects
                    // whichever Auftrag is active when the command runs.
                    MainWindow.PageManager.OpenPage(typeof(KurseUnterrichtePage), new object[] { AuftragContainer.AktivAuftragID }, "Kursbuch (Auftrag)");
                    break;
                case "KURSNET":
                    MainWindow.PageManager.OpenPage(typeof(AuftraegeKursnetPage), Array.Empty<object>(), "KURSNET");
                    break;
                case "DEUFÖVCONFIG":
                    // These last two keys use NavigationProvider with a generic page type instead
                    // of PageManager.OpenPage with an argument array.
                    NavigationProvider.NavigateToPage<AuftragDeuFövConfigPage>(AuftragDeuFövConfigPage.GetTitle());
                    break;
                case "ASAKONTINGENT":
                    NavigationProvider.NavigateToPage<AsaContingentPage>(AsaContingentPage.GetTitle());
                    break;
            }
        }

        static void AuftragCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e) {
            // Starting from false means any key not listed below, a null key, or a missing active
            // Auftrag leaves the command disabled.
            e.CanExecute=false;
            // This check comes first because every case below dereferences AktivAuftrag.TechDaten
            // without a null check.
            if (AuftragContainer.HasAuftrag) {
                switch (e.Parameter?.ToString()) {
                    case "EDIT":
                    case "KURSNET":
                        // Editing and the course listing stay available even for an archived
                        // Auftrag.
                        e.CanExecute=true;
                        break;
                    case "KURS":
                    case "CHANGES":
                    case "AUFTRAG":
                    case "CONFIG":
                    case "TN":
                    case "TNAKQUISE":
                    case "ASAKONTINGENT":
                        // Every key in this group follows only the archive flag: an archived
                        // Auftrag disables them, and any other Auftrag enables them.
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert;
                        break;
                    case "BAMFTRANS":
                    case "BAMFCONFIG":
                    case "BAMFSEND":
                        // Konfig may be null; comparing the nullable result with true turns a null
                        // Konfig into false, so the command is disabled rather than failing.
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert && AuftragContainer.AktivAuftrag.Konfig?.IsInGeActive==true;
                        break;
                    case "DEUFÖVCONFIG":
                        // The type abbreviation must equal "DeuFöV" exactly, including the umlaut
                        // and casing.
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert && AuftragContainer.AktivAuftragTypKürzel=="DeuFöV";
                        break;
                    case "BAMFDTZSEND":
                        // Enabled for two abbreviations only: an unarchived Auftrag of type "DTZ"
                        // or "IntK" enables it, while any other type disables it.
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert && (AuftragContainer.AktivAuftragTypKürzel=="DTZ" || AuftragContainer.AktivAuftragTypKürzel=="IntK");
                        break;
                    case "BERICHTE":
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert;
                        break;
                    case "AGHRECHNUNG":
                        e.CanExecute=!AuftragContainer.AktivAuftrag.TechDaten.Archiviert;
                        break;
                }
            }
        }
        #endregion

        #region Postfach

        static void PostfachCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MessengerPage), null, "Postfach");
        }

        static void EPostfachCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // A null Parameter short-circuits the whole chain to a null key; otherwise the key is
            // trimmed and lower-cased, so " INBOX " and "inbox" are treated alike.
            string key=e.Parameter?.ToString().Trim().ToLower();
            OpenEmaw<emawPostfachPage>(key);
        }

        static void EPostfachCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            // Only a string parameter enables the command, which makes the Trim and ToLower chain
            // in the handler above safe to run on a present value.
            e.CanExecute=MainWindow.IsLoggedIn && e.Parameter is string;
        }
        #endregion


        static void KalenderCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(SchedulerPage), null, "Terminkalender");
        }

        #region Erweitert

        static void AufgabenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            MainWindow.PageManager.OpenPage(typeof(AufgabenPage), new object[] { AufgabenPageModes.Customer }, "Aufgaben");
        }

        static void FristenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            var parameters=e.Parameter;
            // The as-cast yields null for a null Parameter or for any value that is not a boxed
            // FristenPageModes, and in that case nothing opens.
            var temp=parameters as FristenPageModes?;
            if (temp != null) {
                switch (temp) {
                    case FristenPageModes.Project:
                        // The original boxed mode is forwarded to the page, so the three cases
                        // differ only in the tab title.
                        MainWindow.PageManager.OpenPage(typeof(Fristen.FristenPage),new object[] { e.Parameter },"Fristen zum Auftrag");
                        break;
                    case FristenPageModes.User:
                        MainWindow.PageManager.OpenPage(typeof(Fristen.FristenPage),new object[] { e.Parameter },"Fristen des Benutzers");
                        break;
                    case FristenPageModes.Tn:
                        MainWindow.PageManager.OpenPage(typeof(Fristen.FristenPage),new object[] { e.Parameter },"Fristen zur Tn");
                        break;
                }
            }
        }

        static void ReisenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ReisenPage), null, ReisenPage.getTitle());
        }

        static void SignaturenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            MainWindow.PageManager.OpenPage(typeof(ZertifikatePage), null, "Benutzerzertifikat");
        }

        static void TermObjectsCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            MainWindow.PageManager.OpenPage(typeof(Content.Orga.TextbausteinePage), null, "Textbausteine");
        }
        #endregion

        #region Entwicklung

        static void ControlPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
        }
        #endregion

        #region Details

        static void AnwendungBeendenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            App.ShutdownApplication(true, false);
        }
        #endregion

        #region Neu

        static void NeuerTeilnehmerCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            // A Parameter that is not a Type throws InvalidCastException here, while a null
            // Parameter passes the cast and then reaches the final else.
            Type type = (Type)e.Parameter;
            NeuerTeilnehmerWizardWindow wizard;
            // Each branch hands the wizard the same type it matched, so the chain only serves to
            // reject types other than these four.
            if (type == typeof(Teilnehmer))
                wizard = new NeuerTeilnehmerWizardWindow(typeof(Teilnehmer), null);
            else if (type == typeof(Mitarbeiter))
                wizard = new NeuerTeilnehmerWizardWindow(typeof(Mitarbeiter), null);
            else if (type == typeof(Mitglieder))
                wizard = new NeuerTeilnehmerWizardWindow(typeof(Mitglieder), null);
            else if (type == typeof(Fälle))
                wizard = new NeuerTeilnehmerWizardWindow(typeof(Fälle), null);
            else throw new Exception("e.Parameter must be type Teilnehmer, Mitarbeiter, Fälle or Mitglieder");

            // A false or null dialog result leaves both Parent flags untouched.
            if (wizard.ShowDialog(false)==true) {
                // An indeterminate checkbox (null) counts as unchecked.
                Parent.TeilnahmeWizardAfterTnLoading = wizard.BuchenCheckBox.IsChecked.GetValueOrDefault();
                // Without an active group no participant is opened, and the flag set above is
                // reset to false.
                if (MainModule.ActiveGroupId != null) {
                    // Open returns a nullable bool; only an explicit false triggers selecting the
                    // active participant in the filter, while true or null does nothing further.
                    bool? tnLoaded = MainModule.TeilnehmerOperations.Open(wizard.NewTn.ID);
                    if (tnLoaded == false) {
                        App.MainWindow.TnFilter.SelectActTeilnehmer();
                    }
                } else {
                    Parent.TeilnahmeWizardAfterTnLoading = false;
                }
                // This is set after every successful wizard run, whether or not a group was
                // active.
                Parent.NeuerTeilnehmerAngelegt=true;
            }
        }

        static void TeilnehmerauskunftCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            MainWindow.CloseApplicationMenu();
            // The wizard is built from the participant currently returned by GetActive, and its
            // dialog result is ignored.
            new TeilnehmerAuskunftWizard(MainModule.TeilnehmerOperations.GetActive()).ShowDialog(false);
        }

        static void VorgängePageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            MainWindow.PageManager.OpenPage(typeof(VorgängePage), null, "Vorgänge");
        }

        static void TelefonjournalPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) {
            MainWindow.PageManager.OpenPage(typeof(TelefonjournalPage), null, "Telefonjournal");
        }

        #endregion

        #region Berichte

        static void QMStatistikPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(QMStatistikPage), null, "QM-Statistiken");
        }
        #endregion

        #region SL Verträge

        static void VerträgePageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(VerträgePage), null, "Verträge");
        }
        #endregion

        #region Datenbanken

        static void DatenbankenPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(DatenbankenPage), null, "Datenbestände");
        }

        static void UpdatesPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(UpdatesPage), null, "Updates");
        }

        static void AktivierungenPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(AktivierungenPage), null, "Aktivierungen");
        }

        static void TRFPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TRFRoutingPage), null, "TRF-Routing");
        }

        static void KundenStatistikPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(KundenStatistikPage), null, "KundenStatistiken");
        }

        static void EreignissePageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EreignissePage), null, "EMAW-Ereignisse");
        }

        static void BestandsPageCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BestandsPage), null, "EMAW-Bestandsliste");
        }
        #endregion

        #region Mitglieder

        static void MitgliederCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MitgliederPage),new object[] { false }, "Mitglieder");
        }

        static void MitgliederFunktionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MemberRolePage), null, "Funktionen");
        }

        static void MitgliedschaftenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(MitgliedschaftenPage), null, "Mitgliedschaften");
        }
        #endregion

        #region Beiträge
        static void BeitragsstrukturCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BeiträgePage), null, "Mitgliedsbeiträge");
        }
        #endregion

        #region Haushalt
        static void HaushaltCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(HaushaltsplanungPage), null, "Haushaltsplanung");
        }
        #endregion

        static void NeuerMandantCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            NeuerMandantWizardWindow wizard = new NeuerMandantWizardWindow(NeuerMandantWizardWindow.NeuerMandantModes.Auswahl);
            if (wizard.ShowDialog(false)==true) {
                string message="Der neue Mandant wurde erfolgreich erzeugt.<br/><br/>"
                              +"Um sich bei diesem Mandanten anzumelden, melden Sie sich ab und wählen Sie bei der erneuten Anmeldung den Mandanten aus.";
                // Ok2 shows two buttons labelled for logging out now or later.
                var buttons = new MsgCustomButtons(MsgButtons.Ok2, "Jetzt abmelden", "Später abmelden");
                var result = Msg.Show("Mandantenmanager", "Mandant erstellt", message, buttons, MsgIcons.None);
                // Only the "log out now" result ends the session; the other button or closing the
                // dialog keeps the user logged in.
                if (result == MsgResult.Ok)
                    IdentityManager.Logout(LockReason.UserInitiated);
            }
        }

        static void NeuerAuftragCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            NeuerAuftragWizardWindow wizard = new NeuerAuftragWizardWindow();
            // The Auftrag list is marked for reload only when the wizard completed, so a cancelled
            // wizard leaves it as it was.
            if (wizard.ShowDialog(false)==true)
                BasePage.MustReload(typeof(AuftraegePage));
        }

        static void NeuerKontaktCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            NeuerKontaktWizardWindow wizard = new NeuerKontaktWizardWindow(null);
            if (wizard.ShowDialog(false) == true)
            {
                MsgCustomButtons buttons1;
                MsgResult result1;
                string message="Der neue Kontakt wurde gespeichert und steht nun im Adressbuch zur Verfügung.<br /><br />"
                              +"Wenn Sie weitere Daten zu diesem Kontakt erfassen möchten, klicken Sie auf \"Kontakt bearbeiten\".";
                buttons1=new MsgCustomButtons() {
                    MsgButtons = MsgButtons.YesNo,
                    Button1Content = "Kontakt bearbeiten",
                    Button2Content = "Ok",
                }; 
                // MsgResult.Yes is passed as the default result, and the handler below acts only
                // on Yes.
                result1=Msg.Show("Adressbuch", "Neuer Kontakt hinzugefügt", message, buttons1, MsgIcons.Information, MsgResult.Yes);
                
                // The new contact is cast to FirmenBase to read its ID; the edit page then opens
                // for that contact under its own tab.
                if (result1 == MsgResult.Yes)
                    MainWindow.PageManager.OpenPage(typeof(SdKontaktPage), new object[] { ((FirmenBase)wizard.NewKontakt).ID }, "Kontakt bearbeiten");
            }
        }

        static void DocumentCreatorCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            var var = e.Parameter;
            // "XLS" opens the template manager and returns before any wizard parameters are built.
            if (e.Parameter?.ToString() == "XLS")
            {
                MainWindow.PageManager.OpenPage(typeof(TemplateManagerPage), null, "Vorlagenmanager");
                return;
            }
            DocumentCreatorParameter parameters = new DocumentCreatorParameter();
            // StartMode is taken only from a boxed DocumentCreatorStartMode; any other parameter
            // leaves the parameters object at its defaults.
            if (var != null)
                if (typeof(DocumentCreatorStartMode).IsInstanceOfType(var))
                    parameters.StartMode = (DocumentCreatorStartMode)var;
            new DocumentCreatorWizardWindow(parameters).ShowDialog(false);
        }

        static void ReportDesignerCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Reportdesginer, null);
        }

        static void ReportPreviewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();
            // Convert.ToBoolean maps a null Parameter to false, so a null value prints; true or
            // the string "True" opens the designer preview instead, and any other text throws a
            // FormatException.
            MainModule.FireGlobalEvent(Convert.ToBoolean(e.Parameter) ? MainModule.PossibleGlobalEvents.ReporthdesginerPreview : MainModule.PossibleGlobalEvents.Print, null);
        }

        //Mini-Toolbar
        static void SpeichernCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Save is raised as a global event, so what gets saved is decided by whichever
            // listeners handle it.
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.Save, null);
        }

        static void RefreshCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The order is: reload the participant data, raise the global refresh, then directly
            // refresh the data of the current frame's page.
            MainModule.TeilnehmerOperations.Reload();
            MainModule.FireGlobalEvent(MainModule.PossibleGlobalEvents.RefreshPage, null);
            Navigator.Navigator.PageManager.CurrentFrame.CurrentPage.ExplicitRefreshData();
        }

        static void SwitchRibbonViewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // AutoHideMode is switched off each time before IsMinimized is inverted, so a
            // minimized ribbon expands and an expanded one minimizes.
            App.MainWindow.Ribbon.AutoHideMode=false;
            App.MainWindow.Ribbon.IsMinimized=!App.MainWindow.Ribbon.IsMinimized;
        }

        static void SwitchActionMenuCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The handler delegates to the current frame's action-menu command with a null
            // parameter.
            Navigator.PageFrame.Manager.CurrentFrame.OpenActionMenuCommand.Execute(null);
        }

        static void CloseCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Only the "ACTIVEPAGE" key closes anything; any other value does nothing.
            if (e.Parameter.ToString()=="ACTIVEPAGE")
            {
                // Closes the page in the current frame, passing false, null, true and false as the
                // four flags.
                MainWindow.PageManager.CurrentFrame.ClosePage(
                    false,
                    null,
                    true,
                    false);
            }
        }
    }
}
