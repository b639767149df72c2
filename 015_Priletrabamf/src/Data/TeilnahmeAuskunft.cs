/*
 * Carries participation information for XML: a note string, one KontingentAuskunft and any number
 * of KursbesuchAuskunft entries, written in that order through the Order values.
 */
namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    public partial class TeilnahmeAuskunft {
        
        private string kursbesuchHinweisField;
        
        private KontingentAuskunft kontingentInfoField;
        
        private KursbesuchAuskunft[] kursbesuchField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kursbesuchHinweis {
            get {
                return this.kursbesuchHinweisField;
            }
            set {
                this.kursbesuchHinweisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KontingentAuskunft kontingentInfo {
            get {
                return this.kontingentInfoField;
            }
            set {
                this.kontingentInfoField = value;
            }
        }
        
        /// <summary>
        /// Written as repeated kursbesuch elements without a wrapper element; a null array emits no
        /// kursbesuch element at all.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute("kursbesuch", Order=2)]
        public KursbesuchAuskunft[] kursbesuch {
            get {
                return this.kursbesuchField;
            }
            set {
                this.kursbesuchField = value;
            }
        }
    }
}
