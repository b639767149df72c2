using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses 
{	
	/// <summary>
	/// Entity class representing the actual domain entity. It is recommended to implement the entity as a partial class, allowing you to extend
	/// the entity with new functionality without having to modify this class directly.
	/// </summary>
	[Serializable, DataContract(IsReference=true)]
	public class Export : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportClientReference, ISupportClientReference<int> 
	{
		#region Class Member Declarations
		/// <summary>
		/// ID is the key and defaults to 0 until set.
		/// </summary>
		int _id;		
		/// <summary>
		/// Format and Art are plain ints with no range check; both default to 0 on a new export.
		/// </summary>
		int _format;		
		int _art;
		/// <summary>
		/// DokumentID is nullable, matching the 0:1 relation to Dokumente: null means the export
		/// has no stored document, unlike EreignisseAnlagen, where the ID cannot be null.
		/// </summary>
		int? _dokumentID;		
		/// <summary>
		/// MandantID is non-nullable, so every export belongs to exactly one client; a new entity
		/// carries 0 until assigned.
		/// </summary>
		int _mandantID;		
		string _eigenschaften;		
		#endregion
		/// <summary>
		/// Purely Default Constructor, no mandatory fields or relations.
		/// </summary>
		public Export ()
		{
		}

	
	
		#region Public Properties

		/// <summary>
		/// Id
		/// </summary>
		[Key]
		[DataMember]
		public int ID
		{ 
			get { return this._id; }
			set { this._id = value; }					
			
		}		

		
		/// <summary>
		/// Bezeichnung
		/// </summary>
		[DataMember]
		public  string Bezeichnung { get; set; }
		

		
		/// <summary>
		/// Format<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public int Format
		{ 
			get { return this._format; }
			set { this._format = value; }					
			
		}		

		
		/// <summary>
		/// Art<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public int Art
		{
			get => this._art;
			set => this._art = value;
		}
		

		
		/// <summary>
		/// GesendetAm<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public DateTime? GesendetAm { get; set; }
		

		
		/// <summary>
		/// GesendetAn<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string GesendetAn { get; set; }
		

		
		/// <summary>
		/// DokumentID<br/><br/>
		/// 
		/// 
		/// (Relation: 0:1 - Export:Dokumente  -  Association: Has) (Generates DB constraint: Yes)
		/// </summary>
		[DataMember]
		public int? DokumentID
		{ 
			// Setting the ID does not update the Dokument navigation, and setting Dokument does
			// not update the ID; keep both in step.
			get { return this._dokumentID; }
			set { this._dokumentID = value; }					
			
		}		

		
		/// <summary>
		/// TechDaten<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public TechDatenType TechDaten { get; set; }
		

		
		/// <summary>
		/// MandantID<br/><br/>
		/// 
		/// 
		/// (Relation: 0:n - MandantenExport:Mandanten  -  Association: Has) (Generates DB constraint: Yes)
		/// </summary>
		[DataMember]
		public int MandantID
		{ 
			// The value returned here is what serves as the client key for the client-reference
			// interfaces this class implements.
			get { return this._mandantID; }
			set { this._mandantID = value; }					
			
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
		/// Dokument (navigation to the related document)
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Dokumente Dokument { get; set; }
		

		
		/// <summary>
		/// Mandant (navigation to the related client)
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Mandanten Mandant { get; set; }
		#endregion	
		#region Included code

		#endregion
		#region Custom Entity Code

		#endregion
	
	}

}
