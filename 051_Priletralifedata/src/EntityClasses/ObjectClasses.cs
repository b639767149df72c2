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
	/// A category in a tree, where ParentId names the parent and is null for a root.
	/// ParentObjectClass and ParentObjectClasses map the same ParentId relation, so the list holds
	/// the classes whose ParentId equals this ID. IsReference keeps these parent and child links
	/// from looping during serialization.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class ObjectClasses : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public ObjectClasses () 
		{
			this.LostFoundObjects = new List<LostFoundObjects>();		
			// Initialised like the other collections, so walking down from a new instance finds an
			// empty list, not null.
			ParentObjectClasses = new List<ObjectClasses>();
			this.ProducerObjectclassesReg = new List<ProducerObjectclassesReg>();		
		}

		/// <summary>
		/// Gets or sets HasColor
		/// </summary>
		[DataMember]
		public bool HasColor { get; set; }

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets Name. May be null.
		/// </summary>
		[DataMember]
		public string Name { get; set; }

		/// <summary>
		/// Gets or sets Nameen. May be null.
		/// </summary>
		[DataMember]
		public string Nameen { get; set; }

		/// <summary>
		/// Gets or sets ParentId. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<Int32> ParentId { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_ObjectClasses'
		/// </summary>
		[DataMember]
		public virtual List<LostFoundObjects> LostFoundObjects { get; set; }

		/// <summary>
		/// Relation 'FK_ObjectClasses_ObjectClasses_ParentId'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ObjectClasses ParentObjectClass { get; set; }

		/// <summary>
		/// Relation 'FK_ObjectClasses_ObjectClasses_ParentId'
		/// </summary>
		[DataMember]
		public virtual List<ObjectClasses> ParentObjectClasses { get; set; }

		/// <summary>
		/// Relation 'FK_ProducerObjectclassesReg_ObjectClasses'
		/// </summary>
		[DataMember]
		public virtual List<ProducerObjectclassesReg> ProducerObjectclassesReg { get; set; }


	}
}
