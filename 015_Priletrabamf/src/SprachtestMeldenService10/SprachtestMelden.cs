namespace Raldero.bamf.inge.SprachtestMeldenService10 {
    using System.Collections.Generic;
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/Staat/1.0")]
    public class Staat : object, System.ComponentModel.INotifyPropertyChanged {

        private string codeField;

        /// <summary>
        /// The full name associated with this state.
        /// </summary>
        public string Name {
            get {
                if ((int.TryParse(code, out var value)) &&
                    (States.ContainsKey(value))) {
                    return States[value];
                }

                return code;
            }
        }

        /// <summary>
        /// Returns the name of this state.
        /// </summary>
        public override string ToString() => Name;

        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public string code {
            get {
                return this.codeField;
            }
            set {
                this.codeField = value;
                this.RaisePropertyChanged("code");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// All available states.
        /// </summary>
        public static Dictionary<int,string> States = new Dictionary<int,string>();
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.7.3190.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://bamf.bund.de/InGeOnline/SprachtestMeldenSchema/1.0")]
    public class TestereignisInputMessage : object, System.ComponentModel.INotifyPropertyChanged {
        
        private Transaktionssteuerung transaktionssteuerungField;
        
        private KurstraegerIdentifikation traegerField;
        
        private SprachtestIdentifikation testField;
        
        private System.DateTime testdatumField;
        
        private TeilnehmerIdentifikation teilnehmerField;
        
        private Personendaten teilnehmerdatenField;
        
        private string ausweisnummerField;
        
        [System.Xml.Serialization.XmlElementAttribute(Order=0)]
        public Transaktionssteuerung transaktionssteuerung {
            get {
                return this.transaktionssteuerungField;
            }
            set {
                this.transaktionssteuerungField = value;
                this.RaisePropertyChanged("transaktionssteuerung");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=1)]
        public KurstraegerIdentifikation traeger {
            get {
                return this.traegerField;
            }
            set {
                this.traegerField = value;
                this.RaisePropertyChanged("traeger");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=2)]
        public SprachtestIdentifikation test {
            get {
                return this.testField;
            }
            set {
                this.testField = value;
                this.RaisePropertyChanged("test");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(DataType="date", Order=3)]
        public System.DateTime testdatum {
            get {
                return this.testdatumField;
            }
            set {
                this.testdatumField = value;
                this.RaisePropertyChanged("testdatum");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=4)]
        public TeilnehmerIdentifikation teilnehmer {
            get {
                return this.teilnehmerField;
            }
            set {
                this.teilnehmerField = value;
                this.RaisePropertyChanged("teilnehmer");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=5)]
        public Personendaten teilnehmerdaten {
            get {
                return this.teilnehmerdatenField;
            }
            set {
                this.teilnehmerdatenField = value;
                this.RaisePropertyChanged("teilnehmerdaten");
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(Order=6)]
        public string ausweisnummer {
            get {
                return this.ausweisnummerField;
            }
            set {
                this.ausweisnummerField = value;
                this.RaisePropertyChanged("ausweisnummer");
            }
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
    
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
