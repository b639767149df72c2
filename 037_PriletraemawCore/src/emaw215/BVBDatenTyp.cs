namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class BVBDatenTyp : BAEDatenTyp {
        
        private BooleanStringTyp komplexerfoerderbedarfField;
        
        private bool komplexerfoerderbedarfFieldSpecified;
        
        private MassnahmeEinstiegTyp massnahmeeinstiegField;
        
        private bool massnahmeeinstiegFieldSpecified;
        
        private string ausbildungswunschField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public BooleanStringTyp komplexerfoerderbedarf {
            get {
                return this.komplexerfoerderbedarfField;
            }
            set {
                this.komplexerfoerderbedarfField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool komplexerfoerderbedarfSpecified {
            get {
                return this.komplexerfoerderbedarfFieldSpecified;
            }
            set {
                this.komplexerfoerderbedarfFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmeEinstiegTyp massnahmeeinstieg {
            get {
                return this.massnahmeeinstiegField;
            }
            set {
                this.massnahmeeinstiegField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool massnahmeeinstiegSpecified {
            get {
                return this.massnahmeeinstiegFieldSpecified;
            }
            set {
                this.massnahmeeinstiegFieldSpecified = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string ausbildungswunsch {
            get {
                return this.ausbildungswunschField;
            }
            set {
                this.ausbildungswunschField = value;
            }
        }
    }
}
