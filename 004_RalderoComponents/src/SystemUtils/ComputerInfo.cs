/*
 * Reports memory sizes in bytes by querying WMI on every property read. Total physical memory
 * comes from Win32_ComputerSystem, already in bytes. The other three figures come from
 * Win32_OperatingSystem, which reports kilobytes and is scaled by 1024.
 */
using System.Management;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
    [SupportedOSPlatform("windows")]
    public class ComputerInfo
    {
        public long TotalMemoryPhysical => GetTotalPhysicalMemoryBytes();
        /// <summary>
        /// Scaling example: 8388608 KB times 1024 gives 8589934592 bytes.
        /// </summary>
        public long TotalMemoryVirtual => GetOsMemoryValueKb("TotalVirtualMemorySize") * 1024L;
        public long FreeMemoryPhysical => GetOsMemoryValueKb("FreePhysicalMemory") * 1024L;
        public long FreeMemoryVirtual => GetOsMemoryValueKb("FreeVirtualMemory") * 1024L;

        static long GetTotalPhysicalMemoryBytes()
        {
            try
            {
                using var searcher = new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");

                foreach (ManagementBaseObject obj in searcher.Get())
                {
                    if (obj["TotalPhysicalMemory"] is ulong v)
                        return (long)v;
                }
            }
            catch { }

            // Any query failure, or a missing or non-ulong value, yields 0, the same result as a
            // real zero.
            return 0;
        }

        static long GetOsMemoryValueKb(string property)
        {
            try
            {
                // Selects all four memory columns even though only the requested property is read
                // from the first row.
                using var searcher = new ManagementObjectSearcher("SELECT FreePhysicalMemory, FreeVirtualMemory, TotalVisibleMemorySize, TotalVirtualMemorySize FROM Win32_OperatingSystem");

                foreach (ManagementBaseObject obj in searcher.Get())
                {
                    if (obj[property] is ulong v)
                        return (long)v;
                }
            }
            catch { }

            return 0;
        }
    }
}
