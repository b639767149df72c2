namespace Priletra.sdk.DataAccess.Models.Priletra.life.Models
{
    /// <summary>
    /// Model für Benutzer im Bereich Priletra.life
    /// </summary>
    public class UserModel
    {
        /// <summary>
        /// ID des Benutzer (als Mitarbeiter).
        /// </summary>
        public int ID { get; set; } = -1;
        /// <summary>
        /// ID des Mandanten
        /// </summary>
        public int MandantID { get; set; } = -1;
        /// <summary>
        /// Benutzerkonto (Login, E-Mail)
        /// </summary>
        public string Username { get; set; }
        /// <summary>
        /// Benutzer ist Administrator in der Datenbank
        /// </summary>
        public bool IsAdmin { get; set; }
        /// <summary>
        /// Admin-Recht über alle Datenbanken hinweg
        /// </summary>
        public bool IsGlobalAdmin { get; set; }
        /// <summary>
        /// Personeninformation
        /// </summary>
        public int PersonID { get; set; } = -1;
        /// <summary>
        /// Name des Benutzers
        /// </summary>
        public NameModel PersonName { get; set; }
        /// <summary>
        /// Anzeigename des Mandanten
        /// </summary>
        public string MandantAnzeigename { get; set; }
        /// <summary>
        /// Firmenname 1 des Mandanten
        /// </summary>
        public string MandantFirmenname1 { get; set; }
        /// <summary>
        /// Firmenname 2 des Mandanten
        /// </summary>
        public string MandantFirmenname2 { get; set; }
        /// <summary>
        /// Pfad zum Foto des Benutzers
        /// </summary>
        public string Foto { get; set; }
    }
}
