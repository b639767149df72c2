namespace Priletra.sdk.DataAccess.Models.Common
{
    public class DbInfo
    {
        /// <summary>
        /// Ist Id der Information
        /// </summary>
        public int? ID { get; set; }
        public string DbName { get; set; }
        public int? KundenNr { get; set; }
        /// <summary>
        /// Benutzerfreundlicher Name, der über dem Datenbak-Anzeigenamen steht
        /// </summary>
        public string Bezeichnung { get; set; }
        /// <summary>
        /// Benutzerfreundlicher Name
        /// </summary>
        public string Anzeigename { get; set; }
        /// <summary>
        /// This holds the full connection string of the database.
        /// </summary>
        public string DbConnectionString { get; set; }
    }
}
