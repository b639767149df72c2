/*
 * Describes one contract database as a serializable entity. It holds connection settings, three
 * pairs of login names and passwords, QL flags, status codes, a free-text Eigenschaften string and
 * TechDaten. It also links to one Vertrag and to lists of PriletraAktivierungsnummernDbReg,
 * PriletraRechnungenTn, PriletraTnStatistik, PriletraVerträgeBedingungen and Vorgänge. The class
 * has no logic of its own, so keeping the scalar values and the navigation properties consistent
 * is left to the code that loads and saves it.
 */
namespace Priletra.life.data.EntityClasses
{
    // PriletraVerträgeDatenbanken
    // in Model: NO
    // with IUnitOfWork: NO

    // #####################################################################################
    //@entity_code
    #region entity code

    using System;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.Runtime.Serialization;
    using Microsoft.Extensions.DependencyInjection;

    
    
    
    
    
    
    using Priletra.life.data.ValueTypeClasses;
    
    

        //@entity_interface_implementation
        #region Interfacerealisierung
        //@end_entity_interface_implementation

    [Serializable]
    [DataContract(IsReference = true)]
    //@entity_class
    public class PriletraVerträgeDatenbanken : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        //@createlazyvars
        public PriletraVerträgeDatenbanken() {
            // Every collection navigation property starts as an empty list, so a new record can be
            // filled at once without a null check. The setters are public, so a loader or caller
            // can still replace a list, or set it to null.
            AktivierungsnummernDbReg = new List<PriletraAktivierungsnummernDbReg>();
			this.PriletraRechnungenTn = new List<PriletraRechnungenTn>();
			this.PriletraTnStatistik = new List<PriletraTnStatistik>();
			this.PriletraVerträgeBedingungen = new List<PriletraVerträgeBedingungen>();
			this.Vorgänge = new List<Vorgänge>();

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		/// <summary>
		/// VertragsNr is a plain int here, and so is VertragVersion further down, so an unset
		/// record carries 0 rather than null. On Rechnungen both are nullable.
		/// </summary>
		[DataMember]										public int 							VertragsNr 						{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 
		[DataMember]										public string 						DbName 							{ get; set; } 
		[DataMember]										public string 						Server 							{ get; set; } 
		[DataMember]										public string 						ConnectionString 				{ get; set; } 
		[DataMember]										public string 						Benutzername 					{ get; set; } 
		[DataMember]										public string 						Passwort 						{ get; set; } 
		[DataMember]										public string 						AdminBenutzername 				{ get; set; } 
		[DataMember]										public string 						AdminPasswort 					{ get; set; } 
		[DataMember]										public string 						SupportBenutzername 			{ get; set; } 
		[DataMember]										public string 						SupportPasswort 				{ get; set; } 
		[DataMember]										public bool 						IstQL5 							{ get; set; } 
		[DataMember]										public bool 						IstQL6 							{ get; set; } 
		[DataMember]										public string 						Bemerkungen 					{ get; set; } 
		/// <summary>
		/// Timeout and UseConnectionPooling are nullable, so null means no value was stored, which
		/// is distinct from 0 or false.
		/// </summary>
		[DataMember]										public int? 						Timeout 						{ get; set; } 
		[DataMember]										public bool? 						UseConnectionPooling 			{ get; set; } 
		/// <summary>
		/// TechDaten satisfies ISupportTechDaten, which every entity class in this group
		/// implements.
		/// </summary>
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		[DataMember]										public int 							VertragVersion 					{ get; set; } 
		[DataMember]										public int 							Status 							{ get; set; } 
		[DataMember]										public int 							Einrichtungszustand 			{ get; set; } 
		[DataMember]										public int? 						AdminArt 						{ get; set; } 
		/// <summary>
		/// Eigenschaften is the raw string behind ISupportsEnhancedProperties. Unlike Rechnungen,
		/// this class keeps no parsed cache of it.
		/// </summary>
		[DataMember]										public string 						Eigenschaften 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember]									public virtual List<PriletraAktivierungsnummernDbReg> AktivierungsnummernDbReg 		{ get; set; }
		[DataMember]									public virtual List<PriletraRechnungenTn> PriletraRechnungenTn 		{ get; set; }
		[DataMember]									public virtual List<PriletraTnStatistik> PriletraTnStatistik 		{ get; set; }
		[DataMember]									public virtual List<PriletraVerträgeBedingungen> PriletraVerträgeBedingungen 		{ get; set; }
		/// <summary>
		/// Browsable(false) hides this single-object reference from property grids and designers
		/// that read System.ComponentModel attributes, while DataMember still serializes it.
		/// IsReference on the contract lets one Vertrag appear in several places of a graph without
		/// being duplicated.
		/// </summary>
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Verträge Vertrag 		{ get; set; }
		[DataMember]									public virtual List<Vorgänge> Vorgänge 		{ get; set; }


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
