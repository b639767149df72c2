/*
 * Runs the KURSNET page: the add, edit and delete account commands are enabled only while the
 * accounts view is the navigation service's current view, and they are forwarded to that view
 * model's own commands. Sending starts from the course view. Ticked, unpublished courses and the
 * chosen account first pass confirmation dialogs. StartSendingKursnet then checks the account's
 * agreements, tests the web service connection, loads courses and contacts from the database,
 * builds an OPENQCAT catalog and uploads it, offering retry prompts. Each upload outcome is
 * recorded through a lazily created ProtocolManager, and only a successful upload stores the new
 * catalog version and marks the courses as published.
 */
using Priletra.life.Kursnet;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Raldero.Components.Dialogs;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.openQcat.Controllers;
using Priletra.openQcat.Enumerations;
using Priletra.openQcat.KursnetServiceReference;
using Priletra.openQcat.Models;
using Priletra.openQcat.Models.V1_1;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Windows.Input;

namespace Priletra.life
{
    /// <summary>
    /// Interaktionslogik für KursnetPage.xaml
    /// </summary>
    public partial class KursnetPage : BasePage
    {
        #region Properties
        /// <summary>
        /// Created on the first transfer protocol and reused for all later protocols written by
        /// this page.
        /// </summary>
        private ProtocolManager ProtocolManager;

        /// <summary>
        /// Values passed as the web service upload action; they also choose the success texts and
        /// decide whether a success is persisted.
        /// </summary>
        private const int ActionValidate = 1;
        private const int ActionUpload = 2;
        #endregion

        #region Commands
        /// <summary>
        /// Routed commands bound to the menu items in ActivateActionMenu; their CanExecute and
        /// Executed handlers follow in the command-handling region.
        /// </summary>
        public static RoutedCommand AddAccountCommand = new RoutedCommand("Account_ADD|Konto hinzufügen|Ermöglicht es ein Konto hinzuzufügen", typeof(KursnetPage));

        public static RoutedCommand EditAccountCommand = new RoutedCommand("Account_EDIT|Konto bearbeiten|Ermöglicht das Bearbeiten einer weiteren Entwicklung", typeof(KursnetPage));
        public static RoutedCommand DeleteAccountCommand = new RoutedCommand("Account_DEL|Kontoentfernen|Ermöglicht das entfernen einer weiteren Entwicklung", typeof(KursnetPage));
        public static RoutedCommand SendCommand = new RoutedCommand("KURSNET_Send|An KURSNET senden|Gestattet dem Benutzer, das Bildungsangebot an das KURSNET zu senden.", typeof(KursnetPage));
        #endregion

        public KursnetPage()
        {
            // The view model is set before InitializeComponent, so bindings created while loading
            // the XAML resolve against it at once.
            this.DataContext = new KursnetPageViewModel();

            InitializeComponent();
        }

        protected override void ActivateActionMenu()
        {
            AddMenuItem(CloseAndSaveActionMenu, "Schließen");

            // Both send entries use the same command and differ by the "UPDATE" and "INITIAL"
            // strings; SendCommandExecuted treats a parameter of "INITIAL" as a full-catalog send
            // and anything else as an update.
            AddMenuItem(SendCommand, "UPDATE", "Aktualisierung senden", "send");
            AddMenuItem(SendCommand, "INITIAL", "Gesamtkatalog senden", "send");

            AddMenuItem(AddAccountCommand, "Konto hinzufügen", Priletra.Navigator.BasePageCore.Icons.Plus);
            AddMenuItem(EditAccountCommand, "Konto bearbeiten", Priletra.Navigator.BasePageCore.Icons.Edit);
            AddMenuItem(DeleteAccountCommand, "Konto löschen", Priletra.Navigator.BasePageCore.Icons.Xmark);
        }


        #region Methods

        #region private
        #region command-handling
        #region KursnetAccounts view
        private bool IsKursnetAccountsViewSelected()
        {
            // True only when the current view is a KursnetAccountsViewModel; the is test is also
            // false for null, and the casts in the handlers below depend on this check.
            return ViewModel?.NavigationService?.Current != null &&
                   ViewModel.NavigationService.Current is KursnetAccountsViewModel;
        }

        private void AddAccountCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            e.CanExecute = IsKursnetAccountsViewSelected();
        }

        /// <summary>
        /// WPF runs this only after AddAccountCanExecute allowed it, so the cast to
        /// KursnetAccountsViewModel holds.
        /// </summary>
        private void AddAccountExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((KursnetAccountsViewModel)ViewModel.NavigationService.Current).AddCommand.Execute(null);
        }

        private void EditAccountCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Editing additionally needs one selected account in the accounts view.
            e.CanExecute = IsKursnetAccountsViewSelected()
                            && ((KursnetAccountsViewModel)ViewModel.NavigationService.Current).SelectedItem != null;
        }

        private void EditAccountExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((KursnetAccountsViewModel)ViewModel.NavigationService.Current).EditCommand.Execute(null);
        }

        private void DeleteAccountCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Enabled while the accounts view is current and its SelectedItems collection is not
            // null.
            e.CanExecute = IsKursnetAccountsViewSelected() &&
                ((KursnetAccountsViewModel)ViewModel.NavigationService.Current).SelectedItems != null;
        }
        private void DeleteAccountExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ((KursnetAccountsViewModel)ViewModel.NavigationService.Current).DeleteCommand.Execute(null);
        }

        private void SendCommandCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Always enabled; a missing account or empty selection is reported inside
            // SendCommandExecuted instead.
            e.CanExecute = true;
        }

        private void SendCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // The as cast yields null when another view is current; the null-conditional chain
            // then leaves selectedItems null and anythingsSelected false.
            KursnetBildungsangebotViewModel viewModel = ViewModel.NavigationService.Current as KursnetBildungsangebotViewModel;
            // Only ticked courses still in status NichtVeröffentlicht are sent; ticked courses
            // that are already published are skipped.
            KursModel[] selectedItems = viewModel?.Items?
                                            .Where(x => x.IsSelected && x.Status == Übermittlungsstatus.NichtVeröffentlicht)?.ToArray();
            bool anythingsSelected = selectedItems?.Any() == true;

            // Also true when viewModel is null, since a null result does not equal true, so a send
            // from any other view stops here.
            if (viewModel?.KursNetProfileId.HasValue != true)
            {
                Msg.Show("KURSNET-Manager", "Bildungsangebot senden", "Das Senden ohne Konto ist nicht möglich. Wählen Sie ein Konto aus und wiederholen Sie den Vorgang.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Info, Raldero.Components.Dialogs.MsgResult.OK);
                return;
            }

            var IsFullCatalog = e.Parameter?.ToString() == "INITIAL";

            // With nothing selected, the dialog offers only OK and returns OK, which is not Yes,
            // so it merely explains how to tick courses and nothing is sent. With a selection, it
            // asks Yes or No and defaults to No.
            if (Msg.Show("KURSNET-Manager", "Bildungsangebot senden", string.Format(@"Diese Funktion sendet Ihr Bildungsangebot an das KURSNET.<br/><br/>Wählen Sie hierfür in der Übersichtstabelle jeden Kurs aus, der übermittelt werden soll. Aktivieren oder deaktivieren Sie dafür das Kontrollkästchen in der Spalte ""V"" (veröffentlichen).{0}", anythingsSelected ? "<br/><br/>Möchten Sie fortfahren?" : ""), anythingsSelected ? Raldero.Components.Dialogs.MsgButtons.YesNo : Raldero.Components.Dialogs.MsgButtons.OK, anythingsSelected ? Raldero.Components.Dialogs.MsgIcons.Question : Raldero.Components.Dialogs.MsgIcons.Info, anythingsSelected ? Raldero.Components.Dialogs.MsgResult.No : Raldero.Components.Dialogs.MsgResult.OK) == Raldero.Components.Dialogs.MsgResult.Yes)
            {
                // A full catalog needs a second confirmation, defaulting to No, because it
                // replaces all data in the KURSNET account; for an update the first operand
                // short-circuits and the dialog is skipped.
                if (!IsFullCatalog || Msg.Show("KURSNET-Manager", "Gesamtkatalog senden", "Sie haben die Funktion zum Senden des gesamten Katalogs aufgerufen.<br/><br />Dies führt dazu, dass <u>alle Daten</u> in Ihrem Kursnet-Konto <u>gelöscht</u> und durch die neuen Daten ersetzt <u>werden</u>. Dieser Vorgang ist unumkehrbar. Daher sollten Sie im Kursnet vorab einen XML-Export der aktuellen Daten als Datensicherung durchführen.<br/><br/>Möchten Sie wirklich fortfahren?", Raldero.Components.Dialogs.MsgButtons.YesNo, Raldero.Components.Dialogs.MsgIcons.Error, Raldero.Components.Dialogs.MsgResult.No) == Raldero.Components.Dialogs.MsgResult.Yes)
                    StartSendingKursnet(IsFullCatalog, selectedItems, viewModel.KursNetProfileId.Value);
            }
        }
        #endregion
        #endregion

        #region KURSNET
        /// <summary>The KURSNET data of the chosen courses with their live sessions, venues and contacts.</summary>
        private static async Task<AuftraegeKursNet[]> GetAufträgeKursnet(KursModel[] Items)
        {
            // The IDs are copied into a local array that the query uses in its Contains condition.
            var IDs = Items.Select(x => x.ID).ToArray();
            await using QlDataContext db = ConnectionManager.NewDataContext();
            // Both include paths repeat the same filter on Veranstaltungen, so deleted sessions
            // are left out on each path. A course whose sessions are all deleted therefore comes
            // back with an empty collection, which StartSendingKursnet rejects.
            return await db.AuftraegeKursNet
                .Include(x => x.Veranstaltungen.Where(v => !v.TechDaten.Geloescht)).ThenInclude(v => v.Veranstaltungsort)
                .Include(x => x.Veranstaltungen.Where(v => !v.TechDaten.Geloescht)).ThenInclude(v => v.Ansprechpartner).ThenInclude(a => a.Mitarbeiter).ThenInclude(m => m.Adressen)
                .Where(x => IDs.Contains(x.ID)).ToArrayAsync();
        }

        /// <summary>The account's contacts (employees) with their KURSNET role; an employee with several roles keeps the first.</summary>
        private static async Task<Dictionary<PersonenBase, AnsprechpartnerRollen>> GetSupplierContactsAsync(Account Account)
        {
            // Groups the account's responsibilities by employee and keeps the first role. Example:
            // (A, role 1), (A, role 2), (B, role 3) gives {A: role 1, B: role 3}. Responsibilities
            // without an employee are ignored.
            var Rollen = Account.Responsibilities.Where(r => r.MitarbeiterID != null).GroupBy(r => r.MitarbeiterID.Value).ToDictionary(g => g.Key, g => g.First().KursNetRolle);
            await using QlDataContext db = ConnectionManager.NewDataContext();
            // Employees not found in PersonenBase are simply absent from the result.
            var Personen = await db.PersonenBase.Include(p => p.Adressen).Include(p => p.Position).Where(p => Rollen.Keys.Contains(p.ID)).ToArrayAsync();
            // The lookup Rollen[p.ID] cannot miss, because only IDs from Rollen.Keys were queried.
            return Personen.ToDictionary(p => p, p => Rollen[p.ID]);
        }

        /// <summary>Sets the transfer status of the courses, dated now.</summary>
        private static async Task SaveAufträgeKursnetStatus(AuftraegeKursNet[] Kurse, Übermittlungsstatus Status)
        {
            var IDs = Kurse.Select(x => x.ID).ToArray();
            await using QlDataContext db = ConnectionManager.NewDataContext();
            // Reloads the rows in a fresh context rather than updating the passed entities, whose
            // context was already disposed. With an empty array no row matches, and
            // SaveChangesAsync has nothing to write.
            foreach (var Kurs in await db.AuftraegeKursNet.Where(x => IDs.Contains(x.ID)).ToArrayAsync())
            {
                Kurs.Status = (int)Status;
                // Local time, not UTC.
                Kurs.StatusDatum = DateTime.Now;
            }
            await db.SaveChangesAsync();
        }

        /// <summary>
        /// async void: the command handler cannot await it, so it returns before the upload
        /// finishes.
        /// </summary>
        private async void StartSendingKursnet(bool IsFullCatalog, KursModel[] Items, Guid SelectedAccountID)
        {
            AccountManager AccountManager = new Kursnet.AccountManager();
            UploadOpenqPortTypeClient WSClient = Generators.CreateClient();
            // Single throws unless exactly one account in the AccountManager has the chosen ID.
            Account SelectedAccount = AccountManager.Items.Where(x => x.ID == SelectedAccountID).Single();
            AuftraegeKursNet[] emptyVeranstaltungen;
            AuftraegeKursNet[] AufträgeKursnet;
            Dictionary<PersonenBase, AnsprechpartnerRollen> SupplierContacts;
            OPENQCAT ValidationOPENQCAT;
            int catalogVersion;
            MemoryStream ValidationStream;
            upload WSData;

            // Both agreement flags must be true, and a missing Agreement counts as not accepted.
            // The terms of use are checked first, so only the first missing consent is reported.
            if (SelectedAccount.Agreement?.IsAcceptedActual_NB != true)
            {
                Msg.Show("KURSNET-Manager", "Nutzungsbedingungen", $"Sie haben den KURSNET Nutzungsbedingungen noch nicht zugestimmt.<br /><br/>Öffnen Sie die Einstellungen zum Konto \"{SelectedAccount.DisplayName}\" und akzeptieren Sie die Nutzungsbedingungen.<br /><br />Der Vorgang wird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
                return;
            }
            else if (SelectedAccount.Agreement?.IsAcceptedActual_DSE != true)
            {
                Msg.Show("KURSNET-Manager", "Datenschutzerklärung", $"Sie haben der KURSNET Datenschutzerklärung noch nicht zugestimmt.<br /><br/>Öffnen Sie die Einstellungen zum Konto \"{SelectedAccount.DisplayName}\" und akzeptieren Sie die Datenschutzerklärung.<br /><br />Der Vorgang wird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.OK);
                return;
            }

            // Stays ActionUpload within this method; it is sent in WSData and selects the success
            // wording.
            int action = ActionUpload;

            // The outer loop repeats only when the user picks Retry after a failed connection
            // test; every other path leaves with return or the final break.
            while (true)
            {
                ViewModel.SetBusy("Die Verbindung zum KURSNET wird getestet...");

                try
                {
                    var TestConnection = await WSClient.testAccessAsync();

                    Log.Info("KURSNET: Verbindungstest; Result: " + TestConnection.testAccessResponse.@return);
                }
                catch (Exception ex)
                {
                    ViewModel.ClearBusy();
                    // The dialog defaults to Cancel; Retry repeats the test, and the data are then
                    // gathered again.
                    Raldero.Components.Dialogs.MsgResult MsgResult = Msg.Show("KURSNET-Manager", "Fehlerhafte Testverbindung", "Wir haben versucht eine Testverbindung zum KURSNET aufzubauen. Dies ist jedoch gescheitert.<br/>Fehler:<br/>" + ex.Message + "<br/><br/>Wie möchten Sie fortfahren?", Raldero.Components.Dialogs.MsgButtons.RetryCancel, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel);

                    if (MsgResult == Raldero.Components.Dialogs.MsgResult.Cancel)
                        return;
                    else
                        continue;
                }

                ViewModel.SetBusy("Daten werden gesammelt...");
                AufträgeKursnet = await GetAufträgeKursnet(Items);

                // Courses without any non-deleted session. Example: three courses where one has
                // only deleted sessions gives one entry, and the whole send is cancelled.
                emptyVeranstaltungen = AufträgeKursnet.Where(x => !x.Veranstaltungen.Any()).ToArray();

                if (emptyVeranstaltungen.Any())
                {
                    // Maps the rejected courses back to the page's KursModel items by AuftragID to
                    // list their display names.
                    string list = string.Join("<br/>", Items
                        .Where(x => emptyVeranstaltungen.Any(y => y.AuftragID == x.AuftragID))
                        .Select(x => x.AuftragAnzeigename));

                    Msg.Show("KURSNET-Manager", "Senden nicht möglich", $"Für folgende Kurse wurde keine Veranstaltung angegeben:<br/><br/>{list}<br/><br/>Der Vorgang wird abgebrochen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Info, Raldero.Components.Dialogs.MsgResult.OK);
                    ViewModel.ClearBusy();
                    return;
                }

                SupplierContacts = await GetSupplierContactsAsync(SelectedAccount);

                ViewModel.SetBusy("Katalog wird erstellt...");
                ValidationStream = new MemoryStream();
                // A new version is drawn for each built catalog but stored on the account only
                // after a successful upload, so failed or cancelled attempts leave the saved
                // version unchanged.
                catalogVersion = SelectedAccount.GetNewCatalogVersion();
                // The stream is passed by ref, so the catalog builder can fill or replace it; the
                // resulting stream is what every transfer protocol of this send stores.
                ValidationOPENQCAT = CreateCatalog(IsFullCatalog, AufträgeKursnet, SupplierContacts, SelectedAccount.Agreement, ref ValidationStream, catalogVersion);

                // WS-Infos
                WSData = new upload();
                WSData.userLogin = SelectedAccount.Username;
                // The account keeps the password encrypted; it is decrypted here for the request
                // payload.
                WSData.userPassword = Priletra.Security.Crypto.Decrypt(SelectedAccount.Password);
                WSData.action = action;
                // The serialized catalog forms the payload; it is built once per outer pass and
                // reused by every upload retry.
                WSData.openqData = Priletra.openQcat.Controllers.Converter.ToByteArray(ValidationOPENQCAT);

                // The inner loop retries the upload with the same WSData, so a retried attempt
                // sends the unchanged catalog and version.
                while (true)
                {
                    ViewModel.SetBusy("Katalog wird gesendet...");

                    try
                    {
                        // Success means no exception; the response itself is not examined.
                        var WSResult = await WSClient.uploadAsync(WSData);
                    }
                    catch (FaultException fEx)
                    {
                        ViewModel.ClearBusy();
                        // Line breaks become <br/> because the dialog texts use HTML-like markup.
                        var Meldung = fEx.Message.Replace("\n", "<br/>");

                        // A failed protocol is written for every rejected attempt, including those
                        // followed by Retry.
                        CreateTransferProtocol(false, "KURSNET hat die Daten abgelehnt.<br/><br/>" + Meldung, ValidationStream, Items);

                        if (Msg.Show("KURSNET-Manager", "Datenübertragung fehlerhaft", "KURSNET hat die Daten abgelehnt. Lesen Sie die Fehlermeldung(en):<br/><br/>" + Meldung + "<br/><br/>Wie möchten Sie fortfahren?", Raldero.Components.Dialogs.MsgButtons.Cancel | Raldero.Components.Dialogs.MsgButtons.Retry, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel, fEx) == Raldero.Components.Dialogs.MsgResult.Retry)
                            continue;
                        else
                            break;
                    }
                    catch (TimeoutException tEx)
                    {
                        ViewModel.ClearBusy();

                        CreateTransferProtocol(false, "Die Datenübertragung zum KURSNET konnte nicht durchgeführt werden, weil die Antwort länger dauert als erwartet.<br/>Wiederholen Sie den Vorgang, falls es sich um eine kurzzeitige Unterbrechung handelte oder führen Sie die Datenübertragung zu einem späteren Zeitpunkt durch.", ValidationStream, Items);

                        // Unlike the fault and transfer-error dialogs, the timeout dialog defaults
                        // to Retry.
                        if (Msg.Show("KURSNET-Manager", "Datenübertragung fehlerhaft", "Die Datenübertragung zum KURSNET konnte nicht durchgeführt werden, weil die Antwort länger dauert als erwartet.<br/>Wiederholen Sie den Vorgang, falls es sich um eine kurzzeitige Unterbrechung handelte oder führen Sie die Datenübertragung zu einem späteren Zeitpunkt durch.<br/><br/>Wie möchten Sie fortfahren?", Raldero.Components.Dialogs.MsgButtons.Cancel | Raldero.Components.Dialogs.MsgButtons.Retry, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Retry, tEx) == Raldero.Components.Dialogs.MsgResult.Retry)
                            continue;
                        else
                            break;
                    }
                    catch (WebException wEx)
                    {
                        ViewModel.ClearBusy();

                        CreateTransferProtocol(false, "Die Datenübertragung zum KURSNET konnte nicht durchgeführt werden, weil ein Fehler bei der Übertragung aufgetreten ist.<br/>Wiederholen Sie den Vorgang, falls es sich um eine kurzzeitige Unterbrechung handelte oder führen Sie die Datenübertragung zu einem späteren Zeitpunkt durch.", ValidationStream, Items);

                        if (Msg.Show("KURSNET-Manager", "Datenübertragung fehlerhaft", "Die Datenübertragung zum KURSNET konnte nicht durchgeführt werden, weil ein Fehler bei der Übertragung aufgetreten ist.<br/>Wiederholen Sie den Vorgang, falls es sich um eine kurzzeitige Unterbrechung handelte oder führen Sie die Datenübertragung zu einem späteren Zeitpunkt durch.<br/><br/>Wie möchten Sie fortfahren?", Raldero.Components.Dialogs.MsgButtons.Cancel | Raldero.Components.Dialogs.MsgButtons.Retry, Raldero.Components.Dialogs.MsgIcons.Warning, Raldero.Components.Dialogs.MsgResult.Cancel, wEx) == Raldero.Components.Dialogs.MsgResult.Retry)
                            continue;
                        else
                            break;
                    }
                    catch (Exception)
                    {
                        // Any other exception is recorded in a protocol, the busy state is
                        // cleared, and the exception is rethrown, leaving both loops.
                        CreateTransferProtocol(false, "Es ist bei der Übertragung eine unbehandelte Ausnahme aufgetreten.", ValidationStream, Items);

                        ViewModel.ClearBusy();
                        throw;
                    }

                    ViewModel.SetBusy("Übertragung wird abgeschlossen...");
                    // The success protocol is written before the account and course status are
                    // saved.
                    CreateTransferProtocol(true, action == ActionValidate ? "Validierung erfolgreich" : "Übertragung erfolgreich", ValidationStream, Items);

                    if (action == ActionUpload)
                    {
                        // Only now does the account take the catalog version the uploaded catalog
                        // was built with.
                        SelectedAccount.CatalogVersion = catalogVersion;
                        AccountManager.SaveData(null);
                        // Marks as Veröffentlicht exactly the courses loaded for this send, so
                        // they are filtered out of later sends.
                        await SaveAufträgeKursnetStatus(AufträgeKursnet, Übermittlungsstatus.Veröffentlicht);
                    }

                    ViewModel.ClearBusy();
                    Msg.Show("KURSNET-Manager", action == ActionValidate ? "Validierung erfolgreich" : "Übertragung erfolgreich", "KURSNET hat die Daten angenommen.<br/><br/>Beachten Sie, dass die Verarbeitung beim KURSNET i.d.R. erst über Nacht stattfindet. Sie können die Daten also erst morgen im KURSNET einsehen.", Raldero.Components.Dialogs.MsgButtons.OK, Raldero.Components.Dialogs.MsgIcons.Success, Raldero.Components.Dialogs.MsgResult.OK);
                    // Ends the inner loop after success; the outer break that follows then ends
                    // the method.
                    break;
                }
                // Reached whenever the inner loop ends, by success or by Cancel, so a failed
                // upload never returns to the connection test.
                break;
            }
        }

        /// <summary>
        /// Erstellt einen neuen OPENQCAT-Katalog.
        /// </summary>
        /// <param name="IsFullCatalog">Gibt an, ob es sich um einen Gesamtkatalog handelt.</param>
        /// <param name="AufträgeKursnet">Aufträge.</param>
        /// <param name="SupplierContacts">Ansprechpartner-Rolle für alle Veranstaltungen.</param>
        /// <param name="Agreement">KURSNET Einwilligungen</param>
        /// <param name="OutputXmlStream">Referenz auf bestehenden <see cref="MemoryStream"/> in den bevorzugt gespeichert werden soll.</param>
        /// <param name="CatalogVersion">KURSNET Katalog Version</param>
        /// <returns><see cref="OPENQCAT"/>.</returns>
        private OPENQCAT CreateCatalog(bool IsFullCatalog, AuftraegeKursNet[] AufträgeKursnet, Dictionary<PersonenBase, AnsprechpartnerRollen> SupplierContacts, KursnetAgreement Agreement, ref MemoryStream OutputXmlStream, int? CatalogVersion = null)
        {
            Mandanten Mandant = MainModule.ActMandant;
            // The KURSNET reference numbers are read for the current client; the catalog's
            // supplier data are built from them.
            string LSNR = MainModule.GetReferenzNr(RefNrArten.KURSNET_LSNR, MainModule.ActMandant);
            string SSNR = MainModule.GetReferenzNr(RefNrArten.KURSNET_SSNR, MainModule.ActMandant);
            string NTIN = MainModule.GetReferenzNr(RefNrArten.KURSNET_NTIN, MainModule.ActMandant);
            // Homepage of the first non-deleted main address; the null-conditional chain gives
            // null when the address list, a match or the communication data are missing.
            string URL_DREHTUERMODELL = MainModule.ActMandant.Adressen?.FirstOrDefault(x => x.IstHauptanschrift && !x.TechDaten.Geloescht)?.Kommunikation?.Homepage;

            var _supplier = new SupplierModel(Mandant, LSNR, SSNR, NTIN, URL_DREHTUERMODELL, SupplierContacts, Agreement);

            // Single throws unless the client has exactly one non-deleted main address, so the
            // send fails with zero or several of them.
            OPENQCAT Catalog = new KursNetKatalog(_supplier, AufträgeKursnet, MainModule.ActMandant.Adressen.Single(x => !x.TechDaten.Geloescht && x.IstHauptanschrift), IsFullCatalog, CatalogVersion).GetOPENQCAT(ref OutputXmlStream);

            return Catalog;
        }
        #endregion

        private KursnetPageViewModel ViewModel
        {
            // Casts the DataContext set in the constructor; the cast fails if something replaces
            // it with another type.
            get { return (KursnetPageViewModel)this.DataContext; }
        }

        private void CreateTransferProtocol(bool Success, string TransferDetails, Stream XmlCatalogStream, KursModel[] Aufträge)
        {
            if (ProtocolManager == null)
            {
                // Created lazily on the first protocol and kept for the page's lifetime.
                ProtocolManager = new ProtocolManager();
            }

            ProtocolManager.AddTransferProtocol(Success, TransferDetails, XmlCatalogStream, Aufträge);
        }
        #endregion

        #region protected inherited members
        protected override bool LoadDataAsyncBegin(object Argument)
        {
            // The background load does nothing: LoadDataAsync returns null, and the real loading
            // happens in LoadDataAsyncComplete.
            return true;
        }

        protected override object LoadDataAsync(BackgroundWorker worker, object Argument, ref bool Close)
        {
            return null;
        }

        protected override void LoadDataAsyncPartial(BackgroundWorker worker, object PartialLoadedData, int PercentageLoaded)
        {

        }

        protected override bool LoadDataAsyncComplete(BackgroundWorker worker, object Argument, object LoadedData, Exception Exception, bool Canceled)
        {
            // Runs regardless of Exception or Canceled; the view model performs its initial load
            // here.
            ViewModel.LoadData(new Raldero.Infrastructure.Messages.LoadEventMessage(this, Raldero.Infrastructure.Messages.LoadReasons.InitialLoad));
            return true;
        }

        protected override bool SaveData(bool Cancel, bool Closing = false)
        {
            // The page has nothing of its own to save, so it always reports success.
            return true;
        }

        public override void Print(bool Preview, bool Design)
        {
            base.Print(Preview, Design);
        }
        #endregion
        #endregion

        #region INavigationAware
        public static Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(string Pagename, bool RightsGuard)
        {
            // Both overloads return Keine and ignore their arguments.
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }

        public override Raldero.Types.Enums.PageRightZuständigkeitart get_Zuständigkeitart(bool ChangeRights)
        {
            return Raldero.Types.Enums.PageRightZuständigkeitart.Keine;
        }
        #endregion
    }
}
