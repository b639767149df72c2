/*
 * Represents a contact person built on PersonenBase who belongs to one Kontakte organisation
 * through KontakteId and the Kontakt navigation. It exposes lists of Akquise, Teilnahmeverlauf,
 * AuftraegeDebitoren, Berufsdaten and Praktika records, and carries fixed import labels.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kontakte (Ansprechpartner)
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class KontakteAnsprechpartner : Priletra.life.data.EntityClasses.PersonenBase, Priletra.life.data.EntityClasses.IImportable
        {
          /// <summary>
          /// Seven collections start empty, so a new person can collect related items right away. A
          /// property left out of this list would start as null.
          /// </summary>
          public KontakteAnsprechpartner()
          {
			this.Akquise = new List<Priletra.life.data.EntityClasses.Akquise>();
			this.TeilnahmeverlaufBetreuung = new List<Priletra.life.data.EntityClasses.Teilnahmeverlauf>();
			this.Teilnahmeverlauf = new List<Priletra.life.data.EntityClasses.Teilnahmeverlauf>();
			this.AuftraegeDebitoren = new List<Priletra.life.data.EntityClasses.AuftraegeDebitoren>();
			this.BerufsdatenAusbildungen = new List<Priletra.life.data.EntityClasses.BerufsdatenAusbildungen>();
			this.BerufsdatenWerdegang = new List<Priletra.life.data.EntityClasses.BerufsdatenWerdegang>();
			this.Praktika = new List<Priletra.life.data.EntityClasses.Praktika>();
			#region UserCode
                        #endregion
          }

		/// <summary>
		/// ImportName puts the parent name in parentheses, and ImportCategory is shared with
		/// Kontakte. NotMapped keeps both off the table.
		/// </summary>
		[NotMapped]	
		public string ImportName { get { return "Kontakte (Ansprechpartner)"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Organisation"; } }

		/// <summary>
		/// A required int naming the owning Kontakte, so every person carries a parent value. It
		/// reads as 0 when unset.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int KontakteId { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public virtual List<Akquise> Akquise { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Kontakte Kontakt { get; set; }

		/// <summary>
		/// TeilnahmeverlaufBetreuung and Teilnahmeverlauf both hold Teilnahmeverlauf items but are
		/// separate lists. Kontakte has its own TeilnahmeverlaufBetreuung list of the same type.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public virtual List<Teilnahmeverlauf> TeilnahmeverlaufBetreuung { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Teilnahmeverlauf> Teilnahmeverlauf { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<AuftraegeDebitoren> AuftraegeDebitoren { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<BerufsdatenAusbildungen> BerufsdatenAusbildungen { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<BerufsdatenWerdegang> BerufsdatenWerdegang { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Praktika> Praktika { get; set; }
			#region UserCode
                #endregion
	}
}
