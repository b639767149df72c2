/*
 * Records one payment against an invoice: amount, date, a Zahlungsweise code, remarks, TechDaten
 * and an optional link to a BankverbindungenUmsätze entry. The required RechnungID and the
 * Rechnung navigation tie the payment back to Rechnungen, whose Zahlungen list holds these
 * objects. ImportName and ImportCategory mark the class for IImportable under Finanzen. The class
 * has no collections, so its constructor sets nothing.
 */
namespace Priletra.life.data.EntityClasses
{
    // RechnungenZahlungen
    // in Model: NO
    // with IUnitOfWork: NO

    // #####################################################################################
    //@entity_code
    #region entity code

    using System;
	using System.ComponentModel;
	using System.ComponentModel.DataAnnotations;
	using System.ComponentModel.DataAnnotations.Schema;
	using System.Runtime.Serialization;
    using Microsoft.Extensions.DependencyInjection;

    
    
    
    
    
    
    using Priletra.life.data.ValueTypeClasses;
    
    

        //@entity_interface_implementation
        #region Interfacerealisierung
        //@end_entity_interface_implementation

    [Serializable]
    [DataContract(IsReference = true)]
    //@entity_class
    public class RechnungenZahlungen : CommonEntityBase, ISupportTechDaten, IImportable
    {
        //@createlazyvars
        public RechnungenZahlungen() {

        }
        // Field's declarations
		//@prim_property			property_type_name			property_name					prop_info
		[NotMapped]										public string 						ImportName 						{ get { return "Rechnungen (Zahlungen)"; } }
		[NotMapped]										public string 						ImportCategory 					{ get { return "Finanzen"; } }
		[DataMember] [Key] public int 							ID 								{ get; set; } 
		[DataMember]										public int 							RechnungID 						{ get; set; } 
		/// <summary>
		/// Betrag is a decimal with no range check here, so zero or negative amounts are accepted
		/// exactly as set.
		/// </summary>
		[DataMember]										public decimal 						Betrag 							{ get; set; } 
		/// <summary>
		/// Datum is a non-nullable DateTime, so an unset payment carries DateTime.MinValue rather
		/// than null.
		/// </summary>
		[DataMember]										public DateTime 					Datum 							{ get; set; } 
		[DataMember]										public string 						Bemerkungen 					{ get; set; } 
		/// <summary>
		/// Zahlungsweise is a plain int code, stored here separately from the Zahlungsweise on
		/// RechnungenZahlungsbedingungen.
		/// </summary>
		[DataMember]										public int 							Zahlungsweise 					{ get; set; } 
		[DataMember]										public ValueTypeClasses.TechDatenType TechDaten 					{ get; set; } 
		/// <summary>
		/// KontoumsatzID is nullable, so a payment may exist without any bank turnover. Kontoumsatz
		/// below is the matching navigation.
		/// </summary>
		[DataMember]										public int? 						KontoumsatzID 					{ get; set; } 


		//@foreignkey_property   foreign_entity_name       property_name						fk_info
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.BankverbindungenUmsätze Kontoumsatz 		{ get; set; }
		[DataMember] [System.ComponentModel.Browsable(false)]
		public virtual Priletra.life.data.EntityClasses.Rechnungen Rechnung 		{ get; set; }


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
