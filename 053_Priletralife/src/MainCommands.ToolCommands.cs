/*
 * Handles the ribbon, toolbox, user, navigation, import and settings commands of the static
 * command class. Each Executed handler reads e.Parameter and then opens a page, shows a wizard or
 * dialog, or runs a maintenance routine. The CanExecute handlers set e.CanExecute from the login
 * state, the active Mandant, the active person and the current rights manager. Many handlers close
 * the application menu before they open anything. The shared flag ExportingFiles stops a second
 * file export from starting while one is running, and each path out of the export handler resets
 * it.
 */
namespace Priletra.life;

using System.Diagnostics.Tracing;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using Microsoft.WindowsAPICodePack.Dialogs;
using Priletra.life.Configurator;
using Priletra.life.Configurator.Models;
using Priletra.life.Content.Allgemein;
using Priletra.life.Content.Doku.Berichte;
using Priletra.life.Content.Doku.Profiling.Views;
using Priletra.life.Content.Gruppenzuordnung;
using Priletra.life.Content.Library.Templates;
using Priletra.life.Content.Orga.Ressourcen.Views;
using Priletra.life.data.EntityClasses;
using Priletra.life.Extensions;
using Priletra.life.Formulare;
using Priletra.life.Idmaps;
using Priletra.life.Idmaps.Models.Contracts;
using Priletra.life.Import;
using Priletra.life.Infrastructure;
using Priletra.life.Navigation;
using Priletra.life.Options;
using Priletra.life.Reporting.Contracts;
using Priletra.life.Sap;
using Priletra.life.Spreadsheet;
using Priletra.life.Teams;
using Priletra.life.Types.BehaviorStrategies.Contextual.Search;
using Priletra.life.Managers;
using Priletra.life.Managers.Data;
using Priletra.life.Managers.Permissions;
using Priletra.life.Managers.Platform;
using Priletra.life.Managers.Reports;
using Priletra.life.Managers.UserManager;
using Priletra.life.Resources;
using Priletra.Navigator;
using Priletra.life.Components.Toolbox;
using Raldero.Infrastructure.Extensions;
using Priletra.life.Types.Enums;
using Priletra.life.Types.ValueTypes;
using Raldero.Components.Dialogs;
using Raldero.connect.core.Identity;
/// <summary>
/// This static is used as enrty point for all commands
/// </summary>
public static partial class MainCommands
{
    #region Members
    /// <summary>
    /// The parameter must be a CustomPageRibbonViewModel, because the hard cast throws for any
    /// other type. For PersonenListeProfil and Ressourcenart, iD must be a GUID string, or
    /// Guid.Parse throws a FormatException. Every other category opens a CustomPage that gets iD as
    /// a plain string, and dataCategory is passed again as staticParameter.
    /// </summary>
    internal static void CustomCommandExecuted(object Sender, PriletraCommandExecutedEventArgs e)
    {
        var cpDef = (CustomPageRibbonViewModel)e.Parameter;
        switch(cpDef.dataCategory)
        {
            case DataCategories.PersonenListeProfil:
                // Öffnen einer Personenliste mit dem Profil
                MainWindow.PageManager.OpenPage(typeof(TeilnehmerListen), new object[] { cpDef.PersonListFileID, cpDef.pageTitle, Guid.Parse(cpDef.iD) }, cpDef.pageTitle);
                break;

            case DataCategories.Ressourcenart:
                // wenn dann eine Ressourcenseite öffnen
                MainWindow.PageManager.OpenPage(typeof(ResourcesPage), new object[] { cpDef.RessourcenartId, cpDef.pageTitle, Guid.Parse(cpDef.iD) }, cpDef.pageTitle);
                break;

            // alle anderen Daten zeigen wir in einer CustomPage
            default:
                MainWindow.PageManager.OpenPage(typeof(CustomPage), new object[] { cpDef.iD, cpDef.dataCategory }, cpDef.pageTitle, staticParameter: cpDef.dataCategory);
                break;
        }
    }

    /// <summary>
    /// The command is enabled only when a user is logged in and the page definition is Published. A
    /// null parameter makes cpDef?.state null, so the result is false before the switch is reached.
    /// </summary>
    internal static void CustomCommandCanExecute(object Sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        var cpDef = (CustomPageRibbonViewModel)e.Parameter;
        e.CanExecute = MainWindow.IsLoggedIn && cpDef?.state == Raldero.Types.Enums.CustomPageStates.Published;
        // The category switch can only narrow a true result. Each category checks its own
        // precondition, and any category not listed here is disabled by the default branch.
        if(e.CanExecute)
        {
            // Die angeforderte Page gibt es natürlich nur, wenn ein Mandant aktiv ist..
            switch(cpDef?.dataCategory)
            {
                case DataCategories.Auftrag:
                    // AktivAuftragID counts as set only when it is greater than zero, so an ID of
                    // 0 disables Auftrag pages.
                    e.CanExecute = AuftragContainer.AktivAuftragID > 0;
                    break;

                case DataCategories.Fall:
                    // With no active person the null-conditional gives null, and "?? false" turns
                    // that into disabled.
                    e.CanExecute = MainModule.TeilnehmerOperations.Active?.IsFall ?? false;
                    break;

                case DataCategories.FälleMitAuftrag:
                    // Needs two things at once: the active person is a Fall, and that person has
                    // an ActiveRegistration. A Fall with no registration stays disabled.
                    e.CanExecute = (MainModule.TeilnehmerOperations.Active?.IsFall ?? false) && MainModule.TeilnehmerOperations.Active?.ActiveRegistration != null;
                    break;

                case DataCategories.Global:
                    e.CanExecute = true;
                    break;

                case DataCategories.Mandant:
                    e.CanExecute = MainModule.ActMandant != null;
                    break;

                case DataCategories.Mitarbeiter:
                    e.CanExecute = MainModule.TeilnehmerOperations.Active?.IsMitarbeiter ?? false;
                    break;

                case DataCategories.Mitglied:
                    e.CanExecute = MainModule.TeilnehmerOperations.Active?.IsMitglied ?? false;
                    break;

                case DataCategories.Teilnehmer:
                    e.CanExecute = MainModule.TeilnehmerOperations.Active?.IsTeilnehmer ?? false;
                    break;


                case DataCategories.TeilnehmerMitAuftrag:
                    // Uses the same pattern as FälleMitAuftrag, but checks IsTeilnehmer instead of
                    // IsFall.
                    e.CanExecute = (MainModule.TeilnehmerOperations.Active?.IsTeilnehmer ?? false) && MainModule.TeilnehmerOperations.Active?.ActiveRegistration != null;
                    break;
                case DataCategories.PersonenListeProfil:
                // Person lists, resource types and custom pages need nothing beyond login and the
                // Published state.
                case DataCategories.Ressourcenart:
                case DataCategories.EigeneSeite:
                    e.CanExecute = true;
                    break;
                default:
                    e.CanExecute = false;
                    break;
            }
        }
    }


    #region ToolboxCommands

    /// <summary>
    /// The parameter is a string key matched with exact, case-sensitive string comparison, so every
    /// key must match its case label exactly, including mixed-case keys such as "PrefinedData". Any
    /// key without a case label throws NotImplementedException after the application menu has
    /// already closed.
    /// </summary>
    private static void ToolboxCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        switch (e.Parameter)
        {
            case "TEAMCONFIG":
                MainWindow.PageManager.OpenPage(typeof(TeamKonfigPage), null, "Teams konfigurieren");
                break;


            case "PAGECONFIG":
                MainWindow.PageManager.OpenPage(typeof(ConfiguratorPage), null, Strings.Names_SeitenKonfigurator);
                break;

            case "RIBBONCONFIG":
                NavigationProvider.NavigateToPage(typeof(RibbonConfigurationPage), "Arbeitsbereiche konfigurieren");
                break;

            case "PLATZHALTER":
                NavigationProvider.NavigateToPage(typeof(TokenOverviewPage), TokenOverviewPage.GetTitle());
                break;

            case "CALCZEITRÄUME":
                CalculateTimespans();
                break;

            case "MOVETNDOCS":
                MoveTnDocs();
                break;

            case "DATAMANAGER":
                NavigationProvider.NavigateToPage(typeof(DataManagerPage), DataManagerPage.GetTitle());
                break;

            case "LOC2ONLINE":
                MoveFilesLocalToOnline();
                break;

            case "TRANSFERREPORTS":
                ReportManager.Instance.TransferDefaultReportsToCentralServer();
                break;

            case "SOZPROFILE":
                MainWindow.PageManager.OpenPage(typeof(SozialanalyseProfilBearbeitenPage), null, "Profile für die Sozialanalyse");
                break;

            case "SSAPROFILE":
                MainWindow.PageManager.OpenPage(typeof(ProfilingProfilesPage), null, "SSA-Profile");
                break;

            case "PRODUKTE":
                MainWindow.PageManager.OpenPage(typeof(ProduktePage), null, "Produkte");
                break;

            case "ABSCHLÜSSE":
                MainWindow.PageManager.OpenPage(typeof(SchulabschlüssePage), null, "Schulabschlüsse");
                break;

            case "KOMPETENZEN":
                MainWindow.PageManager.OpenPage(typeof(DBKompetenzenPage), new object[] { false }, "Kompetenzen"); // Editierbare Kompetenzen
                break;

            case "BERUFSFELDER":
                MainWindow.PageManager.OpenPage(typeof(BerufsfelderPage), null, "Berufsfelder");
                break;

            case "MERKMALE":
                // The Merkmale configuration page gets the TnGruppenzuordnungPage type as its only
                // constructor argument.
                MainWindow.PageManager.OpenPage(typeof(MerkmaleConfigPage), new object[] { typeof(TnGruppenzuordnungPage) }, "Merkmale konfigurieren");
                break;

            case "BERICHTE":
                // BerichtePage is opened with true as its single argument.
                MainWindow.PageManager.OpenPage(typeof(BerichtePage), new object[] { true }, "Berichtsübersicht");
                break;

            case "PrefinedData":
                MainWindow.PageManager.OpenPage(typeof(PredefinedDataPage), null, "Voreinstellungen für Auswahllisten");
                break;

            case "TemplateManager":
                MainWindow.PageManager.OpenPage(typeof(TemplateManagerPage), null, "Vorlagenmanager");
                break;

            case "FormTemplates":
                // FormularVorlagenPage gets AlleVorlagenModi as its single argument.
                MainWindow.PageManager.OpenPage(typeof(FormularVorlagenPage), new[] { FormularVorlagenPage.AlleVorlagenModi }, "Formularvorlagen");
                break;

            case "TableEditor":
                NavigationProvider.NavigateToPage<SpreadsheetPage>("Tabellenkalkulation");
                break;

            case "UpdateCountriesXRepo":
                DataUpdateManager.StartCountryUpdateXRepo();
                break;

            case "Holidays":
                NavigationProvider.NavigateToPage<FeiertagePage>("Feiertage konfigurieren");
                break;

            case "FIXIMPORTEDMITARBEITER":
                // Gibt Fälle von importierten Mitarbeiter*innen die noch keinen Arbeitsvertrag haben
                CheckAndFixMissingArbeitsverhältnisse();
                break;
            default:
                throw new NotImplementedException("Commando nicht implementiert");
        }
    }

    /// <summary>
    /// Finds every Mitarbeiter with no entry in Registrierungen and gives each one a new, active
    /// Teilnahmeverlauf. That Teilnahmeverlauf holds one active stage whose real and planned
    /// periods both start at the record's creation date. Because the query keeps only staff without
    /// registrations, running it a second time finds nothing to change.
    /// </summary>
    private static void CheckAndFixMissingArbeitsverhältnisse()
    {
        using (var ctx = ConnectionManager.NewDataContext(nameof(CheckAndFixMissingArbeitsverhältnisse)))
        {
            // ToArray loads the matching staff into memory before the loop adds registrations. The
            // loop then walks a fixed list instead of a live query over the collections it
            // changes.
            foreach (var item in ctx.PersonenBase.OfType<Mitarbeiter>().Where(x => !x.Registrierungen.Any()).ToArray())
            {
                var reg = TeilnahmeManager.CreateNewTeilnahmeverlauf(item.ID);
                // The status and StatusSeit are set on the registration itself. The stage added
                // below carries its own status as well.
                reg.Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv;
                reg.StatusSeit = DateTime.Now;
                reg.Qualifizierungsstufen.Add(new TeilnahmeverlaufsStufen
                {
                    Status = (int)Raldero.Types.Enums.Teilnahmestatus.Aktiv,
                    RealerZeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType
                    {
                        Von = item.TechDaten.ErstelltDatum
                    },
                    GeplanterZeitraum = new Priletra.life.data.ValueTypeClasses.ZeitraumType
                    {
                        Von = item.TechDaten.ErstelltDatum
                    },
                    GrundKeineStufe = "Beschäftigung"
                });
                item.Registrierungen.Add(reg);
            }

            // All new registrations are saved with one SaveChanges call after the loop, inside the
            // same context that loaded the staff.
            ctx.SaveChanges();
        }
    }

    /// <summary>
    /// A second call does nothing while ExportingFiles is true. The user picks a target folder, and
    /// the export then runs on a worker thread. Cancelling the dialog, or any exception before the
    /// worker starts, clears the flag at once. After a confirmed dialog, the worker's finally block
    /// clears it.
    /// </summary>
    private static void ExportFilesCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        if (!ExportingFiles)
        {
            ExportingFiles = true;
            try
            {
                using var dlg = new CommonOpenFileDialog
                {
                    Title = "Wählen Sie das Zielverzeichnis aus",
                    Multiselect = false,
                    IsFolderPicker = true,
                    EnsurePathExists = true,
                };
                if (dlg.ShowDialog() == CommonFileDialogResult.Ok)
                {
                    // The chosen folder is created if it does not exist yet, so the export always
                    // has a target directory.
                    if (!Directory.Exists(dlg.FileName))
                    {
                        Directory.CreateDirectory(dlg.FileName);
                    }

                    // The wait cursor is set on the UI thread before the work moves off it. The
                    // worker's finally block resets the cursor.
                    Mouse.OverrideCursor = Cursors.Wait;
                    // ExportFiles runs inside Task.Run, so the handler returns at once. Every
                    // cursor change and message box from inside the task is sent back to the UI
                    // thread through Dispatcher.Invoke.
                    Task.Run(async () =>
                    {
                        try
                        {
                            await ExportFiles(dlg.FileName);
                            Application.Current.Dispatcher.Invoke(() =>
                            {
                                Mouse.OverrideCursor = null;
                                Msg.Show("DateiExport", "Export abgeschlossen", "Der Export der Dateien ist erfolgreich abgeschlossen worden.", MsgButtons.Ok, MsgIcons.Success);
                            });
                        }
                        catch (Exception ex)
                        {
                            // On failure the user sees the exception message, and the exception
                            // object is passed to Msg.Show.
                            Application.Current.Dispatcher.Invoke(()=> Msg.Show("DateiExport", "Fehler beim Export", ex.Message, MsgButtons.Ok, MsgIcons.Error, MsgResult.Ok, ex));
                        }
                        finally
                        {
                            ExportingFiles = false;
                            // The Func<Cursor> overload is used only to run the cursor reset on
                            // the UI thread. The returned null is not used.
                            Application.Current.Dispatcher.Invoke<Cursor>(() => { Mouse.OverrideCursor = null; return null; });
                        }
                    });
                }
                else
                {
                    ExportingFiles = false;
                }
            }
            catch (Exception)
            {
                ExportingFiles = false;
            }
        }
    }
    #endregion

    #region Me Menu
    private static void ImportEmawDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new ImportEmawWizardWindow().ShowDialog(false);
    }

    /// <summary>
    /// Hands sender and args to the main window's StartRemoteClient. Awaiting Task.CompletedTask
    /// finishes at once, so the whole handler runs synchronously.
    /// </summary>
    private static async void StartMaintanceCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        (MainModule.GetMainWindow()).StartRemoteClient(sender, e);
        await Task.CompletedTask;
    }

    private static void CopyDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new CopyToDBWizardWindow().ShowDialog(false);
    }
    #endregion Me Menu

    private static void CheckUpdatesCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();
        App.CheckForUpdateAsync(true);
    }

    /// <summary>
    /// The update-settings command only closes the application menu.
    /// </summary>
    private static void UpdateSettingsCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) => MainWindow.CloseApplicationMenu();

    #region User

    /// <summary>
    /// The overload is chosen from the parameter type. A User or a QlUser switches to that user's
    /// rights, and null calls the parameterless overload. A parameter of any other type does
    /// nothing.
    /// </summary>
    private static void SwitchUserRightsCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        switch (e.Parameter)
        {
            case User user:
                UserManager.Instance.SwitchUserRights(user);
                break;
            case QlUser qlUser:
                UserManager.Instance.SwitchUserRights(qlUser);
                break;
            case null:
                UserManager.Instance.SwitchUserRights();
                break;
        }
    }

    /// <summary>
    /// Switches the rights back to MainModule.ActUser. The second argument is true whenever any
    /// parameter is passed, whatever its value.
    /// </summary>
    private static void ReloadOriginalRightsCommandExecuted(object sender, PriletraCommandExecutedEventArgs e) =>
        UserManager.Instance.SwitchUserRights(MainModule.ActUser, e.Parameter != null);

    private static void ReloadOriginalRightsCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // && binds tighter than ||, so the parameter "VERTRETUNG" enables the command on its own.
        // Otherwise it needs a logged-in client admin whose RightsGuard currently belongs to a
        // different user, which means the rights are switched at that moment.
        e.CanExecute = e.Parameter?.ToString() == "VERTRETUNG" ||
            Identity.IdentityManager.IsLoggedIn &&
            MainModule.ActUser?.IsClientAdmin is true &&
            Priletra.Navigator.PageFrame.Manager.RightManager is RightsGuard rights &&
            rights.User != MainModule.ActUser;
    }

    private static void SwitchUserRightsCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // For parameter types other than User, QlUser and null, e.CanExecute is left unchanged.
        switch (e.Parameter)
        {
            case User:
            case QlUser:
                // Switching to a specific user needs a login and a rights manager that already has
                // a user.
                e.CanExecute = Identity.IdentityManager.IsLoggedIn && MainModule.GetRightsManager().User != null;
                break;
            case null:
                // Switching with no target user is allowed for client admins and global admins
                // only.
                e.CanExecute = Identity.IdentityManager.IsLoggedIn && (MainModule.ActUser.IsClientAdmin || MainModule.ActUser.IsGlobalAdmin);
                break;
        }
    }
    #endregion

    #region Navigate

    /// <summary>
    /// Same as NavigateLinkCopyCommandExecuted, except it passes true as the second argument to
    /// NavigateLinkCopy. A parameter that is not a BasePage throws NotImplementedException.
    /// </summary>
    private static void NavigateLinkCopyAlgCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        if (e.Parameter is BasePage page)
        {
            NavigateLinkCopy(page, true);
            return;
        }

        throw new NotImplementedException();
    }

    private static void NavigateLinkCopyCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        if (e.Parameter is BasePage page)
        {
            NavigateLinkCopy(page);
            return;
        }
        throw new NotImplementedException();
    }

    private static void SendEMailCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("mailto:" + e.Parameter?.ToString()?.Trim())
        {
            UseShellExecute = true,
        });
    }

    private static void SendEMailCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // Enabled only for a non-blank string that passes IsValidMailAddress. Any parameter that
        // is not a string disables the command.
        e.CanExecute = e.Parameter is string mail &&
                       !string.IsNullOrWhiteSpace(mail) &&
                       mail.IsValidMailAddress();
    }

    private static void NavigateLinkCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        // A BasePage opens a new page of the same runtime type, titled with that page's Title. A
        // string goes to MainWindow.NavigateLink. Parameters of any other type are ignored.
        switch (e.Parameter)
        {
            case BasePage page:
                MainWindow.PageManager.OpenPage(e.Parameter.GetType(), null, page.Title);
                break;

            case Type type:
                // Looks for a public static method named getTitle, in any letter case, and calls
                // it with no arguments. For example, a page type whose static GetTitle returns
                // "Feiertage" gets that title. A type with no such method, or one whose method
                // returns null, falls back to type.Name.
                string title = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                                           .FirstOrDefault(p => string.Compare(p.Name, "getTitle", StringComparison.OrdinalIgnoreCase) == 0)
                                           ?.Invoke(null, null)?.ToString() ?? type.Name;
                MainWindow.PageManager.OpenPage(type, null, title);
                break;

            case string value:
                MainWindow.NavigateLink(value);
                break;

        }
    }

    private static void NavigateLinkTabCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // The parameter is converted with ToString, so any object navigates by its text. Passing
        // true as the second argument is the only difference from the string branch of
        // NavigateLinkCommandExecuted.
        MainWindow.NavigateLink(e.Parameter?.ToString(), true);
    }

    private static void NavigateLinkExternCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // External links go through NavigationProvider.NavigateLink, not through MainWindow.
        NavigationProvider.NavigateLink(e.Parameter?.ToString());
    }

    #endregion Navigate

    #region ImportData Manager

    /// <summary>
    /// The four import handlers differ only in the ImportArten value given to
    /// ImportTableWizardWindow: Teilnehmer, Mitarbeiter, Mitglieder or Kontakt.
    /// </summary>
    private static void ImportTnDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new ImportTableWizardWindow(ImportArten.Teilnehmer).ShowDialog(false);
    }

    private static void ImportMaDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new ImportTableWizardWindow(ImportArten.Mitarbeiter).ShowDialog(false);
    }

    private static void ImportMgDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new ImportTableWizardWindow(ImportArten.Mitglieder).ShowDialog(false);
    }

    private static void ImportAddressDataCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();

        new ImportTableWizardWindow(ImportArten.Kontakt).ShowDialog(false);
    }
    #endregion
    #region Config - ME

    private static void MandantOptionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();
        MainWindow.PageManager.OpenPage(typeof(MandantOptionenPage), null, "Mandanteneinstellungen");
    }

    /// <summary>
    /// When a user is logged in, the local settings open as a page with an empty argument array.
    /// Otherwise the same page type is shown through Dialog.ShowSelectDialog.
    /// </summary>
    private static void OptionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();
        if (MainWindow.IsLoggedIn)
        {
            MainWindow.PageManager.OpenPage(typeof(OptionenPage), Array.Empty<object>(), "Lokale Einstellungen");
        }
        else
        {
            Dialog.ShowSelectDialog(typeof(OptionenPage), "Lokale Einstellungen");
        }
    }
    #endregion ME

    private static void DbOptionenCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.CloseApplicationMenu();
        // Only global admins get in. A null ActUser makes the comparison false, so with no user
        // the warning is shown.
        if (MainModule.ActUser?.IsGlobalAdmin == true)
        {
            string title = Strings.MenuLabel_DbConfig;

            // The page type and title are the same in both branches. Only the way the page is
            // shown depends on the login state.
            if (MainWindow.IsLoggedIn)
            {
                MainWindow.PageManager.OpenPage(typeof(DbOptionenPage), null, title);
            }
            else
            {
                Dialog.ShowSelectDialog(typeof(DbOptionenPage), title);
            }
        }
        else
        {
            // The warning uses the ServerConfig label, while the page title above uses the
            // DbConfig label.
            Msg.Show(Strings.MenuLabel_ServerConfig, "Keine Berechtigung", $"Der Programmbereich \"{Strings.MenuLabel_ServerConfig}\" steht ausschließlich globalen Administratoren zur Verfügung, da Änderungen in diesem Bereich den gesamten Datenbestand betreffen.", MsgButtons.Ok, MsgIcons.Warning);
            return;
        }
    }

    private static void StartseiteCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        MainWindow.PageManager.OpenPage(typeof(StartPage), null, StartPage.GetTitle());
    }

    private static void BibliothekenUpdateCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        App.MainWindow.ConfigureLibraries();
    }

    private static void LocalBibliothekCommandExecuted(object sender, PriletraCommandExecutedEventArgs e)
    {
        // bool.Parse accepts only "True" or "False", in any letter case, so a parameter whose text
        // is anything else, such as "1", throws a FormatException. A null parameter means false.
        // The resulting flag selects both the page argument and the title.
        var teilnehmerDesAktienMandanten = e.Parameter != null && bool.Parse(e.Parameter.ToString());
        MainWindow.PageManager.OpenPage(typeof(BibliothekPage), new object[] { teilnehmerDesAktienMandanten }, BibliothekPage.getTitle(teilnehmerDesAktienMandanten));
    }

    private static void LocalBibliothekCommandCanExecute(object sender, PriletraCommandCanExecuteRoutedEventArgs e)
    {
        // Parses the parameter the same way as the Executed handler. A true parameter also needs
        // an active Teilnehmer, while false or null needs only a login and an active Mandant.
        if (e.Parameter != null && bool.Parse(e.Parameter.ToString()))
        {
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.ActMandant != null && MainModule.TeilnehmerOperations.HasActive;
        }
        else
        {
            e.CanExecute = MainWindow.IsLoggedIn && MainModule.ActMandant != null;
        }
    }


    #endregion
}
