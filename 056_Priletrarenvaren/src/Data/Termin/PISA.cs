// HINWEIS: Für den generierten Code ist möglicherweise mindestens .NET Framework 4.5 oder .NET Core/Standard 2.0 erforderlich.

namespace Priletra.renvaren.Data.Termin
{

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class PISA
    {

        private renvarentermin[] renvarenterminField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("renvarentermin")]
        public renvarentermin[] renvarentermin
        {
            get
            {
                return this.renvarenterminField;
            }
            set
            {
                this.renvarenterminField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    [System.Xml.Serialization.XmlRootAttribute(Namespace = "", IsNullable = false)]
    public class renvarentermin
    {

        private string bEARBEITERGRUPPE_IDField;

        private string tERMIN_IDField;

        private string pARTNER_IDField;

        private System.DateTime dATUM_VONField;

        private System.DateTime dATUM_BISField;

        private System.DateTime uHRZEIT_VONField;

        private System.DateTime uHRZEIT_BISField;

        private string tERMINARTField;

        private string bELEGUNGSARTField;

        private renvarenterminANSPRECHPARTNER[] aNSPRECHPARTNERField;

        /// <remarks/>
        public string BEARBEITERGRUPPE_ID
        {
            get
            {
                return this.bEARBEITERGRUPPE_IDField;
            }
            set
            {
                this.bEARBEITERGRUPPE_IDField = value;
            }
        }

        /// <remarks/>
        public string TERMIN_ID
        {
            get
            {
                return this.tERMIN_IDField;
            }
            set
            {
                this.tERMIN_IDField = value;
            }
        }

        /// <remarks/>
        public string PARTNER_ID
        {
            get
            {
                return this.pARTNER_IDField;
            }
            set
            {
                this.pARTNER_IDField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DATUM_VON
        {
            get
            {
                return this.dATUM_VONField;
            }
            set
            {
                this.dATUM_VONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime DATUM_BIS
        {
            get
            {
                return this.dATUM_BISField;
            }
            set
            {
                this.dATUM_BISField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime UHRZEIT_VON
        {
            get
            {
                return this.uHRZEIT_VONField;
            }
            set
            {
                this.uHRZEIT_VONField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "time")]
        public System.DateTime UHRZEIT_BIS
        {
            get
            {
                return this.uHRZEIT_BISField;
            }
            set
            {
                this.uHRZEIT_BISField = value;
            }
        }

        /// <remarks/>
        public string TERMINART
        {
            get
            {
                return this.tERMINARTField;
            }
            set
            {
                this.tERMINARTField = value;
            }
        }

        /// <remarks/>
        public string BELEGUNGSART
        {
            get
            {
                return this.bELEGUNGSARTField;
            }
            set
            {
                this.bELEGUNGSARTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ANSPRECHPARTNER")]
        public renvarenterminANSPRECHPARTNER[] ANSPRECHPARTNER
        {
            get
            {
                return this.aNSPRECHPARTNERField;
            }
            set
            {
                this.aNSPRECHPARTNERField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class renvarenterminANSPRECHPARTNER
    {

        private string fELDField;

        private string wERTField;

        /// <remarks/>
        public string FELD
        {
            get
            {
                return this.fELDField;
            }
            set
            {
                this.fELDField = value;
            }
        }

        /// <remarks/>
        public string WERT
        {
            get
            {
                return this.wERTField;
            }
            set
            {
                this.wERTField = value;
            }
        }
    }


}
