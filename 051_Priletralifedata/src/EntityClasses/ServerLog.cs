/*
 * Carries one server log entry as plain fields: a creation time, a title, detail text, a long key
 * and an optional message Guid. All five properties are DataMember, so the whole entry travels
 * through DataContract serialization, and the class adds nothing beyond storage.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
    /// <summary>
    /// POCO für die Datenbanktabelle Log
    /// </summary>
    [DataContract(IsReference=true)]
    [Serializable()]
    public class ServerLog: CommonEntityBase 
    {

      #region members

      
      /// <summary>
      /// Not nullable, so an entry whose time was never set reports DateTime.MinValue.
      /// </summary>
      private DateTime _CreateDate;
      
      private string _Details;
      
      /// <summary>
      /// Held as long rather than int, so the key range reaches past int's limit of 2,147,483,647.
      /// </summary>
      private long _Id;
      
      /// <summary>
      /// Nullable: null stands for no message id, unlike CreateDate, which always holds a value.
      /// </summary>
      private Guid? _MessageId;
      
      private string _Title;
      
      #endregion

        #region constructors

        /// <summary>
        /// Standard-Konstruktor für die Klasse ServerLog
        /// </summary>
        public ServerLog()
        {
        }
        #endregion

      #region properties

        [DataMember]
        public DateTime CreateDate
        {
            get { return _CreateDate; }
            set { _CreateDate = value; }
        }

        [DataMember]
        public string Details
        {
            get { return _Details; }
            set { _Details = value; }
        }

        /// <summary>
        /// Dient zur Indentifizierung eines Datensatzes (Primary Key)
        /// </summary>
        [DataMember]
        [Key]
        public long Id
        {
            get { return _Id; }
            set { _Id = value; }
        }

        [DataMember]
        public Guid? MessageId
        {
            get { return _MessageId; }
            set { _MessageId = value; }
        }

        [DataMember]
        public string Title
        {
            get { return _Title; }
            set { _Title = value; }
        }

        #endregion
    }
}
