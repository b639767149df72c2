/*
 * Serves as the link row between Kontaktefilter and Kontakte. Each instance ties one category to
 * one contact, so a contact can sit in many categories and a category can hold many contacts.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Priletra.life.data.EntityClasses
{
        /// <summary>
        /// Kontakte (Kontaktefilter Reg)
        /// </summary>
        [System.Serializable]
        [System.Runtime.Serialization.DataContract(IsReference=true)]
	public class KontaktefilterReg : CommonEntityBase, Priletra.life.data.EntityClasses.IImportable
        {
          public KontaktefilterReg()
          {
			#region UserCode
                        #endregion
          }

		[NotMapped]	
		public string ImportName { get { return "Adressbücher (Kontakte-Links)"; } }

		[NotMapped]	
		public string ImportCategory { get { return "Organisation"; } }

		[Key]
		[System.Runtime.Serialization.DataMember]
		public int ID { get; set; }		

		/// <summary>
		/// Both ids are required ints paired with the Kategorie and Kontakt navigations. Nothing in
		/// this class stops the same pair from being stored twice.
		/// </summary>
		[System.Runtime.Serialization.DataMember]
		public int KategorieID { get; set; }		

		[System.Runtime.Serialization.DataMember]
		public int KontaktID { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Kontaktefilter Kategorie { get; set; }

		[System.Runtime.Serialization.DataMember]
		[Browsable(false)]
		public virtual Kontakte Kontakt { get; set; }
			#region UserCode
                #endregion
	}
}
