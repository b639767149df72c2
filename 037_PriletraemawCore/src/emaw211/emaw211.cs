using Priletra.emaw.Core.emaw214;
using BAReferenzTyp = Priletra.emaw.Core.emaw212.BAReferenzTyp;
namespace Priletra.emaw.Core.emaw211 {

    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBeiTraegerTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungTyp : EreignisMitReaktionTyp {
        
        private DatumsbereichTyp foerderdauerField;
        
        private string massnahmezielField;
        
        private FoerderzielABHTyp foerderzielABHField;
        
        private bool foerderzielABHFieldSpecified;
        
        private string bemerkungcosachField;
        
        private KundendatenTyp kundendatenField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public DatumsbereichTyp foerderdauer {
            get {
                return this.foerderdauerField;
            }
            set {
                this.foerderdauerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string massnahmeziel {
            get {
                return this.massnahmezielField;
            }
            set {
                this.massnahmezielField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public FoerderzielABHTyp foerderzielABH {
            get {
                return this.foerderzielABHField;
            }
            set {
                this.foerderzielABHField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool foerderzielABHSpecified {
            get {
                return this.foerderzielABHFieldSpecified;
            }
            set {
                this.foerderzielABHFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string bemerkungcosach {
            get {
                return this.bemerkungcosachField;
            }
            set {
                this.bemerkungcosachField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public KundendatenTyp kundendaten {
            get {
                return this.kundendatenField;
            }
            set {
                this.kundendatenField = value;
            }
        }
    }


    /// <remarks/>
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungREHATyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungAMPTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungABHTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBVBTyp))]
    [System.Xml.Serialization.XmlIncludeAttribute(typeof(AnmeldungBAETyp))]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class AnmeldungBeiTraegerTyp : AnmeldungTyp {
        
        private KontaktTyp ansprechpartnerbaField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public KontaktTyp ansprechpartnerba {
            get {
                return this.ansprechpartnerbaField;
            }
            set {
                this.ansprechpartnerbaField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class KundeTyp {
        
        private string kundennummerField;
        
        private string cosachidField;
        
        private string nameField;
        
        private string vornameField;
        
        private GeschlTyp geschlechtField;
        
        private bool geschlechtFieldSpecified;
        
        private string arbeitsamtsnummerField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string kundennummer {
            get {
                return this.kundennummerField;
            }
            set {
                this.kundennummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public string cosachid {
            get {
                return this.cosachidField;
            }
            set {
                this.cosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=3)]
        public string vorname {
            get {
                return this.vornameField;
            }
            set {
                this.vornameField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public GeschlTyp geschlecht {
            get {
                return this.geschlechtField;
            }
            set {
                this.geschlechtField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlIgnoreAttribute()]
        public bool geschlechtSpecified {
            get {
                return this.geschlechtFieldSpecified;
            }
            set {
                this.geschlechtFieldSpecified = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string arbeitsamtsnummer {
            get {
                return this.arbeitsamtsnummerField;
            }
            set {
                this.arbeitsamtsnummerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class MassnahmeTyp {
        
        private string bezeichnungField;
        
        private MassnahmereferenzTyp massnahmenummerField;
        
        private string mcosachidField;
        
        private string losnummerField;
        
        private string losnummerlfdnrField;
        
        private string vergabenummerField;

        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string bezeichnung {
            get {
                return this.bezeichnungField;
            }
            set {
                this.bezeichnungField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public MassnahmereferenzTyp massnahmenummer {
            get {
                return this.massnahmenummerField;
            }
            set {
                this.massnahmenummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public string mcosachid {
            get {
                return this.mcosachidField;
            }
            set {
                this.mcosachidField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=3)]
        public string losnummer {
            get {
                return this.losnummerField;
            }
            set {
                this.losnummerField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(DataType="nonNegativeInteger", Order=4)]
        public string losnummerlfdnr {
            get {
                return this.losnummerlfdnrField;
            }
            set {
                this.losnummerlfdnrField = value;
            }
        }
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public string vergabenummer {
            get {
                return this.vergabenummerField;
            }
            set {
                this.vergabenummerField = value;
            }
        }
    }

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.6.1055.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://ba.emaw.types")]
    public partial class MassnahmereferenzTyp : BAReferenzTyp {
        
        private string jahrField;
        
        /// <remarks/>
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string jahr {
            get {
                return this.jahrField;
            }
            set {
                this.jahrField = value;
            }
        }

        public MassnahmereferenzTyp()
        {

        }

        public MassnahmereferenzTyp(string MassnahmeNr)
        {
            string[] MNr = MassnahmeNr.Trim().Split('/');
            if (MNr.Length == 3)
            {
                this.arbeitsamtsnummer = MNr[0];
                this.lfdnr = MNr[1];
                this.quelle = string.Empty;
                this.jahr = MNr[2];
            }
            else if (MNr.Length == 4)
            {
                this.arbeitsamtsnummer = MNr[0];
                this.lfdnr = MNr[1];
                this.quelle = MNr[2];
                this.jahr = MNr[3];
            }
            else
                throw new System.Exception("Die Maßnahmenummer (" + MassnahmeNr + ") hat das falsche Format. Sie muss entweder im Format AANr/lfd.Nr./Quelle/Jahr oder AANr/lfd. Nr./Jahr sein.");

        }

        public MassnahmereferenzTyp(string MassnahmeNr, string Quelle)
        {
            string[] MNr = MassnahmeNr.Trim().Split('/');
            if (MNr.Length == 3)
            {
                this.arbeitsamtsnummer = MNr[0];
                this.lfdnr = MNr[1];
                this.quelle = Quelle;
                this.jahr = MNr[2];
            }
            else if (MNr.Length == 4)
            {
                this.arbeitsamtsnummer = MNr[0];
                this.lfdnr = MNr[1];
                this.quelle = MNr[2];
                this.jahr = MNr[3];
            }
            else
                throw new System.Exception("Die Maßnahmenummer (" + MassnahmeNr + ") hat das falsche Format. Sie muss entweder im Format AANr/lfd.Nr./Quelle/Jahr oder AANr/lfd. Nr./Jahr sein.");

        }

        public override string ToString()
        {
            return base.ToString() + "/" + this.jahr;
        }

        public string ToStringCompatibility()
        {
            return this.arbeitsamtsnummer + "/" + this.lfdnr + "/" + this.jahr;
        }
        public string ToStringCompatibilityLIKE()
        {
            return this.arbeitsamtsnummer + "/" + this.lfdnr + "/%/" + this.jahr;
        }
    }

    public static class Info
    {
        public static string eMawVersion = "2.11";
        public static string quitVersion = "1.00";
    }
}
