/*
 * Exposes metadata from the entry assembly's attributes, plus the current AppDomain's friendly
 * name and base directory. Each property is computed again on every read.
 */
using System.Linq;
using System.Reflection;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
    [SupportedOSPlatform("windows")]
    public class ApplicationInfo
    {
        public ApplicationInfo() { }

        /// <summary>
        /// Returns the first attribute of type T on the entry assembly, with inherited attributes
        /// included. It returns null when none is present, which the properties pass on through ?.
        /// as a null string.
        /// </summary>
        T GetAttrib<T>() => Assembly.GetEntryAssembly().GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();

        public string Description => GetAttrib<AssemblyDescriptionAttribute>()?.Description;
        public string CompanyName => GetAttrib<AssemblyCompanyAttribute>()?.Company;
        public string Title => GetAttrib<AssemblyTitleAttribute>()?.Title;
        public string Copyright => GetAttrib<AssemblyCopyrightAttribute>()?.Copyright;
        public string Trademark => GetAttrib<AssemblyTrademarkAttribute>()?.Trademark;
        public string ProductName => GetAttrib<AssemblyProductAttribute>()?.Product;
        /// <summary>
        /// Taken from the assembly name rather than from an attribute, so it has no
        /// null-conditional guard.
        /// </summary>
        public System.Version Version => Assembly.GetEntryAssembly().GetName().Version;
        public string InformationalVersion => GetAttrib<AssemblyInformationalVersionAttribute>()?.InformationalVersion;
        public string AssemblyName => System.AppDomain.CurrentDomain.FriendlyName;
        public string DirectoryPath => System.AppDomain.CurrentDomain.BaseDirectory;
    }
}
