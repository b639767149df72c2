using Priletra.sdk.DataAccess.Models.Club.Models;

namespace Priletra.sdk.DataAccess
{
    /// <summary>
    /// Die Mitgliedschaft in einem Sportverein
    /// </summary>
    public class MitgliedschaftAccess : Mitgliedschaft, BaseAccess
    {
        /// <summary>
        /// Der Sportverein, zu dem die Mitgliedschaft gehört
        /// </summary>
        private ClubAccess _ClubAccess = null;
        /// <summary>
        /// Set by ClubAccess after a lookup; a membership built any other way has no parent until
        /// this is assigned.
        /// </summary>
        public ClubAccess ClubAccess { get { return _ClubAccess; } set { _ClubAccess = value; } }

        // Interface properties

        public string ApiUrl => _ClubAccess.ApiUrl + "Mitgliedschaft/" + ID.ToString() + "/";

        public DatenbankAccess Datenbank => _ClubAccess.Datenbank;
    }
}
