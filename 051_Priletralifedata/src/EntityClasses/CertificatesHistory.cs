/*
 * Records one action on a certificate: when it happened, a short text, details and the user. Each
 * entry is tied to Certificates through CertificateID and the Certificate navigation.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class CertificatesHistory : CommonEntityBase
    {
        public CertificatesHistory()
        {
        }

        #region Primitive Properties

        /// <summary>
        /// ActionDate is non-nullable and stays DateTime.MinValue if it is never set.
        /// </summary>
        [DataMember]
        public DateTime ActionDate
        {
            get;
            set;
        }

        [DataMember]
		public string ActionText
        {
			get;
			set;
        }

        [DataMember]
        public Int32 CertificateID
        {
            get;
            set;
        }

        [DataMember]
		public string Details
        {
			get;
			set;
        }

        /// <summary>
        /// ID is the entry's own key, so one certificate may gather any number of history rows.
        /// </summary>
        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        [DataMember]
        public Int32 UserID
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual Certificates Certificate
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
