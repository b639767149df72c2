/*
 * Named field with a string value.
 */
using Newtonsoft.Json;

namespace Priletra.sdk.DataAccess.Models.ValueTypes
{
    public class AllgemeinesMerkmalType
    {
        #region ### Eigenschaften ###
        
        public string Feldname { get; set; }

        public string Wert { get; set; }
        /// <summary>
        /// Write-only, and fills Wert only while it is null.
        /// </summary>
        public string StandardWert { set { if (Wert == null) Wert = value; } }

        #endregion
    }
}
