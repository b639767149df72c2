using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// EntityType class which represents the entity 'AiSession'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AiSession : CommonEntityBase
	{
		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int64 ID { get; set; }

		/// <summary>Gets / sets value of member 'SessionId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid SessionId { get; set; }

		/// <summary>Gets / sets value of member 'MandantID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [ForeignKey("Mandant")]
		public
		 System.Int32 MandantID { get; set; }

		/// <summary>Gets / sets value of member 'UserID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [ForeignKey("User")]
		public
		 System.Int32 UserID { get; set; }

		/// <summary>Gets / sets value of member 'Scope'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Required]
        [StringLength(100)]
		public
		 System.String Scope { get; set; }

		/// <summary>Gets / sets value of member 'OriginalText'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Required]
		public
		 System.String OriginalText { get; set; }

		/// <summary>Gets / sets value of member 'StartedAt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime StartedAt { get; set; }

		/// <summary>Gets / sets value of member 'CompletedAt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [ConcurrencyCheck]
		public
		 System.DateTime? CompletedAt { get; set; }

		/// <summary>Gets / sets value of member 'IsAccepted'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Boolean? IsAccepted { get; set; }

		/// <summary>Gets / sets value of member 'AcceptedRequestId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid? AcceptedRequestId { get; set; }

		/// <summary>Gets / sets value of member 'AcceptedText'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String AcceptedText { get; set; }
		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'Mandanten' in the Many-to-One relation 'FK_AiSession_Mandanten'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Mandanten Mandant { get; set; }

		/// <summary>Gets / sets related entity of type 'User' in the Many-to-One relation 'FK_AiSession_User'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual User User { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AiSession"/> class.</summary>
		public AiSession() : base()
		{
		}

		#endregion
	}
}
