using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel;
using System.Runtime.Serialization;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;


using Priletra.life.data.EnhancedProperties;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// EntityType class which represents the entity 'Akquise'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class Akquise : CommonEntityBase, ISupportTechDaten, 
	ISupportReferenceNumbers, 
		ISupportsEnhancedProperties<AkquiseEnhancedProperties>, ISupportsEnhancedProperties, IImportable
	{
		#region Class Member Declarations
		/// <summary>
		/// Same caching scheme as the other entities with enhanced properties. It holds the hash of
		/// the Eigenschaften string the cache was built from, with null counted as -1. It starts at
		/// 0, so the first read always builds unless the string's hash happens to be 0. It is
		/// excluded from mapping and from the data contract.
		/// </summary>
		[NotMapped]
		private int lastPropsStringHash = 0;
		
		/// <summary>
		/// Parsed properties for the current Eigenschaften. This value is only valid while the
		/// stored hash matches.
		/// </summary>
		[NotMapped]
		private AkquiseEnhancedProperties enhPropsCache = null;
		
		#endregion

		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int32 ID { get; set; }

		/// <summary>Gets / sets value of member 'AuftragID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 AuftragID { get; set; }

		/// <summary>Gets / sets value of member 'DebitorID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? DebitorID { get; set; }

		/// <summary>Gets / sets value of member 'DebitorApID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? DebitorApID { get; set; }

		/// <summary>Gets / sets value of member 'Akquisezweck'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 Akquisezweck { get; set; }

		/// <summary>Gets / sets value of member 'TnName'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 NameType TnName { get; set; }

		/// <summary>Gets / sets value of member 'TnAnschrift'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 AdressenType TnAnschrift { get; set; }

		/// <summary>Gets / sets value of member 'TnKommunikation'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 KommunikationType TnKommunikation { get; set; }

		/// <summary>Gets / sets value of member 'Massnahmeziel'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Massnahmeziel { get; set; }

		/// <summary>Gets / sets value of member 'Ausbildungsberuf'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Ausbildungsberuf { get; set; }

		/// <summary>Gets / sets value of member 'Ausbildungsbetrieb'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Ausbildungsbetrieb { get; set; }

		/// <summary>Gets / sets value of member 'Gesamtstunden'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Gesamtstunden { get; set; }

		/// <summary>Gets / sets value of member 'StundenFoerderbereich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String StundenFoerderbereich { get; set; }

		/// <summary>Gets / sets value of member 'LageVerteilungStdWoche'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String LageVerteilungStdWoche { get; set; }

		/// <summary>Gets / sets value of member 'SozPaedBetreuung'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Boolean? SozPaedBetreuung { get; set; }

		/// <summary>Gets / sets value of member 'BerufspraktischeInhalte'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Boolean? BerufspraktischeInhalte { get; set; }

		/// <summary>Gets / sets value of member 'Bemerkungen'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Bemerkungen { get; set; }

		/// <summary>Gets / sets value of member 'NachrichtGesendet'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Boolean NachrichtGesendet { get; set; }

		/// <summary>Gets / sets value of member 'NachrichtID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid? NachrichtID { get; set; }

		/// <summary>Gets / sets value of member 'Status'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 Status { get; set; }

		/// <summary>Gets / sets value of member 'StatusVermerk'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String StatusVermerk { get; set; }

		/// <summary>Gets / sets value of member 'Antragsdatum'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? Antragsdatum { get; set; }

		/// <summary>Gets / sets value of member 'Aufnahmezeit'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime Aufnahmezeit { get; set; }

		/// <summary>Gets / sets value of member 'TechDaten'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 TechDatenType TechDaten { get; set; }

		/// <summary>Display texts of the debtor and its contact, filled by the list that loads the entry; not stored.</summary>
		[NotMapped]
		public string DebitorText { get; set; }
		[NotMapped]
		public string DebitorApText { get; set; }

		/// <summary>Gets the name under which this entity is offered for import</summary>
		[NotMapped]
		public string ImportName => "Tn-Akquise";
		
		/// <summary>Gets the import category of this entity</summary>
		[NotMapped]
		public string ImportCategory => "Personen";			
		/// <summary>Gets a reference to all "user defined properties" of the instance</summary>
		[NotMapped]
		public AkquiseEnhancedProperties EnhancedProps
		{
			// Lazy getter. Repeated reads reuse the cache until the Eigenschaften string changes.
			get
			{
				// The cache is invalidated by comparing hash codes of the string. Setting
				// Eigenschaften to null also triggers a rebuild when the cache was built from a
				// non-null value.
				if (lastPropsStringHash != (this.Eigenschaften?.GetHashCode() ?? -1))
				{
					// Builds from the whole entity, so the fields PropertyManager uses must be set
					// before this property is first read.
					enhPropsCache = PropertyManager.GetEnhancedProperties<AkquiseEnhancedProperties>(this, false);
					// The hash is recorded after the rebuild, so a rebuild that rewrites
					// Eigenschaften does not cause another rebuild on the next read.
					lastPropsStringHash = this.Eigenschaften?.GetHashCode() ?? -1;
				}
				// The same instance is returned until the next rebuild, and edits to it are shared
				// by all readers.
				return enhPropsCache;
			}
		}

		/// <summary>Gets / sets value of member 'Eigenschaften'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Eigenschaften { get; set; }
		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'Auftraege' in the Many-to-One relation 'FK_Akquise_Auftrag'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Auftraege Auftrag { get; set; }

		/// <summary>Gets / sets related entity of type 'KontakteAnsprechpartner' in the Many-to-One relation 'FK_Akquise_AnsprechpartnerDebitor'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual KontakteAnsprechpartner DebitorAp { get; set; }

		/// <summary>Gets / sets related entities of type 'Referenznummern' in the One-to-Many relation 'FK_Referenznummern_Akquise' <br/>
		/// <br/> Remark: Use only the defined accessor methods/members to change the state of this relation. Do not use the collection itself to modify this relation</summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<Referenznummern> Referenznummern { get; set; }

		/// <summary>Gets / sets related entity of type 'AuftraegeDebitoren' in the Many-to-One relation 'FK_Akquise_AuftraegeDebitoren'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual AuftraegeDebitoren Debitor { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="Akquise"/> class.</summary>
		public Akquise() : base()
		{
			// Starts with an empty list so that Referenznummern and Numbers are not null on a
			// newly constructed entity. Data-contract deserialization skips this constructor, and
			// the setter can assign null, so code handling such instances cannot rely on the list
			// being non-null.
			this.Referenznummern = new List<Referenznummern>();
		}

		#endregion
		#region NotMapped Members
		/// <summary>
		/// Exposes the same list object as Referenznummern, not a copy, for the reference-number
		/// interface. Adding to or removing from it changes the relation directly, which bypasses
		/// the accessor methods the relation remark asks for.
		/// </summary>
		[NotMapped]
		public List<Referenznummern> Numbers => this.Referenznummern;
		#endregion
	}
}
