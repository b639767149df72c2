using System;
using System.Management;
using System.Runtime.Versioning;

namespace Raldero.Components.SystemUtils
{
	[SupportedOSPlatform("windows")]
	public class ComputerInfo
    {
        /// <summary>
        /// Win32_ComputerSystem reports this value in bytes, so unlike the other properties it is
        /// not multiplied by 1024. Every property read runs a fresh WMI query.
        /// </summary>
        public long TotalMemoryPhysical => GetTotalPhysicalMemoryBytes();

        /// <summary>
        /// Ruft die gesamte Größe des virtuellen Arbeitsspeichers ab.
        /// </summary>
        /// <returns>
        /// Die Größe des virtuellen Arbeitsspeichers in Byte.
        /// </returns>
        public long TotalMemoryVirtual => GetOsMemoryValueKb("TotalVirtualMemorySize") * 1024;

        /// <summary>
        /// Ruft die Menge an verfügbarem physischen Arbeitsspeicher ab.
        /// </summary>
        /// <returns>
        /// Die aktuelle verfügbare physische Speichergröße in Byte.
        /// </returns>
        public long FreeMemoryPhysical => GetOsMemoryValueKb("FreePhysicalMemory") * 1024;

        /// <summary>
        /// Ruft die Menge an verfügbarem virtuellen Arbeitsspeicher ab.
        /// </summary>
        /// <returns>
        /// Die aktuelle verfügbare virtuelle Speichergröße in Byte.
        /// </returns>
        public long FreeMemoryVirtual => GetOsMemoryValueKb("FreeVirtualMemory") * 1024;

        /// <summary>
		/// Ruft die totale physische Gesamtgröße des Arbeitsspeichers ab.
		/// </summary>
		/// <return>
		/// Die Größe des physischen Arbeitsspeichers in Byte.
		/// </return>
		private static long GetTotalPhysicalMemoryBytes()
        {
            // Aus dem Computersystem ermitteln (Gesamter physischer Speicher)
            try
            {
                using var cs = new ManagementObjectSearcher("SELECT TotalPhysicalMemory FROM Win32_ComputerSystem");
                foreach (ManagementBaseObject mo in cs.Get())
                {
                    object? v = mo["TotalPhysicalMemory"];
                    if (v is ulong ul)
                    {
                        // Only the first returned instance is used. The unchecked cast would wrap
                        // to a negative number only above long.MaxValue bytes.
                        return unchecked((long)ul);
                    }
                }
            }
            catch
            {
                // ignorieren – Rückgabe 0 unten
            }

            // Zero covers query failure, no instances and a non-ulong value alike, so callers
            // cannot tell an error from a real zero.
            return 0;
        }

		/// <summary>
		/// Ermittelt Speicherwerte aus Win32_OperatingSystem, die in Kilobytes vorliegen.
		/// </summary>
		/// <param name="property">
		/// Name der gewünschten Eigenschaft aus Win32_OperatingSystem, z. B.
		/// TotalVisibleMemorySize, TotalVirtualMemorySize, FreePhysicalMemory, FreeVirtualMemory.
		/// </param>
		/// <returns>Wert in Kilobytes (KB), 0 bei Fehlern.</returns>
		private static long GetOsMemoryValueKb(string property)
        {
            try
            {
                // Only these four columns are selected. Any other property name makes the indexer
                // throw, which is caught and returns 0. Callers convert from KB, e.g. 8,388,608 KB
                // times 1024 gives 8,589,934,592 bytes.
                using var os = new ManagementObjectSearcher("SELECT FreePhysicalMemory, FreeVirtualMemory, TotalVisibleMemorySize, TotalVirtualMemorySize FROM Win32_OperatingSystem");
                foreach (ManagementBaseObject mo in os.Get())
                {
                    object? v = mo[property];
                    // WMI uint64 values arrive as ulong. Any other type is skipped.
                    if (v is ulong ul)
                        return unchecked((long)ul);
                }
            }
            catch
            {
                // ignorieren – Rückgabe 0 unten
            }
            return 0;
        }
	}
}
