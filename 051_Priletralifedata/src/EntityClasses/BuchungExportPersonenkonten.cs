/*
 * Stores one account record of an export batch: number, two name lines, short name, street,
 * postcode and place, all as strings. Rows hang off a BuchungExportStapel through StapelID and the
 * Stapel navigation, and the batch lists them in Personenkonten.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class BuchungExportPersonenkonten : CommonEntityBase
    {
        public BuchungExportPersonenkonten()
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
        public Int32 StapelID
        {
            get;
            set;
        }

        /// <summary>
        /// Kontonummer is text, so leading zeros and non-digit characters survive as assigned.
        /// </summary>
        [DataMember]
		public string Kontonummer
        {
			get;
			set;
        }

        [DataMember]
		public string Name1
        {
			get;
			set;
        }

        [DataMember]
		public string Name2
        {
			get;
			set;
        }

        [DataMember]
		public string Kurzbezeichnung
        {
			get;
			set;
        }

        [DataMember]
		public string Strasse
        {
			get;
			set;
        }

        [DataMember]
		public string PLZ
        {
			get;
			set;
        }

        [DataMember]
		public string Ort
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        /// <summary>
        /// Points back to the batch. Together with the batch's list this forms a cycle, which the
        /// reference-preserving data contract handles.
        /// </summary>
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
