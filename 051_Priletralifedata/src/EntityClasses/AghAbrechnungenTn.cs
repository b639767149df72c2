using System;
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
	/// EntityType class which represents the entity 'AghAbrechnungenTn'.<br/>
	/// <br/></summary>
	[Serializable]
	[System.Runtime.Serialization.DataContract(IsReference = true)]
	public class AghAbrechnungenTn : CommonEntityBase, ISupportTechDaten, 
	
		ISupportsEnhancedProperties<AghAbrechnungTnEnhancedProperties>, ISupportsEnhancedProperties, IImportable
	{
		#region Class Member Declarations
		/// <summary>
		/// Hash of the Eigenschaften string the cached EnhancedProps were last built from. A null
		/// string counts as -1, so a fresh instance with no properties still differs from the
		/// starting 0 and builds its cache on first read. This field carries no DataMember, so it
		/// is not carried by data-contract serialization. Such deserialization skips constructors
		/// and initializers, so the field comes back as 0.
		/// </summary>
		[NotMapped]
		private int lastPropsStringHash = 0;
		
		/// <summary>
		/// Last result of PropertyManager for this instance. It is only valid while
		/// lastPropsStringHash matches the current Eigenschaften. It is not a DataMember, so it is
		/// rebuilt after a round trip instead of being shipped.
		/// </summary>
		[NotMapped]
		private AghAbrechnungTnEnhancedProperties enhPropsCache = null;
		
		#endregion

		#region Class Property Declarations
		/// <summary>Gets / sets value of member 'ID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
        [Key]
		public
		 System.Int32 ID { get; set; }

		/// <summary>Gets / sets value of member 'AbrechnungID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 AbrechnungID { get; set; }

		/// <summary>Gets / sets value of member 'TeilnahmeverlaufID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 TeilnahmeverlaufID { get; set; }

		/// <summary>Gets / sets value of member 'CoSachID'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Guid? CoSachID { get; set; }

		/// <summary>Gets / sets value of member 'Status'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Status { get; set; }

		/// <summary>Gets / sets value of member 'LfdNr'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32 LfdNr { get; set; }

		/// <summary>Gets / sets value of member 'Programm'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Programm { get; set; }

		/// <summary>Gets / sets value of member 'Teilnahmezeitraum'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 ZeitraumType Teilnahmezeitraum { get; set; }

		/// <summary>Gets / sets value of member 'TnStundenWöchentlich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double TnStundenWöchentlich { get; set; }

		/// <summary>Gets / sets value of member 'TnStundenMonatlich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double? TnStundenMonatlich { get; set; }

		/// <summary>Gets / sets value of member 'TnTage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double TnTage { get; set; }

		/// <summary>Gets / sets value of member 'MaeProStunde'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal MaeProStunde { get; set; }

		/// <summary>Gets / sets value of member 'FahrkostenIndividuell'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal FahrkostenIndividuell { get; set; }

		/// <summary>Gets / sets value of member 'FahrkostenMonatlich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? FahrkostenMonatlich { get; set; }

		/// <summary>Gets / sets value of member 'AnerkannteTeilnahmetage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? AnerkannteTeilnahmetage { get; set; }

		/// <summary>Gets / sets value of member 'Anwesenheitstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Anwesenheitstage { get; set; }

		/// <summary>Gets / sets value of member 'FehltageEntschuldigt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? FehltageEntschuldigt { get; set; }

		/// <summary>Gets / sets value of member 'FehltageUnentschuldigt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? FehltageUnentschuldigt { get; set; }

		/// <summary>Gets / sets value of member 'Praktikumstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Praktikumstage { get; set; }

		/// <summary>Gets / sets value of member 'Qualifizierungstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Qualifizierungstage { get; set; }

		/// <summary>Gets / sets value of member 'Teilnahmetage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Teilnahmetage { get; set; }

		/// <summary>Gets / sets value of member 'Urlaubstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? Urlaubstage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungEintritt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungEintritt { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungEintrittWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? BeanstandungEintrittWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAustritt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungAustritt { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAustrittWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? BeanstandungAustrittWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTnStundenMonatlich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungTnStundenMonatlich { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTnStundenMonatlichWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double? BeanstandungTnStundenMonatlichWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTnTage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungTnTage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTnTageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double? BeanstandungTnTageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungMaeProStunde'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungMaeProStunde { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungMaeProStundeWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? BeanstandungMaeProStundeWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFahrkostenIndividuell'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungFahrkostenIndividuell { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFahrkostenIndividuellWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? BeanstandungFahrkostenIndividuellWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAnerkannteTeilnahmetage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungAnerkannteTeilnahmetage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAnerkannteTeilnahmetageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungAnerkannteTeilnahmetageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAnwesenheitstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungAnwesenheitstage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungAnwesenheitstageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungAnwesenheitstageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFehltageEntschuldigt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungFehltageEntschuldigt { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFehltageEntschuldigtWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungFehltageEntschuldigtWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFehltageUnentschuldigt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungFehltageUnentschuldigt { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFehltageUnentschuldigtWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungFehltageUnentschuldigtWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungPraktikumstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungPraktikumstage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungPraktikumstageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungPraktikumstageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungQualifizierungstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungQualifizierungstage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungQualifizierungstageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungQualifizierungstageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTeilnahmetage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungTeilnahmetage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungTeilnahmetageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungTeilnahmetageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungUrlaubstage'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungUrlaubstage { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungUrlaubstageWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? BeanstandungUrlaubstageWert { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFahrkostenMonatlich'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String BeanstandungFahrkostenMonatlich { get; set; }

		/// <summary>Gets / sets value of member 'BeanstandungFahrkostenMonatlichWert'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? BeanstandungFahrkostenMonatlichWert { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungFK'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? AuszahlungFK { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungMKP'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? AuszahlungMKP { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungMAE'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? AuszahlungMAE { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungGesamt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? AuszahlungGesamt { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungBestätigtAm'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? AuszahlungBestätigtAm { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungTnT'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? AuszahlungTnT { get; set; }

		/// <summary>Gets / sets value of member 'AuszahlungTnStunden'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Double? AuszahlungTnStunden { get; set; }

		/// <summary>Gets / sets value of member 'TechDaten'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 TechDatenType TechDaten { get; set; }

		/// <summary>Gets / sets value of member 'ZahlungExportDatum'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? ZahlungExportDatum { get; set; }

		/// <summary>Gets / sets value of member 'ZahlungExportBetrag'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? ZahlungExportBetrag { get; set; }

		/// <summary>Gets / sets value of member 'VorabAusgezahlt'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Decimal? VorabAusgezahlt { get; set; }

		/// <summary>Gets / sets value of member 'VorabBemerkung'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String VorabBemerkung { get; set; }

		/// <summary>Gets / sets value of member 'VorabAuszahlungsdatum'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? VorabAuszahlungsdatum { get; set; }

		/// <summary>Gets / sets value of member 'VerarbeitungTyp'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.Int32? VerarbeitungTyp { get; set; }

		/// <summary>Gets / sets value of member 'VerarbeitungZeit'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.DateTime? VerarbeitungZeit { get; set; }

		/// <summary>Gets the name under which this entity is offered for import</summary>
		[NotMapped]
		public string ImportName => "AGH-Abrechnungen (Tn)";
		
		/// <summary>Gets the import category of this entity</summary>
		[NotMapped]
		public string ImportCategory => "AGH";			
		/// <summary>Gets a reference to all "user defined properties" of the instance</summary>
		[NotMapped]
		public AghAbrechnungTnEnhancedProperties EnhancedProps
		{
			// The getter does the parsing lazily. Reading EnhancedProps is cheap while
			// Eigenschaften is unchanged and costs a full rebuild after any change to that string.
			get
			{
				// Change detection compares string hash codes, not the strings themselves.
				// Assigning a new string with equal content keeps the cache. Any edit that changes
				// the hash forces a rebuild on the next read. String hash codes differ between
				// processes in .NET, so this value is only meaningful inside the running process
				// and must never be stored.
				if (lastPropsStringHash != (this.Eigenschaften?.GetHashCode() ?? -1))
				{
					// The cache is rebuilt from the entity as a whole, not from the string alone.
					// Anything PropertyManager reads must already be set on this instance before
					// the first access.
					enhPropsCache = PropertyManager.GetEnhancedProperties<AghAbrechnungTnEnhancedProperties>(this, false);
					// The hash is taken after the rebuild, from the Eigenschaften value current at
					// that moment. If the rebuild itself writes Eigenschaften, the stored hash
					// matches the new string and the next read does not rebuild again.
					lastPropsStringHash = this.Eigenschaften?.GetHashCode() ?? -1;
				}
				// The same cached object is handed out on every read until Eigenschaften changes.
				// Callers that edit it share that state. Their edits are lost when a later change
				// to Eigenschaften triggers a rebuild.
				return enhPropsCache;
			}
		}

		/// <summary>Gets / sets value of member 'Eigenschaften'. <br/><br/></summary>
		[System.Runtime.Serialization.DataMember]
		public
		 System.String Eigenschaften { get; set; }

		#endregion
		
		#region Class Property Declarations Related
		/// <summary>Gets / sets related entity of type 'AghAbrechnungen' in the Many-to-One relation 'FK_AghAbrechnungenTn_AghAbrechnungen'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual AghAbrechnungen Abrechnung { get; set; }

		/// <summary>Gets / sets related entity of type 'Teilnahmeverlauf' in the Many-to-One relation 'FK_AghAbrechnungenTn_Teilnahmeverlauf'<br/><br/></summary>
		[Browsable(false)]
		[System.Runtime.Serialization.DataMember]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }
		#endregion

		#region Constructors

		/// <summary>Initializes a new instance of the <see cref="AghAbrechnungenTn"/> class.</summary>
		public AghAbrechnungenTn() : base()
		{
		}

		#endregion
	}
}
