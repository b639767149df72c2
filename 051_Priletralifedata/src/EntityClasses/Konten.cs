/*
 * Describes one account entry for a given Wirtschaftsjahre record, with its number, label, type
 * codes and an optional Steuerarten link. It serializes with preserved references, carries
 * TechDaten, and lists related AufträgeKosten entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Konten
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class Konten : CommonEntityBase, Priletra.life.data.EntityClasses.ISupportTechDaten, Priletra.life.data.EntityClasses.IImportable
        {
          /// <summary>
          /// The collection property is named AufträgeLeistungen but holds AufträgeKosten items; it
          /// starts empty here.
          /// </summary>
          public Konten()
          {
			AufträgeLeistungen = new List<Priletra.life.data.EntityClasses.AufträgeKosten>();
			#region UserCode
                        #endregion
          }

		[NotMapped]	
		public string ImportName { get { return "Kontenrahmen"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Finanzen"; } }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		/// <summary>
		/// Required, so every row carries a Wirtschaftsjahr value, which reads as 0 if unset.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int WirtschaftsjahrID { get; set; }		

		/// <summary>
		/// Konto is a plain int, so an account number cannot keep leading zeros.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int Konto { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Beschriftung { get; set; }		

		/// <summary>
		/// IndividuelleBeschriftung is a separate flag; this class does not change it when
		/// Beschriftung is set.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public bool IndividuelleBeschriftung { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Zusatzfunktion { get; set; }		

		/// <summary>
		/// Kontoart, HFTyp, Funktion and FE are integer codes whose values are read outside this
		/// class. Funktion and FE are nullable.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int Kontoart { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string BUSchluessel { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int HFTyp { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? Funktion { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? FE { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Kontenzweck { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public TechDatenType TechDaten { get; set; }		

		/// <summary>
		/// Nullable, so an account may have no Steuerart, and the Steuerart navigation is then
		/// null.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int? SteuerartID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public virtual List<AufträgeKosten> AufträgeLeistungen { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Steuerarten Steuerart { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Wirtschaftsjahre Wirtschaftsjahr { get; set; }
			#region UserCode
                #endregion
	}
}
