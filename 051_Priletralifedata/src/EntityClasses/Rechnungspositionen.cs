/*
 * Models one line of an invoice. It carries ordering, text, quantity, unit, prices, discount, tax,
 * account and cost centre, plus links to Rechnungen, Produkte, Steuerarten and a list of
 * PriletraRechnungenTn. EnhancedProps caches a RechnungspositionenEnhancedProperties object parsed
 * from Eigenschaften, with the same hash check as Rechnungen.EnhancedProps. ImportName and
 * ImportCategory place the class in the Finanzen import category.
 */
namespace Priletra.life.data.EntityClasses
{
    // Rechnungspositionen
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
    public class Rechnungspositionen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties<RechnungspositionenEnhancedProperties>, IImportable
    {
        //@createlazyvars
        [NotMapped]
		private int lastPropsStringHash = 0;
		/// <summary>
		/// enhPropsCache and lastPropsStringHash above form the EnhancedProps cache. Both are
		/// NotMapped, so they are not treated as stored columns.
		/// </summary>
		[NotMapped]
		private RechnungspositionenEnhancedProperties enhPropsCache;

        /// <summary>
        /// InternQRT is the only collection here and starts empty.
        /// </summary>
        public Rechnungspositionen() {
            InternQRT = new List<PriletraRechnungenTn>();
        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[NotMapped]										public string 						ImportName 						{ get { return "Rechnungen (Positionen)"; } }
		/// <summary>
		/// The category Finanzen is shared with Rechnungen and RechnungenZahlungen, while
		/// ImportName differs.
		/// </summary>
		[NotMapped]										public string 						ImportCategory 					{ get { return "Finanzen"; } }
		/// <summary>
		/// EnhancedProps is computed and only reads Eigenschaften, so edits to the returned object
		/// are not copied back by this getter.
		/// </summary>
		[NotMapped]									public Priletra.life.data.EnhancedProperties.RechnungspositionenEnhancedProperties EnhancedProps 		{ get
																													{
																														// Null Eigenschaften counts as -1, which differs
																														// from the initial 0, so the first read always
																														// builds the object. After that, the object is
																														// rebuilt only when the string's hash differs from
																														// the one stored after the last build.
																														if (lastPropsStringHash != (this.Eigenschaften?.GetHashCode()??-1))
																														{
																															// The hash is updated only after the build succeeds,
																															// so an exception leaves the old hash and the next
																															// read retries.
																															enhPropsCache = Priletra.life.data.EnhancedProperties.PropertyManager.GetEnhancedProperties<Priletra.life.data.EnhancedProperties.RechnungspositionenEnhancedProperties>(this, false);
																															lastPropsStringHash = (this.Eigenschaften?.GetHashCode()??-1);
																														}
																														// Repeated reads return the same instance until
																														// Eigenschaften changes.
																														return enhPropsCache;
																													} }
		[DataMember]										public string 						Eigenschaften 					{ get; set; } 
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		/// <summary>
		/// RechnungID is required, so every position belongs to one invoice. Rechnung below is the
		/// matching navigation.
		/// </summary>
		[DataMember]										public int 							RechnungID 						{ get; set; } 
		[DataMember]										public int? 						PositionsNr 					{ get; set; } 
		/// <summary>
		/// Reihenfolge is a required int, while PositionsNr is nullable, so a line can have an
		/// order without a printed number.
		/// </summary>
		[DataMember]										public int 							Reihenfolge 					{ get; set; } 
		[DataMember]										public int 							Art 							{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 
		[DataMember]										public string 						Positionstext 					{ get; set; } 
		/// <summary>
		/// Anzahl, Rabatt and MwSt are double?, while Einzelpreis and Preis are decimal?. Any
		/// calculation that combines them needs an explicit conversion.
		/// </summary>
		[DataMember]										public double? 						Anzahl 							{ get; set; } 
		[DataMember]										public string 						Einheit 						{ get; set; } 
		[DataMember]										public decimal? 					Einzelpreis 					{ get; set; } 
		[DataMember]										public double? 						Rabatt 							{ get; set; } 
		/// <summary>
		/// Preis is stored, not derived here from Anzahl, Einzelpreis and Rabatt, so it keeps
		/// whatever value was assigned.
		/// </summary>
		[DataMember]										public decimal? 					Preis 							{ get; set; } 
		[DataMember]										public double? 						MwSt 							{ get; set; } 
		[DataMember]										public int? 						Konto 							{ get; set; } 
		[DataMember]										public string 						Kostenstelle 					{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		[DataMember]										public int? 						ProduktID 						{ get; set; } 
		[DataMember]										public int? 						SteuerartID 					{ get; set; } 
		[DataMember]										public int? 						Buchungsschlüssel 				{ get; set; } 
		/// <summary>
		/// KostenstelleAlt is an int? kept beside the string Kostenstelle. The two are independent
		/// properties.
		/// </summary>
		[DataMember]										public int? 						KostenstelleAlt 				{ get; set; } 
		[DataMember]										public int? 						KontextArt 						{ get; set; } 
		[DataMember]										public int? 						KontextId 						{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember]									public virtual List<PriletraRechnungenTn> InternQRT 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Produkte Produkt 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Rechnungen Rechnung 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Steuerarten Steuerart 		{ get; set; }


        //@CodeImplement
        #region Naviagtion properties

        #endregion Navigation properties

        //@entity_method

        #region helper methods
        #endregion //region Helper Methods

        //@entity_nested_classes
        //@entity_nested_interfaces
        #endregion //region, nested classes and interfaces
        #endregion
        //@end_entity_code
        // #####################################################################################
    }
}
