using System.Collections.Generic;

namespace Priletra.sdk.DataAccess.Models.RequestModels
{
    /// <summary>
    /// Standard and All hold the same six bits, 63, so every field is returned by default.
    /// </summary>
    public class LicensingInfoRequestModel
    {
        [System.Flags]
        public enum Fields
        {
            Databasename        = 1    //Name der Datenbank
            ,Status             = 2    //Lizenzstatus, der zuletzt in die DB geschrieben wurde
            ,StatusMessage      = 4    //Status-Meldung, die zuletzt in die DB geschrieben wurde
            ,MinDbVersion       = 8    //Minimal DB version, die zur Anwendung passt (anwendungsabhängige Angabe)
            ,MaxDbVersion       = 16   //Maximal DB version, die zur Anwendung passt (anwendungsabhängige Angabe)
            ,VersionViolationText=32   //Menschenlesbare Info zur Versionsverletzung
            //--- special field groups
            ,Standard           = Databasename | Status | StatusMessage | MinDbVersion | MaxDbVersion | VersionViolationText
            ,All                = Databasename | Status | StatusMessage | MinDbVersion | MaxDbVersion | VersionViolationText
        }

        ///<summary>
        ///Appname ist ein Pflichtfeld
        ///</summary>
        public string Appname { get; set; } = "";

        ///<summary>
        ///AppVersion ist ein Pflichtfeld
        ///</summary>
        public string AppVersion { get; set; } = "";
        /// <summary>
        /// Appname and AppVersion default to empty strings, so missing values are sent as empty
        /// rather than null.
        /// </summary>
        public Fields RequestedFields { get; set; } = Fields.Standard;

        ///<summary>
        ///Zutreffende Datenbanken müssen belegt sein  
        ///</summary>
        public IEnumerable<int> DBIDs { get; set; }
    }
}
