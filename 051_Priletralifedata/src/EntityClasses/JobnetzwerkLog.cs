/*
 * Stores one logged action for a Jobnetzwerk record, with free text, the ids involved and a
 * timestamp, plus a navigation property back to its owner.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Teilnahmeverlauf JobNetzwerk (Log)}
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class JobnetzwerkLog : CommonEntityBase
        {
          public JobnetzwerkLog()
          {
          }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int JobnetzwerkTeilnehmerID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Aktion { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Zusatzinfos { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public Guid? VermittlerID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string BewerberID { get; set; }		

		/// <summary>
		/// Datum is not nullable, so a log row created without setting it carries
		/// default(DateTime), which is 0001-01-01 00:00:00.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public DateTime Datum { get; set; }

		/// <summary>
		/// Pairs with Jobnetzwerk.Log. IsReference=true lets the serializer write this
		/// back-reference without looping through the cycle.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Jobnetzwerk Jobnetzwerk { get; set; }

	}
}
