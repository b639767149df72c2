using Priletra.life.data.ValueTypeClasses;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// One history entry for a LostFoundObjects item, linked through ObjectId. CreationDate is
	/// non-nullable, so an entry left unset carries DateTime.MinValue rather than null. State is an
	/// int code stored as given.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class ObjectStateChanges : CommonEntityBase
	{ 
	
		/// <summary>
		/// Constructor
		/// </summary>
		public ObjectStateChanges () 
		{
		}

		/// <summary>
		/// Gets or sets CreationDate
		/// </summary>
		[DataMember]
		public DateTime CreationDate { get; set; }

		/// <summary>
		/// Gets or sets ID
		/// </summary>
		[DataMember]
		[Key]
		public Int32 ID { get; set; }

		/// <summary>
		/// Gets or sets Message. May be null.
		/// </summary>
		[DataMember]
		public string Message { get; set; }

		/// <summary>
		/// Gets or sets ObjectId
		/// </summary>
		[DataMember]
		public Int32 ObjectId { get; set; }

		/// <summary>
		/// Gets or sets State
		/// </summary>
		[DataMember]
		public Int32 State { get; set; }

		/// <summary>
		/// Gets or sets Username
		/// </summary>
		[DataMember]
		public string Username { get; set; }

		/// <summary>
		/// Relation 'FK_ObjectStateChanges_LostFoundObjects'
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual LostFoundObjects LostFoundObjects { get; set; }


	}
}
