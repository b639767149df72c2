/*
 * Entity that holds one cost entry, with date, text, amount, count and keys to related records,
 * plus technical data through ISupportTechDaten. Scalar key properties sit beside virtual
 * navigation properties for the same relations, and all are marked DataMember so serialization
 * carries both.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations.Schema;

using Priletra.life.data.ValueTypeClasses;



namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// IsReference = true makes DataContractSerializer keep object identity, so shared or
	/// back-pointing navigation objects are written once instead of duplicated or looped.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	public class AufträgeKosten: CommonEntityBase, ISupportTechDaten
	{
		public AufträgeKosten() { }

		[DataMember]
		[Key]
		public int ID { get; set; }

		[DataMember]
		public int AuftraegeID { get; set; } 
		
		/// <summary>
		/// ForeignKey("Abschnitt") binds this nullable key to the Abschnitt navigation property;
		/// null means no related AuftraegeStufen record.
		/// </summary>
		[DataMember]
		[ForeignKey("Abschnitt")]
		public int? AbschnittID { get; set; } 
		
		[DataMember]
		public int LfdNr { get; set; } 
		
		[DataMember]
		public DateTime Datum { get; set; } 
		
		[DataMember]
		[MaxLength(200)]
		public string Buchungstext { get; set; } 
		
		[DataMember]
		public string Bemerkungen { get; set; } 
		
		[DataMember]
		public double Betrag { get; set; } 
		
		[DataMember]
		public double Anzahl { get; set; } 
		
		[DataMember]
		public int DebitorID { get; set; } 
		
		[DataMember]
		public int? KontoID { get; set; } 
		
		[DataMember]
		public int? SteuerartID { get; set; } 

		[DataMember]
		public TechDatenType TechDaten { get; set; }

		// Navigation properties
        #region Navigation properties

        [DataMember]
        [Browsable(false)]
        public virtual Auftraege Auftrag { get; set; } 

        /// <summary>
        /// Browsable(false) hides navigation properties from property grids, while DataMember still
        /// serializes them.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual AuftraegeStufen Abschnitt { get; set; } 

        [DataMember]
        [Browsable(false)]
        public virtual AuftraegeDebitoren Debitor { get; set; } 

        [DataMember]
        [Browsable(false)]
        public virtual Konten Konto { get; set; } 

        [DataMember]
        [Browsable(false)]
        public virtual Steuerarten Steuerart { get; set; } 
        #endregion
	}
}
