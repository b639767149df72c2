/*
 * Maps an entitlement record onto XML elements in the order 0 to 10. Optional values come in
 * pairs: a value property and a matching XmlIgnore'd ...Specified flag, which XmlSerializer checks
 * on write and sets on read. Unlike Transaktionssteuerung, the setters here leave the flags alone,
 * so a caller must set both or the value is dropped from the output without notice.
 */
namespace Raldero.bamf.inge.Data {
    using System.Xml.Serialization;

    public partial class TeilnahmeberechtigungAuskunft {
        
        private string bamfAktenzeichenField;
        
        private string artField;
        
        /// <summary>
        /// No Specified flag exists for this date, so it is always written; left unset, it goes out
        /// as 0001-01-01, the DateTime default.
        /// </summary>
        private System.DateTime bestaetigungVomField;
        
        private System.DateTime berechtigungBisField;
        
        /// <summary>
        /// While false, berechtigungBis is omitted on write. After a read it tells whether the
        /// element was present, since an absent date leaves berechtigungBis at DateTime.MinValue,
        /// which is not a real end date.
        /// </summary>
        private bool berechtigungBisFieldSpecified;
        
        /// <summary>
        /// Always written, since it has no Specified flag; an unset value is sent explicitly as
        /// false.
        /// </summary>
        private bool giltUnbefristetField;
        
        private System.DateTime stornierungsdatumField;
        
        private bool stornierungsdatumFieldSpecified;
        
        /// <summary>
        /// The booleans from berechtigungNurOKurs to automatischeKostenbefreiung each have a
        /// Specified flag, so an absent element reads back as false with its flag false, which
        /// tells absent apart from an explicit false.
        /// </summary>
        private bool berechtigungNurOKursField;
        
        private bool berechtigungNurOKursFieldSpecified;
        
        private bool verpflichtungNurSprachkursField;
        
        private bool verpflichtungNurSprachkursFieldSpecified;
        
        private bool automatischeKostenbefreiungField;
        
        private bool automatischeKostenbefreiungFieldSpecified;
        
        private BehördeAuskunft ausstellendeBehoerdeField;
        
        private string externesAktenzeichenField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bamfAktenzeichen {
            get {
                return this.bamfAktenzeichenField;
            }
            set {
                this.bamfAktenzeichenField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string art {
            get {
                return this.artField;
            }
            set {
                this.artField = value;
            }
        }
        
        /// <summary>
        /// DataType="date" makes XmlSerializer write only the yyyy-MM-dd part, and any time of day
        /// is dropped; the same holds for berechtigungBis and stornierungsdatum.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=2)]
        public System.DateTime bestaetigungVom {
            get {
                return this.bestaetigungVomField;
            }
            set {
                this.bestaetigungVomField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime berechtigungBis {
            get {
                return this.berechtigungBisField;
            }
            set {
                this.berechtigungBisField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungBisSpecified {
            get {
                return this.berechtigungBisFieldSpecified;
            }
            set {
                this.berechtigungBisFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public bool giltUnbefristet {
            get {
                return this.giltUnbefristetField;
            }
            set {
                this.giltUnbefristetField = value;
            }
        }
        
        /// <summary>
        /// Omitted unless stornierungsdatumSpecified is true. For example, setting
        /// stornierungsdatum alone sends no element, and the receiver sees no cancellation date.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=5)]
        public System.DateTime stornierungsdatum {
            get {
                return this.stornierungsdatumField;
            }
            set {
                this.stornierungsdatumField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool stornierungsdatumSpecified {
            get {
                return this.stornierungsdatumFieldSpecified;
            }
            set {
                this.stornierungsdatumFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public bool berechtigungNurOKurs {
            get {
                return this.berechtigungNurOKursField;
            }
            set {
                this.berechtigungNurOKursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool berechtigungNurOKursSpecified {
            get {
                return this.berechtigungNurOKursFieldSpecified;
            }
            set {
                this.berechtigungNurOKursFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// Written only when verpflichtungNurSprachkursSpecified is true, as with the other flagged
        /// booleans.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public bool verpflichtungNurSprachkurs {
            get {
                return this.verpflichtungNurSprachkursField;
            }
            set {
                this.verpflichtungNurSprachkursField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool verpflichtungNurSprachkursSpecified {
            get {
                return this.verpflichtungNurSprachkursFieldSpecified;
            }
            set {
                this.verpflichtungNurSprachkursFieldSpecified = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public bool automatischeKostenbefreiung {
            get {
                return this.automatischeKostenbefreiungField;
            }
            set {
                this.automatischeKostenbefreiungField = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool automatischeKostenbefreiungSpecified {
            get {
                return this.automatischeKostenbefreiungFieldSpecified;
            }
            set {
                this.automatischeKostenbefreiungFieldSpecified = value;
            }
        }
        
        /// <summary>
        /// A null authority reference leaves this element out of the output.
        /// </summary>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public BehördeAuskunft ausstellendeBehoerde {
            get {
                return this.ausstellendeBehoerdeField;
            }
            set {
                this.ausstellendeBehoerdeField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public string externesAktenzeichen {
            get {
                return this.externesAktenzeichenField;
            }
            set {
                this.externesAktenzeichenField = value;
            }
        }
    }
}
