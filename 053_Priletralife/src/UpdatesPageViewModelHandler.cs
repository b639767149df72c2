/*
 * Uploads the build output of the selected update from a share folder to the FTP server. It first
 * creates the remote directory chain, then sends each file in turn. After that it picks one setup
 * file and records its download URL, size, CRC and SHA-256 on the selected update. A busy state is
 * set at the start and cleared in finally, and a selected update is required throughout.
 */
extern alias updateclient;
using Raldero.Components.Dialogs;
using Raldero.Infrastructure.Cryptography;
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;

namespace Priletra.life
{
    public partial class UpdatesPageViewModel
    {
        /// <summary>
        /// Being async void, it cannot be awaited. A rethrown exception surfaces on the
        /// synchronization context rather than reaching a caller.
        /// </summary>
        internal async void StartUpload()
        {
            SetBusy("Dateien werden hochgeladen...");

            try
            {
                string subPath = $"{SelectedUpdate.Produkt}/{SelectedUpdate.Version.Major}.{SelectedUpdate.Version.Minor}.{SelectedUpdate.Version.Revision}";
                // The local folder appends the Build component to subPath, for example Foo/3.2.7
                // plus .1 for Build 1, while the remote folder leaves it out.
                string[] files = Directory.GetFiles($"{LocalInstallationsbuildUri}\\{subPath}.{SelectedUpdate.Version.Build}");

                // The directories must exist before any STOR, and files are then uploaded one
                // after another.
                await EnsureFtpDirectoryExistsAsync(GetSelectedUpdatePath);
                foreach (string item in files)
                {
                    await UploadFileAsync(item);
                }

                string setupSuffix = SelectedUpdate.Architektur switch
                {
                    Raldero.Types.Enums.PlatformArchitektur.x64 => "x64.msi",
                    Raldero.Types.Enums.PlatformArchitektur.ARM64 => "arm64.msi",
                    _ => null
                };

                // The lookup falls back from the architecture suffix, to any .msi/.msp, to any
                // .exe. Contains matches anywhere in the path, not only the extension.
                string setupFile = !string.IsNullOrEmpty(setupSuffix)
                    ? files.FirstOrDefault(x => x.EndsWith(setupSuffix, StringComparison.OrdinalIgnoreCase))
                    : files.FirstOrDefault(x => x.Contains(".msi") || x.Contains(".msp"));

                if (string.IsNullOrEmpty(setupFile))
                {
                    setupFile = files.FirstOrDefault(x => x.Contains(".msi") || x.Contains(".msp"));
                }
                if (string.IsNullOrEmpty(setupFile))
                {
                    setupFile = files.FirstOrDefault(x => x.Contains(".exe"));
                }

                if (!string.IsNullOrEmpty(setupFile))
                {
                    string file = setupFile.Split('\\').Last();
                    SelectedUpdate.DownloadUrl = $"{DownloadBaseUrl}/{subPath}/{file}";
                    // The same stream is read twice. Position is reset to 0 so the SHA-256 covers
                    // the whole file after the CRC pass.
                    await using (FileStream Filestream = new FileStream(setupFile, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        SelectedUpdate.Größe = Filestream.Length;
                        SelectedUpdate.CRC = MainModule.CRC32.Instance.GetCrc32(Filestream);
                        Filestream.Position = 0;
                        SelectedUpdate.DownloadHash = updateclient::Raldero.Infrastructure.Cryptography.FileHelper.ComputeSHA256(Filestream);
                    }
                }
                // Shown even when no setup file was found, in which case URL, size and hashes keep
                // their previous values.
                Msg.Show("Aktualisierung", "Erfolgreich", "Die Dateien wurden erfolgreich hochgeladen.", MsgButtons.Ok, MsgIcons.Information, MsgResult.None, null);
            }
            catch (Exception ex)
            {
                throw;
            }
            finally
            {
                ClearBusy();
            }
        }

        /// <summary>
        /// Issues MKD for each path prefix in turn, for example /Foo and then /Foo/3.2.7. The port
        /// is kept only when it is not the scheme default.
        /// </summary>
        private async Task EnsureFtpDirectoryExistsAsync(string directoryUrl)
        {
            Uri baseUri = new Uri(directoryUrl);
            string current = baseUri.Scheme + "://" + baseUri.Host;
            if (!baseUri.IsDefaultPort)
            {
                current += $":{baseUri.Port}";
            }

            string[] segments = baseUri.AbsolutePath.Split('/', StringSplitOptions.RemoveEmptyEntries);

            foreach (string segment in segments)
            {
                current += "/" + segment;
                await TryCreateDirectoryAsync(current);
            }
        }

        private async Task TryCreateDirectoryAsync(string directoryUrl)
        {
            FtpWebRequest request = (FtpWebRequest)WebRequest.Create(directoryUrl);
            request.Method = "MKD";
            request.Credentials = new NetworkCredential(FtpUser, FtpSec);
            request.KeepAlive = false;
            request.Proxy = WebRequest.DefaultWebProxy;

            try
            {
                using FtpWebResponse _ = (FtpWebResponse)await request.GetResponseAsync();
            }
            catch (WebException ex) when (ex.Response is FtpWebResponse response &&
                                         response.StatusCode == FtpStatusCode.ActionNotTakenFileUnavailable)
            {
                // Verzeichnis existiert bereits
            }
        }
        /// <summary>
        /// Clears busy before rethrowing, and StartUpload's finally clears it again. It returns
        /// true only on success, and the caller ignores the value.
        /// </summary>
        private async Task<bool> UploadFileAsync(string Filepath)
        {
            WebClient wc = new WebClient();
            string FileName = Filepath.Split('\\').Last();
            wc.Credentials = new NetworkCredential(FtpUser, FtpSec);
            try
            {
                await wc.UploadFileTaskAsync(new Uri(GetSelectedUpdatePath + FileName), "STOR", Filepath);
            }
            catch (Exception ex)
            {
                ClearBusy();
                throw;
            }

            return true;
        }

        protected override bool ChangeTrackingEnabled => false;
    }
}
