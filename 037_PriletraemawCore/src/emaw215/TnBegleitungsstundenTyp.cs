namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class TnBegleitungsstundenTyp
    {
        
        private string lfdnrField;
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeburtsDatumTyp geburtsdatumField;
        
        private VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterrichtField;
        
        private VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildungField;
        
        private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungField;
        
        private VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomagField;
        
        private VorkommaNachkomma025SchritteTyp davonsozpaedbegleitungField;
        
        private VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomagField;
        
        private VorkommaNachkomma025SchritteTyp verbrauchtesunterstuetzungsbudgetField;
        
        private VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField;
        
        private VorkommaNachkomma025SchritteTyp davonagkontaktField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=0)]
        public string lfdnr
        {
            get
            {
                return this.lfdnrField;
            }
            set
            {
                this.lfdnrField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string kundennummer
        {
            get
            {
                return this.kundennummerField;
            }
            set
            {
                this.kundennummerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string cosachid
        {
            get
            {
                return this.cosachidField;
            }
            set
            {
                this.cosachidField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string name
        {
            get
            {
                return this.nameField;
            }
            set
            {
                this.nameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public string vorname
        {
            get
            {
                return this.vornameField;
            }
            set
            {
                this.vornameField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public GeburtsDatumTyp geburtsdatum
        {
            get
            {
                return this.geburtsdatumField;
            }
            set
            {
                this.geburtsdatumField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public VorkommaNachkomma025SchritteTyp teilnahmeanstuetzufoerderunterricht
        {
            get
            {
                return this.teilnahmeanstuetzufoerderunterrichtField;
            }
            set
            {
                this.teilnahmeanstuetzufoerderunterrichtField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=7)]
        public VorkommaNachkomma025SchritteTyp stabilisierungbetrieblberufsausbildung
        {
            get
            {
                return this.stabilisierungbetrieblberufsausbildungField;
            }
            set
            {
                this.stabilisierungbetrieblberufsausbildungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=8)]
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitung
        {
            get
            {
                return this.davonausbildungsbegleitungField;
            }
            set
            {
                this.davonausbildungsbegleitungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=9)]
        public VorkommaNachkomma025SchritteTyp ausbildungsbegleitungvomag
        {
            get
            {
                return this.ausbildungsbegleitungvomagField;
            }
            set
            {
                this.ausbildungsbegleitungvomagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=10)]
        public VorkommaNachkomma025SchritteTyp davonsozpaedbegleitung
        {
            get
            {
                return this.davonsozpaedbegleitungField;
            }
            set
            {
                this.davonsozpaedbegleitungField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=11)]
        public VorkommaNachkomma025SchritteTyp sozpaedbegleitungvomag
        {
            get
            {
                return this.sozpaedbegleitungvomagField;
            }
            set
            {
                this.sozpaedbegleitungvomagField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=12)]
        public VorkommaNachkomma025SchritteTyp verbrauchtesunterstuetzungsbudget
        {
            get
            {
                return this.verbrauchtesunterstuetzungsbudgetField;
            }
            set
            {
                this.verbrauchtesunterstuetzungsbudgetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=13)]
        public VorkommaNachkomma025SchritteTyp davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudget
        {
            get
            {
                return this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField;
            }
            set
            {
                this.davonausbildungsbegleitungvonverbrauchtesunterstuetzungsbudgetField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=14)]
        public VorkommaNachkomma025SchritteTyp davonagkontakt
        {
            get
            {
                return this.davonagkontaktField;
            }
            set
            {
                this.davonagkontaktField = value;
            }
        }
    }
}
