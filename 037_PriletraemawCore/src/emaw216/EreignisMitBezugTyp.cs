namespace Priletra.emaw.Core.emaw216 {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(BestaetigungAufstockungPlatzkapazitaetTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIAblehnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(PhaseIZustimmungTyp))]
    public abstract partial class EreignismitBezugTyp : EreignisTyp {
        
        private string bezugsidField;
        
        private string bemerkungField;
        
        private NeinTyp erfordertreaktionField;

        private bool erfordertreaktionFieldSpecified;

        public EreignismitBezugTyp() {
            this.erfordertreaktion = NeinTyp.N;
            this.erfordertreaktionFieldSpecified = true;
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezugsid {
            get {
                return this.bezugsidField;
            }
            set {
                this.bezugsidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string bemerkung {
            get {
                return this.bemerkungField;
            }
            set {
                this.bemerkungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public NeinTyp erfordertreaktion {
            get {
                return this.erfordertreaktionField;
            }
            set {
                this.erfordertreaktionField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool erfordertreaktionSpecified {
            get {
                return this.erfordertreaktionFieldSpecified;
            }
            set {
                this.erfordertreaktionFieldSpecified = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BestaetigungAufstockungPlatzkapazitaetTyp : EreignismitBezugTyp {
        
        private DatumsbereichTyp fuerzeitraumvonbisField;
        
        private string gesamtanzahlneuField;

        public override EreignisArtTyp Art {
            get {
                return global::Priletra.emaw.Core.emaw216.EreignisArtTyp.BestaetigungAufstockungPlatzkapazitaet;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp fuerzeitraumvonbis {
            get {
                return this.fuerzeitraumvonbisField;
            }
            set {
                this.fuerzeitraumvonbisField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string gesamtanzahlneu {
            get {
                return this.gesamtanzahlneuField;
            }
            set {
                this.gesamtanzahlneuField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class PhaseIAblehnungTyp : EreignismitBezugTyp {
        
        private string begruendungField;

        public override EreignisArtTyp Art {
            get {
                return global::Priletra.emaw.Core.emaw216.EreignisArtTyp.PhaseIAblehnung;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class PhaseIZustimmungTyp : EreignismitBezugTyp {
        
        private string begruendungField;

        public override EreignisArtTyp Art {
            get {
                return global::Priletra.emaw.Core.emaw216.EreignisArtTyp.PhaseIZustimmung;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string begruendung {
            get {
                return this.begruendungField;
            }
            set {
                this.begruendungField = value;
            }
        }
    }
}
