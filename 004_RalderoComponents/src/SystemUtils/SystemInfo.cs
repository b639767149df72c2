/*
 * Reads Windows and .NET details, mostly from values under the HKLM Windows NT CurrentVersion
 * registry key, and turns them into strings, Version objects or flags. IsWindows11 and IsWindows10
 * both combine CurrentVersion with the CurrentBuild value and split at build 22000. GetOSInfo uses
 * IsWindows11 to adjust the reported product name. Most string methods catch exceptions and return
 * an "Info unavailable" message. The .NET Framework and Office lookups return null when nothing is
 * found.
 */
using Microsoft.Win32;
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Raldero.Components.SystemUtils
{
    public class SystemInfo
    {
        public static string Name
        {
            get { return GetOSInfo(); }
        }

        public static string DotNetVersion
        {
            get { return RuntimeInformation.FrameworkDescription; }
        }

        /// <summary>
        /// Parses the CurrentVersion registry string, such as "6.3", into a Version. A string that
        /// Version cannot parse yields 0.0, which then fails the 6.3 checks below.
        /// </summary>
        public static System.Version CurrentVersion { get { System.Version Version; string Ver = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentVersion", "").ToString(); try { Version = new System.Version(Ver); } catch { Version = new System.Version(0, 0); } return Version; } }

        public static bool IsWindows11
        {
            get
            {
                System.Version Version = CurrentVersion;

                // Registry.GetValue returns null when the key itself is missing, which the null
                // check covers. A missing value gives the "" default, which later fails TryParse
                // and returns false.
                string Build = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuild", "")?.ToString();
                if (Build == null)
                {
                    return false;
                }

                int BuildNumber = 0;
                // Versions below 6.3 are rejected before the build is examined, so 6.1 returns
                // false whatever the build.
                if (Version < new System.Version("6.3"))
                {
                    return false;
                }

                // Build 22631 passes and 19045 fails; a non-numeric build fails TryParse and also
                // returns false.
                if (int.TryParse(Build, out BuildNumber) && BuildNumber >= 22000)
                {
                    return true;
                }

                return false;
            }
        }

        public static bool IsWindows10
        {
            get
            {
                System.Version Version = CurrentVersion;

                string Build = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuild", "")?.ToString();
                if (Build == null)
                {
                    return false;
                }

                int BuildNumber = 0;
                if (Version < new System.Version("6.3"))
                {
                    return false;
                }

                // Accepts builds 10000 through 21999: 19045 gives true and 22000 gives false. As a
                // result, IsWindows10 and IsWindows11 are never both true.
                if (int.TryParse(Build, out BuildNumber) && BuildNumber >= 10000 && BuildNumber < 22000)
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Reads seven CurrentVersion values and composes a two-line description. Any exception
        /// from a missing key becomes the "Info unavailable" text.
        /// </summary>
        public static string GetOSInfo()
        {
            try
            {
                string ProductName = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName", "").ToString();
                string ReleaseId = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ReleaseId", "").ToString();
                string InstallationType = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "InstallationType", "").ToString();
                string CurrectVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentVersion", "").ToString();
                string BuildNumber = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuild", "").ToString();
                string DisplayVersion = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "DisplayVersion", "").ToString();
                string Revision = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "UBR", "").ToString();

                if (IsWindows11)
                {
                    // Every "10" in the name is replaced, so "Windows 10 Pro" becomes "Windows 11
                    // Pro" when the build is 22000 or higher.
                    ProductName = ProductName.Replace("10", "11");
                }

                // Example result: "Windows 11 Pro 23H2 (Client)", then CRLF, then "Version: 6.3,
                // Build: 22631.2861", with UBR appended after the build.
                return $"{ProductName} {DisplayVersion} ({InstallationType})\r\n" +
                    $"Version: {CurrectVersion}, Build: {BuildNumber}.{Revision}";
            }
            catch (Exception err)
            {
                return "Info unavailable: " + err.Message;
            }
        }

        public static string GetOSVersion()
        {
            try
            {
                string Version = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentVersion", "").ToString();
                string Build = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "CurrentBuild", "").ToString();

                // Joins version and build with a hyphen, for example "6.3-19045".
                return Version + "-" + Build;
            }
            catch (Exception err)
            {
                return "Info unavailable: " + err.Message;
            }
        }

        /// <summary>
        /// Returns the raw ProductName, without the 10-to-11 adjustment that GetOSInfo applies.
        /// </summary>
        public static string GetOSName()
        {
            try
            {
                string ProductName = Registry.GetValue("HKEY_LOCAL_MACHINE\\SOFTWARE\\Microsoft\\Windows NT\\CurrentVersion", "ProductName", "").ToString();

                return ProductName ?? "";
            }
            catch (Exception err)
            {
                return "Info unavailable: " + err.Message;
            }
        }

        public static string Get45PlusFromRegistry()
        {
            try
            {
                // Opens the 32-bit view of HKLM to read the .NET Framework 4.x setup key that
                // holds the Release DWORD.
                using (RegistryKey ndpKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey("SOFTWARE\\Microsoft\\NET Framework Setup\\NDP\\v4\\Full\\"))
                {
                    if (ndpKey != null && ndpKey.GetValue("Release") != null)
                    {
                        // Convert.ToInt32 turns the boxed registry value into the release number
                        // that CheckFor45PlusVersion compares.
                        return CheckFor45PlusVersion(Convert.ToInt32(ndpKey.GetValue("Release")));
                    }
                }
            }
            catch { }

            // Null when the key or its Release value is missing, or when any step throws.
            return null;
        }

        /// <summary>
        /// Maps the release number to a version label by testing thresholds from highest to lowest,
        /// so the first threshold met wins. For example, 461814 is below 528040 but at least
        /// 461808, so it yields "4.7.2".
        /// </summary>
        private static string CheckFor45PlusVersion(int releaseKey)
        {
            if (releaseKey >= 528372)
                return "4.8 oder neuer";
            if (releaseKey >= 528049)
                return "4.8";
            if (releaseKey >= 528040)
                return "4.8";
            if (releaseKey >= 461808)
                return "4.7.2";
            if (releaseKey >= 461308)
                return "4.7.1";
            if (releaseKey >= 460798)
                return "4.7";
            if (releaseKey >= 394802)
                return "4.6.2";
            if (releaseKey >= 394254)
                return "4.6.1";
            if (releaseKey >= 393295)
                return "4.6";
            if (releaseKey >= 379893)
                return "4.5.2";
            if (releaseKey >= 378675)
                return "4.5.1";
            if (releaseKey >= 378389)
                return "4.5";

            // This code should never execute. A non-null release key should mean
            // that 4.5 or later is installed.

            return "4.5 oder jünger nicht installiert";
        }

        /// <summary>
        /// Probes for an Excel subkey under each Office version, newest first. It tries the native
        /// Office path before the WOW6432Node path and returns the first version string found, such
        /// as "16.0".
        /// </summary>
        public static string GetOfficeVersionFromRegistry()
        {
            // Office versions to check (from latest to earliest)
            string[] versions = { "16.0", "15.0", "14.0", "13.0" };
            // Registry paths for 32-bit and 64-bit Office installations
            string[] registryPaths = {
                @"SOFTWARE\Microsoft\Office\",
                @"SOFTWARE\WOW6432Node\Microsoft\Office\"
            };

            foreach (string path in registryPaths)
            {
                foreach (string version in versions)
                {
                    string fullPath = path + version + @"\Excel";
                    RegistryKey key = Registry.LocalMachine.OpenSubKey(fullPath);

                    if (key != null)
                    {
                        // Returns on the first hit, so a 16.0 key under the native path wins over
                        // older versions and over the WOW6432Node path.
                        return version;
                    }
                }
            }

            return null; // No Office version found
        }
    }
}
