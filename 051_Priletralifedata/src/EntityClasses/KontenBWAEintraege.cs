/*
 * Stores one numbered line of a KontenBWA set, with a label, optional Von/Bis pairs for accounts
 * and entries, an SH code and a Funktion value.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Konten BWA (Einträge)
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class KontenBWAEintraege : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten
        {
          public KontenBWAEintraege()
          {
			#region UserCode
                        #endregion
          }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		/// <summary>
		/// The required BWAID places every entry under a KontenBWA. BWA is the navigation to that
		/// owner, whose Eintraege list holds this row.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int BWAID { get; set; }		

		/// <summary>
		/// EintragNr is a plain int; nothing here keeps it unique within a set.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int EintragNr { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Beschriftung { get; set; }		

		/// <summary>
		/// KontoVon and KontoBis are independent nullable ints, so either may be null, and nothing
		/// here requires KontoVon to be at most KontoBis. EintragVon and EintragBis below follow
		/// the same pattern.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? KontoVon { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? KontoBis { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string SH { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int Funktion { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? EintragVon { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? EintragBis { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public TechDatenType TechDaten { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual KontenBWA BWA { get; set; }
			#region UserCode
                #endregion
	}
}
