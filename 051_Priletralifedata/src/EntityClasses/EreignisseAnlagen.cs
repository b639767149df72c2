using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace Priletra.life.data.EntityClasses 
{	
	/// <summary>
	/// Entity class representing the actual domain entity. It is recommended to implement the entity as a partial class, allowing you to extend
	/// the entity with new functionality without having to modify this class directly.
	/// </summary>
	[Serializable, DataContract(IsReference=true)]
	public class EreignisseAnlagen : CommonEntityBase, ISupportsEnhancedProperties 
	{
		#region Class Member Declarations
		/// <summary>
		/// Gesendet is a non-nullable bool, so a new attachment starts as not sent (false) until
		/// set; unlike Signiert, it has no unknown state.
		/// </summary>
		bool _gesendet;		
		/// <summary>
		/// DokumentID is a non-nullable int although the relation to Dokumente is 0:1, so "no
		/// document" cannot be stored as null here; a fresh entity carries 0.
		/// </summary>
		int _dokumentID;		
		/// <summary>
		/// Eigenschaften holds free-form properties as one string; this class does not parse or
		/// check it, and a new entity holds null.
		/// </summary>
		string _eigenschaften;		
		#endregion
		/// <summary>
		/// Purely Default Constructor, no mandatory fields or relations.
		/// </summary>
		public EreignisseAnlagen ()
		{
		}

	
	
		#region Public Properties

		/// <summary>
		/// Id (Primary key)<br/><br/>
		/// 
		/// </summary>
		[Key]
		[DataMember]
		public  int ID { get; set; }
		

		
		/// <summary>
		/// Bezeichnung<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Bezeichnung { get; set; }
		

		
		/// <summary>
		/// DokumentTyp<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string DokumentTyp { get; set; }
		

		
		/// <summary>
		/// Gesendet<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public bool Gesendet
		{ 
			get { return this._gesendet; }
			set { this._gesendet = value; }					
			
		}		

		
		/// <summary>
		/// Signiert<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public bool? Signiert { get; set; }
		

		
		/// <summary>
		/// EreignisID (Foreign key, belongs to Relation Ereignis)<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  System.Guid EreignisID { get; set; }
		

		
		/// <summary>
		/// DokumentID<br/><br/>
		/// 
		/// 
		/// (Relation: 0:1 - EreignisseAnlagen:Dokumente  -  Association: Has) (Generates DB constraint: Yes)
		/// </summary>
		[DataMember]
		public int DokumentID
		{ 
			// The value is stored as given; no check ties it to the Dokument navigation, so
			// callers must keep the ID and the navigation consistent.
			get { return this._dokumentID; }
			set { this._dokumentID = value; }					
			
		}		

		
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
		/// Ereignis (navigation to the related event)
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Ereignisse Ereignis { get; set; }
		

		
		/// <summary>
		/// Dokument (navigation to the related document)
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Dokumente Dokument { get; set; }
		#endregion	
		
		#region Included code

		#endregion
		#region Custom Entity Code

		#endregion
	
	}

}
