// HINWEIS: Für den generierten Code ist möglicherweise mindestens .NET Framework 4.5 oder .NET Core/Standard 2.0 erforderlich.

namespace Priletra.renvaren.Data.Teilnehmer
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

        private PISARenvarenteilnehmer renvarenteilnehmerField;

        /// <remarks/>
        public PISARenvarenteilnehmer renvarenteilnehmer
        {
            get
            {
                return this.renvarenteilnehmerField;
            }
            set
            {
                this.renvarenteilnehmerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(AnonymousType = true)]
    public class PISARenvarenteilnehmer
    {

        private string pARTNER_IDField;

        private string kUNDENNUMMERField;

        private string nACHNAMEField;

        private string vORNAMEField;

        private string pASSWORTField;

        private string sTRASSEField;

        private string pLZField;

        private string oRTField;

        private PISARenvarenteilnehmerGESCHLECHT gESCHLECHTField;

        private PISARenvarenteilnehmerARBEITSZEIT[] aRBEITSZEITField;

        private string oRGZCHField;

        private System.DateTime mASSNAHMENENDEField;

        private bool mASSNAHMENENDEFieldSpecified;

        private string aNSPRECHPARTNER_BAField;

        private PISARenvarenteilnehmerSPRACHEN[] sPRACHENField;

        private PISARenvarenteilnehmerFUEHRERSCHEIN[] fUEHRERSCHEINField;

        private string[] tAETIGKEITENField;

        private string[] bKZField;

        private PISARenvarenteilnehmerBerufserfahrungszeitraum[] berufserfahrungszeitraumField;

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
        public string KUNDENNUMMER
        {
            get
            {
                return this.kUNDENNUMMERField;
            }
            set
            {
                this.kUNDENNUMMERField = value;
            }
        }

        /// <remarks/>
        public string NACHNAME
        {
            get
            {
                return this.nACHNAMEField;
            }
            set
            {
                this.nACHNAMEField = value;
            }
        }

        /// <remarks/>
        public string VORNAME
        {
            get
            {
                return this.vORNAMEField;
            }
            set
            {
                this.vORNAMEField = value;
            }
        }

        /// <remarks/>
        public string PASSWORT
        {
            get
            {
                return this.pASSWORTField;
            }
            set
            {
                this.pASSWORTField = value;
            }
        }

        /// <remarks/>
        public string STRASSE
        {
            get
            {
                return this.sTRASSEField;
            }
            set
            {
                this.sTRASSEField = value;
            }
        }

        /// <remarks/>
        public string PLZ
        {
            get
            {
                return this.pLZField;
            }
            set
            {
                this.pLZField = value;
            }
        }

        /// <remarks/>
        public string ORT
        {
            get
            {
                return this.oRTField;
            }
            set
            {
                this.oRTField = value;
            }
        }

        /// <remarks/>
        public PISARenvarenteilnehmerGESCHLECHT GESCHLECHT
        {
            get
            {
                return this.gESCHLECHTField;
            }
            set
            {
                this.gESCHLECHTField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("ARBEITSZEIT")]
        public PISARenvarenteilnehmerARBEITSZEIT[] ARBEITSZEIT
        {
            get
            {
                return this.aRBEITSZEITField;
            }
            set
            {
                this.aRBEITSZEITField = value;
            }
        }

        /// <remarks/>
        public string ORGZCH
        {
            get
            {
                return this.oRGZCHField;
            }
            set
            {
                this.oRGZCHField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType = "date")]
        public System.DateTime MASSNAHMENENDE
        {
            get
            {
                return this.mASSNAHMENENDEField;
            }
            set
            {
                this.mASSNAHMENENDEField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool MASSNAHMENENDESpecified
        {
            get
            {
                return this.mASSNAHMENENDEFieldSpecified;
            }
            set
            {
                this.mASSNAHMENENDEFieldSpecified = value;
            }
        }

        /// <remarks/>
        public string ANSPRECHPARTNER_BA
        {
            get
            {
                return this.aNSPRECHPARTNER_BAField;
            }
            set
            {
                this.aNSPRECHPARTNER_BAField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("SPRACHEN")]
        public PISARenvarenteilnehmerSPRACHEN[] SPRACHEN
        {
            get
            {
                return this.sPRACHENField;
            }
            set
            {
                this.sPRACHENField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("FUEHRERSCHEIN")]
        public PISARenvarenteilnehmerFUEHRERSCHEIN[] FUEHRERSCHEIN
        {
            get
            {
                return this.fUEHRERSCHEINField;
            }
            set
            {
                this.fUEHRERSCHEINField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("TAETIGKEITEN")]
        public string[] TAETIGKEITEN
        {
            get
            {
                return this.tAETIGKEITENField;
            }
            set
            {
                this.tAETIGKEITENField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("BKZ")]
        public string[] BKZ
        {
            get
            {
                return this.bKZField;
            }
            set
            {
                this.bKZField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute("Berufserfahrungszeitraum")]
        public PISARenvarenteilnehmerBerufserfahrungszeitraum[] Berufserfahrungszeitraum
        {
            get
            {
                return this.berufserfahrungszeitraumField;
            }
            set
            {
                this.berufserfahrungszeitraumField = value;
            }
        }
    }


}
