/*
 * Holds a person's identity data for exchange through XmlSerializer. Each public property wraps
 * one private field, and the Order values fix the element sequence from familienname to
 * staatsangehoerigkeit. The class has no logic of its own. A null reference field is left out of
 * the output, and reading fills only the elements that are present.
 */
namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    public partial class Personendaten {
        
        private string familiennameField;
        
        private string vornameField;
        
        /// <summary>
        /// The birth date is kept as a string, not a DateTime, so its text passes through unparsed
        /// and unchecked; whatever format or partial date the XML holds survives a read and a write
        /// unchanged.
        /// </summary>
        private string geburtsdatumField;
        
        private string geschlechtField;
        
        /// <summary>
        /// Both addresses share the Adresse type; a null postadresse simply omits that element,
        /// while wohnadresse is written whenever it is set.
        /// </summary>
        private Adresse wohnadresseField;
        
        private Adresse postadresseField;
        
        private string geburtsortField;
        
        private Staat[] staatsangehoerigkeitField;
        
        /// <summary>
        /// Once any member sets Order, XmlSerializer requires it on every serialized member, so a
        /// new property here needs its own Order value that fits into the 0 to 7 sequence.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string familienname {
            get {
                return this.familiennameField;
            }
            set {
                this.familiennameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string geburtsdatum {
            get {
                return this.geburtsdatumField;
            }
            set {
                this.geburtsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public Adresse wohnadresse {
            get {
                return this.wohnadresseField;
            }
            set {
                this.wohnadresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Adresse postadresse {
            get {
                return this.postadresseField;
            }
            set {
                this.postadresseField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string geburtsort {
            get {
                return this.geburtsortField;
            }
            set {
                this.geburtsortField = value;
            }
        }
        
        /// <summary>
        /// Written as repeated staatsangehoerigkeit elements with no wrapping element, one per
        /// Staat in array order; reading collects each such element back into the array.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("staatsangehoerigkeit", Order=7)]
        public Staat[] staatsangehoerigkeit {
            get {
                return this.staatsangehoerigkeitField;
            }
            set {
                this.staatsangehoerigkeitField = value;
            }
        }
    }
}
