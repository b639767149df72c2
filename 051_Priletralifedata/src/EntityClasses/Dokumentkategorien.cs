/*
 * Defines a document category with a label, a description, a kind code and a sort position,
 * optionally scoped to a Mandanten record. It lists the DokumentPfade that belong to it.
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
	
    public class Dokumentkategorien : CommonEntityBase,  ISupportTechDaten
    {
        public Dokumentkategorien()
        {
            // Starts empty, so paths can be added to a new category without a null check.
            this.DokumentPfade = new List<DokumentPfade>();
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
		public string Beschreibung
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
        /// MandantenId is nullable here, unlike in Dokumententypen, so a category can exist without
        /// a Mandant.
        /// </summary>
        [DataMember]
        public Int32? MandantenId
        {
            get;
            set;
        }

        [DataMember]
        public Boolean RibbonAnzeige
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
        /// KategorieArt is a raw Int32 code that is 0 on a new instance.
        /// </summary>
        [DataMember]
        public Int32 KategorieArt
        {
            get;
            set;
        }

        /// <summary>
        /// Reihenfolge is an Int32 position. Nothing here checks it for uniqueness, so ties and
        /// gaps are allowed.
        /// </summary>
        [DataMember]
        public Int32 Reihenfolge
        {
            get;
            set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        public virtual List<DokumentPfade> DokumentPfade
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
