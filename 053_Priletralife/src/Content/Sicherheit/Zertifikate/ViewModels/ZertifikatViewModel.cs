using Raldero.Components.Commands;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.Managers;
using Priletra.life.Content.Sicherheit.Zertifikate.Managers;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Media;

namespace Priletra.life.Content.Sicherheit.Zertifikate.ViewModels
{
    /// <summary>
    /// ViewModel für das Zertifikat.
    /// </summary>
    internal class ZertifikatViewModel : SingleDbDataItemViewModel<Certificates>
    {
        /// <summary>
        /// Der Name des Benutzers, der das Zertifikat geladen hat.
        /// </summary>
        public string UserName { get; } = MainModule.ActUser.FullName ?? MainModule.ActUser.UserName;

        #region Konstruktor

        /// <summary>
        /// Erzeugt eine neue Instanz des <see cref="ZertifikatViewModel"/> für ein neues Zertifikat.
        /// </summary>
        public ZertifikatViewModel(ZertifikatePageViewModel parent)
        {
            // The new-item constructor sets no certificate fields, so the state text stays unset
            // unless the change tracker already reports changes when DataChanged runs below.
            IsNewItem = true;
            Verwendungszweck = null;
            CertificateHistory = [];

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            DataChanged();

            Parent = parent;
        }

        /// <summary>
        /// Erzeugt eine neue Instanz des <see cref="ZertifikatViewModel"/>.
        /// </summary>
        public ZertifikatViewModel(Certificates dbItem, ZertifikatePageViewModel parent)
        {
            // Existing items start unchanged; ReadValues resets the change tracker after copying
            // the entity values.
            IsNewItem = false;
            CertificateHistory = [];

            ActionCommand = new RelayCommand<string>(ActionCommandExecuted, ActionCommandCanExecute);

            // DB Item im View Model ablegen
            OriginalItem = dbItem;

            // Daten einlesen lassen
            ReadValues(dbItem);
            Parent = parent;
        }

        #endregion Konstruktor

        #region Daten

        /// <summary>
        /// Der Verwendungszweck des Zertifikats.
        /// </summary>
        public ZertifikatVerwendungszweck? Verwendungszweck
        {
            get => GetValue<ZertifikatVerwendungszweck?>(nameof(Verwendungszweck));
            set => SetValue(value, nameof(Verwendungszweck));
        }

        /// <summary>
        /// Ein Wert, der angibt, ob das Zertifikat passwortgeschützt ist.
        /// </summary>
        public bool IsProtected
        {
            get => GetValue<bool>(nameof(IsProtected));
            set => SetValue(value, nameof(IsProtected));
        }
        /// <summary>
        /// Der Zeitpunkt ab wann das Zertifikat gültig ist.
        /// </summary>
        public DateTime? ValidFrom
        {
            get => GetValue<DateTime?>(nameof(ValidFrom));
            set => SetValue(value, nameof(ValidFrom));
        }
        /// <summary>
        /// Der Zeitpunkt bis wann die Zertifikat gültig ist.
        /// </summary>
        public DateTime? ValidTo
        {
            get => GetValue<DateTime?>(nameof(ValidTo));
            set => SetValue(value, nameof(ValidTo));
        }

        /// <summary>
        /// Der Zeitpunkt, wann das Zertifikat hochgeladen wurde.
        /// </summary>
        public DateTime UploadDate
        {
            get => GetValue<DateTime>(nameof(UploadDate));
            set => SetValue(value, nameof(UploadDate));
        }

        /// <summary>
        /// Der Zeitpunkt, wann das Zertifikat zuletzt genutzt wurde.
        /// </summary>
        public DateTime? LastUsedDate
        {
            get => GetValue<DateTime?>(nameof(LastUsedDate));
            set => SetValue(value, nameof(LastUsedDate));
        }

        /// <summary>
        /// Das persönliche Zertifikat als Byte-Array.
        /// </summary>
        public byte[] Certificate
        {
            get => GetValue<byte[]>(nameof(Certificate));
            // Only the certificate bytes trigger DataChanged, so the state text and brush are
            // recomputed once validity dates are set before the bytes, as UpdateCertificate and
            // DeleteCertificate do.
            set => SetValue(value, DataChanged, nameof(Certificate));
        }

        /// <summary>
        /// Das Freigabekennwort des Kunden für sein persönliches Zertifikats (Verschlüsselt).
        /// </summary>
        public string CertificateSec
        {
            get => GetValue<string>(nameof(CertificateSec));
            set => SetValue(value, nameof(CertificateSec));
        }

        /// <summary>
        /// Die ID des Benutzers des Zertifikats.
        /// </summary>
        public int UserId
        {
            get => GetValue<int>(nameof(UserId));
            set => SetValue(value, nameof(UserId));
        }

        /// <summary>
        /// Ein Wert, der angibt, ob das Zertifikat automatisch vom PriletraOffice-Client zur Unterschrift verwendet werden darf.
        /// </summary>
        public bool UserAutoSig
        {
            get => GetValue<bool>(nameof(UserAutoSig));
            set => SetValue(value, nameof(UserAutoSig));
        }

        /// <summary>
        /// Das Freigabekennwort für das Zertifikat (Verschlüsselt)
        /// </summary>
        public string ProtectedSec
        {
            get => GetValue<string>(nameof(ProtectedSec));
            set => SetValue(value, nameof(ProtectedSec));
        }
        #endregion Daten

        #region Historie

        /// <summary>
        /// Der Verlauf des Zertifikats.
        /// </summary>
        public ObservableCollection<ZertifikatVerlaufViewModel> CertificateHistory
        {
            get => GetValue<ObservableCollection<ZertifikatVerlaufViewModel>>(nameof(CertificateHistory));
            set => SetValue(value, nameof(CertificateHistory));
        }
        public bool IsHistoryLoaded { get; set; }
        public bool IsHistoryVisible { get; set; }

        #endregion Historie

        #region Commands

        /// <summary>
        /// Ruft das Command für die Aktionen der Verlinkungen anzuzeigen
        /// </summary>
        public RelayCommand<string> ActionCommand { get; }

        /// <summary>
        /// Ermittelt, ob das Command cmdActionButtonCommand ausführbar ist.
        /// </summary>
        /// <param name="param">Die ID der auszuführenden Aktion.</param>
        /// <returns></returns>
        private bool ActionCommandCanExecute(string param)
        {
            // Only "History" is accepted; any other parameter disables the command, and the
            // default branch in ActionCommandExecuted throws for it.
            return param is "History";
        }
        private void ActionCommandExecuted(string param)
        {
            switch (param)
            {
                case "History":
                    ToggleHistory();
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Shows the history but never hides it; the loader runs only until IsHistoryLoaded is set.
        /// </summary>
        private void ToggleHistory()
        {
            if (!IsHistoryLoaded)
                LoadHistory();

            IsHistoryVisible = true;
            RaisePropertyChanged(nameof(IsHistoryVisible));
        }

        /// <summary>
        /// Async void: exceptions here cannot be awaited by the caller. The loaded rows replace the
        /// collection; unsaved entries with Id 0 are kept and appended after the loaded rows.
        /// </summary>
        internal async void LoadHistory()
        {
            var history = (await CertificateManager.Instance.GetZertifikatVerlaufViewModelsAsync(UserId, Verwendungszweck)).ToArray();

            int[] vmIds = [.. history.Select(x => x.Id)];
            // Every saved entry already shown must still exist in the loaded history; otherwise loading
            // would silently drop it.
            if (CertificateHistory.Any(ch => ch.Id is not 0 && !vmIds.Contains(ch.Id)))
                throw new InvalidOperationException();

            var hadChanges = HasChanges;
            CertificateHistory = new ObservableCollection<ZertifikatVerlaufViewModel>(history.Concat(CertificateHistory.Where(ch => ch.Id is 0)));
            IsHistoryLoaded = true;
            // Replacing the collection counts as a change, so the tracker is reset to keep a plain
            // history load from marking the item dirty.
            if (!hadChanges)
                ResetChangeTracker();
        }

        #endregion Commands

        #region Eigenschaften

        /// <summary>
        /// Ruft gibt an, was beim letzten Laden der Daten aus der Datenbank passiert ist.
        /// </summary>
        public string StateDisplayText { get; set; }

        /// <summary>
        /// Die Farbe des <see cref="StateDisplayText"/>.
        /// </summary>
        public Brush StateBrush { get; set; }

        /// <summary>
        /// Ein Wert, der angibt, ob es ein neues Zertifikat ist, oder ein bestehendes bearbeitet wird.
        /// </summary>
        public bool IsNewItem { get; set; }

        public ZertifikatePageViewModel Parent { get; }

        #endregion Eigenschaften

        #region Methoden

        private void DataChanged()
        {
            // Without tracked changes the state text and brush keep their previous values.
            if (!HasChanges)
                return;

            var now = DateTime.Now;
            // Order matters: a missing certificate wins over the dates, and "not yet valid" wins
            // over "expired". Null dates compare false, so a certificate without dates is shown as
            // valid.
            if (Certificate == null)
            {
                StateDisplayText = "Kein Zertifikat gespeichert.";
                StateBrush = App.GetBrush("QlYellowDark", true);
            }
            else if (ValidFrom > now)
            {
                StateDisplayText = "Das Zertifikat ist noch nicht gültig.";
                StateBrush = App.GetBrush("QlRedDark", true);
            }
            else if (ValidTo < now)
            {
                StateDisplayText = "Das Zertifikat ist bereits abgelaufen.";
                StateBrush = App.GetBrush("QlRedDark", true);
            }
            else
            {
                StateDisplayText = "Ein gültiges Zertifikat wurde gespeichert.";
                StateBrush = App.GetBrush("QlGreenDark", true);
            }

            RaisePropertyChanged(nameof(StateDisplayText));
            RaisePropertyChanged(nameof(StateBrush));
        }
        public override void ReadValues(Certificates Item)
        {
            // Daten einlesen
            IsProtected = Item.IsProtected;
            ValidFrom = Item.ValidFrom;
            ValidTo = Item.ValidTo;
            UploadDate = Item.UploadDate;
            LastUsedDate = Item.LastUsedDate;
            Certificate = Item.Certificate;
            CertificateSec = Item.CertificateSec;
            UserId = Item.UserID;
            ProtectedSec = Item.ProtectedSec;
            UserAutoSig = Item.UserAutoSig;

            // Historie
            CertificateHistory.Clear();
            // Runs before ResetChangeTracker so that HasChanges is still true from the assignments
            // above and the state text gets computed.
            DataChanged();

            // Änderungen zurücksetzen
            ResetChangeTracker();
        }

        public override void WriteValues(Certificates Item)
        {
            // Each field is written only when it differs, so unchanged entity properties are not
            // marked modified by the data context.
            if (!Equals(IsProtected, Item.IsProtected))
                Item.IsProtected = IsProtected;

            if (!Equals(ValidFrom, Item.ValidFrom))
                Item.ValidFrom = ValidFrom;

            if (!Equals(ValidTo, Item.ValidTo))
                Item.ValidTo = ValidTo;

            if (!Equals(UploadDate, Item.UploadDate))
                Item.UploadDate = UploadDate;

            if (!Equals(LastUsedDate, Item.LastUsedDate))
                Item.LastUsedDate = LastUsedDate;

            // Equals on byte arrays compares references, so a byte-identical copy still counts as
            // different and is written.
            if (!Equals(Certificate, Item.Certificate))
                Item.Certificate = Certificate;

            if (!Equals(CertificateSec, Item.CertificateSec))
                Item.CertificateSec = CertificateSec;

            if (!Equals(UserId, Item.UserID))
                Item.UserID = UserId;

            if (!Equals(ProtectedSec, Item.ProtectedSec))
                Item.ProtectedSec = ProtectedSec;

            if (!Equals(UserAutoSig, Item.UserAutoSig))
                Item.UserAutoSig = UserAutoSig;

            // Historie
            foreach (var ch in CertificateHistory)
            {
                // Id 0 marks a history entry created in this view model; it gets a new entity,
                // while others are looked up among the entity's loaded histories.
                var newEntity = ch.Id is 0;
                var certificateHistory = newEntity switch
                {
                    true => new(),
                    false => Item.CertificatesHistories.FirstOrDefault(c => c.ID == ch.Id),
                };

                // History rows link to the certificate through the user ID, matching the
                // CertificateID filter used when reading history.
                if (newEntity)
                    ch.CertificateId = UserId;

                ch.WriteValues(certificateHistory);

                if (newEntity)
                    Item.CertificatesHistories.Add(certificateHistory);
            }
        }

        public override bool SupportsTechDaten { get; }

        private void AddHistory(string serialNumber, string expirationDateString)
        {
            var actionText = $"{MainModule.ActUser.Acronym}: Zertifikat gespeichert.";
            var details = $"Das neue Zertifikat mit der Seriennummer {serialNumber} ist gültig bis: {expirationDateString}";
            AddToHistory(actionText, details);
        }

        private void AddToHistory(string actionText, string details)
        {
            CertificateHistory.Add(new ZertifikatVerlaufViewModel(actionText, details, UserId));
        }

        public void DeleteCertificate()
        {
            // The dates are cleared before the bytes so that DataChanged, raised by the
            // Certificate setter, sees the final state.
            Certificate = null;
            ValidFrom = null;
            ValidTo = null;

            AddToHistory($"{MainModule.ActUser.Acronym}: Zertifikat gelöscht.", "Das Zertifikat wurde gelöscht.");
        }

        public void UpdateCertificate(System.Security.Cryptography.X509Certificates.X509Certificate2 certificate, string certificatePinEncrypted, byte[] certificateBytes)
        {
            ValidFrom = certificate.NotBefore;
            ValidTo = certificate.NotAfter;
            UploadDate = DateTime.Now;
            CertificateSec = certificatePinEncrypted;
            // Assigned last because this setter runs DataChanged, which needs the new validity
            // dates.
            Certificate = certificateBytes;

            AddHistory(certificate.SerialNumber, certificate.GetExpirationDateString());
        }

        public void ChangeFreigabekennwort(string freigabekennwort, bool isEncrypted)
        {
            if (!isEncrypted)
                freigabekennwort = Priletra.Security.Crypto.Encrypt(freigabekennwort);
            ProtectedSec = freigabekennwort;

            AddToHistory($"{MainModule.ActUser.Acronym}: Kennwort geändert.", "Das Freigabekennwort für dieses Zertifikat wurde geändert.");
        }

        #endregion Methoden
    }
}
