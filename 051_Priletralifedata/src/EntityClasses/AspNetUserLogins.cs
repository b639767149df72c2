/*
 * Links a user to an external login. LoginProvider, ProviderKey and UserId together form the key,
 * and the AspNetUsers navigation reaches the account. Because UserId is part of the key, the same
 * provider and provider key can be stored for two users as separate rows.
 */
namespace Priletra.life.data.EntityClasses
{
	using System;
    using Priletra.life.data.ValueTypeClasses;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;
    using System.Runtime.Serialization;


    /// <summary>
    /// IsReference=true keeps the back-reference to AspNetUsers from duplicating the user when its
    /// login list is serialized.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class AspNetUserLogins : CommonEntityBase
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// All three key parts start null, so a new instance has no usable key until each of them
		/// is set.
		/// </summary>
		public AspNetUserLogins()
		{
		}
		#region Standard Property Declarations

		/// <summary>AspNetUserLogins.LoginProvider / AspNetUserLogins</summary>
		[DataMember]
		[Key]
		public System.String LoginProvider { get; set; }

		/// <summary>AspNetUserLogins.ProviderKey / AspNetUserLogins</summary>
		[DataMember]
		[Key]
		public System.String ProviderKey { get; set; }

		/// <summary>AspNetUserLogins.UserId / AspNetUserLogins</summary>
		[DataMember]
		[Key]
		public System.String UserId { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'AspNetUsers'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual AspNetUsers AspNetUsers { get; set; }

		#endregion
	}
}
