/*
 * Turns the update client's start arguments into typed settings. ValidateAndParse splits each
 * argument at its first colon into a name and a value, matches the name without regard to case,
 * and fills the matching property; unknown names are skipped. The Has* flags are derived from the
 * collected values, and lists and maps keep growing if the method is called again.
 */
using Priletra.Setup.Helper.Update.Enums;

namespace Raldero.Update.Client.Shell
{
    /// <summary>
    /// Start arguments of the update client: /ui, /check:Product|Version[;Product|Version...],
    /// /mode:AutoUpdateMode, /backup:path and /update:product (may be repeated).
    /// </summary>
    internal class CommandLineArguments
    {
        public string OriginArgs { get; private set; } = string.Empty;
        public bool HasUi { get; private set; }
        /// <summary>
        /// True as soon as one /check entry has been parsed.
        /// </summary>
        public bool HasCheck => CheckProducts.Count > 0;
        public Dictionary<string, Version> CheckProducts { get; } = new();
        public bool HasMode { get; private set; }
        public AutoUpdateMode Mode { get; private set; }
        public bool HasBackup => !string.IsNullOrEmpty(BackupPath);
        public string BackupPath { get; private set; } = string.Empty;
        public bool HasUpdatesToStart => UpdatesToStart.Count > 0;
        public List<string> UpdatesToStart { get; } = new();

        public void ValidateAndParse(string[] args)
        {
            // Kept as the space-joined raw input, whether or not the arguments parse.
            OriginArgs = string.Join(" ", args);
            foreach (var arg in args)
            {
                // Only the first colon splits, so "/backup:C:\bak" gives name "/backup" and value
                // "C:\bak".
                var value = arg.Contains(':') ? arg[(arg.IndexOf(':') + 1)..] : string.Empty;
                var name = arg.Contains(':') ? arg[..arg.IndexOf(':')] : arg;
                switch (name.ToLowerInvariant())
                {
                    case "/ui":
                        HasUi = true;
                        break;
                    case "/check":
                        // "/check:A|1.2;B|3.0" yields A→1.2 and B→3.0; a repeated product keeps
                        // the last version, and an entry without '|' or with a bad version throws.
                        foreach (var product in value.Split(';', StringSplitOptions.RemoveEmptyEntries))
                        {
                            var parts = product.Split('|');
                            CheckProducts[parts[0]] = Version.Parse(parts[1]);
                        }
                        break;
                    case "/mode":
                        // If the value is not a valid mode, HasMode is false and Mode falls back
                        // to the enum's default value.
                        HasMode = Enum.TryParse(value, true, out AutoUpdateMode mode);
                        Mode = mode;
                        break;
                    case "/backup":
                        BackupPath = value;
                        break;
                    case "/update":
                        // Each /update adds one entry, so an argument with no colon adds an empty
                        // name.
                        UpdatesToStart.Add(value);
                        break;
                }
            }
        }
    }
}
