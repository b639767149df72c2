/*
 * Handles one signed install request per service start and then shuts the host down. The request
 * fields arrive as configuration keys and are joined into a semicolon-separated message. That
 * message is checked against a Base64 HMAC-SHA256 signature computed with a key taken from the
 * environment, and the timestamp must lie within two minutes of the current time. For an INSTALL
 * request the worker first removes the registry entries and folder of an older update client, then
 * launches the given executable with the given arguments. Failures in these steps are logged
 * rather than thrown.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using System.Diagnostics;
using System.Security.Cryptography;
using System.Text;

namespace Priletra.WindowsService.Delegation.Services
{
    class PriletraShellService : BackgroundService
    {
        private readonly ILogger<PriletraShellService> Logger;
        private readonly IConfiguration Config;
        private readonly IHostApplicationLifetime Lifetime;

        public PriletraShellService(ILogger<PriletraShellService> logger, IConfiguration config, IHostApplicationLifetime lifetime)
        {
            Logger = logger;
            Config = config;
            Lifetime = lifetime;
        }

        protected override async Task ExecuteAsync(CancellationToken ct)
        {
            Logger.LogInformation("Priletra.DelegationService started.");

            string? timestamp = Config["timestamp"];
            string? hmac = Config["hmac"];
            string? command = Config["command"];
            string? path = Config["path"];
            string? commandline = Config["commandline"];
            // Shared key with the sender (Priletra.Setup.Helper); from the service's environment, never from the start arguments.
            string? hmacKey = Environment.GetEnvironmentVariable("PRILETRA_DELEGATION_HMAC_KEY");

            // path and commandline may be absent at this point; they enter the signed message as
            // empty text and are checked only for INSTALL.
            if (timestamp == null || hmac == null || command == null || string.IsNullOrEmpty(hmacKey))
                return;

            // Dieselbe Reihenfolge wie im Client: Timestamp;Command;Path;CommandLine
            string message = $"{timestamp};{command};{path};{commandline}";

            using var sha = new HMACSHA256(Encoding.UTF8.GetBytes(hmacKey));
            byte[] computed = sha.ComputeHash(Encoding.UTF8.GetBytes(message));
            string computedBase64 = Convert.ToBase64String(computed);

            // Compares the Base64 texts in constant time. FixedTimeEquals returns false when the
            // lengths differ, so a malformed hmac simply ends the request.
            if (!CryptographicOperations.FixedTimeEquals(
                Encoding.UTF8.GetBytes(computedBase64), Encoding.UTF8.GetBytes(hmac)))
                return;

            // A timestamp carrying an offset is converted to UTC. For example, a request sent at
            // 10:00Z and read at 10:03Z differs by 3 minutes and is dropped. Because the absolute
            // difference is used, timestamps up to two minutes in the future are also accepted.
            if (!DateTime.TryParse(timestamp, null,
                System.Globalization.DateTimeStyles.AdjustToUniversal, out var sentTime) ||
                Math.Abs((DateTime.UtcNow - sentTime).TotalMinutes) > 2)
                return;

            // The command is matched ignoring case; any other command takes no action before the
            // host is stopped.
            switch (command.ToUpperInvariant())
            {
                case "INSTALL":
                    // Cleanup runs before the path checks, so it happens even when the request
                    // lacks a path or command line.
                    CleanObsoleteUpdateClientInstallation();
                    try
                    {
                        if (string.IsNullOrEmpty(path) || string.IsNullOrEmpty(commandline))
                            return;
                        StartInstallationProcess(path, commandline);
                    }
                    catch (Exception ex)
                    {
                        Logger.LogError(ex, "Priletra.DelegationService::ExecuteAsync(INSTALL)");
                    }
                    break;
                case "UNINSTALL":
                    break;
            }

            // Ends the host after a single processed request, which in turn lets the service host
            // stop the service.
            Lifetime.StopApplication();
        }

        /// <summary>
        /// Starts the installation process with the given path and command line.
        /// </summary>
        private void StartInstallationProcess(string shellPath, string commandLine)
        {
            try
            {
                var startInfo = new ProcessStartInfo
                {
                    UseShellExecute = false,
                    CreateNoWindow = true,
                    FileName = shellPath,
                    Arguments = commandLine
                };
                // The process is started and its handle is released at once, so the service never
                // waits for the installer to exit. A null result from Process.Start becomes an
                // exception that the catch below logs.
                using (Process priletraShell = Process.Start(startInfo)
                    ?? throw new InvalidOperationException(startInfo.FileName + " konnte nicht gestartet werden."))
                { }
            }
            catch (Exception ex)
            {
                Logger.LogError(ex, "Priletra.DelegationService::StartInstallationProcess");
            }
        }

        /// <summary>
        /// Cleans up the installation of the update client if it is present from a previous update.
        /// </summary>
        private void CleanObsoleteUpdateClientInstallation()
        {
            try
            {
                string programFiles = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                string installDir = Path.Combine(programFiles, "Priletra.update.client");

                bool registryExists;
                // Only the presence of this uninstall key decides whether both registry trees are
                // deleted; the folder check below is independent of it.
                using (RegistryKey? key = Registry.LocalMachine.OpenSubKey(
                    @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{aa3a0ee8-c80b-4fdf-b003-332518a91527}"))
                {
                    registryExists = key != null;
                }

                if (registryExists)
                {
                    Registry.LocalMachine.DeleteSubKeyTree(
                        @"Software\Microsoft\Windows\CurrentVersion\Uninstall\{aa3a0ee8-c80b-4fdf-b003-332518a91527}",
                        throwOnMissingSubKey: false);
                    Registry.LocalMachine.DeleteSubKeyTree(
                        @"SOFTWARE\Seltania GmbH\Priletra.update.client",
                        throwOnMissingSubKey: false);
                }

                // The folder is removed by a separate cmd process that is not awaited, so this
                // method returns before the deletion and never learns whether it succeeded.
                if (!Directory.Exists(installDir))
                    return;

                // cmd wartet 2 Sekunden, dann löscht rekursiv und macht kein Log
                var startInfo = new ProcessStartInfo
                {
                    FileName = "cmd.exe",
                    Arguments = $"/C timeout /t 2 /nobreak > NUL & rmdir /s /q \"{installDir}\"",
                    WindowStyle = ProcessWindowStyle.Hidden,
                    CreateNoWindow = true,
                    UseShellExecute = false
                };

                Process.Start(startInfo);
            }
            catch (Exception ex)
            {
                // Errors here are only logged, so an INSTALL request still goes on to start the
                // installer.
                Logger.LogError(ex, "CleanObsoleteUpdateClientInstallation failed.");
            }
        }
    }
}
