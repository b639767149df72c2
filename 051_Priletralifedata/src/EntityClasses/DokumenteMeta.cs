/*
 * Describes one stored version of a document's content: version number, work-area location fields,
 * checksum, plain and compressed size, and TechDaten. It belongs to a Dokumente record through
 * DokumentID and links to its bytes in a separate DokumenteDaten entity.
 */
using Priletra.life.data.ValueTypeClasses;
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class DokumenteMeta : CommonEntityBase,  ISupportTechDaten
    {
        public DokumenteMeta()
        {
        }

        #region Primitive Properties

        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        /// <summary>
        /// Version is non-nullable and starts at 0 on a new instance.
        /// </summary>
        [DataMember]
        public Int32 Version
        {
            get;
            set;
        }

        /// <summary>
        /// The five Arbeitsbereich strings are stored separately and are not joined or checked
        /// here.
        /// </summary>
        [DataMember]
		public string ArbeitsbereichDomain
        {
			get;
			set;
        }

        [DataMember]
		public string ArbeitsbereichFilename
        {
			get;
			set;
        }

        [DataMember]
		public string ArbeitsbereichHost
        {
			get;
			set;
        }

        [DataMember]
		public string ArbeitsbereichPath
        {
			get;
			set;
        }

        [DataMember]
		public string ArbeitsbereichUsername
        {
			get;
			set;
        }

        [DataMember]
        public Int32 CRCwert
        {
            get;
            set;
        }

        /// <summary>
        /// Groesse and GroesseCompressed are Int32, which caps each at 2,147,483,647.
        /// </summary>
        [DataMember]
        public Int32 Groesse
        {
            get;
            set;
        }

        [DataMember]
        public Int32 GroesseCompressed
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

        [DataMember]
        public Int32 DokumentID
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual Dokumente Dokument
        {
            get;
            set;
        }
        /// <summary>
        /// Daten is the navigation to the bytes, and there is no DatenID property here.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual DokumenteDaten Daten
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
