/*
 * Opens the screens of the main window's participant, course, organisation, statistics, BAMF and
 * help menus in response to routed commands. Most handlers call MainWindow.PageManager.OpenPage
 * with the page type, an argument array that may be empty or null, a tab title and the default tab
 * option. Others go through NavigationProvider so that the target page is resolved by type,
 * section string or a built link. Where one handler serves several entries, the choice comes from
 * e.Parameter compared as a string, so those strings must match the ones the menu sends. State
 * read along the way includes the active registration from MainModule.TeilnehmerOperations,
 * App.ClientDbSettings, AuftragContainer.AktivAuftrag, login and licensing.
 */
using ZielePage = Priletra.life.Ziele.ZielePage;
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DevExpress.Mvvm;
using DevExpress.Xpf.Core;
using System.Xml.Serialization;
using DevExpress.Xpf.Grid;
using Microsoft.EntityFrameworkCore;
using Priletra.life.Content.Doku.Bausteine;
using Priletra.life.Content.Doku.Feinziele.Views;
using Priletra.life.Content.Doku.Leistungserfassung;
using Priletra.life.Content.Doku.Praktika.Views;
using Priletra.life.Content.Doku.Testergebnisse.Views;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Doku.Unterrichte;
using Priletra.life.Content.Teilnahme.Views;
using Priletra.life.Content.Personen.Au.Views;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.Content.Gruppenzuordnung;
using Priletra.life.Content.Ziele;
using Priletra.life.Content.Teilnahme;
using Priletra.life.Content.Personen;
using Priletra.life.Content;
using Priletra.life.Content.Orga.Formulare;
using Priletra.life.Controls.Menu;
using Priletra.life.Diagramm;
using Priletra.life.Infrastructure;
using Priletra.life.Infrastructure.UserNameResolver;
using Priletra.life.MasterPages.Controls;
using Priletra.life.Navigation;
using Priletra.life.Printing.AktenVerwaltung;
using Priletra.life.Printing.PrintModels;
using Priletra.life.Printing.PrintUtilities;
using Priletra.life.Resources;
using static Priletra.life.Startup;
using Priletra.life.Types;
using Priletra.life.Types.Abstract;
using Priletra.life.Types.EntityWrapper;
using Priletra.life.Utils;
using Priletra.life.Zeiterfassung;
using Priletra.life.Zeiterfassung.Model;
using Priletra.life.Zeiterfassung.WrapDto;
using Priletra.life.Aw;
using Priletra.life.Content.Personen.Beratungsprotokoll;
using DevExpress.Xpf.Bars;
using DevExpress.Mvvm.UI.Interactivity;
using System.Security.Cryptography;
using Ql.Communication.Security;
using seltania.accs.biometrics.zkfp.zkfp2;
using Priletra.life.Content.Ziele.Bilanzkataloge;
using Priletra.life.PersonenSuche;
using Priletra.life.FolderBrowser;
using Priletra.life.PersonenSuche.FolderSelection;
using Priletra.life.Controls.ContentElementDisplay;
using Priletra.life.Leistungserfassung;
using Priletra.life.Massnahmeakte;
using Priletra.life.Controls.AttachedProperties;
using Priletra.life.Zeiterfassung.Controls;
using Priletra.life.Content.Ziele.ModZiele;
using Priletra.life.Content.Bewerberprofil;
using Priletra.life.Content.Doku.Profiling;
using Priletra.life.Content.Orga.Fachkraefte;
using Priletra.life.Zeiterfassung.ZeitModell;
using Priletra.life.Content.Massnahmeplaner;
using Priletra.life.Content.Plaene;
using Priletra.life.Content.Ablaufpläne;
using Raldero.Types.Enums;
using Raldero.Types.Dtos;

namespace Priletra.life
{
    public static partial class MainCommands
    {
        /// <summary>
        /// Dispatches on the parameter's string form. Only "Maßnahmeerfolg" and "Verbleibsbilanz"
        /// open anything; any other text does nothing. The parameter must be non-null, because
        /// ToString is called on it without a null check.
        /// </summary>
        private static void VerbleibsbilanzCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The same Statistiken value is passed as the page argument and to getTitle, so the
            // tab title always matches the statistic being shown.
            if (e.Parameter.ToString() == "Maßnahmeerfolg")
                MainWindow.PageManager.OpenPage(typeof(StatistikPage), new object[] { StatistikPage.Statistiken.Maßnahmeerfolg }, StatistikPage.getTitle(StatistikPage.Statistiken.Maßnahmeerfolg), Navigator.PageManager.NewTabOption.Default, null, null);
            else if (e.Parameter.ToString() == "Verbleibsbilanz")
                MainWindow.PageManager.OpenPage(typeof(StatistikPage), new object[] { StatistikPage.Statistiken.Verbleibsbilanz }, StatistikPage.getTitle(StatistikPage.Statistiken.Verbleibsbilanz), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// An empty argument array opens the page without arguments, and its title comes from the
        /// page's static title method; most handlers below follow this pattern.
        /// </summary>
        private static void AusbildungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(SchuleBerufPage), new object[] { }, SchuleBerufPage.GetTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void ZeugnisseCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ZeugnisPage), new object[] { }, ZeugnisPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// If the parameter is not a TnPrintModel, or it refers to the registration that is already
        /// active, the current participant's TnPage opens at "Teilnahme". Otherwise a link is built
        /// from the model's person id and registration id so that participant is opened. With no
        /// active registration, the null-conditional ID is null and never equals o.Id, so a model
        /// parameter then always takes the link branch. Example: the active registration has ID 12;
        /// a model with Id 12 takes the first branch, and a model with Id 15 builds a link with
        /// o.Person.Id and 15.
        /// </summary>
        private static void MassnahmedatenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            if (e.Parameter is not TnPrintModel o
                || MainModule.TeilnehmerOperations.GetActiveRegistration()?.ID == o.Id)
                NavigationProvider.NavigateToPage<TnPage>("Teilnahme");
            else
                NavigationProvider.NavigateLink(new NavigationProvider().CreateLink(NavigationProvider.PageTypeNameMapping[typeof(TnPage)], null, true, BasePage.NeededTnTeilnahmestatus.FullActiveRegistrations, o.Person.Id, o.Id), true);
        }

        /// <summary>
        /// Targets the same TnPage as the first branch of MassnahmedatenCommandExecuted but passes
        /// "Arbeitsverhältnis" as the string argument, with no parameter check.
        /// </summary>
        private static void ArbeitsverhaeltnisCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            NavigationProvider.NavigateToPage<TnPage>("Arbeitsverhältnis");
        }

        private static void FormulareCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TeilnehmerFormularePage), new object[] { }, TeilnehmerFormularePage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void GruppenzuordnungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TnGruppenzuordnungPage), new object[] { }, TnGruppenzuordnungPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void AUBescheinigungenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The tab title here is a fixed string rather than one taken from a page method.
            MainWindow.PageManager.OpenPage(typeof(AuBescheinigungenPage), new object[] { }, "AU-Bescheinigungen", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void TeilnehmerProfilCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BewerberprofilPage), new object[] { }, BewerberprofilPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }
        private static void JobnetzwerkCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(JobnetzwerkPage), new object[] { }, JobnetzwerkPage.GetTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BamfCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The three BAMF transaction handlers open the same page type and differ only in the
            // BamfTransaktionenModus value (Mandant, ActTn, Auftrag) and their fixed titles; the
            // mode is the page's only argument.
            MainWindow.PageManager.OpenPage(typeof(BamfTransaktionenPage), new object[] { BamfTransaktionenModus.Mandant }, "BAMF-Transaktionsprotokoll (Mandant)", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BamfTnTransaktionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BamfTransaktionenPage), new object[] { BamfTransaktionenModus.ActTn }, "BAMF-Transaktionsprotokoll (Teilnehmer)", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BamfAuftragTransaktionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BamfTransaktionenPage), new object[] { BamfTransaktionenModus.Auftrag }, "BAMF-Transaktionsprotokoll (Kurs)", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void DrvCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(LbrTransaktionenPage), new object[] { }, LbrTransaktionenPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// First picks the DeBeV address from the parameter and the test-environment setting, then
        /// asks the user how to open it. Nothing is opened until the dialog is answered.
        /// </summary>
        private static void BamfDeBeVCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // "REG" and "LOGIN" choose their specific sites, and any other text falls to the
            // general DeBeV address. Each choice switches to its test variant while
            // EnableBamfTestEnvironment is set. Example: "LOGIN" with the test setting on gives
            // UriDeBeVSiteLoginTest. A null parameter fails at ToString before the switch.
            Uri uri = e.Parameter.ToString() switch
            {
                "REG" => App.ClientDbSettings.EnableBamfTestEnvironment
                    ? Raldero.bamf.inge.Communication.ClientCreator.UriDeBeVSiteRegTest
                    : Raldero.bamf.inge.Communication.ClientCreator.UriDeBeVSiteReg,
                "LOGIN" => App.ClientDbSettings.EnableBamfTestEnvironment
                    ? Raldero.bamf.inge.Communication.ClientCreator.UriDeBeVSiteLoginTest
                    : Raldero.bamf.inge.Communication.ClientCreator.UriDeBeVSiteLogin,
                _ => App.ClientDbSettings.EnableBamfTestEnvironment
                    ? Raldero.bamf.inge.Communication.ClientCreator.UriDeBeVTest
                    : Raldero.bamf.inge.Communication.ClientCreator.UriDeBeV
            };

            // With Yes_No_Cancel, the three custom captions map in order: "Seite öffnen" to Yes,
            // "Extern öffnen" to No and "Nicht öffnen" to Cancel. The test-mode notice is appended
            // with <br /> breaks only when the test setting is on, so it always agrees with the
            // address chosen above.
            switch (Raldero.Components.Dialogs.Msg.Show(
                        "Externer Link",
                        "Delegierte Benutzerverwaltung",
                        "Die Delegierte Benutzerverwaltung (DeBeV) des BAMF wird nun geöffnet. Beachten Sie, dass dieser Inhalt im Verantwortungsbereich des Bundesamts für Migration und Flüchtlinge liegt. Die Internetseite wird in Priletra.life lediglich dargestellt." +
                        (App.ClientDbSettings.EnableBamfTestEnvironment ? "<br /><br />Sie befinden sich derzeit im Testmodus. Daher wird die Test-DeBeV geöffnet." : ""),
                        new Raldero.Components.Dialogs.MsgCustomButtons
                        {
                            MsgButtons = Raldero.Components.Dialogs.MsgButtons.Yes_No_Cancel,
                            Button1Content = "Seite öffnen",
                            Button2Content = "Extern öffnen",
                            Button3Content = "Nicht öffnen"
                        }))
            {
                case Raldero.Components.Dialogs.MsgResult.Yes:
                    // Opens the address inside the application's browser page. The title is
                    // computed from the same argument array, so tab and content match.
                    MainWindow.PageManager.OpenPage(typeof(Controls.Browser.Views.BrowserPage), new object[] { uri },
                    Controls.Browser.Views.BrowserPage.getTitle(new object[] { uri }));
                    break;

                case Raldero.Components.Dialogs.MsgResult.No:
                    // Hands the address to the operating system to open in the default browser.
                    try
                    {
                        // UseShellExecute must be true so that a URL, rather than an executable
                        // path, can be started; .NET Core and later default it to false.
                        Process.Start(new ProcessStartInfo(uri.AbsoluteUri)
                        {
                            UseShellExecute = true
                        });
                    }
                    catch (Exception ex)
                    {
                        // A failure to start the browser is reported in an error dialog with the
                        // exception message and passed to the dialog. It is not rethrown, so the
                        // command finishes normally.
                        Raldero.Components.Dialogs.Msg.Show(Priletra.life.Resources.Strings.TopError, "Externer Prozess",
                        $"Es trat ein Fehler beim Starten des Standardbrowsers auf.<br/><br/><u>Fehler:</u><br/>{ex.Message}",
                        Raldero.Components.Dialogs.MsgButtons.Ok, Raldero.Components.Dialogs.MsgIcons.Error, exception: ex);
                    }
                    break;

                case Raldero.Components.Dialogs.MsgResult.Cancel:
                    // Cancel leaves without opening anything; the DeBeV address chosen above is
                    // discarded.
                    return;
            }
        }

        /// <summary>
        /// Closes the application menu before looking at the parameter, so the menu closes even
        /// when neither help option matches.
        /// </summary>
        private static void HelpCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.CloseApplicationMenu();

            // The null-conditional call means a missing parameter simply matches no case. Only
            // "help" and "helpextern" open the help address.
            switch (e.Parameter?.ToString())
            {
                case "help":
                    // The HelpURI value is used both as the page argument and to derive the title,
                    // as with the DeBeV page.
                    MainWindow.PageManager.OpenPage(typeof(Controls.Browser.Views.BrowserPage), new object[] { Controls.Browser.Views.BrowserPage.HelpURI },
                                                    Controls.Browser.Views.BrowserPage.getTitle(new object[] { Controls.Browser.Views.BrowserPage.HelpURI }));
                    break;

                case "helpextern":
                    // The external variant passes the address as a string through
                    // MainModule.NavigateExternLinkCommand instead of starting a process here, so
                    // error handling is left to that command.
                    MainModule.NavigateExternLinkCommand.Execute(Controls.Browser.Views.BrowserPage.HelpURI.AbsoluteUri);
                    break;
            }
        }

        private static void ServiceCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The menu is closed first, as for help, before the service page opens with a fixed
            // title.
            MainWindow.CloseApplicationMenu();
            MainWindow.PageManager.OpenPage(typeof(ServicePage), new object[] { }, "Serviceaufträge", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BamfDatenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BamfAnmeldedatenPage), new object[] { }, BamfAnmeldedatenPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void TestergebnisseCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TestergebnissePage), new object[] { }, "Testergebnisse", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void SozialanalyseCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(SozialanalysePage), new object[] { }, SozialanalysePage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void ProfilingCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ProfilingPage), new object[] { }, ProfilingPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void SsaAuswertungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // This page receives null as its argument array rather than an empty one; the same
            // applies to FeinzielePage below.
            MainWindow.PageManager.OpenPage(typeof(ProfilingProfilesPage), null, "SSA-Profile", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void ZieleCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(Ziele.ZieleKompetenzenPage), new object[] { }, Ziele.ZieleKompetenzenPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void PlanungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The parameter object is created only for its Title; the page itself receives an
            // empty argument array.
            var p = EntryViewParameter.CreateAblaufplanungParameter();
            // ZielePage resolves through the alias at the top of the file to
            // Priletra.life.Ziele.ZielePage.
            MainWindow.PageManager.OpenPage(typeof(ZielePage), new object[] { }, p.Title, Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void FeinzieleCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // As with Planung, only the title is taken from the parameter object, and the page
            // gets a null argument array.
            var p = EntryViewParameter.CreateFeinzieleParameter();
            MainWindow.PageManager.OpenPage(typeof(FeinzielePage), null, p.Title, Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void PraktikaCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TätigkeitenPage), new object[] { }, "Praktische Tätigkeiten", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void UnterrichtCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(TnUnterrichtePage), new object[] { }, "Unterrichte", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BausteineCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BausteinePage), new object[] { }, BausteinePage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// The six Eintraege handlers open the same EintraegePage and differ only in the
        /// Eintragstypen value. That value is passed both as the page argument and to getTitle, so
        /// each entry type gets a distinctly titled tab.
        /// </summary>
        private static void EintraegeVerlaufCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Verlauf }, EintraegePage.getTitle(Eintragstypen.Verlauf), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void EintraegeSozpaedCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Sozpädagogisch }, EintraegePage.getTitle(Eintragstypen.Sozpädagogisch), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void EintraegeAusbildungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Ausbildung }, EintraegePage.getTitle(Eintragstypen.Ausbildung), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void EintraegeGespraecheCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Gespräche }, EintraegePage.getTitle(Eintragstypen.Gespräche), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void EintraegeNotizenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Notizen }, EintraegePage.getTitle(Eintragstypen.Notizen), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void EintraegeÜbersichtCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Übersicht }, EintraegePage.getTitle(Eintragstypen.Übersicht), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// Chooses the entry view from the active registration's status. Abgeschlossen opens
        /// Notizen, Profiling opens Übersicht, and any other status is delegated to
        /// EintraegeSozpaedCommand. If that command cannot execute, nothing opens.
        /// GetActiveRegistration is used here without a null check, so an active registration must
        /// exist, and it is queried again for the second comparison.
        /// </summary>
        private static void EintraegeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Status is stored as an int, so the enum is cast before comparing. Example: a
            // completed registration matches Abgeschlossen and opens the Notizen tab.
            if (MainModule.TeilnehmerOperations.GetActiveRegistration().Status == (int)Teilnahmestatus.Abgeschlossen)
            {
                MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Notizen }, EintraegePage.getTitle(Eintragstypen.Notizen), Navigator.PageManager.NewTabOption.Default, null, null);
            }
            else if (MainModule.TeilnehmerOperations.GetActiveRegistration().Status == (int)Teilnahmestatus.Profiling)
            {
                MainWindow.PageManager.OpenPage(typeof(EintraegePage), new object[] { Eintragstypen.Übersicht }, EintraegePage.getTitle(Eintragstypen.Übersicht), Navigator.PageManager.NewTabOption.Default, null, null);
            }
            else if (EintraegeSozpaedCommand.CanExecute(e))
            {
                // Delegating through the command rather than calling OpenPage directly keeps that
                // command's CanExecute rules in force for this fallback.
                EintraegeSozpaedCommand.Execute(e);
            }
        }

        private static void MassnahmeleistungenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The three Leistungen handlers open the same LeistungenPage through
            // NavigationProvider. They differ in the section string and the LeistungenPageMode
            // passed in Params: Massnahme, AuftragOverview or Filter.
            NavigationProvider.NavigateToPage<Content.Doku.Leistungserfassung.LeistungenPage>("Leistungserfassung Tn", Params: [LeistungenPageMode.Massnahme]);
        }

        private static void AuftragleistungenOverviewCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            NavigationProvider.NavigateToPage<Content.Doku.Leistungserfassung.LeistungenPage>("Leistungen (Tn-Liste des Auftrags)", Params: [LeistungenPageMode.AuftragOverview]);
        }

        private static void FilterleistungenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            NavigationProvider.NavigateToPage<Content.Doku.Leistungserfassung.LeistungenPage>("Leistungen", Params: [LeistungenPageMode.Filter]);
        }

        private static void AbrechnungListeCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // e.Parameter is forwarded unchanged, and possibly null, both as the page argument and
            // to getTitle, so the settlement list and its title depend entirely on what the caller
            // passes.
            MainWindow.PageManager.OpenPage(typeof(SettlementItemsPage), new object[] { e.Parameter }, SettlementItemsPage.getTitle(e.Parameter), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void MassnahmeergebnisseCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ErgebnissePage), new object[] { }, ErgebnissePage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BerichtsheftCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BerichtsheftPage), new object[] { }, BerichtsheftPage.GetTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void BerichteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(BerichtePage), new object[] { }, BerichtePage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void AnwesenheitCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Only the exact text "AUFTRAG" opens the list for AuftragContainer.AktivAuftrag,
            // which is read at the moment the command runs. Any other value, including null, opens
            // the list without arguments and with the general title.
            if (e.Parameter?.ToString() == "AUFTRAG")
                MainWindow.PageManager.OpenPage(typeof(AnwesenheitListPage), new object[] { AuftragContainer.AktivAuftrag }, AnwesenheitListPage.getTitle(AuftragContainer.AktivAuftrag), Navigator.PageManager.NewTabOption.Default, null, null);
            else
                MainWindow.PageManager.OpenPage(typeof(AnwesenheitListPage), new object[] { }, AnwesenheitListPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void ZeiterfassungCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ZeiterfassungPage), new object[] { }, ZeiterfassungPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void LehrpläneCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // The command named for Lehrpläne opens AblaufplänePage with a fixed title.
            MainWindow.PageManager.OpenPage(typeof(AblaufplänePage), new object[] { }, "Ablaufpläne", Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void UnterrichteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(KurseUnterrichteÜbersichtPage), new object[] { }, KurseUnterrichteÜbersichtPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        private static void RessourcenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            MainWindow.PageManager.OpenPage(typeof(ResourcesPage), new object[] { }, ResourcesPage.getTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// Enables a command only for a logged-in user with an active Mandant. The licence check
        /// runs only after that first condition holds.
        /// </summary>
        private static void MandantCommandPersonTypeCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
        {
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.ActMandant != null;
            if (e.CanExecute)
            {
                // The parameter chooses the licence module: "MA" needs base, "MITGLIEDER" needs
                // club, and anything else, including null or "FÄLLE", needs fact. Example: a
                // logged-in user with a Mandant and parameter "MA" can execute only if the base
                // module is licensed.
                e.CanExecute = e.Parameter?.ToString() switch
                {
                    "MA" => Licensing.IsLicensed(Licensing.Modules.@base),
                    "MITGLIEDER" => Licensing.IsLicensed(Licensing.Modules.club),
                    _ => Licensing.IsLicensed(Licensing.Modules.fact),
                };
            }
        }

        /// <summary>
        /// Maps the parameter to a group kind, starting from TeilnehmerGruppen so that null or
        /// unknown text opens participant groups. The keys "MA" and "MITGLIEDER" are the same
        /// strings MandantCommandPersonTypeCanExecute checks for licensing.
        /// </summary>
        private static void TnGruppenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            GruppenArt art = GruppenArt.TeilnehmerGruppen;
            switch (e.Parameter?.ToString())
            {
                case "MA":
                    art = GruppenArt.MitarbeiterGruppen;
                    break;
                case "MITGLIEDER":
                    art = GruppenArt.MitgliederGruppen;
                    break;
                // Example: "FÄLLE" gives FallGruppen. The chosen kind then goes to the page as its
                // argument and to getTitle, so one page type serves all four group kinds.
                case "FÄLLE":
                    art = GruppenArt.FallGruppen;
                    break;
            }
            MainWindow.PageManager.OpenPage(typeof(GruppenzuordnungPage), new object[] { art }, GruppenzuordnungPage.getTitle(art), Navigator.PageManager.NewTabOption.Default, null, null);
        }

        /// <summary>
        /// Opens one of four statistics pages by parameter. Unmatched or null parameters open
        /// nothing.
        /// </summary>
        private static void VereinStatistikCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            switch (e.Parameter?.ToString())
            {
                // Both age statistics use the same page type and pass the licence module (club or
                // fact) as the argument and to GetTitle to select which population the page
                // covers.
                case "ALTERCLUB":
                    MainWindow.PageManager.OpenPage(typeof(AltersStatistikPage), new object[] { Licensing.Modules.club }, AltersStatistikPage.GetTitle(Licensing.Modules.club), Navigator.PageManager.NewTabOption.Default, null, null);
                    break;
                case "ALTERFACT":
                    MainWindow.PageManager.OpenPage(typeof(AltersStatistikPage), new object[] { Licensing.Modules.fact }, AltersStatistikPage.GetTitle(Licensing.Modules.fact), Navigator.PageManager.NewTabOption.Default, null, null);
                    break;
                case "MITGLIEDER":
                    MainWindow.PageManager.OpenPage(typeof(MitgliedschaftStatistikPage), new object[] { }, MitgliedschaftStatistikPage.GetTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
                    break;
                case "BEITRAGSART":
                    MainWindow.PageManager.OpenPage(typeof(BeitragsartStatistikPage), new object[] { }, BeitragsartStatistikPage.GetTitle(), Navigator.PageManager.NewTabOption.Default, null, null);
                    break;
            }
        }

        private static void DbWechselnCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // Switching the database is carried out entirely by the logout command, executed with
            // a null parameter.
            MainCommands.LogoutCommand.Execute(null);
        }

        private static void BestandWechselnCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
        {
            // StartChangeClient is called without qualification and receives no data from the
            // event arguments, so changing the client does not depend on the parameter.
            StartChangeClient();
        }
    }
}
