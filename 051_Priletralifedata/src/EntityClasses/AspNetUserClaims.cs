/*
 * Stores one claim of a user as a ClaimType and ClaimValue string pair, keyed by the int Id.
 * UserId and the AspNetUsers navigation tie the claim to its account, whose AspNetUserClaims list
 * collects these rows. Only Id is the key, so the same type and value may appear more than once
 * for one user.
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
    /// IsReference=true lets a claim and its user refer to each other during data-contract
    /// serialization without repeating the user.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class AspNetUserClaims : CommonEntityBase
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Id starts at 0, and UserId and AspNetUsers start null, so a new claim is attached to no
		/// account until they are set.
		/// </summary>
		public AspNetUserClaims()
		{
		}
		#region Standard Property Declarations

		/// <summary>AspNetUserClaims.ClaimType / AspNetUserClaims</summary>
		[DataMember]
		public System.String ClaimType { get; set; }

		/// <summary>AspNetUserClaims.ClaimValue / AspNetUserClaims</summary>
		[DataMember]
		public System.String ClaimValue { get; set; }

		/// <summary>AspNetUserClaims.Id / AspNetUserClaims</summary>
		[DataMember]
		[Key]
		public System.Int32 Id { get; set; }

		/// <summary>AspNetUserClaims.UserId / AspNetUserClaims</summary>
		[DataMember]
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
