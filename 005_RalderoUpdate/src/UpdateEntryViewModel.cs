/*
 * Wraps one deserialized UpdateEntry for display, with a null Entry standing for the choice of not
 * installing anything for a product. ParseXML deserializes the entries, links requirements by ID
 * and groups the entries into products. It then calls CheckUpdateableVersion, which may take the
 * installed version from a registry value or from version-named directories and clears products
 * that are already current. The static helpers parse conditions such as "[Registry]path" or
 * "[VersionDirectory]path" and read the version they point to.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Xml;
using System.Xml.Serialization;

namespace Raldero.Update
{
    public class UpdateEntryViewModel : ViewModelBase
    {
        /// <summary>
        /// Null for the placeholder entry that ParseXML puts first in every product's Updates; most
        /// properties below return a fixed default in that case.
        /// </summary>
        public UpdateEntry Entry;

        /// <summary>
        /// Filled by ParseXML from the entry's RequiredIDs, then reduced to entries that are still
        /// listed under some product.
        /// </summary>
        public List<UpdateEntryViewModel> Requires { get; private set; } = new List<UpdateEntryViewModel>();

        public UpdateEntryViewModel(UpdateEntry Entry)
        {
            this.Entry = Entry;
        }

        /// <summary>
        /// Das Produkt <see cref="ProductViewModel"/>, das dieser Updateeintrag <see cref="UpdateEntryViewModel"/> bedienen kann.
        /// </summary>
        public ProductViewModel Product { get; set; }

        /// <summary>
        /// Wenn <see cref="Entry"/> null ist, die derzeit installierte Version des Products.
        /// Ansonsten Version des Produkts, das mit diesem Update aktuell sein wird.
        /// </summary>
        public string Version
        {
            get
            {
                if (Entry != null)
                    return ShrinkVersion(Entry.Version);

                // Only reached for the placeholder entry; it reads Product, which the Updates
                // setter assigns.
                if (ShrinkVersion(Product.InstalledVersion) != null)
                    return ShrinkVersion(Product.InstalledVersion) + " behalten";

                return "Nicht Installieren";
            }
        }

        /// <summary>
        /// Gibt den Versionsstring unverändert zurück
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        public static string ShrinkVersion(string version)
        {
			return version;
        }

        /// <summary>
        /// Wird aktuell dieser Updateeintrag dieses Produkts installiert?
        /// </summary>
        public bool IsInstalling
        {
            get
			{
				// An entry counts as installing when it sits at or before the selected entry.
				// Example: with Updates [placeholder, 1.0, 1.1] and 1.1 selected, the selected
				// index is 2, so all three report true; selecting the placeholder leaves only the
				// placeholder true.
				return Product.Updates != null && Product.Updates.IndexOf(Product.SelectedUpdate) >= Product.Updates.IndexOf(this);
			}
        }

        /// <summary>
        /// Ist dieser Updateeintrag ein "Keine Version" Eintrag?
        /// </summary>
        public bool IsNoUpdate
        {
            get
            {
                return Entry == null;
            }
        }

        /// <summary>
        /// Ist es notwendig den Description <see cref="Description"/> Screen anzuzeigen?
        /// </summary>
        public Visibility DescriptionVisibility
        {
            get
            {
                if (Entry != null)
                {
                    if (Entry.Beschreibung != null)
                        return Visibility.Visible;
                    else
                        return Visibility.Collapsed;
                }
                else
                    return Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Zusätzliche Information zum Update <see cref="Entry"/>, der im Client angezeigt werden kann.
        /// Kann als HTML-String oder URL vorkommen.
        /// </summary>
        public string Description
        {
            get
            {
                if (Entry == null)
                    return string.Empty;
                // For a real entry, Description and DescriptionURL split the text: a URL goes
                // through DescriptionURL and yields null here, a blank HTML description becomes an
                // empty HTML document.
                if (Entry.IstBeschreibungURL)
                    return null;
                else if (string.IsNullOrWhiteSpace(Entry.Beschreibung))
                    return "<html></html>";
                else
                    return Entry.Beschreibung;
            }
        }

        /// <summary>
        /// Info über die Beschreibung, ob es sich um URL handelt.
        /// </summary>
        public string DescriptionURL
        {
            get
            {
                if (Entry == null)
                    return string.Empty;
                if (Entry.IstBeschreibungURL)
                    return Entry.Beschreibung;
                else
                    return null;
            }
        }

        /// <summary>
        /// Versionscheck-Bedingung des Updates <see cref="Entry"/>, sonst aus dem `versionCheckPath` Argument der Kommandozeile
        /// </summary>
        public string RegistryCondition
        {
            get
            {
                // An explicit RegistryCondition takes precedence. Otherwise the versionCheckPath
                // argument is read from the command line with removal turned off, so the command
                // line, although passed by ref, stays unchanged.
                return Entry?.RegistryCondition ?? (Entry != null ? ExtractVersionCheckPath(ref Entry.CommandLine, false) : null);
            }
        }

        /// <summary>
        /// Priorität des aktuellen Updateeintrags, damit es im Client hervorgehoben werden kann.
        /// </summary>
        public UpdatePriorität Priorität
        {
            get
            {
                if (Entry != null)
                    return Entry.Priorität;
                return UpdatePriorität.Keine;
            }
        }

        /// <summary>
        /// Update-Modus <see cref="Entry"/> dieses Updates
        /// </summary>
        public AutoUpdateMode Modus
        {
            get
            {
                if (Entry != null)
                    return Entry.UpdateMode;
                return AutoUpdateMode.Slow;
            }
        }

        public UpdateStatus Status
        {
            get
            {
                if (Entry != null)
                    return Entry.Status;
                return UpdateStatus.Fertig;
            }
        }

        /// <summary>
        /// Ist es notwendig den Requires-Screen anzuzeigen?
        /// </summary>
        public Visibility RequiresVisibility
        {
            get
            {
                if (!this.Requires.Any())
                    return Visibility.Collapsed;
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// ParseVon einer XML-Datei zu einem der araybasierten Datenstruktur <see cref="UpdateEntry"/> und zurückgegeben als Produktenliste <see cref="ProductViewModel"/>
        /// </summary>
        /// <param name="xmlData">XML-Datentype</param>
        /// <param name="Installiert">Installierte Produkte</param>
        /// <param name="updateSelectionChanged">Callback zur Verwendung selectionChanged im WPF</param>
        /// <returns><see cref="ProductViewModel"/></returns>
        public static IEnumerable<ProductViewModel> ParseXML(string xmlData, Dictionary<string, Tuple<string, string>> Installiert, Action updateSelectionChanged)
        {
            // The root element must be ArrayOfUpdateEntry; other input is rejected with
            // ArgumentException. A null deserialization result becomes an empty array.
            var xmls = new XmlSerializer(typeof(UpdateEntry[]), new XmlRootAttribute("ArrayOfUpdateEntry"));
            if (xmls.CanDeserialize(new XmlTextReader(new StringReader(xmlData)) { XmlResolver = null }))
            {
                var deserialize = (xmls.Deserialize(new StringReader(xmlData)) as UpdateEntry[]) ?? Array.Empty<UpdateEntry>();
                var updates = deserialize.Select(x => new UpdateEntryViewModel(x)).ToArray();

                // Requirements are resolved by ID against all parsed entries; First throws if a
                // required ID does not appear in the XML.
                foreach (var item in updates)
                    item.Requires.AddRange(item.Entry.RequiredIDs.Select(x => updates.First(y => x.ID == y.Entry.ID)));

                // Grouping ignores case, while the shown name and the Installiert lookup use the
                // spelling of the group's first entry. Example: entries A 1.0, A 1.1 and B 2.0
                // give product A with Updates [placeholder, 1.0, 1.1] and 1.1 selected, and
                // product B with [placeholder, 2.0] and 2.0 selected.
                var updateable = updates.GroupBy(u => u.Entry.Product.ToLower()).Select(Group =>
                {
                    return new ProductViewModel(updateSelectionChanged)
                    {
                        Product = Group.First().Entry.Product,
                        InstalledVersion = Installiert.ContainsKey(Group.First().Entry.Product) ? Installiert[Group.First().Entry.Product].Item1 : null,
                        InstalledPath = Installiert.ContainsKey(Group.First().Entry.Product) ? Installiert[Group.First().Entry.Product].Item2 : null,
                        Updates = new UpdateEntryViewModel[] { new UpdateEntryViewModel(null) }.Concat(Group).ToArray(),
                        SelectedUpdate = Group.LastOrDefault(),
                    };
                }).ToArray();

                // Runs before requirements are trimmed, because it can clear the Updates of
                // products that are already current.
                CheckUpdateableVersion(updateable);

                // Requirements pointing to entries that are no longer listed under any product,
                // such as entries of products just found current, are removed.
                foreach (var item in updates.Where(x => x.Requires.Any()))
                    foreach (var reqUpdateItem in item.Requires.ToArray())
						if (!updateable.Any(x => x.Updates != null && x.Updates.Any(y => y == reqUpdateItem)))
							item.Requires.Remove(reqUpdateItem);

                return updateable;
            }
            else
                throw new ArgumentException();
        }

        /// <summary>
        /// Checks products that have a version-check condition but no installed version, plus the
        /// product named like the entry assembly. A non-empty condition replaces InstalledVersion
        /// with the version it finds, which may be null. Otherwise the entry assembly's product
        /// gets the running assembly's version. When the installed version is at least the selected
        /// one, Updates and SelectedUpdate are cleared. Both strings must parse as System.Version,
        /// or the constructor throws.
        /// </summary>
        static void CheckUpdateableVersion(ProductViewModel[] updateable)
        {
            var assemblyName = Assembly.GetEntryAssembly().GetName();
            var assemblyNameToRemove = assemblyName.Name;

            // && binds tighter than ||, so the entry assembly's product is always checked; ToArray
            // takes a snapshot before any product is changed.
            foreach (var item in updateable.Where(x => !string.IsNullOrEmpty(x.SelectedUpdate.RegistryCondition) && x.InstalledVersion == null || x.Product == assemblyNameToRemove).ToArray())
            {
                var self = item.Product == assemblyNameToRemove;

                if (!string.IsNullOrEmpty(item.SelectedUpdate.RegistryCondition))
                    item.InstalledVersion = ShrinkVersion(GetAlternativeVersion(item.SelectedUpdate.RegistryCondition));
                else if (self && item.InstalledVersion == null)
                    item.InstalledVersion = assemblyName.Version.ToString();

                //wenn Version aktuell -> kein Update
                if (item.InstalledVersion != null && new Version(item.InstalledVersion) >= new Version(item.SelectedUpdate.Version))
                {
                    item.Updates = null;
                    item.SelectedUpdate = null;
                }
            }
        }

        /// <summary>
        /// Strips a HKEY_LOCAL_MACHINE or HKEY_CURRENT_USER prefix to choose the hive; any other
        /// path is opened under HKEY_LOCAL_MACHINE as given. Returns null for an empty path.
        /// </summary>
        public static RegistryKey OpenFullRegPath(string registryCondition)
        {
            if (string.IsNullOrEmpty(registryCondition))
                return null;

            var hive = RegistryHive.LocalMachine;

            if (registryCondition.StartsWith("HKEY_LOCAL_MACHINE"))
            {
                hive = RegistryHive.LocalMachine;
                registryCondition = registryCondition.Replace("HKEY_LOCAL_MACHINE\\", "");
            }
            else if (registryCondition.StartsWith("HKEY_CURRENT_USER"))
            {
                hive = RegistryHive.CurrentUser;
                registryCondition = registryCondition.Replace("HKEY_CURRENT_USER\\", "");
            }

            // Both registry views are opened read-only; the 64-bit key is preferred, the 32-bit
            // key is the fallback, and null means neither exists.
            var key = RegistryKey.OpenBaseKey(hive, RegistryView.Registry32).OpenSubKey(registryCondition, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey);
            return RegistryKey.OpenBaseKey(hive, RegistryView.Registry64).OpenSubKey(registryCondition, RegistryKeyPermissionCheck.ReadSubTree, RegistryRights.ExecuteKey) ?? key;
        }

        /// <summary>
        /// Splits on '/', takes the only piece containing versionCheckPath and returns it without
        /// the "versionCheckPath=" prefix. Example: "setup.exe /quiet
        /// /versionCheckPath=[Registry]Key" returns "[Registry]Key". Returns null when the argument
        /// is absent; Single throws when several pieces contain it.
        /// </summary>
        public static string ExtractVersionCheckPath(ref string Commandline, bool removeVersionCmd = true)
        {
            string versionCheckArgName = "versionCheckPath";
            if (!string.IsNullOrEmpty(Commandline) && Commandline.Contains(versionCheckArgName))
            {
                var args = Commandline.Split('/');
                var versionArg = args.Single(x => x.Contains(versionCheckArgName));
                StringBuilder sb = new StringBuilder();
				foreach (var item in args.Except(new[] { versionArg }))
					sb.Append(item.StartsWith("/") ? item : "/" + item);

				if (removeVersionCmd)
                    Commandline = sb.ToString();


                return versionArg.Replace(versionCheckArgName + "=", string.Empty);
            }
            else
                return null;
        }

        /// <summary>
        /// Group 1 is the text inside the first pair of square brackets, and group 2 is everything
        /// after it.
        /// </summary>
        static Regex versionCheck = new Regex(@"\[(.*?)\](.*)", RegexOptions.Compiled);


        /// <summary>
        /// zB. [Registry]Vendor/QTransport/data\QTransport.exe (registry versions scheck) or [VersionDirectory] C:\Program Files\Mozilla Thunderbird\ (most recent version directoy check)
        /// </summary>
        /// <param name="versionCheckCondition"><see cref="RegistryCondition"/></param>
        /// <returns></returns>
        public static string GetAlternativeVersion(string versionCheckCondition)
        {
            // Unknown types, text without brackets and a missing Version value all end in null; an
            // exception while listing directories also returns null, while registry errors are not
            // caught.
            if (versionCheckCondition != null)
            {
                var ma = versionCheck.Match(versionCheckCondition);
                if (ma.Success)
                {
                    var type = ma.Groups[1].Value;
                    var value = ma.Groups[2].Value;

                    switch (type)
                    {
                        case "Registry":
                            var key = OpenFullRegPath(value);
                            if (key != null && key.GetValue("Version") is object version)
                                return version.ToString();
                            else
                                break;
                        case "VersionDirectory":
                            try
                            {
                                // Directory names that are not versions become 0.0 through
                                // GetVersion, so they sort last. A result of 0.0, or no
                                // subdirectories at all, counts as not found. Example:
                                // subdirectories 9.0, 10.2 and data give 10.2.
                                var realLatestVersion = Directory.GetDirectories(value).Select(x => GetVersion(x.Split(Path.DirectorySeparatorChar).Last())).ToArray().OrderByDescending(x => x).FirstOrDefault();
                                if (realLatestVersion != default && realLatestVersion != new Version())
                                    return realLatestVersion.ToString();
                            }
                            catch { return null; }
                            break;
                        default:
                            return null;
                    }

                }
            }

            return null;
        }

        /// <summary>
        /// Returns 0.0 instead of throwing for names that are not version strings.
        /// </summary>
        private static Version GetVersion(string v)
        {
            try
            {
                return new Version(v);
            }
            catch
            {
                return new Version();
            }
        }

        /// <summary>
        /// Compares as text, so 1.0 and 1.0.0 do not match; a condition that yields no version
        /// gives false.
        /// </summary>
        public static bool CheckAlternativeVersion(string versionCheckCondition, string checkVersion)
        {
            var version = GetAlternativeVersion(versionCheckCondition);
            if (version != null)
                return version == checkVersion;

            return false;
        }
    }
}
