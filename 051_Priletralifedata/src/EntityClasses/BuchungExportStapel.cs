/*
 * Represents one export batch and owns three kinds of rows, Buchungen, Personenkonten and
 * Sachkonten, each in its own list. Every item in those lists points back through StapelID and
 * Stapel. The batch belongs to one Mandanten record through the non-nullable MandantID, which
 * matches its ISupportClientReference<Int32>. The Ist flags, Format and the Gesendet fields
 * describe the batch, and nothing in this class keeps them consistent with the lists or with each
 * other.
 */
using System.Runtime.Serialization;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace Priletra.life.data.EntityClasses
{
	[Serializable]
	[DataContract(IsReference = true)]
	
    public class BuchungExportStapel : CommonEntityBase, ISupportClientReference, ISupportClientReference<Int32>
    {
        /// <summary>
        /// Child lists start empty, so rows can be added to a new batch right away without a null
        /// check.
        /// </summary>
        public BuchungExportStapel()
        {
            this.Buchungen = new List<BuchungExportBuchungen>();
            this.Personenkonten = new List<BuchungExportPersonenkonten>();
            this.Sachkonten = new List<BuchungExportSachkonten>();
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
        public Int32 MandantID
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
        public DateTime Datum
        {
            get;
            set;
        }

        /// <summary>
        /// Format is a plain Int32, and its allowed values are not checked here.
        /// </summary>
        [DataMember]
        public Int32 Format
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IstBuchungen
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IstDebitoren
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IstKreditoren
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IstSachkonten
        {
            get;
            set;
        }

        [DataMember]
        public Boolean Gesendet
        {
            get;
            set;
        }

        /// <summary>
        /// Stays null until a send time is recorded. Gesendet is a separate flag and is set
        /// independently of this value.
        /// </summary>
        [DataMember]
        public DateTime? GesendetAm
        {
            get;
            set;
        }

        [DataMember]
		public string GesendetAn
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        [Browsable(false)]
        public virtual Mandanten Mandant
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<BuchungExportBuchungen> Buchungen
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<BuchungExportPersonenkonten> Personenkonten
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<BuchungExportSachkonten> Sachkonten
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
