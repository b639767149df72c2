/*
 * Runs the certificate page, which shows one navigation entry per certificate purpose plus a
 * general entry without a purpose. LoadData fetches the view models through CertificateManager
 * into Items, rebuilds the hamburger menu from them and reselects the entry whose purpose matches
 * the previous selection. Adding a certificate checks permissions and then asks whether to replace
 * an existing one. It then runs a file dialog, a PIN loop and an expiry check, encrypts the PIN,
 * reads the file bytes and hands everything to the view model before saving it. Delete and
 * password changes come through ActionCommand with the string parameter "Delete" or "Password",
 * and each of these paths ends in SaveZertifikat.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.WindowsAPICodePack.Dialogs;
using seltania.controlsWPF;
using Priletra.life.Content.Sicherheit.Zertifikate.Managers;
using Priletra.life.Content.Sicherheit.Zertifikate.Models;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Licensing;
using Priletra.life.Managers.FileSystem;
using Priletra.life.Managers.Permissions;
using Priletra.life.Services;
using Priletra.life.Setup.Core.Interfaces;
using Priletra.Security;
using Priletra.Support;
using Raldero.Components;
using Raldero.Components.ActionMenu;
using Raldero.Components.Commands;
using Raldero.Components.Dialogs;
using Raldero.Components.DragDrop;
using Raldero.Components.HamburgerMenu;
using Raldero.Components.HamburgerMenu.Models;
using Raldero.Components.Miscellaneous;
using Raldero.Infrastructure.Interfaces;
using Raldero.Types.Enums;
using System.Collections.ObjectModel;
using System.Data;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Windows;
using System.Windows.Controls;

namespace Priletra.life.Content.Sicherheit.Zertifikate.ViewModels
{
    public class ZertifikatePageViewModel :
        HamburgerMenuViewModelBase,
        ILoadDataAware,
        ISupportsActionMenu
    {

        /// <summary>
        /// Filled by LoadDataAsync, or by EnsureItemsHasEntry when nothing was loaded.
        /// SaveZertifikat appends to it when a new certificate is saved for the first time.
        /// </summary>
        private List<ZertifikatViewModel> Items;

        /// <summary>
        /// Permission ids passed to PermissionManager.ProtectCommand; each action pairs the view
        /// permission with its own action permission.
        /// </summary>
        private const string ViewPermissionId = "64250B70-86F7-4A5B-AAAF-8E668DD1F44E";
        private const string AddPermissionId = "558EB30A-75CD-4FEF-99A7-482F73D0BB2E";
        private const string DeletePermissionId = "346EA7FB-7AC0-44B8-B390-8849776304EA";
        private const string PasswordPermissionId = "8A36AEC6-D7EE-43AF-8904-BF575AC12176";

        /// <summary>
        /// AddCertificateCommand takes the purpose as its parameter, where null means the general
        /// certificate. ActionCommand takes "Delete" or "Password".
        /// </summary>
        public ZertifikatePageViewModel() : base()
        {
            this.AddCertificateCommand = new RelayCommand<ZertifikatVerwendungszweck?>(AddCertificateCommandExecuted, AddCertificateCommandCanExecute);
            
            this.ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);
            
        }

        #region Hamburger

        #region Initializers

        public override IList<IHamburgerMenuItem> InitializeMenuItems()
        {
            List<IHamburgerMenuItem> items = new List<IHamburgerMenuItem>();

            // Guarantees that at least one menu entry exists, even when no certificate was loaded.
            EnsureItemsHasEntry();

            foreach (var certificate in Items)
            {
                NavigationItem item = GetNavigationItem(certificate);

                items.Add(item);
            }

            return items;
        }

        public override IList<IHamburgerMenuBottomBarItem> InitializeBottomBarItems()
        {

            List<IHamburgerMenuBottomBarItem> bottombarItems = [];


            return bottombarItems;
        }

        private void EnsureItemsHasEntry()
        {
            // With nothing loaded, a placeholder for the current user with no purpose is used, so
            // the page shows the general entry to add to.
            if (Items == null || Items.Count == 0)
            {
                var item = new ZertifikatViewModel(this)
                {
                    UserId = MainModule.ActUser.UserId
                };

                Items = [item];
            }
        }

        #endregion

        #region ILoadDataAware

        /// <summary>
        /// This is async void, so the caller does not wait for it. The busy overlay covers the
        /// fetch and the menu rebuild until ClearBusy.
        /// </summary>
        public async void LoadData(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            this.SetBusy("Daten werden vom Server abgerufen...");

            await this.LoadDataAsync();

            this.HamburgerMenuItems = new ObservableCollection<IHamburgerMenuItem>(InitializeMenuItems());

            // Hier das zuletzt verwendete/selektierte Item wieder selektieren
            ZertifikatVerwendungszweck? purpose = null;
            if (LastSelectedMenuitem is NavigationItem nav
                && nav.NavigationTargetParameter is ZertifikatViewModel tag
                && tag.OriginalItem != null)
            {
                {
                    purpose = tag.Verwendungszweck;
                }
            }
            this.HamburgerMenuSelectedItem = this.HamburgerMenuItems.FirstOrDefault(i =>
            {
                if (i is NavigationItem nav && nav.NavigationTargetParameter is ZertifikatViewModel fr)
                {
                    return fr.Verwendungszweck == purpose;
                }

                return false;

            });

            this.ClearBusy();
        }

        public bool LoadDataRequested(Raldero.Infrastructure.Messages.LoadEventMessage data)
        {
            return true;
        }

        public bool IsLoaded { get; set; }

        private async Task LoadDataAsync()
        {
            var items = await CertificateManager.Instance.GetZertifikatViewModelsAsync(this);

            // Replaces the list wholesale, so view models created before the reload are no longer
            // referenced from Items.
            this.Items = new List<ZertifikatViewModel>(items);
        }

        #endregion

        #region Save

        /// <summary>
        /// The item is written onto a database entity in a fresh context, which the finally block
        /// disposes. The item then becomes non-new, is added to the menu if missing, and takes the
        /// saved entity as its baseline.
        /// </summary>
        private async void SaveZertifikat(ZertifikatViewModel zertifikat)
        {
            // wenn es schon einen Eintrag gab - dann hier nur einmal speichern - ansonsten öffnet man das fenster erneut und POFF - schon ist es lange her...
            if (zertifikat.UploadDate == DateTime.MinValue) return;

            // A new context is created for each save and disposed in the finally block, so no
            // tracked entities carry over between saves.
            QlDataContext db = ConnectionManager.NewDataContext();

            try
            {

                // Captured before the flag is reset further down, so the later steps still know
                // the item was new.
                bool isNew = zertifikat.IsNewItem;

                Certificates? dbItem;

                // A new item gets a fresh entity. Otherwise the stored row is fetched by the
                // item's user and purpose, so every existing item maps to its own certificate row.
                if (isNew)
                    dbItem = new Certificates();
                else
                    dbItem = await CertificateManager.Instance.GetCertificateAsync(db, zertifikat.UserId, purpose: zertifikat.Verwendungszweck);

                // Copies the view model's values onto the entity before any add or save.
                zertifikat.WriteValues(dbItem);

                // "Normalnutzer" dürfen nur eigene Zertifikat speichern - wenn es eigene Zertifikate gibt, dann sind das UserID-Zertifikate
                // und haben beim Speichern keinen "Verwendungszweck"

                if (zertifikat.Verwendungszweck == null)
                {
                    if (isNew)
                        db.Certificates.Add(dbItem);

                    await db.SaveChangesAsync();
                }

                if (isNew)
                {
                    zertifikat.IsNewItem = false;

                    // A new item may already be listed, for example the placeholder from
                    // EnsureItemsHasEntry. Only items that are not yet shown are added to Items
                    // and the menu and then selected.
                    var exists = HamburgerMenuItems.Any(i => i is NavigationItem ni && ni.NavigationTargetParameter is ZertifikatViewModel vm && vm == zertifikat);

                    if (!exists)
                        AppendItemsAndHamburgerMenu(zertifikat);
                }

                // The saved entity becomes the item's original. The history list is cleared and
                // reloaded only if it had been loaded before, so history that was never opened
                // stays unloaded.
                zertifikat.OriginalItem = dbItem;
                zertifikat.RestoreOriginalValues();
                zertifikat.CertificateHistory.Clear();

                // Hier überprüfen, ob die Historie infrage kommt, anzuzeigen oder sie noch nicht geladen wurde
                if (zertifikat.IsHistoryLoaded)
                {
                    zertifikat.LoadHistory();
                }
            }
            finally
            {
                if (db != null)
                {
                    await db.DisposeAsync();
                }
            }
        }

        /// <summary>
        /// Fügt Zertifikat Items und Hamburger Elemente der entsprechenden Liste hinzu
        /// </summary>
        /// <param name="zertifikat">ZertifikatViewModel, dass zu den Items hinzugefügt werden soll</param>
        private void AppendItemsAndHamburgerMenu(ZertifikatViewModel zertifikat)
        {
            // Keeps Items and the menu in step and selects the new entry, so the view switches to
            // it.
            Items.Add(zertifikat);
            NavigationItem item = GetNavigationItem(zertifikat);
            this.HamburgerMenuItems.Add(item);
            this.HamburgerMenuSelectedItem = item;
        }

        public bool SaveData()
        {
            // ToArray takes a snapshot, because SaveZertifikat can append to Items while this loop
            // runs. SaveZertifikat is async void, so each save is started without waiting, and
            // true is returned regardless of the outcome.
            foreach (var baustelle in Items
                .Where(z => z.HasChanges || z.CertificateHistory.Any(h => h.HasChanges))
                .ToArray())
            {
                SaveZertifikat(baustelle);
            }

            return true;
        }

        public bool HasUnsavedChanges()
        {
            // An item counts as unsaved if it or any of its history entries reports changes.
            return Items.Any(z => z.HasChanges || z.CertificateHistory.Any(v => v.HasChanges));
        }

        #endregion
        #endregion

        #region Auswahlbefehle

        #region Behavior
        /// <summary>
        /// Builds the menu entry whose navigation parameter is the view model itself, which is how
        /// LoadData, the action commands and SaveZertifikat find it again. Example: with no purpose
        /// the label is "Allgemein", the tooltip is "Ohne spezifischen Verwendungszweck" and the
        /// glyph is "license-user".
        /// </summary>
        private NavigationItem GetNavigationItem(ZertifikatViewModel zertifikat)
        {
            // Falls Verwendungszweck null ist, ist es kein Verwendungszweck zugeordnet
            string verwendungszweck = !zertifikat.Verwendungszweck.HasValue ? "Allgemein" : zertifikat.Verwendungszweck.ToString();
            string toolTip = zertifikat.Verwendungszweck.HasValue
                ? Raldero.Infrastructure.EnumHelper<ZertifikatVerwendungszweck>
                    .GetDisplayName(zertifikat.Verwendungszweck.Value)
                : "Ohne spezifischen Verwendungszweck";
            // For a set purpose, the icon key is read from the enum value's EnumIconAttribute
            // without a null check, so every purpose value needs that attribute.
            string icon = zertifikat.Verwendungszweck.HasValue ? Raldero.Infrastructure.EnumHelper.GetAttribute<Raldero.Types.Attributes.EnumIconAttribute>(zertifikat.Verwendungszweck.Value).TemplateRessourceKey : "license-user";

            var item = new NavigationItem(new NavigationItemContent(verwendungszweck))
            {
                ToolTipText = toolTip,
                AutoGlyphType = AutoIconGeometryType.Rectangle,
                IsAutoGlyph = false,
                Glyph = icon,
                NavigationTarget = typeof(Priletra.life.Content.Sicherheit.Zertifikate.Views.ZertifikatView),
                NavigationTargetParameter = zertifikat
            };

            return item;
        }
        #endregion
        #region Add
        public RelayCommand<ZertifikatVerwendungszweck?> AddCertificateCommand { get; }

        public RelayCommand<string> ActionCommand { get; }

        private bool AddCertificateCommandCanExecute(ZertifikatVerwendungszweck? zweck)
        {
            return true;
        }

        private void AddCertificateCommandExecuted(ZertifikatVerwendungszweck? zweck)
        {
            // Both the view permission and the add permission are required; without them nothing
            // happens.
            if (!PermissionManager.ProtectCommand(ViewPermissionId, AddPermissionId)) return;

            StartAddCertificate(zweck);
        }

        private void StartAddCertificate(ZertifikatVerwendungszweck? zweck)
        {
            // Returns the existing item for this purpose, or a new one that is not yet in Items;
            // SaveZertifikat adds it after the first save.
            var zertifikatVM = GetZertifikatViewModel(zweck);

            // Confirmation is asked for only when the item already holds a certificate; answering
            // No leaves it unchanged.
            if (zertifikatVM.Certificate != null &&
                Msg.Show("Digitale Signatur", "Zertifikat ersetzen", "Es ist bereits ein Zertifikat für diesen Verwendungszweck vorhanden, soll das Zertifikat ersetzt werden?", MsgButtons.YesNo, MsgIcons.Error) == MsgResult.No)
            {
                return;
            }

            // Any cancellation in the file dialog, the PIN prompt or the expiry retry stops the
            // whole add without changes.
            if (!GetRequiredInputsOrCancel(out var filePath, out var certificatePin, out var x509Certificate))
                return;  // Benutzer hat in Prozessen abgebrochen

            // Freigabekennwort verschlüsseln bevor Änderungen aufs base-Model übergehen
            var encryptedCertificatePin = Priletra.Security.Crypto.Encrypt(certificatePin);

            // Zertifikatbytes holen um später die Binarydata in Klasse gesichert sind - somit kann der Dateipfad gelöscht werden
            var certificateBytes = ReadCertificateBytes(filePath);

            // The view model receives the loaded certificate, the encrypted PIN and the raw bytes,
            // so later saves do not depend on the file.
            zertifikatVM.UpdateCertificate(x509Certificate, encryptedCertificatePin, certificateBytes);

            SaveZertifikat(zertifikatVM);
        }

        private static byte[] ReadCertificateBytes(string filePath)
        {
            // Opens the file with FileShare.None, so another process cannot write it while it is
            // read. The buffer is sized to the full file length.
            using (FileStream sr = new FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read, FileShare.None))
            {
                byte[] certificateBytes = new byte[sr.Length];
                try
                {
                    sr.Read(certificateBytes, 0, certificateBytes.Length);
                }
                catch (Exception)
                {
                    throw;
                }
                finally
                {
                    sr.Close();
                }

                return certificateBytes;
            }
        }

        private ZertifikatViewModel GetZertifikatViewModel(ZertifikatVerwendungszweck? purpose)
        {
            // Nullable equality, so a null purpose matches the general item whose purpose is also
            // null.
            var zertifikatVM = Items.FirstOrDefault(z => z.Verwendungszweck == purpose);

            if (zertifikatVM == null)
            {
                zertifikatVM = new ZertifikatViewModel(this)
                {
                    Verwendungszweck = purpose,
                    UserId = MainModule.ActUser.UserId
                };
            }

            return zertifikatVM;
        }

        private bool GetRequiredInputsOrCancel(out string filePath, out string certificatePin, out X509Certificate2? x509Certificate)
        {
            // Both out values are preset so every early return leaves them assigned; filePath is
            // set at the start of each pass.
            certificatePin = string.Empty;
            x509Certificate = null;

            // Each pass starts again at file selection. An expired certificate offers Retry, which
            // picks a new file and PIN; Cancel returns false.
            do
            {
                filePath = GetCertificateFilepathByDialog();
                // An empty path means the dialog was closed without a file.
                if (string.IsNullOrEmpty(filePath))
                    return false;

                if (!StartCertificatePinInput(filePath, out certificatePin, out x509Certificate))
                    return false;

                if (ValidateCertificateExpiration(x509Certificate))
                    return true;

            } while (Msg.Show("Digitale Signatur", "Ungültiges Zertifikat", "Das Zertifikat kann nicht verwendet werden. Es ist nicht mehr gültig. Sollte diese Aussage nicht stimmen, prüfen Sie die Datumseinstellungen Ihres PCs.", MsgButtons.RetryCancel, MsgIcons.Error) == MsgResult.Retry);

            return false;
        }

        private string GetCertificateFilepathByDialog()
        {
            string? fileName = null;

            using (CommonOpenFileDialog dlg = new CommonOpenFileDialog())
            {
                dlg.Title = "Zertifikat öffnen";
                dlg.Multiselect = false;
                dlg.EnsureFileExists = true;
                dlg.EnsurePathExists = true;
                // Only .p12 and .pfx files are offered by default, matching the PKCS#12 loader
                // used in ValidateCertificateInputs; "*.*" lets the user pick other files, which
                // then fail in that loader.
                dlg.Filters.Add(new CommonFileDialogFilter("Alle unterstützten X509-Zertifikate", "*.p12;*.pfx"));
                dlg.Filters.Add(new CommonFileDialogFilter("PKCS#12 Softtoken", "*.p12"));
                dlg.Filters.Add(new CommonFileDialogFilter("Privater Informationsaustausch", "*.pfx"));
                dlg.Filters.Add(new CommonFileDialogFilter("Alle Dateien", "*.*"));
                // Falls back to My Documents when the last certificate folder is missing; any
                // error here is ignored, so the dialog still opens.
                try
                {
                    dlg.InitialDirectory = FileSystemManager.GetDirectoryIfExists(App.Settings.LastCertificateFolder, Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
                }
                catch
                { }


                CommonFileDialogResult result = dlg.ShowDialog();

                // Any result other than Ok returns an empty string, which the caller treats as a
                // cancellation.
                if (result != CommonFileDialogResult.Ok)
                    return string.Empty;

                fileName = dlg.FileName;
            }

            return fileName;
        }

        private bool StartCertificatePinInput(string filePath, out string certificatePin, out X509Certificate2? certificate)
        {
            certificate = null;

            CertificatePinValidationResult result;
            System.Security.Cryptography.CryptographicException? exception = null;
            object? errorContent;

            // Repeats PIN entry until the PKCS#12 file loads, the PIN prompt is cancelled, or the
            // error dialog returns anything but Retry. Only CryptographicException is caught, so other load errors
            // propagate.
            do
            {
                if (!PromptPinInput(out certificatePin))
                    return false;

                result = ValidateCertificateInputs(filePath, certificatePin);

                if (result.IsValid)
                {
                    certificate = result.Certificate;
                    return true;
                }

                // Keeps the failure details for the error dialog, which shows the message and
                // passes the exception along.
                exception = result.Exception;
                errorContent = result.ErrorContent;

            } while (Msg.Show("Digitale Signatur", "Fehler beim Lesen des Zertifikats", errorContent.ToString(), MsgButtons.RetryCancel, MsgIcons.Error, default, exception) == MsgResult.Retry);

            return false;

        }

        private bool PromptPinInput(out string certificatePin)
        {
            certificatePin = string.Empty;

            // Loops while the prompt is confirmed. A blank or whitespace-only PIN, such as "   ",
            // re-prompts, and cancelling returns false.
            while (seltania.controlsWPF.Input.Show("Digitale Signatur", "Geben Sie die PIN ein. Die PIN ist ein privater Schlüssel (wie ein Kennwort), der Ihnen zum Zertifikat mitgeteilt wurde.", ref certificatePin, seltania.controlsWPF.Input.InputTypes.Password))
            {
                if (certificatePin.Trim() == string.Empty) continue;

                return true;
            }

            return false;
        }

        private CertificatePinValidationResult ValidateCertificateInputs(string fileName, string certificatePin)
        {
            try
            {
                // Loads the file as PKCS#12 using the PIN as the password. A wrong PIN or an
                // unreadable file surfaces as CryptographicException, which becomes an invalid
                // result.
                X509Certificate2 certificate = System.Security.Cryptography.X509Certificates.X509CertificateLoader.LoadPkcs12FromFile(fileName, certificatePin);
                return new CertificatePinValidationResult(certificate);
            }
            catch (System.Security.Cryptography.CryptographicException ex)
            {
                return new CertificatePinValidationResult(ex);
            }
        }

        /// <summary>
        /// Prüft ob das Zertifikat noch gültig ist. Ist es abgelaufen, wird false zurückgegeben
        /// </summary>
        private bool ValidateCertificateExpiration(X509Certificate2 x509Certificate)
        {
            // Compares against today's date at midnight, so a certificate whose NotAfter is
            // earlier today still counts as valid. Example: with NotAfter today at 08:00 and the
            // current time 15:00, 08:00 is at or after 00:00, so the check passes.
            return x509Certificate.NotAfter >= DateTime.Now.Date;
        }

        #endregion

        #region ActionCommand

        private bool ActionCommandCanExecute(string? param)
        {
            // Drives the enabled state of the menu entries. "Password" needs a selected item that
            // is protected, "Delete" needs one holding a certificate, and any other parameter
            // disables the entry.
            return param switch
            {
                "Password" => 
                    HamburgerMenuSelectedItem is NavigationItem navigationItem &&
                    navigationItem.NavigationTargetParameter is ZertifikatViewModel zertifikatVM && zertifikatVM.IsProtected,
                "Delete" => HamburgerMenuSelectedItem is NavigationItem navigationItem &&
                    navigationItem.NavigationTargetParameter is ZertifikatViewModel zertifikatVM && zertifikatVM.Certificate != null,
                _ => false
            };
        }

        private void ActionCommandExecuted(string? param)
        {
            // Without a selected certificate entry, the command does nothing.
            if (!(HamburgerMenuSelectedItem is NavigationItem navigationItem)) return;

            if (!(navigationItem.NavigationTargetParameter is ZertifikatViewModel zertifikatVM)) return;

            switch (param)
            {
                case "Password":
                    StartChangePassword(zertifikatVM);
                    break;
                case "Delete":
                    StartDeleteCertificate(zertifikatVM);
                    break;
                default:
                    // Only "Password" and "Delete" are expected; these are the only parameters
                    // GetActionMenu passes.
                    throw new InvalidOperationException();
            }
        }
        #endregion
        #region Change Password
        private void StartChangePassword(ZertifikatViewModel zertifikat)
        {
            // Both the view permission and the password permission are required.
            if (!PermissionManager.ProtectCommand(ViewPermissionId, PasswordPermissionId)) return;

            ChangePassword(zertifikat);
        }

        private void ChangePassword(ZertifikatViewModel zertifikat)
        {
            var newPassword = string.Empty;

            // Uses the new-password input type. The entered value is encrypted before it reaches
            // the view model, and the item is saved only when the dialog is confirmed.
            if (seltania.controlsWPF.Input.Show("Freigabekennwort", "Geben Sie hier das neue Freigabekennwort ein:", ref newPassword, seltania.controlsWPF.Input.InputTypes.NewPassword))
            {
                zertifikat.ChangeFreigabekennwort(Priletra.Security.Crypto.Encrypt(newPassword), true);

                SaveZertifikat(zertifikat);
            }
        }

        #endregion

        #region Delete

        private void StartDeleteCertificate(ZertifikatViewModel zertifikat)
        {
            // Both the view permission and the delete permission are required.
            if (!PermissionManager.ProtectCommand(ViewPermissionId, DeletePermissionId)) return;

            DeleteCertificate(zertifikat);
        }

        private void DeleteCertificate(ZertifikatViewModel zertifikat)
        {
            // Only Cancel aborts; any other result goes on to remove the certificate from the view
            // model and save.
            if (Msg.Show("Zertifikat löschen", "Zertifikat löschen?", "Möchten Sie das Zertifikat aus Ihrem Benutzerprofil entfernen? Danach kann es weder von Ihnen noch von einem anderen Benutzer verwendet werden. Fortfahren?", MsgButtons.OkCancel, MsgIcons.Attention) == MsgResult.Cancel)
                return;

            zertifikat.DeleteCertificate();

            SaveZertifikat(zertifikat);
        }
        #endregion
        #endregion
        #region ActionMenu

        /// <summary>
        /// Builds a new array on every read. The add entry passes no parameter, so
        /// AddCertificateCommand receives null and works on the general certificate.
        /// </summary>
        public ActionItemBase[] ActionMenuItems => GetActionMenu();

        public ActionItemBase[] ContextMenuItems { get; }
        public Action<ISupportsActionMenu> UpdateActionMenuItems { get; set; }


        #region Hamburger Menu Initializers

        private ActionItemBase[] GetActionMenu()
        {

            return [
                new ActionItem("Allgemeines Zertifikat ablegen", "share-small", AddCertificateCommand),
                new ActionSeparatorItem(),
                new ActionItem("Zertifikat löschen", "trash-small", ActionCommand, "Delete"),
                new ActionItem("Freigabekennwort ändern", "tool-pencil-small", ActionCommand, "Password")

                ];
        }

        #endregion
        #endregion

    }
}
