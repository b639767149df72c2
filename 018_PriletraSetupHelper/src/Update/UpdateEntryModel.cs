/*
 * Describes one update entry: product, version, status, target, priority, download details and
 * required IDs, plus installation path, product GUID, run flags and download path. The
 * ShouldSerializeX methods follow the naming convention that XmlSerializer and Json.NET honour, so
 * unset or blank optional values are left out of the serialized form.
 */
using System;
using System.Collections.Generic;
using Priletra.Setup.Helper.Update.Enums;

namespace Priletra.Setup.Helper.Update
{
    public class UpdateEntryModel
    {
        public int ID { get; set; }
        public string Bezeichnung { get; set; }
        public string Product { get; set; }
        public Version Version { get; set; }
        public UpdateStatus Status { get; set; }
        public UpdateTarget Target { get; set; }
        public string RegistryCondition { get; set; }
        public AutoUpdateMode UpdateMode { get; set; }
        /// <summary>
        /// Starts as an empty list, so callers can add to it without a null check.
        /// </summary>
        public List<RequirementID> RequiredIDs { get; set; } = new();

        public UpdatePriorität Priorität { get; set; }
        /// <summary>
        /// Unbekannt is the value treated as unset and left out.
        /// </summary>
        public bool ShouldSerializePriorität() => Priorität != UpdatePriorität.Unbekannt;

        public string StatusGrund { get; set; }
        public bool ShouldSerializeStatusGrund() => !string.IsNullOrWhiteSpace(StatusGrund);

        public DateTime? Datum { get; set; }
        public bool ShouldSerializeDatum() => Datum != null;

        /// <summary>
        /// Has no ShouldSerialize method, so it is written even when false.
        /// </summary>
        public bool IstBeschreibungURL { get; set; }
        public string Beschreibung { get; set; }
        public bool ShouldSerializeBeschreibung() => !string.IsNullOrWhiteSpace(Beschreibung);

        public string URL { get; set; }
        public bool ShouldSerializeURL() => !string.IsNullOrWhiteSpace(URL);

        public string URL2 { get; set; }
        public bool ShouldSerializeURL2() => !string.IsNullOrWhiteSpace(URL2);

        public int? Größe { get; set; }
        public bool ShouldSerializeGröße() => Größe != null;

        public int? CRC { get; set; }
        public bool ShouldSerializeCRC() => CRC != null;

        public string Hash { get; set; }
        public bool ShouldSerializeHash() => !string.IsNullOrWhiteSpace(Hash);

        public string CommandLine { get; set; }
        public bool ShouldSerializeCommandLine() => !string.IsNullOrWhiteSpace(CommandLine);

        public string ErrorText { get; set; }
        public bool ShouldSerializeErrorText() => !string.IsNullOrWhiteSpace(ErrorText);

        /// <summary>
        /// Unlike RequiredIDs this has no default and stays null until set.
        /// </summary>
        public int[] Required { get; set; }

        public string InstallationPath { get; set; }
        public string InstalledProductGuid { get; set; }

        public bool CanRun { get; set; }
        public bool CanUpdate { get; set; }

        /// <summary>
        /// No ShouldSerialize methods exist from here on, so these members are always written, even
        /// when null or false.
        /// </summary>
        public Version UpdateVersion { get; set; } 
        public string DownloadFilePath { get; set; }
    }
}
