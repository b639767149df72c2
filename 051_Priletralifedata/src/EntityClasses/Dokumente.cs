/*
 * Represents a stored document record: label, status code and text, type and path references, an
 * optional link id with a link type, tags and a description. Many other entities point at a
 * document, and each such relation appears here as its own list. From a document you can therefore
 * navigate to its Transaktionen, Ereignisse, Teilnehmerprofil, DokumenteMeta,
 * BankverbindungenUmsätze, Buchungen, Export, Berichte and Beurteilungen rows. The base
 * constructor fills TechDaten if its type derives from CommonValueTypeBase.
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
	
    public class Dokumente : CommonEntityBase,  ISupportTechDaten
    {
        /// <summary>
        /// All eleven lists start empty, so a new document can collect related rows without null
        /// checks.
        /// </summary>
        public Dokumente()
        {
            this.Transaktionen = new List<Transaktionen>();
            this.TransaktionenAnwort = new List<Transaktionen>();
            this.Ereignis = new List<Ereignisse>();
            this.EreignisseAnlagen = new List<EreignisseAnlagen>();
            this.Teilnehmerprofil = new List<Teilnehmerprofil>();
            this.Metadaten = new List<DokumenteMeta>();
            this.BankverbindungenUmsätze = new List<BankverbindungenUmsätze>();
            this.Buchungen = new List<Buchungen>();
            this.Export = new List<Export>();
            this.Berichte = new List<Berichte>();
            this.Beurteilung = new List<Beurteilungen>();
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
		public string Bezeichnung
        {
			get;
			set;
        }

        /// <summary>
        /// Status is a raw Int32 next to a free StatusText, and nothing here keeps the two in step.
        /// </summary>
        [DataMember]
        public Int32 Status
        {
            get;
            set;
        }

        [DataMember]
		public string StatusText
        {
			get;
			set;
        }

        /// <summary>
        /// DokumententypId and PfadId are required Int32 keys matching the Dokumententyp and Pfad
        /// navigations. A new instance holds 0 in both until they are assigned.
        /// </summary>
        [DataMember]
        public Int32 DokumententypId
        {
            get;
            set;
        }

        [DataMember]
        public Int32 PfadId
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

        /// <summary>
        /// LinkID is a nullable Int64, wider than the Int32 keys used elsewhere, and is paired with
        /// LinkType. No navigation property follows from them here.
        /// </summary>
        [DataMember]
        public Int64? LinkID
        {
            get;
            set;
        }

        [DataMember]
        public Raldero.Types.Enums.DocumentLinkType LinkType
        {
            get;
            set;
        }

        /// <summary>
        /// Tags is one string, not a collection.
        /// </summary>
        [DataMember]
		public string Tags
        {
			get;
			set;
        }

        [DataMember]
		public string Beschreibung
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        public virtual List<Transaktionen> Transaktionen
        {
            get;
            set;
        }
        /// <summary>
        /// This is a second list of the same Transaktionen type, so the mapping must tell this
        /// relation apart from the Transaktionen list above.
        /// </summary>
        [DataMember]
        public virtual List<Transaktionen> TransaktionenAnwort
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Ereignisse> Ereignis
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<EreignisseAnlagen> EreignisseAnlagen
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Teilnehmerprofil> Teilnehmerprofil
        {
            get;
            set;
        }
        /// <summary>
        /// Metadaten holds the DokumenteMeta rows whose DokumentID points here, and each of them
        /// carries a Version number.
        /// </summary>
        [DataMember]
        public virtual List<DokumenteMeta> Metadaten
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual Dokumententypen Dokumententyp
        {
            get;
            set;
        }
        [DataMember]
        [Browsable(false)]
        public virtual DokumentPfade Pfad
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<BankverbindungenUmsätze> BankverbindungenUmsätze
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Buchungen> Buchungen
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Export> Export
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Berichte> Berichte
        {
            get;
            set;
        }
        [DataMember]
        public virtual List<Beurteilungen> Beurteilung
        {
            get;
            set;
        }

        #endregion //Navigation Properties
        #region Custom Code
        #endregion //Custom Code
    }

}
