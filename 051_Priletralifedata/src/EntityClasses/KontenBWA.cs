/*
 * Groups KontenBWAEintraege rows under a named set for one Wirtschaftsjahre record. Each entry
 * points back to the set through BWAID and BWA.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Konten BWA
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class KontenBWA : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten
        {
          /// <summary>
          /// Eintraege starts empty, so entries can be added right after construction.
          /// </summary>
          public KontenBWA()
          {
			Eintraege = new List<Priletra.life.data.EntityClasses.KontenBWAEintraege>();
			#region UserCode
                        #endregion
          }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Bezeichnung { get; set; }		

		/// <summary>
		/// Spelled WirtschaftsjahreID here, while Konten uses WirtschaftsjahrID; both are required
		/// ints.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int WirtschaftsjahreID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public TechDatenType TechDaten { get; set; }		

		/// <summary>
		/// IsReference=true lets this list and each entry's BWA back-reference serialize without
		/// endless recursion.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<KontenBWAEintraege> Eintraege { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Wirtschaftsjahre Wirtschaftsjahre { get; set; }
			#region UserCode
                #endregion
	}
}
