/*
 * Sets assembly-wide metadata, marking the assembly not CLS-compliant and hidden from COM and
 * giving its version, product and title attributes. It also keeps build constants that repeat
 * those numbers.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

using System.Runtime.InteropServices;

[assembly: CLSCompliant(false)]
[assembly: ComVisible(false)]

[assembly: AssemblyVersion("6.3.17281.13580")]
[assembly: AssemblyInformationalVersion("6.3.17281.1358")]
[assembly: AssemblyFileVersion("6.3.17281.1358")]

[assembly: AssemblyProduct("Xceed Tar for .NET v6.3")]
[assembly: AssemblyCompany("Xceed Software Inc.")]
[assembly: AssemblyDelaySign(false)]
[assembly: AssemblyDefaultAlias("Xceed.Tar.v6.3.dll")]

[assembly: AssemblyTitle("Xceed.Tar.v6.3 Client Profile")]
[assembly: AssemblyDescription("Xceed.Tar.v6.3 Client Profile")]

/// <summary>
/// Build and Revision equal the last two parts of the file version, while BuildRevision carries the
/// trailing zero seen in AssemblyVersion.
/// </summary>
internal static class _XceedVersionInfoCommon
{
  public const string Build="17281";
  public const string Revision="1358";
  public const string BuildRevision=".17281.13580";
  public const string PublicKey="002400000480000094000000060200000024000052534131000400000100010071E9D3E8FB4B521B04EA8F76D94C5FE657793FF51E88DD9DD1AD6D056525454770A74B63478A1B63ED2AD979E65BEE25DE44BA686242CE430F0C7DF1475C18BEB5467555F740961A969E5E411CA4567C73B471F32815041356C9A106309D46EF9F232CB4BB0B0746475B5DB8CE1D4FCF17D99A80A0F7205DFD03D43B109583C2";
}
