/*
 * Answers update-service queries about the local machine. Each UpdateQueryViewModel wraps one
 * UpdateQuery, and GetAnswer either maps a numeric standard query to a machine, OS, memory,
 * update-mode or .NET Framework fact, or walks a backslash-separated registry path through
 * GetRegValue. The first character of each answer classifies it: "a" precedes a found value, "n" a
 * not-found or not-available marker, and "e" the text of a caught exception. ParseXML turns an XML
 * query array into view models, which are then answered one by one with GetAnswer.
 */
using Raldero.Update.Converters;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using Microsoft.Win32;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Windows.Threading;
using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Reflection;
using System.Windows;

namespace Raldero.Update
{
    public partial class UpdateQueryViewModel : ViewModelBase
    {

        /// <summary>
        /// The wrapped query; ID, Modus and Query read through to it on every access, so replacing
        /// this field changes what GetAnswer answers.
        /// </summary>
        public UpdateQuery Entry;

        public UpdateQueryViewModel(UpdateQuery Entry)
        {
            this.Entry = Entry;
        }

        //*** properties ***

        public int ID { get { return Entry.ID; } }

        /// <summary>
        /// Chooses the branch in GetAnswer: StdQuery treats Query as a number, RegQuery treats it
        /// as a registry path.
        /// </summary>
        public UpdateQuery.QueryModus Modus { get { return Entry.Modus; } }

        /// <summary>
        /// Holds either a decimal query number such as "5" or a path such as
        /// HKEY_LOCAL_MACHINE\SOFTWARE\Key\ValueName, depending on Modus.
        /// </summary>
        public String Query { get { return Entry.Query; } }

        //*** functions ***

        private String ReleaseToString(Int32 Release)
        {
            // Release thresholds are checked from highest to lowest, so the first match wins; a
            // value of 461900 fails the 528040 test and returns "4.7.2". Anything below 378389
            // falls through to the last return.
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
        /// UpdateModus only affects query 12 and IsSelfRequest only affects query 0; every other
        /// path ignores both.
        /// </summary>
        public String GetAnswer(AutoUpdateMode UpdateModus, Boolean IsSelfRequest = false)
        {
            // Both values are built before the try block for every query type, so an exception
            // here reaches the caller instead of becoming an "e" answer.
            AssemblyName QlUpdateServiceAssemblyName = System.Reflection.Assembly.GetEntryAssembly().GetName();
            Microsoft.VisualBasic.Devices.ComputerInfo ci = new Microsoft.VisualBasic.Devices.ComputerInfo();

            // Any exception inside, such as a FormatException from a non-numeric standard query or
            // a failed registry access, becomes "e" followed by the full exception text.
            try
            {
                switch (Modus)
                {
                    case UpdateQuery.QueryModus.StdQuery:
                        {

                            // Query must be a decimal integer; a value like "abc" throws here and
                            // ends up as an "e" answer through the catch below.
                            int iStdQry = Int32.Parse(Query);

                            switch (iStdQry)
                            {
                                // Machine SID
                                case -1:
                                    {
                                        // The machine SID text is returned with an "a" prefix;
                                        // this case never produces an "n" answer.
                                        return "a" + GetMachineSid();
                                    }
                                // Version of the update service
                                case 0:
                                    {
                                        // A self request reports the entry assembly's version;
                                        // otherwise the version is read from the assembly that
                                        // defines the runtime type of this object.
                                        if (IsSelfRequest == true)
                                        {
                                            return QlUpdateServiceAssemblyName.Version == null ? "nN/A" : "a" + QlUpdateServiceAssemblyName.Version.ToString();
                                        }
                                        else
                                        {
                                            // Falls back from AssemblyVersionAttribute to
                                            // AssemblyFileVersionAttribute when the first is
                                            // missing or blank; if both are missing or blank the
                                            // answer is "nN/A".
                                            string QlUpdateServiceVersion = ((AssemblyVersionAttribute)Attribute
                                                                                     .GetCustomAttribute(Assembly.GetAssembly(this.GetType()),
                                                                                     typeof(AssemblyVersionAttribute)))?.Version;
                                            if (String.IsNullOrWhiteSpace(QlUpdateServiceVersion) == true)
                                            {
                                                QlUpdateServiceVersion = ((AssemblyFileVersionAttribute)Attribute
                                                                                 .GetCustomAttribute(Assembly.GetAssembly(this.GetType()),
                                                                                 typeof(AssemblyFileVersionAttribute)))?.Version;

                                            }
                                            return String.IsNullOrWhiteSpace(QlUpdateServiceVersion) == true ? "nN/A" : "a" + QlUpdateServiceVersion;
                                        }
                                    }
                                // Name of pc or client
                                case 1:
                                // Query numbers 1 and -2 give the same answer.
                                case -2:
                                    {
                                        return "a" + Environment.MachineName;
                                    }
                                // Name of domain
                                case 2:
                                    {
                                        // Whatever string this returns, including an empty one, is
                                        // reported as a found value.
                                        return "a" + IPGlobalProperties.GetIPGlobalProperties().DomainName;
                                    }
                                // Operating System
                                case 3:
                                    {
                                        // Cases 3 to 6 read the ComputerInfo created above; none
                                        // of them produces an "n" answer.
                                        return "a" + ci.OSPlatform;
                                    }
                                // Full Operating System name
                                case 4:
                                    {
                                        return "a" + ci.OSFullName;
                                    }
                                // OS version
                                case 5:
                                    {
                                        return "a" + ci.OSVersion;
                                    }
                                // installed language
                                case 6:
                                    {
                                        return "a" + ci.InstalledUICulture.DisplayName;
                                    }
                                // Update modus
                                case 12:
                                    {
                                        // Maps the caller-supplied mode to a German description; a
                                        // value outside the five listed members answers
                                        // "aUnbekannt" rather than an "n" marker.
                                        switch (UpdateModus)
                                        {
                                            case AutoUpdateMode.None:
                                                {
                                                    return "aNicht automatisch auf Aktualisierungen prüfen";
                                                }
                                            case AutoUpdateMode.Slow:
                                                {
                                                    return "aLangsamer Aktualisierungsmodus (nur Funktionsupdates)";
                                                }
                                            case AutoUpdateMode.Fast:
                                                {
                                                    return "aSchneller Aktualisierungsmodus (alle Updates)";
                                                }
                                            case AutoUpdateMode.Pilot:
                                                {
                                                    return "aPilotversionen - nicht für den produktiven Einsatz!";
                                                }
                                            case AutoUpdateMode.Test:
                                                {
                                                    return "aEntwicklermodus - nicht für den produktiven Einsatz!";
                                                }
                                            default:
                                                {
                                                    return "aUnbekannt";
                                                }
                                        }
                                    }
                                // Total physical memory 
                                case 7:
                                    {
                                        // Cases 7 to 10 pass raw byte counts through
                                        // ToByteSizeConverter with an empty parameter and prefix
                                        // its text; the labels are out of numeric order, so 9
                                        // (total virtual) comes before 8 (available physical).
                                        return "a" + ToByteSizeConverter.Instance.Convert(ci.TotalPhysicalMemory, null, "", null).ToString();
                                    }
                                // Total virtual memory 
                                case 9:
                                    {
                                        return "a" + ToByteSizeConverter.Instance.Convert(ci.TotalVirtualMemory, null, "", null).ToString();
                                    }
                                // Available physical memory 
                                case 8:
                                    {
                                        return "a" + ToByteSizeConverter.Instance.Convert(ci.AvailablePhysicalMemory, null, "", null).ToString();
                                    }
                                // Available virtual memory 
                                case 10:
                                    {
                                        return "a" + ToByteSizeConverter.Instance.Convert(ci.AvailableVirtualMemory, null, "", null).ToString();
                                    }
                                // Installed .net frameworks
                                case 11:
                                    {
                                        // Opens the registry key for the .NET Framework entry. 
                                        RegistryKey ndpKey = RegistryKey
                                            .OpenBaseKey(RegistryHive.LocalMachine, RegistryView.Registry32)
                                            .OpenSubKey(@"SOFTWARE", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)
                                            .OpenSubKey(@"Microsoft", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)
                                            .OpenSubKey(@"NET Framework Setup", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey)
                                            .OpenSubKey(@"NDP", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
                                        {

                                            // Collects one entry per installed framework from the
                                            // 32-bit view of HKLM\SOFTWARE\Microsoft\NET Framework
                                            // Setup\NDP; each entry starts with ";" and has the
                                            // shape label#Version with an optional " SP n".
                                            StringBuilder NetFrameworkVersions = new StringBuilder();

                                            // Only subkeys whose name starts with "v" in any case
                                            // count as version keys, for example v2.0.50727, v3.5
                                            // or v4.
                                            foreach (string versionKeyName in ndpKey.GetSubKeyNames().Where(x => x.ToLower().StartsWith("v")))
                                            {
                                                RegistryKey net35 = ndpKey.OpenSubKey(versionKeyName, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);

                                                // When a version key has a Full or Client subkey,
                                                // the Install, Version and SP values are read there,
                                                // and Full wins over Client; otherwise they are read
                                                // from the version key itself.
                                                if (net35.GetSubKeyNames().Contains("Client") || net35.GetSubKeyNames().Contains("Full"))
                                                {
                                                    if (net35.GetSubKeyNames().Contains("Full"))
                                                    {
                                                        RegistryKey full = net35.OpenSubKey("Full", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
                                                        // A missing Install value counts as 0, so that
                                                        // framework is skipped; only the value 1 adds an
                                                        // entry.
                                                        if ((int)(full.GetValue("Install") ?? 0) == 1)
                                                        {
                                                            object SP = full.GetValue("SP");
                                                            object Version = full.GetValue("Version");
                                                            object Release = full.GetValue("Release");

                                                            NetFrameworkVersions.Append(";");
                                                            // When Release is present it is mapped to a label
                                                            // through ReleaseToString; without it the label is
                                                            // major.minor taken from Version.
                                                            if (Release != null)
                                                            {
                                                                NetFrameworkVersions.Append(ReleaseToString((int)Release));
                                                            }
                                                            else
                                                            {
                                                                // Example: Version "4.0.30319" gives the parts
                                                                // {"4","0","30319"} and the label "4.0"; a Version
                                                                // without a dot keeps only its single part.
                                                                string[] versionBuild = (Version?.ToString()).Split('.');
                                                                NetFrameworkVersions.Append(versionBuild[0]);
                                                                if (versionBuild.Length > 1)
                                                                {
                                                                    NetFrameworkVersions.Append(".");
                                                                    NetFrameworkVersions.Append(versionBuild[1]);
                                                                }
                                                            }
                                                            // Example: Release 528040 with Version 4.8.03761 and
                                                            // no SP appends ";4.8 oder neuer#4.8.03761".
                                                            NetFrameworkVersions.Append("#");
                                                            NetFrameworkVersions.Append(Version);
                                                            if (SP != null)
                                                            {
                                                                NetFrameworkVersions.Append(" SP ");
                                                                NetFrameworkVersions.Append(SP);
                                                            }
                                                        }
                                                    }
                                                    else
                                                    {
                                                        // Reached only when Client exists and Full does not;
                                                        // apart from the suffix added below, the entry is
                                                        // built the same way as for Full.
                                                        RegistryKey client = net35.OpenSubKey("Client", RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey);
                                                        if ((int)(client.GetValue("Install") ?? 0) == 1)
                                                        {
                                                            object SP = client.GetValue("SP");
                                                            object Version = client.GetValue("Version");
                                                            object Release = client.GetValue("Release");

                                                            NetFrameworkVersions.Append(";");
                                                            if (Release != null)
                                                            {
                                                                NetFrameworkVersions.Append(ReleaseToString((int)Release));
                                                            }
                                                            else
                                                            {
                                                                string[] versionBuild = (Version?.ToString()).Split('.');
                                                                NetFrameworkVersions.Append(versionBuild[0]);
                                                                if (versionBuild.Length > 1)
                                                                {
                                                                    NetFrameworkVersions.Append(".");
                                                                    NetFrameworkVersions.Append(versionBuild[1]);
                                                                }
                                                            }
                                                            NetFrameworkVersions.Append("#");
                                                            NetFrameworkVersions.Append(Version);
                                                            if (SP != null)
                                                            {
                                                                NetFrameworkVersions.Append(" SP ");
                                                                NetFrameworkVersions.Append(SP);
                                                            }
                                                            // Marks entries from a Client subkey, for example
                                                            // ";4.0#4.0.30319 - Client Profile".
                                                            NetFrameworkVersions.Append(" - Client Profile");
                                                        }
                                                    }
                                                }
                                                else
                                                {
                                                    // Install DWORD equals 1 if the .NET Framework is installed for the version key which can be  
                                                    // Client,Full,1,2, or 3.  
                                                    if ((int)(net35.GetValue("Install") ?? 0) == 1)
                                                    {
                                                        // Release is not read in this branch, so the label
                                                        // always comes from Version.
                                                        object SP = net35.GetValue("SP");
                                                        object Version = net35.GetValue("Version");

                                                        NetFrameworkVersions.Append(";");
                                                        string[] versionBuild = (Version?.ToString()).Split('.');
                                                        NetFrameworkVersions.Append(versionBuild[0]);
                                                        if (versionBuild.Length > 1)
                                                        {
                                                            NetFrameworkVersions.Append(".");
                                                            NetFrameworkVersions.Append(versionBuild[1]);
                                                        }
                                                        NetFrameworkVersions.Append("#");
                                                        NetFrameworkVersions.Append(Version);
                                                        if (SP != null)
                                                        {
                                                            NetFrameworkVersions.Append(" SP ");
                                                            // Example: Version "3.5.30729.4926" with SP 1
                                                            // appends ";3.5#3.5.30729.4926 SP 1".
                                                            NetFrameworkVersions.Append(SP);
                                                        }
                                                    }

                                                }
                                            }

                                            // Each entry starts with ";", so Substring(1) drops
                                            // only the first separator before splitting; the
                                            // entries are then sorted in descending string order
                                            // and rejoined. Example: ";3.5#3.5.30729.4926 SP
                                            // 1;4.0#4.0.30319 - Client Profile" becomes
                                            // "a4.0#4.0.30319 - Client Profile;3.5#3.5.30729.4926
                                            // SP 1".
                                            if (NetFrameworkVersions.Length > 0)
                                            {

                                                return "a" + string.Join(";", NetFrameworkVersions.ToString().Substring(1).Split(';').OrderByDescending(x => x));
                                            }
                                            else
                                            {
                                                // No version key with Install equal to 1 was found.
                                                return "nNotFound";
                                            }
                                        }
                                    }
                                // Any number not handled above, such as 13, answers "nNotFound".
                                default:
                                    {
                                        return "nNotFound";
                                    }
                            }

                        }
                    case UpdateQuery.QueryModus.RegQuery:
                        // get registry entry
                        {
                            // The first segment names the hive and the last segment names a value;
                            // the segments in between are subkeys or LIKE[...] patterns, which
                            // GetRegValue handles.
                            string[] path = Query.Split('\\');

                            RegistryHive root;

                            // Matching is by case-sensitive substring, and the order matters:
                            // HKEY_CURRENT_USER contains both CURRENT and USER,
                            // HKEY_CURRENT_CONFIG contains only CURRENT, and HKEY_USERS contains
                            // none of CURRENT, LOCAL or ROOT, so it reaches the USERS test; a
                            // lowercase hive name answers "nNoRootKey".
                            if (path[0].Contains("CURRENT"))
                            {
                                if (path[0].Contains("USER"))
                                    root = RegistryHive.CurrentUser;
                                else
                                    root = RegistryHive.CurrentConfig;
                            }
                            else if (path[0].Contains("LOCAL"))
                            {
                                root = RegistryHive.LocalMachine;
                            }
                            else if (path[0].Contains("ROOT"))
                            {
                                root = RegistryHive.ClassesRoot;
                            }
                            else if (path[0].Contains("USERS"))
                            {
                                root = RegistryHive.Users;
                            }
                            else if (path[0].Contains("PERF"))
                            {
                                root = RegistryHive.PerformanceData;
                            }
                            else
                            {
                                return "nNoRootKey";
                            }

                            // Walking starts at index 1 because path[0] was used for the hive. The
                            // 64-bit view is tried only when the 32-bit view gives null for a
                            // missing key or value. Once a LIKE segment is reached the result is a
                            // string, possibly empty, so the 64-bit view is not tried.
                            var val = GetRegValue(RegistryKey.OpenBaseKey(root, RegistryView.Registry32), path, 1);
                            if (val == null)
                                val = GetRegValue(RegistryKey.OpenBaseKey(root, RegistryView.Registry64), path, 1);

                            // An empty string still counts as found and gives just "a".
                            if (val != null)
                                return "a" + val;
                            return "nNotFound";

                        }

                }

            }
            catch (Exception ex)
            {
                // ToString includes the exception type, message and stack trace.
                return "e" + ex.ToString();
            }

            // Reached only when Modus is neither StdQuery nor RegQuery, since every branch above
            // returns; the caller then gets an empty string with no prefix.
            return "";
        }

        /// <summary>
        /// Resolves Path from index onward below root, one segment per recursive call. A plain
        /// segment opens a subkey, or reads that value name when it is the last segment. A
        /// LIKE['pattern'separator'] segment matches every subkey or value name with
        /// LikeOperator.LikeString using binary, case-sensitive comparison, then joins the results
        /// as separator+text with the leading separator cut off. Values "1" and "2" with ";" give
        /// "1;2", no match gives an empty string, and a matched subkey whose remaining path is null
        /// contributes an empty string.
        /// </summary>
        private String GetRegValue(RegistryKey root, string[] Path, Int32 index)
        {
            // Path[index] is read before the null check, so a query holding only a hive name
            // throws here and becomes an "e" answer.
            String pathPart = Path[index];

            // A null root comes from a subkey that OpenSubKey did not find one level up; the whole
            // lookup then returns null.
            if (root == null)
            {
                return null;
            }

            // check if using RegEx
            if (pathPart.StartsWith("LIKE[") && pathPart.EndsWith("']"))
            {
                // check if seperator char is defined
                String seperator, likestr;
                // The pattern starts at index 6, after LIKE['. Three forms exist: LIKE['v*''] has
                // an empty separator, LIKE['v*'''] uses a single quote as separator, and
                // LIKE['v*';'] gives separator ";". In all three forms likestr is "v*".
                if (pathPart[pathPart.Length - 3] == '\'')
                {
                    // seperator not defined, use default
                    if (pathPart[pathPart.Length - 4] == '\'')
                    {
                        seperator = "'";
                        // For LIKE['v*'''] (length 12) the pattern is Substring(6, 12 - 10) =
                        // "v*".
                        likestr = pathPart.Substring(6, pathPart.Length - 10);
                    }
                    else
                    {
                        seperator = "";
                        // For LIKE['v*''] (length 11) the pattern is Substring(6, 11 - 9) = "v*".
                        likestr = pathPart.Substring(6, pathPart.Length - 9);
                    }


                }
                else
                {
                    // seperator defined
                    int f = pathPart.Length - 3;
                    // Scans back from just before the closing '] to the quote that ends the
                    // pattern, so a separator cannot contain a quote; for LIKE['v*';'] f stops at
                    // 8, giving separator Substring(9, 1) = ";".
                    for (; pathPart[f] != '\''; f--) { }
                    seperator = pathPart.Substring(f + 1, pathPart.Length - f - 3);
                    likestr = pathPart.Substring(6, f - 6);
                }

                //check if last key name in give path
                if (Path.Length == index + 1)
                {
                    // it's the last key name so summarize all view values
                    return root.GetValueNames()
                        .Where(x => LikeOperator.LikeString(x, likestr, CompareMethod.Binary))
                        .Select(x => root.GetValue(x)?.ToString() ?? string.Empty)
                        .Aggregate(new StringBuilder(), (sb, s) => sb.Append(seperator).Append(s), sb => sb.Length > 0 ? sb.ToString().Substring(seperator.Length) : string.Empty);
                }
                else
                {
                    // we need to search view sub keys
                    return root.GetSubKeyNames()
                        .Where(x => LikeOperator.LikeString(x, likestr, CompareMethod.Binary))
                        .Select(x => GetRegValue(root.OpenSubKey(x, RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey), Path, index + 1) ?? string.Empty)
                        .Aggregate(new StringBuilder(), (sb, s) => sb.Append(seperator).Append(s), sb => sb.Length > 0 ? sb.ToString().Substring(seperator.Length) : string.Empty);

                }
            }
            else
            {
                //check if last key name in give path
                if (Path.Length == index + 1)
                {
                    // The last plain segment is a value name; a missing value gives null, and any
                    // other value is turned into text with ToString.
                    return root.GetValue(Path[index])?.ToString();
                }
                else
                {
                    // Opens the next subkey read-only; when it does not exist, OpenSubKey returns
                    // null and the next call returns null.
                    return GetRegValue(root.OpenSubKey(Path[index], RegistryKeyPermissionCheck.ReadSubTree, System.Security.AccessControl.RegistryRights.ExecuteKey), Path, index + 1);
                }
            }

        }

        /// <summary>
        /// The root element must be ArrayOfUpdateQuery, or an ArgumentException without a message
        /// is thrown; ToArray creates the view models once, at parse time.
        /// </summary>
        public static IEnumerable<UpdateQueryViewModel> ParseXML(String xmlData)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(UpdateQuery[]), new XmlRootAttribute("ArrayOfUpdateQuery"));

            // This reader serves only the CanDeserialize root check, with its XmlResolver cleared
            // so no external resources are resolved; deserialization then reads from a fresh
            // StringReader over the same text.
            XmlTextReader r = new XmlTextReader(new StringReader(xmlData));
            r.XmlResolver = null;
            if (serializer.CanDeserialize(r))
            {
                return (from UpdateQuery x in serializer.Deserialize(new StringReader(xmlData)) select new UpdateQueryViewModel(x)).ToArray();
            }
            else
            {
                throw new ArgumentException();
            }
        }

    }

}
