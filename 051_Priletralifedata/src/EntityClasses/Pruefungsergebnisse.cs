using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
	// _Pruefungsergebnisse class has been created in order to make it possible to overwrite the 
	// Pruefungsergebnisse class without removing the base attributes. 
	// even if the Pruefungsergebnisse class file gets deleted and a new one generated!

	[Serializable]
	[DataContract(IsReference=true)]
	public partial class Pruefungsergebnisse : EntryBase, IImportable
	{

		/// <summary> 
		/// Initializes a new instance of the <see cref="Pruefungsergebnisse"/> class.
		/// </summary>
		public Pruefungsergebnisse()
		{
			this.InitClassMembers();
		}

		#region IImportable Members
		
		/// <summary>
		/// This is a fixed display name rather than a column. It contains an umlaut, so comparisons
		/// against it must use the same spelling.
		/// </summary>
		[NotMapped]
        public String ImportName
        {
            get { return "Prüfungsergebnisse"; }
        }

        /// <summary>
        /// This is a constant category for grouping importers. It is not stored.
        /// </summary>
        [NotMapped]
        public String ImportCategory
        {
            get{ return "Qualifizierung"; }
        }
		#endregion

		#region Class Property Declarations

		/// <summary>
		/// Every result belongs to one participation record, reached through Teilnahmeverlauf.
		/// </summary>
		[DataMember]
		public System.Int32 TeilnahmeverlaufID {get; set; }

		[DataMember]
		public System.Int32 Pruefungsart {get; set; }

		[DataMember]
		public System.Int32 Status {get; set; }

		[DataMember]
		public System.Nullable<System.DateTime> Datum {get; set; }

		/// <summary>
		/// Note and NoteMax are both nullable, so a result can exist before it is graded. Anything
		/// that divides Note by NoteMax must handle null and zero.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Double> Note {get; set; }

		[DataMember]
		public System.String Bemerkungen {get; set; }

		/// <summary>
		/// This is nullable because a result need not be tied to a certificate. Zeugnis navigates
		/// to it when it is set.
		/// </summary>
		[DataMember]
		public System.Nullable<System.Int64> ZeugnisID {get; set; }

		[DataMember]
		public System.String NoteAlpha {get; set; }

		[DataMember]
		public System.Nullable<System.Double> NoteMax {get; set; }

		[DataMember]
		public System.String SonstigeBezeichnung {get; set; }


		#region Navigation Properties

		/// <summary>
		/// Navigation Property to related referenced Teilnahmeverlauf
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }


		/// <summary>
		/// Navigation Property to related referenced Zeugnisse
		/// </summary>
		[DataMember]
		[Browsable(false)]
		public virtual Zeugnisse Zeugnis { get; set; }

		#endregion
		#endregion
	}
}
