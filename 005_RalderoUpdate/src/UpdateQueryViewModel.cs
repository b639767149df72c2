/*
 * Answers one configured query about the local machine with a single prefixed string: "a" plus the
 * value when found, "n" plus a marker when not, and "e" plus the exception text on failure. Each
 * instance wraps an UpdateQuery read from XML by ParseXML, and GetAnswer switches on its mode.
 * Standard queries carry a numeric code that selects machine, OS, memory, version or .NET
 * information. Registry queries carry a backslash-separated path that GetRegValue walks
 * recursively, trying the 32-bit registry view before the 64-bit one.
 */
using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Windows;
using System.Xml;
using System.Xml.Serialization;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.VisualBasic.Devices;
using Microsoft.Win32;

using Raldero.Update.Converters;
using Raldero.Update.RelayCommand;


namespace Raldero.Update
{
    public class UpdateQueryViewModel : ViewModelBase
    {
        /// <summary>
        /// The wrapped query; ID, Modus and Query only forward to it.
        /// </summary>
        public UpdateQuery Entry;
        public UpdateQueryViewModel(UpdateQuery Entry)
        {
            this.Entry = Entry;

        }

        public int ID => Entry.ID;
        public UpdateQuery.QueryModus Modus => Entry.Modus;
        public string Query => Entry.Query;

        /// <summary>
        /// Maps a .NET Framework Release number to a version label by testing thresholds from
        /// highest down, so the first match wins. For example, 461310 is below 461808 but at least
        /// 461308 and gives "4.7.1". Anything under the lowest threshold gets the fallback label.
        /// </summary>
        private string ReleaseToString(int Release)
        {
            if (Release >= 528040)
                return "4.8 oder neuer";
            if (Release >= 461808)
                return "4.7.2";
            if (Release >= 461308)
                return "4.7.1";
            if (Release >= 460798)
                return "4.7";
            if (Release >= 394802)
                return "4.6.2";
            if (Release >= 394254)
                return "4.6.1";
            if (Release >= 393295)
                return "4.6";
            if (Release >= 379893)
                return "4.5.2";
            if (Release >= 378675)
                return "4.5.1";
            if (Release >= 378389)
                return "4.5";
            return "4.5 oder jünger nicht installiert";
        }

        /// <summary>
        /// Tries the domain first: an LDAP search under the user's domain for a computer object
        /// named like this machine, returning its objectSid. Any exception there is swallowed and,
        /// like an empty search result, leads to the local fallback.
        /// </summary>
        private string GetMachineSid()
        {
            try
            {
                using (DirectoryEntry de = new DirectoryEntry("LDAP://" + Environment.UserDomainName))
                {
                    if (de != null)
                    {
                        using (DirectorySearcher searcher = new DirectorySearcher(de))
                        {
                            searcher.Filter = $"(&(name={Environment.MachineName})(objectClass=User)(objectCategory=Computer))";
                            searcher.PropertiesToLoad.Add("objectSid");
                            searcher.ClientTimeout.Add(new TimeSpan(0, 20, 0));
                            searcher.ServerTimeLimit.Add(new TimeSpan(0, 20, 0));

                            var Result = searcher.FindOne();

                            if (Result != null)
                                return new SecurityIdentifier((byte[])Result.GetDirectoryEntry().Properties["objectSid"][0], 0).Value;
                        }
                    }
                }
            }
            catch (Exception ex)
            { }

            // Fallback: reads the objectSID of the first child of the local WinNT computer entry
            // and returns the domain part of that SID (AccountDomainSid), not the full SID.
            return new SecurityIdentifier((byte[])new DirectoryEntry($"WinNT://{Environment.MachineName},Computer").Children.Cast<DirectoryEntry>().First().InvokeGet("objectSID"), 0).AccountDomainSid.Value;
        }

        /// <summary>
        /// UpdateModus is used only by code 12 and IsSelfRequest only by code 0. Every failure
        /// inside the switch is returned as "e" plus the exception text rather than thrown. This
        /// includes a non-numeric standard query, a missing key on the .NET registry path, and a
        /// registry value of an unexpected type.
        /// </summary>
        public string GetAnswer(AutoUpdateMode UpdateModus, bool IsSelfRequest = false)
        {
            var assemblyName = Assembly.GetEntryAssembly().GetName();
            ComputerInfo computerInfo = new ComputerInfo();

            try
            {
                switch (Modus)
                {
                    case UpdateQuery.QueryModus.StdQuery:

                        // Codes -2 and 1 both return the machine name. Codes not listed end in
                        // "nNotFound".
                        switch (int.Parse(Query))
                        {
                            case -1:
                                return "a" + GetMachineSid();
                            case 0:
                                // A self request reports the entry assembly's version. Otherwise
                                // the assembly containing this class is asked for its
                                // AssemblyVersionAttribute, then its AssemblyFileVersionAttribute,
                                // and "nN/A" is returned when neither gives text.
                                if (IsSelfRequest)
                                    return assemblyName.Version == null ? "nN/A" : "a" + assemblyName.Version.ToString();

                                var SW = ((AssemblyVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(GetType()), typeof(AssemblyVersionAttribute)))?.Version;


                                if (string.IsNullOrWhiteSpace(SW))
                                    SW = ((AssemblyFileVersionAttribute)Attribute.GetCustomAttribute(Assembly.GetAssembly(GetType()), typeof(AssemblyFileVersionAttribute)))?.Version;
                                return string.IsNullOrWhiteSpace(SW) ? "nN/A" : "a" + SW;
                            case -2:
                            case 1:
                                return "a" + Environment.MachineName;
                            case 2:
                                return "a" + IPGlobalProperties.GetIPGlobalProperties().DomainName;
                            case 3:
                                return "a" + computerInfo.OSPlatform;
                            case 4:
                                return "a" + computerInfo.OSFullName;
                            case 5:
                                return "a" + computerInfo.OSVersion;
                            case 6:
                                return "a" + computerInfo.InstalledUICulture.DisplayName;
                            case 12:
                                switch (UpdateModus)
                                {
                                    case AutoUpdateMode.None:
                                        return "aNicht automatisch auf Aktualisierungen prüfen";
                                    case AutoUpdateMode.Slow:
                                        return "aLangsamer Aktualisierungsmodus (nur Funktionsupdates)";
                                    case AutoUpdateMode.Fast:
                                        return "aSchneller Aktualisierungsmodus (alle Updates)";
                                    case AutoUpdateMode.Pilot:
                                        return "aPilotversionen - nicht für den produktiven Einsatz!";
                                    case AutoUpdateMode.Test:
                                        return "aEntwicklermodus - nicht für den produktiven Einsatz!";
                                    default:
                                        return "aUnbekannt";
                                }


                            case 7:
                                // The empty-string parameter selects automatic units and makes
                                // zero print as "0 Bytes". For instance, 8,589,934,592 bytes
                                // divides three times by 1024 and prints "8.0 GB".
                                return "a" + ToByteSizeConverter.Instance.Convert(computerInfo.TotalPhysicalMemory, null, "", CultureInfo.InvariantCulture).ToString();
                            case 9:
                                return "a" + ToByteSizeConverter.Instance.Convert(computerInfo.TotalVirtualMemory, null, "", CultureInfo.InvariantCulture).ToString();
                            case 8:
                                return "a" + ToByteSizeConverter.Instance.Convert(computerInfo.AvailablePhysicalMemory, null, "", CultureInfo.InvariantCulture).ToString();
                            case 10:
                                return "a" + ToByteSizeConverter.Instance.Convert(computerInfo.AvailableVirtualMemory, null, "", CultureInfo.InvariantCulture).ToString();
                            case 11:
                                // Reads the 32-bit view of HKEY_LOCAL_MACHINE. If any key on the
                                // way is missing, OpenSubKey returns null, the next call throws,
                                // and the result is the "e" answer.
                                RegistryKey baseRegistryKey = RegistryKey.OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32);

                                var ndpKey = baseRegistryKey.OpenSubKey("SOFTWARE", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey)
                                                            .OpenSubKey("Microsoft", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey)
                                                            .OpenSubKey("NET Framework Setup", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey)
                                                            .OpenSubKey("NDP", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                                StringBuilder NetVersions = new StringBuilder();
                                // Only subkeys whose names start with "v", in any case, are read.
                                // Each installed one adds an entry ";label#Version[ SP n]", where
                                // the label comes from Release when present and otherwise from the
                                // first two parts of Version.
                                foreach (string subNdpKeyname in ndpKey.GetSubKeyNames().Where(x => x.ToLower().StartsWith("v")))
                                {
                                    RegistryKey subNdpKey = ndpKey.OpenSubKey(subNdpKeyname, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                                    //Prüfung auf Client- bzw Full-Profile
                                    if (subNdpKey.GetSubKeyNames().Contains("Client") | subNdpKey.GetSubKeyNames().Contains("Full"))
                                    {
                                        //Bei Full-Profile ist die Client-Version egal, es ist immer die volle Version installiert
                                        if (subNdpKey.GetSubKeyNames().Contains("Full"))
                                        {
                                            // Install must be the integer 1. A missing value
                                            // counts as 0 and skips the version, while a
                                            // non-integer value throws on the cast.
                                            RegistryKey subNdpFullKey = subNdpKey.OpenSubKey("Full", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                                            //Prüfen ob die Version installiert ist
                                            if ((int)(subNdpFullKey.GetValue("Install") ?? 0) == 1)
                                            {
                                                object SP = subNdpFullKey.GetValue("SP");
                                                object Version = subNdpFullKey.GetValue("Version");
                                                object Release = subNdpFullKey.GetValue("Release");

                                                NetVersions.Append(";");

                                                if (Release != null)
                                                    NetVersions.Append(ReleaseToString((int)Release));
                                                else
                                                {
                                                    // Example without Release: Version "3.5.30729.4926"
                                                    // gives the label "3.5", so the entry reads
                                                    // "3.5#3.5.30729.4926", plus " SP 1" when SP is 1.
                                                    var Parts = Version?.ToString().Split('.');
                                                    NetVersions.Append(Parts[0]);
                                                    if (Parts.Length > 1)
                                                    {
                                                        NetVersions.Append(".");
                                                        NetVersions.Append(Parts[1]);
                                                    }
                                                }

                                                NetVersions.Append("#");
                                                NetVersions.Append(Version);
                                                if (SP != null)
                                                {
                                                    NetVersions.Append(" SP ");
                                                    NetVersions.Append(SP);
                                                }
                                            }
                                        }
                                        else
                                        {
                                            // Uses the same entry format as the Full branch, with
                                            // " - Client Profile" appended so the two profiles
                                            // stay distinguishable.
                                            RegistryKey subNdpClientKey = subNdpKey.OpenSubKey("Client", RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);

                                            //Prüfen ob die Version installiert ist
                                            if ((int)(subNdpClientKey.GetValue("Install") ?? 0) == 1)
                                            {
                                                object SP = subNdpClientKey.GetValue("SP");
                                                object Version = subNdpClientKey.GetValue("Version");
                                                object Release = subNdpClientKey.GetValue("Release");

                                                NetVersions.Append(";");

                                                if (Release != null)
                                                    NetVersions.Append(ReleaseToString((int)Release));
                                                else
                                                {
                                                    var Parts = Version?.ToString().Split('.');
                                                    NetVersions.Append(Parts[0]);
                                                    if (Parts.Length > 1)
                                                    {
                                                        NetVersions.Append(".");
                                                        NetVersions.Append(Parts[1]);
                                                    }
                                                }

                                                NetVersions.Append("#");
                                                NetVersions.Append(Version);
                                                if (SP != null)
                                                {
                                                    NetVersions.Append(" SP ");
                                                    NetVersions.Append(SP);
                                                }

                                                NetVersions.Append(" - Client Profile");
                                            }
                                        }
                                    }
                                    else
                                    {
                                        //Wenn nicht dann verwende einfaches Profil
                                        //Prüfen ob die Version installiert ist
                                        if ((int)(subNdpKey.GetValue("Install") ?? 0) == 1)
                                        {
                                            // In this layout the version values sit on the v-key
                                            // itself and no Release is read, so the label always
                                            // comes from Version.
                                            object SP = subNdpKey.GetValue("SP");
                                            object Version = subNdpKey.GetValue("Version");

                                            NetVersions.Append(";");
                                            var Parts = Version?.ToString().Split('.');
                                            NetVersions.Append(Parts[0]);
                                            if (Parts.Length > 1)
                                            {
                                                NetVersions.Append(".");
                                                NetVersions.Append(Parts[1]);
                                            }

                                            NetVersions.Append("#");
                                            NetVersions.Append(Version);
                                            if (SP != null)
                                            {
                                                NetVersions.Append(" SP ");
                                                NetVersions.Append(SP);
                                            }
                                        }
                                    }
                                }

                                // Drops the leading ";" so the split yields only entries. It then
                                // sorts them descending as strings before rejoining, which puts
                                // "4.8 oder neuer#…" ahead of "3.5#…".
                                if (NetVersions.Length > 0)
                                    return "a" + String.Join(";", NetVersions.ToString().Substring(1).Split(';').OrderByDescending(x => x));

                                return "nNotFound";
                            default:
                                return "nNotFound";
                        }
                    case UpdateQuery.QueryModus.RegQuery:
                        // QRoot[0] names the hive and is matched by case-sensitive substrings in
                        // this order: CURRENT with USER is the current user, CURRENT alone the
                        // current config, then LOCAL, ROOT, USERS and PERF.
                        string[] QRoot = Query.Split('\\');
                        RegistryHive StartKeyType;

                        if (QRoot[0].Contains("CURRENT"))
                        {
                            if (QRoot[0].Contains("USER"))
                                StartKeyType = RegistryHive.CurrentUser;
                            else
                                StartKeyType = RegistryHive.CurrentConfig;
                        }
                        else if (QRoot[0].Contains("LOCAL"))
                            StartKeyType = RegistryHive.LocalMachine;
                        else if (QRoot[0].Contains("ROOT"))
                            StartKeyType = RegistryHive.ClassesRoot;
                        else if (QRoot[0].Contains("USERS"))
                            StartKeyType = RegistryHive.Users;
                        else if (QRoot[0].Contains("PERF"))
                            StartKeyType = RegistryHive.PerformanceData;
                        else
                            return "nNoRootKey";

                        // Segments from index 1 on are keys, and the last one is a value name,
                        // e.g. "HKEY_LOCAL_MACHINE\SOFTWARE\X\Name". Only a null answer triggers
                        // the 64-bit retry. An empty string from a LIKE segment with no matches is
                        // returned as a bare "a".
                        string Antwort = GetRegValue(RegistryKey.OpenBaseKey(StartKeyType, RegistryView.Registry32), QRoot, 1);

                        if (Antwort == null)
                            Antwort = GetRegValue(RegistryKey.OpenBaseKey(StartKeyType, RegistryView.Registry64), QRoot, 1);

                        if (Antwort != null)
                            return "a" + Antwort;
                        else
                            return "nNotFound";
                }
            }

            catch (Exception ex)
            {
                return "e" + ex.ToString();
            }

            // Reached only for a Modus that neither case handles.
            return "";
        }

        /// <summary>
        /// Walks Path from index: each call opens one subkey and recurses, and the last segment is
        /// read as a value and returned as text. A key missing along the way arrives as a null root
        /// and yields null.
        /// </summary>
        private string GetRegValue(RegistryKey root, string[] Path, int index)
        {
            string s = Path[index];

            if (root == null)
                return null;

            // A segment of the form LIKE['pattern'separator'] matches names with the Visual Basic
            // Like operator (binary, so case-sensitive) and joins all results with the separator.
            if (s.StartsWith("LIKE[") && s.EndsWith("']"))
            {
                string likestr;
                string seperator;

                // Three endings are told apart. "''']" means the separator is a single quote, and
                // "'']" means no separator, so LIKE['Ver*''] gives pattern "Ver*" and separator
                // "". The pattern always starts after the six characters LIKE['.
                if (s[s.Length - 3] == '\'')
                {
                    if (s[s.Length - 4] == '\'')
                    {
                        seperator = "'";
                        likestr = s.Substring(6, s.Length - 5 - 5);
                    }
                    else
                    {
                        seperator = "";
                        likestr = s.Substring(6, s.Length - 5 - 4);
                    }
                }

                else
                {
                    // Otherwise the last quote before "']" ends the pattern. For LIKE['ab';'], the
                    // scan stops at index 8, giving separator ";" and pattern "ab".
                    int i = s.Length - 3;
                    while (s[i] != '\'')
                        i -= 1;

                    seperator = s.Substring(i + 1, s.Length - i - 3);
                    likestr = s.Substring(6, i - 5 - 1);
                }

                if (Path.Length == index + 1)
                {
                    // Matching values are turned to text (null as empty), and each is prefixed
                    // with the separator; the final selector removes the first separator. No match
                    // gives an empty string, not null.
                    return root.GetValueNames().Where(x => LikeOperator.LikeString(x, likestr, CompareMethod.Binary))
                               .Select(x => root.GetValue(x)?.ToString() ?? string.Empty).Aggregate(new StringBuilder(), (sb, str) => sb.Append(seperator).Append(str), sb => sb.Length > 0 ? sb.ToString().Substring(seperator.Length) : string.Empty);
                }
                else
                {
                    // For a middle segment, every matching subkey is followed through the rest of
                    // the path. A branch that finds nothing contributes an empty string, so the
                    // joined result can hold empty items.
                    return root.GetSubKeyNames().Where(x => LikeOperator.LikeString(x, likestr, CompareMethod.Binary))
                               .Select(x => GetRegValue(root.OpenSubKey(x, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey), Path, index + 1) ?? string.Empty).Aggregate(new StringBuilder(), (sb, str) => sb.Append(seperator).Append(str), sb => sb.Length > 0 ? sb.ToString().Substring(seperator.Length) : string.Empty);
                }
            }

            // Plain segment: read the value or descend one level.
            if (Path.Length == index + 1)
                return root.GetValue(Path[index])?.ToString();
            else
                return GetRegValue(root.OpenSubKey(Path[index], RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey), Path, index + 1);
        }

        /// <summary>
        /// Expects a root element named ArrayOfUpdateQuery holding UpdateQuery items.
        /// CanDeserialize checks the root on a separate reader whose XmlResolver is null.
        /// Deserialization then reads the string again and wraps every entry in a view model,
        /// materialised at once. A different root throws ArgumentException.
        /// </summary>
        public static IEnumerable<UpdateQueryViewModel> ParseXML(string xmlData)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UpdateQuery[]), new XmlRootAttribute("ArrayOfUpdateQuery"));

            if (serializer.CanDeserialize(new XmlTextReader(new StringReader(xmlData)) { XmlResolver = null }))
                return ((IEnumerable<UpdateQuery>)serializer.Deserialize(new StringReader(xmlData))).Select(x => new UpdateQueryViewModel(x)).ToArray();

            throw new ArgumentException();
        }
    }
}
