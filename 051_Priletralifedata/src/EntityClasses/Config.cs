/*
 * Holds one named setting as a string Value, optionally scoped to a Mandanten record and to a
 * User, with the time and user of the last change. Both scope keys are nullable, matching
 * ISupportOptionalClientReference and ISupportClientReference<Int32?>.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class Config : CommonEntityBase, ISupportOptionalClientReference, ISupportClientReference<Int32?>
    {
        public Config()
        {
        }

        #region Primitive Properties

        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        [DataMember]
		public string Name
        {
			get;
			set;
        }

        [DataMember]
        public Int32? MandantID
        {
            get;
            set;
        }

        [DataMember]
        public Int32? UserID
        {
            get;
            set;
        }

        /// <summary>
        /// Value is plain text, and no typing or parsing happens in this class.
        /// </summary>
        [DataMember]
		public string Value
        {
			get;
			set;
        }

        /// <summary>
        /// ChangeDate and ChangeUser are only stored here. Nothing in this class updates them when
        /// Value changes.
        /// </summary>
        [DataMember]
        public DateTime? ChangeDate
        {
            get;
            set;
        }

        [DataMember]
		public string ChangeUser
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual Mandanten Mandant
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual User User
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
