/*
 * Groups invoices under a named template series for one Mandant. It stores Bezeichnung, Serientyp,
 * remarks, a Vorgangsart code and the time of the last run, and lists the Rechnungen that point to
 * the group. The class only carries data, so nothing here sets LetzteAusführung or fills
 * Rechnungen beyond the empty list.
 */
namespace Priletra.life.data.EntityClasses
{
    // RechnungsvorlageGruppen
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
    public class RechnungsvorlageGruppen : CommonEntityBase, ISupportTechDaten, ISupportClientReference<System.Int32>
    {
        //@createlazyvars
        public RechnungsvorlageGruppen() {
			// Rechnungen starts as an empty list so invoices can be attached to a new group
			// without null checks.
			this.Rechnungen = new List<Rechnungen>();

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		[DataMember]										public string 						Bezeichnung 					{ get; set; } 
		/// <summary>
		/// Serientyp is a free string with no check here.
		/// </summary>
		[DataMember]										public string 						Serientyp 						{ get; set; } 
		[DataMember]										public string 						Bemerkungen 					{ get; set; } 
		/// <summary>
		/// LetzteAusführung is nullable, so a group that has never run can be told apart from one
		/// with a date.
		/// </summary>
		[DataMember]										public DateTime? 					LetzteAusführung 				{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		/// <summary>
		/// MandantID is a required int for ISupportClientReference&lt;System.Int32&gt;.
		/// </summary>
		[DataMember]										public int 							MandantID 						{ get; set; } 
		[DataMember]										public int 							Vorgangsart 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Mandanten Mandant 		{ get; set; }
		/// <summary>
		/// Rechnungen.VorlageGruppeID is nullable, so invoices may exist outside any group, and
		/// only those that reference this group belong in this list.
		/// </summary>
		[DataMember]									public virtual List<Rechnungen> Rechnungen 		{ get; set; }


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
