using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// An access-right object that AccessRights rows reference. Objectname, Displayname and
	/// Description are separate strings, and this class sets no length or null rule on them.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class Objects : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public Objects () 
		{
			// Starts empty so rights can be added to a new object without a null check.
			this.AccessRights = new List<AccessRights>();		
		}

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets Objecttype
		/// </summary>
		[DataMember]
		public Int32 Objecttype { get; set; }

		/// <summary>
		/// Gets or sets Objectname
		/// </summary>
		[DataMember]
		public string Objectname { get; set; }

		/// <summary>
		/// Gets or sets Displayname
		/// </summary>
		[DataMember]
		public string Displayname { get; set; }

		/// <summary>
		/// Gets or sets Description
		/// </summary>
		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Gets or sets IsStandard
		/// </summary>
		[DataMember]
		public bool IsStandard { get; set; }

		/// <summary>
		/// Relation 'FK_AccessRights_Objects'
		/// </summary>
		[DataMember]
		public virtual List<AccessRights> AccessRights { get; set; }


	}
}
