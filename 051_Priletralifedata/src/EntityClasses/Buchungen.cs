/*
 * Models one posted booking inside a Buchungsstapel and for one Wirtschaftsjahre record. Its
 * amount, accounts, date and key are typed, unlike the all-string export rows. Optional links join
 * it to a Beleg document through BelegID, and to a person, a company and a HerkunftID; each is
 * nullable, so a booking can stand without them. TechDaten comes with ISupportTechDaten, and the
 * base constructor fills it if its type derives from CommonValueTypeBase.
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
	
    public class Buchungen : CommonEntityBase,  ISupportTechDaten
    {
        public Buchungen()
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
        public Int32 BuchungsstapelID
        {
            get;
            set;
        }

        [DataMember]
		public string WKZ
        {
			get;
			set;
        }

        /// <summary>
        /// Null means no amount was set, which is different from an amount of 0.
        /// </summary>
        [DataMember]
        public Double? Umsatz
        {
            get;
            set;
        }

        /// <summary>
        /// SH is kept as free text, and nothing here limits it to particular markers.
        /// </summary>
        [DataMember]
		public string SH
        {
			get;
			set;
        }

        /// <summary>
        /// Gegenkonto and Konto are nullable Int32 account numbers. They cannot hold numbers above
        /// 2,147,483,647 or keep leading zeros, unlike the string fields of the export rows.
        /// </summary>
        [DataMember]
        public Int32? Gegenkonto
        {
            get;
            set;
        }

        [DataMember]
        public Int32? Konto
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
        public DateTime? Datum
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

        /// <summary>
        /// Herkunft is a required Int32 code, and HerkunftID is an optional id next to it. The two
        /// are independent fields.
        /// </summary>
        [DataMember]
        public Int32 Herkunft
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
        public TechDatenType TechDaten
        {
            get;
            set;
        }

        [DataMember]
        public Int32 WirtschaftsjahrID
        {
            get;
            set;
        }

        /// <summary>
        /// WKZBasisFaktor is non-nullable, so a new booking carries 0 until it is set.
        /// </summary>
        [DataMember]
        public Int32 WKZBasisFaktor
        {
            get;
            set;
        }

        [DataMember]
        public Int32? Buchungsschlüssel
        {
            get;
            set;
        }

        [DataMember]
        public Int32? BelegID
        {
            get;
            set;
        }

        [DataMember]
        public Int32? HerkunftID
        {
            get;
            set;
        }

        [DataMember]
        public Int32? PersonID
        {
            get;
            set;
        }

        [DataMember]
        public Int32? FirmaID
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
        /// Beleg pairs with BelegID. The Dokumente side lists the same bookings in its Buchungen
        /// collection.
        /// </summary>
        [DataMember]
        [Browsable(false)]
        public virtual Dokumente Beleg
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual FirmenBase Firma
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual PersonenBase Person
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual Buchungsstapel Buchungsstapel
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual Wirtschaftsjahre Wirtschaftsjahr
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
