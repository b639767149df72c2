namespace Priletra.sdk.DataAccess.Models.Common
{
    public class PingModel
    {
        /// <summary>
        /// ID des Users
        /// </summary>
        public int? UserID { get; set; } = 0;
        /// <summary>
        /// Benutzername
        /// </summary>
        public string Username { get; set; } = "";
        /// <summary>
        /// DatenbankID
        /// </summary>
        public int DBID { get; set; }
        /// <summary>
        /// IsGlobalAdmin is a plain bool and reads false when it is not set.
        /// </summary>
        public bool IsGlobalAdmin { get; set; }
    }
}
