/*
 * Stores one account entry of an export batch: Kontonummer and Kontobeschriftung, both strings.
 * Each entry is tied to a BuchungExportStapel by StapelID and Stapel, and the batch holds these
 * rows in Sachkonten.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class BuchungExportSachkonten : CommonEntityBase
    {
        public BuchungExportSachkonten()
        {
        }

        #region Primitive Properties

        /// <summary>
        /// The row has its own key, separate from StapelID, so one batch can hold many account
        /// entries.
        /// </summary>
        [DataMember]
        [Key]
        public Int32 ID
        {
            get;
            set;
        }

        [DataMember]
        public Int32 StapelID
        {
            get;
            set;
        }

        [DataMember]
		public string Kontonummer
        {
			get;
			set;
        }

        [DataMember]
		public string Kontobeschriftung
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual BuchungExportStapel Stapel
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
