/*
 * Stores a user's certificate as raw bytes with upload, validity and last-use dates, two flags and
 * two string fields. It also keeps a history list of CertificatesHistory entries. The primary key
 * is UserID, so the key allows only one certificate row per user id.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class Certificates : CommonEntityBase
    {
        public Certificates()
        {
            // History starts as an empty list, so entries can be added to a new certificate
            // directly.
            this.CertificatesHistories = new List<CertificatesHistory>();
        }

        #region Primitive Properties

        /// <summary>
        /// The bytes are kept as assigned, and nothing here parses or checks them.
        /// </summary>
        [DataMember]
        public byte[] Certificate
        {
            get;
            set;
        }

        [DataMember]
		public string CertificateSec
        {
			get;
			set;
        }

        [DataMember]
        public Boolean IsProtected
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? LastUsedDate
        {
            get;
            set;
        }

        [DataMember]
		public string ProtectedSec
        {
			get;
			set;
        }

        [DataMember]
        public DateTime UploadDate
        {
            get;
            set;
        }

        [DataMember]
        public Boolean UserAutoSig
        {
            get;
            set;
        }

        [DataMember]
        [Key]
        public Int32 UserID
        {
            get;
            set;
        }

        /// <summary>
        /// ValidFrom and ValidTo are nullable and are not compared here, so this class enforces no
        /// ordering between them.
        /// </summary>
        [DataMember]
        public DateTime? ValidFrom
        {
            get;
            set;
        }

        [DataMember]
        public DateTime? ValidTo
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        public virtual List<CertificatesHistory> CertificatesHistories
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
