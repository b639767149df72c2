/*
 * User data contract deriving from ContractBase. It holds name parts, user and person ids, contact
 * details, admin and support flags, the accessible clients, the user type, and the creation, last
 * login and last password change dates.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;

namespace Raldero.connect.core.DataModels
{
	[DataContract]
	public class UserInfo : ContractBase
	{
		[DataMember]
		public string Firstname { get; set; }

		[DataMember]
		public string Lastname { get; set; }

		[DataMember]
		public string Salutation { get; set; }

		[DataMember]
		public string Title { get; set; }

		/// <summary>
		/// FullName is a member of its own and is not built from the name parts here.
		/// </summary>
		[DataMember]
		public string FullName { get; set; }

		[DataMember]
		public int UserId { get; set; }

		[DataMember]
		public int? PersonId { get; set; }

		[DataMember]
		public string UserName { get; set; }

		[DataMember]
		public string ExternalUserId { get; set; }

		[DataMember]
		public string Email { get; set; }

		[DataMember]
		public string PhoneNumber { get; set; }

		[DataMember]
		public string Mobilephone { get; set; }

		[DataMember]
		public string Fax { get; set; }

		[DataMember]
		public string Acronym { get; set; }

		[DataMember]
		public bool IsGlobalAdmin { get; set; }

		[DataMember]
		public bool IsClientAdmin { get; set; }

		[DataMember]
		public bool IsSeltaniaSupport { get; set; }

        /// <summary>
        /// ClientAccess has no initializer, so it is null until assigned.
        /// </summary>
        [DataMember]
        public ClientInfo[] ClientAccess { get; set; }

        [DataMember]
        public UserType Type { get; set; }

        [DataMember]
        public int? Gender { get; set; }

        [DataMember]
        public int PrivacyPermissionLevel { get; set; }

        /// <summary>
        /// CreateDate is not nullable and is DateTime.MinValue until set, unlike the two nullable
        /// dates below.
        /// </summary>
        [DataMember]
        public DateTime CreateDate { get; set; }

        [DataMember]
		public bool ForceChangePassword { get; set; }

		[DataMember]
        public DateTime? LastLoginDate { get; set; }

		[DataMember]
		public DateTime? LastPasswordChangeDate { get; set; }
	}
}
