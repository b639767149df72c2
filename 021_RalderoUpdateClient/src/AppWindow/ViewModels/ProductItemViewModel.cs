using System.IO;
using Priletra.Setup.Helper.Installer;
using Priletra.Setup.Helper.Installer.Enums;
using Priletra.Setup.Helper.Update;
using Raldero.Update.Client.Desktop.Manager;
using Raldero.Update.Client.Shell.Models;
using Raldero.Update.RelayCommand;

namespace Raldero.Update.Client.AppWindow.ViewModels
{
    /// <summary>
    /// One product row (installed or offered): downloads its package with the shell's HttpReader and
    /// installs it with the setup helper's PackageInstaller, locally or through the delegation service.
    /// </summary>
    public class ProductItemViewModel : ViewModelBase
    {
        private const string ShellExeName = "priletra-shell.exe";

        public UpdateEntryModel Entry { get; }

        public AppWindowViewModel Owner { get; }

        /// <summary>
        /// The row's update button: queues the product with the update queue.
        /// </summary>
        public RelayCommand<object?> UpdateCommand { get; }

        public ProductItemViewModel(AppWindowViewModel owner, UpdateEntryModel entry)
        {
            Owner = owner;
            Entry = entry;
            UpdateCommand = new RelayCommand<object?>(async _ => await QueueUpdateAsync(), _ => CanUpdate && !IsUpdating);
        }

        public int Id => Entry.ID;
        public string Product => Entry.Product;
        public Version? Version => Entry.Version;
        public Version? UpdateVersion => Entry.UpdateVersion;
        public bool CanUpdate => Entry.CanUpdate;
        public int[]? Required => Entry.Required;

        public bool IsUpdating { get => GetValue<bool>(); set => SetValue(value); }
        public bool HasInstallError { get => GetValue<bool>(); set => SetValue(value); }
        public int Progress { get => GetValue<int>(); set => SetValue(value); }
        public string? StatusText { get => GetValue<string?>(); set => SetValue(value); }

        /// <summary>
        /// Queues this product; its prerequisites are looked up among the products the owner's update
        /// service provides.
        /// </summary>
        public Task QueueUpdateAsync() => UpdateQueueManager.Instance.AddUpdateTaskAsync(this, [.. Owner.ProvidedList ?? [this]]);

        public void PrepareForUpdate()
        {
            IsUpdating = true;
            HasInstallError = false;
            Progress = 0;
            StatusText = "Wartet auf Aktualisierung...";
        }

        public async Task<bool> DownloadAsync()
        {
            try
            {
                await new HttpReader().DownloadFileAsync(Entry, (_, progress, text) => { Progress = progress; StatusText = text; });
                // HttpReader returns without a file when the server answers with an error status.
                if (string.IsNullOrEmpty(Entry.DownloadFilePath))
                    throw new InvalidOperationException("Das Installationspaket konnte nicht abgerufen werden.");
                return true;
            }
            catch (Exception ex)
            {
                IsUpdating = false;
                HasInstallError = true;
                StatusText = ex.Message;
                return false;
            }
        }

        public async Task<bool> InstallProductAsync(bool delegated)
        {
            var installer = new PackageInstaller(Path.Combine(Shell.App.Properties.Path, ShellExeName), e => { Progress = e.Progress; StatusText = e.Message; });
            var result = await installer.InstallPackageAsync(Entry.DownloadFilePath, Entry.CommandLine ?? string.Empty, delegated ? ExecutionKind.Delegated : ExecutionKind.Local);

            IsUpdating = false;
            HasInstallError = !result.Success;
            StatusText = result.Success ? "Installation erfolgreich" : result.GetExitCodeMessage();
            return result.Success;
        }
    }
}
