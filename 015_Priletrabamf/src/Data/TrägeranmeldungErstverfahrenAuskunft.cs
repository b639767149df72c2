/*
 * A serializable data holder for a registration record, mapped to XML by XmlSerializer through
 * public read-write properties over private backing fields. The XML element order comes from each
 * XmlElement Order value, not from declaration order. The optional school-years count follows the
 * serializer's Specified convention, while the three bool elements are always written.
 */
using System;
using System.Xml.Serialization;

namespace Raldero.bamf.inge.Data
{
    public class TrägeranmeldungErstverfahrenAuskunft
    {

        /// <summary>
        /// If this reference is null, XmlSerializer leaves out the traeger element.
        /// </summary>
        private KursträgerAuskunft traegerField;

        /// <summary>
        /// This is serialized with DataType date, so only the date part goes into the XML and any
        /// time of day is lost on a round trip.
        /// </summary>
        private System.DateTime anmeldedatumField;

        private string bildungsstandField;

        private int anzahlSchuljahreField;

        /// <summary>
        /// This flag is paired with anzahlSchuljahre. While it is false, XmlSerializer leaves that
        /// element out, so setting the count alone writes nothing. On reading, the serializer sets
        /// it to true when the element is present.
        /// </summary>
        private bool anzahlSchuljahreFieldSpecified;

        private string schreibkundigkeitField;

        private bool einstufungstestVerzichtbarField;

        /// <summary>
        /// When this is null, the einstufungstestdaten element is left out, but
        /// einstufungstestVerzichtbar and einstufungstestZentralisiert are still written, as false
        /// if never set.
        /// </summary>
        private EinstufungstestAuskunft einstufungstestdatenField;

        private bool einstufungstestZentralisiertField;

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

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 2)]
        public string bildungsstand
        {
            get
            {
                return this.bildungsstandField;
            }
            set
            {
                this.bildungsstandField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 3)]
        public int anzahlSchuljahre
        {
            get
            {
                return this.anzahlSchuljahreField;
            }
            set
            {
                this.anzahlSchuljahreField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool anzahlSchuljahreSpecified
        {
            // The property is marked XmlIgnore, so this flag never appears as an element of its
            // own.
            get
            {
                return this.anzahlSchuljahreFieldSpecified;
            }
            set
            {
                this.anzahlSchuljahreFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 4)]
        public string schreibkundigkeit
        {
            get
            {
                return this.schreibkundigkeitField;
            }
            set
            {
                this.schreibkundigkeitField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 5)]
        public bool einstufungstestVerzichtbar
        {
            get
            {
                return this.einstufungstestVerzichtbarField;
            }
            set
            {
                this.einstufungstestVerzichtbarField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 7)]
        public bool einstufungstestZentralisiert
        {
            // This property is declared before einstufungstestdaten but has Order 7, so it is
            // written after that element, which has Order 6.
            get
            {
                return this.einstufungstestZentralisiertField;
            }
            set
            {
                this.einstufungstestZentralisiertField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order = 6)]
        public EinstufungstestAuskunft einstufungstestdaten
        {
            get
            {
                return this.einstufungstestdatenField;
            }
            set
            {
                this.einstufungstestdatenField = value;
            }
        }
    }
}
