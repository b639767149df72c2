/*
 * Defines a kind of reference number for Referenznummern entries. It holds a name, a short name, a
 * description, an EnumID, a protection flag and flags for the record kinds it applies to.
 * MandantID is optional, which the class signals through both ISupportOptionalClientReference and
 * ISupportClientReference<System.Int32?>. ShowInDisplayDataSet reads a typed value from
 * Eigenschaften through PropertyManager.
 */
namespace Priletra.life.data.EntityClasses
{
    // Referenznummerarten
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
    public class Referenznummerarten : CommonEntityBase, ISupportTechDaten, ISupportsEnhancedProperties, ISupportOptionalClientReference, ISupportClientReference<System.Int32?>
    {
        //@createlazyvars
        public Referenznummerarten() {
			// Referenznummern starts as an empty list so numbers can be attached to a new kind at
			// once.
			this.Referenznummern = new List<Referenznummern>();

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		/// <summary>
		/// A null MandantID leaves the kind unbound to any Mandant, which is why this is int? and
		/// not int as on Rechnungskonfig.
		/// </summary>
		[DataMember]										public int? 						MandantID 						{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 
		[DataMember]										public string 						Kurzname 						{ get; set; } 
		/// <summary>
		/// IstGeschützt is only stored here. This class enforces nothing based on it.
		/// </summary>
		[DataMember]										public bool 						IstGeschützt 					{ get; set; } 
		[DataMember]										public int 							EnumID 							{ get; set; } 
		[DataMember]										public string 						Beschreibung 					{ get; set; } 
		/// <summary>
		/// The Ist flags are independent bools, so one kind can apply to several record kinds at
		/// once, or to none.
		/// </summary>
		[DataMember]										public bool 						IstPerson 						{ get; set; } 
		[DataMember]										public bool 						IstFirma 						{ get; set; } 
		[DataMember]										public bool 						IstAuftrag 						{ get; set; } 
		[DataMember]										public bool 						IstLehrplan 					{ get; set; } 
		[DataMember]										public bool 						IstRechnung 					{ get; set; } 
		[DataMember]										public bool 						IstAdresse 						{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		/// <summary>
		/// ShowInDisplayDataSet parses Eigenschaften through PropertyManager on every read. It has
		/// no hash cache like Rechnungen.EnhancedProps, so repeated reads repeat the work.
		/// </summary>
		[DataMember]										public string 						Eigenschaften 					{ get; set; } 
		/// <summary>Read from Eigenschaften; see ReferenznummerartenEnhancedProperties.</summary>
		[System.ComponentModel.DataAnnotations.Schema.NotMapped]
		public bool ShowInDisplayDataSet => EnhancedProperties.PropertyManager.GetEnhancedProperties<EnhancedProperties.ReferenznummerartenEnhancedProperties>(this).ShowInDisplayDataSet;


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Mandanten Mandant 		{ get; set; }
		/// <summary>
		/// Rechnungen exposes its own Referenznummern list through
		/// ISupportReferenceNumbers.Numbers. This list collects the numbers that use this kind.
		/// </summary>
		[DataMember]									public virtual List<Referenznummern> Referenznummern 		{ get; set; }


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
