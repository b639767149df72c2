/*
 * Holds an import's choices: per-field settings, mapping type, default order and client, last used
 * file locations and a minimum match quota. The class is marked serializable.
 */
namespace Priletra.life.Import
{
    using System;
    using System.Collections.Generic;
    using System.Text.Json;


    [Serializable]
    public class ImportSettings
    {
        public List<FieldSettings> Fields { get; set; } = new List<FieldSettings>();
        public FieldMappingType MappingType { get; set; }
        public bool AlwaysCreateBooking { get; set; }
        public int? DefaultOrderId { get; set; }
        public int? DefaultOrderClientId { get; set; }
        public string DefaultOrderClientDatabase { get; set; }
        public string LastUsedDirectory { get; set; } = null;
        public string LastUsedFile { get; set; } = null;
        public int? LastUsedOnlineFileId { get; set; }

        /// <summary>
        /// Kept out of JSON read or written with System.Text.Json, so it does not persist.
        /// </summary>
        [System.Text.Json.Serialization.JsonIgnore]
        public int? CurrentStdId { get; set; }

        /// <summary>
        /// Defaults to 1.0.
        /// </summary>
        public decimal MinLikeQuota { get; set; } = (decimal)1.0;
    }
}
