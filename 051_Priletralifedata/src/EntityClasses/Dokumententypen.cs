/*
 * Defines a document type for one Mandanten record. It holds a label, the accepted file extensions
 * as one string, an optional icon number and TechDaten, plus the list of Dokumente of this type.
 */
using Priletra.life.data.ValueTypeClasses;
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class Dokumententypen : CommonEntityBase,  ISupportTechDaten
    {
        public Dokumententypen()
        {
            // Starts empty, so documents can be added to a new type without a null check.
            this.Dokumente = new List<Dokumente>();
        }

        #region Primitive Properties

        /// <summary>
        /// The key is spelled Id and the client key MandantenId, unlike ID and MandantID in most
        /// entities here. Code that finds properties by name must use this spelling.
        /// </summary>
        [DataMember]
        [Key]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public Int32 MandantenId
        {
            get;
            set;
        }

        [DataMember]
		public string Bezeichnung
        {
			get;
			set;
        }

        [DataMember]
		public string Dateierweiterungen
        {
			get;
			set;
        }

        [DataMember]
        public Int32? Icon
        {
            get;
            set;
        }

        [DataMember]
        public TechDatenType TechDaten
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        public virtual List<Dokumente> Dokumente
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual Mandanten Mandant
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
