/*
 * A serializable record for a registration in the repeat procedure. It holds only the provider and
 * the registration date, with the same element names, types and order as the first two elements of
 * the first-procedure class.
 */
using System;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.Data
{
    public class TrägeranmeldungWiederholerverfahrenAuskunft
    {
        private KursträgerAuskunft traegerField;
        /// <summary>
        /// This is written as an XML date, so the time of day is dropped.
        /// </summary>
        private System.DateTime anmeldedatumField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 0)]
        public KursträgerAuskunft traeger
        {
            get
            {
                return this.traegerField;
            }
            set
            {
                this.traegerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date", Order = 1)]
        public System.DateTime anmeldedatum
        {
            get
            {
                return this.anmeldedatumField;
            }
            set
            {
                this.anmeldedatumField = value;
            }
        }
    }
}
