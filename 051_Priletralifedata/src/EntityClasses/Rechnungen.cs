/*
 * Models an invoice as a serializable entity. It carries header data (numbers, dates, address,
 * bank, name and period value types), stored totals, status codes and a free-text Eigenschaften
 * string. It links to addresses, firm, person, Mandant, Vertrag, payment terms and template group,
 * and to child lists of positions, payments, reference numbers, Auftraege and
 * MietobjekteAufwendungen. EnhancedProps turns Eigenschaften into a RechnungenEnhancedProperties
 * object through PropertyManager and caches it, building it again only when the string's hash
 * changes. An explicit ISupportReferenceNumbers member exposes the Referenznummern list itself,
 * and ImportName and ImportCategory describe the class to IImportable code.
 */
namespace Priletra.life.data.EntityClasses
{
    // Rechnungen
    // in Model: NO
    // with IUnitOfWork: NO

    // #####################################################################################
    //@entity_code
    #region entity code

    using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Runtime.Serialization;
    using Microsoft.Extensions.DependencyInjection;

    
    
    
    
    
    
    using Priletra.life.data.ValueTypeClasses;
    
    

	using Priletra.life.data.EnhancedProperties;
        //@entity_interface_implementation
        #region Interfacerealisierung
        //@end_entity_interface_implementation

    [Serializable]
    [DataContract(IsReference = true)]
    //@entity_class
    public class Rechnungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<RechnungenEnhancedProperties>, ISupportReferenceNumbers, IImportable, ISupportClientReference<Int32>
    {
        //@createlazyvars
        [NotMapped]
		private int lastPropsStringHash = 0;
		/// <summary>
		/// enhPropsCache holds the last object built by PropertyManager and pairs with
		/// lastPropsStringHash above. Both are NotMapped, so neither is treated as a stored column.
		/// </summary>
		[NotMapped]
		private RechnungenEnhancedProperties enhPropsCache;

        /// <summary>
        /// All six collection properties start as empty lists, so a freshly created invoice can
        /// take positions, payments or reference numbers without null checks.
        /// </summary>
        public Rechnungen() {
            // AufträgeAghRe and AufträgeAghReTn are separate list instances of the same Auftraege
            // type, so adding an item to one never shows up in the other.
            AufträgeAghRe = new List<Auftraege>();
			AufträgeAghReTn = new List<Auftraege>();
			this.Referenznummern = new List<Referenznummern>();
			Zahlungen = new List<RechnungenZahlungen>();
			this.Positionen = new List<Rechnungspositionen>();
			this.MietobjekteAufwendungen = new List<MietobjekteAufwendungen>();

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[NotMapped]										public string 						ImportName 						{ get { return "Rechnungen"; } }
		/// <summary>
		/// ImportName and ImportCategory are constant strings for IImportable. This class,
		/// RechnungenZahlungen and Rechnungspositionen all report the category Finanzen, so only
		/// ImportName tells them apart.
		/// </summary>
		[NotMapped]										public string 						ImportCategory 					{ get { return "Finanzen"; } }
		/// <summary>
		/// EnhancedProps is computed and NotMapped. It only reads Eigenschaften, so changes made to
		/// the returned object are not written back by this getter.
		/// </summary>
		[NotMapped]									public Priletra.life.data.EnhancedProperties.RechnungenEnhancedProperties EnhancedProps 		{ get
																													{
																														// A null Eigenschaften counts as hash -1. Example:
																														// on the first read with Eigenschaften null, -1
																														// differs from the initial 0, so the object is built
																														// and -1 is stored. Later reads with Eigenschaften
																														// still null skip the rebuild and return the same
																														// instance until the string gets a different hash.
																														if (lastPropsStringHash != (this.Eigenschaften?.GetHashCode()??-1))
																														{
																															// The object is built before the new hash is stored,
																															// so if GetEnhancedProperties throws, the old hash
																															// remains and the next read tries again.
																															enhPropsCache = Priletra.life.data.EnhancedProperties.PropertyManager.GetEnhancedProperties<Priletra.life.data.EnhancedProperties.RechnungenEnhancedProperties>(this, false);
																															lastPropsStringHash = (this.Eigenschaften?.GetHashCode()??-1);
																														}
																														// Repeated reads share one instance. When
																														// Eigenschaften changes, the instance is replaced
																														// rather than updated.
																														return enhPropsCache;
																													} }
		/// <summary>
		/// Eigenschaften is the source of EnhancedProps. Assigning a new string is enough to make
		/// the next EnhancedProps read build a fresh object.
		/// </summary>
		[DataMember]										public string 						Eigenschaften 					{ get; set; } 
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		/// <summary>
		/// KreditorAdresseID is a required int, while DebitorAdresseID further down is nullable, so
		/// every invoice names a creditor address but may lack a debtor address.
		/// </summary>
		[DataMember]										public int 							KreditorAdresseID 				{ get; set; } 
		[DataMember]										public int 							Art 							{ get; set; } 
		[DataMember]										public int? 						DebitorNr 						{ get; set; } 
		[DataMember]										public int? 						ReNr 							{ get; set; } 
		[DataMember]										public DateTime? 					DatumRe 						{ get; set; } 
		/// <summary>
		/// Leistungszeitraum, Anschrift, LsKonto, Firmenname and Personname are composite value
		/// types from ValueTypeClasses, stored as part of the invoice rather than as separate
		/// linked entities.
		/// </summary>
		[DataMember]										public ValueTypeClasses.ZeitraumType Leistungszeitraum 				{ get; set; } 
		[DataMember]										public DateTime? 					DatumDruck 						{ get; set; } 
		[DataMember]										public ValueTypeClasses.AdressenType Anschrift 						{ get; set; } 
		[DataMember]										public int 							Status 							{ get; set; } 
		[DataMember]										public int 							DruckStatus 					{ get; set; } 
		[DataMember]										public string 						Titel 							{ get; set; } 
		[DataMember]										public string 						Rechnungstext 					{ get; set; } 
		[DataMember]										public string 						Fußtext 						{ get; set; } 
		[DataMember]										public ValueTypeClasses.BankkontoType LsKonto 						{ get; set; } 
		[DataMember]										public ValueTypeClasses.FirmennameType Firmenname 					{ get; set; } 
		[DataMember]										public ValueTypeClasses.NameType 	Personname 						{ get; set; } 
		[DataMember]										public int? 						VorgängerReID 					{ get; set; } 
		[DataMember]										public int? 						VorlageGruppeID 				{ get; set; } 
		[DataMember]										public DateTime? 					Fälligkeitsdatum 				{ get; set; } 
		[DataMember]										public int 							Versandart 						{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		[DataMember]										public int 							ZahlungsbedingungID 			{ get; set; } 
		[DataMember]										public string 						SteuerNr 						{ get; set; } 
		[DataMember]										public string 						UStIdNr 						{ get; set; } 
		/// <summary>
		/// MandantID is a required int, matching ISupportClientReference&lt;Int32&gt;, so every
		/// invoice belongs to exactly one Mandant.
		/// </summary>
		[DataMember]										public int 							MandantID 						{ get; set; } 
		[DataMember]										public int? 						VertragsNr 						{ get; set; } 
		[DataMember]										public int? 						VertragVersion 					{ get; set; } 
		[DataMember]										public int? 						ZahlStatus 						{ get; set; } 
		/// <summary>
		/// GesamtbetragNetto and GesamtbetragBrutto are stored values. Nothing in this class
		/// computes them from Positionen, so they stay as set even when positions change.
		/// </summary>
		[DataMember]										public decimal 						GesamtbetragNetto 				{ get; set; } 
		[DataMember]										public decimal 						GesamtbetragBrutto 				{ get; set; } 
		[DataMember]										public int? 						Export 							{ get; set; } 
		[DataMember]										public int 							Kalkulationsmodus 				{ get; set; } 
		[DataMember]										public int? 						PersonID 						{ get; set; } 
		[DataMember]										public int? 						FirmaID 						{ get; set; } 
		[DataMember]										public int? 						KontextArt 						{ get; set; } 
		[DataMember]										public int? 						KontextId 						{ get; set; } 
		[DataMember]										public string 						Empfängeradresse 				{ get; set; } 
		[DataMember]										public int 							SchnittstellenArt 				{ get; set; } 
		[DataMember]										public string 						SchnittstellenVersion 			{ get; set; } 
		[DataMember]										public int? 						DebitorAdresseID 				{ get; set; } 
		[DataMember]										public int? 						Quelle 							{ get; set; } 
		[DataMember]										public int? 						QuelleId 						{ get; set; } 
		[DataMember]										public string 						QuelleBezeichnung 				{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.AdressenBase DebitorAdresse 		{ get; set; }
		[DataMember]									public virtual List<Auftraege> AufträgeAghRe 		{ get; set; }
		[DataMember]									public virtual List<Auftraege> AufträgeAghReTn 		{ get; set; }
		/// <summary>
		/// KreditorAdresse is typed FirmenAdressen, narrower than the AdressenBase type of
		/// DebitorAdresse.
		/// </summary>
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.FirmenAdressen KreditorAdresse 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.FirmenBase Firma 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Mandanten Mandant 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.PersonenBase Person 		{ get; set; }
		[DataMember]									public virtual List<Referenznummern> Referenznummern 		{ get; set; }
		/// <summary>
		/// Each RechnungenZahlungen in this list also points back through its own Rechnung
		/// property. IsReference on the data contract lets that cycle serialize without endless
		/// recursion.
		/// </summary>
		[DataMember]									public virtual List<RechnungenZahlungen> Zahlungen 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.RechnungenZahlungsbedingungen Zahlungsbedingung 		{ get; set; }
		[DataMember]									public virtual List<Rechnungspositionen> Positionen 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.RechnungsvorlageGruppen VorlageGruppe 		{ get; set; }
		[DataMember]									public virtual List<MietobjekteAufwendungen> MietobjekteAufwendungen 		{ get; set; }
		/// <summary>
		/// Vertrag sits beside the nullable VertragsNr and VertragVersion, so an invoice may have
		/// no contract at all.
		/// </summary>
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Verträge Vertrag 		{ get; set; }


        //@CodeImplement
        #region Naviagtion properties
		[NotMapped]
		List<Referenznummern> ISupportReferenceNumbers.Numbers => this.Referenznummern;

        #endregion Navigation properties

        //@entity_method

        //@entity_nested_classes
        //@entity_nested_interfaces
        #endregion //region, nested classes and interfaces
        #endregion
        //@end_entity_code
        // #####################################################################################
    }
}
