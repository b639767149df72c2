using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace Priletra.life.data.EntityClasses 
{	
	/// <summary>
	/// Entity class representing the actual domain entity. It is recommended to implement the entity as a partial class, allowing you to extend
	/// the entity with new functionality without having to modify this class directly.
	/// </summary>
	[Serializable, DataContract(IsReference=true)]
	public class Errorcodes : CommonEntityBase
	{
		#region Class Member Declarations
		/// <summary>
		/// ID is the key; it is a plain int with no range check, and a new entity carries 0 until
		/// one is assigned.
		/// </summary>
		int _id;		
		/// <summary>
		/// Datentyp is a required int that defaults to 0; the class gives no meaning to its values
		/// and does not restrict them.
		/// </summary>
		int _datentyp;		
		#endregion
		/// <summary>
		/// Purely Default Constructor, no mandatory fields or relations.
		/// </summary>
		public Errorcodes ()
		{
		}

	
	
		#region Public Properties

		/// <summary>
		/// Id (Primary key)<br/><br/>
		/// 
		/// </summary>
		[Key]
		[DataMember]
		public int ID
		{ 
			// A plain pass-through: the key can be changed after creation, so code that tracks
			// entities by ID must not rely on it staying fixed.
			get { return this._id; }
			set { this._id = value; }					
			
		}		

		
		/// <summary>
		/// Kategorie<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Kategorie { get; set; }
		

		
		/// <summary>
		/// Bereich<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Bereich { get; set; }
		

		
		/// <summary>
		/// Fehlernummer<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Fehlernummer { get; set; }
		

		
		/// <summary>
		/// Titel<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Titel { get; set; }
		

		
		/// <summary>
		/// Beschreibung<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string Beschreibung { get; set; }
		

		
		/// <summary>
		/// BeschreibungEndkunde<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public  string BeschreibungEndkunde { get; set; }
		

		
		/// <summary>
		/// Datentyp<br/><br/>
		/// 
		/// </summary>
		[DataMember]
		public int Datentyp
		{ 
			// Values are stored without validation; any mapping from number to data type lives
			// outside this class.
			get { return this._datentyp; }
			set { this._datentyp = value; }					
			
		}		

		#endregion	
		#region Included code

		#endregion
		#region Custom Entity Code

		#endregion

	}

}
