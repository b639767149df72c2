using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.ComponentModel.Design;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Nodes;


namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// Entity class which represents the entity 'TeilnehmerMaßnahmedaten'.<br/>
	/// </summary>
	[Serializable]
	[System.Runtime.Serialization.DataContractAttribute(IsReference=true)]
	public class TeilnehmerMaßnahmedaten : CommonEntityBase, ISupportsEnhancedProperties, IImportable
	{
		/// <summary>
		/// Constructor
		/// </summary>
		public TeilnehmerMaßnahmedaten () : base()
		{
		}

		#region Custom Attributes

		/// <summary>
		/// Marked NotMapped so the import label is never stored as a column. The value is the name
		/// shown when this record type is offered for import.
		/// </summary>
		[NotMapped]
		public string ImportName => "Weitere Tn-Daten";

		/// <summary>
		/// Also NotMapped. Groups this import with the other participation data. Changing the text
		/// moves the entry to a different import category.
		/// </summary>
		[NotMapped]
		public string ImportCategory => "Teilnahmen";
		#endregion

				
		#region Class Property Declarations
		/// <summary> The TeilnahmeverlaufID property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.ComponentModel.DataAnnotations.KeyAttribute()]
		public System.Int32 TeilnahmeverlaufID { 
			// This is the key and the only key, so each participation history has at most one of
			// these records. The Teilnahmeverlauf navigation below refers to the same row, so the
			// two must stay consistent.
			get;
			set; 
		}

		/// <summary> The AbhStundenGesamt property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AbhStundenGesamt { 
			// The hour fields here are stored as free text. No numeric checks or sums apply to
			// them, unlike AbhSollstunden.
			get;
			set; 
		}

		/// <summary> The AbhStundenFörderbereich property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AbhStundenFörderbereich { 
			get;
			set; 
		}

		/// <summary> The AbhStundenLageVerteilung property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AbhStundenLageVerteilung { 
			get;
			set; 
		}

		/// <summary> The AbhSozPädBetreuung property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Boolean> AbhSozPädBetreuung { 
			// Because this is nullable, null (not answered) is kept apart from false. Code reading
			// it must not treat a missing value as no.
			get;
			set; 
		}

		/// <summary> The AbhBerufspraktischeInhalte property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Boolean> AbhBerufspraktischeInhalte { 
			get;
			set; 
		}

		/// <summary> The AbhSollstunden property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Double> AbhSollstunden { 
			// A double, so fractional hours such as 12.5 can be stored. Null means no target hours
			// were entered.
			get;
			set; 
		}

		/// <summary> The AbhBemerkungen property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AbhBemerkungen { 
			get;
			set; 
		}

		/// <summary> The Arbeitserlaubnis property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Boolean> Arbeitserlaubnis { 
			// Null, true and false are three separate states. The validity period below is stored
			// separately and is not tied to this flag.
			get;
			set; 
		}

		/// <summary> The ArbeitserlaubnisGültigkeit property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Priletra.life.data.ValueTypeClasses.ZeitraumType ArbeitserlaubnisGültigkeit { 
			get;
			set; 
		}

		/// <summary> Das Feld "abgeschlossene Berufsausbildung oder Berufsvorbereitung"<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Boolean> BaeBvBabsolviert { 
			get;
			set; 
		}

		/// <summary> Die Dauer der Berufsausbildung oder Berufsvorbereitung in Monaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Int32> BaeBvBDauer { 
			// Measured in months, as the comment above says; 18 means one and a half years. Null
			// means the duration is unknown, and it is kept separate from zero.
			get;
			set; 
		}

		/// <summary> The AghWochenstunden property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Double> AghWochenstunden { 
			// A double, so part-hours such as 7.5 per week can be kept.
			get;
			set; 
		}

		/// <summary> The AghZeitverteilung property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Nullable<Int32> AghZeitverteilung { 
			get;
			set; 
		}

		/// <summary> The AghBetragMAE property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Decimal> AghBetragMAE { 
			// Money amounts use decimal so that values like 1.30 are stored exactly, with no
			// binary rounding.
			get;
			set; 
		}

		/// <summary> The AghFahrkosten property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Decimal> AghFahrkosten { 
			get;
			set; 
		}

		/// <summary> The AghEinsatzstelle property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Nullable<Int32> AghEinsatzstelle { 
			get;
			set; 
		}

		/// <summary> The AghEsAdresse property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Priletra.life.data.ValueTypeClasses.AdressenType AghEsAdresse { 
			get;
			set; 
		}

		/// <summary> The AghBerufsbezeichnung property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AghBerufsbezeichnung { 
			get;
			set; 
		}

		/// <summary> The AghDkzZeitraum property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public Priletra.life.data.ValueTypeClasses.ZeitraumType AghDkzZeitraum { 
			get;
			set; 
		}

		/// <summary> The AghEsBezeichnung property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AghEsBezeichnung { 
			get;
			set; 
		}

		/// <summary> The AghDkz property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String AghDkz { 
			get;
			set; 
		}

		/// <summary> The AghMkp property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Decimal> AghMkp { 
			get;
			set; 
		}

		/// <summary> The DtzBogennummer property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String DtzBogennummer { 
			get;
			set; 
		}

		/// <summary> The DtzStatus property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Int32> DtzStatus { 
			// Stored only as a raw integer. No values are declared in this class, so the meaning
			// of each number must come from the code that writes it.
			get;
			set; 
		}

		/// <summary> The DtzAnmeldedatum property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.DateTime> DtzAnmeldedatum { 
			// Registration date and test date are independent nullable fields. Nothing here
			// requires one to come before the other.
			get;
			set; 
		}

		/// <summary> The DtzTransaktionsId property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.Int32> DtzTransaktionsId { 
			get;
			set; 
		}

		/// <summary> The DtzTestdatum property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.Nullable<System.DateTime> DtzTestdatum { 
			get;
			set; 
		}

		/// <summary> The Eigenschaften property of the Entity TeilnehmerMaßnahmedaten<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		public System.String Eigenschaften { 
			// Held as a single string in one column. The structure inside it is not checked here.
			get;
			set; 
		}

		/// <summary> Gets / sets related entity of type 'Teilnahmeverlauf' which has a many-to-one relation with the current entity.<br/><br/></summary>
		[System.Runtime.Serialization.DataMemberAttribute()]
		[System.ComponentModel.Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf
		{
			// The data contract uses IsReference=true, so serializing this back-reference keeps
			// object identity instead of repeating the graph. Browsable(false) hides the property
			// from property grids. Because the property is virtual, derived types can override it.
			get;
			set;
		}
		#endregion
	}
}
