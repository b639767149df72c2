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
	/// EntityType class which represents the entity 'AiUsageLedgerEntry'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AiUsageLedgerEntry : CommonEntityBase
	{
		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int64 ID { get; set; }

		/// <summary>Gets / sets value of member 'RequestId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid RequestId { get; set; }

		/// <summary>Gets / sets value of member 'Timestamp'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime Timestamp { get; set; }

		/// <summary>Gets / sets value of member 'PeriodStart'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime PeriodStart { get; set; }

		/// <summary>Gets / sets value of member 'PeriodEnd'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime PeriodEnd { get; set; }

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

		/// <summary>Gets / sets value of member 'AiFunction'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(100)]
		public
		 System.String AiFunction { get; set; }

		/// <summary>Gets / sets value of member 'FoundryResource'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(100)]
		public
		 System.String FoundryResource { get; set; }

		/// <summary>Gets / sets value of member 'DeploymentName'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(100)]
		public
		 System.String DeploymentName { get; set; }

		/// <summary>Gets / sets value of member 'InputTokens'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int64 InputTokens { get; set; }

		/// <summary>Gets / sets value of member 'OutputTokens'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int64 OutputTokens { get; set; }

		/// <summary>Gets / sets value of member 'TotalTokens'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int64 TotalTokens { get; set; }

		/// <summary>Gets / sets value of member 'DurationMs'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 DurationMs { get; set; }

		/// <summary>Gets / sets value of member 'Success'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Boolean Success { get; set; }

		/// <summary>Gets / sets value of member 'ErrorCode'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(100)]
		public
		 System.String ErrorCode { get; set; }

		/// <summary>Gets / sets value of member 'ProviderRequestId'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(200)]
		public
		 System.String ProviderRequestId { get; set; }

		/// <summary>Gets / sets value of member 'BillingMode'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [StringLength(50)]
		public
		 System.String BillingMode { get; set; }

		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'Mandanten' in the Many-to-One relation 'FK_AiUsageLedger_Mandanten'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Mandanten Mandant { get; set; }

		/// <summary>Gets / sets related entity of type 'User' in the Many-to-One relation 'FK_AiUsageLedger_User'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual User User { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AiUsageLedgerEntry"/> class.</summary>
		public AiUsageLedgerEntry() : base()
		{
		}

		#endregion
	}
}
