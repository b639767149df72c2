#pragma warning disable 1591

namespace Priletra.emaw.Core.emaw212 {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHNeuAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHKorrekturMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHBeanstandungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AGHAnforderungMonatsabrechnungTyp))]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AbrechnungAGHTyp : EreignisMitReaktionTyp {
        
        private string jahrField;
        
        private string monatField;
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string monat {
            get {
                return this.monatField;
            }
            set {
                this.monatField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-KorrekturMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungKorrekturTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-BeanstandungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungBeanstandungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-MonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AGHTeilnehmerAbrechnungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public AGHTeilnehmerAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(TypeName="AGH-Neu-AnforderungMonatsabrechnungTyp", Namespace="http://ba.emaw.types")]
    public partial class AGHNeuAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private AnforderungsArtTyp anforderungsartField;
        
        private AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public AnforderungsArtTyp anforderungsart {
            get {
                return this.anforderungsartField;
            }
            set {
                this.anforderungsartField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=1)]
        public AGHTeilnehmerAnforderungAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHKorrekturMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungKorrekturTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungKorrekturTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHBeanstandungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungBeanstandungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungBeanstandungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAbrechnungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AGHAnforderungMonatsabrechnungTyp : AbrechnungAGHTyp {
        
        private TnAnforderungAbrechnungTyp[] teilnehmerField;
        
        [System.Xml.Serialization.XmlElementAttribute("teilnehmer", Order=0)]
        public TnAnforderungAbrechnungTyp[] teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
            }
        }
    }
}

#pragma warning restore 1591
