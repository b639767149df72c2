/*
 * Records a conversation note about a company, with a time span, topic and text. It builds on
 * EntryBase and is importable under fixed labels.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kontakte (Gesprächsnotizen)
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class KontakteGesprächsnotizen : EntryBase, Priletra.life.data.EntityClasses.IImportable
        {
          public KontakteGesprächsnotizen()
          {
			#region UserCode
                        #endregion
          }

		[NotMapped]	
		public string ImportName { get { return "Kontakte (Gesprächsnotizen)"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Organisation"; } }

		/// <summary>
		/// Zeitraum holds its span as one ZeitraumType value rather than as separate date fields.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public ZeitraumType Zeitraum { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Inhalt { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public string Thema { get; set; }		

		/// <summary>
		/// FirmaID is required while PersonID is nullable, so every note names a company and may
		/// name a person.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int FirmaID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int? PersonID { get; set; }

		/// <summary>
		/// Typed by the base classes FirmenBase and PersonenBase, so the note can point at any
		/// derived type, such as Kontakte or KontakteAnsprechpartner.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual FirmenBase Firma { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual PersonenBase Person { get; set; }
			#region UserCode
                #endregion
	}
}
