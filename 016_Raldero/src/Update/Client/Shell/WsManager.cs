/*
 * Answers the workstation queries the update service sends. Each allowed property is handled on
 * its own: standard queries are parsed case-insensitively into StdQueries and answered from
 * runtime and OS APIs, and any other query is read from the registry. Every result becomes a
 * WorkstationPropertyInfo with the property's Id, and an exception is caught per property, so one
 * failing query does not stop the others.
 */
using Priletra.Setup.Helper;
using Priletra.Setup.Helper.WorkstationInfo.Enums;
using Raldero.Components.SystemUtils;
using System.Globalization;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Raldero.Update.Client.Shell
{
    /// <summary>
    /// Answers the workstation properties the update service allows (StdQueries or a registry
    /// value). Type "a" = answered, "n" = not found, "e" = error text.
    /// </summary>
    internal static class WsManager
    {
        public static WorkstationPropertyInfo[] GetWorkstationInfos(AllowedWorkstationProperty[] filter)
        {
            // A null filter gives an empty array; the output keeps the filter's order.
            return [.. (filter ?? []).Select(GetWorkstationInfo)];
        }

        private static WorkstationPropertyInfo GetWorkstationInfo(AllowedWorkstationProperty property)
        {
            try
            {
                // An unknown StdQuery name makes Enum.Parse throw, which ends as an "e" answer
                // carrying the parse message.
                var info = property.Modus == QueryModus.StdQuery ? GetStdAnswer(Enum.Parse<StdQueries>(property.Query, true)) : GetRegistryAnswer(property.Query);
                // A null answer becomes "n" with the text "NotFound"; any other answer is returned
                // as "a" with the value.
                return new WorkstationPropertyInfo(property.Id, info == null ? "n" : "a", info ?? "NotFound");
            }
            catch (Exception ex)
            {
                return new WorkstationPropertyInfo(property.Id, "e", ex.Message);
            }
        }

        private static string? GetStdAnswer(StdQueries query)
        {
            // ComputerInfo is only created on Windows, so elsewhere the four memory queries return
            // null and are reported as "n".
            var computerInfo = OperatingSystem.IsWindows() ? new ComputerInfo() : null;
            // SID reports the domain SID of the current user's account, not the user's own SID;
            // ComputerNameIntern and ComputerName both give the machine name.
            return query switch
            {
                StdQueries.ComputerNameIntern or StdQueries.ComputerName => Environment.MachineName,
                StdQueries.SID => OperatingSystem.IsWindows() ? WindowsIdentity.GetCurrent().User?.AccountDomainSid?.Value : null,
                StdQueries.SetAppVersion => App.Properties.Version.ToString(),
                StdQueries.ComputerDomain => IPGlobalProperties.GetIPGlobalProperties().DomainName,
                StdQueries.Platform => Environment.OSVersion.Platform.ToString(),
                StdQueries.WindowsName => RuntimeInformation.OSDescription,
                StdQueries.WindowsVersion => Environment.OSVersion.Version.ToString(),
                StdQueries.Culture => CultureInfo.InstalledUICulture.Name,
                StdQueries.PhysicalMemory => computerInfo?.TotalMemoryPhysical.ToString(),
                StdQueries.FreePhysicalMemory => computerInfo?.FreeMemoryPhysical.ToString(),
                StdQueries.VirtualMemory => computerInfo?.TotalMemoryVirtual.ToString(),
                StdQueries.FreeVirtualMemory => computerInfo?.FreeMemoryVirtual.ToString(),
                StdQueries.DotNetVersions => RuntimeInformation.FrameworkDescription,
                StdQueries.UpdateMode => App.Properties.UpdateMode.ToString(),
                _ => null,
            };
        }

        /// <summary>
        /// Query is the full key path and value name, e.g. HKEY_LOCAL_MACHINE\SOFTWARE\X\Version.
        /// </summary>
        private static string? GetRegistryAnswer(string query)
        {
            // Outside Windows every registry query is reported as "n".
            if (!OperatingSystem.IsWindows())
                return null;
            var index = query.LastIndexOf('\\');
            // The last backslash separates key from value name; a query without a backslash gives
            // index -1, the slice throws and the answer becomes "e", and a missing key or value
            // returns null.
            return Microsoft.Win32.Registry.GetValue(query[..index], query[(index + 1)..], null)?.ToString();
        }
    }
}
