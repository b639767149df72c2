/*
 * Stores one picture for a Produkte record. ProduktID and the Produkt property link it to its
 * product, PictureData holds the raw bytes, Text holds a string and TechDaten holds the technical
 * data shared with the other ISupportTechDaten classes.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

using System.ComponentModel;

namespace Priletra.life.data.EntityClasses
{
    [Serializable]
    [DataContract(IsReference=true)]
    public class Produktbilder : CommonEntityBase, ISupportTechDaten
    {
		public Produktbilder()
        {
        }
    
        #region Class Property Declarations
		/// <summary>Gibt die ID an.</summary>
		[DataMember]
		[Key]
		public int ID { get; set; }
		/// <summary>
		/// ProduktID is non-nullable, so each picture carries a product key, 0 if never assigned.
		/// </summary>
		[DataMember]
		public System.Int32 ProduktID { get; set; }
		/// <summary>
		/// PictureData is a [DataMember], so every serialized or transferred instance carries the
		/// full byte array; null means no picture data.
		/// </summary>
		[DataMember]
		public System.Byte[] PictureData { get; set; }

		[DataMember]
		public System.String Text { get; set; }

		[DataMember]
		public TechDatenType TechDaten { get; set; }




        #region 1:1 related Entities
        /// <summary>Maps relationship Produkt-->(_child)Produktbilder(relations), where Produktbilder is the child side. This reference is a simple reference entity.</summary>
		[DataMember]
		[Browsable(false)]
		public virtual Produkte Produkt { get; set; }

        #endregion
		#endregion
	}
}
