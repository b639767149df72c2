/*
 * Groups Buchungen rows into one batch tied to a Wirtschaftsjahre record, with a ZeitraumType
 * period, a status code and TechDaten. Extra settings live in the Eigenschaften string, which goes
 * with ISupportsEnhancedProperties. The base constructor fills Zeitraum and TechDaten if their
 * types derive from CommonValueTypeBase.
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
	
    public class Buchungsstapel : CommonEntityBase,  ISupportTechDaten , ISupportsEnhancedProperties
    {
        public Buchungsstapel()
        {
            // Starts empty, so bookings can be added to a new batch without a null check. Each
            // booking points back through BuchungsstapelID.
            this.Buchungen = new List<Buchungen>();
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
        public Int32 WirtschaftsjahrID
        {
            get;
            set;
        }

        [DataMember]
        public ZeitraumType Zeitraum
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
        public TechDatenType TechDaten
        {
            get;
            set;
        }

        /// <summary>
        /// Status is a raw Int32 that defaults to 0, and its codes are not checked here.
        /// </summary>
        [DataMember]
        public Int32 Status
        {
            get;
            set;
        }

        [DataMember]
		public string Eigenschaften
        {
			get;
			set;
        }
        #endregion //Primitive Properties

        #region Navigation Properties

        [DataMember]
        public virtual List<Buchungen> Buchungen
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
