/*
 * Holds control values for a transaction request in XmlSerializer form: three strings plus two
 * optional flags. The flags use the Specified pattern, and their setters mark them specified on
 * every assignment, so a caller only sets NurSynchron or NurValidieren and the element appears in
 * the output.
 */
namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    public partial class Transaktionssteuerung {
        
        private string benutzerField;
        
        private string mandantField;
        
        private string fortzusetzendeTransaktionField;
        
        private bool nurSynchronField;
        
        /// <summary>
        /// This public field backs NurSynchronSpecified. XmlSerializer consults that property
        /// because its name is the element property's name plus Specified.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurSynchronFieldSpecified;
        
        private bool nurValidierenField;
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool nurValidierenFieldSpecified;
        
        /// <summary>
        /// While this is false, the NurSynchron element is left out of the output; on a read,
        /// XmlSerializer sets it true when the element is present.
        /// </summary>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NurSynchronSpecified {
            get {
                return this.nurSynchronFieldSpecified;
            }
            set {
                this.nurSynchronFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool NurValidierenSpecified {
            get {
                return this.nurValidierenFieldSpecified;
            }
            set {
                this.nurValidierenFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Order starts at 1 here; XmlSerializer uses only the relative order of the values.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string Benutzer {
            get {
                return this.benutzerField;
            }
            set {
                this.benutzerField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string Mandant {
            get {
                return this.mandantField;
            }
            set {
                this.mandantField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string FortzusetzendeTransaktion {
            get {
                return this.fortzusetzendeTransaktionField;
            }
            set {
                this.fortzusetzendeTransaktionField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool NurSynchron {
            get {
                return this.nurSynchronField;
            }
            set {
                this.nurSynchronField = value;
                // Assigning false still marks the flag as specified, so it is written as false
                // rather than omitted. To omit it again, set NurSynchronSpecified to false after
                // this setter.
                this.nurSynchronFieldSpecified = true;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public bool NurValidieren {
            get {
                return this.nurValidierenField;
            }
            set {
                this.nurValidierenField = value;
                // Same rule as NurSynchron: any assignment, true or false, makes the element
                // appear on write.
                this.nurValidierenFieldSpecified = true;
            }
        }
    }
}
