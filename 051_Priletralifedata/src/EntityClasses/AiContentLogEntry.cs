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
	/// EntityType class which represents the entity 'AiContentLogEntry'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AiContentLogEntry : CommonEntityBase
	{
		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int64 ID { get; set; }

		/// <summary>Gets / sets value of member 'RequestId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [ForeignKey("UsageLedgerEntry")]
		public
		 System.Guid RequestId { get; set; }

		/// <summary>Gets / sets value of member 'SessionId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [ForeignKey("Session")]
		public
		 System.Guid? SessionId { get; set; }

		/// <summary>Gets / sets value of member 'StepNumber'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? StepNumber { get; set; }

		/// <summary>Gets / sets value of member 'InputText'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String InputText { get; set; }

		/// <summary>Gets / sets value of member 'UserInstructions'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String UserInstructions { get; set; }

		/// <summary>Gets / sets value of member 'ResponseText'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String ResponseText { get; set; }

		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'AiUsageLedgerEntry' in the Many-to-One relation 'FK_AiContentLog_AiUsageLedger'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual AiUsageLedgerEntry UsageLedgerEntry { get; set; }

		/// <summary>Gets / sets related entity of type 'AiSession' in the Many-to-One relation 'FK_AiContentLog_AiSession'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual AiSession Session { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AiContentLogEntry"/> class.</summary>
		public AiContentLogEntry() : base()
		{
		}

		#endregion
	}
}
