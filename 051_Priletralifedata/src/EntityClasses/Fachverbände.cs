using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;



namespace Priletra.life.data.EntityClasses 
{	
	/// <summary>
	/// Entity class representing the actual domain entity. It is recommended to implement the entity as a partial class, allowing you to extend
	/// the entity with new functionality without having to modify this class directly.
	/// </summary>
	[Serializable, DataContract(IsReference=true)]
	public class Fachverbände : CommonEntityBase, ISupportsEnhancedProperties, IImportable 
	{
		#region Class Member Declarations
		/// <summary>
		/// Free-form properties are stored as one string; this class neither parses nor validates
		/// it, and a new entity holds null.
		/// </summary>
		string _eigenschaften;		
		#endregion
		/// <summary>
		/// Purely Default Constructor, no mandatory fields or relations.
		/// </summary>
		public Fachverbände ()
		{
		}

		/// <summary>
		/// NotMapped keeps this property out of the database schema; it only names the entity for
		/// import, using the class name "Fachverbände".
		/// </summary>
		[NotMapped]
		public string ImportName => nameof(Fachverbände);

		/// <summary>
		/// This is a fixed category for import grouping, also kept out of the schema by NotMapped;
		/// every instance reports the same value.
		/// </summary>
		[NotMapped]
		public string ImportCategory => "Allgemein";


		#region Public Properties

		/// <summary>
		/// Id (Primary key)<br/><br/>
		/// 
		/// </summary>
		[Key]
		[DataMember]
		public int ID { get; set; }
		

		
		/// <summary>
		/// LsbNr<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public int? LsbNr { get; set; }
		

		
		/// <summary>
		/// Bezeichnung<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Bezeichnung { get; set; }
		

		
		/// <summary>
		/// Eigenschaften<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Eigenschaften 
		{ 
			// Plain pass-through with no normalisation, so an empty string and null stay distinct
			// when saved.
			get { return this._eigenschaften; }
			set { this._eigenschaften = value; }								
		}
		#endregion	
		#region Included code

		#endregion
		#region Custom Entity Code

		#endregion
	
	}

}
