/*
 * Holds one Jobnetzwerk record per row. It carries flags and dates for activation, deactivation
 * and automatic deactivation, the ids of the people involved, and its own list of JobnetzwerkLog
 * entries. The record belongs to one Teilnahmeverlauf through the required TeilnahmeverlaufID and
 * the matching navigation property.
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
        /// Teilnahmeverlauf JobNetzwerk}
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class Jobnetzwerk : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten
        {
          /// <summary>
          /// Starts Log as an empty list, so a new record can take entries at once without a null
          /// check. The setter can still replace the list with null.
          /// </summary>
          public Jobnetzwerk()
          {
			this.Log = new List<Priletra.life.data.EntityClasses.JobnetzwerkLog>();
          }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		/// <summary>
		/// JnwAktiv is not tied to the dates below. Setting it leaves Aktivierungsdatum and
		/// Deaktivierungsdatum unchanged, so callers must keep the flag and the dates in step
		/// themselves.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool JnwAktiv { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? OnlineStatus { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public DateTime? Aktivierungsdatum { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string AktiviertDurch { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public DateTime? Deaktivierungsdatum { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string DeaktiviertDurch { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public bool AutoDeaktivierung { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public DateTime? AutoDeaktivierungsdatum { get; set; }		

		/// <summary>
		/// Three key types sit side by side here: BewerberID is a string, VermittlerID a nullable
		/// Guid and UserID a nullable int. JobnetzwerkLog repeats the first two with the same
		/// types.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public string BewerberID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public Guid? VermittlerID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? UserID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int TeilnahmeverlaufID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int Modus { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public bool EveLiegtVor { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string EveBelehrung { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public DateTime? EveDatum { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public TechDatenType TechDaten { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public virtual List<JobnetzwerkLog> Log { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Teilnahmeverlauf Teilnahmeverlauf { get; set; }

	}
}
