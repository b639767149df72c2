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
	/// A registered lost or found item. With IsReference, the item and its ObjectStateChanges,
	/// which point back to it, serialize without looping, because an instance met twice is written
	/// once and referenced after that. ObjectStatus is a plain int column, and the entity does not
	/// update it when a state change is added, nor the other way round. RegistrationDate is
	/// required while LostFoundDate may be null. Color, Type and ObjectClassId are non-nullable
	/// ints and are 0 on a new instance.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class LostFoundObjects : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public LostFoundObjects () 
		{
			// Only the history list is created here, so adding the first state change needs no
			// null check. The single navigation properties stay null until they are set or loaded.
			// DataContractSerializer skips this constructor, so after deserialization the list can
			// be null if it was not in the payload.
			this.ObjectStateChanges = new List<ObjectStateChanges>();		
		}

		/// <summary>
		/// Gets or sets Area. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<double> Area { get; set; }

		/// <summary>
		/// Gets or sets City
		/// </summary>
		[DataMember]
		public string City { get; set; }

		/// <summary>
		/// Gets or sets Code
		/// </summary>
		[DataMember]
		public string Code { get; set; }

		/// <summary>
		/// Gets or sets Color
		/// </summary>
		[DataMember]
		public Int32 Color { get; set; }

		/// <summary>
		/// Gets or sets Country. May be null.
		/// </summary>
		[DataMember]
		public string Country { get; set; }

		/// <summary>
		/// Gets or sets Distance. May be null.
		/// </summary>
		[DataMember]
		public string Distance { get; set; }

		/// <summary>
		/// Gets or sets Geography. May be null.
		/// </summary>
		[DataMember]
		public string Geography { get; set; }

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets LocalityDescription
		/// </summary>
		[DataMember]
		public string LocalityDescription { get; set; }

		/// <summary>
		/// Gets or sets LostFoundDate
		/// </summary>
		[DataMember]
		public System.Nullable<DateTime> LostFoundDate { get; set; }

		/// <summary>
		/// Gets or sets LostFoundDateDeltaHours. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<double> LostFoundDateDeltaHours { get; set; }

		/// <summary>
		/// Gets or sets ObjectClassId
		/// </summary>
		[DataMember]
		public Int32 ObjectClassId { get; set; }

		/// <summary>
		/// Gets or sets ObjectDescription. May be null.
		/// </summary>
		[DataMember]
		public string ObjectDescription { get; set; }

		/// <summary>
		/// Gets or sets ObjectStatus
		/// </summary>
		[DataMember]
		public Int32 ObjectStatus { get; set; }

		/// <summary>
		/// Gets or sets PostalCode. May be null.
		/// </summary>
		[DataMember]
		public string PostalCode { get; set; }

		/// <summary>
		/// Gets or sets ProducerId. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<Int32> ProducerId { get; set; }

		/// <summary>
		/// Gets or sets RegisteredUserName
		/// </summary>
		[DataMember]
		public string RegisteredUserName { get; set; }

		/// <summary>
		/// Gets or sets RegistrationDate
		/// </summary>
		[DataMember]
		public DateTime RegistrationDate { get; set; }

		/// <summary>
		/// Gets or sets Reward. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<decimal> Reward { get; set; }

		/// <summary>
		/// Gets or sets State. May be null.
		/// </summary>
		[DataMember]
		public string State { get; set; }

		/// <summary>
		/// Gets or sets Street
		/// </summary>
		[DataMember]
		public string Street { get; set; }

		/// <summary>
		/// Gets or sets Type
		/// </summary>
		[DataMember]
		public Int32 Type { get; set; }

		/// <summary>
		/// Gets or sets UnregisteredUserId. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<Int32> UnregisteredUserId { get; set; }

		/// <summary>
		/// Gets or sets Value. May be null.
		/// </summary>
		[DataMember]
		public System.Nullable<decimal> Value { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_AspNetUsers'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual AspNetUsers AspNetUsers { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_ObjectClasses'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual ObjectClasses ObjectClass { get; set; }

		/// <summary>
		/// Relation 'FK_ObjectStateChanges_LostFoundObjects'
		/// </summary>
		[DataMember]
		public virtual List<ObjectStateChanges> ObjectStateChanges { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_Producers'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Producers Producers { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_UnregisteredUsers'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual UnregisteredUsers UnregisteredUsers { get; set; }

		/// <summary>
		/// Relation 'FK_LostFoundObjects_UserCodes'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual UserCodes UserCodes { get; set; }


	}
}
