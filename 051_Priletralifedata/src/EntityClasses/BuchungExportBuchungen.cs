/*
 * Holds one booking line of an export batch as a data-contract entity. Every business field is a
 * string, unlike the typed Buchungen entity, so values are kept exactly as assigned and nothing is
 * parsed here. Each row belongs to one BuchungExportStapel through StapelID and the Stapel
 * navigation. The batch holds these rows in its Buchungen list.
 */
using System.Runtime.Serialization;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	/// <summary>
	/// IsReference = true makes the data-contract serializer write a shared object once and refer
	/// back to it afterwards. The Stapel back-reference needs this, or serializing a batch and its
	/// rows would loop.
	/// </summary>
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class BuchungExportBuchungen : CommonEntityBase
    {
        public BuchungExportBuchungen()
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

        [DataMember]
		public string SHKennzeichnungen
        {
			get;
			set;
        }

        [DataMember]
		public string Umsatz
        {
			get;
			set;
        }

        [DataMember]
		public string BUSchluessel
        {
			get;
			set;
        }

        [DataMember]
		public string Gegenkonto
        {
			get;
			set;
        }

        [DataMember]
		public string Belegfeld1
        {
			get;
			set;
        }

        [DataMember]
		public string Belegfeld2
        {
			get;
			set;
        }

        [DataMember]
		public string Datum
        {
			get;
			set;
        }

        [DataMember]
		public string Konto
        {
			get;
			set;
        }

        [DataMember]
		public string Skonto
        {
			get;
			set;
        }

        [DataMember]
		public string Buchungstext
        {
			get;
			set;
        }

        [DataMember]
		public string Waehrungskennung
        {
			get;
			set;
        }

        [DataMember]
		public string Kostenstelle
        {
			get;
			set;
        }

        [DataMember]
		public string Kostenträger
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        /// <summary>
        /// Virtual, so a derived proxy may override it. Browsable(false) hides it from
        /// property-grid style editors.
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
