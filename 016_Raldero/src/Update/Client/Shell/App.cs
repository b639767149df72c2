/*
 * Runs an update client that finds installed products in the registry, asks an update service
 * which of them have newer versions, and either prints those updates, loads them headless, or
 * hands them to a separate desktop client executable. Main first claims a machine-wide named
 * mutex, parses the command line and copies settings into the static Properties and proxy, then
 * picks one path. Every path starts with InitializeAsync, which fetches a core-endpoints JSON
 * document with retries. LoadDataAsync then fills the static InstalledList, sends its
 * product/version pairs to the service and merges the answers back into the entries. InstalledList
 * and SelfUpdateEntry must be filled before InitializeSetupFileRepository decides whether to copy,
 * download or keep the client executable. IUpdateApplication hooks are called at each stage, and
 * most of App's own hook implementations do nothing.
 */
using Raldero.Infrastructure.Cryptography;
using Raldero.Infrastructure.WebProxy;
using Raldero.Update.Client.Shell.Models;
using Priletra.Service;
using Priletra.Service.Model;
using Priletra.Setup.Helper;
using Priletra.Setup.Helper.Update;
using Priletra.Setup.Helper.Update.Enums;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Runtime;
using System.Security;
using System.Security.Principal;
using System.ServiceProcess;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using System.Web;
using System.Windows;

namespace Raldero.Update.Client.Shell
{
    /// <summary>
    /// Static members hold the state that every instance and both ResumeAppState overloads share:
    /// Properties, Settings, the parsed arguments and InstalledList.
    /// </summary>
    public class App : IUpdateApplication
    {
        public readonly static AppProperties Properties = new();
        public readonly static Settings Settings = new();
        internal readonly static CommandLineArguments CommandLineArgs = new();
        public const string QucProductName = "Priletra.Update.Client.Desktop";
        private const string QucExeName = "Priletra.update.client.desktop.exe";
        private const int MaxRetries = 3;
        private static UpdateEntryModel[] InstalledList = [];

        /// <summary>
        /// Set by InjectUpdatesInInstalledProducts and null when the service lists no entry for
        /// QucProductName; InitializeSetupFileRepository then treats the online version as 0.0.
        /// </summary>
        public UpdateEntryModel? SelfUpdateEntry;

        /// <summary>
        /// Group 1 is the text between the first '[' and the next ']', and group 2 is everything
        /// after it: "[Registry]HKEY_CURRENT_USER\Software\X" gives "Registry" and
        /// "HKEY_CURRENT_USER\Software\X". The pattern is unanchored, so text before the '[' is
        /// ignored.
        /// </summary>
        private static Regex versionCheck = new(@"\[(.*?)\](.*)", RegexOptions.Compiled);

        [STAThread]
        public static async Task Main(string[] args)
        {
            // When another process already holds the global mutex, a run without UI ends silently.
            // With UI the user is asked whether to quit, and Yes is the default button.
            if (!EnsureSingleton(isGlobal: true))
            {
                if (!CommandLineArgs.HasUi)
                    return;

                var result = System.Windows.MessageBox.Show(
                    $"Es läuft bereits mindestens eine Instanz dieser Anwendung.{Environment.NewLine}Dies kann zu unerwarteten Ergebnissen führen und ist daher nicht empfehlenswert.{Environment.NewLine}Soll diese App jetzt geschlossen werden?", "Priletra.update",
                    MessageBoxButton.YesNo,
                    MessageBoxImage.Warning,
                    MessageBoxResult.Yes);

                if (result == MessageBoxResult.Yes)
                    return;
            }

            // Captured before parsing so that the welcome and farewell lines appear only for a
            // bare console start.
            var hasNoArgs = !args.Any();

            CommandLineArgs.ValidateAndParse(args);

            LoadSettings();
            if (!ResumeAppState())
            {
                Shutdown();
            }
            
            if(hasNoArgs && !CommandLineArgs.HasUi )
            {
                Console.WriteLine($"Welcome to Priletra.life Update-Client App Version {Assembly.GetExecutingAssembly().GetName().Version}");
            }

            var app = new App();

            // Exactly one mode runs, and check takes precedence over UI.
            if (CommandLineArgs.HasCheck)
            {
                var result = await app.CheckForUpdateAsync();
                // Prints a single line of "Product|Version|UpdateMode" items separated by ';'. The
                // line is empty when nothing is newer or the core data could not be loaded.
                Console.WriteLine(string.Join(";", result));
            }
            else if (CommandLineArgs.HasUi)
                await app.StartUiAsync(app);
            else
                await app.LoadDataAsync(app);

            if (hasNoArgs && !CommandLineArgs.HasUi)
            {
                Console.WriteLine("Bye.");
            }

        }

        /// <summary>
        /// Returns an empty array when the core endpoints cannot be loaded, so the caller prints an
        /// empty line.
        /// </summary>
        private async Task<string[]> CheckForUpdateAsync()
        {
            var result = await InitializeAsync(this);
            if (!result)
                return [];

            return await CheckHasUpdateAsync(CommandLineArgs.CheckProducts);
        }

        /// <summary>
        /// Keeps only service entries for a requested product whose version is higher than the
        /// requested one. Asking for {A: 1.2} when the service returns A 1.3, A 1.1 and B 5.0
        /// yields just "A|1.3|&lt;mode&gt;".
        /// </summary>
        private async Task<string[]> CheckHasUpdateAsync(Dictionary<string, Version> checkProducts)
        {
            var result = await LoadAvailableProductsAsync(checkProducts);
            return [.. result.Where(x => checkProducts.Any(y => y.Key == x.Product && y.Value < x.Version)).Select(x => $"{x.Product}|{x.Version}|{x.UpdateMode}")];
        }

        /// <summary>
        /// Starts the executable whose path InitializeSetupFileRepository stored and passes the
        /// original arguments through unchanged. Launch errors are printed, not thrown, but a
        /// missing path throws.
        /// </summary>
        private void StartUpdateClient()
        {
            if (!CommandLineArgs.HasUi)
            {
                return;
            }

            if (string.IsNullOrEmpty(Properties.StandAloneUpdateClient))
                throw new ArgumentNullException(nameof(Properties.StandAloneUpdateClient));

            var start = new ProcessStartInfo(Properties.StandAloneUpdateClient, CommandLineArgs.OriginArgs)
            {
                UseShellExecute = false,
            };

            try
            {
                Process.Start(start);

            }
            catch (ArgumentNullException ex)
            {
                Console.WriteLine("ArgumentNullException: " + ex.Message);
            }
            catch (InvalidOperationException ex)
            {
                Console.WriteLine("InvalidOperationException: " + ex.Message);
            }
            catch (Win32Exception ex)
            {
                Console.WriteLine("Win32Exception: " + ex.Message);
            }
            catch (Exception ex)
            {
                Console.WriteLine("An unexpected error occurred: " + ex.Message);
            }
        }

        /// <summary>
        /// Throws FileNotFoundException when the file is missing and a generic Exception when the
        /// SHA-256 differs. The comparison is ordinal and case-sensitive, so the given hash must
        /// use the same hex casing as ComputeSHA256Async.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public static async Task ValidateProgramFile(string filePath, string Givenhash)
        {
            if (File.Exists(filePath))
            {

                try
                {
                    var computedHash = await FileHelper.ComputeSHA256Async(filePath);
                    if (string.CompareOrdinal(computedHash, Givenhash) != 0)
                        throw new Exception("Ungültiger Sicherheitscode");
                }
                catch (Exception)
                {
                    throw;
                }
            }
            else
            {
                throw new FileNotFoundException();
            }

        }

        /// <summary>
        /// Makes sure the working directory holds the newest client executable from three sources:
        /// the copy already there, the installed copy and the online entry. For example, working
        /// 0.0 (missing), installed 2.1 and online 2.0 copies the installed file; working 2.0,
        /// installed 2.1 and online 2.3 downloads; working 2.3 does nothing. The stored path always
        /// points into the working directory.
        /// </summary>
        private async Task InitializeSetupFileRepository()
        {
            var workingDir = App.GetWorkingDirectory();

            var currentWorkingDirVersionFilePath = Path.Combine(workingDir, QucExeName);
            Version currentWorkingDirVersion;
            string currentInstalledFilePath = string.Empty;
            try
            {
                // GetVersionInfo throws FileNotFoundException for a missing file. A missing or
                // unversioned file is treated as 0.0, so any other source is newer.
                var fileVersionInfo = FileVersionInfo.GetVersionInfo(currentWorkingDirVersionFilePath);

                if (fileVersionInfo.FileVersion != null)
                    currentWorkingDirVersion = new Version(fileVersionInfo.FileVersion);
                else
                    throw new FileNotFoundException();
            }
            catch (FileNotFoundException)
            {
                currentWorkingDirVersion = new Version();
            }
            catch
            {
                 throw;
            }
            var currentQucVersion = GetCurrentInstalledQucVersion(ref currentInstalledFilePath,ref currentWorkingDirVersion);


            var soureOnlineFile = SelfUpdateEntry;
            var sourceOnlineVersion = soureOnlineFile?.UpdateVersion ?? new Version();

            if (currentWorkingDirVersion < currentQucVersion || currentWorkingDirVersion < sourceOnlineVersion)
            {


                // The installed copy wins when it is at least as new as the online one, so a tie
                // avoids a download.
                if (currentWorkingDirVersion < currentQucVersion && currentQucVersion >= sourceOnlineVersion)
                {
                    CopyFile(currentInstalledFilePath, currentWorkingDirVersionFilePath);
                }
                else if (currentWorkingDirVersion < sourceOnlineVersion)
                {
                    // This branch needs an online version above the working one, and only a
                    // non-null SelfUpdateEntry supplies a version above 0.0.
                    await new HttpReader().DownloadQucFileAsync(soureOnlineFile, currentWorkingDirVersionFilePath);
                    try
                    {
                        // On a hash mismatch or any other validation failure, the downloaded file
                        // is deleted so the version check above will not read it as the current
                        // executable next time. The error is then rethrown.
                        await ValidateProgramFile(currentWorkingDirVersionFilePath, soureOnlineFile!.Hash);
                    }
                    catch
                    {
                        if (File.Exists(currentWorkingDirVersionFilePath))
                            File.Delete(currentWorkingDirVersionFilePath);
                        throw;
                    }
                }
            }
            Properties.StandAloneUpdateClient = currentWorkingDirVersionFilePath;

        }

        private static Version GetCurrentInstalledQucVersion(ref string currentInstalledFilePath, ref Version currentWorkingDirVersion)
        {
            Version currentVersion = new(1, 0, 0, 0);
            try
            {
                var QucResult = InstalledList.SingleOrDefault(x => x.Product == "Priletra.life")?.InstallationPath;
                if (QucResult != null)
                {
                    currentInstalledFilePath = Path.Combine(QucResult, QucExeName);
                    var fileVersionInfo = FileVersionInfo.GetVersionInfo(currentInstalledFilePath);

                    if (fileVersionInfo.FileVersion != null)
                        currentVersion = new Version(fileVersionInfo.FileVersion);
                }
            }
            catch (FileNotFoundException)
            {
                currentWorkingDirVersion = new Version(1, 0, 0, 0);
            }
            catch
            {
            }
            return currentVersion;
        }

        private static void CopyFile(string sourceFile, string targetFile)
        {
            File.Copy(sourceFile, targetFile, true);
        }

        /// <summary>
        /// LoadDataAsync must run before InitializeSetupFileRepository because it fills
        /// InstalledList and SelfUpdateEntry, which decide where the executable comes from.
        /// </summary>
        public async Task StartUiAsync(IUpdateApplication app)
        {
            await InitializeAsync(app);

            var result = await InitializeAsync(app);
            if (!result)
                return;

            await LoadDataAsync(app);
            await InitializeSetupFileRepository();
            StartUpdateClient();
        }

        /// <summary>
        /// False when the core endpoints could not be loaded; the console has printed each attempt's
        /// error, a window shows the failure.
        /// </summary>
        public async Task<bool> LoadDataAsync(IUpdateApplication app)
        {
            var result = await InitializeAsync(app);
            if (!result)
                return false;

            app.BeginLoadInstalledProducts();
            // Assigned before the service query because LoadAvailableProductsAsync without
            // arguments builds its query from InstalledList.
            InstalledList = LoadInstalledProductsAsync();

            app.BeginLoadAvailableProducts();
            var updates = await LoadAvailableProductsAsync();

            // Runs before ApplyAvailableProducts so the hook receives the merged list, with
            // conditional entries added and the client's own entry removed.
            InjectUpdatesInInstalledProducts(updates);

            app.ApplyAvailableProducts(InstalledList, updates);
            await app.LoadingCompleted();
            return true;
        }

        /// <summary>
        /// When no core data arrives, nothing is applied and false is returned. Data is forwarded
        /// to app only when app is another implementation, because App's interface method repeats
        /// the same writes.
        /// </summary>
        private async Task<bool> InitializeAsync(IUpdateApplication app)
        {
            app.BeginLoadCoreData();
            var coreData = await LoadCoreDataCore();

            if (coreData == null)
            {
                return false;
            }

            ApplyCoreData(coreData);

            if (app is not App)
                app.ApplyCoreData(coreData);

            return true;
        }

        /// <summary>
        /// True when the locally detected version equals item.UpdateVersion. A registry condition
        /// takes priority; otherwise the product's vendor registry key is checked, and because the
        /// callback overwrites result, the last registry view that has the root key decides. If
        /// neither view has it, the result is false.
        /// </summary>
        public static bool ValidateInstallation(UpdateEntryModel item)
        {
            bool result = false;

            if (!string.IsNullOrWhiteSpace(item.RegistryCondition))
            {
                result = GetConditionalInstalledVersion(item.RegistryCondition) == item.UpdateVersion;
            }
            else
            {
                RegistrySearcher(x => ValidateRegistryVersion(x, item, out result));
            }
            return result;
        }


        /// <summary>
        /// Reads the "Version" value of the subkey named after the product. A missing or unparsable
        /// value gives false.
        /// </summary>
        private static void ValidateRegistryVersion(Microsoft.Win32.RegistryKey rootReg, UpdateEntryModel item, out bool result)
        {
            var versionString = rootReg.OpenSubKey(item.Product, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)?.GetValue("Version")?.ToString();
            if (Version.TryParse(versionString, out Version? version))
            {
                if (item.UpdateVersion == version)
                {
                    result = true;
                    return;
                }
            }
            result = false;
        }

        /// <summary>
        /// Reads entries from both registry views and then appends one entry for the client itself.
        /// GetCurrentInstalledQucVersion still sees the previous InstalledList here, so on the
        /// first load that entry gets 1.0.0.0.
        /// </summary>
        private UpdateEntryModel[] LoadInstalledProductsAsync()
        {
            List<UpdateEntryModel> Programme = [];

            RegistrySearcher(x => ParseInstalledPrograms(x, Programme));

            var QucPath = "";
            var currentWorkingDirVersion = new Version();
            Programme.Add(new UpdateEntryModel()
            {
                Version = GetCurrentInstalledQucVersion(ref QucPath, ref currentWorkingDirVersion),
                Bezeichnung = "Update-App",
                Product = QucProductName
            });
            return [.. Programme];

        }

        /// <summary>
        /// Skips subkeys listed in ExceptedPrograms and any subkey without a parsable Version and a
        /// non-blank Path. If a name seen in the 32-bit view returns in the 64-bit view with a
        /// higher version, for example 1.2 then 1.4, the existing entry takes 1.4 and the 64-bit
        /// path.
        /// </summary>
        private void ParseInstalledPrograms(Microsoft.Win32.RegistryKey rootReg, List<UpdateEntryModel> Programme)
        {
            foreach (var Prog in rootReg.GetSubKeyNames().Except(Properties.ExceptedPrograms))
            {
                var versionString = rootReg.OpenSubKey(Prog, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)?.GetValue("Version")?.ToString();
                var installationPath = rootReg.OpenSubKey(Prog, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)?.GetValue("Path")?.ToString();

                if (Version.TryParse(versionString, out Version? productVersion))
                {
                    if (!string.IsNullOrWhiteSpace(installationPath))
                    {
                        var sourceModel = Programme.SingleOrDefault(x => x.Bezeichnung == Prog);

                        if (sourceModel != null && sourceModel.Version < productVersion)
                        {
                            sourceModel.Version = productVersion;
                            sourceModel.InstallationPath = installationPath;
                            sourceModel.InstalledProductGuid = GetInstalledProductGuid(Prog);
                        }
                        else
                        {
                            Programme.Add(new UpdateEntryModel
                            {
                                Version = productVersion,
                                InstallationPath = installationPath,
                                InstalledProductGuid = GetInstalledProductGuid(Prog),
                                Bezeichnung = Prog,
                                Product = Prog,
                                CanRun = !string.IsNullOrWhiteSpace(installationPath)
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Searches the uninstall keys, 32-bit view first, for a DisplayName equal to productName
        /// ignoring case, and returns the first matching subkey name. Returns null when nothing
        /// matches.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private string? GetInstalledProductGuid(string productName)
        {
            var hives = new[] { Microsoft.Win32.RegistryView.Registry32, Microsoft.Win32.RegistryView.Registry64 };
            foreach (var view in hives)
            {
                using var baseKey = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, view);
                using var uninstallKey = baseKey.OpenSubKey(@"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

                if (uninstallKey == null)
                    continue;

                foreach (var subKeyName in uninstallKey.GetSubKeyNames())
                {
                    using var appKey = uninstallKey.OpenSubKey(subKeyName, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
                    if (appKey == null)
                        continue;

                    var displayNameObj = appKey.GetValue("DisplayName");
                    var displayName = displayNameObj as string;
                    if (string.IsNullOrWhiteSpace(displayName))
                        continue;

                    if (string.Compare(displayName, productName, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        return subKeyName;
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Opens the vendor key under HKLM in the 32-bit and then the 64-bit view and calls the
        /// callback for each view where the key exists. The callback therefore runs zero, one or
        /// two times.
        /// </summary>
        [ExcludeFromCodeCoverage]
        private static void RegistrySearcher(Action<Microsoft.Win32.RegistryKey> onExecuteRootReg)
        {
            var hives = new[] { Microsoft.Win32.RegistryView.Registry32, Microsoft.Win32.RegistryView.Registry64 };
            foreach (var view in hives)
            {
                var rootReg = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, view)
                    .OpenSubKey(@"SOFTWARE\Seltania GmbH", Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

                if (rootReg != null)
                {
                    onExecuteRootReg.Invoke(rootReg);
                }
            }

        }

        /// <summary>
        /// Sends Mode as the enum's integer value plus indexed pairs taken from checkProducts, or
        /// from InstalledList when checkProducts is null. The index advances only after the Version
        /// key is built, so each pair shares one index: Mode=1, Product[0]=A, Version[0]=1.2,
        /// Product[1]=B, Version[1]=2.0. Keys and values are URL-encoded by the query's ToString.
        /// </summary>
        private async Task<UpdateEntryModel[]> LoadAvailableProductsAsync(Dictionary<string, Version>? checkProducts = null)
        {
            var uriBuilder = new UriBuilder(Properties.GetUpdatesUrl);
            var query = HttpUtility.ParseQueryString(string.Empty);
            query["Mode"] = ((int)Properties.UpdateMode).ToString();
            if (checkProducts != null)
            {
                int i = 0;
                foreach (var checkProduct in checkProducts)
                {
                    query[$"Product[{i}]"] = checkProduct.Key;
                    query[$"Version[{i++}]"] = checkProduct.Value.ToString();
                }
            }
            else
            {
                int i = 0;
                foreach (var installed in InstalledList)
                {

                    query[$"Product[{i}]"] = installed.Product;
                    query[$"Version[{i++}]"] = installed.Version.ToString();
                }
            }

            uriBuilder.Query = query.ToString();
            return await LoadAvailableProductsCore(uriBuilder.ToString());
        }

        /// <summary>
        /// Makes up to three attempts 5 s apart. Each attempt fetches the workstation-property
        /// filter again, collects those properties and requests the entries. After the third
        /// failure an empty array is returned, which callers cannot tell apart from "no updates".
        /// </summary>
        [ExcludeFromCodeCoverage]
        private async Task<UpdateEntryModel[]> LoadAvailableProductsCore(string url)
        {
            const int maxRetries = 3;
            int attempt = 0;
            var reader = new HttpReader();
            while (attempt < maxRetries)
            {
                try
                {
                    attempt++;

                    var filter = await reader.AllowedWorkstationProperties(Properties.GetAllowedWorkstationPropsUrl);
                    var workstationProperties = WsManager.GetWorkstationInfos(filter);
                    var result = await reader.GetUpdateEntries(url, workstationProperties);
                    return result; // Erfolg, kehre die Ergebnisse zurück
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"Fehler beim Laden der Updates (Versuch {attempt}/{maxRetries}): {ex.Message}");

                    if (attempt >= maxRetries)
                    {
                        Console.WriteLine("Maximale Anzahl an Versuchen erreicht. Abbruch.");
                        return Array.Empty<UpdateEntryModel>();
                    }

                    // Warten, bevor ein erneuter Versuch unternommen wird
                    await Task.Delay(5000);
                }
            }

            return Array.Empty<UpdateEntryModel>();
        }


        /// <summary>
        /// Works in three passes: copy the newest matching service entry into each installed entry,
        /// resolve entries that carry a registry condition, then split off the client's own entry.
        /// </summary>
        private void InjectUpdatesInInstalledProducts(UpdateEntryModel[] updateData)
        {
            foreach (var installed in InstalledList)
            {
                // Products are matched ordinally. When several entries match, MaxBy picks the
                // highest version, whose data and version are copied and the entry is marked
                // updatable.
                var found = updateData.Where(updated => string.CompareOrdinal(updated.Product, installed.Product) == 0).ToArray();
                if (found.Any())
                {
                    var new_update = found.MaxBy(x => x.Version);
                    if (new_update != null)
                    {
                        installed.Bezeichnung = new_update.Bezeichnung;
                        installed.UpdateVersion = new_update.Version;
                        installed.CanUpdate = true;
                        installed.Beschreibung = new_update.Beschreibung;
                        installed.IstBeschreibungURL = new_update.IstBeschreibungURL;
                        installed.URL = new_update.URL;
                        installed.Required = new_update.Required;
                        installed.ID = new_update.ID;
                        installed.Hash = new_update.Hash;
                        installed.CommandLine = new_update.CommandLine;
                        installed.Status = new_update.Status;
                        installed.StatusGrund = new_update.StatusGrund;
                    }
                }
            }

            // For entries with a condition, only the highest version of each product is used, and
            // the installed version comes from the condition rather than from the vendor registry.
            var conditionalEntries = updateData.Where(x => !string.IsNullOrWhiteSpace(x.RegistryCondition))
                 .GroupBy(x => x.Product)
                 .Select(g => g.MaxBy(x => x.Version))
                 .ToArray(); ;
            foreach (var condition in conditionalEntries)
            {
                if (condition != null)
                {
                    var currentInstalledVersion = GetConditionalInstalledVersion(condition.RegistryCondition);

                    // The installed entry is reused when there is one; otherwise the service entry
                    // itself becomes the list item.
                    var item = InstalledList.SingleOrDefault(x => x.Product == condition.Product) ?? condition;

                    item.Bezeichnung = (condition.Bezeichnung);
                    item.UpdateVersion = (condition.Version);
                    // An unresolved condition gives 0.0, so any positive update version counts as
                    // an update. A condition resolving to 3.1 against a service version of 3.2
                    // also gives CanUpdate true.
                    item.Version = (currentInstalledVersion ?? new Version());
                    item.CanUpdate = item.UpdateVersion > item.Version;
                    item.Beschreibung = (condition.Beschreibung);
                    item.IstBeschreibungURL = (condition.IstBeschreibungURL);
                    item.URL = (condition.URL);
                    item.Required = (condition.Required);
                    item.ID = (condition.ID);
                    item.Hash = (condition.Hash);
                    item.CommandLine = (condition.CommandLine);
                    item.Status = (condition.Status);
                    item.StatusGrund = (condition.StatusGrund);

                    // The array is replaced rather than resized, so the list reference changes
                    // whenever a conditional product is added.
                    if (!InstalledList.Contains(item))
                        InstalledList = [.. InstalledList.Append(item)];
                }
            }

            // Takes the highest service version for the client itself, moves it into UpdateVersion
            // and replaces Version with the running version. Service 2.4 against running 2.3 gives
            // CanUpdate true. The matching InstalledList entry is then removed so the client is
            // not shown as an ordinary product.
            SelfUpdateEntry = updateData.OrderByDescending(x => x.Version).FirstOrDefault(x => x.Product == QucProductName);
            if (SelfUpdateEntry != null)
            {
                SelfUpdateEntry.UpdateVersion = SelfUpdateEntry.Version;
                SelfUpdateEntry.Version = Properties.Version; ;
                SelfUpdateEntry.CanUpdate = SelfUpdateEntry.UpdateVersion > SelfUpdateEntry.Version;
                var manual_update = InstalledList.SingleOrDefault(x => x.Product == QucProductName);
                if (manual_update != null)
                {
                    InstalledList = [.. InstalledList.Except([manual_update])];

                }

            }


        }

        /// <summary>
        /// "[Registry]path" reads the key's "Version" value, and Version.Parse throws on a
        /// malformed value. "[VersionDirectory]dir" expands environment variables and takes the
        /// highest version among the subfolder names: "1.2", "1.10.3-beta" and "tools" give
        /// 1.10.3.0. An unknown type, no match, an empty or missing directory, or any exception in
        /// that branch gives null.
        /// </summary>
        public static Version? GetConditionalInstalledVersion(string versionCheckCondition)
        {
            var m = versionCheck.Match(versionCheckCondition);
            if (m.Success)
            {
                var type = m.Groups[1].Value;
                var pathOrKey = m.Groups[2].Value;

                switch (type)
                {
                    case "Registry":
                        var key = OpenFullRegPath(pathOrKey);
                        var item = key?.GetValue("Version");
                        if (item != null)
                            return Version.Parse(item.ToString()!);
                        break;
                    case "VersionDirectory":
                        try
                        {
                            var dir = Environment.ExpandEnvironmentVariables(pathOrKey);
                            var folder = Directory.GetDirectories(dir).Select(x => x.Split(Path.DirectorySeparatorChar).Last()).Select(x => GetVersion(x)).ToArray();

                            var result = folder.MaxBy(x => x);
                            if (result != null)
                                return result;
                        }
                        catch
                        {
                        }

                        break;
                }
            }
            return null;
        }

        /// <summary>
        /// The prefix chooses the hive and is removed together with its backslash, so
        /// "HKEY_CURRENT_USER\Software\X" opens "Software\X" under CurrentUser. Paths without a
        /// prefix use LocalMachine. Both views are opened and the 64-bit key is preferred.
        /// </summary>
        private static Microsoft.Win32.RegistryKey? OpenFullRegPath(string registryCondition)
        {
            if (string.IsNullOrEmpty(registryCondition))
                return null;
            var hive = Microsoft.Win32.RegistryHive.LocalMachine;
            if (registryCondition.StartsWith("HKEY_LOCAL_MACHINE"))
            {
                hive = Microsoft.Win32.RegistryHive.LocalMachine;
                registryCondition = registryCondition.Replace(@"HKEY_LOCAL_MACHINE\", "");
            }
            else if (registryCondition.StartsWith("HKEY_CURRENT_USER"))
            {
                hive = Microsoft.Win32.RegistryHive.CurrentUser;
                registryCondition = registryCondition.Replace(@"HKEY_CURRENT_USER\", "");
            }

            var rootReg32 = Microsoft.Win32.RegistryKey.OpenBaseKey(hive, Microsoft.Win32.RegistryView.Registry32)
                .OpenSubKey(registryCondition, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
            var rootReg64 = Microsoft.Win32.RegistryKey.OpenBaseKey(hive, Microsoft.Win32.RegistryView.Registry64)
                .OpenSubKey(registryCondition, Microsoft.Win32.RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

            var rootReg = rootReg64 ?? rootReg32;

            return rootReg;
        }

        /// <summary>
        /// Reads two to four leading dot-separated numbers, fills missing parts with 0 and ignores
        /// any trailing text: "10.4.2-rc" gives 10.4.2.0. A name with no match gives 0.0.0.0. A
        /// digit run beyond int range makes int.Parse throw.
        /// </summary>
        private static Version GetVersion(string v)
        {
            var m = Regex.Match(v, @"^(?<major>\d+)\.(?<minor>\d+)(?:\.(?<build>\d+))?(?:\.(?<revision>\d+))?");
            if (!m.Success)
            {
                return new Version();
            }
            int major = int.Parse(m.Groups["major"].Value);
            int minor = int.Parse(m.Groups["minor"].Value);
            int build = m.Groups["build"].Success ? int.Parse(m.Groups["build"].Value) : 0;
            int revision = m.Groups["revision"].Success ? int.Parse(m.Groups["revision"].Value) : 0;
            return new Version(major, minor, build, revision);
        }

        /// <summary>
        /// Parses into a fresh CommandLineArguments so the static arguments stay untouched, but the
        /// shared Properties are still overwritten.
        /// </summary>
        public bool ResumeAppState(string[] cmdLineArgs)
        {
            var Args = new CommandLineArguments();
            Args.ValidateAndParse(cmdLineArgs);
            return ResumeAppStateCore(Args);
        }

        [ExcludeFromCodeCoverage]
        internal static bool ResumeAppState()
        {
            return ResumeAppStateCore(CommandLineArgs);
        }
        /// <summary>
        /// The mode is always set. Backup and updates-to-start change only when their arguments are
        /// present, so earlier values survive otherwise.
        /// </summary>
        internal static bool ResumeAppStateCore(CommandLineArguments CommandLineArgs)
        {

            Properties.UpdateMode = CommandLineArgs.HasMode ? CommandLineArgs.Mode : GetUpdateModus();

            if (CommandLineArgs.HasBackup)
            {
                Properties.Backup = CommandLineArgs.BackupPath;
            }

            if (CommandLineArgs.HasUpdatesToStart)
            {
                Properties.UpdatesToStart = CommandLineArgs.UpdatesToStart.ToArray();
            }

            return true;
        }

        [ExcludeFromCodeCoverage]
        public static void Shutdown()
        {
            Environment.Exit(0);
            Process.GetCurrentProcess().Kill();
        }

        /// <summary>
        /// The service-provided mode string is used only when the flag is set and it parses,
        /// ignoring case (numeric strings also parse). Otherwise the local UpdateModus applies,
        /// which defaults to Slow.
        /// </summary>
        private static AutoUpdateMode GetUpdateModus()
        {
            if (Settings.UpdateModusServer_GPC && Enum.TryParse<AutoUpdateMode>(Settings.UpdateModusServer, true, out AutoUpdateMode updateMode))
            {
                return updateMode;
            }
            return Settings.UpdateModus;

        }
        public static string GetDownloadDirectory()
        {
            return Path.Combine(GetWorkingDirectory(), "Download");
        }

        /// <summary>
        /// Uses the temp path unless the setting is non-empty, expands environment variables in it,
        /// appends a fixed subpath and creates the directory when it is missing.
        /// </summary>
        public static string GetWorkingDirectory()
        {
            var curDir = Path.GetTempPath();
            if (!string.IsNullOrEmpty(Settings.QucWorkingDirectory))
                curDir = Environment.ExpandEnvironmentVariables(Settings.QucWorkingDirectory);

            var id = Path.Combine(curDir, @"Seltania GmbH\Priletra.update.client");
            if (!Directory.Exists(id))
            {
                Directory.CreateDirectory(id);
            }

            return id;
        }

        /// <summary>
        /// Copies the service address and proxy settings into the static WebProxy members and
        /// installs a new WebProxy as HttpClient.DefaultProxy. That default applies to HttpClient
        /// instances that set no proxy of their own. The password is rebuilt character by character
        /// into a fresh SecureString.
        /// </summary>
        public static void LoadSettings()
        {

            Properties.QusUrl = Settings.UpdateServiceAddress;
            Properties.UseQus = !string.IsNullOrEmpty(Properties.QusUrl);

            //globales Webproxy
            WebProxy.UseWebProxy = Settings.ProxyServerWeb;
            WebProxy.UseAuthentication = Settings.ProxyServerWebAuthentication;
            WebProxy.ServerAddress = Settings.ProxyServerWebName;
            WebProxy.ServerPort = Settings.ProxyServerWebPort.ToString();
            WebProxy.Username = Settings.ProxyServerWebUser;
            WebProxy.Password = new SecureString();

            HttpClient.DefaultProxy = new WebProxy();

            if (!string.IsNullOrWhiteSpace(Settings.ProxyServerWebSec))
            {
                foreach (char c in Settings.ProxyServerWebSec.ToCharArray())
                {
                    WebProxy.Password.AppendChar(c);
                }
            }
        }

        /// <summary>
        /// The "Global\" prefix makes the name visible across sessions. The mutex is kept in
        /// Properties so its handle stays referenced while the process runs.
        /// </summary>
        private static bool EnsureSingleton(bool isGlobal)
        {
            var prefix = isGlobal ? "Global" : "Local";

            string mutexName = $"{prefix}\\{{14152cb5-dc51-3c42-8a43-09854dea1b8f}}";
            Properties.Mutex = new(true, mutexName, out bool createdNew);
            return createdNew;
        }

        /// <summary>
        /// Acts only while the communication service is running. It sends Close to all receivers
        /// with this process as the origin; failures are swallowed and the response is ignored.
        /// </summary>
        public static async Task SendCloseCommand()
        {
            if (!HasCommunicationService())
            {
                return;
            }
            try
            {
                var res = new ServiceCom();
                var req = new CommandRequest() { Origin = GetOrigin(), Command = new Command { Id = Commands.Close }, Receiver = new Receiver() { Type = ReceiverTypes.All } };
                await res.RequestCommandAsync(req, RequestCommandResponseHandler, CancellationToken.None);
            }
            catch
            {
            }
        }

        private static void RequestCommandResponseHandler(Task<CommandResponse> obj)
        {

        }

        private static RequestOrigin GetOrigin()
        {
            return new RequestOrigin()
            {
                Name = "Priletra.update.client",
                Version = Assembly.GetExecutingAssembly().GetName().Version?.ToString(),
                ProcessId = System.Diagnostics.Process.GetCurrentProcess().Id
            };
        }

        //###################
        //Interface part
        //###################

        public Version AppVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version!; }
        }
        public void Run(Action startLoadingCallback)
        {
            startLoadingCallback.Invoke();
        }

        public void BeginLoadCoreData()
        {
        }

        /// <summary>
        /// All three keys must be present: a missing key yields null, and calling GetValue on it
        /// throws out of InitializeAsync.
        /// </summary>
        private void ApplyCoreData(JsonNode data)
        {
            Properties.UpdateServiceUrl = data["UpdateService"]!.GetValue<string>();

            Properties.AllowedWorkstationPropsUrl = data["AllowedWorkstationPropsUrl"]!.GetValue<string>();
            Properties.ValidThumbPrints = data["ValidThumbPrints"]!.AsArray().Select(x => x!.GetValue<string>()).ToArray();
        }

        /// <summary>
        /// Makes up to three attempts, each failure printed and followed by a 5 s wait. Returns
        /// null after the third failure.
        /// </summary>
        private async Task<JsonNode?> LoadCoreDataCore()
        {
            int retry = 3;
            do
            {
                try
                {
                    return await new HttpReader().GetJsonData(Settings.CoreEndpointsAddress);
                }
                catch (Exception ex)
                {
                    Console.WriteLine(ex);
                    await Task.Delay(5000);
                }
                retry--;
            } while (retry > 0);
            return null;
        }

        /// <summary>
        /// Forwards to the private method so that interface callers and InitializeAsync write the
        /// same Properties.
        /// </summary>
        void IUpdateApplication.ApplyCoreData(JsonNode data)
        {
            ApplyCoreData(data);
        }

        public void BeginLoadInstalledProducts()
        {

        }

        public void ApplyInstalledProducts(IEnumerable<UpdateEntryModel> products)
        {

        }

        public void BeginLoadAvailableProducts()
        {
        }

        public void ApplyAvailableProducts(IEnumerable<UpdateEntryModel> products, UpdateEntryModel[] updates)
        {

        }

        public Task LoadingCompleted()
        {
            return Task.CompletedTask;
        }

        public static bool IsUserAdministrator()
        {
            using WindowsIdentity identity = WindowsIdentity.GetCurrent();
            WindowsPrincipal principal = new WindowsPrincipal(identity);
            return principal.IsInRole(WindowsBuiltInRole.Administrator);
        }
        /// <summary>
        /// True when the service exists and is not disabled, whether or not it is running. Reading
        /// Status throws when the service is absent, which gives false.
        /// </summary>
        public static bool HasDelegationService()
        {
            try
            {
                var qusService = new ServiceController("Priletra.WindowsService.Delegation");
                var status = qusService.Status;
                return qusService.StartType != ServiceStartMode.Disabled;

            }
            catch
            {
                return false;
            }
        }
        /// <summary>
        /// True only while the service is running; a missing service gives false.
        /// </summary>
        public static bool HasCommunicationService()
        {
            try
            {
                var qusService = new ServiceController("Priletra.WindowsService.Communication");
                var status = qusService.Status;
                return status == ServiceControllerStatus.Running;

            }
            catch
            {
                return false;
            }
        }

    }
}
