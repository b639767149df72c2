using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace Priletra.life.data.EntityClasses 
{	
	/// <summary>
	/// Entity class representing the actual domain entity. It is recommended to implement the entity as a partial class, allowing you to extend
	/// the entity with new functionality without having to modify this class directly.
	/// 
	/// The ExternalProviders type represents credential storage for 3rd party login providers such as: Facebook, Google, Twitter, etc. This links a User to its 3rd party identity provider.
	/// </summary>
	[Serializable, DataContract(IsReference=true)]
	public class ExternalProviders : CommonEntityBase, ISupportsEnhancedProperties 
	{
		#region Class Member Declarations
		/// <summary>
		/// UserID is a plain int linking the provider identity to a User; it is not part of the
		/// key, so one user may hold several provider rows.
		/// </summary>
		int _userID;		
		/// <summary>
		/// Free-form properties are stored as an unparsed string; a new entity holds null.
		/// </summary>
		string _eigenschaften;		
		#endregion
		/// <summary>
		/// Purely Default Constructor, no mandatory fields or relations.
		/// </summary>
		public ExternalProviders ()
		{
		}

	
	
		#region Public Properties

		/// <summary>
		/// Provider (Part of composite key for: PK_ExternalProviders)<br/><br/>
		/// 
		/// </summary>
		[Key]
		[DataMember]
		public  string Provider { get; set; }
		

		
		/// <summary>
		/// ProviderUserId (Part of composite key for: PK_ExternalProviders)<br/><br/>
		/// 
		/// </summary>
		[Key]
		[DataMember]
		public  string ProviderUserId { get; set; }
		

		
		/// <summary>
		/// UserID<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public int UserID
		{ 
			// The value is stored as given; no check ties it to the User navigation, so keep the
			// ID and the navigation in step.
			get { return this._userID; }
			set { this._userID = value; }					
			
		}		

		
		/// <summary>
		/// Erstelldatum<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public DateTime CreateDate { get; set; }
		

		
		/// <summary>
		/// Erstellt von<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string CreatedBy { get; set; }
		

		
		/// <summary>
		/// Eigenschaften<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Eigenschaften 
		{ 
			get { return this._eigenschaften; }
			set { this._eigenschaften = value; }								
		}

		
		/// <summary>
		/// User (navigation to the linked user)
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual User User { get; set; }
		#endregion	
		#region Included code

		#endregion
		#region Custom Entity Code

		#endregion
	
	}

}
