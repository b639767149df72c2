/*
 * Reads the OEM code page from the registry once and caches the matching encoding in static
 * fields, so later reads of OEMEncoding return the same instance.
 */
using System;
using System.Text;
using Xceed.Utils.Text;
using Microsoft.Win32;

namespace Xceed.Utils.Strings
{
  internal class Encoding
  {
    private static System.Text.Encoding m_oemEncoding = System.Text.Encoding.Default;
    private static bool m_codePageSet = false;

    public static System.Text.Encoding OEMEncoding
    {
      get
      {
        if (m_codePageSet == false)
        {
          // Stays 437 when the registry key is missing or the value does not parse, because the
          // exception is thrown before the assignment.
          int codePage = 437;
          try
          {
            RegistryKey localMachineKey = Registry.LocalMachine;
            RegistryKey codePFolderKey = localMachineKey.OpenSubKey(@"SYSTEM\CurrentControlSet\Control\Nls\CodePage");
            codePage = Int32.Parse((string)codePFolderKey.GetValue(@"OEMCP"));
          }
          catch (Exception)
          {
            // Unable to access the registry key, use the default encoding.
          }

          try
          {
            if (codePage == 437)
              m_oemEncoding = new OEM437Encoding();
            else
              m_oemEncoding = System.Text.Encoding.GetEncoding(codePage);
          }
          catch
          {
            // Used when the code page has no encoding available on this system.
            m_oemEncoding = System.Text.Encoding.Default;
          }

          // Set even when a fallback encoding was chosen, so later calls skip the lookup.
          m_codePageSet = true;
        }
        
        return m_oemEncoding;
      }
    }
  }
}
