/*
 * Stores one invoicing configuration value: a string Wert tagged with a Mandant, a Rechnungsart
 * code and a KonfigArt code. The class holds no collections and no logic, so how Wert is
 * interpreted is left to the code that reads it.
 */
namespace Priletra.life.data.EntityClasses
{
    // Rechnungskonfig
    // in Model: NO
    // with IUnitOfWork: NO

    // #####################################################################################
    //@entity_code
    #region entity code

    using System;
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
    public class Rechnungskonfig : CommonEntityBase, ISupportTechDaten, ISupportClientReference<System.Int32>
    {
        //@createlazyvars
        public Rechnungskonfig() {
        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		/// <summary>
		/// MandantID is a required int, matching ISupportClientReference&lt;System.Int32&gt;,
		/// unlike the optional Mandant on Referenznummerarten.
		/// </summary>
		[DataMember]										public int 							MandantID 						{ get; set; } 
		[DataMember]										public int 							Rechnungsart 					{ get; set; } 
		[DataMember]										public int 							KonfigArt 						{ get; set; } 
		/// <summary>
		/// Wert is kept as a raw string regardless of KonfigArt, so callers must parse it
		/// themselves.
		/// </summary>
		[DataMember]										public string 						Wert 							{ get; set; } 
		/// <summary>
		/// TechDaten satisfies ISupportTechDaten like the other entities in this group.
		/// </summary>
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Mandanten Mandant 		{ get; set; }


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
