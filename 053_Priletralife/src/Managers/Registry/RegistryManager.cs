using System;
using System.Reflection;
using System.Security.AccessControl;
using Microsoft.Win32;

namespace Priletra.life.Managers.Registry {
    /// <summary>
    /// Provides data of registry
    /// </summary>
    internal class RegistryManager {

        /// <summary>
        /// Lazily created, not thread-safe; two threads on first access could both construct an
        /// instance.
        /// </summary>
        private static RegistryManager instance;

        /// <summary>
        /// Creates a new instance of <see cref="RegistryManager"/>.
        /// </summary>
        /// <exception cref="InvalidOperationException"></exception>
        public RegistryManager() {
            // Blocks a second explicit construction once the singleton exists; the first call
            // through Instance still passes because the field is still null then.
            if (instance != null) throw new InvalidOperationException("This class is singleton.");
        }

        /// <summary>
        /// Returns singleton of instance.
        /// </summary>
        internal static RegistryManager Instance => instance ?? (instance = new RegistryManager());

        /// <summary>
        /// Returns a path of executable of data center identified by <see cref="Assembly"/> name
        /// </summary>
        /// <param name="appAssemblyName">The name of executable <see cref="Assembly.GetName"/></param>
        /// <returns>The path to executable of data center.</returns>
        internal string GetAppPath(string appAssemblyName) {
            // Installations register under the vendor key followed by the assembly name.
            var keyPath = $@"SOFTWARE\Example Vendor\" + appAssemblyName;

            // The 32-bit registry view is tried first, then the 64-bit one, so the lookup works
            // regardless of how the companion program was installed.
            var hkcu = Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry32).OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey)
            ?? Microsoft.Win32.RegistryKey.OpenBaseKey(Microsoft.Win32.RegistryHive.LocalMachine, RegistryView.Registry64).OpenSubKey(keyPath, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

            // Returns null when neither key or no "Path" value exists.
            return hkcu?.GetValue("Path")?.ToString() ?? null;
        }

        internal string GetFullAppPath(string appAssemblyName, string appExecutableName = null) {
            // The executable name defaults to the assembly name, e.g. "Foo" becomes "Foo.exe".
            appExecutableName = (appExecutableName ?? appAssemblyName) + ".exe";

            var x = GetAppPath(appAssemblyName);

            // Only the folder comes from the registry; the file itself is not checked for
            // existence.
            if (x != null) return System.IO.Path.Combine(x, appExecutableName);

            return null;
        }
    }
}
