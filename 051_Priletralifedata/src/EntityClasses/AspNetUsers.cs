/*
 * Describes one user account. It holds the identity columns (password hash, security stamp,
 * lockout flag and end date, two-factor and confirmation flags, failed-access count), profile and
 * address fields, account-lock and account-deletion fields, and six collections of dependent rows.
 * Id is the string key that claim, login and role link rows carry as UserId. Sex,
 * PrimaryCommunicationType and AccountLockReason are plain ints, so nothing here limits their
 * range. The nullable ones (AccountLockReason, SecondaryCommunicationType, AccountDeleteDelayDays)
 * can tell "not set" apart from 0.
 */
namespace Priletra.life.data.EntityClasses
{
	using System;
    using System.Collections.Generic;
    using Priletra.life.data.ValueTypeClasses;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// With IsReference=true the data-contract serializer writes each object once and refers to it
    /// afterwards. A user whose claims, logins and role links point back through AspNetUsers
    /// therefore serializes without looping.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class AspNetUsers : CommonEntityBase
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Only the six collections get values here; every scalar keeps its type default. Birthday
		/// is DateTime.MinValue, AccessFailedCount and the int codes are 0, the flags are false,
		/// and strings and nullable dates are null until set.
		/// </summary>
		public AspNetUsers()
		{
			// Adding a claim to this list does not set that claim's UserId or its AspNetUsers
			// back-reference. Whoever links the two must fill both sides.
			AspNetUserClaims = new List<EntityClasses.AspNetUserClaims>();
			// Login rows use UserId as one of their three key parts, so a login added here still
			// needs its UserId set to this user's Id.
			AspNetUserLogins = new List<EntityClasses.AspNetUserLogins>();
			// Role link rows are keyed on the RoleId and UserId pair. The same pair added twice
			// gives two entries in this list but only one key.
			AspNetUserRoles = new List<EntityClasses.AspNetUserRoles>();
			// LostFoundObjects for this user start as an empty list rather than null.
			LostFoundObjects = new List<EntityClasses.LostFoundObjects>();
			// ShopCarts also start empty; assigning a new list through the setter discards this
			// one.
			ShopCarts = new List<EntityClasses.ShopCarts>();
			// UserCodes is the last of the six collections this constructor fills, again with an
			// empty list.
			UserCodes = new List<EntityClasses.UserCodes>();
		}
		#region Standard Property Declarations

		/// <summary>AspNetUsers.AccessFailedCount / AspNetUsers</summary>
		[DataMember]
		public System.Int32 AccessFailedCount { get; set; }

		/// <summary>AspNetUsers.AccountDeleted / AspNetUsers</summary>
		[DataMember]
		public System.Boolean AccountDeleted { get; set; }

		/// <summary>AspNetUsers.AccountDeleteDate / AspNetUsers</summary>
		[DataMember]
		public System.DateTime? AccountDeleteDate { get; set; }

		/// <summary>AspNetUsers.AccountDeleteDelayDays / AspNetUsers</summary>
		[DataMember]
		public System.Int32? AccountDeleteDelayDays { get; set; }

		/// <summary>AspNetUsers.AccountLockDate / AspNetUsers</summary>
		[DataMember]
		public System.DateTime? AccountLockDate { get; set; }

		/// <summary>AspNetUsers.AccountLocked / AspNetUsers</summary>
		[DataMember]
		public System.Boolean AccountLocked { get; set; }

		/// <summary>AspNetUsers.AccountLockReason / AspNetUsers</summary>
		[DataMember]
		public System.Int32? AccountLockReason { get; set; }

		/// <summary>AspNetUsers.Birthday / AspNetUsers</summary>
		[DataMember]
		public System.DateTime Birthday { get; set; }

		/// <summary>AspNetUsers.City / AspNetUsers</summary>
		[DataMember]
		public System.String City { get; set; }

		/// <summary>AspNetUsers.Country / AspNetUsers</summary>
		[DataMember]
		public System.String Country { get; set; }

		/// <summary>AspNetUsers.Email / AspNetUsers</summary>
		[DataMember]
		public System.String Email { get; set; }

		/// <summary>AspNetUsers.EmailConfirmed / AspNetUsers</summary>
		[DataMember]
		public System.Boolean EmailConfirmed { get; set; }

		/// <summary>AspNetUsers.Firstname / AspNetUsers</summary>
		[DataMember]
		public System.String Firstname { get; set; }

		/// <summary>AspNetUsers.IBAN / AspNetUsers</summary>
		[DataMember]
		public System.String IBAN { get; set; }

		/// <summary>AspNetUsers.Id / AspNetUsers</summary>
		[DataMember]
		[Key]
		public System.String Id { get; set; }

		/// <summary>AspNetUsers.Language / AspNetUsers</summary>
		[DataMember]
		public System.String Language { get; set; }

		/// <summary>AspNetUsers.Lastname / AspNetUsers</summary>
		[DataMember]
		public System.String Lastname { get; set; }

		/// <summary>AspNetUsers.LockoutEnabled / AspNetUsers</summary>
		[DataMember]
		public System.Boolean LockoutEnabled { get; set; }

		/// <summary>AspNetUsers.LockoutEndDateUtc / AspNetUsers</summary>
		[DataMember]
		public System.DateTime? LockoutEndDateUtc { get; set; }

		/// <summary>AspNetUsers.Mobilephone / AspNetUsers</summary>
		[DataMember]
		public System.String Mobilephone { get; set; }

		/// <summary>AspNetUsers.PasswordHash / AspNetUsers</summary>
		[DataMember]
		public System.String PasswordHash { get; set; }

		/// <summary>AspNetUsers.Phone / AspNetUsers</summary>
		[DataMember]
		public System.String Phone { get; set; }

		/// <summary>AspNetUsers.PhoneNumber / AspNetUsers</summary>
		[DataMember]
		public System.String PhoneNumber { get; set; }

		/// <summary>AspNetUsers.PhoneNumberConfirmed / AspNetUsers</summary>
		[DataMember]
		public System.Boolean PhoneNumberConfirmed { get; set; }

		/// <summary>AspNetUsers.PostalCode / AspNetUsers</summary>
		[DataMember]
		public System.String PostalCode { get; set; }

		/// <summary>AspNetUsers.PrimaryCommunicationType / AspNetUsers</summary>
		[DataMember]
		public System.Int32 PrimaryCommunicationType { get; set; }

		/// <summary>AspNetUsers.RecoveryAnswer / AspNetUsers</summary>
		[DataMember]
		public System.String RecoveryAnswer { get; set; }

		/// <summary>AspNetUsers.RecoveryQuestion / AspNetUsers</summary>
		[DataMember]
		public System.String RecoveryQuestion { get; set; }

		/// <summary>AspNetUsers.SecondaryCommunicationType / AspNetUsers</summary>
		[DataMember]
		public System.Int32? SecondaryCommunicationType { get; set; }

		/// <summary>AspNetUsers.SecurityStamp / AspNetUsers</summary>
		[DataMember]
		public System.String SecurityStamp { get; set; }

		/// <summary>AspNetUsers.Sex / AspNetUsers</summary>
		[DataMember]
		public System.Int32 Sex { get; set; }

		/// <summary>AspNetUsers.State / AspNetUsers</summary>
		[DataMember]
		public System.String State { get; set; }

		/// <summary>AspNetUsers.Street / AspNetUsers</summary>
		[DataMember]
		public System.String Street { get; set; }

		/// <summary>AspNetUsers.TwoFactorEnabled / AspNetUsers</summary>
		[DataMember]
		public System.Boolean TwoFactorEnabled { get; set; }

		/// <summary>AspNetUsers.UserName / AspNetUsers</summary>
		[DataMember]
		public System.String UserName { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'AspNetUserClaims'</summary>
		[DataMember]
		public virtual List<AspNetUserClaims> AspNetUserClaims { get; set; }

		/// <summary>Represents the navigator property to related entity 'AspNetUserLogins'</summary>
		[DataMember]
		public virtual List<AspNetUserLogins> AspNetUserLogins { get; set; }

		/// <summary>Represents the navigator property to related entity 'AspNetUserRoles'</summary>
		[DataMember]
		public virtual List<AspNetUserRoles> AspNetUserRoles { get; set; }

		/// <summary>Represents the navigator property to related entity 'LostFoundObjects'</summary>
		[DataMember]
		public virtual List<LostFoundObjects> LostFoundObjects { get; set; }

		/// <summary>Represents the navigator property to related entity 'ShopCarts'</summary>
		[DataMember]
		public virtual List<ShopCarts> ShopCarts { get; set; }

		/// <summary>Represents the navigator property to related entity 'UserCodes'</summary>
		[DataMember]
		public virtual List<UserCodes> UserCodes { get; set; }

		#endregion
	}
}
