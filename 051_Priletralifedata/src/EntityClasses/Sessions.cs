/*
 * Records one process session: the user, machine and domain, the software, .NET and OS versions,
 * and the login, last ping and logoff times. The fields are plain storage behind get/set
 * properties marked DataMember, with no checks, so callers must set LastPing or Logoff themselves.
 * The constructor readies an empty Log list. IsReference=true lets those log entries share or
 * cycle back to objects without endless serializer output.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// POCO für die Datenbanktabelle Sessions
    /// </summary>
    [DataContract(IsReference = true)]
    [Serializable()]
    public class Sessions : CommonEntityBase
    {

        #region members


        /// <summary>
        /// Key value, 0 on a new instance until assigned.
        /// </summary>
        private int _ID;

        private string _Name;

        /// <summary>
        /// Non-nullable, so an unset login time reads as DateTime.MinValue; Logoff and LastPing
        /// instead use null to mark a missing value.
        /// </summary>
        private DateTime _LastLogin;

        private string _SoftwareVersion;

        private string _NetFxVersion;

        private string _OSVersion;

        /// <summary>
        /// Null until a logoff time is stored; nothing here checks that it lies after LastLogin.
        /// </summary>
        private DateTime? _Logoff;

        private string _WindowsUser;

        private string _Computername;

        private string _ComputerDomain;

        /// <summary>
        /// Nullable int with no meaning given in this class; null means no status has been set.
        /// </summary>
        private int? _Status;

        /// <summary>
        /// A single string; any structure inside it is left to callers, as this class neither
        /// parses nor checks it.
        /// </summary>
        private string _Properties;

        /// <summary>
        /// Null until a first ping time is stored.
        /// </summary>
        private DateTime? _LastPing;

        /// <summary>
        /// Log entries of the session; the constructor starts the list empty, but the setter can
        /// replace it with any list, including null.
        /// </summary>
        private List<Log> _Log;

        #endregion

        #region constructors

        /// <summary>
        /// Standard-Konstruktor für die Klasse Sessions
        /// </summary>
        public Sessions()
        {
            // Runs only on direct construction; deserializers that skip constructors leave _Log as
            // whatever the data holds.
            _Log = new List<Log>();
        }
        #endregion

        #region properties

        /// <summary>
        /// Dient zur Indentifizierung eines Datensatzes (Primary Key)
        /// </summary>
        [DataMember]
        [Key]
        public int ID
        {
            get { return _ID; }
            set { _ID = value; }
        }

        [DataMember]
        public string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }

        /// <summary>
        /// Letzter Login des Benutzers im System, auch wenn der Prozess bereits bereits laufen sollte.
        /// </summary>
        [DataMember]
        public DateTime LastLogin
        {
            get { return _LastLogin; }
            set { _LastLogin = value; }
        }

        /// <summary>
        /// Aktuell verwendete SW-Version des Prozesses
        /// </summary>
        [DataMember]
        public string SoftwareVersion
        {
            get { return _SoftwareVersion; }
            set { _SoftwareVersion = value; }
        }

        /// <summary>
        /// Aktuell verwendete .NET Version auf dem Rechner
        /// </summary>
        [DataMember]
        public string NetFxVersion
        {
            get { return _NetFxVersion; }
            set { _NetFxVersion = value; }
        }

        /// <summary>
        /// Aktuell verwendete Betriebssystem-Version
        /// </summary>
        [DataMember]
        public string OSVersion
        {
            get { return _OSVersion; }
            set { _OSVersion = value; }
        }

        [DataMember]
        public DateTime? Logoff
        {
            get { return _Logoff; }
            set { _Logoff = value; }
        }

        [DataMember]
        public string WindowsUser
        {
            get { return _WindowsUser; }
            set { _WindowsUser = value; }
        }

        [DataMember]
        public string Computername
        {
            get { return _Computername; }
            set { _Computername = value; }
        }

        [DataMember]
        public string ComputerDomain
        {
            get { return _ComputerDomain; }
            set { _ComputerDomain = value; }
        }

        [DataMember]
        public int? Status
        {
            get { return _Status; }
            set { _Status = value; }
        }

        [DataMember]
        public string Properties
        {
            get { return _Properties; }
            set { _Properties = value; }
        }

        [DataMember]
        public DateTime? LastPing
        {
            get { return _LastPing; }
            set { _LastPing = value; }
        }

        [DataMember]
        public virtual List<Log> Log
        {
            get { return _Log; }
            set { _Log = value; }
        }

        #endregion
    }
}
