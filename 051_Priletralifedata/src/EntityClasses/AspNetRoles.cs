/*
 * Holds one role as a string key ID and a Name, together with the user-role link rows that refer
 * to it. Each of those rows points back to this role through its AspNetRoles navigation.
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
    /// IsReference=true makes the data-contract serializer write each object once and refer to it
    /// after that. This lets a role and its link rows, which point back here, serialize without
    /// looping.
    /// </summary>
    [Serializable]
	[DataContract(IsReference=true)]
	public class AspNetRoles : CommonEntityBase
	{
		#region Class Member Declarations
		#endregion

		public AspNetRoles()
		{
			// The link list starts empty so code can add to it without a null check. A caller can
			// still replace it, or set it to null, through the setter.
			AspNetUserRoles = new List<EntityClasses.AspNetUserRoles>();
		}
		#region Standard Property Declarations

		/// <summary>AspNetRoles.ID / AspNetRoles</summary>
		[DataMember]
		[Key]
		public System.String ID { get; set; }

		/// <summary>AspNetRoles.Name / AspNetRoles</summary>
		[DataMember]
		public System.String Name { get; set; }

		#endregion
		#region Related Entity Property Declarations

		/// <summary>Represents the navigator property to related entity 'AspNetUserRoles'</summary>
		[DataMember]
		public virtual List<AspNetUserRoles> AspNetUserRoles { get; set; }
		#endregion
	}
}
