/*
 * Joins users and roles: each row pairs one RoleId with one UserId, and that pair is the key. The
 * AspNetRoles and AspNetUsers navigations reach the two ends, and each end's AspNetUserRoles list
 * holds these rows.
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
    /// IsReference=true allows a link row to be reached from both a role and a user while being
    /// serialized only once.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class AspNetUserRoles : CommonEntityBase
	{
		#region Class Member Declarations
		#endregion

		/// <summary>
		/// Both key strings and both navigations start null, so a new row joins nothing until they
		/// are filled.
		/// </summary>
		public AspNetUserRoles()
		{
		}
		#region Standard Property Declarations

		/// <summary>AspNetUserRoles.RoleId / AspNetUserRoles</summary>
		[DataMember]
		[Key]
		public System.String RoleId { get; set; }

		/// <summary>AspNetUserRoles.UserId / AspNetUserRoles</summary>
		[DataMember]
		[Key]
		public System.String UserId { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'AspNetRoles'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual AspNetRoles AspNetRoles { get; set; }

		/// <summary>Represents the navigator property to related entity 'AspNetUsers'</summary>
		[DataMember]
		[Browsable(false)]
		public virtual AspNetUsers AspNetUsers { get; set; }

		#endregion
	}
}
