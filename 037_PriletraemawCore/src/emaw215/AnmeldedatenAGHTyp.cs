namespace Priletra.emaw.Core.emaw215
{
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.8.3928.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldedatenAGHTyp
    {
        
        private DatumsbereichTyp foerderdauerField;
        
        private KundendatenAGHTyp kundendatenField;
        
        private AGHKontaktTyp kontaktagtraegerteamField;
        
        private AGHKontaktTyp kontaktbetreuerteamField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer
        {
            get
            {
                return this.foerderdauerField;
            }
            set
            {
                this.foerderdauerField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KundendatenAGHTyp kundendaten
        {
            get
            {
                return this.kundendatenField;
            }
            set
            {
                this.kundendatenField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public AGHKontaktTyp kontaktagtraegerteam
        {
            get
            {
                return this.kontaktagtraegerteamField;
            }
            set
            {
                this.kontaktagtraegerteamField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public AGHKontaktTyp kontaktbetreuerteam
        {
            get
            {
                return this.kontaktbetreuerteamField;
            }
            set
            {
                this.kontaktbetreuerteamField = value;
            }
        }
    }
}
