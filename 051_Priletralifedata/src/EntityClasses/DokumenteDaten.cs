/*
 * Holds a document's raw bytes in Daten as a separate entity. It is reached from
 * DokumenteMeta.Daten and links back through Metadaten.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class DokumenteDaten : CommonEntityBase
    {
        public DokumenteDaten()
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

        [DataMember]
        public byte[] Daten
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        /// <summary>
        /// This class has no foreign-key property for Metadaten; only ID and the navigation tie the
        /// two together.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual DokumenteMeta Metadaten
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
