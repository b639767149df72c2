/*
 * Defines a category of contacts on FilterCategoriesBase. Contacts join it through
 * KontaktefilterReg rows, and it also lists Zustaendigkeiten records.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kontakte (Kontaktefilter)
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class Kontaktefilter : Priletra.life.data.EntityClasses.FilterCategoriesBase, Priletra.life.data.EntityClasses.IImportable
        {
          /// <summary>
          /// Both lists start empty, so a new category can take members without a null check.
          /// </summary>
          public Kontaktefilter()
          {
			this.Kontakte = new List<Priletra.life.data.EntityClasses.KontaktefilterReg>();
			this.Zustaendigkeiten = new List<Priletra.life.data.EntityClasses.Zustaendigkeiten>();
			#region UserCode
                        #endregion
          }

		/// <summary>
		/// The import label is a fixed string, not the class name. NotMapped keeps these two
		/// properties out of the table.
		/// </summary>
		[NotMapped]	
		public string ImportName { get { return "Adressbücher"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Organisation"; } }

		[System.Runtime.Serialization.DataMember]
		public virtual List<KontaktefilterReg> Kontakte { get; set; }

		[System.Runtime.Serialization.DataMember]
		public virtual List<Zustaendigkeiten> Zustaendigkeiten { get; set; }
			#region UserCode
                #endregion
	}
}
