/*
 * Describes a set of payment terms that invoices, Mitgliedschaften and Verträge can point to. It
 * stores a Zahlungsweise code, invoice text, Skonto rate and days, payment target values and a
 * Modus code. The class only stores these values and computes no discount or due date itself.
 */
namespace Priletra.life.data.EntityClasses
{
    // RechnungenZahlungsbedingungen
    // in Model: NO
    // with IUnitOfWork: NO

    // #####################################################################################
    //@entity_code
    #region entity code

    using System;
	using System.Collections.Generic;
	using System.ComponentModel.DataAnnotations;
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
    public class RechnungenZahlungsbedingungen : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties
    {
        //@createlazyvars
        public RechnungenZahlungsbedingungen() {
			// The three back-reference lists start empty, so terms created in code can collect
			// linked objects without null checks.
			this.Rechnungen = new List<Rechnungen>();
			this.Mitgliedschaften = new List<Mitgliedschaften>();
			this.Verträge = new List<Verträge>();

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 
		[DataMember]										public int 							Zahlungsweise 					{ get; set; } 
		[DataMember]										public string 						Rechnungstext 					{ get; set; } 
		/// <summary>
		/// Skonto is a double, and SkontoTage is a required int that defaults to 0.
		/// </summary>
		[DataMember]										public double 						Skonto 							{ get; set; } 
		[DataMember]										public int 							SkontoTage 						{ get; set; } 
		/// <summary>
		/// ZahlungszielTage is nullable while ZahlungszielArt is required, so a term can carry a
		/// target kind with no day count.
		/// </summary>
		[DataMember]										public int? 						ZahlungszielTage 				{ get; set; } 
		[DataMember]										public int 							ZahlungszielArt 				{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		[DataMember]										public int 							Modus 							{ get; set; } 
		/// <summary>
		/// Eigenschaften backs the non-generic ISupportsEnhancedProperties. Unlike Rechnungen, this
		/// class has no cached typed accessor for it.
		/// </summary>
		[DataMember]										public string 						Eigenschaften 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember]									public virtual List<Rechnungen> Rechnungen 		{ get; set; }
		[DataMember]									public virtual List<Mitgliedschaften> Mitgliedschaften 		{ get; set; }
		[DataMember]									public virtual List<Verträge> Verträge 		{ get; set; }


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
