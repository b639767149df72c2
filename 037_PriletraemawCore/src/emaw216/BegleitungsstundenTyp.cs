namespace Priletra.emaw.Core.emaw216
{
    using System.Xml.Serialization;

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsAAufforderungBegleitungsstundenTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AsABegleitungsstundenTyp))]
    public abstract partial class BegleitungsstundenTyp : EreignisMitReaktionTyp
    {
        
        private string massnahmejahrField;
        
        private string begleitungsjahrField;
        
        private string begleitungsmonatField;
        
        private VorkommaNachkommaTyp stuetzufoerderunterrichtstundenField;
        
        private VorkommaNachkommaTyp unterstuetzungsbudgetvontraegerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string massnahmejahr
        {
            get
            {
                return this.massnahmejahrField;
            }
            set
            {
                this.massnahmejahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=1)]
        public string begleitungsjahr
        {
            get
            {
                return this.begleitungsjahrField;
            }
            set
            {
                this.begleitungsjahrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=2)]
        public string begleitungsmonat
        {
            get
            {
                return this.begleitungsmonatField;
            }
            set
            {
                this.begleitungsmonatField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public VorkommaNachkommaTyp stuetzufoerderunterrichtstunden
        {
            get
            {
                return this.stuetzufoerderunterrichtstundenField;
            }
            set
            {
                this.stuetzufoerderunterrichtstundenField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public VorkommaNachkommaTyp unterstuetzungsbudgetvontraeger
        {
            get
            {
                return this.unterstuetzungsbudgetvontraegerField;
            }
            set
            {
                this.unterstuetzungsbudgetvontraegerField = value;
            }
        }
    }
}
